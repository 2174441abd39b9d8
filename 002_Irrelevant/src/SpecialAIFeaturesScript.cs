/*
 * While a Player-tagged collider stays in this trigger, sets ac's damageToPlayer to newDamage;
 * nothing here resets it on exit.
 */
using UnityEngine;

public class SpecialAIFeaturesScript : MonoBehaviour {
	
	public AIController ac;
	public int newDamage = 50;
	
	void OnTriggerStay(Collider other){
		if(other.tag == "Player")
		{
			ac.damageToPlayer = newDamage;
		}
	
	}
	
	void FixedUpdate () {
	}
}
