/*
 * Runs the turret section. On start it points the nav arrow, flies the camera along
 * m_turretViewPath with GUI and input off, queues tutorial message 13 and activates the wave
 * controller. When the flight ends, OnCameraComplete enables the turret and gives back GUI and
 * input. OnTurretEnter records the turret and removes the marker and arrow target. SequenceEnd
 * disables the turret, switches the level back to non-shooting, and turns the colliders disabled
 * in Lvl6_1_Seq13 back on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Lvl6_1_Seq14 : TPSGameplaySequence 
{
	public Turret m_currentTurret;
	public TutorialMassageManager tutMan;
	public GameObject m_marker;
	public GameObject m_waveController;
	public Transform m_turretViewTarget;
	public Transform m_turretViewPath;
	public float m_pathTime = 5.0f;
	public iTween.EaseType m_easeType;
	public Transform a_navTarget;
	public GameObject m_objectWithMeshColliders;
	public Lvl6_1_Seq14( )
	{
		
	}

	public override void SequenceStart(SequenceData a_seqData) {
		base.SequenceStart (a_seqData);
		((LevelManager_6_1)GameManager.levelManager).navArrow.setTarget( a_navTarget );
		ShowTurretPath();
		tutMan.AddMessage( 13 );
		// Uses the legacy GameObject active flag to switch the wave controller on.
		m_waveController.active = true;
	}

	public override void SequenceEnd()
	{
		m_currentTurret.Disable();
		Debug.Log("Sequence 14 end");
		GameManager.levelManager.SendMessage( "PlayNonShooting" , SendMessageOptions.DontRequireReceiver );
		// make colliders solid
		StartCoroutine( "EnableMeshColliders");
	}

	public override void SequencePause()
	{
	}

	public override void SequenceResume()
	{
	}

	public override void SequenceStartFromScratch(UnityEngine.Object a_gameData)
	{
	}

	public override void  TriggerSequenceEnd (bool result)
	{
		if ( m_currentTurret != null)
		{
			m_currentTurret.OnTurretExit();
		}
		// The result argument is not used. Success is always reported.
		m_gmpyManager.SequenceResult( true );
	}
	
	/// <summary>
	/// Private, so only a by-name call such as SendMessage reaches it. The turret passed in becomes
	/// the one that SequenceEnd and TriggerSequenceEnd act on.
	/// </summary>
	private void OnTurretEnter ( Turret a_currentTurret)
	{
		m_currentTurret = a_currentTurret;
		MonoBehaviour.Destroy( m_marker  );
		((LevelManager_6_1)GameManager.levelManager).navArrow.removeTarget();
	}
	
	private void OnAIWaveTriggerEnter()
	{
		m_waveController.active = true;
	}
	
	IEnumerator startWave()
	{
		yield return new WaitForSeconds( 2.0f );
	}
	
	private void ShowTurretPath()
	{
		LerpToTargetInSlowMotion provider 
			= CameraController.gameCamera.gameObject.AddComponent<LerpToTargetInSlowMotion>();
		provider.m_cameraTarget = m_turretViewPath;
		provider.m_lookTarget = m_turretViewTarget;
		provider.m_pathTime = m_pathTime;
		provider.m_easeType = m_easeType;
		// Runs when the camera finishes the path. It then enables m_currentTurret and gives back
		// GUI and input.
		provider.m_onPathComplete =  OnCameraComplete;
		GameManager.guiManager.Enabled = false;
		GameManager.inputManager.Enabled = false;
		// GUI and input are turned off before the camera provider takes over, so the player can't
		// act during the flight.
		ProviderController.providerControl.RequestChangeCameraProvider( provider );
	}
	
	IEnumerator EnableMeshColliders()
	{
		if ( m_objectWithMeshColliders != null )
		{
			Collider[] colliders = m_objectWithMeshColliders.GetComponentsInChildren<Collider>();
			foreach ( Collider childCollider in colliders  )
			{
				childCollider.enabled = true;
			}
		}
		yield return 0;
	}
	
	private void OnCameraComplete()
	{
		m_currentTurret.Enable();
		GameManager.guiManager.Enabled = true;
		GameManager.inputManager.Enabled = true;
	}
}
