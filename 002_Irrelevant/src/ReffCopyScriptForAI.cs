/*
 * At Start, this points each non-null listed AI controller at the shared player and target. It
 * also sets each listed trigger's collider to the player object.
 */
using UnityEngine;

//class to copy references of AI Scripts
public class ReffCopyScriptForAI : MonoBehaviour {
	public GameObject reffPlayer;
	public GameObject reffTarget;
	
	public AIController[] ReferenceAIlist;
	public Basic_TRIGGER_Script[] ReferenceTriggerList;
	
		
	// Use this for initialization
	void Start () 
	{
		for(var idx=0;idx<ReferenceAIlist.Length;idx++)
		{
			if(ReferenceAIlist[idx] != null)
			{	
				ReferenceAIlist[idx].Player = reffPlayer;
				ReferenceAIlist[idx].target = reffTarget.transform;
			}
		}
		
		for(var idx=0;idx<ReferenceTriggerList.Length;idx++)
		{
			// Basic_TRIGGER_Script compares tags against m_collider, so these triggers then fire
			// on the player's tag.
			ReferenceTriggerList[idx].m_collider = reffPlayer;
		
		}
	}

}
