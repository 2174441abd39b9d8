/*
 * Controls menu. Buttons 1 and 2 flip forward to pages 8 and 9, and button 3 flips back to page 2.
 * The controls camera starts disabled.
 */
using UnityEngine;

public class MainMenuControlsPage : UIPage
{
    private bool isActive = false;
    public Camera m_controlsCamera = null;

    void Awake()
    {
        m_controlsCamera.enabled = false;
    }

    public override void OnClicked(int a_Id)
    {
        switch (a_Id)
        {
			case 1:
				this.FlipPageForward(8);
				break;

			case 2:
				this.FlipPageForward(9);
				break;

			case 3:
				this.FlipPageBack(2);
				break;
        }
    }
}
