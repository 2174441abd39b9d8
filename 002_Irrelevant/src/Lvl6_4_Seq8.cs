/*
 * Runs a drive stage. On start it shows tutorial message 5, marks the pickup, requests the
 * PlayDrive2 track and enables input and GUI. On a fresh start it also moves the player to the
 * restart point. A collider tagged car entering a sequence trigger destroys the pickup object and
 * reports success.
 */
using UnityEngine;

public class Lvl6_4_Seq8 : GameplaySequence
{
    //Marker pickup objects
    public PickUpMarker _marker;
    public Transform _PickupObject;
    public TutorialMassageManager tutMgr;
    public GameObject m_restartPoint;
    public GameObject trigger;

    //---------------------------------------------------------------//
    // Inherited Methods.

    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);

        tutMgr.AddMessage(5);
        _marker.AddMarker(_PickupObject, MarkerType.PICK_UP);
        GameManager.levelManager.SendMessage("PlayDrive2", SendMessageOptions.DontRequireReceiver);

        GameManager.inputManager.Enabled = true;
        GameManager.guiManager.Enabled = true;

        // Continued sequences keep the player's position; only a fresh start moves the player.
        if (m_isContinuedSequence == false)
        {
            (GameManager.levelManager as GameLevel).playerRef.transform.position = m_restartPoint.transform.position;
        }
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
        // Unlike the other stages, no base trigger handler is called here, and stay and exit
        // events are ignored entirely.
        if (a_collider.gameObject.tag == "car")
        {
            Destroy(_PickupObject.gameObject);

            m_gmpyManager.SequenceResult(true);
        }
    }

    //-
    public override void OnSequenceTriggerStay(int a_triggerId, Collider a_collider)
    {
    }

    //-
    public override void OnSequenceTriggerExit(int a_triggerId, Collider a_collider)
    {
    }

    //-
    public override SequenceData getSaveData()
    {
        SequenceData __Result = base.getSaveData();

        return __Result;
    }

    //-
    public override bool setLoadData(LevelData a_loadData)
    {
        return base.setLoadData(a_loadData);
    }
}
