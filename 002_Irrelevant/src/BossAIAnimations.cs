/*
 * Copies the names of the clips set in the Inspector into the matching string fields of the
 * BossAIController found on this object or its children. This happens in Awake, so the names are
 * in place before any Start runs. A clip left unset leaves the controller's existing name
 * untouched.
 */
using UnityEngine;

public class BossAIAnimations : MonoBehaviour {
	public AnimationClip attack;
    public AnimationClip idle;
    public AnimationClip specialIdle;
    public AnimationClip pickup;
    public AnimationClip Throw;
    public AnimationClip vulnerable;
    public AnimationClip threaten;
    public AnimationClip death;
    public AnimationClip backToTurret;
    
    private BossAIController bAIController;
	 
	// Use this for initialization
	void Awake () {
		// GetComponentInChildren also searches this GameObject itself, and every assignment below
		// depends on the controller being found.
		bAIController = gameObject.GetComponentInChildren<BossAIController>();
	    if (attack != null)
	    {
	    	bAIController.attackAnimation = attack.name;
	    }
	    if (idle != null)
	    {
	    	bAIController.idleAnimation = idle.name;
	    }
	    if (specialIdle != null)
	    {
	    	bAIController.specialIdleAnimation = specialIdle.name;
	    }
	    if (pickup != null)
	    {
	    	bAIController.pickupAnimation = pickup.name;
	    }
	    if (Throw != null)
	    {
	    	bAIController.throwAnimation = Throw.name;
	    }
	    if (vulnerable != null)
	    {
	    	bAIController.vulnerableAnimation = vulnerable.name;
	    }
	    if (threaten != null)
	    {
	    	bAIController.threatenAnimation = threaten.name;
	    }
	    if (death != null)
	    {
	    	bAIController.deathAnimation = death.name;
	    }
	    if (backToTurret != null)
	    {
	    	bAIController.backToTurretAnimation = backToTurret.name;
	    }
	}
}
