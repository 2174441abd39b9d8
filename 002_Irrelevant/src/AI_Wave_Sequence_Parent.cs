/*
 * Deactivates its whole hierarchy when a finished wave sends DeactivateSelf upward.
 */
using UnityEngine;

public class AI_Wave_Sequence_Parent : MonoBehaviour {

	void Start () {
		
	}
		
	void Update () {
	
	}
	
	private void DeactivateSelf()
	{
		gameObject.SetActiveRecursively(false);
	}
}
