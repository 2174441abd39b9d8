using UnityEngine;

public class SetTimeScaleNormal : MonoBehaviour {

	// Use this for initialization
	void Start () {
		/* sets the time scale to normal after two seconds after the ragdolls have been spawned */
		Invoke("SetTimeScale",2f);
	}
	
	void SetTimeScale()
	{
		// 0.0333333 s gives a physics step of 30 Hz.
		Time.fixedDeltaTime = 0.0333333f;	
		Time.timeScale = 1.0f;
		
	}
}
