/*
 * Circles the camera around the player position plus m_offset at rotationSpeed degrees per second.
 * yDelta totals the angle swept, and once it reaches yMax the camera stops moving.
 */
using UnityEngine;

public class RotateAroundDonKickingSylvester : CameraProvider
{
	public Transform m_playerTransform;
	
	public Vector3 m_offset;
	
	public float yDelta;
	public float rotationSpeed=80;
	public float distance=3;
	public float height=2;
	
	public float yMax = 720;
	
	float y;
	
	public float lerpSpeed=3;
	
	float deltaTime = 0;
	float rotationDelta;
	
	public override void Initialize (CameraController a_camera, PlayerController a_player)
	{
		base.Initialize(a_camera, a_player);
		
		yDelta = 0;
		// The orbit starts from the camera's current yaw.
		y=transform.rotation.eulerAngles.y;
		
	}
	
	public override void DeInitialize ()
	{
		base.DeInitialize();
	}
	
	public override void OnCameraUpdate ()
	{
	}
	
	public override void OnCameraLateUpdate ()
	{	
		deltaTime = Time.deltaTime;
		
		rotationDelta = deltaTime*rotationSpeed;
		
		y-=rotationDelta;
		yDelta+=rotationDelta;
		
		// For example, 80 °/s with yMax 720 gives two full turns over 9 seconds.
		if (yDelta<yMax)
		{
			Quaternion rotation = Quaternion.Euler(0,y,0);
    		// The camera sits height units up and distance units back, rotated by the current yaw
    		// around the player.
    		Vector3 position = rotation * new Vector3(0.0f, height, -distance) + m_playerTransform.position+m_offset;
			
			float speed = deltaTime * lerpSpeed;
			
			transform.position = Vector3.Lerp(transform.position, position, speed);
		
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, speed);
		
			// LookAt sets the final orientation each frame.
			transform.LookAt(m_playerTransform.position+m_offset);
		}
	}
}
