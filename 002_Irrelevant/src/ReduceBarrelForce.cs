/*
 * A trigger zone that sends ReduceForce to whatever enters it, zeroing a barrel's push.
 */
using UnityEngine;

public class ReduceBarrelForce : MonoBehaviour {
	
	void OnTriggerEnter(Collider player){
		player.gameObject.SendMessage("ReduceForce", SendMessageOptions.DontRequireReceiver );
	}
}
