using UnityEngine;

public class Don_Balance_Walk_TRIGGER_Script : MonoBehaviour {

	public GameObject m_collider;
	public bool deactivateSelfOnTrigger = false;
	
	public GameObject[] TriggerToEnable;//trigger for end cave walk
	public GameObject[] TriggerToDisable;//trigger for end cave walk
	
	void OnTriggerEnter(Collider player)
	{
		Debug.Log ("On trigger enter" + player.gameObject + "\n" + m_collider);
		// Logs every contact, then acts only for objects with m_collider's tag.
		if(player.gameObject.tag == m_collider.tag)
		{
		Debug.Log("Trigger Activated");
			EnableObjects();
			DisableObjects();
			DeactivateSelf();
		}
	}
	
	//functions to enable a set of gameobjects
	private void EnableObjects()
	{
		// Entries here are not null-checked, unlike in the disable list.
		for(var idx=0;idx<TriggerToEnable.Length;idx++)
		{
			GameObject obj = TriggerToEnable[idx];
			Debug.Log("onbjects enabled" + TriggerToEnable[idx]);
			obj.SetActiveRecursively(true);
		}
	}
	
	//function to disable a set of gameobjects
	private void DisableObjects()
	{
		for(var idx=0;idx<TriggerToDisable.Length;idx++)
		{
			if(TriggerToDisable[idx] != null)
			{
				GameObject obj = TriggerToDisable[idx];
				obj.SetActiveRecursively(false);
			}
		}
	}
	
	//function to deactivate the gamobject to attched this script itself
	private void DeactivateSelf()
	{
		Debug.Log("Disable Self - 1");
		if(deactivateSelfOnTrigger)
		{
			Debug.Log("Disable Self");
			gameObject.SetActiveRecursively(false);
			Destroy(this);
		}
	}
}
