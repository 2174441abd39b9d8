/*
 * Pause-menu page for the driving controls. Its camera and scaled controls picture are shown only
 * while the page is enabled, and button 1 flips back to page 4.
 */
using UnityEngine;

public class PauseControlsDriving : UIPage
{
    private bool isActive = false;
    public Camera m_controlsCamera = null;
    public GameObject m_controlsDrivingScreen = null;

    void Awake()
    {
        m_controlsCamera.enabled = false;

        // The x scale is multiplied by the GUI aspect factor and y is set to match: 2 with factor
        // 1.5 gives 3 by 3.
        Vector3 _scale = m_controlsDrivingScreen.transform.localScale;
        _scale.x = _scale.x * GameManager.guiManager.UI_ASPECT_XSCALE;
        _scale.y = _scale.x;
        m_controlsDrivingScreen.transform.localScale = _scale;
        m_controlsDrivingScreen.active = false;
    }

    public override void OnClicked(int a_Id)
    {
        switch (a_Id)
        {
            case 1:
                this.FlipPageBack(4);
                break;
        }
    }

    public override void Enabled()
    {
        base.Enabled();

        m_controlsCamera.enabled = true;
        m_controlsDrivingScreen.active = true;
    }

    public override void Disabled()
    {
        base.Disabled();

        m_controlsCamera.enabled = false;
        m_controlsDrivingScreen.active = false;
    }
}
