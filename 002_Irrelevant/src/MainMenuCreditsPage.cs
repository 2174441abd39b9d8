/*
 * Credits page. Enabling starts the credits roll with true, disabling stops it, and button 1 flips
 * back to page 2.
 */
using UnityEngine;
using TELSALIA;

public class MainMenuCreditsPage : UIPage
{
    public CameraRoll creditsRoll = null;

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
        this.creditsRoll.StartRoll(true);
    }

    public override void Disabled()
    {
        this.creditsRoll.StopRoll();
    }
}
