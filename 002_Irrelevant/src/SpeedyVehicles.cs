/*
 * When any collider enters, spawns the prefab at whichever of Target and SpawnPoint is farther
 * from the player and aims its Vehicle at the other. When a collider leaves, the last spawned one
 * is destroyed.
 */
using UnityEngine;

public class SpeedyVehicles : MonoBehaviour
{
	private Transform m_player;
	public GameObject m_Prefab;
	public Transform Target;
	public Transform SpawnPoint;
	private GameObject m_Object;

	void Start()
	{
		m_player = (GameManager.levelManager as GameLevel).playerRef.transform;
	}

	public void OnTriggerEnter(Collider collision)
	{

		float tram1target      = Vector3.Distance(m_player.position, Target.position);
		float tram1spawnpoint  = Vector3.Distance(m_player.position, SpawnPoint.position);
		
		// For example, a player 30 from Target and 80 from SpawnPoint gets a vehicle spawned at
		// SpawnPoint heading to Target; equal distances also spawn at SpawnPoint.
		if(tram1target > tram1spawnpoint)
		{  
			m_Object = (GameObject)Instantiate(m_Prefab, Target.position ,Target.rotation); 
			m_Object.GetComponent<Vehicle>().m_target = SpawnPoint;
		}
		else
		{
			m_Object = (GameObject)Instantiate(m_Prefab, SpawnPoint.position, SpawnPoint.rotation ); 
			m_Object.GetComponent<Vehicle>().m_target = Target;
		}
	}

	public void OnTriggerExit(Collider collision)
	{
		Destroy(m_Object);
	}
}
