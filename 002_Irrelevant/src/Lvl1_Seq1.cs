/*
 * Level sequence that logs its start and end and, two seconds after starting, reports success to
 * the gameplay manager.
 */
using UnityEngine;
using System.Collections;

public class Lvl1_Seq1 : GameplaySequence 
{
	public GameObject car;
	
	
	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);
		
		TELSALIA.Utilities.Assert("Seq 1 start");
		
		// Started by name, so it can also be stopped by that name; the result is reported from the
		// coroutine, not from here.
		StartCoroutine("pausefor5");
	}
	
	private IEnumerator pausefor5()
	{
		TELSALIA.Utilities.Assert("Seq 1 pause");
		yield return new WaitForSeconds(2.0f);
		m_gmpyManager.SequenceResult(true);
	}
	
	public override void SequenceStartFromScratch(Object a_gameData)
	{
		
	}
	
	public override void SequencePause()
	{
		
	}
	
	public override void SequenceResume()
	{
		
	}
	
	public override void SequenceEnd()
	{
		TELSALIA.Utilities.Assert("Seq 1 end");
	}
	
	public override void TriggerSequenceEnd(bool result)
	{
		
	}
}
