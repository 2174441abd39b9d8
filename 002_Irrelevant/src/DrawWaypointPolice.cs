/*
 * Draws a sphere of radius 2 at this object and at every descendant transform, so the waypoint
 * positions are visible in the editor.
 */
using UnityEngine;



public class DrawWaypointPolice : MonoBehaviour {

	
	void OnDrawGizmos() 
	{
		
		Transform[] gizmosWaypointPolice =  gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform waypos in gizmosWaypointPolice)
		{
			Gizmos.DrawSphere(waypos.position,2);
		}
	}
	
	
	
	
	
}
