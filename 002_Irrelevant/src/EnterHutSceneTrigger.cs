using UnityEngine;

public class EnterHutSceneTrigger : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Any collider entering loads the hut scene, since there is no tag check here.
	/// </summary>
	void OnTriggerEnter( Collider player)
	{

		Debug.Log("Trigger!");
		Application.LoadLevel("Level1_EnterHut");

	
	}
}
