/*
 * Forwards any collider entering or leaving this trigger volume to the assigned AI car, which then
 * slows to a stop or starts again.
 */
using UnityEngine;

public class CollideTrigger : MonoBehaviour {

    public AI_PlayerScript aiPlayer;

	void OnTriggerEnter (Collider trigger) {				
		aiPlayer.GetTriggerEnters(true);		
	}

	void OnTriggerExit (Collider trigger) {			
		aiPlayer.OnLookAheadTriggerExit();		
	}
}
