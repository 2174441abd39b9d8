/*
 * On start, turns off the listed barrels' colliders and makes their rigidbodies kinematic, so
 * physics leaves them alone.
 */
using UnityEngine;

public class MakeBarrelsNonCollidibleScript : MonoBehaviour {

	public GameObject[] barrels;
	// Use this for initialization
	void Start () {
		
		for(int i = 0; i < barrels.Length; i++){
			barrels[i].gameObject.collider.enabled=false;
			barrels[i].gameObject.rigidbody.isKinematic=true;
		}
	}
}
