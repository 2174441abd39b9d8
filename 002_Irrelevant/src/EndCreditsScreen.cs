/*
 * Runs the end-credits level: a fade-out started in Awake unlocks skipping when it completes,
 * StartLevel clears save data and starts the camera roll, and Update then hands control to
 * m_nextLevel.
 */
using UnityEngine;

public class EndCreditsScreen : MenuLevel
{
	public CameraRoll m_cameraRoll;
	public float initialDelay = 2f;
	
	float waitVal;
	public string m_nextLevel = "3_Disclaimer";
	bool exiting;
	
	bool canSkip;
	
	public override void Awake()
	{
		base.Awake();
		GameManager.fadeManager.StartFade( FadeType.FadeOut, OnFadeOutComplete );
	}
	
	public override void StartLevel( LevelData a_startData )
	{
		base.StartLevel( a_startData );
		GameManager.saveManager.ResetSaveData();
		m_cameraRoll.StartRoll( false );
		GameManager.gameManager.m_adAdapter.SendMessage("ResumeRefresh",SendMessageOptions.DontRequireReceiver);
	}
			
	public override void Update()
	{
		if( exiting )
			return;
		
		// Until the opening fade-out completes, neither a touch nor a finished roll ends the
		// credits.
		if( canSkip )
		{
			if( Input.touchCount > 0 )
				Skip();
			
			else if( m_cameraRoll.creditsFinished )
				Skip();
		}
	}
	
	
	public override void Pause()
	{
		
	}
	
	public override void Resume()
	{
	}
	
	private void OnFadeOutComplete( FadeType a_type )
	{
		canSkip = true;
	}
	
	void Skip()
	{
		// Set first so later frames return early and OnLevelComplete is requested only once.
		exiting = true;
		
		GameManager.gameManager.OnLevelComplete( m_nextLevel );
	}
}
