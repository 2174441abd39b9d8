/*
 * Pause options menu. Buttons 1 and 2 flip forward to pages 3 and 4, and button 3 flips back to
 * page 1.
 */
using UnityEngine;

public class PauseOptionsPage : UIPage
{
    public override void OnClicked(int a_Id)
    {
        // controls
        switch (a_Id)
        {
            case 1:
                this.FlipPageForward(3);
                break;

			case 2:
				this.FlipPageForward(4);
				break;

            case 3:
                this.FlipPageBack(1);
                break;
        }
    }
}
