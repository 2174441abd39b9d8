/*
 * Options-menu page for the shooting controls. While enabled, it shows its camera and the scaled
 * controls picture, moves the web links and pauses ad refresh. Disabling undoes each of these, and
 * button 1 returns to page 4.
 */
using UnityEngine;

public class MainMenuControlShootingPage : UIPage
{
    private bool isActive = false;
    public Camera m_controlsCamera = null;
    public GameObject m_controlsShootingScreen = null;
    public GameObject m_webLinks = null;

    void Awake()
    {
        m_controlsCamera.enabled = false;

        // Only the x scale is multiplied by the GUI aspect factor, and y is then set equal to it,
        // so an x of 2 with factor 1.5 becomes 3 by 3.
        Vector3 _scale = m_controlsShootingScreen.transform.localScale;
        _scale.x = _scale.x * GameManager.guiManager.UI_ASPECT_XSCALE;
        _scale.y = _scale.x;
        m_controlsShootingScreen.transform.localScale = _scale;
        m_controlsShootingScreen.active = false;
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

        // The -30 world X shift here is cancelled by the +30 in Disabled, so every enable must be
        // matched by a disable.
        m_webLinks.transform.Translate(new Vector3(-30, 0, 0), Space.World);
        m_controlsCamera.enabled = true;

        GameManager.gameManager.m_adAdapter.SendMessage("PauseRefresh", SendMessageOptions.DontRequireReceiver);
        m_controlsShootingScreen.active = true;
    }

    public override void Disabled()
    {
        base.Disabled();

        m_controlsCamera.enabled = false;

        m_webLinks.transform.Translate(new Vector3(30, 0, 0), Space.World);

        m_controlsShootingScreen.active = false;	
        GameManager.gameManager.m_adAdapter.SendMessage("ResumeRefresh", SendMessageOptions.DontRequireReceiver);
    }
}
