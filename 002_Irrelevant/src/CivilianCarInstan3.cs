/*
 * Keeps traffic cars alive near the player under this object. It spawns while the object's name
 * matches the last name from GetCivilianCarName and the child rigidbody count is within
 * m_fixedNumberOfCivilianCars. It destroys any child rigidbody 250 units or more from PlayerCar.
 * Spawn placement depends on GetPositionOfCivilain and GetRotationOfCivilain having been called
 * first; until then the stored position and rotation keep their default values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CivilianCarInstan3 : MonoBehaviour {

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
	public List<float> m_templistOfDistances;
	private int m_currentWaypointIndex;
	private int m_farCarIndex;
	public int m_FixedDistForDestroyingCivilianCar;
	// Use this for initialization
	void Start () 
	{
		// Fixed here regardless of the inspector: up to two children can exist, since spawning
		// still happens when the count equals 1.
		m_fixedNumberOfCivilianCars =1;
		listOfDistances = new List<float>();
		m_templistOfDistances = new List<float>();

		m_FixedDistForDestroyingCivilianCar = 250;
	}
	
	// Update is called once per frame
	void Update () {
		
		m_NuberOfChildrens = gameObject.GetComponentsInChildren<Rigidbody>().Length;
		
		Debug.Log(("Number Of Childrens under civiliancarinstance3:"+m_NuberOfChildrens));
		
		if((gameObject.name ==  m_nameOfCivilianCarInstantiate)&&(m_NuberOfChildrens <= m_fixedNumberOfCivilianCars))
		{
			
			
			// Example: m_position (10, 0, 40) with two children gives (10, 0, 70).
			Vector3 newPosition = new Vector3(m_position.x,m_position.y,m_position.z+ m_NuberOfChildrens*15);

			CivilianCars = Instantiate(m_civiliancar,newPosition,m_rotation) as Rigidbody;
			
			// Logs this spawner's name and world position each time a car is made.
			Debug.Log("name :"+gameObject.name +"  ' "+gameObject.transform.position);
			
			CivilianCars.transform.parent = gameObject.transform;	
			// TransformDirection turns 5 units along local forward into a world-space velocity.
			CivilianCars.velocity = CivilianCars.transform.TransformDirection(Vector3.forward * 5f);
			Debug.Log(m_nameOfCivilianCarInstantiate);
		}
		
		destroyingCivilianCar();
		
	}
	
	
	void destroyingCivilianCar()
	{
			// Reading the children again picks up the car spawned earlier in this frame.
			m_CivilianCarChildren = gameObject.GetComponentsInChildren<Rigidbody>();
		
			foreach( Rigidbody m_civilianCarChild in m_CivilianCarChildren)
			{
					float m_RelativeDist = Vector3.Distance(PlayerCar.transform.position, m_civilianCarChild.position);
					listOfDistances.Add(m_RelativeDist);
					m_templistOfDistances.Add(m_RelativeDist);
			}
		
			for(int i =0 ;i<= m_templistOfDistances.Count-1;i++)
			{
					// Distances exactly equal to 250 count as far enough to destroy.
					if(m_templistOfDistances[i] >= m_FixedDistForDestroyingCivilianCar)
					{
							m_farCarIndex = listOfDistances.IndexOf(m_templistOfDistances[i]);
							Destroy(m_CivilianCarChildren[m_farCarIndex].gameObject);
					}
			
			}
			// Both lists must be empty before the next frame's pass, or the stored indexes would
			// point at the wrong children.
			listOfDistances.Clear();
			m_templistOfDistances.Clear();
	}
	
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
