/*
 * Routes hits on a boss collider to its BossAIController. A nearby explosion opens the
 * vulnerability window. Only while the boss is vulnerable do bullets cut its health, spawn hit
 * particles and record the killing hit.
 */
using UnityEngine;

public class ColliderEffects : MonoBehaviour {
	public BossAIController BossController;

    void OnExplosionHit(ExplosionDamage eDamage)
    {
    	if(BossController.canBeVulnerable)
        {
        	BossController.isVulnerable = true;	
        }
        
    }
    
    void OnBulletHit(BulletDamage bullet)
    {	
    	if(!BossController.isVulnerable)
          return;
        
        BossController.isHit = true;
        
        BossController.currentHealth -= bullet.damage;
        // ApplyDamage receives the health left after the subtraction, not the bullet's damage.
        BossController.ApplyDamage(BossController.currentHealth);
 
	    if(BossController.hitParticles)
	    { 
	    	GameObject particles = Instantiate(BossController.hitParticles, bullet.hit.point, Quaternion.LookRotation( -bullet.ray.direction)) as GameObject;
	      	particles.transform.parent = BossController.transform;
	    }
      	
      	
      	if(BossController.currentHealth <= 0)
      	{
    		BossController.killingHit = bullet;
      	}       
    }
}
