/*
 * Pause menu. Resume and options act at once. Restart checkpoint, restart level and quit first
 * hand a matching callback to the confirmation page and flip to page 5. A yes there runs the
 * callback, which sends the matching message to the controls object.
 */
using UnityEngine;


public class PausePage : UIPage
{
    public GeneralConfirmationPage m_confirmationPage;

    public override void OnClicked(int a_Id)
    {
        switch (a_Id)
        {
            case 1:
                // Resume game
                m_pageController.m_controls.SendMessage("OnResumeGame", SendMessageOptions.DontRequireReceiver);
                break;
            case 2:
                // Restart Current Checkpoint
                Debug.Log("Restart Checkpoints");
                // m_Id is handed over as the page the no button flips back to. The callback stays
                // stored until it is replaced, so each path must call SetupConfirmation before
                // flipping to page 5.
                m_confirmationPage.SetupConfirmation(OnConfirmRestartCheckpoint, m_Id);
                FlipPageForward(5);
                break;
            case 3:
                // Restart Level
                Debug.Log("Restart Level");
                m_confirmationPage.SetupConfirmation(OnConfirmRestartLevel, m_Id);
                FlipPageForward(5);
                break;
            case 4:
                // Open Options
                FlipPageForward(2);
                break;
            case 5:
                // Quit to Main Menu
                Debug.Log("Quit Level");
                m_confirmationPage.SetupConfirmation(OnConfirmQuit, m_Id);
                FlipPageForward(5);
                break;
        }
    }

    private void OnConfirmRestartCheckpoint()
    {
        m_pageController.m_controls.SendMessage("OnRestartCheckpoint", SendMessageOptions.DontRequireReceiver);
    }

    private void OnConfirmRestartLevel()
    {
        m_pageController.m_controls.SendMessage("OnRestartLevel", SendMessageOptions.DontRequireReceiver);
    }

    private void OnConfirmQuit()    
    {
        m_pageController.m_controls.SendMessage("OnQuitGame", SendMessageOptions.DontRequireReceiver);
    }
}
