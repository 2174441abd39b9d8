/*
 * Pass-through gameplay stage: it holsters the weapon, hides the target HUD and reports success at
 * once. A checkpoint saved while it is active still records the player position under "playerpos".
 * HandlePlayerRelocation can move the player back to that position.
 */
using UnityEngine;

// TPSGameplay Sequence
public class Lvl6_3_Seq6 : TPSGameplaySequence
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
		
		// Reported after the holster and HUD changes, so both are applied before the result goes
		// out.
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
	
	public override SequenceData getSaveData()
	{
		SequenceData a = base.getSaveData();
		
		a.AddData("playerpos", (GameManager.levelManager as GameLevel).playerRef.transform.position);
		
		return a;
	}

	public override bool setLoadData(LevelData a_loadData)
	{
		return base.setLoadData(a_loadData);
	}

	void HandlePlayerRelocation(SequenceData a_seqData)
	{	
		// The cast throws if the stored value is null or not a Vector3.
		Vector3 relocatePos = (Vector3)a_seqData.GetData("playerpos");
		relocatePlayer(relocatePos);
	}
	#endregion
}
