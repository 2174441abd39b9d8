/*
 * Plays the truck horn once, the first time a "car"-tagged collider enters, and never again for
 * this instance.
 */
using UnityEngine;

public class HornTrigger : MonoBehaviour {
	
	public AudioClip m_truckHorn;
	public AudioSource m_TruckAudio;
	
	bool once;
	
	void OnTriggerEnter(Collider a_collider) {
		if(a_collider.gameObject.tag == "car" && !once)
		{
			m_TruckAudio.PlayOneShot(m_truckHorn);
			once = true;
		}

	}
}
