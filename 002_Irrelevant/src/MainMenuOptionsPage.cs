/*
 * Options menu. Buttons 1, 2 and 3 flip forward to pages 3, 4 and 6, and button 4 flips back to
 * page 1.
 */
using UnityEngine;

public class MainMenuOptionsPage : UIPage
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
                this.FlipPageForward(6);
                break;

            case 4:
                this.FlipPageBack(1);
                break;
        }
    }
}
