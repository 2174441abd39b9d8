using UnityEngine;

/// <summary>
/// One closed traffic route: the waypoints AI cars drive round in order.
/// </summary>
public class Loops : MonoBehaviour
{
	public Transform[] m_waypoints;
}
