/*
 * Pass-through gameplay stage: it runs the base start and then reports success to m_gmpyManager at
 * once, with no input, HUD or music changes of its own.
 */
using UnityEngine;

// TPSGameplay Sequence
public class Lvl6_3_Seq12 : TPSGameplaySequence
{
	bool movieStarted = false;
	bool isEnd = false;

	public string _movieName = string.Empty;
	float timeToWait = 200;
	float timeBeforeMovie = 10;
	
	#region Overriden Methods

	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);
		// Sent after the base start so the base setup has run before the result is reported.
		m_gmpyManager.SequenceResult(true);
	}

	public override void SequenceEnd()
	{
		
	}

	public override void SequencePause()
	{
		
	}

	public override void SequenceResume()
	{
		
	}

	public override void SequenceStartFromScratch(UnityEngine.Object a_gameData)
	{
		
	}

	public override void TriggerSequenceEnd(bool result)
	{
		m_gmpyManager.SequenceResult(result);
	}
	
	#endregion
}
