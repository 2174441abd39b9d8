/*
 * Level manager that turns the GUI manager off in Start and ends the level on the player's death
 * event or a HandleOnIsCaught call. Named Play methods pass music cues to a BGM manager when
 * assigned, and SwitchToPistol and SwitchToTaser add and select the inspector-assigned weapons
 * through the player's weapon manager. The save and load overrides just defer to the base class.
 */
using UnityEngine;
using System.Collections;

public class LevelManager_6_6 : GameLevel
{
	public BGMManager_L6 bgmManager;
	public Weapon pistol;
	public Weapon taser;
	
	public override void Start()
	{
		base.Start();
		GameManager.guiManager.Enabled = false;
		playerRef.GetComponent<HealthController>().OnIsDead += HandleOnIsDead;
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
	/// Coroutine: black fade-in, a wait of time seconds, then the end-of-gameplay menu.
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
	
	void HandleOnIsDead (object sender, System.EventArgs e)
	{
		Debug.Log("Player is Dead");
		EndLevel();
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
	  
	public void PlayShooting1()
	{
		if( bgmManager != null)
		{
			bgmManager.PlayShooting1();	
		}
	}
	
	public void PlayVaultEntry()
	{
		if( bgmManager != null)
		{
			bgmManager.PlayVaultEntry();	
		}
	}
	
	public void PlayLasers()
	{
		if( bgmManager != null)
		{
			bgmManager.PlayLasers();	
		}
	}
	
	public void PlayGratification()
	{
		if( bgmManager != null)
		{
			bgmManager.PlayGratification();	
		}
	}
	
	public void PlayShooting2()
	{
		if( bgmManager != null)
		{
			bgmManager.PlayShooting2();	
		}
	}
	
	public void PlayBoss()
	{
		if( bgmManager != null)
		{
			bgmManager.PlayBoss();	
		}
	}
	
	public void SwitchToPistol()
	{
		// Reaches the weapon manager through the static TPSController._state, so that state must
		// be set before this is called.
		TPSController._state.m_weaponManager.AddAndSwitchToWeapon(pistol);
	}
	public void SwitchToTaser()
	{
		TPSController._state.m_weaponManager.AddAndSwitchToWeapon(taser);
	}
}
