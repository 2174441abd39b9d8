/*
 * Drives a touch-style main menu with option, control, story and sound screens. While the mouse
 * button is held and no transition runs, Update picks the current screen from the m_is flags and
 * passes it to MenuTouchInput. MenuTouchInput asks TouchController which tagged button lies under
 * the pointer and starts that button's coroutine. Each navigation coroutine clears one screen
 * flag, sets another and plays the leaving and arriving screens' animations.
 */
using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour {		
	
	/// <summary>
	/// Starts true, so the main screen's buttons are read first; every navigation coroutine clears
	/// one of these five flags and sets another, so exactly one stays true.
	/// </summary>
	private bool m_isMainMenu = true;
	
	private bool m_isOptionMenu = false;
	
	private bool m_isControlMenu = false;
	
	private bool m_isStoryMenu = false;
	
	private bool m_isSoundMenu = false;
	
	public GameObject m_MainMenu;
	
	public GameObject m_OptionMenu;	
	
	public GameObject m_ControlMenu;
	
	public GameObject m_StoryMenu;
	
	public GameObject m_SoundMenu;	
	
	/// <summary>
	/// Casts the pointer ray against button colliders, and each GetTouch call tests a single tag.
	/// </summary>
	public TouchController m_TouchController;
	
	private bool _isTouch = false;	
	
	/// <summary>
	/// Read by Update; each coroutine sets it before its wait and clears it afterwards.
	/// </summary>
	private bool isTransitioning = false;
	
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {	
		// Runs on every frame the button is held, but no new coroutine starts while a
		// transition is still running.
		if(Input.GetMouseButton(0) && !isTransitioning)
		{      
            // The flags are tested in this order, but only one is ever true, so the order never
            // decides between screens.
            if(m_isMainMenu)
			{             
                MenuTouchInput(Menu.MainMenu);
			}
			else if(m_isOptionMenu)
			{
				MenuTouchInput(Menu.OptionMenu);
			}
			else if(m_isControlMenu)
			{
				MenuTouchInput(Menu.ControlMenu);		
			}
			else if(m_isStoryMenu)
			{
				MenuTouchInput(Menu.StoryMenu);		
			}
			else if(m_isSoundMenu)
			{
				MenuTouchInput(Menu.SoundMenu);		
			}
		}		
	}	
	
	/// <summary>
	/// Checks only the buttons of the given screen; a press that matches no tag starts nothing, so
	/// a held button keeps being re-checked every frame.
	/// </summary>
	private void MenuTouchInput(Menu _menu)
	{
		switch(_menu)
		{			
			case Menu.MainMenu:	
				
				// Every GetTouch call casts the same pointer ray, so in an else-if chain at most
				// one tag can match the collider that was hit.
				if(this.m_TouchController.GetTouch(MenuTagHolder.m_StoryMode))
                    StartCoroutine(StoryMode());
				else if(this.m_TouchController.GetTouch(MenuTagHolder.m_SurvivalMode))
                    StartCoroutine(SurvivalMode());				
				else if(this.m_TouchController.GetTouch(MenuTagHolder.m_Option))
                     StartCoroutine(Option());
				else if(this.m_TouchController.GetTouch(MenuTagHolder.m_moreGame))
                    StartCoroutine(MoreGame());
				
			break;
			
			case Menu.OptionMenu:
			
				if(this.m_TouchController.GetTouch(MenuTagHolder.m_Control))
				  	StartCoroutine(OptionControl());
				else if(this.m_TouchController.GetTouch(MenuTagHolder.m_Credit))
				 	 StartCoroutine(OptionCredit());	
			 	else if(this.m_TouchController.GetTouch(MenuTagHolder.m_Sound))
				 	 StartCoroutine(OptionSound());
				else if(this.m_TouchController.GetTouch(MenuTagHolder.m_OptionBack))
				 	StartCoroutine(OptionBack());				
			break;
			
			case Menu.ControlMenu:
			
				if(this.m_TouchController.GetTouch(MenuTagHolder.m_ControlBack))
					StartCoroutine(ControlBack());
			
			break;
			
			case Menu.StoryMenu:
			
				if(this.m_TouchController.GetTouch(MenuTagHolder.m_StoryBack))
				StartCoroutine(StoryBack());		
			
			break;
			
			case Menu.SoundMenu:
			
				if(this.m_TouchController.GetTouch(MenuTagHolder.m_SoundBack))
					StartCoroutine(SoundBack());
				else if(this.m_TouchController.GetTouch(MenuTagHolder.m_SoundBg))
					StartCoroutine(SoundBg());
				else if(this.m_TouchController.GetTouch(MenuTagHolder.m_SoundSfx))
					StartCoroutine(SoundSfx());			
			
			break;
		
		}		
	}
	
	/// <summary>
	/// Every transition waits 0.8 s before swapping screens; the menu flags change only after the
	/// wait, and input is ignored until then.
	/// </summary>
	IEnumerator StoryMode()
	{
		isTransitioning = true;
		yield return new WaitForSeconds(.8f);
		Debug.Log("Story Mode button is clicked.... : ");
		// The current screen plays Next to leave and the target screen plays On to arrive; the
		// back coroutines use Return and Back in the same way.
		gameObject.animation.Play("Next");
		m_StoryMenu.animation.Play("On");
		m_isMainMenu = false;
		m_isStoryMenu = true;
		isTransitioning = false;
	}
	IEnumerator SurvivalMode()
	{
		// Survival, more games, credits and sound effects only wait and log: they block input for
		// the wait but change no screen.
		isTransitioning = true;
		yield return new WaitForSeconds(.8f);
		Debug.Log("SurvivalMode button is clicked.... : ");
		isTransitioning = false;
	}
	IEnumerator Option()
	{
		isTransitioning = true;
		yield return new WaitForSeconds(.8f);		
		gameObject.animation.Play("Next");
		m_OptionMenu.animation.Play("On");
		m_isMainMenu = false;
		m_isOptionMenu = true;
		Debug.Log("Option Mode button is clicked.... : ");
		isTransitioning = false;
	}
	IEnumerator MoreGame()
	{
		isTransitioning = true;
		yield return new WaitForSeconds(.8f);
		Debug.Log("MoreGame Mode button is clicked.... : ");
		isTransitioning = false;
	}
	IEnumerator OptionControl()
	{
		isTransitioning = true;
		yield return new WaitForSeconds(.8f);
		m_isOptionMenu = false;
		m_isControlMenu = true;
		m_OptionMenu.animation.Play("Next");
		m_ControlMenu.animation.Play("On");
        Debug.Log("OptionControl Mode button is clicked.... : ");
		isTransitioning = false;
	}
	IEnumerator OptionCredit()
	{
		isTransitioning = true;
		yield return new WaitForSeconds(.8f);
		Debug.Log("OptionCredit Mode button is clicked.... : ");
		isTransitioning = false;
	}		
	IEnumerator OptionSound()
	{
		isTransitioning = true;
		yield return new WaitForSeconds(.8f);
		m_isOptionMenu = false;
		m_isSoundMenu = true;
		m_OptionMenu.animation.Play("Next");
		m_SoundMenu.animation.Play("On");
		Debug.Log("OptionSound Mode butto#region for Option Menun is clicked.... : ");
		isTransitioning = false;
	}
	
	#region for Option Menu
	IEnumerator OptionBack()
	{
		isTransitioning = true;
		yield return new WaitForSeconds(.8f);
		// isTransitioning is cleared before the flags change, but nothing yields in between, so
		// Update never sees the mixed state.
		m_OptionMenu.animation.Play("Return");
		isTransitioning = false;
		m_MainMenu.animation.Play("Back");
		m_isOptionMenu = false;
		m_isMainMenu = true;
		
		Debug.Log("OptionBack Mode button is clicked.... : ");
	}
	IEnumerator ControlBack()
	{
		isTransitioning = true;
		yield return new WaitForSeconds(.8f);
		m_ControlMenu.animation.Play("Return");
		isTransitioning = false;
		m_OptionMenu.animation.Play("Back");
		// Goes back to the options screen, not the main menu, so the option flag is set again.
		m_isOptionMenu = true;
		m_isControlMenu = false;
		Debug.Log("OptionBack Mode button is clicked.... : ");
	}
	IEnumerator StoryBack()
	{
		isTransitioning = true;
		yield return new WaitForSeconds(.8f);
		m_StoryMenu.animation.Play("Return");
		isTransitioning = false;
		m_MainMenu.animation.Play("Back");	
		m_isMainMenu = true;	
		m_isStoryMenu = false;		
		Debug.Log("StoryBack Mode button is clicked.... : ");
	}	
	IEnumerator SoundBg()
	{
		isTransitioning = true;
		// A zero-second wait still suspends the coroutine until a later frame, so input is blocked
		// only until it resumes.
		yield return new WaitForSeconds(.0f);
		isTransitioning = false;
	}	
	IEnumerator SoundSfx()
	{
		isTransitioning = true;
		yield return new WaitForSeconds(.8f);		
		Debug.Log("SoundSfx Mode button is clicked.... : ");
		isTransitioning = false;
	}
	
	IEnumerator SoundBack()
	{
		isTransitioning = true;
		yield return new WaitForSeconds(.8f);
		m_SoundMenu.animation.Play("Return");
		isTransitioning = false;
		m_OptionMenu.animation.Play("Back");	
		m_isOptionMenu = true;	
		m_isSoundMenu = false;		
		Debug.Log("StoryBack Mode button is clicked.... : ");
	}
	#endregion
}
