/*
 * When an object tagged car enters, activates the assigned car with all its children and destroys
 * this trigger, so it acts only once.
 */
using UnityEngine;

public class ThugCarSpawnTrigger : MonoBehaviour
{
	public GameObject m_spawnCar;

	void OnTriggerEnter(Collider a_collider)
	{
		if (a_collider.gameObject.tag == "car" && m_spawnCar != null)
		{
			m_spawnCar.active = true;
			m_spawnCar.SetActiveRecursively(true);
			Destroy(gameObject);
		}
	}
}
