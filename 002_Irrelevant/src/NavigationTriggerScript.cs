using UnityEngine;

public class NavigationTriggerScript : MonoBehaviour {
	
	public GameObject m_collider;
	public bool deactivateSelfOnTrigger = false;
	
	public GameObject[] objectToEnable;//trigger for end cave walk
	public GameObject[] objectToDisable;//trigger for end cave walk
	
	public float speed = 0.1f;
	
	private int mIndex;
	
	// Use this for initialization
	void Start () 
	{
		mIndex = 0;
	}
	
	void OnTriggerEnter(Collider player)
	{
		Debug.Log ("On trigger enter" + player.gameObject + "\n" + m_collider);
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
		// Null entries are skipped so the disable and deactivate steps still run.
		for(var idx=0;idx<objectToEnable.Length;idx++)
		{
			GameObject obj = objectToEnable[idx];
			Debug.Log("onbjects enabled" + objectToEnable[idx]);
			if(obj != null)
				obj.SetActiveRecursively(true);
		}
	}
	
	//function to disable a set of gameobjects
	private void DisableObjects()
	{
		for(var idx=0;idx<objectToDisable.Length;idx++)
		{
			if(objectToDisable[idx] != null)
			{
				GameObject obj = objectToDisable[idx];
				Debug.Log("onbjects disabled" + objectToDisable[idx]);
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
			// Switching the object off ends the trigger for good; the component is removed as
			// well.
			gameObject.SetActiveRecursively(false);
			Destroy(this);
		}
	}
	
	
	void Update () 
	{
		
	}
}
