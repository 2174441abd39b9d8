using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks the object it sits on.
/// </summary>
public class AlarmControllerScript : MonoBehaviour {

    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
