/*
 * At start, if sylvester is assigned, activates it and moves it to sylvesterSpawn.
 */
using UnityEngine;

public class FollowIntoHutAndKillController : MonoBehaviour {
	
	public GameSequence currentSequence = null;
	public bool endSequence = false;
	public GameObject sylvester;
	
	public Transform sylvesterSpawn;

	
	// Use this for initialization
	void Start () {
		if(sylvester != null){
			sylvester.SetActiveRecursively(true);
			sylvester.transform.position = sylvesterSpawn.position;
		}
			
	}
	
	/// <summary>
	/// Ends currentSequence only when endSequence is set and a sequence is assigned.
	/// </summary>
	private void EndSequence()
	{
		if (endSequence && currentSequence != null)
		{
			currentSequence.TriggerSequenceEnd(true);
		}
	}
}
