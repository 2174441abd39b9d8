/*
 * When a collider tagged car enters this trigger, shows BUSTED and reloads the Driving scene five
 * seconds later. Each entry starts a separate reload coroutine.
 */
using UnityEngine;
using System.Collections;

public class Busted : MonoBehaviour {
	
	public GUIText guiBusted = null;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collisionObj)
	{		
			if(collisionObj.gameObject.tag == "car")
			{
				StartCoroutine("Restart");
				
				
			}
	}
	
	IEnumerator Restart()
	{
		guiBusted.text = "BUSTED";
		yield return new WaitForSeconds (5);
		Application.LoadLevel("Driving");
	}
}
