/*
 * Picks a waypoint among this object's child transforms at which to place a civilian car near the
 * player. CarActivate(true) sets a flag, and the next Update runs one selection and then clears
 * the flag. The selection measures the distance from PlayerCar to every child and takes the
 * nearest one that is more than 90 and at most 150 units away. It records that waypoint's angle to
 * the car's forward direction and sends the waypoint's position, rotation and index to
 * InstantiateCivilian by message.
 */
using UnityEngine;
using System.Collections;

public class WaypointLoop : MonoBehaviour
{
	public Transform[] m_waypointLoopChildren;
	ArrayList m_waypoints;
	public Vector3[] m_WaypointPosition;
	public GameObject PlayerCar;
	
	public float m_distancePLayerWaypoint = 0;
	public System.Collections.Generic.List<float> listOfDistances;
	public System.Collections.Generic.List<float> m_templistOfDistances;
	public int m_testValue;
	public float m_anglePlayerWaypoint = 0;
	public Vector3 m_anglecrossPlayerWaypoint;
	public float m_angledotPlayerWaypoint;
	public bool m_isActive;
	public string m_nameCollider;
	public GameObject InstantiateCivilian;
	
	int m_InstantiatingCivilainCar;
	public int m_startInstantiateRange;
	public int m_endInstantiateRange;
	public int i;
	// Use this for initialization
	void Start ()
	{
		listOfDistances = new System.Collections.Generic.List<float>();
		m_templistOfDistances = new System.Collections.Generic.List<float>();
		m_startInstantiateRange = 90;
		m_endInstantiateRange = 150;
	}

	// Update is called once per frame
	void Update()
	{
		Debug.Log(m_isActive);
		if(m_isActive == true)
		{
			getDistance();
			m_isActive = false;
		}
	}
	
	void getDistance()
	{	//get the child node Transform of particular child node
		// GetComponentsInChildren also returns this object's own Transform at index 0, so the
		// indices used below count the loop root too.
		m_waypointLoopChildren = gameObject.GetComponentsInChildren<Transform>();
		
		//get the distance of the player car to waypoints of the child node
		foreach(Transform trans in m_waypointLoopChildren)
		{

			float distance = Vector3.Distance(PlayerCar.transform.position, trans.position);
			// listOfDistances keeps child order so that a sorted distance can be mapped back to
			// its child; only the temp copy is sorted.
			listOfDistances.Add(distance);
			m_templistOfDistances.Add(distance);
			
		}
		//sort the distance list
		m_templistOfDistances.Sort();
		
		//goes through the sorted distance list and get the particular waypoint that lies between the set range
		for(int i = 0; i < m_templistOfDistances.Count; i++)
		{
			// The list is in ascending order, so the first match is the nearest in range. For
			// example, 40, 120, 95 sort to 40, 95, 120, and 95 is picked.
			if(m_templistOfDistances[i]>m_startInstantiateRange&& m_templistOfDistances[i]<=m_endInstantiateRange)
			{
				// IndexOf returns the first equal distance, so two children at the same distance
				// map to the earlier one. If nothing is in range, m_testValue keeps its previous
				// value, which is 0 (the root) at first.
				m_testValue = listOfDistances.IndexOf(m_templistOfDistances[i]);
				break;
			}
		}
		AngleCalculate(PlayerCar.transform.position, m_waypointLoopChildren[m_testValue].transform.position, PlayerCar.gameObject.transform.forward);
		InstantiateCivilian.SendMessage("GetPositionOfCivilain", m_waypointLoopChildren[m_testValue].position, SendMessageOptions.RequireReceiver);
		InstantiateCivilian.SendMessage("GetRotationOfCivilain", m_waypointLoopChildren[m_testValue].rotation, SendMessageOptions.RequireReceiver);
		InstantiateCivilian.SendMessage("GetCurrentWaypoint", m_testValue, SendMessageOptions.RequireReceiver);
 
		// Both lists are emptied so that the next activation's indices line up with the children
		// again.
		listOfDistances.Clear();
		m_templistOfDistances.Clear();

	}
	
	void Calculate(Vector3 source, Vector3 destination)
	{
		
		m_distancePLayerWaypoint = Vector3.Distance(destination, source);
	
	}
	
	void AngleCalculate(Vector3 source, Vector3 destination, Vector3 forwardVec)
	{
		
		Vector3 VectorPlayerToWaypoint = destination - source;
		Vector3 PlayerVelocity = forwardVec;
		m_anglePlayerWaypoint = Vector3.Angle(VectorPlayerToWaypoint, PlayerVelocity); //angle between the player position and waypoint
		// The cross product dotted with up gives a signed value for which side of the car the
		// waypoint is on; the angle alone runs 0 to 180 and has no side.
		m_anglecrossPlayerWaypoint = Vector3.Cross(VectorPlayerToWaypoint, PlayerVelocity);
		m_angledotPlayerWaypoint = Vector3.Dot(m_anglecrossPlayerWaypoint, Vector3.up );
	}
	
	public void CarActivate(bool Active)
	{
		m_isActive = Active;
		
	}

	public void Carnameofcollider(string name)
	{
		m_nameCollider = name;
	}
}
