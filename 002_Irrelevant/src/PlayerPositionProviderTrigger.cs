/*
 * Tells each listed AIController where the player stands when an object tagged Player enters this
 * trigger, through ChangeTargetLastVisiblePosition, so they learn the position without seeing the
 * player.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerPositionProviderTrigger : MonoBehaviour {
	public List<AIController> TargetedAI;
	private Vector3 playerCurrentPos;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider c)
	{
		if(c.collider.gameObject.tag == "Player")
		{
			playerCurrentPos = c.collider.gameObject.transform.position;
			if(TargetedAI.Count > 0)
			{
				for(int i = 0; i < TargetedAI.Count; i++)
				{
					//invokes function that changes the targeted AI's targetLastPosition field to where the player is standing currently
					TargetedAI[i].ChangeTargetLastVisiblePosition(playerCurrentPos);
				}
			}
		}
	}
}
