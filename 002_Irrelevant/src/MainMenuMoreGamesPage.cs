/*
 * Page with two links. Button 1 opens the first URL and stays on this page. Button 2 flips back to
 * page 1 and opens the second URL, and button 3 only flips back.
 */
using UnityEngine;

public class MainMenuMoreGamesPage : UIPage
{
    public string m_URLLink1;
    public string m_URLLink2;

	public override void OnClicked(int a_Id)
	{	
        switch (a_Id)
        {
            case 1:
				Application.OpenURL(m_URLLink1);
                break;
            case 2:
                FlipPageBack(1);
				Application.OpenURL(m_URLLink2);
                break;
            case 3:
				FlipPageBack(1);
                break;
        }
	}
}
