/*
 * Sets the shooting script's isInFront while any collider is inside this trigger.
 */
using UnityEngine;

public class RPGBlockTrigger : MonoBehaviour {
	
	public ThugCar_Shooting shooting;
	
	void OnTriggerEnter(Collider collision) {
		
		shooting.isInFront = true;
		
    }
	
	void OnTriggerExit(Collider collision) {
		
		shooting.isInFront = false;
    }
}
