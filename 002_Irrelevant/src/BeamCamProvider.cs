/*
 * Orbits the camera around a target from camera-stick input. Each late update adds the stick to
 * yaw and pitch, clamps both, eases the actual distance and rotation toward the results, and
 * places the camera that far behind the target. Initialize seeds the angles from the current
 * orientation so the first frame does not jump.
 */
using UnityEngine;

public class BeamCamProvider : CameraProvider 
{
    private BeamWalkProvider m_basePlayer;

	public Transform target;
	
	public float distance = 10.0f;
	
	public float xSpeed = 5.0f;
	public float ySpeed = 2.5f;
    public float distSpeed = 10;
 
	public float yMinLimit = -20.0f;
	public float yMaxLimit = 80.0f;
    public float xMinLimit = -20.0f;
    public float xMaxLimit = 80.0f;
    public float distMinLimit = 5;
    public float distMaxLimit = 50;
 
	public float orbitDamping = 4.0f;
    public float distDamping = 4.0f;
 
	private float x = 0.0f;
	private float y = 0.0f;
    private float dist = 10.0f;

    private PlayerState _state;
 
	public override void Initialize(CameraController a_camera, PlayerController a_player)
    {
        base.Initialize(a_camera, a_player);

        // This cast throws unless the player's current provider is a BeamWalkProvider.
        m_basePlayer = (BeamWalkProvider)m_player.CurrentProvider;

		_state = TPSController._state;

        Debug.Log("Base Camera Init");

		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
 
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}

    public override void DeInitialize()
    {
        base.DeInitialize();

        m_basePlayer = null;
    }

	void Start() 
	{

	}
 
	public override void OnCameraUpdate()
    {

	}

    public override void OnCameraLateUpdate()
    {
        if (m_initialized)
        {
            if (!target)
                return;


            x += m_inputManager.getAxis(GameJoystick.Camera).x * xSpeed;
            y -= m_inputManager.getAxis(GameJoystick.Camera).y * ySpeed;


            y = ClampAngle(y, yMinLimit, yMaxLimit);
            x = ClampAngle(x, xMinLimit, xMaxLimit);

            distance = Mathf.Clamp(distance, distMinLimit, distMaxLimit);
            // With a damping of 4 at 60 fps, each frame closes about 6.7% of the remaining gap.
            dist = Mathf.Lerp(dist, distance, distDamping * Time.deltaTime);


            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(y, x, 0), Time.deltaTime * orbitDamping);
            // Places the camera dist units along the rotated -Z axis from the target.
            transform.position = transform.rotation * new Vector3(0.0f, 0.0f, -dist) + target.position;
        }
    }
 
	/// <summary>
	/// Shifts a into the window by whole turns; if it still lies past max, it returns whichever
	/// limit is nearer. Example: with limits -20..80, 200 returns 80 and 260 returns -20.
	/// </summary>
	private float ClampAngle(float a, float min, float max)
    {
		while(max < min)
			max+= 360;

		while (a > max)
			a -= 360;

		while (a < min)
			a += 360;

        if (a > max)
        {
            if ((a - (max+min)*0.5f) < 180) return max;
            else return min;
        }
        else return a;
    }
}
