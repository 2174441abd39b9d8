/*
 * Main menu page. It hides the continue button when no game save exists, and otherwise moves the
 * other buttons to their configured heights. Its buttons continue the game, open the story or
 * options page, or open a URL. Quitting goes through the shared confirmation page, whose yes
 * callback quits the application.
 */
using UnityEngine;
using TELSALIA;

public class MainMenuFullPage : UIPage
{
    public string m_URLLink;
    public OpenWebLinkOnTouch[] webLinkButtons;
    private bool isGameSavePresent;

    public GameObject m_playButton = null;
	public GameObject m_continueButton = null;
	public GameObject m_optionsButton = null;
	public GameObject m_moreGamesButton = null;
	public GameObject m_quitButton = null;

	public Vector2 playButtonState = Vector2.zero;
	public Vector2 optionsButtonState = Vector2.zero;
	public Vector2 moreGamesButtonState = Vector2.zero;
	public Vector2 quitButtonState = Vector2.zero;

    public GeneralConfirmationPage confirmationPage = null;

    void Awake()
    {
        // The save flag is read once here, so the button layout is fixed from this value for the
        // life of the page.
        this.isGameSavePresent = GameManager.saveManager.isGameSavePresent;
		adjustButtons();

    }

	public override void OnClicked(int a_Id)
	{
        switch (a_Id)
        {
            // Button 0 is continue: it sends OnContinueGame to the controls object and hides the
            // pages.
            case 0:
                m_pageController.m_controls.SendMessage("OnContinueGame", SendMessageOptions.DontRequireReceiver);
                m_pageController.HidePages();
                break;
            case 1:
                // open story mode
                FlipPageForward(7);
                break;
            case 2:
                // open options screen
                FlipPageForward(2);
                break;
            case 3:
                // goto url
                	
				Application.OpenURL(this.m_URLLink);
				this.isClicked = false; //re-enable the clickable
                break;
            case 4:
                // Quit goes through page 10. A yes there calls OnQuitConfirmation, and a no flips
                // back to page 1.
                confirmationPage.SetupConfirmation(OnQuitConfirmation, 1);
				FlipPageForward(10);
				break;
        }
	}

	private void adjustButtons()
	{
        if( !isGameSavePresent )
        {
			m_continueButton.SetActiveRecursively(false);//deactivate continue button if theres no saved game
		}
		else
		{
		
			//recalc position of child buttons
			Vector3 v = m_playButton.transform.localPosition;
			v.y = playButtonState.y;
			m_playButton.transform.localPosition = v;
			
			v = m_optionsButton.transform.localPosition;
			v.y = optionsButtonState.y;
			m_optionsButton.transform.localPosition = v;
			
			v = m_moreGamesButton.transform.localPosition;
			v.y = moreGamesButtonState.y;
			m_moreGamesButton.transform.localPosition = v;
			
			v = m_quitButton.transform.localPosition;
			v.y = quitButtonState.y;
			m_quitButton.transform.localPosition = v;
		}
	}

    private void OnQuitConfirmation()
    {
        Application.Quit();
    }
}
