/*
 * Drives an AI car around a closed loop of waypoints taken from the CarManager's current Loops
 * object: each frame it turns toward the current waypoint and moves forward at currentSpeed. A
 * look-ahead trigger calls GetTriggerEnters and OnLookAheadTriggerExit to set and clear
 * m_CollisionAhead. UpdateSpeed uses that flag to ramp currentSpeed down to zero over
 * reactionTime, and back up after a startAgainDelay wait. A physical contact with anything not
 * tagged Terrain sets m_Collided, which holds the speed at zero until a contact ends.
 */
using UnityEngine;

public class AI_PlayerScript : MonoBehaviour {

	public	int currentWP = 0;
	private Transform[] waypoints;

	public	float speed = 5.0f; 
	public	float reactionTime = 1.0f;
	public	float startAgainDelay = 4.0f;
	public	float rotationSpeed = 2.0f;
	public	int accuracy = 8;
	
	public	float 	currentSpeed;
	private float	stopTime;
	private	float	startTime;
	private float 	startDelayTimer;
	private CarManager m_CarManager;
	public float curVelocity;
	public Vector3 rotation;
	public bool m_CollisionAhead;
	public bool m_Collided;

	private	float 	deltaTime;
	private	Vector3	waypointPos;
	private	Vector3 position;

	void Awake() {						
		rigidbody.solverIterationCount = 1;					
		m_CarManager = GameObject.Find("CarManager").GetComponent<CarManager>();
		// The waypoint array is read once here, so the car keeps this loop for its lifetime.
		waypoints = m_CarManager.m_currentWaypoint.GetComponent<Loops>().m_waypoints;
	}

	void Start()	{
		currentSpeed = speed;
		rigidbody.maxAngularVelocity = 10.0f;		
		rigidbody.useConeFriction = false;
	}

	void OnDrawGizmos()	{
	}
	
    void Update()	{

        if (waypoints.Length == 0)	return;

        deltaTime = Time.deltaTime;
        UpdateSpeed();

        waypointPos = waypoints[currentWP].transform.position;
        position = transform.position; 		    

        //check dist to waypoint
        if (Vector3.Distance(waypointPos, position) < accuracy)	{
            //if close to waypoint update to next one
            currentWP++;
            // Wraps to the first waypoint so the route repeats; with 4 waypoints, passing index 3
            // makes it 4, which resets to 0.
            if (currentWP >= waypoints.Length)	{
                currentWP = 0;
            }
        }

        // Tests the configured speed, not currentSpeed, so a stopped car keeps turning toward its
        // waypoint while Translate moves it by zero.
        if (speed > 0)	{
            Vector3 lookPos = waypointPos - position;
        
		    transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation(lookPos), rotationSpeed * deltaTime);
		
            //move forward

            transform.Translate (0, 0, deltaTime *  currentSpeed);
        }
    }	
	

	void UpdateSpeed() {

        if (m_Collided)	{
            currentSpeed = 0;
            return;
        }

        if (m_CollisionAhead && currentSpeed > 0)	{
            stopTime += deltaTime;				
            // The ratio grows from 0 toward 1. With speed 5 and reactionTime 1, half a second
            // after the block begins currentSpeed is 2.5. Lerp clamps at 0 once the ratio passes
            // 1.
            currentSpeed = Mathf.Lerp(speed, 0, stopTime / reactionTime);								
        }	

        if(m_CollisionAhead == false && currentSpeed < speed){
            startDelayTimer += deltaTime;							
            // Nothing changes until startAgainDelay seconds (4 by default) have passed with the
            // way clear. The Lerp then climbs from 0 to speed over reactionTime seconds, whatever
            // speed the car had when the block ended.
            if(startDelayTimer>startAgainDelay)	{
                startTime += deltaTime;
                currentSpeed = Mathf.Lerp(0, speed, startTime / reactionTime);
            }
        }
    }



    void OnCollisionEnter(Collision collision)
    {
        // Terrain contact never counts as a blocking collision.
        if (collision.collider.tag == "Terrain")
        {
            m_Collided = false;
        }
        else
        {
            m_Collided = true;
        }

    }
    
    void OnCollisionExit()
    {
        m_Collided = false;
    }
	
	/// <summary>
	/// Only a true flag has any effect. Resetting stopTime restarts the slow-down ramp from full
	/// speed.
	/// </summary>
	public void GetTriggerEnters(bool flag){
		if(flag){
			m_CollisionAhead = true;
			stopTime = 0;
		}
	}

	/// <summary>
	/// Both timers are reset so the next restart waits the full delay again.
	/// </summary>
	public void OnLookAheadTriggerExit() {		
		m_CollisionAhead = false;
		startTime = 0;
		startDelayTimer = 0;
	}
}
