/*
 * Removes this component, not its GameObject, ten seconds after Start runs.
 */
using UnityEngine;

public class AI_Ragdoll_Controller : MonoBehaviour {
	
	void Start ()
	{Destroy(this,10f);}
	void Update ()
	{
	
	}
	
}
