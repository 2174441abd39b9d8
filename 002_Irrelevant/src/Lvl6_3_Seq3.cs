/*
 * Gameplay stage for unarmed stealth. It enables input and GUI, sets Fire1's button state to
 * false, holsters the weapon and hides the target HUD. It then starts the stealth music and queues
 * tutorial message 0. Its checkpoint save adds the player's world position under "playerpos". It
 * reports no result from its start, so it ends only when TriggerSequenceEnd is called.
 */
using UnityEngine;

// TPSGameplay Sequence
public class Lvl6_3_Seq3 : TPSGameplaySequence
{
	bool movieStarted = false;
	bool isEnd = false;

	public string _movieName = string.Empty;
	
	public GameObject player;
	float timeToWait = 200;
	float timeBeforeMovie = 10;

	public TutorialMassageManager tutorialManager;
	
	#region Overriden Methods

	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);

		GameManager.inputManager.Enabled = true;	// enable op.1 manager Input
		GameManager.guiManager.Enabled = true;	// ..GUI

		GameManager.inputManager.setButtonState(GameButton.Fire1, false);
		// Holstering follows the Fire1 change, so the player starts this stage unarmed.
		TPSController._state.m_weaponManager.ToggleHolstering(true);	
		TPSController._state.m_playerTargetHud.isActive = false;
		
		GameManager.levelManager.SendMessage("PlayStealthBGM", SendMessageOptions.DontRequireReceiver);
		
		tutorialManager.AddMessage(0);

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
		
		// Stores the player's position at save time, keyed "playerpos".
		a.AddData("playerpos", (GameManager.levelManager as GameLevel).playerRef.transform.position);
		
		return a;
	}

	public override bool setLoadData(LevelData a_loadData)
	{
		return base.setLoadData(a_loadData);
	}

	#endregion
}
