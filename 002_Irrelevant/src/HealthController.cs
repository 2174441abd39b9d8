using UnityEngine;
using System;

/// <summary>
/// The player's health, 0-100. Receives the hits the enemies send to the player, shows where a
/// bullet came from, and raises OnIsDead once when health reaches 0.
/// </summary>
public class HealthController : MonoBehaviour
{
	public float health = 100.0f;
	public DamagePointerManager m_damagePointers;

	public event EventHandler OnIsDead;

	void OnBulletHit(BulletDamage a_bullet)
	{
		if (m_damagePointers != null)
		{
			m_damagePointers.Show(a_bullet);
		}
		ApplyDamage(a_bullet.damage);
	}

	void OnExplosionHit(ExplosionDamage a_explosion)
	{
		ApplyDamage(a_explosion.damage);
	}

	/// <summary>
	/// Lowers health down to 0; the hit that empties it marks the player dead and raises OnIsDead.
	/// </summary>
	public void ApplyDamage(float a_damage)
	{
		if (TPSController._state.dead)
		{
			return;
		}
		health = Mathf.Max(0, health - a_damage);
		if (health <= 0)
		{
			TPSController._state.dead = true;
			Debug.Log("Player died");
			if (OnIsDead != null)
			{
				OnIsDead(this, EventArgs.Empty);
			}
		}
	}
}
