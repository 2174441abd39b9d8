/*
 * Replaces this object with the broken-tower prefab at towerOffset on the first explosion hit. It
 * pushes rigidbodies in the blast radius, then destroys itself.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TowerExplosion : MonoBehaviour
{
	private bool explosionApplied = false;
	
	// the tower that falls apart
	public GameObject explodingTower;
	public Transform towerOffset;
	
	void OnExplosionHit( ExplosionDamage explosion )
	{
		Debug.Log( "Tower Explosion" );
		if ( explosionApplied )
		{
			return;
		}
		
		Instantiate( explodingTower , towerOffset.position , towerOffset.rotation );
		
		// push away the pieces
		Collider[] colliders = Physics.OverlapSphere( explosion.explosionPos , explosion.radius );
		// This sphere test has no layer mask, so it checks colliders on every layer.
		foreach ( Collider hitCollider in colliders )
		{
			if ( hitCollider.rigidbody )
			{
				hitCollider.rigidbody.AddExplosionForce( explosion.power , explosion.explosionPos , explosion.radius );
			}
		}
		
		// The flag guards against a second hit in the same frame, before Destroy takes effect.
		explosionApplied = true;
		Destroy( gameObject );
	}
}
