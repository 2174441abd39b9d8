/*
 * Main menu level built on a UIPageController with six story-level buttons, of which only levels 1
 * and 4 respond when isLiteVersion is set. Each choice, or Continue, stores a destination, clears
 * the web-link buttons' enabled flag, starts a screen fade and a sound fade-out, and loads the
 * destination from the fade callback. discardInput blocks repeated story-level presses once a move
 * starts.
 */
using UnityEngine;

public class MainMenuScreen6 : MenuLevel
{
	public UIPageController	m_mainMenuController;
	
	public AudioSource mainMenuSound;
	string m_levelToMoveTo;
	/// <summary>
	/// Level data from the save, set and read only on the continue path.
	/// </summary>
	LevelData m_levelData;
	bool discardInput;
	
	public bool isLiteVersion = false;
	
	public string m_Level1 = "Shooting_v39";
	public string m_Level2 = "6_2_Driving_v13";
	public string m_Level3 = "6_3_Prison_v5";
	public string m_Level4 = "Shooting_v31";
	public string m_Level5 = "6_2_Driving_v13";
	public string m_Level6 = "6_3_Prison_v5";
	
	public OpenWebLinkOnTouch[]	webLinkButtons;

	
	public override void Awake()
	{				
		base.Awake();
		GameManager.fadeManager.StartFade( FadeType.FadeOut );	
	}
	
	public override void StartLevel( LevelData a_startData )
	{
		base.StartLevel( a_startData );		

		m_mainMenuController.DisplayPages(gameObject);
		soundManager.BG_MixInTrack(mainMenuSound);
		
		GameObject aaManager = GameManager.gameManager.m_adAdapter;
		// Skipped when no ad adapter is set; otherwise PauseRefresh then ResumeRefresh are sent in
		// the same frame, and neither needs a receiver.
		if (aaManager) {
			aaManager.SendMessage("PauseRefresh", SendMessageOptions.DontRequireReceiver);
			aaManager.SendMessage("ResumeRefresh",SendMessageOptions.DontRequireReceiver);
		}
			
	}
	
	
	#region buttons
	
	void OnStoryLevel1()
	{
		if( discardInput )
			return;
		
		MoveToLevel( m_Level1 );
	}
	
	void OnStoryLevel2()
	{
		if (isLiteVersion) return;
		
		if( discardInput )
			return;
		
		MoveToLevel( m_Level2 );
	}
	void OnStoryLevel3()
	{
		if (isLiteVersion) return;
		
		if( discardInput )
			return;
		
		MoveToLevel( m_Level3 );
	}
	void OnStoryLevel4()
	{
		
		if( discardInput )
			return;
		
		MoveToLevel( m_Level4 );
	}
	
	void OnStoryLevel5()
	{
		if (isLiteVersion) return;
		
		if( discardInput )
			return;
		
		MoveToLevel( m_Level5 );
	}
	void OnStoryLevel6()
	{
		if (isLiteVersion) return;
		
		if( discardInput )
			return;
		
		MoveToLevel( m_Level6 );
	}

	
	void OnContinueGame()
	{
		// Continue takes both the level name and its LevelData from the game save, and sets
		// discardInput without checking it first.
		SaveData save = GameManager.saveManager.GetGameSaveData();
		
		discardInput = true;
		
		m_levelToMoveTo = save.m_levelName;
		m_levelData = save.m_levelData;
		
		
		GameManager.fadeManager.StartFade( FadeType.FadeIn, OnFadeCompleteLevelData);
		
		soundManager.FadeSound(FadeType.FadeOut);
		foreach( OpenWebLinkOnTouch button in webLinkButtons )
			button.m_isEnabled = false;
	}
	
	
	#endregion
	
	
	void MoveToLevel( string a_levelName )
	{
		// Prevent multiple clicks
		discardInput = true;
		
		m_levelToMoveTo = a_levelName;
		
		
		GameManager.fadeManager.StartFade( FadeType.FadeIn, OnFadeComplete );
		
		soundManager.FadeSound(FadeType.FadeOut);
		// Clears m_isEnabled on each web-link button once a level move begins.
		foreach( OpenWebLinkOnTouch button in webLinkButtons )
			button.m_isEnabled = false;
	}

	void OnFadeComplete( FadeType a_type )
	{		
		GameManager.gameManager.MoveToLevel( m_levelToMoveTo );
	}
	
	/// <summary>
	/// Same as OnFadeComplete but also hands the saved LevelData to the level move.
	/// </summary>
	void OnFadeCompleteLevelData( FadeType a_type )
	{		
		GameManager.gameManager.MoveToLevel( m_levelToMoveTo, m_levelData );
	}
	
	public override void Pause()
	{
		
	}
	
	public override void Resume()
	{
		
	}
	
}
