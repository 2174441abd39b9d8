using UnityEngine;

/// <summary>
/// The component has no behaviour; Start and Update are empty.
/// </summary>
public class InputSwitcher : MonoBehaviour 
{
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
