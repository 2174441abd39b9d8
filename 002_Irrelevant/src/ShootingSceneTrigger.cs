using UnityEngine;

public class ShootingSceneTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter( Collider player )
	{
		// Only the Player tag loads the shooting scene; other colliders do nothing.
		if( player.gameObject.tag == "Player" )
			Application.LoadLevel("Shooting");
	}
}
