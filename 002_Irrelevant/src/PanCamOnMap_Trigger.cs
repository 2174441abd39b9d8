/*
 * When an object tagged Player enters the trigger, adds a LerpToTargetInSlowMotion component to
 * the game camera. The component moves the camera to m_camPathTarget while looking at
 * m_camViewTarget over pathTime seconds with cubic easing, and is handed to ProviderController as
 * the camera provider. The trigger then deactivates and removes itself so it fires only once.
 */
using UnityEngine;

public class PanCamOnMap_Trigger : MonoBehaviour {
	public Transform m_camViewTarget;
	public Transform m_camPathTarget;
	
	public float pathTime = 5.0f;
	
	void OnTriggerEnter(Collider player)
	{
		if(player.gameObject.tag == "Player")
		{
			FollowPath();
			gameObject.SetActiveRecursively(false);
			Destroy (this);
		}
	}
	
	void FollowPath()
	{
		LerpToTargetInSlowMotion icp = CameraController.gameCamera.gameObject.AddComponent<LerpToTargetInSlowMotion>();
		icp.m_cameraTarget = m_camPathTarget;
		icp.m_lookTarget = m_camViewTarget;
		icp.m_pathTime = pathTime;
		icp.m_easeType = iTween.EaseType.easeInOutCubic;
		
		
		ProviderController.providerControl.RequestChangeCameraProvider(icp);
	}

}
