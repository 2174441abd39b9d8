/*
 * On any trigger entry, slows time to a tenth and shortens the physics step to match; Update
 * restores normal speed once Time.time passes the stored deadline. With showCameraEffect on, it
 * also hands the game camera to a follow provider aimed at the player from camPosition.
 */
using UnityEngine;

public class ThugCamTrigger : MonoBehaviour
{
	private float delaytime;
	private bool onTrigger;
	public Transform camPosition;
	
	// Update is called once per frame
	void Update ()
	{
		if (onTrigger && Time.time > delaytime)
		{
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			onTrigger = false;
		}
	}
	
	void OnTriggerEnter(Collider collision)
	{		
		Time.timeScale = 0.1f;
		// Scaling fixedDeltaTime by timeScale keeps each physics step as short in real time as it
		// is at normal speed.
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		// Time.time follows scaled time, so 0.2 game seconds last about 2 real seconds at a scale
		// of 0.1.
		delaytime = Time.time + 0.2f;
		onTrigger = true;
		
		if (showCameraEffect)
		{
            FollowTargetCameraProvider camProvider = CameraController.gameCamera.gameObject.AddComponent<FollowTargetCameraProvider>();
			camProvider.m_playerTransform = ((GameLevel)GameManager.levelManager).playerRef.transform;
			camProvider.m_time = 2.0f;
			camProvider.m_camPosition = camPosition;
			ProviderController.providerControl.RequestChangeCameraProvider(camProvider);
		}
	}

	public bool showCameraEffect;
}
