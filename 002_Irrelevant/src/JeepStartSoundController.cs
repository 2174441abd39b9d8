using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks the object it sits on.
/// </summary>
public class JeepStartSoundController : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
