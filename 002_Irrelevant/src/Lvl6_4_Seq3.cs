/*
 * Runs a timed drive stage. On start it restores sound effects, asks the level manager for the
 * PlayDrive1 track and, on a fresh start, moves the player to the restart point. Three seconds
 * later a coroutine marks the pickup, shows the GUI and starts a 180-second counter with input
 * enabled. Update sends OnTimerOver while the counter is failed. A car reaching the trigger stops
 * the counter and reports success.
 */
using UnityEngine;
using System.Collections;

public class Lvl6_4_Seq3 : GameplaySequence
{
    //Marker pickup objects
    public PickUpMarker _marker;
    public Transform _PickupObject;
    
    /// <summary>
    /// Counter shared by three steps: WaitSomeTime starts it, Update polls isFailed, and the
    /// trigger handler pauses and hides it.
    /// </summary>
    public GUICounter txtCounter;    
    public TutorialMassageManager tutMgr;        
    public GameObject m_restartPoint;
    public GameObject m_GUI;
    
    public GameObject trigger;
	
	
	// Update is called once per frame
	void Update () 
	{
        if (!m_isActive)
        {
            return;
        }
        // This is polled every frame, so OnTimerOver is sent again on each frame for as long as
        // isFailed stays true.
        if (txtCounter.isFailed)
        {
            GameManager.levelManager.SendMessage("OnTimerOver", SendMessageOptions.DontRequireReceiver);
        }
	}
	
	//---------------------------------------------------------------//
	// Inherited Methods.
	
	public override void SequenceStart(SequenceData a_seqData)
	{		
		base.SequenceStart(a_seqData);
        GameManager.levelManager.soundManager.SFX_Fade(FadeType.FadeIn, false);
        GameManager.levelManager.soundManager.SFX_UnmuteAll();
        GameManager.levelManager.SendMessage("PlayDrive1", SendMessageOptions.DontRequireReceiver);

        // A continued sequence keeps the player where it is; only a fresh start moves the player.
        if (m_isContinuedSequence == false)
        {
            (GameManager.levelManager as GameLevel).playerRef.transform.position = m_restartPoint.transform.position;
        }

        StartCoroutine(WaitSomeTime());
	}

    IEnumerator WaitSomeTime()
    {
        // SequenceStart does not touch input, so input stays as it was during these three seconds;
        // the steps below run only after the wait.
        yield return new WaitForSeconds(3.0f);

        tutMgr.AddMessage(0);
        _marker.AddMarker(_PickupObject, MarkerType.PICK_UP);
        m_GUI.SetActiveRecursively(true);
        txtCounter.paused = false;
        txtCounter.Activate(true);
        txtCounter.SetTimeRemaining(180.0f);
        GameManager.inputManager.Enabled = true;
        GameManager.guiManager.Enabled = true;
    }

    //-
	public override void SequenceEnd()
	{
	}
	
	//-
	public override void SequencePause()
	{
	}
	
	//-
	public override void SequenceResume()
	{
	}
	
	//-
	public override void SequenceStartFromScratch(Object a_gameData)
	{
	}
	
	//-
	public override void TriggerSequenceEnd(bool result)
	{
	}

	//-
	public override void OnSequenceTriggerEnter(int a_triggerId, Collider a_collider)
	{
		base.OnSequenceTriggerEnter(a_triggerId, a_collider);


        // The base handler has already run for every collider; only a collider tagged car ends the
        // stage.
        if (a_collider.tag != "car")
        {
            return;
        }

        Destroy(trigger);
        txtCounter.paused = true;
        txtCounter.Activate(false);
        m_GUI.SetActiveRecursively(false);

        m_gmpyManager.SequenceResult(true);
	}
	
	//-
	public override void OnSequenceTriggerStay(int a_triggerId, Collider a_collider)
	{
		base.OnSequenceTriggerStay(a_triggerId, a_collider);
	}
	
	//-
	public override void OnSequenceTriggerExit(int a_triggerId, Collider a_collider)
	{
		base.OnSequenceTriggerExit(a_triggerId, a_collider);
	}

    //-
    public override SequenceData getSaveData()
    {
        // Result of ::getSaveData(()
        SequenceData __Result = base.getSaveData();

        return __Result;
    }

    //-
    public override bool setLoadData(LevelData a_loadData)
    {
        return base.setLoadData(a_loadData);
    }
}
