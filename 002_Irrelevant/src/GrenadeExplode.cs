/*
 * Once lifeTime seconds have passed, spawns explosionPrefab at this position and schedules this
 * object's removal two seconds later.
 */
using UnityEngine;

public class GrenadeExplode : MonoBehaviour 
{
	// Script that invokes the Explosion
	
	public Transform	explosionPrefab;
	public int 			lifeTime = 3;
	
	private float 		creationTime;

	void Start()
	{
		creationTime = Time.time;
	}
	
	void Update()
	{
		if (Time.time > creationTime + lifeTime)
		{
			Destroy(gameObject, 2f);
			Instantiate(explosionPrefab, transform.position, Quaternion.identity);
			enabled = false;
		}
	}
}
