/*
 * Holds the camera at m_camPosition, aimed at the player, for m_time seconds. It then asks for the
 * default provider back and removes itself.
 */
using UnityEngine;

public class FollowTargetCameraProvider : CameraProvider
{
	public Transform m_playerTransform;
	
	public Transform m_camPosition;
	
	public Vector3 m_offset = Vector3.zero;
	
	float y;
	float rotationSpeed=2;
	float distance=8;
	float height=3;
	
	public float m_time = 2.0f;
	
	public override void Initialize (CameraController a_camera, PlayerController a_player)
	{
		base.Initialize(a_camera, a_player);
	}
	
	public override void DeInitialize ()
	{
		base.DeInitialize();
		
	}
	
	public override void OnCameraUpdate ()
	{
		// The countdown uses scaled time, so it slows down when the time scale does.
		m_time -= Time.deltaTime;
		
		if (m_time <= 0)
		{
			ProviderController.providerControl.RequestRevertToDefaultCameraProvider();
			
			Destroy(this);
		}
	}
	
	public override void OnCameraLateUpdate ()
	{
		this.transform.position = m_camPosition.position;
		
		this.transform.LookAt(m_playerTransform.position);
	}
}
