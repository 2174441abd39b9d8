/*
 * Runs a cop chase. On start it turns off a set of waypoints and activates the cop car with
 * physics and its follow AI. It marks both the pickup and the cop car, turns on the evasion
 * objects and camera, requests the PlayChase1 track and enables input and GUI. A car entering the
 * sequence trigger hands over to the evade camera and turns the waypoints back on. The public
 * EndCamera completes the stage: it destroys the cop car, evasion objects and pickup and reports
 * success.
 */
using UnityEngine;

public class Lvl6_4_Seq7 : GameplaySequence
{
    //Marker pickup objects
    public PickUpMarker _marker;
    public Transform _PickupObject;
    public GameObject CopCar1;
    /// <summary>
    /// Fetched from CopCar1 in SequenceStart so that its _isActive flag can be set.
    /// </summary>
    private AIFollowCop aiFollowCop1;

    public GameObject EvadeCops;
    public EvadeCopCam m_evadeCopCam;
    public GameObject disabledWaypoints;
    public GameObject m_restartPoint;

    //---------------------------------------------------------------//
    // Inherited Methods.

    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);
        // These waypoints stay off from the start of the chase until the car enters the trigger.
        disabledWaypoints.SetActiveRecursively(false);
        CopCar1.active = true;
        CopCar1.SetActiveRecursively(true);
        // Turning off kinematic mode lets physics move the cop car.
        CopCar1.rigidbody.isKinematic = false;
        aiFollowCop1 = CopCar1.GetComponent<AIFollowCop>();
        aiFollowCop1._isActive = true;

        _marker.AddMarker(_PickupObject, MarkerType.PICK_UP);
        _marker.AddMarker(CopCar1.transform, MarkerType.THUG_CAR);

        EvadeCops.active = true;
        m_evadeCopCam.gameObject.SetActiveRecursively(true);


        GameManager.levelManager.SendMessage("PlayChase1", SendMessageOptions.DontRequireReceiver);

        GameManager.inputManager.Enabled = true;
        GameManager.guiManager.Enabled = true;

        if (m_isContinuedSequence == false)
        {
            (GameManager.levelManager as GameLevel).playerRef.transform.position = m_restartPoint.transform.position;
        }
    }

    public void EndCamera()
    {
        Destroy(CopCar1);
        Destroy(EvadeCops);
        Destroy(_PickupObject.gameObject);

        m_gmpyManager.SequenceResult(true);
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

        // Only a collider tagged car calls the base handler and switches to the evade camera.
        if (a_collider.gameObject.tag == "car")
        {

            base.OnSequenceTriggerEnter(a_triggerId, a_collider);

            Debug.Log("Entered into bridge camera");
            m_evadeCopCam.OnEnter();

            disabledWaypoints.SetActiveRecursively(true);
        }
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
