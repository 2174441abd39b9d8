/*
 * Level sequence that logs its start and end and reports success to the gameplay manager five
 * seconds after starting.
 */
using UnityEngine;
using System.Collections;

public class Lvl1_Seq2 : GameplaySequence 
{
	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);
		
		TELSALIA.Utilities.Assert("Seq 2 start");
		
		StartCoroutine("pausefor5");
	}
	
	private IEnumerator pausefor5()
	{
		yield return new WaitForSeconds(5.0f);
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
		TELSALIA.Utilities.Assert("Seq 2 end");
	}
	
	public override void TriggerSequenceEnd(bool result)
	{
		
	}
}
