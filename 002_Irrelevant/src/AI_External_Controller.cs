using UnityEngine;

/// <summary>
/// Sets the AI to start idle, then deactivates itself and its children.
/// </summary>
public class AI_External_Controller : MonoBehaviour {
	public GameObject AI;
	// Use this for initialization
	void Start () {
		AI.GetComponent<AIController>().startIdle = true;
		// Deactivated after the flag is set, so the AI keeps the setting.
		gameObject.SetActiveRecursively ( false );
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
