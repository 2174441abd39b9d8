/*
 * Sets up a tower to collapse. Awake gives each direct child a Rigidbody. Start then kills the
 * listed AI at once, waits three seconds and destroys the whole tower.
 */
using UnityEngine;
using System.Collections;

public class ExplosionForce : MonoBehaviour 
{
	
	// Physical calculation of Explosion of Tower 
	
	public 	float radius 	= 50.0f;
	public 	float power 	= 10.0f;
	public 	Transform 		tower;
	public 	GameObject[] 	deactivateOnExplosion;
	public 	GameObject[] 	killOnExplosion;

	void Awake()
	{
		if(tower != null)
		{
			foreach (Transform trans in tower)
			{
				// Only direct children of tower get a Rigidbody; deeper descendants are left
				// unchanged.
				trans.gameObject.AddComponent<Rigidbody>();
			}
		}
	}
	
    /// <summary>
    /// Runs as a coroutine, so the tower is destroyed three seconds after this component starts.
    /// </summary>
    IEnumerator Start () 
    {
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere (explosionPos, radius);
        foreach (Collider hit in colliders)
        {
         	if (!hit)
            	continue;
        }
        
        // kills gameObjects with AI attached.
        KillAttachedAI();
           
        yield return new WaitForSeconds (3);
        
        if (tower != null)
        	Destroy(tower.gameObject);
    }
    
    void DeactivateObjects()
    {
    	
    	for(int i = 0; i < deactivateOnExplosion.Length; i++)
    	{
	    	GameObject go = deactivateOnExplosion[i];
	    	go.SetActiveRecursively(false);
    	}
    	
    	
    	
    }

	void KillAttachedAI()
    {
	    for(int i = 0; i < killOnExplosion.Length; i++)
	    {
	    	Debug.Log("Kill AI");
	    	// Null entries are skipped. Each remaining entry takes a blast of 500 damage from here.
	    	if (killOnExplosion[i] != null)
	    		killOnExplosion[i].gameObject.SendMessage("OnExplosionHit", new ExplosionDamage(500, gameObject, transform.position, power, radius), SendMessageOptions.DontRequireReceiver);
    	}
    }
}
