/*
 * Options-menu page for the driving controls. While enabled, it turns on its own camera and the
 * scaled controls picture, shifts the web links and pauses ad refresh. Disabled reverses each
 * step, and button 1 flips back to page 4.
 */
using UnityEngine;

public class MainMenuControlDrivingPage : UIPage
{
    private bool isActive = false;
    public Camera m_controlsCamera = null;
    public GameObject m_controlsDrivingScreen = null;
    public GameObject m_webLinks = null;

    void Awake()
    {
        m_controlsCamera.enabled = false;

        // The x scale is multiplied by the GUI aspect factor, and y is copied from the new x: an x
        // of 2 with factor 1.5 gives 3 by 3.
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

        // Enabled moves the links 30 units along world -X and Disabled moves them 30 back, so the
        // two calls must stay paired or the links drift.
        m_webLinks.transform.Translate(new Vector3(-30,0,0),Space.World);

        m_controlsCamera.enabled = true;

        GameManager.gameManager.m_adAdapter.SendMessage("PauseRefresh", SendMessageOptions.DontRequireReceiver);
        m_controlsDrivingScreen.active = true;
    }

    public override void Disabled()
    {	
        base.Disabled();

        m_controlsCamera.enabled = false;

        m_webLinks.transform.Translate(new Vector3(30, 0, 0), Space.World);

        m_controlsDrivingScreen.active = false;
        GameManager.gameManager.m_adAdapter.SendMessage("ResumeRefresh", SendMessageOptions.DontRequireReceiver);
    }
}
