/*
 * When a Player-tagged object enters, broadcasts RaiseAlarm through Messenger with this position,
 * stops the linked camera's sweep, and points the spotlight's SmoothLookAt at that object.
 */
using UnityEngine;

public class SpotLightcolliderScript : MonoBehaviour {
	
	public CCTVcamScript SystemObject;
	public SmoothLookAt spotLight;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){

			Messenger<Vector3>.Invoke("RaiseAlarm", this.gameObject.transform.position);	

			if(SystemObject!=null)
				SystemObject.camInMotion = false;

			if(spotLight!=null)
				spotLight.target = other.gameObject.transform;
			
		}
	}
}
