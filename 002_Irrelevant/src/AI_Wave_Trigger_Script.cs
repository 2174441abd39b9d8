using UnityEngine;

public class AI_Wave_Trigger_Script : MonoBehaviour {
	public GameObject aiWave;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnTriggerEnter(Collider player)
	{
		// Only an object tagged Player starts the wave, and the trigger then switches itself off,
		// so it fires once.
		if(player.gameObject.tag == "Player")
		{
			aiWave.SetActiveRecursively(true);
			gameObject.SetActiveRecursively(false);
			
		}
	}
}
