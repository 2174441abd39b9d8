/*
 * Gameplay stage that takes control away: it holsters the weapon, disables player input and hides
 * the target HUD, and leaves the GUI as it was. Its start reports no result, so it ends only
 * through TriggerSequenceEnd. Checkpoints store the player position under "playerpos", which
 * HandlePlayerRelocation can apply.
 */
using UnityEngine;

// TPSGameplay Sequence
public class Lvl6_3_Seq4 : TPSGameplaySequence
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
		
		// Only input is switched off here. The GUI keeps whatever state the previous stage left.
		GameManager.inputManager.Enabled = false;	// disable op.1 Manager Input
		
		TPSController._state.m_playerTargetHud.isActive = false;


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
