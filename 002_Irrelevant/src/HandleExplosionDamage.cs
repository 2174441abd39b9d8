/*
 * Gives this object's rigidbody one push from an explosion, then removes this component so later
 * explosions are ignored.
 */
using UnityEngine;

public class HandleExplosionDamage : MonoBehaviour
{
	void Start(){}
	
	void OnExplosionHit( ExplosionDamage explosion )
	{
		rigidbody.AddExplosionForce( explosion.power , explosion.explosionPos , explosion.radius, 8 );
		Destroy( this );
	}
}
