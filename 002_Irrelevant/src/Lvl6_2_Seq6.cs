/*
 * Opens a mission step that turns the countdown off. On start it adds a tutorial message and a
 * pickup marker, and moves the player's car to a set spot unless the step is continued. A collider
 * tagged "car" entering the trigger removes the trigger object and reports success to the gameplay
 * manager.
 */
using UnityEngine;

public class Lvl6_2_Seq6 : GameplaySequence {

    public GUICounter txtCounter;
    public PickUpMarker _marker;
	public Transform 	 _PickupObject;
	public TutorialMassageManager tutMgr;
	public GameObject triggerObject;
	public Transform playerLoc;
	
	void Update () {
		if(!m_isActive)
			return;
		
		if(txtCounter == null)
		{	
			return;
		}
	}
	public override void SequenceStart(SequenceData a_seqData)
    {
		base.SequenceStart(a_seqData);
		
		txtCounter.Disable();
		// Clearing the field right after disabling means this class never touches the counter
		// again.
		txtCounter = null;
		
		tutMgr.AddMessage(9);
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
