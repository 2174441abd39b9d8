/*
 * Compares the candidate transforms in targetList against an AIController's target.
 * ScanLineOfSight collects candidates by linecast, and ScanForDistance stores the nearest
 * candidate in targetPoint. Both methods append to their lists and never clear them, so entries
 * from earlier calls remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI_Target_Swap_Controller : MonoBehaviour {
	
	public List<Transform> targetList;
	public List<Transform> successSightList;
	public List<float> distanceList;
	public Transform targetPoint;


	
	// Use this for initialization
	void Start () {
		
	}
	
	public void ScanLineOfSight(AIController ac){
		for (int i=0; i<targetList.Count; i++){
			Debug.Log("Scanning Line Of Sight");
			if(targetList[i] != null){
				// Physics.Linecast returns true when any collider lies on the segment between the
				// candidate and ac.target, and such candidates are appended.
				bool isSeeTarget = Physics.Linecast(targetList[i].transform.position, ac.target.transform.position);
				if(isSeeTarget){
					successSightList.Add(targetList[i]);
				}
			}
		}

	}
	
	public bool ScanForDistance(AIController ac){
		bool isFindClosestOne = false;
		int closestIndex = -1;
		float closestDistance = float.MaxValue;
		// Find the closest one.
		for (int j=0; j<targetList.Count; j++){
			Debug.Log("Scanning Distance");
			if(targetList[j] != null){
				float distance = Vector3.Distance(targetList[j].transform.position, ac.target.transform.position);
				distanceList.Add(distance);
				// Strict less-than keeps the first of equal distances, e.g. distances 5, 3, 3
				// select index 1.
				if(distance < closestDistance){
					closestDistance = distance;
					closestIndex = j;
				}
			}
		}
		if (distanceList.Count > 0 && closestIndex >= 0) {
			// Sorting reorders only distanceList, while targetPoint comes from closestIndex found
			// before the sort.
			distanceList.Sort();
			targetPoint = targetList[closestIndex];
			isFindClosestOne = true;
		}
		
		return isFindClosestOne;
	}
	

}
