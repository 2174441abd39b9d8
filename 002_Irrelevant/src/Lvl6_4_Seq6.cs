/*
 * Queues tutorial messages 2, 3 and 4 in that order on start and reports success at once, so the
 * stage finishes without any player action. The other overrides either do nothing or only pass to
 * the base class.
 */
using UnityEngine;

public class Lvl6_4_Seq6 : GameplaySequence
{
    public TutorialMassageManager tutMgr;

	//---------------------------------------------------------------//
	// Inherited Methods.
	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);

        tutMgr.AddMessage(2);
        tutMgr.AddMessage(3);
        tutMgr.AddMessage(4);

		// Success is reported in the same call that queues the messages, without waiting for them.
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
