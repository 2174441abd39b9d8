/*
 * Runs a one-second slow-motion camera shot when OnEnter is called, and Update restores normal
 * speed afterwards. The two cameras are ranked by distance to the player. When the shot ends,
 * Update also calls sequence7.EndCamera.
 */
using UnityEngine;

public class EvadeCopCam : MonoBehaviour {
	
	private float delaytime;
	private bool onTrigger;
	
	public Transform m_cam1;
	public Transform m_cam2;
	
	public Lvl6_4_Seq7 sequence7;
	
	private Transform cam;
	
	private Transform targetCam;
	
	private Transform m_player;
	
	public bool showCameraEffect = true;
	
	void Start()
	{
		// Requires the level manager to be a GameLevel; otherwise the cast gives null and reading
		// playerRef throws.
		m_player = (GameManager.levelManager as GameLevel).playerRef.transform;
	}
	
	// Update is called once per frame
	void Update () {

		// Time.time is scaled, so one game second at 0.2 speed lasts five real seconds.
		if(onTrigger && Time.time > delaytime)
		{
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;     
			onTrigger = false;
			sequence7.EndCamera();
		}
		
	}
		
	public void OnEnter()
	{
		float dist1 = Vector3.Distance(m_player.position,m_cam1.position);
		float dist2 = Vector3.Distance(m_player.position,m_cam2.position);
		
		// The camera nearer the player becomes the position and the farther one the look target.
		// For example, distances 10 and 30 place the camera at m_cam1 looking at m_cam2.
		if(dist1 > dist2)
		{
			cam = m_cam2;
			targetCam = m_cam1;
		}
		else
		{
			cam = m_cam1;
			targetCam = m_cam2;
		}
		
		Time.timeScale = 0.2f;		
		// Scaling the physics step with timeScale, to 0.004 here, keeps the same number of physics
		// steps per real second, so slow motion stays smooth.
		Time.fixedDeltaTime = 0.02f * Time.timeScale; 
		delaytime = Time.time + 1;
		onTrigger = true;
				
		if(showCameraEffect)
		{
			FollowTargetCameraProvider camProvider  =
				CameraController.gameCamera.gameObject.AddComponent<FollowTargetCameraProvider>();
			camProvider.m_playerTransform = targetCam;
			camProvider.m_time = 1;
			camProvider.m_camPosition =cam;
			ProviderController.providerControl.RequestChangeCameraProvider(camProvider);
		}

	}
		
	
	


}
