/*
 * Main menu page. Button 1 sends OnStoryLevel1 to the controls object and hides the pages, button
 * 2 flips to page 2, and button 3 opens the URL.
 */
using UnityEngine;
using TELSALIA;

public class MainMenuPage : UIPage
{
    public string m_URLLink;
    public OpenWebLinkOnTouch[] webLinkButtons;

    public override void OnClickStart(int a_Id)
    {
        switch (a_Id)
        {
            // Pressing button 1 sets m_isEnabled false on every web link button, which makes their
            // OnClicked return without opening a URL.
            case 1:
                 foreach( OpenWebLinkOnTouch x in this.webLinkButtons )
				{
					x.m_isEnabled = false;
				}
                break;
        }
    }


	public override void OnClicked(int a_Id)
	{
        switch (a_Id)
        {
            case 1:
                // play story level 1
                m_pageController.m_controls.SendMessage("OnStoryLevel1", SendMessageOptions.DontRequireReceiver);
                m_pageController.HidePages();
                break;
            case 2:
                FlipPageForward(2);
                break;
            case 3:
                // goto url
                Application.OpenURL(m_URLLink);
				this.isClicked = false; //re-enable the clickable
                break;
        }
	}
}
