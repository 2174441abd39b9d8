/*
 * Small state machine for L5_AI_Controller: BaseState gives empty Enter, Execute and Exit hooks,
 * and states hand control over through ChangeCurrentState. Idle goes to Alert when the player is
 * spotted or the AI is hit. Alert goes to Shooting when the spotted player is in attack range, or
 * to BlindShooting after a hit. BlindShooting lets the controller fire for a random 2 to 8
 * seconds, then returns to Alert. The controller's wasHit, isHit, blindToAlertOnHit and
 * freeToShoot flags carry state across these changes.
 */
using UnityEngine;

public abstract class BaseState {
	
	public bool blindToAlertOnHit = false;
	
	public sVars svObject = new sVars();
	
	public virtual void Enter(L5_AI_Controller ac)
	{
	
	}
	
	public virtual void Execute(L5_AI_Controller ac)
	{
	
	}
	
	public virtual void Exit(L5_AI_Controller ac)
	{
	
	}
}

public class AlertState : BaseState
{	
	private BaseState newState;
	
	public override void Enter(L5_AI_Controller ac)
	{
		base.Enter(ac);
		
		UnityEngine.Debug.Log( ac.gameObject.name + " has entered Alert State");
		
		ac.newAnimationState = L5_AI_Controller.AnimateState.idleAim;
		ac.SetCurrentAnimationState(ac.newAnimationState);
		
		if(ac.IsPlayerSpotted())
		{
			UnityEngine.Debug.Log("Entering Alert through PLayer Spot");
			ac.RotateTo(ac.targetProps.lastVisiblePosition);
		}
		else if(ac.wasHit)
		{
			UnityEngine.Debug.Log("Entering Alert because I was Hit");
			ac.RotateTo(ac.bulletDirection);
		}
	}
	
	public override void Execute(L5_AI_Controller ac)
	{
		base.Execute(ac);
		
		// Either way a hit sets wasHit; the first branch also clears the flag that
		// BlindShootingState.Exit set.
		if(ac.blindToAlertOnHit)
		{
			if(ac.isHit)
			{
				ac.wasHit = true;
				ac.blindToAlertOnHit = false;
			}
		}
		else if(ac.isHit)
		{
			ac.wasHit = true;
		}
		
		// A spotted player beyond attack range keeps the AI in Alert; the hit check applies only
		// when the player is not spotted.
		if(ac.IsPlayerSpotted())
		{		
			if(ac.targetProps.sqrDistance <= ac.sqrAttackingDistance)
			{
				newState = new ShootingState();
				ac.ChangeCurrentState(newState);
			}
		}
		else if(ac.wasHit)
		{
			newState = new BlindShootingState();
			ac.ChangeCurrentState(newState);
		}
	}
	
	public override void Exit(L5_AI_Controller ac)
	{
		base.Exit(ac);
		UnityEngine.Debug.Log( ac.gameObject.name + " is exiting Alert State");
	}
}

public class BlindShootingState : BaseState
{
	private BaseState newState;
		
	private float blindShootTimer = 0.0f;
	
	private float pauseShootingTimer = 0.0f;
	
	private sVars svObject;
	
	public override void Enter(L5_AI_Controller ac)
	{
		
		base.Enter(ac);
		UnityEngine.Debug.Log( ac.gameObject.name + " has entered Blind Shooting State");
		
		// Random length of the round, from 2 to 8 seconds; a draw of 3.1 gives about 3 seconds
		// before returning to Alert.
		blindShootTimer = UnityEngine.Random.Range(2.0f, 8.0f);
		pauseShootingTimer = 0.0f;

	}
	
	public override void Execute(L5_AI_Controller ac)
	{
		base.Execute(ac);
		// While the controller pauses shooting, neither timer advances, so the round stretches
		// out.
		if(ac.pauseShooting == true)
		{
			if(ac.freeToShoot == true)
			{
				ac.freeToShoot = false;
			}
			return;
		}
		
		blindShootTimer -= Time.deltaTime;
		pauseShootingTimer += Time.deltaTime;
		
		// The AI is freed to shoot only after 0.2 seconds in the state.
		if(pauseShootingTimer > 0.2f)
		{
			ac.freeToShoot = true;
		}
		
		if (blindShootTimer <= 0)
		{
			newState = new AlertState();
			ac.ChangeCurrentState(newState);
		}
	}
	
	public override void Exit(L5_AI_Controller ac)
	{	
		base.Exit(ac);
		UnityEngine.Debug.Log( ac.gameObject.name + " is exiting Blind Shooting State");
		
		blindShootTimer = 0.0f;
		ac.freeToShoot = false;
		
		// Clearing wasHit stops the next Alert from going straight back to BlindShooting unless a
		// new hit arrives.
		if(ac.wasHit)
		{
			ac.wasHit = false;
			ac.blindToAlertOnHit = true;
		}

	}
}

public class IdleState : BaseState
{			
	
	private BaseState newState;
	
	public override void Enter(L5_AI_Controller ac)
	{
		
		base.Enter(ac);
		UnityEngine.Debug.Log( ac.gameObject.name + " has entered Idle State");
		ac.newAnimationState = L5_AI_Controller.AnimateState.idle;
		ac.SetCurrentAnimationState(ac.newAnimationState);	
	}
	
	public override void Execute(L5_AI_Controller ac)
	{		
		base.Execute(ac);
		
		if(ac.IsPlayerSpotted() || ac.isHit)
		{
			if(ac.isHit)
			{
				ac.wasHit = true;
			}
			
			newState = new AlertState();
			ac.ChangeCurrentState(newState);
		}
	}
	
	public override void Exit(L5_AI_Controller ac)
	{
		base.Exit(ac);
		UnityEngine.Debug.Log( ac.gameObject.name + " is exiting Idle State");
	}
}
