/*
 * Pass-through gameplay stage: it holsters the weapon, hides the target HUD and immediately
 * reports success to m_gmpyManager.
 */
using UnityEngine;

// TPSGameplay Sequence
public class Lvl6_3_Seq7 : TPSGameplaySequence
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

		TPSController._state.m_weaponManager.ToggleHolstering(true);	
		TPSController._state.m_playerTargetHud.isActive = false;
		
		// Sent last so the holster and HUD changes are already made.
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
