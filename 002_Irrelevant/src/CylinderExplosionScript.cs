/*
 * Explosive cylinder that blows up once, when hit by a bullet, caught in another explosion or when
 * simulateExplosion is ticked. Only the bullet and simulate paths send OnExplosionHit to every
 * collider in the radius, its own included. Every path shows the effect, spawns a random damaged
 * cylinder and destroys the object, but only a bullet hit plays the sound.
 */
using UnityEngine;

public class CylinderExplosionScript : MonoBehaviour
{
	public bool isActive = true; 
	public float radius = 10.0f;
	public float minPower = 100.0f;
	public float maxPower = 200.0f;
	public float damage = 200f;
	
	public GameObject explosion;
	public GameObject[] damagedCylinder;
	public AudioClip m_explosionSound;
	
	public bool simulateExplosion = false;
	
	// Use this for initialization
	void Awake () 
	{		
		if(explosion)
			explosion.SetActiveRecursively(false);
	}
	
	void OnBulletHit(BulletDamage bullet)
	{
		if(!isActive) return;
			
		// Cleared before ExplosionDamage so the OnExplosionHit this object sends to its own
		// collider returns at the guard instead of triggering twice.
		isActive = false;
		ExplosionDamage();	
		ExecuteTrigger();
		PlayExplosionSound();
	}
	
	void OnExplosionHit(ExplosionDamage explosion)
	{
		if(!isActive) return;

		ExecuteTrigger();			
	}
	
	void ExecuteTrigger()
	{
		isActive = false;
		explosion.transform.parent = null;
		explosion.SetActiveRecursively(true);
		
		if(damagedCylinder.Length > 0)
		{
			Instantiate(damagedCylinder[Random.Range(0, damagedCylinder.Length)], transform.position, transform.rotation);
		}

		Destroy(this.gameObject);
	}
	
	void ExplosionDamage()
	{
	    Collider[] hitIntoObjects = Physics.OverlapSphere (transform.position, radius);
	    
       	ExplosionDamage red = new ExplosionDamage(damage, gameObject, transform.position,Random.Range(minPower, maxPower), radius, true);
		// apply damage if explosion is touching these objects
		for (int i = 0; i < hitIntoObjects.Length; i++)
			hitIntoObjects[i].collider.gameObject.SendMessage ("OnExplosionHit",red,SendMessageOptions.DontRequireReceiver);
	}
	
	void PlayExplosionSound()
	{
		HypeSoundManager.PlayAndDestroy(m_explosionSound, transform, SoundType.SFX, false);
	}
	
	void Update()
	{				
		if(simulateExplosion)
		{
			if(!isActive) return;
				isActive = false;
				ExplosionDamage();	
				ExecuteTrigger();
		}
	}	
}
