/*
 * Holds Inspector-set name strings for a waypoint folder and prefix.
 */
using UnityEngine;

public class AIEnemyWaypointEditor : MonoBehaviour
{
	public string wpFolderName = "Waypoints";
	public string wpPreFix = "Waypoint";
}
