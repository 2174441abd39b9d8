/*
 * At start, activates every non-null object in gateTriggers; empty slots are skipped.
 */
using UnityEngine;

public class PrisonDoor_Enable_Script : MonoBehaviour {
	public GameObject[] gateTriggers;
	// Use this for initialization
	void Start () {
	    for(int i = 0; i < gateTriggers.Length; i++)
		{
			if(gateTriggers[i]!=null)
			gateTriggers[i].SetActiveRecursively(true);
		}
	}
}
