/*
 * Acts as a pass-through step. SequenceStart runs the base setup and reports success at once.
 * Every other override is empty.
 */
using UnityEngine;

public class Lvl6_1_Seq11 : TPSGameplaySequence 
{
	public Lvl6_1_Seq11( )
	{
	
	}
	
	public override void  SequenceStart (SequenceData a_seqData)
	{
		base.SequenceStart ( a_seqData);
		
		// nothing to do here, finish right away
		m_gmpyManager.SequenceResult( true );
	}
	
	public override void  SequenceEnd ()
	{
	}
	
	public override void  SequencePause ()
	{
	}
	
	public override void  SequenceResume ()
	{
	}
	
	public override void  SequenceStartFromScratch (UnityEngine.Object a_gameData)
	{
	}
	
	public override void  TriggerSequenceEnd (bool result)
	{
	}
}
