/*
 * Shows tutorial message 6 on start, writes a debug log line and reports success in the same call,
 * so the stage passes straight on. The remaining overrides are empty or forward to the base class.
 */
using UnityEngine;

public class Lvl6_4_Seq9 : GameplaySequence
{
    public TutorialMassageManager tutMgr;

    //---------------------------------------------------------------//
    // Inherited Methods.
    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);

        tutMgr.AddMessage(6);
        Debug.Log("Start Cop Chase/ Comic panel");
        // Success is reported straight away, without waiting on the tutorial message.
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
        base.OnSequenceTriggerEnter(a_triggerId, a_collider);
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
}
