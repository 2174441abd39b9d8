/*
 * Story level select. It reads the unlocked level from the save manager and gives each locked
 * button a disabled texture and a fail sound. On click, buttons 1 to 6 start their level only if
 * it is unlocked; otherwise they clear isClicked so the button can be pressed again. Button 7
 * flips back to page 1.
 */
using UnityEngine;

public class MainMenuStoryPage : UIPage
{
    /// <summary>
    /// m_levelButtons needs six entries. The renderer and disabled-texture arrays are read from
    /// index m_unlockedLevel up to index 5.
    /// </summary>
    public Renderer[] m_levelButtonRenderers;
    public Texture2D[] m_levelButtonEnabled;
    public Texture2D[] m_levelButtonDisabled;
    public UIPageButton[] m_levelButtons;
    public AudioSource validButtonAudio, invalidButtonAudio;

    //count is more by 1 as these are indexes it needs to actually look like levels 1..6 [not 0..5]
    private int m_unlockedLevel = 1;

    void Awake()
    {
        m_unlockedLevel = GameManager.saveManager.unlockedLevel;
        // A value of -1 from the save manager is mapped to 1, which leaves level 1 playable.
        if (m_unlockedLevel == -1)
            m_unlockedLevel = 1;

        adjustButtons();
    }

	public override void OnClicked(int a_Id)
	{
        switch (a_Id)
        {
            case 1:
				// Each case compares the unlocked count with its own button id, which equals the
				// level number. With m_unlockedLevel 3, buttons 1 to 3 start a level and buttons 4
				// to 6 only reset isClicked.
				if (m_unlockedLevel >= a_Id)
				{
                    // play story level 1
                    m_pageController.m_controls.SendMessage("OnStoryLevel1", SendMessageOptions.DontRequireReceiver);
                    m_pageController.HidePages();
				}
				else
				{
					//not unlocked
					this.isClicked = false;
				}
	
                break;
            case 2:
    			if (m_unlockedLevel >= a_Id)
				{
                    // play story level 2
                    m_pageController.m_controls.SendMessage("OnStoryLevel2", SendMessageOptions.DontRequireReceiver);
                    m_pageController.HidePages();
				}
				else
				{
					//not unlocked
					this.isClicked = false;
				}
				break;
            case 3:
				if (m_unlockedLevel >= a_Id)
				{
                    // play story level 3
                    m_pageController.m_controls.SendMessage("OnStoryLevel3", SendMessageOptions.DontRequireReceiver);
                    m_pageController.HidePages();
				}
				else
				{
					//not unlocked
					this.isClicked = false;
				}
				break;
            case 4:
			if (m_unlockedLevel >= a_Id)
				{
                    // play story level 4
                    m_pageController.m_controls.SendMessage("OnStoryLevel4", SendMessageOptions.DontRequireReceiver);
                    m_pageController.HidePages();
				}
				else
				{
					//not unlocked
					this.isClicked = false;
				}
				break;
            case 5:
				if (m_unlockedLevel >= a_Id)
				{
                    // play story level 5
                    m_pageController.m_controls.SendMessage("OnStoryLevel5", SendMessageOptions.DontRequireReceiver);
                    m_pageController.HidePages();
				}
				else
				{
					//not unlocked
					this.isClicked = false;
				}
				break;
            case 6:
				if (m_unlockedLevel >= a_Id)
				{
                    // play story level 6
                    m_pageController.m_controls.SendMessage("OnStoryLevel6", SendMessageOptions.DontRequireReceiver);
                    m_pageController.HidePages();
				}
				else
				{
					//not unlocked
					this.isClicked = false;
				}
				break;
            case 7:
                // goto main menu page
                this.FlipPageBack(1);
                break;
        }
	}

    private void adjustButtons()
    {
        // Buttons 0 to m_unlockedLevel - 1 get the valid click sound. With m_unlockedLevel 3 that
        // is indexes 0, 1 and 2, shown as levels 1 to 3.
        for (int i = 0; i < m_unlockedLevel; i++)
        {
            m_levelButtons[i].m_clickSound = validButtonAudio;
        }
        
        // The remaining buttons up to index 5 get the disabled texture and the invalid sound.
        // Unlocked buttons keep the texture they already have.
        for (int i = m_unlockedLevel; i < 6; i++)
        {
            m_levelButtonRenderers[i].material.mainTexture = m_levelButtonDisabled[i];

			m_levelButtons[i].m_clickSound = invalidButtonAudio;
        }
    }
}
