/*
 * Guard AI state that chases a visible target into attack range, aims, and after two waits fires,
 * raises alarms and pans the camera. Between Enter and Exit it listens for MayAlertAI; the handler
 * only records the position, and the next Execute widens the field of view if that position is
 * within 20 units. guardIsAlert clears itself after 10 seconds. Timers are per-instance fields
 * that add up across frames.
 */
using UnityEngine;

public class GuardState : State {

	/// <summary>
	/// Time spent aiming; once past guardWaitTimer, Shoot runs every frame.
	/// </summary>
	private float willShootTimer = 0.0f;
	/// <summary>
	/// Counts only while Shoot runs, so a shot needs about two guardWaitTimer periods: with 1
	/// second, about 1 s aiming then 1 s more; both reset when the shot fires.
	/// </summary>
	private float isShootingTimer = 0.0f;
	
	//experiment 
	private bool alertPending = false;
	private bool guardDidSeeTarget = true;
	private bool guardIsAlert = false;
	private Vector3 playerPos;
	private float localTimer = 0.0f;
	private float initFullView = 0.0f;
	private float initHalfView = 0.0f;
	
	private bool camSpanOnCaught = false;
	
	private CamMoveOnCaughtbyGuardScript camComponent;
	
	private AI_Target_Swap_Controller TSC;
	
	public override void Enter(AIController ac)
	{
		Debug.Log("Entering Guard State");
		// Listener is added on every Enter and removed again in Exit.
		Messenger<Vector3>.AddListener("MayAlertAI", MayAlertAI);
		TSC = ac.GetComponent<AI_Target_Swap_Controller>();
		camComponent = ac.GetComponent<CamMoveOnCaughtbyGuardScript>();
	}

	public override void Execute(AIController ac)
	{
		if(ac.hasRegisteredTarget == true && ac.targetProps.freeSight == true)
		{
			ac.targetLastPosition = ac.targetProps.lastVisiblePosition;
	
			if(ac.targetProps.sqrDistance < ac.sqrAttakingDistance)
			{
				Attack(ac);
			}
			else
			{
				// Out of attack range the guard runs toward the target with runSpeed fixed at 4.
				ac.runSpeed = 4.0f;
				ac.RunToTarget();
			}		
		}
		
		if(alertPending == true)
		{
			alertPending = false;
			AIalertTest(ac);	
		}
		
		if(guardIsAlert == true)
		{
		    localTimer += Time.deltaTime;
			if(localTimer > 10.0f)
			{
				localTimer = 0.0f;
				guardIsAlert = false;
			}
		}
	}

	public override void Exit(AIController ac)
	{
		Debug.Log("Exiting Guard State");
		Messenger<Vector3>.RemoveListener("MayAlertAI", MayAlertAI);
	}

	void Attack(AIController ac)
	{
		Vector3 initRange = ac.targetProps.lastVisiblePosition - ac.myTargetPoint.position;
	 	ac.RotateTo(ac.targetProps.lastVisiblePosition);
		// The field of view is widened to all round while attacking.
		ac.fieldOfView = 360.0f;
		ac.halfFieldOfView = 180.0f;
		
		if(initRange.sqrMagnitude >= ac.sqrMinimalDistance)
		{    
			ac.SetVelocityZero();
			ac.SetRigidbodyVeclocity(ac.velocity);
			ac.newAnimationState = AIController.AnimateState.idleAim;
			ac.SetCurrentAnimationState(ac.newAnimationState);
			willShootTimer += Time.deltaTime;  
			if(willShootTimer > ac.guardWaitTimer)
			{
			    Shoot(ac);
			}
		}
		else
		{
			ac.SetVelocityZero();
			ac.SetRigidbodyVeclocity(ac.velocity);
			ac.newAnimationState = AIController.AnimateState.idleAim;
			ac.SetCurrentAnimationState(ac.newAnimationState);
			willShootTimer += Time.deltaTime;  
			if(willShootTimer > ac.guardWaitTimer)
			{
			    Shoot(ac);
			}
		}
	}
		
		void Shoot(AIController ac)
		{
			isShootingTimer += Time.deltaTime;
			// PlayCaught is sent on every frame Shoot runs, not only on the frame the shot fires.
			GameManager.levelManager.SendMessage("PlayCaught", SendMessageOptions.DontRequireReceiver);
			if(isShootingTimer > ac.guardWaitTimer)
			{
				ac.RotateTo(ac.targetProps.lastVisiblePosition);
				ac.PlayAnimationTemp(ac.fightAnimation);
				ac.showFlash();
				ac.m_weaponAudioSource.Play();
				willShootTimer = 0.0f;	
				isShootingTimer = 0.0f;
				
							
				GameObject[] Alarm;
				
				Alarm = GameObject.FindGameObjectsWithTag("AlarmSystem");
			    if(Alarm.Length > 0)
				{
					for(int i = 0 ; i < Alarm.Length; i ++)
					{
						if(Alarm[i] != null)
						{
							Debug.Log("AI Call For Siren");
							Alarm[i].SendMessage("RaiseAlarm", ac.targetProps.lastVisiblePosition, SendMessageOptions.DontRequireReceiver);
						}
					}
				}	
				// The camera pan happens only on the first shot this state instance fires.
				if(camSpanOnCaught == false)
				{
					camSpanOnCaught = true;
					// p is a separate transform placed 2 units in front of the guard's
					// target point.
					Transform p = new GameObject("GuardCameraPoint").transform;
					p.position = ac.myTargetPoint.position + (ac.myTargetPoint.forward * 2);
					p.forward = ac.target.forward;
					camComponent.SpanCameraToGuard(p, ac.myTargetPoint);
				}				
			}
		}
		
	void ChangeFOV(AIController ac)
	{
		initFullView = ac.fieldOfView;
		initHalfView = ac.halfFieldOfView;
		ac.FullFOV();
	}
	
	void ReSetFOV(AIController ac)
	{
	
	}
	
	public void MayAlertAI(Vector3 position)
	{	
		// Work is deferred to Execute because the handler has no AIController to act on.
		alertPending = true;
		playerPos = position;
	}
	
	void AIalertTest(AIController ac)
	{
		// Only guards within 20 units of the reported position become alert.
		if(Vector3.Distance(playerPos, ac.transform.position) < 20.0f)
		{
				ChangeFOV(ac);
				guardIsAlert = true;		
		}
	}
}
