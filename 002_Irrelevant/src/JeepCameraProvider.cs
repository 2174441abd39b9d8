/*
 * Orbits the camera around a vehicle target. Stick input adds to the yaw x and pitch y, both
 * clamped to limits, and the camera eases toward a point distance behind the target along that
 * rotation. OnCameraUpdate keeps lookTarget 10 units in front of the screen centre.
 */
using UnityEngine;

public class JeepCameraProvider : CameraProvider {

	/// <summary>
	/// Camera that goes over the shoulder in Jeep Instance
	/// </summary>
	
	//Target
	public Transform lookTarget;
	public Transform target;
	
	//Offsets
	public float xSpeed=100;
	public float ySpeed=60;
	
	//Distance
	public float distance=1;
	
	//Limitations
	public float xMinLimit=40;
	/// <summary>
	/// The yaw limits are in degrees; the defaults keep x between 40 and 140.
	/// </summary>
	public float xMaxLimit=140;
	public float yMinLimit;
	public float yMaxLimit=20;
	
	public float lerpSpeed=8;
	
	float x = 0.0f;
	float y = 0.0f;
	
	public override void Initialize (CameraController a_camera, PlayerController a_player)
	{
		Debug.Log("Jeep Camera Initialised!");
		
		base.Initialize (a_camera, a_player);
		
		Vector3 angles = transform.eulerAngles;
		
		x=angles.y;
		y=angles.x;

		camera.fieldOfView=35;
		
	    // Make the rigid body not change rotation
	    if (rigidbody)
	      rigidbody.freezeRotation = true;
	}
	
	public override void DeInitialize()
	{
		base.DeInitialize ();
	}
	
	public override void OnCameraUpdate ()
	{
		lookTarget.position=camera.ScreenToWorldPoint(new Vector3(Screen.width*0.5f, Screen.height*0.5f , 10));
	}
	
	public override void OnCameraLateUpdate ()
	{
		if (target)
		{
			Vector2 axis = m_inputManager.getAxis(GameJoystick.Camera);
			// The step is per frame with no deltaTime. For example, full stick with xSpeed 100
			// turns 2 degrees per frame.
			x += axis.x * xSpeed * 0.02f;
			y -= axis.y * ySpeed * 0.02f;
			
		    x = ClampAngle(x, xMinLimit, xMaxLimit);
		    y = ClampAngle(y, yMinLimit, yMaxLimit);

		    Quaternion rotation = Quaternion.Euler(new Vector3(y,x, 0));
		    // Rotating (0,0,-distance) places the camera distance units behind the target along
		    // the view direction.
		    Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
			
			//Target rotation
			transform.rotation = Quaternion.Slerp(camera.transform.rotation, rotation, Time.deltaTime * lerpSpeed);
			
			//Target position
			transform.position = Vector3.Lerp (camera.transform.position, position, Time.deltaTime * lerpSpeed);
		}
	}
	
	
	/// <summary>
	/// Wraps by at most one turn before clamping to min..max.
	/// </summary>
	float ClampAngle(float angle, float min, float max) {

	    if (angle < -360f) {
	      angle += 360f;
		}
		
	    if (angle > 360f) {
	      angle -= 360f;
		}
		
	    return Mathf.Clamp(angle, min, max);
	}
	
}
