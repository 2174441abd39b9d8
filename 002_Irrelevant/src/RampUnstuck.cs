using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A body that stays in this trigger for waitTime seconds, 4 by default, is moved to
/// respawnPosition.
/// </summary>
public class RampUnstuck : MonoBehaviour {
	
	public Transform respawnPosition;
	
	public float waitTime = 4f;
	
	// When each body inside entered, so that a respawn goes ahead only for a body that has stayed
	// in since its own entry.
	private Dictionary<Collider, float> m_enterTimes = new Dictionary<Collider, float>();
	
	void OnTriggerEnter(Collider a_collider)
	{
		Debug.Log("on trigger enter");
		m_enterTimes[a_collider] = Time.time;
		StartCoroutine(respawnCar(a_collider));
	}
	
	void OnTriggerExit(Collider a_collider)
	{
		Debug.Log("on trigger exit");
		// Only the pending respawn of the body that left is called off.
		m_enterTimes.Remove(a_collider);
		
	}
	
	IEnumerator respawnCar(Collider a_collider)
	{
		float enterTime = Time.time;
		yield return new WaitForSeconds(waitTime);
		float stillInSince;
		if(!m_enterTimes.TryGetValue(a_collider, out stillInSince) || stillInSince != enterTime)
			yield break;
		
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
