/*
 * Level manager that switches the GUI manager off in Start, ends the level when HandleOnIsCaught
 * is called, and passes stealth and caught music cues to a BGM manager when one is assigned. Awake
 * and Start log the object's name, which shows the order they run in.
 */
using UnityEngine;
using System.Collections;

public class LevelManager_6_3 : GameLevel
{
	
	public BGMManager_L3 m_bgmManager;
	
	public override void Awake()
	{
		base.Awake();
		Debug.Log("Called AWAKE "+gameObject.name);		
	}
	
	public override void Start()
	{
		base.Start();
		Debug.Log("Called START "+gameObject.name);	
		GameManager.guiManager.Enabled = false;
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
	
	/// <summary>
	/// Black fade-in, then a wait of time seconds, then the end-of-gameplay menu.
	/// </summary>
	IEnumerator ShowGamePlayMenu( float time )
	{
		// Fade out
		GameManager.fadeManager.m_fadeColor = Color.black;
		
		GameManager.fadeManager.StartFade( FadeType.FadeIn );
		yield return new WaitForSeconds( time );
		
		showEndGamplayMenu();
	}
	
	public void HandleOnIsCaught()
	{
		Debug.Log("Player is Caught");
		EndLevel();		
	}
	
	public void PlayStealthBGM()
	{
		if( m_bgmManager != null)
		{
			m_bgmManager.PlayStealth();

		}
	}
	
	public void StopStealthBGM()
	{
		if( m_bgmManager != null)
		{
			m_bgmManager.StopStealth();

		}
	}
	
	public void PlayCaught()
	{
		if( m_bgmManager != null)
		{
			m_bgmManager.PlayCaught();

		}
	}	

	/// <summary>
	/// Pass-through overrides: the level adds nothing of its own to saved or loaded data.
	/// </summary>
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
