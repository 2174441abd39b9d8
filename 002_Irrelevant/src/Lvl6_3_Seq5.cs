/*
 * Gameplay stage that holsters the weapon, hides the target HUD, enables input and sets Fire1's
 * button state to true. It then moves the player with the parameterless relocatePlayer and
 * re-saves the latest checkpoint. Load data is deserialized and logged but not applied here.
 * ShowSomePath adds an iTweenPathCameraProvider to the game camera and hands it to the provider
 * controller. That provider follows m_path over 10 seconds while looking at m_camViewTarget.
 */
using UnityEngine;

public class Lvl6_3_Seq5 : TPSGameplaySequence
{
	bool movieStarted = false;
	bool isEnd = false;

	public string _movieName = string.Empty;
	
	public GameObject player;

	public Transform m_camViewTarget;
	public Transform m_camPathTarget;
	public iTweenPath m_path;

	float timeToWait = 200;
	float timeBeforeMovie = 10;
	
	#region Overriden Methods

	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);
		
		TPSController._state.m_weaponManager.ToggleHolstering(true);	

		GameManager.inputManager.Enabled = true;
		TPSController._state.m_playerTargetHud.isActive = false;

        GameManager.inputManager.setButtonState(GameButton.Fire1, true);

		// Move player tp safe location
		relocatePlayer();
		
		// Runs after the relocation, so a loaded position is only logged and the player stays
		// where relocatePlayer put it.
		if (a_seqData != null)
		{
			a_seqData.DeSerializeData();

			Debug.Log("Loaded data : " + a_seqData.GetData("playerpos"));
		}
		else
		{
			Debug.Log("No load data");
		}
		
		// Re save the latest check point for what ever reason
		m_gmpyManager.ResaveCheckpointData();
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

	void ShowSomePath()
	{
		// A new provider component is added on each call, so calling this twice leaves two
		// providers on the camera.
		iTweenPathCameraProvider iTweenCamera =  CameraController.gameCamera.gameObject.AddComponent<iTweenPathCameraProvider>();
		
		iTweenCamera.m_lookTarget 		= m_camViewTarget;
		iTweenCamera.m_path 			= m_path;
		iTweenCamera.m_pathTime 		= 10;
		// easeOutCubic moves quickly at first and slows toward the end of the path.
		iTweenCamera.m_easeType 		= iTween.EaseType.easeOutCubic;

		ProviderController.providerControl.RequestChangeCameraProvider(iTweenCamera);
	}
	
	public override SequenceData getSaveData()
	{
		SequenceData a = base.getSaveData();
		
		// Saves the player's current world position under "playerpos".
		a.AddData("playerpos", (GameManager.levelManager as GameLevel).playerRef.transform.position);
		Debug.Log("Player Position Saved - Seq 5");
		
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

	void SavePlayerPosition()
	{
		SequenceData a = base.getSaveData();
		
		a.AddData("playerpos", (GameManager.levelManager as GameLevel).playerRef.transform.position);
	}
	#endregion
}
