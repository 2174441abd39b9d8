/*
 * On start, makes each listed barrel a live physics object with Barrel_Script attached, then
 * deactivates this object and its children.
 */
using UnityEngine;

public class MakeBarrelsCollidibleScript : MonoBehaviour {

	public GameObject[] barrels;
	
	// Use this for initialization
	void Start () {
		
		for(int i = 0; i < barrels.Length; i++){
			barrels[i].gameObject.collider.enabled=true;
			barrels[i].gameObject.rigidbody.isKinematic=false;
			
			barrels[i].AddComponent ("Barrel_Script");
		}
		gameObject.SetActiveRecursively(false);
	}
}
