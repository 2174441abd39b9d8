/*
 * Holds inspector names for a waypoint folder and a waypoint prefix.
 */
using UnityEngine;

public class L5_AI_WaypointEditor : MonoBehaviour
{
	
	public string wpFolderName = "Waypoints";
	public string wpPreFix = "Waypoint";

}
