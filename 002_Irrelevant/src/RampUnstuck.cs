using UnityEngine;
using System.Collections;

/// <summary>
/// A body that stays in this trigger for waitTime seconds, 4 by default, is moved to
/// respawnPosition.
/// </summary>
public class RampUnstuck : MonoBehaviour {
	
	public Transform respawnPosition;
	
	public float waitTime = 4f;
	
	void OnTriggerEnter(Collider a_collider)
	{
		Debug.Log("on trigger enter");
		// The coroutine is started by name, so that StopCoroutine by name can cancel it.
		StartCoroutine("respawnCar", a_collider);
	}
	
	void OnTriggerExit(Collider a_collider)
	{
		Debug.Log("on trigger exit");
		// This stops every pending respawnCar on this component, including ones started for other
		// colliders.
		StopCoroutine("respawnCar");
		
	}
	
	IEnumerator respawnCar(Collider a_collider)
	{
		yield return new WaitForSeconds(waitTime);
		
		if(a_collider.attachedRigidbody != null)
		{
		Transform playerTran = a_collider.attachedRigidbody.gameObject.transform;
		playerTran.position = respawnPosition.position;
		// This sets localRotation from a world rotation. The two match only when the car has no
		// parent.
		playerTran.localRotation = respawnPosition.rotation;
		}
	}
}
