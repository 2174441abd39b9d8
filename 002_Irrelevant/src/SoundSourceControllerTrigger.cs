/*
 * Activates every non-null entry in objects when a Player-tagged collider enters this trigger and
 * deactivates them when one leaves; with several such colliders, the first exit turns them off.
 */
using UnityEngine;

public class SoundSourceControllerTrigger : MonoBehaviour {
	public GameObject[] objects;
	void OnTriggerEnter (Collider collider) {
		if(collider.gameObject.tag == "Player")
		{
			EnableObjects();
		}
	}
	
	void OnTriggerExit(Collider collider){
		if(collider.gameObject.tag == "Player")
		{
			DisableObjects();
		}
	}
	
	private void EnableObjects() {
	    for(int i = 0; i < objects.Length; i++)
		{
			if(objects[i]!=null)
			objects[i].SetActiveRecursively(true);
		}
	}
	private void DisableObjects() {
	    for(int i = 0; i < objects.Length; i++)
		{
			if(objects[i]!=null)
			objects[i].SetActiveRecursively(false);
		}
	}
}
