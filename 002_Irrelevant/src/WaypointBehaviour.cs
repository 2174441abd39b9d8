/*
 * Hides a waypoint marker on load, removing its collider and renderer when a collider exists.
 */
using UnityEngine;

public class WaypointBehaviour : MonoBehaviour 
{
	void Awake()
	{
		gameObject.renderer.enabled = false;
		if(gameObject.collider != null)
		{
			Destroy(gameObject.collider);
			Destroy(gameObject.renderer);	
		}
	
	}
	
}
