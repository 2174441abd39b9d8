/*
 * Draws a 1×1×1 cube in the Scene view at this object and at each descendant transform, showing
 * the waypoint layout while editing.
 */
using UnityEngine;

public class DrawWaypointGizmos : MonoBehaviour {
	
	
	
	
	void OnDrawGizmos() 
	{
		
		Transform[] gizmosWaypoints =  gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform waypos in gizmosWaypoints)
		{
			Gizmos.DrawCube(waypos.position, new Vector3(1, 1, 1));
		}
	}
	
}
