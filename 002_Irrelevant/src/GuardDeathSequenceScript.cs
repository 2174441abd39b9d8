/*
 * Plays its audio and puts its rigidbody to sleep at start, then waits for the animation to stop.
 * When it stops, it spawns spawnRagdoll at its own position and rotation, copies its transforms
 * recursively onto the ragdoll, and destroys itself.
 */
using UnityEngine;

public class GuardDeathSequenceScript : MonoBehaviour {
	
	public GameObject spawnRagdoll = null;
	
	// Use this for initialization
	void Start () {
		
		audio.Play();
		
		rigidbody.Sleep();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!animation.isPlaying)
	 	{
	 		if(spawnRagdoll!=null)
	 		{
		 		GameObject ragdoll = (GameObject) Instantiate(spawnRagdoll, 
	                                                              transform.position, 
	                                                              transform.rotation);
	        	TELSALIA.AnimUtilities.CopyTransformsRecurse(transform, 
	                                               ragdoll.transform,
	                                               Vector3.zero);
	 		}
	 		
		 	// The object is destroyed whether or not a ragdoll is set, so this branch runs only
		 	// once.
		 	Destroy(gameObject);
	 	}
	}
}
