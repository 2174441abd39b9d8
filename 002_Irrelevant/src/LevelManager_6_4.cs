/*
 * Level manager whose end handlers each queue a numbered tutorial message before ending the level:
 * OnTimerOver and OnBridge add message 8, OnSpikeBusted and OnCarTotaled add message 9. All but
 * OnBridge also deactivate the m_GUI hierarchy first. The Play methods forward music cues to
 * bgmManager when it is assigned.
 */
using UnityEngine;
using System.Collections;

public class LevelManager_6_4 : GameLevel
{
	public TutorialMassageManager tutMgr;
	
	public AudioClip m_lightclip;
	public AudioClip m_dustbins;
	
	public GameObject m_GUI;
	
	public BGMManager_L4 bgmManager;
	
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
		tutMgr.AddMessage(8);
		m_GUI.SetActiveRecursively(false);
		EndLevel();
	}
	
	void OnBridge()
	{
		tutMgr.AddMessage(8);
		EndLevel();
	}
	
	void OnSpikeBusted()
	{
		tutMgr.AddMessage(9);
		m_GUI.SetActiveRecursively(false);
		EndLevel();
	}
	
	void OnCarTotaled()
	{
		tutMgr.AddMessage(9);
		m_GUI.SetActiveRecursively(false);
		EndLevel();
		
	}
	
	/// <summary>
	/// Sets a black fade, starts a fade-in, and after time seconds shows the end-of-gameplay menu.
	/// </summary>
	IEnumerator ShowGamePlayMenu( float time )
	{
		// Fade out
		GameManager.fadeManager.m_fadeColor = Color.black;
		
		GameManager.fadeManager.StartFade( FadeType.FadeIn );
		yield return new WaitForSeconds( time );
		
		showEndGamplayMenu();
	}
	
	
	public void PlayDrive1()
	{
		// Uses Unity's object truth test, which is false for an unassigned or destroyed manager.
		if( bgmManager )
		{
			bgmManager.PlayDriving1(); 
		}
	}
	public void PlayChase1()
	{
		if( bgmManager )
		{
			bgmManager.PlayChasing1(); 
		}
	}
	public void PlayDrive2()
	{
		if( bgmManager )
		{
			bgmManager.PlayDriving2(); 
		}
	}
	public void PlayChase2()
	{
		if( bgmManager )
		{
			bgmManager.PlayChasing2(); 
		}
	}
	public void PlayChase3()
	{
		if( bgmManager )
		{
			bgmManager.PlayChasing3(); 
		}
	}
	public void OnComicPanelAudio()
	{
		if(bgmManager)
		{
			bgmManager.OnComicPanelAudio();
		}
	}
}
