/*
 * Main menu level that starts a fade-out on Awake, mixes in the menu music on StartLevel, and
 * reacts through its button handlers. Screen buttons drive the ButtonAnimController and register
 * which screen Back returns to, while story-level buttons start a screen fade whose callback loads
 * the stored level name. The discardInput flag, set on the first level request, then blocks
 * further story-level and Back presses.
 */
using UnityEngine;

public class MainMenuScreen : MenuLevel
{
	public ButtonAnimController m_buttonAnimcontroller;
	public AudioSource mainMenuSound;
	string m_levelToMoveTo;
	bool discardInput;
	
	public bool isLiteVersion = false;
	
	public string m_ShootingLevel = "Shooting_v31";
	public string m_DrivingLevel = "6_2_Driving_v13";
	public string m_PrisonLevel = "6_3_Prison_v5";
	
	
	public override void Awake()
	{	
		
		
		base.Awake();
		GameManager.fadeManager.StartFade( FadeType.FadeOut );	
	}
	
	public override void StartLevel( LevelData a_startData )
	{
		base.StartLevel( a_startData );
		
		soundManager.BG_MixInTrack(mainMenuSound);
		
	}
	
	void OnGUI()
	{
	}
	

	#region buttons
	// FullMenu buttons
	void OnNewGame()
	{
		// OnNewGame and OnOption skip both the fade and the discardInput guard, loading at once
		// with a fresh LevelData set to sequence 1.
		LevelData levelData = new LevelData();
		levelData.m_SequenceId = 1;
		levelData.m_seqData = new SequenceData();
		
		GameManager.gameManager.MoveToLevel( m_ShootingLevel, levelData );
	}
	
	void OnOption()
	{
		LevelData levelData = new LevelData();
		levelData.m_SequenceId = 1;
		levelData.m_seqData = new SequenceData();
		
		GameManager.gameManager.MoveToLevel( m_DrivingLevel, levelData );
	}
	
	bool MenuScreen()
	{
		
		m_buttonAnimcontroller.MainMenuScreen();
		
		Debug.Log("Press Audio Button");
		return true;
	}
	
	bool StoryMode()
	{
		Debug.Log("StoryMode Game Button Press:");
		
		m_buttonAnimcontroller.StoryMode();
		// Registering MenuScreen as the back target makes Back from the story screen return to the
		// main screen.
		m_buttonAnimcontroller.SetBackScreen(MenuScreen);
		return true;
	}
	
	void SurvivalMode()
	{
		Debug.Log("SurvivalMode Game Button Press:");
	}
	
	bool Options()
	{
		m_buttonAnimcontroller.SetBackScreen(MenuScreen);
		m_buttonAnimcontroller.Options();
		
		Debug.Log("Options Game Button Press:");
		return true;
	}
	
	bool Audio()
	{
		m_buttonAnimcontroller.Audio();
		// Audio and Controls both register Options as the back target, so Back goes one screen up
		// rather than to the main screen.
		m_buttonAnimcontroller.SetBackScreen(Options);
		
		Debug.Log("Press Audio Button");
		return true;
	}
	
	bool Controls()
	{
		m_buttonAnimcontroller.Controls();
		m_buttonAnimcontroller.SetBackScreen(Options);
		
		return true;
	}
	
	void StoryLevel()
	{

		Debug.Log(" Press StroyLevel1 ............");	
	}
	
	void OnStoryLevel1()
	{
		if( discardInput )
			return;
		
		MoveToLevel( m_ShootingLevel );
	}
	
	void OnStoryLevel2()
	{
		// When isLiteVersion is set, levels 2 and 3 ignore presses entirely.
		if (isLiteVersion) return;
		
		if( discardInput )
			return;
		
		MoveToLevel( m_DrivingLevel );
	}
	void OnStoryLevel3()
	{
		if (isLiteVersion) return;
		
		if( discardInput )
			return;
		
		MoveToLevel( m_PrisonLevel );
	}
	
	bool Back()
	{
		
				// Prevent multiple clicks
		if( discardInput )
			return false;
		
		m_buttonAnimcontroller.BackScreen();
		
		Debug.Log("Back Game Button Press:");
		return true;
	}
	#endregion
	
	
	void MoveToLevel( string a_levelName )
	{
		// Prevent multiple clicks
		discardInput = true;
		
		// Stored for OnFadeComplete, which reads it once the screen fade finishes.
		m_levelToMoveTo = a_levelName;
		
		
		GameManager.fadeManager.StartFade( FadeType.FadeIn, OnFadeComplete );
		soundManager.FadeSound(FadeType.FadeOut);
	}

	void OnFadeComplete( FadeType a_type )
	{		
		GameManager.gameManager.MoveToLevel( m_levelToMoveTo );
	}
	
	public override void Pause()
	{
		
	}
	
	public override void Resume()
	{
	}
	
}
