/*
 * Keeps the aRpg object hidden from Start until anything enters this trigger. It then shows aRpg,
 * shows its target and copies this trigger's rotation onto the target.
 */
using UnityEngine;

public class DetroyingCopCar : MonoBehaviour {
	
	public AutoRPG aRpg;
	
	void Start () {
		aRpg.gameObject.SetActiveRecursively(false);
	}
	
	void OnTriggerEnter(Collider collision)
	{
		aRpg.gameObject.SetActiveRecursively(true);
		aRpg.m_target.gameObject.active = true;
		aRpg.m_target.transform.rotation = transform.rotation;
	}
}
