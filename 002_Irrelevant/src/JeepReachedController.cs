/*
 * At start, freezes the jeep's rigidbody rotation and makes it kinematic so physics no longer
 * moves it, then deactivates its own object.
 */
using UnityEngine;

public class JeepReachedController : MonoBehaviour {
	
	public GameObject jeep;
	
	// Use this for initialization
	void Start () {
		jeep.rigidbody.freezeRotation = true;
		jeep.rigidbody.isKinematic = true;
		gameObject.SetActiveRecursively(false);		
	}
}
