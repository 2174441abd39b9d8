/*
 * Main armed stealth stage: it unholsters the weapon, enables input, GUI and the target HUD,
 * starts the stealth music and relocates the player. With load data it restores the four item
 * flags from "prisonObjects" and every camera's camUniqueID from "prisonCams". On a fresh start it
 * queues tutorial messages 1 and 2, marks all four items with 1, and seeds camStatus from the live
 * cameras. getSaveData writes the player position, the item map and a refreshed camera map, so a
 * later load of this stage can rebuild the same state.
 */
using UnityEngine;

// TPSGameplay Sequence
public class Lvl6_3_Seq8 : TPSGameplaySequence
{
	bool movieStarted = false;
	bool isEnd = false;

	public string _movieName = string.Empty;
	float timeToWait = 200;
	float timeBeforeMovie = 10;
	
	public ObjectStatusMap objectList;
	public CCTVcamStateManagerScript camManager;
	
	public TutorialMassageManager tutorialManager;
	
	#region Overriden Methods

	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);

		TPSController._state.m_weaponManager.ToggleHolstering(false);	
		GameManager.inputManager.Enabled = true;	// enable op.1 Manager Input
		GameManager.guiManager.Enabled = true;	// ..GUI
		TPSController._state.m_playerTargetHud.isActive = true;
		
		GameManager.levelManager.SendMessage("PlayStealthBGM", SendMessageOptions.DontRequireReceiver);

		// Move player tp safe location
		relocatePlayer();
		
		if (a_seqData != null)
		{
			// After deserializing, the item and camera maps are read from m_loadedData. Each entry
			// is optional, and a missing one leaves that state untouched.
			a_seqData.DeSerializeData();
			
			Debug.Log("Loaded data : " + a_seqData.GetData("playerpos"));
			
			
			ObjectStatusMap loadData;
			object objectData = m_loadedData.GetData("prisonObjects");
			if (objectData != null)
			{
				loadData = (ObjectStatusMap)objectData;
				// Copies each field into the existing objectList instead of replacing it, so the
				// object later passed to getSaveData stays the same.
				objectList.red 	= loadData.red;
				objectList.green = loadData.green;
				objectList.blue = loadData.blue;
				objectList.bag 	= loadData.bag;
				Debug.Log("Loaded Objects: " + loadData.red + " || " +loadData.green + " || " +loadData.blue + " || "+loadData.bag);
			}
			
			
			CCTV_StatusMap loadData1;
			object camData = m_loadedData.GetData("prisonCams");
			if (camData != null)
			{
				loadData1 = (CCTV_StatusMap)camData;
				
				// The loop runs over camStatus.camList's length and uses the same index into
				// CamList and the loaded camList, so both must be at least that long.
				for (int i = 0; i < camManager.camStatus.camList.Length; i++)
				{
					Debug.Log("Recall Cam: " + i + " --> " + loadData1.camList[i]);
					camManager.CamList[i].camUniqueID = loadData1.camList[i];
					camManager.camStatus.camList[i] = loadData1.camList[i];
				}
			}
		}
		else
		{
			// These hints are queued only on a fresh start, so loading a checkpoint does not
			// repeat them.
			tutorialManager.AddMessage(1);
			tutorialManager.AddMessage(2);
			
			// Init all prison obj as "there"
			objectList.red = 1;
			objectList.green = 1;
			objectList.blue = 1;
			objectList.bag = 1;
			
			// Seeding from the scene cameras means a save made before any camera changes still
			// holds a full map.
			for (int i = 0; i < camManager.CamList.Length; i++)
			{	
				Debug.Log("Cam: " + i + " --> " + camManager.CamList[i].camUniqueID);
				camManager.camStatus.camList[i] = camManager.CamList[i].camUniqueID;
			}
		}
			
	}

	public override void SequenceEnd()
	{
		Debug.Log("Seq 8 End");
	}

	public override void SequencePause()
	{
		Debug.Log("Seq 8 Pause");
		
	}

	public override void SequenceResume()
	{
		Debug.Log("Seq 8 Resume");
		
	}

	public override void SequenceStartFromScratch(UnityEngine.Object a_gameData)
	{
		Debug.Log("Seq 8 Start From Scratch");
	}

	public override void TriggerSequenceEnd(bool result)
	{
		m_gmpyManager.SequenceResult(result);
	}
	
	public override SequenceData getSaveData()
	{
		SequenceData a = base.getSaveData();
		
		Debug.Log("Storing Player position at : " + (GameManager.levelManager as GameLevel).playerRef.transform.position);
		a.AddData("playerpos", (GameManager.levelManager as GameLevel).playerRef.transform.position);
		
		a.AddData("prisonObjects", objectList);
		
		// Refreshes camStatus from the live cameras before it is stored.
		RequestUpdatedCamData();
		a.AddData("prisonCams", camManager.camStatus);
		
		return a;
	}

	public override bool setLoadData(LevelData a_loadData)
	{
		return base.setLoadData(a_loadData);
	}

	void HandlePlayerRelocation(SequenceData a_seqData)
	{	
		Vector3 relocatePos = (Vector3)a_seqData.GetData("playerpos");
		relocatePlayer(relocatePos);
	}

	Vector3 GetPlayerPosition(SequenceData a_seqData)
	{
		// The cast throws if the stored value is null or not a Vector3.
		Vector3 positionPos = (Vector3)a_seqData.GetData("playerpos");
		return positionPos;	
	}

	void SetPlayerToLastPosition(SequenceData a_seqData)
	{
		// Returns without moving the player when nothing was loaded. A missing "playerpos" entry
		// is only logged.
		if (m_loadedData == null) return;

		object data = m_loadedData.GetData("playerpos");
		if (data != null)
		{
			relocatePlayer((Vector3)data);	
		}
		else
		{
			Debug.Log("No Data Found");	
		}
	}

	void SavePlayerPosition()
	{
		SequenceData a = base.getSaveData();
		
		a.AddData("playerpos", (GameManager.levelManager as GameLevel).playerRef.transform.position);
	}

	public void SaveLevelData()
	{
		// Public entry point that asks m_gmpyManager to re-save the current checkpoint.
		m_gmpyManager.ResaveCheckpointData();
	}
	
	public void RequestUpdatedCamData()
	{
		camManager.UpdateValues();
	}
	
	#endregion
}
