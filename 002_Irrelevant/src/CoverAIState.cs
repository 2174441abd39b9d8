/*
 * Execute runs this cover behaviour each frame. A visible target in range is attacked, and a
 * visible but distant one sends the AI to an unused cover point within 6 units. Once in cover, the
 * AI pops out, fires a burst and ducks back on timers. Enter resets the timers in sv and the AI's
 * shootTimer and shootCounter, which ChaseState also uses.
 */
using UnityEngine;

public class CoverAIState : State {
	private StateVariables sv = new StateVariables();

	
	public override void Enter(AIController ac)
	{
		Debug.Log(ac.gameObject.name + " has entered Cover State");
		sv.popTimer = 0f;
		ac.shootTimer = 0f;
		// A burst is four shots, and ducking back restores this count.
		ac.shootCounter = 4;
		
		sv.didNotFindCover = false;		
		
		sv.hadAttacked = false;
	}
	
	public override void Execute(AIController ac)
	{

if(ac.hasRegisteredTarget)
{		
       if(ac.targetProps.freeSight)
       {
       		
          if(ac.IsPlayerSpotted())
          {
          		ac.targetLastPosition = ac.targetProps.lastVisiblePosition;
          		
 				if(ac.targetProps.sqrDistance <= ac.sqrAttakingDistance)
          		{
          			Attack(ac);	
          		}
          		else
          		{
          			if(!ac.isInCover)
          			{
						// Cover points are colliders on coverPointLayer within 6 units, and the
						// first one returned is used.
						if(Physics.OverlapSphere(ac.transform.position, 6f, ac.coverPointLayer).Length > 0)
						{
							sv.didNotFindCover = false;
          					sv.col = Physics.OverlapSphere(ac.transform.position, 6f, ac.coverPointLayer);
          					ac.currentCoverPointPosition = sv.col[0].transform.position;
							// A point matching the last chosen one is marked visited, so the AI
							// does not re-enter the same cover.
							if(ac.currentCoverPointPosition == ac.previousCoverPointPosition)
          					{
          						ac.hadVisitedCoverPoint = true;
          					}
          					else
          					{
          						ac.previousCoverPointPosition = ac.currentCoverPointPosition;
          						ac.hadVisitedCoverPoint = false;
          					}
						
							if(!ac.isMovingIntoCover && !ac.hadVisitedCoverPoint)
          					{
								ac.m_coverUser.EnterCoverFromCoverPoint(ac.currentCoverPointPosition);
	
          						// Deactivating the chosen point drops it from later overlap
          						// checks, so no later search picks it again.
          						sv.col[0].gameObject.SetActiveRecursively(false);
          					}
						}
						else
						{
							ac.StayAlert();
						}
          			}
          			
          			else
          			{
          				if(ac.hasPopped)
          				{
          					sv.popTimer += Time.deltaTime;
          					
          					// If the AI is popped out and the target stays visible but beyond
          					// attack range for over 3 seconds, it ducks back.
          					if(sv.popTimer > 3)
          					{
          						Debug.Log("Target not in Attacking Distance.. Popping Back In");
          						PopAIIn(ac);
          						sv.popTimer = 0f;
          					}
          				}
          				
          			}  	
          		}
          	
          }
          
       }
       else if(ac.isInCover)
       {
          if(!ac.hasPopped)
          {
          		sv.popTimer += Time.deltaTime;
          		
          		// With no free sight, a hidden AI waits 2 seconds, then pops up from half cover or
          		// sideways from full cover.
          		if(sv.popTimer > 2)
          		{
          			if(ac.isInHalfCoverMode)
          			{
          			   PopAIUp(ac);	
          			}
          			else
          			{
          				PopAIOut(ac);
          			}
          			
          			
          			sv.popTimer = 0f;
          		}
          }
          
          else if(sv.hadAttacked)
          {
          			
          			// After an attack, the popped-out AI fires until shootCounter reaches 0, then
          			// ducks after 1 second and rearms four shots.
          			if(ac.shootCounter > 0)
          			{
          				ac.shootTimer += Time.deltaTime;
          				
          				
          				if(ac.shootTimer > 1)
          				{
          					ac.Shoot(ac.m_currentWeapon);
          				}
          			}
          			else
          			{
          				sv.popTimer += Time.deltaTime;
          				
          				if(sv.popTimer > 1)
          				{
          					PopAIIn(ac);
          					sv.popTimer = 0f;
          					ac.shootCounter = 4;
          				}
          			}
          }
          else
          {
          		
	          	// If it is popped out, has not attacked and cannot see the target, it ducks back
	          	// after 2 seconds.
	          	sv.popTimer += Time.deltaTime;
	          		
	          		if(sv.popTimer > 2)
	          		{
	          			Debug.Log("Can't See the Player.. Popping Back in");
	          			PopAIIn(ac);
	          			sv.popTimer = 0f;
	          		}
          }
          	
       }
       
       else
       {
       		// Out of cover and without sight, it holds alert unless it has already begun moving
       		// into cover.
       		if(!ac.hasStartedMovingIntoCover)
       		{
          		ac.StayAlert();
       		}
          
       }
}

	}
	
	public override void Exit(AIController ac)
	{
		Debug.Log(ac.gameObject.name + " is exiting Cover State");
	}
	
	private void Attack(AIController ac)
	{
		
		// Marking the attack lets the no-sight branch of Execute keep firing the burst while
		// popped out.
		sv.hadAttacked = true;
		
		// This is a squared check: with sqrMinimalDistance 25, the target must be at least 5 units
		// from myTargetPoint.
		if((ac.targetProps.lastVisiblePosition - ac.myTargetPoint.position).sqrMagnitude >= ac.sqrMinimalDistance)
		{
			if(ac.isInCover)
			{
				
   				if(ac.hasPopped)
   				{
   					if(ac.shootCounter > 0)
          			{
          				ac.shootTimer += Time.deltaTime;
          				
          				if(ac.canShoot && ac.shootTimer > 1)
          				{
          					ac.Shoot(ac.m_currentWeapon);
          				}
          			}
          			else
          			{
          				sv.popTimer += Time.deltaTime;
          				
          				if(sv.popTimer > 1)
          				{
          					PopAIIn(ac);
          					sv.popTimer = 0f;
          					ac.shootCounter = 4;
          				}
          			}    
   				}
				
			}
			
			else
			{	
				if(Physics.OverlapSphere(ac.transform.position, 6f, ac.coverPointLayer).Length > 0)
				{
					sv.didNotFindCover = false;
          			sv.col = Physics.OverlapSphere(ac.transform.position, 6f, ac.coverPointLayer);
          			ac.currentCoverPointPosition = sv.col[0].transform.position;
					
					if(ac.currentCoverPointPosition == ac.previousCoverPointPosition)
          			{
          				ac.hadVisitedCoverPoint = true;
          			}
          			else
          			{
          				ac.previousCoverPointPosition = ac.currentCoverPointPosition;
          				ac.hadVisitedCoverPoint = false;
          			}
						
					if(!ac.isMovingIntoCover && !ac.hadVisitedCoverPoint)
          			{
						Debug.Log("Entering Cover");
						ac.m_coverUser.EnterCoverFromCoverPoint(ac.currentCoverPointPosition);
	
          				sv.col[0].gameObject.SetActiveRecursively(false);
          			}
				}
				
				else
				{
					// With no cover nearby, the AI stands in the open. It reloads while
					// pistolBulletCount is 0, and otherwise fires once shootTimer passes 1.5
					// seconds.
					sv.didNotFindCover = true;
					ac.Stop();
			  		if(ac.pistolBulletCount == 0)
			  		{
			  			ac.pistolReloadTimer += Time.deltaTime;
						ac.ReloadPistol();
			  		}
			  		
			  		else
			  		{
			  			ac.shootTimer += Time.deltaTime;
			  			
			  			if(ac.shootTimer > 1.5f)
			  			{
			  				ac.Shoot(ac.m_currentWeapon);
			  			}
			  		}
				}
  			
			}
		}
		
		else
		{
			// When the target is too close, the AI leaves cover and fires without advancing
			// shootTimer here. It shoots only if another branch already pushed the timer past 1.
			if(ac.isInCover)
					{
			   			ac.m_coverUser.ExitCover();
					   
						
					}
					ac.Stop();
					
						if(ac.shootTimer > 1)
						{
							ac.Shoot(ac.m_currentWeapon);
						}
		}

	}
	
	
	
	private void PopAIOut(AIController ac)
	{
		ac.m_coverUser.PopSideways(1);	
	}
	
	private void PopAIIn(AIController ac)
	{
		ac.m_coverUser.MoveBackBehindCover();	
	}
	
	private void PopAIUp(AIController ac)
	{
		ac.m_coverUser.PopUp();
	}
   
   
}
