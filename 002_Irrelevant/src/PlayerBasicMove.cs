using UnityEngine;

public class PlayerBasicMove : MonoBehaviour {
	

	public float speed=5.0f;
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// These values are only computed here and never applied to the transform.
		float translation = Input.GetAxis ("Horizontal") * Time.deltaTime * this.speed;
		float straffe = Input.GetAxis ("Vertical") * Time.deltaTime * this.speed;
		
	}
}
