/*
 * Holds the menu textures, screen objects and button models that ButtonAnimController reads, and
 * resolves the main and option button holders at Start.
 */
using UnityEngine;

public class ButtonTextureController : MonoBehaviour {

    public Transform[] MainMenuThreeButtonFbx;

    [HideInInspector]
    public GameObject MainMenuButton;
    [HideInInspector]
    public GameObject OptionMenuButton;
   
    public Texture2D[] m_storyButton;
    public Texture2D[] m_survivalButton;
    public Texture2D[] m_optionButton;
    public Texture2D[] m_audioButton;
    public Texture2D[] m_creditButton;
    public Texture2D[] m_controlButton;

    public GameObject m_soundScreen, m_controlScreen,m_StoryScreen;
    public MenuScreenButton[] m_menuScreens;
    
    /// <summary>
    /// Assigns the two holders from the first two m_menuScreens entries. Since Start follows every
    /// Awake, ButtonAnimController's screen methods should run only after this.
    /// </summary>
    void Start()
    {

        
        MainMenuButton = m_menuScreens[0].m_activeButtonHolder;
        OptionMenuButton = m_menuScreens[1].m_activeButtonHolder;
        
    }
    void Update()
    {
       
    }

    
    void StartGame()
    {
        Debug.Log("Start Game Button Press:");
    }
}
