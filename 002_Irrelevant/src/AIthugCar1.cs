/*
 * Moves an enemy car: while m_chase is set it drives the front wheel colliders, otherwise it
 * steers its transform toward a looping waypoint list. In chase mode speed comes from
 * m_carControl, engine RPM is derived from wheel RPM and gear, ShiftGears picks a gear, and torque
 * and steering follow inputTorque and inputSteer. Start registers currentThug with _marker as a
 * thug car, so _marker must be assigned.
 */
using UnityEngine;

public class AIthugCar1 : MonoBehaviour {
    public PickUpMarker _marker;
	public float velocityMagnitude;
    public WheelCollider FrontLeftWheel, FrontRightWheel;
    public float EngineTorque = 100f, MaxEngineRPM = 3000f, MinEngineRPM = 1000f;
    public float[] GearRatio;
    public int CurrentGear;
	private float EngineRPM;
	public bool m_chase;
	
	public float speed = 2f;
	public float rotationSpeed = 1f;
	public int accuracy = 10;
	public float inputSteer, inputTorque;

	public int currentWP = 0;
	private Transform[] waypoints;
	public Vector3 curVelocity;
	public Vector3 rotation;
	public float currentSpeed;
	public Transform currentThug;
    public CarControl m_carControl;

	void Awake()
  	{
  	}

	void Start()
	{
		currentSpeed = speed;
		_marker.AddMarker(currentThug, MarkerType.THUG_CAR);
	}

	void Update()
	{
		if(m_chase)
        {
            currentSpeed = m_carControl.m_Speed;
			rigidbody.drag = rigidbody.velocity.magnitude / 250;
            // For example, wheels at 500 and 700 RPM with ratio 4 give 2400.
            EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
            ShiftGears();

            if (EngineTorque > 60f)
                EngineTorque = 60f;

            if (transform.eulerAngles.y > 90)
                speed = 20;

            // Torque is divided by the gear ratio: 60 torque, ratio 3 and inputTorque 1 give 20
            // per wheel.
            FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * inputTorque;
            FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * inputTorque;
            FrontLeftWheel.steerAngle = 20 * inputSteer;
            FrontRightWheel.steerAngle = 20 * inputSteer;
        }
     	else
   		{
		if(waypoints == null || waypoints.Length == 0){
			return;
		}
			//car moves to selected waypoint
			MoveToWaypoint();
		}
	}

    /// <summary>
    /// Above MaxEngineRPM it takes the first gear that keeps the left wheel under it, so ratios 4,
    /// 3, 2 at 900 RPM give gear 1 (2700); below MinEngineRPM it scans down from the last gear for
    /// one above the minimum; without a match the gear stays.
    /// </summary>
    void ShiftGears()
    {
        int AppropriateGear;
        if (EngineRPM >= MaxEngineRPM)
        {
            AppropriateGear = CurrentGear;

            for (int i = 0; i < GearRatio.Length; i++)
            {
                if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
                {
                    AppropriateGear = i;
                    break;
                }
            }
            CurrentGear = AppropriateGear;
        }

        if (EngineRPM <= MinEngineRPM)
        {
            AppropriateGear = CurrentGear;

            for (int j = GearRatio.Length - 1; j >= 0; j--)
            {
                if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM)
                {
                    AppropriateGear = j;
                    break;
                }
            }
            CurrentGear = AppropriateGear;
        }
    }

	void MoveToWaypoint()
	{
		//will go to next waypoint once inside accuracy radius
		if(Vector3.Distance(waypoints[currentWP].transform.position, transform.position) < accuracy)
		{
			currentWP++;
			if(currentWP >= waypoints.Length)
			{
				currentWP = 0;	//back to first waypoint when once reaches the last one
			}
		}
		
		if(speed > 0)
		{
			//Core Movement
			Vector3 lookAtGoal = waypoints[currentWP].transform.position - transform.position;
			// The blend fraction is rotationSpeed times deltaTime, so a rotationSpeed of 1 at 50
			// frames per second turns 2% of the remaining angle each frame.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookAtGoal), rotationSpeed * Time.deltaTime);
			rotation = transform.rotation.eulerAngles;
			transform.Translate(0, 0, Time.deltaTime * currentSpeed);
			curVelocity = rigidbody.velocity;
		}
	}

}
