/*
 * Rotating alarm light. RaiseAlarm latches isAlarmRaised when the player is within
 * responceDistance. From then on, Update shows the spotlight and spins this object. Whenever the
 * siren is not playing, Update notifies the level manager and restarts the siren.
 */
using UnityEngine;

public class AlarmLightScript : MonoBehaviour {
	public GameObject spotLight;
	public bool isAlarmRaised;
	public float responceDistance = 60.0f;
	public float rotateSpeed = 10.0f;
	
	void Awake()
	{
		spotLight.SetActiveRecursively(false);
	}
	
	void Start () 
	{
		spotLight.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isAlarmRaised)
		{
			if(!spotLight.active)
			{
				spotLight.SetActiveRecursively (true);
			}
			
			// Not scaled by Time.deltaTime, so rotateSpeed is degrees per frame.
			transform.Rotate(Vector3.up * rotateSpeed);
			
		    if (!audio.isPlaying)
			{
				Debug.Log("Siren is On");
				(GameManager.levelManager as LevelManager_6_3).HandleOnIsCaught();
				audio.Play();
			}
		}
	}
	
	public void RaiseAlarm(Vector3 playerPosition)
	{
		if(isAlarmRaised)
		{
			return;
		}
		
		float distance = Vector3.Distance(gameObject.transform.position, playerPosition);
		
		if (distance < responceDistance)
		{
			isAlarmRaised = true;
			spotLight.SetActiveRecursively(true);
		}
	}
}
