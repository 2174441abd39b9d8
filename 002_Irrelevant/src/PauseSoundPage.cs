/*
 * Pause sound page. Enabling turns the effects and background sliders on, and disabling turns them
 * off and saves the settings. Button 1 flips back to page 2.
 */
using UnityEngine;

public class PauseSoundPage : UIPage
{
    public DragObjectSfx m_sfxSlider;
    public DragObjectBg m_bgSlider;

    public override void OnClicked(int a_Id)
    {
        switch (a_Id)
        {

            case 1:
                this.FlipPageBack(2);
                break;
        }
    }

    public override void Enabled()
    {
        base.Enabled();

        this.m_sfxSlider.Enable(true);
        this.m_bgSlider.Enable(true);
    }

    public override void Disabled()
    {
        base.Disabled();

        m_sfxSlider.Enable(false);
        m_bgSlider.Enable(false);
        // The volumes set on this page are kept in the save file.
        GameManager.saveManager.SaveSettings();
    }
}
