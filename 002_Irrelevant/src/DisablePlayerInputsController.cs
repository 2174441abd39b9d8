using UnityEngine;

/// <summary>
/// Disables player input when this object starts.
/// </summary>
public class DisablePlayerInputsController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GameManager.inputManager.Enabled = false;
	}
}
