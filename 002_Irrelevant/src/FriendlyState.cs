/*
 * Non-alert AI state: each Execute picks a target point once, then idles when there are no
 * waypoints or the AI is set to idle, or else walks the waypoints. As soon as IsThreatened reports
 * a threat it switches to WaypointShootState if waypoint shooting is enabled and waypoints exist,
 * otherwise to ScoutState.
 */
using UnityEngine;

public class FriendlyState : State {

	private State m_newState;
	
	public override void Enter(AIController ac)
	{
		Debug.Log( ac.gameObject.name + " has entered Friendly State");
		if(ac.willWaypointRun)
		{
		 ac.willWaypointRun = false;
		}
	}
	
	public override void Execute(AIController ac)
	{
	
		if(!ac.isTargetAcquired)
			{
				ac.InitializeTargetPoint();
				ac.isTargetAcquired = true;
			} 	
		
		if((ac.waypoints.Count == 0) && (!ac.startIdle))
		{
			ac.startIdle = true;		
		}
		
		if(ac.startIdle || ac.isAlwaysIdle)
		{
			ac.Idle();
		}
		else
		{  	
			ac.WayPointTraverse();
		}
		
		if(ac.IsThreatened())
		{			
			if(ac.willWaypointShoot && (ac.waypoints.Count > 0))
			{
     			m_newState = new WaypointShootState();
				ac.ChangeCurrentState(m_newState);
			}
			else
			{    
				m_newState = new ScoutState();
				ac.ChangeCurrentState(m_newState);
			}
		}
	}
	
	public override void Exit(AIController ac)
	{
		Debug.Log( ac.gameObject.name + " has exited Friendly State");
	}
}
