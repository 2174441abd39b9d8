/*
 * Walks a soldier along its waypoints and turns it into a combat soldier at the end of the route.
 * A sighting at the last waypoint hands over to CoverAIState or NormalAIState; after a sighting it
 * keeps walking; reaching the end unseen makes it an always-idle NormalAIState guard.
 */
using UnityEngine;

public class WaypointShootState : State {

	private State m_newState;
	/// <summary>
	/// Set on the first sighting and cleared by Enter; keeps the soldier moving along the route
	/// after it loses sight.
	/// </summary>
	private bool hadSpottedPLayer;

	public WaypointShootState()
	{

	}
	public override void Enter (AIController ac) 
	{
		hadSpottedPLayer = false;
		Debug.Log(ac.gameObject.name + " has entered Waypoint Shoot State");
	}

	public override void Execute (AIController ac) 
	{
		if(!ac.isTargetAcquired)
		{
			ac.InitializeTargetPoint();
			ac.isTargetAcquired = true;
			ac.hasRegisteredTarget = true;
		}
		if(ac.isTargetAcquired)
		{
			if(ac.startIdle)
			{
				ac.Idle();
			}
			else
			{
				ac.WayPointTraverse();
			}

			//activates attack and walking function when it detects player
			if(ac.IsPlayerSpotted())
			{
				ac.startIdle = false;
				hadSpottedPLayer = true;
				if(ac.reachedLastWaypoint)		//changes behaviour when AI reached the last waypoint
				{
					if (ac.canTakeCover)
					{
						m_newState = new CoverAIState();
						ac.ChangeCurrentState(m_newState);
					}
					else
					{
						m_newState = new NormalAIState();
						ac.ChangeCurrentState(m_newState);
					}
				}
				else if(ac.targetProps.sqrDistance <= ac.sqrAttakingDistance)		//attack only happens if it is close to the player
				{
					Attack(ac);
				}
			}
			else if(hadSpottedPLayer && !ac.reachedLastWaypoint)
			{
				ac.WayPointTraverse();
			}
			else if(ac.reachedLastWaypoint)
			{
				// isAlwaysIdle makes NormalAIState hold position and stay alert instead of
				// running.
				ac.isAlwaysIdle = true;
				m_newState = new NormalAIState();
				ac.ChangeCurrentState(m_newState);
			}
		}
	}

	public override void Exit (AIController ac) {		
		Debug.Log(ac.gameObject.name + " has exited Waypoint Shoot State");		//prints to console when AI exits waypointShoot state and enters a new one
	}

	void Attack(AIController ac)
	{
		ac.shootTimer += Time.deltaTime;
		if(ac.shootTimer > 1.5f)
		{
		}
	}
}
