/*
 * When the player enters the trigger, this moves the camera along an iTween path from its current
 * position while it looks at a view target. It can also queue a tutorial message, disables the
 * listed objects and destroys the trigger object.
 */
using UnityEngine;
using System.Collections;

public class CamSpan_TRIGGER_Script : MonoBehaviour {
	public GameObject playerCam;
	public GameObject[] disableList;
	public Transform m_camViewTarget;
	public Transform m_camPathTarget;
	public iTweenPath m_path;
	public float pathTime = 5.0f;
	public int msgNumber = -1;

	public TutorialMassageManager msgManager;
	
	private bool crossState;
	
	void OnTriggerEnter(Collider player)
	{	
		if(player.gameObject.tag == "Player")
		{
			// The path then starts from the camera's current position.
			m_path.nodes.Insert(0, playerCam.transform.position);
			
			FollowPath();
			
			// msgNumber defaults to -1, which means no message is queued.
			if(msgManager != null && msgNumber >=0)
			{
				msgManager.AddMessage(msgNumber);
			}
			
			DisableObjects();
			// Destroy is deferred to the end of the frame, so the crosshair state below is still
			// read.
			Destroy(gameObject);
			// Remembers whether the crosshair was showing so that DisableCrossHairForDelay can
			// restore it.
			crossState = TPSController._state.m_playerTargetHud.isActive;
		}	
	}
	
	private void FollowPath()
	{
	iTweenPathCameraProvider itPathProvider;
               itPathProvider = CameraController.gameCamera.gameObject.AddComponent<iTweenPathCameraProvider>();
               itPathProvider.m_lookTarget= m_camViewTarget;
               itPathProvider.m_path = m_path;
               itPathProvider.m_pathTime = pathTime;
               itPathProvider.m_speed = 0.1f;
               itPathProvider.m_easeType = iTween.EaseType.easeInOutCubic;
	itPathProvider.changeHUSstatus=true;
		ProviderController.providerControl.RequestChangeCameraProvider(itPathProvider);
	}
	
	private void DisableObjects()
	{
		for(var i=0;i<disableList.Length;i++)
		{
			if(disableList[i] != null)
			{
				disableList[i].SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// Hides the crosshair for pathTime seconds, then puts back the state saved in crossState.
	/// </summary>
	private IEnumerator DisableCrossHairForDelay()
	{
		TPSController._state.m_playerTargetHud.isActive = false;
		Debug.Log("Waiting For Time");
		yield return new WaitForSeconds(pathTime);
		
		Debug.Log ("Reset Cross");
		TPSController._state.m_playerTargetHud.isActive = crossState;
	}
}
