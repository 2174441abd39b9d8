/*
 * Explodes once when a collider with the same tag as m_collider enters this trigger. It sends
 * OnExplosionHit to everything within radius, plays a positioned blast sound and the bird audio,
 * shakes the camera by distance and releases the explosion effect before destroying itself. Damage
 * and sound run before ExecuteTrigger because that call destroys this object.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour 
{
    public	bool		isActive	= true;
    public	GameObject 	explosion;
    public  GameObject	m_collider;
    public	float 		radius 		= 10;
    public 	float 		minPower 	= 100;
    public  float 		maxPower	= 200;
    public 	float 		damage 		= 200;
	
	public AudioClip 	m_explosionSound;
	public AudioSource  m_BirdsFly;
	
	
	void OnTriggerEnter(Collider c)
    {   
    	Debug.Log("On Trigger Called");
    
        if (c.gameObject.tag == m_collider.tag)
        {
	        ExplosionDamage();
	        PlayExplosionSound();
	        ExecuteTrigger();      
	    }
    }
   
	void ExecuteTrigger()
	{
		Transform centrePoint = CameraController.gameCamera.transform;
		// The distance from camera to blast is passed to StartShake; objects without that receiver
		// ignore it.
		centrePoint.SendMessage("StartShake", Vector3.Distance(centrePoint.position, transform.position), SendMessageOptions.DontRequireReceiver);

        explosion.transform.parent = null;
        explosion.SetActiveRecursively(true);
        Destroy(gameObject);
	}
	
	/// <summary>
    /// Explosion Damge
    /// </summary>
    private void ExplosionDamage()
    {
	    Collider[] hits 			= Physics.OverlapSphere(transform.position, radius);
		ExplosionDamage espl 		= new ExplosionDamage(damage, gameObject, transform.position, Random.Range(minPower, maxPower), radius, true);
       	foreach (Collider C in hits)
	       	C.collider.gameObject.SendMessage("OnExplosionHit", espl, SendMessageOptions.DontRequireReceiver);
    }
    
    /// <summary>
    /// Playing Explosion Sound
    /// </summary>
    private void PlayExplosionSound()
    {
		// The sound lives on its own temporary object so it keeps playing after this one is
		// destroyed. That object is removed after the clip's length.
		GameObject explosionSoundPlayer = new GameObject("ExplosionSound");
        explosionSoundPlayer.transform.position = transform.position;
		AudioSource audioSource = explosionSoundPlayer.AddComponent<AudioSource>();
		audioSource.clip = m_explosionSound;
		audioSource.rolloffMode = AudioRolloffMode.Logarithmic;
		audioSource.minDistance = 30;
		audioSource.maxDistance = 100;
		audioSource.Play();
		m_BirdsFly.Play();
		Destroy(explosionSoundPlayer,m_explosionSound.length);
    }    
    
}
