/*
 * Pause quit prompt. Button 1 flips back to page 1, and button 2 sends OnQuitGame to the controls
 * object without hiding or flipping pages.
 */
using UnityEngine;

public class PauseQuitPage : UIPage
{
    public override void OnClicked(int a_Id)
    {
        switch (a_Id)
        {
            case 1:
                // No
                FlipPageBack(1);
                break;
            case 2:
                // Yes
                Debug.Log("Quit Level");
                m_pageController.m_controls.SendMessage("OnQuitGame", SendMessageOptions.DontRequireReceiver);
                break;
        }
	}
}
