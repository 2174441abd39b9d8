using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Grenade projectile: on its first collision it detaches and shows its explosion, plays a sound,
/// sends OnExplosionHit to every collider within radius, then removes itself 0.2 s later.
/// </summary>
public class CollisionEffects : MonoBehaviour
{
    public GameObject particleSystem;
    public GameObject body;

    private Component emitter;
    private bool hasExploded = false;

    public GameObject explosion;
    public AudioClip m_explosionSound;

    public float radius = 10.0f;
    public float minPower = 100.0f;
    public float maxPower = 200.0f;
    public float damage = 200.0f;

    void Awake()
    {
        /*
         * Do not let the game fly away on poor old nades, which are useless out of the level boundaries, so our job here
         * is to quickly destroy them asap to make room for other new grenades to be used
         */
        Destroy(this.gameObject, 2.0f);
        explosion.SetActiveRecursively(false);
    }

    void Start()
    {
        explosion.SetActiveRecursively(false);
    }

    /*
     * Once a nade hits a collider, it releases its explosion
     */
    void OnCollisionEnter(Collision collisionInfo)
    {
        if (hasExploded)
            return;
        hasExploded = true;

        ExplosionDamage();
        // The flag above keeps a second contact within the 0.2 s delay from sending the
        // damage again.
        StartCoroutine(End());
    }

    IEnumerator End()
    {
        // Zeroing velocity keeps the grenade from sliding away from the blast point during the
        // delay.
        gameObject.rigidbody.velocity = Vector3.zero;
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
    }

    void ExplosionDamage()
    {
        // Unparenting lets the explosion object outlive the grenade when it is destroyed 0.2 s
        // later.
        explosion.transform.parent = null;
        explosion.SetActiveRecursively(true);
        PlayExplosionSound();
        Collider[] colliders = Physics.OverlapSphere(transform.position, radius);
        // One info object is built per blast, so every collider hit gets the same random power
        // between minPower and maxPower.
        var ExplosionInfo = new ExplosionDamage(damage, gameObject, transform.position, Random.Range(minPower, maxPower), radius, true);
        foreach (Collider hit in colliders)
        {
            // A collider may belong to any object; DontRequireReceiver skips objects without an
            // OnExplosionHit handler instead of logging an error.
            hit.gameObject.SendMessage("OnExplosionHit", ExplosionInfo, SendMessageOptions.DontRequireReceiver);
        }
    }

    void PlayExplosionSound()
    {
        HypeSoundManager.PlayAndDestroy(m_explosionSound, transform, SoundType.SFX, false);
    }
}
