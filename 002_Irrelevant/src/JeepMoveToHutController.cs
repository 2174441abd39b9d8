using UnityEngine;

public class JeepMoveToHutController : MonoBehaviour {
	public GameSequence currentSequence; // GameSequence which is controlling this script - Trigger using needs a reference to set call end sequence which is located in GameSequence which is to be triggered
	public bool endSequence = false;
	
	public GameObject[] wayPoints;
	public float angle;
	public float speed = 0.2f;
	
	private int currentPoint;
	private Vector3 direction;
	private bool shouldMove = true;
	
	// Use this for initialization
	void Start () 
	{
		currentPoint = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FixedUpdate () 
	{
		if(shouldMove)
		{
			// wayPoints must hold at least one entry, or this throws.
			Vector3 destination = wayPoints[currentPoint].transform.position;
			Vector3 currentPos = gameObject.transform.position;
			Vector3 currentDirection = gameObject.transform.forward;
			currentDirection.Normalize();
			// Matches the height so the vehicle moves level and the distance check ignores height.
			destination.y = currentPos.y; 
			direction = destination - currentPos;
			direction.Normalize();
			// The angle is kept only for display; movement does not use it.
			angle = Mathf.Acos(Vector3.Dot(direction,currentDirection))*Mathf.Rad2Deg;
			Debug.Log("My Direction : " + direction.x + ":" + direction.y + ":" + direction.z);
			
			// Waypoints count as reached within 0.5 units, so speed must stay below about one unit
			// per step or the vehicle overshoots and oscillates.
			if(Vector3.Distance(currentPos,destination)> 0.5f)
			{
				// At 0.2 per physics step and a 0.02 s timestep, it moves about ten units per
				// second.
				gameObject.transform.position += direction * speed;				
			}
			else
			{		
				UpdateCurrentPoint();
			}
		}
	}
	
	private void MoveToNextPoint()
	{
		
	}
	
	//current way point points to next in queue
	private void UpdateCurrentPoint()
	{
		if(currentPoint<wayPoints.Length-1)
		{
			currentPoint ++;
		}
		else
		{
			// Stops at the last waypoint and makes the body kinematic so physics no longer pushes
			// it.
			currentPoint = wayPoints.Length-1;
			shouldMove =false;
			gameObject.rigidbody.isKinematic = true;
			EndSequence();
		}
	}
	
	//end the sequence
	private void EndSequence()
	{
		if(endSequence && currentSequence != null)
        {
        	currentSequence.TriggerSequenceEnd(true);
        }
	}	
}
