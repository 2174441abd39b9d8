/*
 * Drives the truck once to m_target. Each frame it turns part of the way toward the target and
 * moves forward on its local z axis. Within 2 units it swaps the engine audio for the idle clip
 * and clears start, which also stops the wheel spinners.
 */
using UnityEngine;

public class Vehicle : MonoBehaviour 
{
	
	// This Script gives a Cutscene with Truck Motion Effect
	
	public AudioSource				m_TruckAudio;
	public AudioClip				m_truckIdle;
	[HideInInspector]
	public Transform 				m_target;
	private Transform				player;
    public bool 					start = false;
    public float 					speed = 15.0f;
    public float 					rotationSpeed = 2.0f;
   
	void Start()
	{
		player = (GameManager.levelManager as GameLevel).playerRef.transform;	
		// If m_target is null here, Start leaves start false and the truck stays put.
		if(m_target != null)
		{
			GameManager.levelManager.soundManager.AddControlledSFXSource(m_TruckAudio);
			start = true;
		}
	}
	
    void Update ()
    {
	    if(start)
	    {
        var targetRotation = Quaternion.LookRotation(m_target.position-transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
        transform.Translate(0, 0, Time.deltaTime * speed);
      
        float dist  = Vector3.Distance(transform.position, m_target.position);
       
        	if(dist < 2)
        	{
        		Debug.Log("TruckStops");
        		m_TruckAudio.Stop();	
        		m_TruckAudio.clip = m_truckIdle;
	    		m_TruckAudio.Play();
        		start = false;
        	}	
	   }
    }
}
