/*
 * Tags its object on Start. When a collider listed in obs enters or leaves its trigger, sets the
 * SphereCollider radius on that collider's object to 150.
 */
using UnityEngine;

public class CivilianCheck1 : MonoBehaviour {
	
	public Collider[] obs;
	void Start ()
	{
		gameObject.tag = "CivilainCar1";
	}
	
	void Update ()
	{
		
	}
	
	void OnTriggerEnter(Collider collision){
		foreach(Collider col in obs){
			// Matches by GameObject, so any collider on a listed object counts.
			if (collision.gameObject == col.gameObject){
				SphereCollider t = col.gameObject.GetComponent<SphereCollider>();
				t.radius = 150;
			}
		}
		
	}
	
	void OnTriggerExit(Collider collision){
		
		foreach(Collider col in obs){
			if (collision.gameObject == col.gameObject){
				SphereCollider t = col.gameObject.GetComponent<SphereCollider>();
				t.radius = 150;
			}
		}
		
	}
}
