/*
 * Follows a target from behind. Yaw and height are damped toward the target's values, and the
 * camera is placed maxDistance behind at the current yaw. If geometry is in the way, the camera is
 * pulled forward to the hit. The damped height is then applied, and the camera looks at a point
 * half the height above the target.
 */
using UnityEngine;

public class SmoothFollowProvider : CameraProvider
{
	public Transform target;
	
	public float maxDistance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	public LayerMask hitLayer;
	
	public override void Initialize (CameraController a_camera, PlayerController a_player)
	{
		base.Initialize (a_camera, a_player);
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
		// Without a target the camera is left where it is.
		if (!target)
		{
			return;
		}
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// LerpAngle takes the shorter way round. For example, going from 350 to 10 passes through
		// 0, not 180.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Placed behind at the target's own height. The damped height is set only after the
		// collision check.
		transform.position -= currentRotation * Vector3.forward * maxDistance;
		
		//camera is colliding then just do a raycast and get the hit position
		RaycastHit hit = new RaycastHit();
								
		// The ray goes from the target out toward the camera position that was just computed.
		Vector3 direction = transform.position - target.position;
		
		direction.Normalize();
		
		Debug.DrawRay(target.position, direction, Color.red);
		
		//checks if something is between the target and the camera
		if (Physics.Raycast(target.position, direction, out hit, maxDistance, hitLayer))
		{	
			//get the distance to player and collider
			float distance = maxDistance - hit.distance;
			
			// The camera is moved back toward the target by the blocked length. For example, with
			// maxDistance 10 and a hit at 6, it moves 4 in and ends at the hit point.
			transform.position += -direction * distance;
		}
		
		// Set the height of the camera
		Vector3 pos = transform.position;
		// The damped height replaces y after the pull-in, so collision only shortens the
		// horizontal offset.
		pos.y = currentHeight;
		transform.position = pos;
		
		// Always look at the target
		transform.LookAt(target.position + Vector3.up * height * 0.5f);
	}
}
