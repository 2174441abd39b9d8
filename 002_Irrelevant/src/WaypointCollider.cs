/*
 * Each frame, finds colliders on the chosen layers within 80 units and sends each collider's name
 * to main through colliderInfo, which CivilianCar uses to pick a waypoint. When several overlap,
 * main keeps the last name sent.
 */
using UnityEngine;

public class WaypointCollider : MonoBehaviour {

	public Collider[] colliders;
	public LayerMask lm_grab_layer;
	public int i_grab_layer;
	public GameObject main;



	void Start () {

				// LayerMask.value is the bitmask that OverlapSphere expects.
				i_grab_layer = lm_grab_layer.value;
		}
		
		void Update () {
		
				// The 80-unit radius decides how close a waypoint must be before its name is
				// reported.
				colliders = Physics.OverlapSphere (transform.position, 80, i_grab_layer);
				foreach(Collider nameofCollider in colliders){
						main.SendMessage ("colliderInfo", nameofCollider.name, SendMessageOptions.DontRequireReceiver);
				}
		}
	
		void OnTriggerEnter(Collider collision) 
		{
			
		}
		
		void OnTriggerStay(Collider collision) 
		{
			
			
		}
	  
		void OnTriggerExit(Collider collision) 
		{
			
		}
}
