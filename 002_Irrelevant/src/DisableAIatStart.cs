/*
 * In Awake, deactivates its whole hierarchy when disableSelfFor3GS is set and the screen is under
 * 600 pixels wide.
 */
using UnityEngine;

public class DisableAIatStart : MonoBehaviour {
	
	public bool disableSelfFor3GS = false;
	// Use this for initialization
	void Awake () {
		if(Screen.width < 600 && disableSelfFor3GS) 
		{
			gameObject.SetActiveRecursively(false);	 	
		}
		
	}
}
