/*
 * Continues a timed mission step without restarting the countdown. On start it adds a tutorial
 * message and a pickup marker, and moves the player's car to a set spot unless the step is
 * continued. Each active frame it reads the counter's failure flag and sends a timer loss to the
 * level manager. A collider tagged "car" entering the trigger removes the trigger object and
 * reports success.
 */
using UnityEngine;

public class Lvl6_2_Seq4 : GameplaySequence {

    public GUICounter txtCounter;
    public PickUpMarker _marker;
	public Transform 	 _PickupObject;
	public GameObject triggerObject;
	public TutorialMassageManager tutMgr;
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
		tutMgr.AddMessage(7);
		_marker.AddMarker(_PickupObject, MarkerType.PICK_UP);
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
        // Other colliders are ignored, so only the player car ends this step.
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
