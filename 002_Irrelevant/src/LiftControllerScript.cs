/*
 * Moves Lift up or down at Speed units per second between bounds fixed at start, unless IsFixed is
 * set. Audio stops once the lower bound is reached, and trace exposes the current height.
 */
using UnityEngine;

public class LiftControllerScript : MonoBehaviour {
	
	public GameObject Lift;
	
	public bool IsGoingUp;
	public bool IsFixed;
	
	public float UpperLimit;
	public float LowerLimit;
	
	public float Speed;
	
	private float up;
	public float down;
	public float trace;
	
	void Start () {
		// Bounds are offsets from the starting height: starting at y 5 with UpperLimit 3 and
		// LowerLimit 2 gives 8 and 3.
		up = Lift.transform.position.y + UpperLimit;
		down = Lift.transform.position.y - LowerLimit;
	}
	
	// Update is called once per frame
	void Update () {
		if(!IsFixed)
		{
		if(IsGoingUp){
			if(Lift.transform.position.y < up)
			Lift.transform.position = new Vector3(Lift.transform.position.x,Lift.transform.position.y+Speed*Time.deltaTime,Lift.transform.position.z);
		}
		else if(Lift.transform.position.y > down){
			Lift.transform.position = new Vector3(Lift.transform.position.x,Lift.transform.position.y-Speed*Time.deltaTime,Lift.transform.position.z);
		}
		else
		{
			audio.Stop();
			}
		}
		trace = Lift.transform.position.y;
	}
}
