/*
 * Destroys the linked thug car when any collider leaves this trigger.
 */
using UnityEngine;

public class RangeAndVisionScript : MonoBehaviour {
	
	public Thug_CarControl m_aiThugCar;
	
	void OnTriggerExit(Collider collision) {
		Destroy(m_aiThugCar.gameObject);
	}
}
