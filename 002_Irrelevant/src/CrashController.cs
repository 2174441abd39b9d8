/*
 * Works out a crash loudness from relative speed and impact angle.
 */
using UnityEngine;


public class CrashController : MonoBehaviour

{
	public SoundManager sound;
	
	private CarControl car;

	void Start()
	{
		sound = transform.root.GetComponent<SoundManager>();
		
	    car = transform.GetComponent<CarControl>();
	}
	
	
	void OnCollisionEnter (Collision collInfo)
	{
		
		if(enabled && collInfo.contacts.Length > 0)
		{
			 // Reaches full loudness from speed 12.5 up; speed 10 gives 0.8.
			 float volumeCrash = Mathf.Clamp01(collInfo.relativeVelocity.magnitude * 0.08f);
			 // A head-on hit keeps everything, a glancing one keeps 0.3.
			 volumeCrash *= Mathf.Clamp01(0.3f + Mathf.Abs(Vector3.Dot(collInfo.relativeVelocity.normalized, collInfo.contacts[0].normal)));
			 // Maps into 0.5 to 1: 0.8 head-on gives 0.9.
			 volumeCrash = volumeCrash * 0.5f + 0.5f;
		}
		
	}

    void Update()
    {
		
    }
}
