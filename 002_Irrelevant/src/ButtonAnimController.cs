/*
 * Switches the menu between the main, options, audio, controls and story screens by toggling
 * GameObjects held here and in a ButtonTextureController, then replaying the menu animations. Each
 * screen method returns true so it fits Func<bool>, which lets a caller register one through
 * SetBackScreen and run it later with BackScreen. The screen holders come from
 * ButtonTextureController.Start, so these methods need that Start to have run first.
 */
using UnityEngine;
using System; 

public class ButtonAnimController : MonoBehaviour {

    public GameObject m_mainMenuButtonFbx;
    public GameObject m_mainMenuBGFbx;
    public GameObject m_mainMenuBackFbx;
    ButtonTextureController m_buttonTextureController;
    
    GameObject m_currentScreen;
    Func<bool> BackScreenFunction;
    Transform m_controlFbx;
    Transform m_audioFbx;

    
    /// <summary>
    /// Finds ButtonTextureController on the button model. MainMenuThreeButtonFbx needs at least two
    /// entries: the first is taken as the control button and the second as the audio button.
    /// </summary>
    void Awake()
    {
         m_buttonTextureController = m_mainMenuButtonFbx.GetComponent<ButtonTextureController>();
         m_controlFbx = m_buttonTextureController.MainMenuThreeButtonFbx[0];
         m_audioFbx = m_buttonTextureController.MainMenuThreeButtonFbx[1];
    }


    public void PlayAnimOff()
    {
        m_mainMenuButtonFbx.animation.Play("MainMenuOff");

    }
    /// <summary>
    /// Plays MainMenuOff, the background clip, the back clip only when that object is active, and
    /// finally MainMenuOn on the same button model.
    /// </summary>
    void PlayAnimOn()
    {
        PlayAnimOff();
        m_mainMenuBGFbx.animation.Play();

        if (m_mainMenuBackFbx.active)
        {
            m_mainMenuBackFbx.animation.Play();
        }
       
        m_mainMenuButtonFbx.animation.Play("MainMenuOn");
    }

    /// <summary>
    /// Uses index 1 of each texture array, so m_controlButton and m_audioButton need at least two
    /// textures.
    /// </summary>
    void SetMaterialsFbx()
    {
        m_controlFbx.renderer.material.mainTexture = m_buttonTextureController.m_controlButton[1];
        m_audioFbx.renderer.material.mainTexture = m_buttonTextureController.m_audioButton[1];
    }


    /// <summary>
    /// Hides the main buttons and both option sub-screens, then shows the back and background
    /// models. It swaps the button textures, replays the animations and finally reveals the option
    /// buttons.
    /// </summary>
    public bool Options()
    {
        
        m_buttonTextureController.MainMenuButton.SetActiveRecursively(false);
        m_buttonTextureController.m_soundScreen.SetActiveRecursively(false);
        m_buttonTextureController.m_controlScreen.SetActiveRecursively(false);
        m_mainMenuBackFbx.SetActiveRecursively(true);
        m_mainMenuBGFbx.SetActiveRecursively(true);
        SetMaterialsFbx();
        PlayAnimOn();
        m_buttonTextureController.OptionMenuButton.SetActiveRecursively(true);
        return true;

    }

    public bool StoryMode()
    {
        m_buttonTextureController.MainMenuButton.SetActiveRecursively(false);
        m_mainMenuBGFbx.SetActiveRecursively(false);
        m_mainMenuButtonFbx.SetActiveRecursively(false);
        m_mainMenuBackFbx.SetActiveRecursively(false);
        m_buttonTextureController.m_StoryScreen.SetActiveRecursively(true);
       
        return true;
    }
    
    public bool Audio()
    {
        m_buttonTextureController.OptionMenuButton.SetActiveRecursively(false);
        m_mainMenuBackFbx.SetActiveRecursively(true);
        m_mainMenuButtonFbx.SetActiveRecursively(false);
        m_buttonTextureController.m_soundScreen.SetActiveRecursively(true);
        PlayAnimOn();
        return true;
    }

    public bool Controls()
    {
        m_buttonTextureController.OptionMenuButton.SetActiveRecursively(false);
        m_mainMenuBackFbx.SetActiveRecursively(false);
        m_mainMenuBGFbx.SetActiveRecursively(false);
        m_mainMenuButtonFbx.SetActiveRecursively(false);
     
        m_buttonTextureController.m_controlScreen.SetActiveRecursively(true);
       
        return true;
    }
  

    /// <summary>
    /// Activates the background and button models only when they are inactive, then replays the
    /// menu animations.
    /// </summary>
    public bool MainMenuScreen()
    {
        m_mainMenuBackFbx.SetActiveRecursively(false);
        m_buttonTextureController.m_StoryScreen.SetActiveRecursively(false);
        m_buttonTextureController.OptionMenuButton.SetActiveRecursively(false);
        m_buttonTextureController.MainMenuButton.SetActiveRecursively(true);

        
        if (!m_mainMenuBGFbx.active)
        {
            m_mainMenuBGFbx.SetActiveRecursively(true);
        }
       
        if (!m_mainMenuButtonFbx.active)
        {
            m_mainMenuButtonFbx.SetActiveRecursively(true);
        }
       
        PlayAnimOn();
      
        return true;
    }

    /// <summary>
    /// Replaces any earlier stored function; for example, passing MainMenuScreen makes the next
    /// BackScreen return to the main menu.
    /// </summary>
    public void SetBackScreen(Func<bool> funcName)
    {

        BackScreenFunction = funcName;

        Debug.Log(" function Pointer Assigns new function.............: " + funcName);

    }
    /// <summary>
    /// Invokes whatever SetBackScreen stored last. If nothing was stored, invoking the null
    /// delegate throws a NullReferenceException.
    /// </summary>
    public void BackScreen()
    {
        BackScreenFunction();
    }
}
