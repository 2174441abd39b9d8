/*
 * Adds another pickup stop to a timed mission, leaving the countdown running as it is. On start it
 * queues a tutorial message, marks the pickup object and, unless the step is continued, moves the
 * player's car to a set spot. While active it reports a timer loss once the counter flags failure.
 * A car-tagged collider in the trigger removes the trigger object and reports success.
 */
using UnityEngine;

public class Lvl6_2_Seq5 : GameplaySequence {

    public GUICounter txtCounter;
    public PickUpMarker _marker;
	public Transform 	 _PickupObject;
	public TutorialMassageManager tutMgr;
	public GameObject triggerObject;
	public Transform playerLoc;
	
	void Update () {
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
		tutMgr.AddMessage(8);
		_marker.AddMarker(_PickupObject, MarkerType.PICK_UP);
		// A continued sequence keeps the car where it is; otherwise it takes playerLoc's position
		// and rotation.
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
