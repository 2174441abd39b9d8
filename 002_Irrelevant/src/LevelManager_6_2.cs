/*
 * Level manager in which OnTimerOver, OnCarTotaled and OnCarBusted each end the level, while
 * driving and chasing cues go to a BGM manager when one is assigned.
 */
using UnityEngine;
using System.Collections;

public class LevelManager_6_2 : GameLevel
{
	public BGMManager_L2 m_bgmManager;

	public override void Awake()
	{
		base.Awake();
	}
	
	public override void StartLevel( LevelData a_startData )
	{
		base.StartLevel( a_startData );	

	}
	
	public override void Pause()
	{
		
		
	}
	
	public override void Resume()
	{
		
	}
	
	void OnTimerOver()
	{
		Debug.Log("On Timer over");
		EndLevel();
	}
	
	void OnCarTotaled()
	{
		EndLevel();
	}
	
	void OnCarBusted()
	{
		EndLevel();
	}
	
	void PlayDriving()
	{
		if( m_bgmManager != null)
		{
			m_bgmManager.PlayDriving();
		}
	}

	void PlayChasing()
	{
		if( m_bgmManager != null)
		{
			m_bgmManager.PlayChasing();
			
		}
	}		
	
	/// <summary>
	/// The closing comic panel fades the level's music out before its own clip plays.
	/// </summary>
	void StopStealthBGM()
	{
		soundManager.BG_Fade(FadeType.FadeOut);
	}
	
	/// <summary>
	/// Sets the fade colour to black, starts a fade-in, waits time seconds, then shows the
	/// end-of-gameplay menu.
	/// </summary>
	IEnumerator ShowGamePlayMenu( float time )
	{
		// Fade out
		GameManager.fadeManager.m_fadeColor = Color.black;
		
		GameManager.fadeManager.StartFade( FadeType.FadeIn );
		yield return new WaitForSeconds( time );
		
		showEndGamplayMenu();
	}
}
