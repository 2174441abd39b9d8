/*
 * Spawns traffic cars as children of this object and destroys children that end up far from the
 * player. Each frame, if GetCivilianCarName has supplied a name equal to this object's name, a car
 * is instantiated while the child rigidbody count is at most m_fixedNumberOfCivilianCars. The
 * position and rotation come from GetPositionOfCivilain and GetRotationOfCivilain. The same frame
 * then measures every child rigidbody's distance to PlayerCar and destroys those at or beyond the
 * fixed range.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class CivilianCarInstan1 : MonoBehaviour {

	public String CarName = "CivilainCar1";
	public string m_nameOfCivilianCarInstantiate;
	public Rigidbody m_civiliancar = null;
	private Vector3 m_position;
	private Quaternion m_rotation;
	
	private int m_NuberOfChildrens;
	public  int m_fixedNumberOfCivilianCars;
	
	private Rigidbody CivilianCars;
	public Rigidbody[] m_CivilianCarChildren;
	
	public List<float> listOfDistances;
	public float m_distancePLayerWaypoint;
	
	
	public List<float> m_templistOfDistances;
	private int m_farCarIndex;
	private int m_currentWaypointIndex;
	public GameObject PlayerCar;
	public int m_FixedDistForDestroyingCivilianCar;
	// Use this for initialization
	void Start () 
	{
		// Start overwrites any inspector values. With a limit of 1, a car spawns while the count
		// is 0 or 1, so up to two children can exist.
		m_fixedNumberOfCivilianCars =1;
		listOfDistances = new List<float>();
		m_templistOfDistances = new List<float>();

		// Children at 250 units or more from PlayerCar are destroyed.
		m_FixedDistForDestroyingCivilianCar = 250;
	}
	
	// Update is called once per frame
	void Update () {
		
		m_NuberOfChildrens = gameObject.GetComponentsInChildren<Rigidbody>().Length;
		
		Debug.Log(("Number Of Childrens under civiliancarinstance1:"+m_NuberOfChildrens));
		
		if((gameObject.name == m_nameOfCivilianCarInstantiate)&&(m_NuberOfChildrens <= m_fixedNumberOfCivilianCars))
		{
				
				
			// Each new car is offset 15 units along world z per existing child. With one child,
			// the car is placed at z + 15.
			Vector3 newPosition = new Vector3(m_position.x,m_position.y,m_position.z+ m_NuberOfChildrens*15);

			CivilianCars = Instantiate(m_civiliancar,newPosition,m_rotation) as Rigidbody;
				
			CivilianCars.transform.parent = gameObject.transform;	
			// Launches the car at 5 units per second along its own forward axis.
			CivilianCars.velocity = CivilianCars.transform.TransformDirection(Vector3.forward * 5f);
			Debug.Log(m_nameOfCivilianCarInstantiate);
		}
		
		destroyingCivilianCar();
	
		
	}
	
	
	void destroyingCivilianCar()
	{
			// The array is rebuilt every frame, so its order matches the order in which the
			// distances are added below.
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
							// IndexOf returns the first listOfDistances entry equal to this
							// distance, which maps the distance back to an index in
							// m_CivilianCarChildren.
							m_farCarIndex = listOfDistances.IndexOf(m_templistOfDistances[i]);
							Destroy(m_CivilianCarChildren[m_farCarIndex].gameObject);
					}
			
			}
			// Clearing both lists lets each frame start empty. Without this the lists would grow
			// every frame, and the indexes would stop lining up with the children.
			listOfDistances.Clear();
			m_templistOfDistances.Clear();
	}
	
	
	
	
	/// <summary>
	/// Stores the straight-line distance between the two points in m_distancePLayerWaypoint.
	/// </summary>
	void Calculate(Vector3 source,Vector3 destination)
	{
		m_distancePLayerWaypoint= Vector3.Distance(destination,source);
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
