/*
 * Pause controls menu. Buttons 1 and 2 flip forward to pages 6 and 7, and button 3 flips back to
 * page 2. The camera is switched off in Awake.
 */
using UnityEngine;

public class PauseControlsPage : UIPage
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
                this.FlipPageForward(6);
                break;

            case 2:
                this.FlipPageForward(7);
                break;

            case 3:
                this.FlipPageBack(2);
                break;
        }
    }
}
