/*
 * Makes a barrel explode once, when it is shot or caught in another blast. A bullet hit damages
 * everything in radius, plays the sound and runs the trigger. A blast hit only runs the visual
 * trigger, so a chained barrel adds no damage of its own. isActive is the one-shot guard.
 */
using UnityEngine;

public class BarrelExplosion_Trigger : MonoBehaviour 
{
	// Explosion after Collider triggerEnter
	
    public	GameObject explosion;
    public	float radius     = 10;
    public float minPower   = 100;
    public  float maxPower  = 200;
    public float damage 	= 200;
    public bool		isActive = true;
    public GameObject[] damagedBarrel;
    public AudioClip m_explosionSound;
	
    void OnBulletHit(BulletDamage bullet)
 	{
 		if (!isActive)
 			return;
        
        isActive = false;
        ExplosionDamage();
		ExecuteTrigger();
		PlayExplosionSound();
    }

	void OnExplosionHit(ExplosionDamage explosion)
	{
		if (!isActive)
 			return;
		ExecuteTrigger();
	}
	
	
	void ExecuteTrigger()
	{
		// Cleared first so that any later hit on this barrel returns early.
		isActive = false;
        Transform centrePoint = CameraController.gameCamera.transform;
        centrePoint.SendMessage("StartShake", Vector3.Distance(centrePoint.position, transform.position), SendMessageOptions.DontRequireReceiver);

        // The effect is unparented so it survives the Destroy of this barrel.
        explosion.transform.parent = null;
        explosion.SetActiveRecursively(true);

        // Swaps in a random damaged-barrel prefab, but only when any are listed.
        if (damagedBarrel.Length > 0)
            Instantiate(damagedBarrel[Random.Range(0, damagedBarrel.Length)], transform.position, transform.rotation);

        Destroy(gameObject);
	}
	
	/// <summary>
    /// Explosion Damge
    /// </summary>
    private void ExplosionDamage()
    {
	    Collider[] hits 			= Physics.OverlapSphere(transform.position, radius);

		// One ExplosionDamage, with a single random power, is shared by every collider hit.
		ExplosionDamage espl 		= new ExplosionDamage(damage, gameObject, transform.position, Random.Range(minPower, maxPower), radius, true);
		
       	foreach (Collider C in hits)
	       	C.collider.gameObject.SendMessage("OnExplosionHit", espl, SendMessageOptions.DontRequireReceiver);
    }
   
   /// <summary>
   /// Playing Explosion Sound
   /// </summary>
   private void PlayExplosionSound()
   {
		HypeSoundManager.PlayAndDestroy(m_explosionSound, transform, SoundType.SFX, false);

   }    
}
