/*
 * Holds pause-menu handler methods for load, option, quit, restart, resume and save. Each one only
 * logs a line or passes a label naming itself to the utility Assert call, and Start makes the same
 * kind of call.
 */
using UnityEngine;

public class PauseMenuHandlers : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
        TELSALIA.Utilities.Assert("Handler Start");
		
			
	}
	
	// Update is called once per frame
	void Update () {

    }	
	
	void OnPauseLoad()
    {
        Debug.Log(" Press Button");
    }
	
	void OnPauseOption()
    {
        TELSALIA.Utilities.Assert("OnPauseOption");
    }
	
	void OnPauseQuit()
    {
        TELSALIA.Utilities.Assert("OnPauseQuit");
    }
	
	void OnPauseRestartCheckpoint()
    {
        TELSALIA.Utilities.Assert("OnPauseRestartCheckpoint");
    }
	
	void OnPauseRestartLevel()
    {
        TELSALIA.Utilities.Assert("OnPauseRestartLevel");
    }
	
	void OnPauseResume()
    {
        TELSALIA.Utilities.Assert("OnPauseResume");
    }
	
	void OnPauseSave()
    {
        TELSALIA.Utilities.Assert("OnPauseSave");
    }
}
