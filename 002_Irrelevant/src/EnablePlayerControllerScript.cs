using UnityEngine;

/// <summary>
/// Re-enables player input when this object starts.
/// </summary>
public class EnablePlayerControllerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameManager.inputManager.Enabled = true;
	}
}
