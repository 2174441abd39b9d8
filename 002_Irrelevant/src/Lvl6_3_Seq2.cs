/*
 * Gameplay stage that undoes what Lvl6_3_Seq1 disables. It turns input and GUI back on, unmutes
 * sound effects with a fade-in, and reports success straight away. Its checkpoint save adds the
 * player's world position under "playerpos", and HandlePlayerRelocation reads that value back.
 */
using UnityEngine;

// TPSGameplay Sequence
public class Lvl6_3_Seq2 : TPSGameplaySequence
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

		GameManager.inputManager.Enabled = true;	// enable manager Input
		GameManager.guiManager.Enabled = true;	// ..GUI
		// Effects are unmuted before the fade-in starts.
		GameManager.levelManager.soundManager.SFX_UnmuteAll();
		GameManager.levelManager.soundManager.SFX_Fade(FadeType.FadeIn,false);

		m_gmpyManager.SequenceResult(true);

	}

	public override void SequenceEnd()
	{
		Debug.Log("Sequence 2 End");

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
		
		// The cast to GameLevel yields null for any other level manager type, and the playerRef
		// access then throws.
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
