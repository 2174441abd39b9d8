/*
 * Level manager that ends the level when the player's health controller raises its death event,
 * turns off the health-meter camera at level end, and forwards music cues to a BGM manager when
 * one is assigned. The save and load overrides pass straight through to the base class, with
 * getSaveData also keeping the result in m_lvlData.
 */
using UnityEngine;
using System.Collections;

public class LevelManager_6_1 : GameLevel
{
	public NavigationArrow navArrow;
	public BGMManager_L1 m_bgmManager;
	public Camera m_sylHealthMeter;
	
	public override void Awake()
	{		
		base.Awake();
		GameManager.fadeManager.m_fadeColor = Color.black;
	}
	
	public override void Start()
	{
		base.Start();
		// Requires playerRef to carry a HealthController, otherwise GetComponent returns null and
		// this line throws.
		playerRef.GetComponent<HealthController>().OnIsDead += HandleOnIsDead;
	}
	
	void HandleOnIsDead (object sender, System.EventArgs e)
	{
		Debug.Log("Player is Dead");
		EndLevel();
	}
	
	public override void OnGameLevelEnd()
	{
		base.OnGameLevelEnd();
		if(m_sylHealthMeter != null)
		{
			m_sylHealthMeter.enabled = false;
		}
	}
	
	public override void Pause()
	{
		base.Pause();
	}
	
	public override void Resume()
	{
		base.Resume();
	}
	
	/// <summary>
	/// Coroutine that sets a black fade, starts a fade-in, waits time seconds, then shows the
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
	
	void PlayShooting()
	{
		if( m_bgmManager != null)
		{
			m_bgmManager.PlayShooting();
		}
	}
	void PlayNonShooting()
	{
		if( m_bgmManager != null)
		{
			m_bgmManager.PlayNonShooting();
		}
	}
	// save data fns
	public override LevelData getSaveData()
	{
		m_lvlData = base.getSaveData();
		
		return m_lvlData;
	}
	  
	public override bool setLoadData(LevelData a_loadData)
	{
		bool handled = base.setLoadData( a_loadData );
		
		return ( handled );
	}
	  
}	
