/*
 * A component whose Start is empty, so attaching it adds no behavior.
 */
using UnityEngine;

public class HudDamage : MonoBehaviour {
	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
}
