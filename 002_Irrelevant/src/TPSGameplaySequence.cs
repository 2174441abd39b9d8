/*
 * Gameplay sequence base that places the third-person player when a sequence starts fresh and
 * leaves continued sequences untouched. Placement first uses a "playerpos" entry from loaded data.
 * Failing that, it uses m_playerStartLocation, copying position, rotation and the controller's
 * target y rotation. Either way the game camera is sent ResetCam.
 */
using UnityEngine;

/// <summary>
/// Defines a 3rd Person Controller based GameplaySequnece
/// </summary>

public abstract class TPSGameplaySequence : GameplaySequence 
{
	/// <summary>
	/// The m_player start location to define sequence for 3rd person sequence
	/// </summary>
	public Transform m_playerStartLocation;
	private bool m_hasBeenRelocated = false;

	public override void SequenceStart (SequenceData a_seqData)
	{
		base.SequenceStart (a_seqData);

        Debug.Log("TPSGameplay Sequence start : "+m_isContinuedSequence);
		if (m_isContinuedSequence)
		{
			return;
		}
		relocatePlayer ();
	}

	protected void relocatePlayer()
	{
		// Relocation happens at most once per sequence instance.
		if(m_hasBeenRelocated)
		{
			return;
		}
		
		if(m_loadedData!=null)
		{
            m_loadedData.DeSerializeData();
			object playerPosData = m_loadedData.GetData("playerpos");
			
			if(playerPosData!=null)
			{
				// A saved position moves the player but keeps its current rotation.
				relocatePlayer((Vector3)playerPosData);
				return;
			}
		}
		
		// With neither saved position nor start location the player stays put, and the flag stays
		// false, so a later call can still relocate.
		if(m_playerStartLocation==null)
		{
			return;
		}

		GameLevel gameLevelRef = GameManager.levelManager as GameLevel;
		
		gameLevelRef.playerRef.transform.position = m_playerStartLocation.position;
		gameLevelRef.playerRef.transform.localRotation = m_playerStartLocation.localRotation;
		TPSController._state.targetYRotation = m_playerStartLocation.localRotation.eulerAngles.y;
		
		CameraController.gameCamera.SendMessage("ResetCam",SendMessageOptions.DontRequireReceiver);
		
		m_hasBeenRelocated = true;
	}
	
	protected void relocatePlayer(Vector3 playerPos)
	{
		Debug.Log("Relocating player through a given Vector position");
		
		GameLevel gameLevelRef = GameManager.levelManager as GameLevel;
		
		gameLevelRef.playerRef.transform.position = playerPos;

		CameraController.gameCamera.SendMessage("ResetCam",SendMessageOptions.DontRequireReceiver);
		
		m_hasBeenRelocated = true;
	}
}
