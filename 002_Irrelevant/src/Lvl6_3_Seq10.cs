/*
 * Gameplay stage that restores armed stealth play: it restarts the stealth music, unholsters the
 * weapon, turns on the target HUD and re-enables input and GUI. Camera states come from the
 * "prisonCams" entry when load data exists. On a fresh start they are seeded from each camera's
 * current camUniqueID. getSaveData refreshes the camera manager before storing camStatus together
 * with the player position.
 */
using UnityEngine;

// TPSGameplay Sequence
public class Lvl6_3_Seq10 : TPSGameplaySequence
{
	bool movieStarted = false;
	bool isEnd = false;

	public CCTVcamStateManagerScript camManager;
	public string _movieName = string.Empty;
	float timeToWait = 200;
	float timeBeforeMovie = 10;

	public TutorialMassageManager tutorialManager;
	
	#region Overriden Methods

	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);

		GameManager.levelManager.SendMessage("PlayStealthBGM", SendMessageOptions.DontRequireReceiver);

		TPSController._state.m_weaponManager.ToggleHolstering(false);	
		TPSController._state.m_playerTargetHud.isActive = true;

		GameManager.inputManager.Enabled = true;	// enable op.1 manager Input
		GameManager.guiManager.Enabled = true;	// ..GUI
		
		if (a_seqData != null)
		{
			a_seqData.DeSerializeData();
			
			CCTV_StatusMap loadData;
			// The camera map is read from m_loadedData after a_seqData is deserialized. A missing
			// entry leaves the cameras unchanged.
			object camData = m_loadedData.GetData("prisonCams");
			if (camData != null)
			{
				loadData = (CCTV_StatusMap)camData;

				// The loop runs over camStatus.camList's length and uses the same index into
				// CamList and the loaded camList, so both must be at least that long.
				for (int i = 0; i < camManager.camStatus.camList.Length; i++)
				{
					camManager.CamList[i].camUniqueID = loadData.camList[i];
					camManager.camStatus.camList[i] = loadData.camList[i];
				}
			}
		}
		else {
			for (int i = 0; i < camManager.CamList.Length; i++)
			{
				camManager.camStatus.camList[i] = camManager.CamList[i].camUniqueID;
			}
		}

		// Tutorial message 11 is queued on every start, loaded or fresh.
		tutorialManager.AddMessage(11);

	}

	public override void SequenceEnd()
	{
		GameManager.levelManager.soundManager.SFX_Fade(FadeType.FadeOut,true);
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
		
		// Refreshes camStatus from the live cameras so the saved map matches their current state.
		RequestUpdatedCamData();
		a.AddData("prisonCams", camManager.camStatus);
		
		return a;
	}

	public override bool setLoadData(LevelData a_loadData)
	{
		return base.setLoadData(a_loadData);
	}
	
	public void RequestUpdatedCamData()
	{
		camManager.UpdateValues();
	}
	
	#endregion
}
