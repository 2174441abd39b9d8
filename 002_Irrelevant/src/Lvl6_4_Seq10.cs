/*
 * Starts the second chase. It hides the counter and a waypoint, wakes the thug car m_roma and
 * marks it. It plays Chase2 and gives control back to the player. Fifteen seconds later a tutorial
 * message and a pick-up marker appear. The level ends with success when a "car" enters a sequence
 * trigger.
 */
using UnityEngine;
using System.Collections;

public class Lvl6_4_Seq10 : GameplaySequence
{
	public PickUpMarker _marker;
	public Transform _PickupObject;
	public TutorialMassageManager tutMgr;
	public float m_endWait;
	public Transform m_player;
	public GameObject m_roma;
	public GameObject m_disabledWaypoint;
	public GameObject m_restartPoint;

	public Spikes m_spikes;

	public GUICounter txtCounter;
	
	
	public override void SequenceStart(SequenceData a_seqData)
	{
		// The counter is paused and hidden before base.SequenceStart, so it is not shown during
		// this chase.
		txtCounter.paused = true;
		txtCounter.Activate(false);
		base.SequenceStart(a_seqData);
		
		m_disabledWaypoint.active = false;
		m_disabledWaypoint.SetActiveRecursively(false);
		
		// Making the rigidbody non-kinematic lets physics move the thug car while its AIFollowCop
		// drives it.
		m_roma.active = true;
		m_roma.rigidbody.isKinematic = false;
		m_roma.SetActiveRecursively(true);
		m_roma.GetComponent<AIFollowCop>()._isActive = true;

		m_spikes.m_CameraPan = false;
		_marker.AddMarker(m_roma.transform,MarkerType.THUG_CAR);
		
		
		GameManager.levelManager.SendMessage("PlayChase2",SendMessageOptions.DontRequireReceiver);
		GameManager.inputManager.Enabled = true;
		GameManager.guiManager.Enabled = true;
		
		// On a fresh start, not a continued one, the player is moved to the restart point.
		if(!m_isContinuedSequence){
			(GameManager.levelManager as GameLevel).playerRef.transform.position =  m_restartPoint.transform.position;
		}
		
		StartCoroutine(Wait());
		
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so slow motion delays the message and marker.
	/// </summary>
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(15);
		
		tutMgr.AddMessage(7);
		_marker.AddMarker(_PickupObject,MarkerType.PICK_UP);
	}
	
	public override void SequenceEnd()
	{		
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
	
	
	
	public override void TriggerSequenceEnd(bool result)
	{
	}
	
	public override void OnSequenceTriggerEnter(int a_triggerId,Collider a_collider)
	{
		// Any trigger id works; only the "car" tag is checked.
		if(a_collider.gameObject.tag == "car")
		{
			
			UnityEngine.Debug.Log("level 4 end");
			m_gmpyManager.SequenceResult(true);
		}
	}
	
	IEnumerator EndInTime(float time)
	{
		yield return new WaitForSeconds(time);
	}
	
	public override SequenceData getSaveData()
	{
		// Saves exactly the base data; this sequence adds nothing of its own.
		SequenceData l_saveData = base.getSaveData();
		
		
		return l_saveData;
	}
	
	
	public override bool setLoadData(LevelData a_loadData)
	{
		return base.setLoadData(a_loadData);
	}
	
	
	
	

}
