/*
 * Keeps one AI alive at a time. After a random 0 to 2 second delay it spawns a random prefab at a
 * random spawn point and aims its AIController at the shared target and player. It then copies one
 * randomly chosen waypoint path into that controller. FixedUpdate watches the controller and
 * spawns a replacement whenever GetIsDead reports death, so spawning repeats for as long as this
 * component runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One selectable patrol path; CreateAI copies its transforms, in order, into the spawned
/// controller's waypoint list.
/// </summary>
[System.Serializable]
public class WayPointCollection {
	public List<Transform> wayPoitns;
}

public class AI_ChainManager_Script : MonoBehaviour {
	
	public GameObject[] AiReffList;
	public Transform targetPoint;
	public GameObject player;
	
	public GameObject[] spawnPointList;
	
	public WayPointCollection[] WPsetup;
	private GameObject selectedAI;
	
	public Transform aiHolder;
	
	GameObject newAI;
	AIController ac;
	int totalPathSize;
	
	private bool procedureStarted;
	
	// Use this for initialization
	void Start () {
		totalPathSize = WPsetup.Length;
	
		StartCoroutine(Delaylaunch(Random.Range(0.0f, 2.0f)));
	}
	
	IEnumerator Delaylaunch(float delay){
        yield return new WaitForSeconds(delay);
		// Set before CreateAI runs, and FixedUpdate reads ac only after this flag is true.
		procedureStarted = true;
		CreateAI();
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if(!procedureStarted)
		{
			return;
		}
		

		if (ac.GetIsDead()) 
		{
			CreateAI();
		}
	}
	
	private void CreateAI()
	{
		if (ac != null) 
		{
			// Only the previous AI's controller component is removed here; its GameObject stays in
			// the scene.
			Destroy(ac);
		}
		// Selecting the Prefab//
		int prefabSize = AiReffList.Length;
		// Integer Random.Range excludes the upper bound, so with 3 prefabs this yields 0, 1 or 2.
		int prefabRange = Random.Range(0,prefabSize);
		
		// Selecting the Spawn Point
		int spawnPointSize = spawnPointList.Length;
		int spawnPointRange = Random.Range(0,spawnPointSize);
		
		// Instantiate
		newAI = (GameObject)Instantiate (AiReffList[prefabRange],spawnPointList[spawnPointRange].transform.position,spawnPointList[spawnPointRange].transform.rotation);
		
		ac = newAI.GetComponent<AIController>();
		
		ac.target = targetPoint;
		ac.Player = player;
		
		ac.fieldOfView = 360;
		ac.maxAttackingDistance = 20;
		ac.maxViewDistance = 20;
		
		
		newAI.transform.parent = aiHolder;
		
		int range = Random.Range(0,totalPathSize);
		for (int i=0; i < WPsetup[range].wayPoitns.Count ; i++) 
		{
			ac.waypoints.Insert(i,WPsetup[range].wayPoitns[i]);
		}
		
		ac.willWaypointRun=true;
	}
	
	private bool GetCurrentAIStatus()
	{
		return false;
	}
	
}
