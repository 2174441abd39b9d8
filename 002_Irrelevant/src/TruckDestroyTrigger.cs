/*
 * Destroys this trigger's parent object when a car-tagged collider leaves; the trigger must have a
 * parent.
 */
using UnityEngine;

public class TruckDestroyTrigger : MonoBehaviour 
{
	void OnTriggerExit(Collider other) 
	{
		if (other.gameObject.tag == "car")
		{
			Destroy(this.gameObject.transform.parent.gameObject);
		}
	}

}
