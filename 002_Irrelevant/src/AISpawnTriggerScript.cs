using UnityEngine;

public class AISpawnTriggerScript : MonoBehaviour 
{
	/// <summary>
	/// Every object listed here is switched on, children included, when the player enters this
	/// trigger.
	/// </summary>
	public GameObject[] AI_List;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider player)
	{
		// Only a collider tagged Player wakes the enemies; any other body passing through is
		// ignored.
		if(player.gameObject.tag == "Player")
		{
		
			for(int i = 0; i < AI_List.Length; i++)
			{
				GameObject go = AI_List[i];

				go.SetActiveRecursively(true);
			}
		}
	}
}
