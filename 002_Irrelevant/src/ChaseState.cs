/*
 * The AI picks a target point once and runs its waypoints. It stops to turn and fire when it sees
 * the player within attack range.
 */
using UnityEngine;

public class ChaseState : State {
  
	public override void Enter(AIController ac)
	{	
		Debug.Log(ac.gameObject.name + " has Entered Chase State");
	}
	
	public override void Execute(AIController ac)
	{
		
		if(!ac.isTargetAcquired)
        {
        	ac.InitializeTargetPoint();
        	ac.isTargetAcquired = true;
        }

		
        if(ac.IsPlayerSpotted())
        {       
        	// Both sides are squared distances, so no square root is needed.
        	if(ac.targetProps.sqrDistance <= ac.sqrAttakingDistance)
        	{
        		Attack(ac);
        	}
        	else
        	{
        		ac.WaypointRun();
        	}
        }
        else
        {	
        	ac.WaypointRun();
        }
	}
	
	public override void Exit(AIController ac)
	{
		Debug.Log(ac.gameObject.name + " is Exiting Chase State");		
	}
	
	private void Attack(AIController ac)
	{
	    ac.shootTimer += Time.deltaTime;
	    
	    ac.RotateTo(ac.targetProps.lastVisiblePosition);
	    ac.Stop();
	    
	    // Nothing here resets shootTimer, so after the first 5 seconds in range Shoot is called
	    // every frame this branch runs.
	    if(ac.shootTimer > 5)
	    {
	    	ac.Shoot(ac.m_currentWeapon);
	    }    
	}
}
