/*
 * Pass-through gameplay stage: after the base start it reports success to m_gmpyManager at once,
 * with no input, HUD, weapon or music changes of its own.
 */
using UnityEngine;

// TPSGameplay Sequence
public class Lvl6_3_Seq9 : TPSGameplaySequence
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
		// Passes the caller's result straight to m_gmpyManager.
		m_gmpyManager.SequenceResult(result);
	}

	#endregion
}
