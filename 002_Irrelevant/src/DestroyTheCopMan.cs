/*
 * Destroys the parent object as soon as any collider leaves this trigger, whatever its tag.
 */
using UnityEngine;

public class DestroyTheCopMan : MonoBehaviour {
	
	void OnTriggerExit(Collider a_collider){
		Destroy(transform.parent.gameObject);
	}
}
