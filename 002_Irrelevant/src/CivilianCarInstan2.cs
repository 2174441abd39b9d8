/*
 * Maintains a small group of traffic cars under this object and removes those left far behind the
 * player. A car is created only while GetCivilianCarName holds this object's own name and the
 * child rigidbody count is at most the limit. The spawn position and rotation are whatever
 * GetPositionOfCivilain and GetRotationOfCivilain last stored. After any spawn,
 * destroyingCivilianCar checks every child's distance to PlayerCar in the same frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CivilianCarInstan2 : MonoBehaviour {

	public string m_nameOfCivilianCarInstantiate;
	public Rigidbody m_civiliancar = null;
	private Vector3 m_position;
	private Quaternion m_rotation;
	
	private int m_NuberOfChildrens;
	public  int m_fixedNumberOfCivilianCars;
	
	private Rigidbody CivilianCars;
	
	
	public List<float> listOfDistances;
	public Rigidbody[] m_CivilianCarChildren;
	
	
	public GameObject PlayerCar;
	public float m_distancePLayerWaypoint;
	private int m_currentWaypointIndex;
	
	public List<float> m_templistOfDistances;
	private int m_farCarIndex;
	
	public int m_FixedDistForDestroyingCivilianCar;
	// Use this for initialization
	void Start () 
	{
		// These values replace any inspector values: spawning continues while the count is 0 or 1,
		// and the removal range is 250 units.
		m_fixedNumberOfCivilianCars =1;
		listOfDistances = new List<float>();
		m_templistOfDistances  = new List<float>();

		m_FixedDistForDestroyingCivilianCar = 250;
	}
	
	// Update is called once per frame
	void Update () {
		
		m_NuberOfChildrens = gameObject.GetComponentsInChildren<Rigidbody>().Length;
		
		Debug.Log(("Number Of Childrens under civiliancarinstance2:"+m_NuberOfChildrens));
		
		
		if((gameObject.name == m_nameOfCivilianCarInstantiate)&&(m_NuberOfChildrens <= m_fixedNumberOfCivilianCars))
		{
			
			// Cars stack 15 units apart along world z. With no children, the first car sits
			// exactly at m_position.
			Vector3 newPosition = new Vector3(m_position.x,m_position.y,m_position.z+ m_NuberOfChildrens*15);
			CivilianCars = Instantiate(m_civiliancar,newPosition,m_rotation) as Rigidbody;
			CivilianCars.transform.parent = gameObject.transform;	
			// The initial velocity is 5 units per second in the direction the new car faces.
			CivilianCars.velocity = CivilianCars.transform.TransformDirection(Vector3.forward * 5f);
			Debug.Log(m_nameOfCivilianCarInstantiate);
		}
		
		destroyingCivilianCar();
		
	}
	
	
	void destroyingCivilianCar()
	{
			// The child array and the distance lists are filled in the same order, so an index in
			// one refers to the same car in the other.
			m_CivilianCarChildren = gameObject.GetComponentsInChildren<Rigidbody>();
		
			foreach( Rigidbody m_civilianCarChild in m_CivilianCarChildren)
			{
					float m_RelativeDist = Vector3.Distance(PlayerCar.transform.position, m_civilianCarChild.position);
					listOfDistances.Add(m_RelativeDist);
					m_templistOfDistances.Add(m_RelativeDist);
			}
		
		
			for(int i =0 ;i<= m_templistOfDistances.Count-1;i++)
			{
					if(m_templistOfDistances[i] >= m_FixedDistForDestroyingCivilianCar)
					{
							// Finds the child index by searching for the first equal value in
							// listOfDistances.
							m_farCarIndex = listOfDistances.IndexOf(m_templistOfDistances[i]);
							Destroy(m_CivilianCarChildren[m_farCarIndex].gameObject);
					}
		
			}
			// Emptying the lists keeps indexes aligned with the child array, which is rebuilt next
			// frame.
			listOfDistances.Clear();
			m_templistOfDistances.Clear();
	}
	
	
	/// <summary>
	/// Spawning begins only once this value equals gameObject.name.
	/// </summary>
	void GetCivilianCarName( string m_name )
	{
		m_nameOfCivilianCarInstantiate= m_name;
	}
	
	void GetPositionOfCivilain( Vector3 _position)
	{
		m_position = _position;
	}
	
	void GetRotationOfCivilain( Quaternion _rotation)
	{
		m_rotation = _rotation;
	}
	
	/// <summary>
	/// Index, under the WaypointLoop, of the waypoint the next car is placed at.
	/// </summary>
	void GetCurrentWaypoint( int _index)
	{
		m_currentWaypointIndex = _index;
	}
	
	
	
	
}
