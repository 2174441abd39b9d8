/*
 * A reusable yes/no page. A caller stores a yes callback and a return page with SetupConfirmation
 * and then flips here. Button 1 flips back to that page, and button 2 runs the stored callback.
 */
using UnityEngine;

public class GeneralConfirmationPage : UIPage
{
    private int m_noButtonPage;
    private OnConfirmationHandler m_confirmationHandler = null;

    public void SetupConfirmation(OnConfirmationHandler a_yesHandler, int a_noPage)
    {
        m_noButtonPage = a_noPage;
        m_confirmationHandler = a_yesHandler;
    }

	public override void OnClicked(int a_Id)
	{
        switch (a_Id)
        {
            case 1: // no
                FlipPageBack(m_noButtonPage);
                break;
            case 2: // yes
                if (m_confirmationHandler != null)
                    m_confirmationHandler();
                break;
        }
	}
}
