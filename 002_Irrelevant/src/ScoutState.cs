/*
 * Watches for the player before combat and hands the soldier to its combat state on the first
 * sighting. Each frame it patrols waypoints or idles until IsPlayerSpotted succeeds; guards then
 * switch to GuardState, others to ChaseState, CoverAIState or NormalAIState in that order of
 * preference, and isFirstTransition is cleared so this happens only once.
 */
using UnityEngine;

public class ScoutState : State {
	private State m_newState;

	public ScoutState()
	{

	}

	public override void Enter (AIController ac) 
	{
	}

	public override void Execute (AIController ac) 
	{
		if(!ac.isTargetAcquired)
		{
			ac.InitializeTargetPoint();
			ac.isTargetAcquired = true;						
		}
		if(ac.isFirstTransition)
		{
			if(ac.isGuard)
			{
				// An empty waypoint list makes the soldier idle instead of patrolling.
				if(ac.waypoints.Count == 0 && !ac.startIdle)
				{
					ac.startIdle = true;	
				}

				if(ac.IsPlayerSpotted())
				{
					ac.isFirstTransition = false;
					ac.hasRegisteredTarget = true;
					m_newState = new GuardState();
					ac.ChangeCurrentState(m_newState);
				}
				else
				{
					if(!ac.startIdle)
					{
						ac.WayPointTraverse();
					}		
					else if(ac.startIdle)
					{
						ac.Idle();
					}		
				}
			}
			else 
			{
				if(ac.waypoints.Count == 0 && !ac.startIdle)
				{
					ac.startIdle = true;	
				}

				if(ac.IsPlayerSpotted())
				{
					ac.startIdle = false;
					// Publishes the sighting in static fields of AIController shared by every
					// soldier.
					AIController.gPlayerLastPosition = ac.targetProps.lastVisiblePosition;
					AIController.sentPlayerPos = true;

					if(ac.willChasePlayer)
					{
						m_newState = new ChaseState();
						ac.ChangeCurrentState(m_newState);
					}

					else if (ac.canTakeCover)
					{
						m_newState = new CoverAIState();
						ac.ChangeCurrentState(m_newState);
					}
					else
					{
						m_newState = new NormalAIState();
						ac.ChangeCurrentState(m_newState);
					}

					ac.isFirstTransition = false;
					ac.hasRegisteredTarget = true;
				}
				else
				{ 					
					if(ac.startIdle || ac.willChasePlayer)
					{
						ac.Idle();				
					}
					else
					{
						ac.WayPointTraverse();		//makes the AI walk around the map
					}		
				}		
			}
		}
	}

	public override void Exit (AIController ac) 
	{      
	}
}
