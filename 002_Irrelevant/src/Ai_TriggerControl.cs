/*
 * Starts a scripted run-off when the player enters this trigger or, if selfDestructTime is
 * positive, after that many seconds. TriggerHit swaps each configured character for its dummy at
 * the same position and rotation, and sends the dummy's Ai_RunControl to its end point. It then
 * toggles the listed objects and may disable itself. Each swap is skipped when any of its three
 * references is null.
 */
using UnityEngine;
using System.Collections;

public class Ai_TriggerControl : MonoBehaviour {
	public GameObject dummyVardhan;
	public GameObject dummyJabbar;
	
	public Transform vardhanEndPoint;
	public Transform jabbarEndPoint;
	
	public GameObject vardhan;
	public GameObject jabbar;
	
	public bool deactivateSelfOnTrigger;
	
	public GameObject[] objectToEnable;
	public GameObject[] objectToDisable;
	
	public float vardanDelay;
	
	/// <summary>
	/// The default -1 means no timer; any value above 0 fires TriggerHit after that delay even if
	/// the player never arrives.
	/// </summary>
	public float selfDestructTime = -1;
	
	void Start () {
		if(selfDestructTime > 0)
		{
			StartCoroutine(DestructSelf());
		}
	}
	
	IEnumerator DestructSelf()
	{
		yield return new WaitForSeconds(selfDestructTime);
		TriggerHit();
	}
	
	void OnTriggerEnter(Collider player)
	{
		if (player.gameObject.tag == "Player") 
		{
			TriggerHit();
		}
	}
	
	void TriggerHit()
	{
		ActivateVardhan();
		ActivateJabbar();
		EnableObjects();
		DisableObjects();

		// Runs last so the swaps and toggles finish before this object may be deactivated and the
		// component destroyed.
		DeactivateSelf();
	}
	
	void EnableObjects() {
	    for(int i = 0; i < objectToEnable.Length; i++)
		{
			if(objectToEnable[i]!=null)
			{
				GameObject go = objectToEnable[i];
				go.SetActiveRecursively(true);
			}
				
		}
	}
	void DisableObjects() {
	    for(int i = 0; i < objectToDisable.Length; i++)
		{
			if(objectToDisable[i]!=null)
			{
				GameObject go = objectToDisable[i];
				go.SetActiveRecursively(false);
			}
		}
	}
	
	void DeactivateSelf(){
		if(deactivateSelfOnTrigger)
		{
			gameObject.SetActiveRecursively (false);
			Destroy(this);
		}
	}
	
	void ActivateJabbar()
	{
		if(dummyJabbar == null || jabbarEndPoint == null || jabbar == null)
		{
			return;
		}
		
		// set position
		
		dummyJabbar.transform.position 	= jabbar.transform.position;
		dummyJabbar.transform.rotation 	= jabbar.transform.rotation;
		
		Ai_RunControl ai_ctrl = dummyJabbar.GetComponent<Ai_RunControl>();
		
		ai_ctrl.target = jabbarEndPoint;
	     
		// The pose is copied before jabbar is deactivated, so the dummy appears exactly where it
		// stood.
		jabbar.SetActiveRecursively(false);
		dummyJabbar.SetActiveRecursively(true);
	}
	void ActivateVardhan()
	{
		if(dummyVardhan == null || vardhanEndPoint == null || vardhan == null)
		{
			return;
		}
		// set position
		dummyVardhan.transform.position 	= vardhan.transform.position;
		dummyVardhan.transform.rotation 	= vardhan.transform.rotation;
		
		// get component
		Ai_RunControl ai_ctrl = dummyVardhan.GetComponent<Ai_RunControl>();
		
		ai_ctrl.target = vardhanEndPoint;
		// Both idle waits take vardanDelay, so this dummy pauses that long in each idle stage
		// before running; the other dummy keeps its own wait values.
		ai_ctrl.aimIdleWait = vardanDelay;
		ai_ctrl.idleWait = vardanDelay;
		
		vardhan.SetActiveRecursively(false);
		dummyVardhan.SetActiveRecursively(true);
	}
}
