/*
 * Swings the game camera to a guard by adding a slow-motion lerp provider to the camera and asking
 * the provider controller to switch to it.
 */
using UnityEngine;

public class CamMoveOnCaughtbyGuardScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SpanCameraToGuard(Transform newSource, Transform newLookAt)
	{
		Debug.Log("Move Cam To AI");
		LerpToTargetInSlowMotion itTargetProvider;
               // A new component is added on each call, and each one is handed to the provider
               // controller below.
               itTargetProvider = CameraController.gameCamera.gameObject.AddComponent<LerpToTargetInSlowMotion>();
               itTargetProvider.m_cameraTarget = newSource;
               itTargetProvider.m_lookTarget = newLookAt;
               itTargetProvider.m_pathTime = 10.0f;
               itTargetProvider.m_easeType = iTween.EaseType.easeOutCubic;
		ProviderController.providerControl.RequestChangeCameraProvider(itTargetProvider);
	}
}
