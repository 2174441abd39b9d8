/*
 * Starts the chase step of a mission. It enables the GUI and input managers, queues three tutorial
 * messages and switches on the chase object. It also marks the pickup point and every thug car,
 * and sends PlayChasing to the level manager. Unless the step is continued, the player's car is
 * moved to a set spot. A collider tagged "car" entering the trigger reports success, and ending
 * the sequence fades the sound effects out.
 */
using UnityEngine;

public class Lvl6_2_Seq7 : GameplaySequence {

    public GUICounter txtCounter;
    public PickUpMarker _marker;
	public Transform 	 _PickupObject;
	public Transform[]   _ThugCarObject;
	public GameObject chase;
	public Transform[] _thug;
	public TutorialMassageManager tutMgr;
	public GameObject triggerObject;
	public Transform playerLoc;
	
	public override void SequenceStart(SequenceData a_seqData)
    {
		base.SequenceStart(a_seqData);
		GameManager.guiManager.Enabled = true;
        GameManager.inputManager.Enabled = true;
		//Tut Msg
		tutMgr.AddMessage(10);
		tutMgr.AddMessage(14);
		tutMgr.AddMessage(11);
		chase.active = true;
		//Arrow and ThugCar Marker Generated
		_marker.AddMarker(_PickupObject, MarkerType.PICK_UP);
		// One thug-car marker is added per array entry; an empty array adds none.
		for(int i=0; i<_ThugCarObject.Length; i++)
		{
			_marker.AddMarker(_ThugCarObject[i], MarkerType.THUG_CAR);
		}
		GameManager.levelManager.SendMessage("PlayChasing", SendMessageOptions.DontRequireReceiver);
		if(!m_isContinuedSequence)
			RelocateCar();
	}
	
    public override void SequenceEnd() {		
		GameManager.levelManager.soundManager.SFX_Fade(FadeType.FadeOut, true);	
	}

    public override void SequencePause() { }

    public override void SequenceResume() { }

    public override void SequenceStartFromScratch(Object a_gameData) { }

    public override void TriggerSequenceEnd(bool result) { }
	
    public override void OnSequenceTriggerEnter(int a_triggerId, Collider a_collider)
    {
        if (a_collider.gameObject.tag == "car")
		{
			
			GameObject.Destroy(triggerObject);
            
            m_gmpyManager.SequenceResult(true);
        }
    }
	
	private void RelocateCar() {
        Transform playerTransform = (GameManager.levelManager as GameLevel).playerRef.transform;
        playerTransform.position = playerLoc.position;
        playerTransform.rotation = playerLoc.rotation;
    }
}
