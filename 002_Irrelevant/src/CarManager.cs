using UnityEngine;

/// <summary>
/// Sits on the scene object named "CarManager" and holds the traffic route (a Loops object) that
/// AI cars take when they wake.
/// </summary>
public class CarManager : MonoBehaviour
{
	public GameObject m_currentWaypoint;
}
