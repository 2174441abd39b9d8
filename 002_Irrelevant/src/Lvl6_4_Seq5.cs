/*
 * Starts a drive stage with a cop car. On start it shows tutorial message 1, activates the cop
 * car, marks the pickup, enables input and GUI, restores sound effects and requests PlayDrive1. On
 * a fresh start it also moves the player to the restart point. A car entering either of two
 * sequence triggers destroys both triggers and the pickup object and reports success.
 */
using UnityEngine;

public class Lvl6_4_Seq5 : GameplaySequence
{
    //Marker pickup objects
    public PickUpMarker _marker;
    public Transform _PickupObject;
    public TutorialMassageManager tutMgr;
    public GameObject CopCar1;
    public GameObject Trigger0;
    public GameObject Trigger1;
    public GameObject m_restartPoint;

    //---------------------------------------------------------------//
    // Inherited Methods.

    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);
        tutMgr.AddMessage(1);
        CopCar1.active = true;
        CopCar1.SetActiveRecursively(true);
        _marker.AddMarker(_PickupObject, MarkerType.PICK_UP);

        GameManager.inputManager.Enabled = true;
        GameManager.guiManager.Enabled = true;

        GameManager.levelManager.soundManager.SFX_Fade(FadeType.FadeIn, false);
        GameManager.levelManager.soundManager.SFX_UnmuteAll();

        GameManager.levelManager.SendMessage("PlayDrive1", SendMessageOptions.DontRequireReceiver);

        // Only a fresh start moves the player; a continued sequence keeps its current position.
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

        // Only a collider tagged car reaches the base handler here, unlike the stages that call it
        // first.
        if (a_collider.gameObject.tag == "car")
        {

            base.OnSequenceTriggerEnter(a_triggerId, a_collider);

            if (a_triggerId == 0)
            {
                Destroy(Trigger1);
            }
            else
            {
                Destroy(Trigger0);
            }

            // Both triggers are destroyed whichever one fired, so neither remains after the stage
            // finishes.
            Destroy(Trigger0);
            Destroy(Trigger1);


            // The marked pickup is destroyed along with the triggers before success is reported.
            Destroy(_PickupObject.gameObject);

            m_gmpyManager.SequenceResult(true);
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
