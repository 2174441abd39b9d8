/*
 * Level manager that ends the level on the player's death event or when OnFallingFromBeam is
 * called, and forwards chase and beam-walk music cues to a BGM manager when one is assigned.
 */
using UnityEngine;

public class LevelManager_6_5 : GameLevel
{
	public BGMManager_L5 m_bgmManager;

	public override void Awake()
	{
		base.Awake();
	}

	public override void StartLevel( LevelData a_startData )
	{
		base.StartLevel( a_startData );					
	}	
	
	public override void Start()
	{
		base.Start();
		// Requires playerRef to carry a HealthController, otherwise GetComponent returns null and
		// this line throws.
		playerRef.GetComponent<HealthController>().OnIsDead += HandleOnIsDead;
	}
	
	public override void Pause()
	{
		
	}
	
	public override void Resume()
	{
	}
	
	
	void HandleOnIsDead (object sender, System.EventArgs e)
	{
		Debug.Log("Player is Dead");
		EndLevel();
	}
	
	public void OnFallingFromBeam()
	{
		EndLevel();
	}
	
	void PlayChasing1()
	{
		if( m_bgmManager != null)
		{
			// Only this first chase cue passes an argument, 0f.
			m_bgmManager.PlayChasing1(0f);
			
		}
	}
	void BeamWalkStart()
	{
		if( m_bgmManager != null)
		{
			m_bgmManager.BeamWalkStart();
			
		}
	}
	void BeamWalkEnd()
	{
		if( m_bgmManager != null)
		{
			m_bgmManager.BeamWalkEnd();
			
		}
	}
	void PlayChasing2()
	{
		if( m_bgmManager != null)
		{
			m_bgmManager.PlayChasing2();
			
		}
	}
	
	void PlayChasing3()
	{
		if( m_bgmManager != null)
		{
			m_bgmManager.PlayChasing3( );
			
		}
	}
}
