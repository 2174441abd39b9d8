/*
 * Shows and hides the pause screen and moves between its pause, options, sound and control panels.
 * Game actions such as resume, restart, load and quit are forwarded to the IPauseScreenHandler
 * given to RegisterHandler. Each sub-panel method stores, through SetBackScreen, the function
 * leading one level back, and BackScreen invokes it. Sound and control lead back to OnOptions, and
 * options lead back to OnPauseScreen.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour {

	public GameObject m_optionMenuScreen;
	public GameObject m_soundScreen;
	public GameObject m_controlScreen;
	public GameObject m_pauseScreen;
	public GameObject m_backScreenButon;
	public GameObject m_resumeButton;
	
	/// <summary>
	/// Target of BackScreen; each SetBackScreen call replaces it, so only the latest back step is
	/// kept.
	/// </summary>
	System.Func<bool> m_backScreenFunc;
	
	
	/// <summary>
	/// Must be set through RegisterHandler before any of the forwarding callbacks runs, since they
	/// call it without a check.
	/// </summary>
	IPauseScreenHandler m_pauseHandler;
	
	public GameObject m_pauseAnimButton;
	bool m_isPauseAnimPay = false;
	
	public Camera m_pauseCamera;
	
	PauseScreenMode m_currentMode;
	
	
	
	public void RegisterHandler(IPauseScreenHandler a_handler)
	{
		m_pauseHandler = a_handler;
		
	}
	
	/// <summary>
	/// In End mode the resume button is hidden when the screen is shown, and again whenever
	/// OnPauseScreen rebuilds the pause panel.
	/// </summary>
	public void ShowPauseScreen(PauseScreenMode a_mode)
	{
		m_currentMode = a_mode;
		m_pauseScreen.SetActiveRecursively(true);
		m_pauseCamera.enabled = true;
		if(m_currentMode == PauseScreenMode.End)
		{
			m_resumeButton.SetActiveRecursively(false);
		}
		
	}
	
	public void HidePauseScreen()
	{
		TELSALIA.Utilities.Assert("HidePauseScreen");
		
		m_pauseScreen.SetActiveRecursively(false);
		m_pauseCamera.enabled = false;
		PlayPauseAnimOff();
	}
	
	#region pause callbacks
	
	/// <summary>
	/// Returns bool to match the Func&lt;bool&gt; stored by SetBackScreen, and the value is always
	/// true.
	/// </summary>
	public bool OnPauseScreen()
	{
		m_pauseScreen.SetActiveRecursively(true);
		m_optionMenuScreen.SetActiveRecursively(false);
		if(m_currentMode == PauseScreenMode.End)
		{
			m_resumeButton.SetActiveRecursively(false);
		}
		return true;
	}
	
	private void PlayPauseAnimOff()
	{
		
			m_isPauseAnimPay = false;
		
		
	}
	
	private void OnLoadGame()
	{
		TELSALIA.Utilities.Assert("On Pause Load");
		m_pauseHandler.OnLoadGame();
	}
	
	private bool OnOptions()
	{
		PlayPauseAnimOff();
		if(!m_isPauseAnimPay)
		{
			m_pauseScreen.SetActiveRecursively(false);
			
			m_soundScreen.SetActiveRecursively(false);
			m_controlScreen.SetActiveRecursively(false);
		
			m_optionMenuScreen.SetActiveRecursively(true);
		
			SetBackScreen(OnPauseScreen);
		}
		
		return true;
	}
	
	private void OnAudio()
	{
		m_optionMenuScreen.animation.Play("MainMenuOff");
		m_optionMenuScreen.SetActiveRecursively(false);
		
		
		m_backScreenButon.SetActiveRecursively(true);
		m_soundScreen.SetActiveRecursively(true);
		
		SetBackScreen(OnOptions);
	}
	
	private void OnControl()
	{
		m_optionMenuScreen.animation.Play("MainMenuOff");
		m_optionMenuScreen.SetActiveRecursively(false);
		
		m_controlScreen.SetActiveRecursively(true);
		
		SetBackScreen(OnOptions);
	}
	
	private void OnQuitGame()
	{
		m_pauseHandler.OnQuitGame();
	}
	
	private void OnRestartCheckpoint()
	{
		m_pauseHandler.OnRestartCheckpoint();
	}
	
	private void OnRestartLevel()
	{
		m_pauseHandler.OnRestartLevel();
	}
	
	private void OnResumeGame()
	{
		Debug.Log ("Resume game");
		m_pauseHandler.OnResumeGame();
	}
	
	private void OnSaveGame()
	{
		TELSALIA.Utilities.Assert("OnPauseSave");
	}
	
	#endregion	
	
	private void SetBackScreen(System.Func<bool> Func)
	{
		Debug.Log ("REgistered Screen");
		m_backScreenFunc = Func;
	}
	
	private void BackScreen()
	{
		m_backScreenFunc.Invoke();
		Debug.Log ("BackScreen Called.........");
	}
	
}
