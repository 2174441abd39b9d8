/*
 * Turns the soldier toward the target's last seen position and fires in timed bursts by raising
 * the controller's freeToShoot flag. After a random wait of 1 to 2.3 s, and while the target stays
 * spotted, it alternates firing for 2 to 4 s with pausing for about 1.45 s. Once the target is not
 * spotted, it hands over to BlindShootingState.
 */
using System;
using UnityEngine;

public class ShootingState : BaseState
{
	private BaseState newState;
	private float canStartShootingTimer;
	private float rotationUpdateTimer;
	private float randomIndex;
	private float randomShootTimer;
	bool willShoot;
	bool isExternalInterrupt;
	float randomShootWaitTime;
	
	sVars svObject;
	
	public ShootingState ()
	{
		
	}
	
	public override void Enter (L5_AI_Controller ac)
	{
		base.Enter (ac);
		
		Debug.Log(ac.name + " has entered Shooting State");
		
		canStartShootingTimer = 0;
		rotationUpdateTimer = 0;
		randomIndex = UnityEngine.Random.Range (2f, 4f);
		randomShootTimer = randomIndex;
		willShoot = true;
		isExternalInterrupt = false;
		randomShootWaitTime = UnityEngine.Random.Range (1, 2.3f);
	}
	
	public override void Execute (L5_AI_Controller ac)
	{
		base.Execute (ac);
		// The interrupt flag lets PauseShooting resume firing as soon as the controller clears
		// pauseShooting, without waiting out the random pause.
		if (ac.pauseShooting) {
			willShoot = false;
			isExternalInterrupt = true;
		}

		canStartShootingTimer += Time.deltaTime;
		rotationUpdateTimer += Time.deltaTime;
		
		// rotationUpdateTimer is never reset, so after the first 0.4 s the soldier turns every
		// step.
		if (rotationUpdateTimer > 0.4f) {
			ac.RotateTo (ac.targetProps.lastVisiblePosition);
		}
		
		if (canStartShootingTimer > randomShootWaitTime) {
			if (ac.IsPlayerSpotted ()) {
				if (willShoot) {
					StartShooting (ac);
				} else {
					PauseShooting (ac);
				}
	
				if (randomShootTimer <= 0) {
					willShoot = false;
				}
				ac.hadAttacked = true;
			} else {
				newState = new BlindShootingState ();
			
				ac.ChangeCurrentState (newState);
			}
		}
	}
	
	void PauseShooting (L5_AI_Controller ac)
	{
		if (ac.freeToShoot) {
			ac.freeToShoot = false;
		}
		
		if (isExternalInterrupt) {
			if (!ac.pauseShooting) {
				willShoot = true;
			}
			isExternalInterrupt = false;
		} else {
			randomShootTimer += Time.deltaTime;
			
			// randomShootTimer counts down while firing and back up while paused. Starting at 3,
			// it fires for 3 s, then pauses until the timer passes 1.45 before drawing a new
			// burst.
			if (randomShootTimer > 1.45f){
				randomIndex = UnityEngine.Random.Range (2f, 4f);
				randomShootTimer = randomIndex;
				willShoot = true;
			}
		}
	}
	
	void StartShooting (L5_AI_Controller ac)
	{
		randomShootTimer -= Time.deltaTime;
		
		if (!ac.freeToShoot) {
			ac.freeToShoot = true;
		}
	}
	
	public override void Exit (L5_AI_Controller ac)
	{
		base.Exit (ac);
		
		Debug.Log(ac.name + " is exiting Shooting State");
		
		//Stop Shooting
		ac.freeToShoot = false;
		canStartShootingTimer = 0;
	}
}

public class sVars
{
	public bool idleToBlind;
	public bool wasHit;
}
