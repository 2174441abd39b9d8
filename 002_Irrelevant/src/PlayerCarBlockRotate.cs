using UnityEngine;

/// <summary>
/// When the Fire1 button is pressed, this pushes the car away from anything within 3 units in front
/// or behind. It also locks rotation while the car touches a thug car.
/// </summary>
public class PlayerCarBlockRotate : MonoBehaviour {
	
	Vector3 toOther;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown("Fire1"))
		{
			Vector3 fwd = transform.TransformDirection (Vector3.forward);
        	 // The ray is 3 units long, measured from the car's pivot.
        	 if (Physics.Raycast (transform.position, fwd, 3)) {
             print ("There is something in front of the object!");
             // The push is given in local space, so it always points along the car's own axis.
             rigidbody.AddRelativeForce(Vector3.forward * -500000);
			 }
			
			 Vector3 back = transform.TransformDirection (Vector3.back);
        	 if (Physics.Raycast (transform.position, back, 3)) {
             print ("There is something in the back!");
			 rigidbody.AddRelativeForce(Vector3.forward * 500000);
			 }
        }
		
	
		
	}
	
	void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag == "ThugCar")
		{
			// Rotation is locked only while touching an object tagged ThugCar. Leaving any one of
			// them unlocks it.
			gameObject.rigidbody.freezeRotation = true;
			Debug.Log("Enter Player-thug collision");
		}
		
    }
	void OnCollisionExit(Collision collision) {
        if(collision.gameObject.tag == "ThugCar")
		{
			gameObject.rigidbody.freezeRotation = false;
			Debug.Log("Enter Player-thug collision");
		}
		
    }
}
