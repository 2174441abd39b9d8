using UnityEngine;

public class JeepSceneTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter( Collider player)
	{
		// The tag check keeps enemies or props from loading the jeep scene.
		if( player.gameObject.tag == "Player" )
		{
			Debug.Log("Trigger!");
			
			Application.LoadLevel("Level1_Jeep");
		}
	}
}
