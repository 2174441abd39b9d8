/*
 * When any collider enters this trigger, spawns the CopShoot prefab at whichever of two spawn
 * points is farther from the player, as a sibling of this object. When a collider leaves, the last
 * spawned object is destroyed.
 */
using UnityEngine;

public class RocketShoot : MonoBehaviour
{
    public GameObject CopShoot;
    public Transform SpawnPoint1;
	public Transform SpawnPoint2;
	private GameObject m_Object;
	private Transform m_player;
	
	void Start()
	{
		m_player = (GameManager.levelManager as GameLevel).playerRef.transform;
	}

	public void OnTriggerEnter(Collider collision)
	{

		float distance1 = Vector3.Distance(m_player.position, SpawnPoint2.position);
		float distance2 = Vector3.Distance(m_player.position, SpawnPoint1.position);
		
		// Equal distances spawn at SpawnPoint1.
		if(distance1 > distance2)
		{
			m_Object = (GameObject)Instantiate(CopShoot, SpawnPoint2.position, SpawnPoint2.rotation );	
		}
		else
		{
		   m_Object = (GameObject)Instantiate(CopShoot, SpawnPoint1.position, SpawnPoint1.rotation );
		}
	   m_Object.transform.parent = this.gameObject.transform.parent;
	}

	public void OnTriggerExit(Collider collision)
	{
		Destroy(m_Object);
	}
} 
