/*
 * Runs a timed driving step of a mission. On start it shows tutorial messages, marks a pickup
 * point and starts the on-screen countdown. Unless the step is being continued, it also moves the
 * player's car to a set spot. Each active frame it watches the counter and reports a timer loss to
 * the level manager. A collider tagged "car" entering the sequence trigger removes the trigger
 * object and reports success to the gameplay manager.
 */
using UnityEngine;

public class Lvl6_2_Seq3 : GameplaySequence {

    public GUICounter txtCounter;
    public CarInput carInput;
    public PickUpMarker _marker;
	public Transform 	 _PickupObject;
	public TutorialMassageManager tutMgr;
	public iTweenPath startCamPath;
	public GameObject triggerObject;
	public Transform playerLoc;
	/// <summary>
	/// Countdown length handed to the counter on start; 240 by default.
	/// </summary>
	public float m_missionTime = 240.0f;
	
	void Update () {
		// While inactive nothing is checked; when active, failure is read from the counter's own
		// flag each frame rather than from any time kept in this class.
		if(!m_isActive)
			return;
		
		//Timer End Mission Fail
		if(txtCounter.isFailed)
		{	
			
			tutMgr.AddMessage(12);
            GameManager.levelManager.SendMessage("OnTimerOver", SendMessageOptions.DontRequireReceiver);
		}
	}
	public override void SequenceStart(SequenceData a_seqData)
    {
		base.SequenceStart(a_seqData);		
        Debug.Log("Entered sequence 3");
        GameManager.guiManager.Enabled = true;
        GameManager.inputManager.Enabled = true;
		tutMgr.AddMessage(5);

		_marker.AddMarker(_PickupObject, MarkerType.PICK_UP);
		
		txtCounter.gameObject.active = true;
		txtCounter.paused = false;
		txtCounter.SetTimeRemaining(m_missionTime);
		tutMgr.AddMessage(6);
        GameManager.levelManager.SendMessage("PlayDriving", SendMessageOptions.DontRequireReceiver);
		tutMgr.AddMessage(4);
		if(!m_isContinuedSequence)
			RelocateCar();
	}
	
    public override void SequenceEnd() { }

    public override void SequencePause() { }

    public override void SequenceResume() { }

    public override void SequenceStartFromScratch(Object a_gameData) { }

    public override void TriggerSequenceEnd(bool result) { }
	
    public override void OnSequenceTriggerEnter(int a_triggerId, Collider a_collider)
    {
        if (a_collider.gameObject.tag == "car")
		{
			GameObject.Destroy(triggerObject);
            base.OnSequenceTriggerEnter(a_triggerId, a_collider);
            m_gmpyManager.SequenceResult(true);
        }
    }
	
    private void RelocateCar() {
        Transform playerTransform = (GameManager.levelManager as GameLevel).playerRef.transform;
        playerTransform.position = playerLoc.position;
        playerTransform.rotation = playerLoc.rotation;
    }
}
