/*
 * Main menu level that shows its UIPageController pages and mixes in the menu music on start, and
 * offers three story-level buttons, of which levels 2 and 3 do nothing when isLiteVersion is set.
 * Picking a level sets discardInput to block further presses, starts a screen fade and a sound
 * fade-out, and loads the stored level name when the fade completes.
 */
using UnityEngine;

public class MainMenuScreen6Full : MenuLevel
{
	public UIPageController	m_mainMenuController;
	
	public AudioSource mainMenuSound;
	
	string m_levelToMoveTo;
	
	bool discardInput;
	
	public bool isLiteVersion = false;
	
	public string m_ShootingLevel = "Shooting_v31";
	public string m_DrivingLevel = "6_2_Driving_v13";
	public string m_PrisonLevel = "6_3_Prison_v5";
	public string m_ChaseLevel = "Shooting_v31";
	public string m_RooftopLevel = "6_2_Driving_v13";
	public string m_Bank = "Shooting_v31";
	
	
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
		
	}

	#region buttons
	
	void OnStoryLevel1()
	{
		if( discardInput )
			return;
		
		MoveToLevel( m_ShootingLevel );
	}
	
	void OnStoryLevel2()
	{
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
	
	#endregion
	
	
	void MoveToLevel( string a_levelName )
	{
		// Prevent multiple clicks
		discardInput = true;
		
		// Kept in a field because the fade callback receives only the fade type.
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
