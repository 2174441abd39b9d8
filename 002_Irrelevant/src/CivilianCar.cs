/*
 * Relays the most recent waypoint collider name to traffic spawners. The name arrives through
 * colliderInfo, which WaypointCollider sends from its overlap check, and it stays set until
 * another name arrives. Each frame, if the name matches one of three waypoint names, the script
 * activates the matching waypoint object and sends the paired spawner the name of the paired
 * civilian car. Because the field persists, the same messages are sent again every frame.
 */
using UnityEngine;
using System;

public class CivilianCar : MonoBehaviour {

	public GameObject[] m_civilianCar = null;
	public Transform[] m_childcivilianCar = null;
	public string m_nameOfCollider;
	public GameObject[] m_Civilian = null;
	public GameObject[] m_thugwaypoints = null;

	void Start () {
	}
	
	
	void Update () {
		
		// Branch 0 uses index 0 of m_thugwaypoints, m_Civilian and m_civilianCar. Each array needs
		// an entry at every index that a matching name reaches, or indexing throws.
		if(m_nameOfCollider == "ThugWaypoints1")
				{
						m_thugwaypoints [0].SendMessage ("CarActivate", true, SendMessageOptions.DontRequireReceiver);
						m_thugwaypoints [0].SendMessage ("Carnameofcollider", m_nameOfCollider, SendMessageOptions.DontRequireReceiver);
						// A CivilianCarInstan spawner only spawns when this name equals its own
						// object name, so each spawner object's name must match its paired car's
						// name.
						m_Civilian [0].SendMessage ("GetCivilianCarName", m_civilianCar [0].name, SendMessageOptions.DontRequireReceiver);
			
						Debug.Log (m_civilianCar [0].name);
						Debug.Log (m_nameOfCollider);
						Debug.Log ("ThugWaypoints1 is active");
				}
		
				if(m_nameOfCollider == "ThugWaypoints2")
				{
						m_thugwaypoints [1].SendMessage ("CarActivate", true, SendMessageOptions.DontRequireReceiver);
						m_thugwaypoints [1].SendMessage ("Carnameofcollider", m_nameOfCollider, SendMessageOptions.DontRequireReceiver);
						m_Civilian [1].SendMessage ("GetCivilianCarName", m_civilianCar [1].name, SendMessageOptions.DontRequireReceiver);
			
			
						Debug.Log ("ThugWaypoints2 is active");
				}
		
				if (m_nameOfCollider == "ThugWaypoints3") 
				{
			
						m_thugwaypoints [2].SendMessage ("CarActivate", true, SendMessageOptions.DontRequireReceiver);
						m_thugwaypoints [2].SendMessage ("Carnameofcollider", m_nameOfCollider, SendMessageOptions.DontRequireReceiver);
						m_Civilian [2].SendMessage ("GetCivilianCarName", m_civilianCar [2].name, SendMessageOptions.DontRequireReceiver);
			
						Debug.Log (m_civilianCar [2].name);
						Debug.Log (m_nameOfCollider);
			
			
						Debug.Log ("ThugWaypoints3 is active");
				}
	}
	
	
	
	
	/// <summary>
	/// Receives the name sent by WaypointCollider. When several colliders are reported in one
	/// frame, the last one sent is the one kept.
	/// </summary>
	void colliderInfo(string _value)
	{
		m_nameOfCollider = _value;
	}

	
	/// <summary>
	/// Sets every object in m_civilianCar active and does nothing when the array is null.
	/// </summary>
	void check(String  m_name,int i )
	{
		if(m_civilianCar != null)
		{
			foreach(GameObject civilian in m_civilianCar)
			{
				civilian.active=true;
			}
		}
	}
}
