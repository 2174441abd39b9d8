/*
 * Drives a rocket. The explosion child is hidden at start, and every physics step pushes the
 * rocket along its own forward axis. The first collision, or running out of m_timeToLive, triggers
 * ExplosionDamage and destroys the rocket. ExplosionDamage sends OnExplosionHit to each rigidbody
 * behind a collider in radius on m_explosionMask. It then detaches and shows the effect and plays
 * the sound.
 */
using UnityEngine;

public class RPGMotor : MonoBehaviour
{
	public float m_timeToLive = 5.0f;
	public float m_motorForce = 100.0f;
	
	//Explosion parameters
	public float radius = 10f;
	public float minPower = 500f;
	public float maxPower = 600f;
	public float damage = 600f;
	
	// Explosion effect 
	public GameObject explosion;
	
	// explosion sound
	public AudioClip m_explosionSound;
	
	// what things should this affect?
	public LayerMask m_explosionMask;
	
	void Start()
	{
		explosion.SetActiveRecursively( false );
	}
	
	
	void FixedUpdate()
	{
		rigidbody.AddRelativeForce( Vector3.forward * m_motorForce );
	}
	
	void Update()
	{
		m_timeToLive -= Time.deltaTime;
		if ( m_timeToLive <= 0 )
		{
			// Time to kill time.
			ExplosionDamage();
			Destroy( this.gameObject );
		}
	}
	
	void OnCollisionEnter( Collision _collisionr )
	{
		ExplosionDamage();
		Destroy( this.gameObject );
	}
	
	private void ExplosionDamage()
	{
		if ( explosion.gameObject == null )
		{
			return;
		}
		
		Collider[] colliders = Physics.OverlapSphere( transform.position, radius, (int) m_explosionMask);
		
		// One damage object is shared by all receivers, and power is rolled once. With the
		// defaults, every body in range gets the same value between 500 and 600.
		ExplosionDamage explosionDamage = new ExplosionDamage( damage , gameObject , transform.position , Random.Range( minPower , maxPower) , radius , true );
		foreach( Collider c in colliders )
		{
			if ( c.attachedRigidbody != null )
			{
				// The message goes to the rigidbody's object, so a body with several colliders in
				// range receives it once per collider.
				c.attachedRigidbody.gameObject.SendMessage("OnExplosionHit" , explosionDamage , SendMessageOptions.DontRequireReceiver );
			}
		}
		
		// activate the explosion effect guys
		explosion.transform.parent = null;
		// Unparented just before, so destroying the rocket right after this does not take the
		// visible explosion with it.
		explosion.SetActiveRecursively( true );
		
		// play the sound effect
		PlayExplosionSound();
	}
	
	private void PlayExplosionSound()
	{
		
		HypeSoundManager.PlayAndDestroy( m_explosionSound , transform , SoundType.SFX , false);
	}
}
