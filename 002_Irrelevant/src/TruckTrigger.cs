/*
 * Tells the assigned truck when a car-tagged collider enters, then deletes this trigger once it
 * leaves.
 */
using UnityEngine;

public class TruckTrigger : MonoBehaviour {

	public QTETruck truck;

	void OnTriggerEnter(Collider collision){
		if (collision.gameObject.tag == "car") {
			truck.OnTruckTrigger(true);
		}
	}

	void OnTriggerExit(Collider collision){
		if (collision.gameObject.tag == "car") {
			Destroy(gameObject);
		}
	}
}
