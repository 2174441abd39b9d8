using UnityEngine;

public class CameraBlastAutoDestruct : MonoBehaviour {

	public float timeToLive = 2.0f;
	
	// Use this for initialization
	void Start () {
		// The whole object is destroyed timeToLive seconds after it appears.
		Destroy(this.gameObject , timeToLive);
	}
}
