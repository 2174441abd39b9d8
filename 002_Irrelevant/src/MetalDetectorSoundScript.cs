/*
 * Plays this object's audio whenever a Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class MetalDetectorSoundScript : MonoBehaviour {

	void OnTriggerEnter (Collider collider) {
		if (collider.collider.tag == "Player")
		{
			audio.Play();
		}
	}
}
