/*
 * Starts the final chase: the car entering triggers slow motion and a camera cut. After the delay
 * Update restores time, activates the truck, plays Chase3 and deletes this object.
 */
using UnityEngine;

public class LastSequenceTrigger : MonoBehaviour 
{
	public AI_Truck aitruck;
	public Transform camPosition;
	private float delaytime;
	private bool onTrigger;
	
	bool showCameraEffect = true;
	
	void Update()
	{
		
		// The 0.4 s delay is scaled time, so at 0.1 speed it lasts about four real seconds.
		if(onTrigger && Time.time > delaytime)
		{
			Time.timeScale = 1;
			// Restores a fixed step of 0.0333333 s, about 30 physics updates per second, not 0.02.
			Time.fixedDeltaTime = 0.0333333f;     
			onTrigger = false;
			aitruck.gameObject.SetActiveRecursively(true);
			aitruck.startTruck = true;
			GameManager.levelManager.SendMessage("PlayChase3",SendMessageOptions.DontRequireReceiver);
			// Destroying the trigger means the sequence can run only once.
			Destroy(gameObject);
		}
		
	}
		
	void OnTriggerEnter(Collider a_collider) 
	{
		if(a_collider.gameObject.tag == "car")
		{
			Time.timeScale = 0.1f;		
			// Example: 0.0333333 × 0.1 gives a physics step of about 0.0033 s, which keeps physics
			// updates per real second unchanged.
			Time.fixedDeltaTime = 0.0333333f * Time.timeScale; 
			delaytime = Time.time + 0.4f;
			onTrigger = true;
			
			if(showCameraEffect)
			{
				FollowTargetCameraProvider camProvider  =
					CameraController.gameCamera.gameObject.AddComponent<FollowTargetCameraProvider>();
				camProvider.m_playerTransform = (GameManager.levelManager as GameLevel).playerRef.transform;
				// Unlike EvadeCopCam, the camera keeps watching the player car from camPosition.
				camProvider.m_time = 3;
				camProvider.m_camPosition = camPosition;
				ProviderController.providerControl.RequestChangeCameraProvider(camProvider);
			}

		}
	}

}
