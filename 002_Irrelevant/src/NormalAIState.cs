/*
 * Runs a soldier's combat once the player has been registered: each frame Execute checks sight and
 * distance and picks between attacking, throwing a grenade, running at the player, staying alert,
 * blind firing at the last known position or running there. Attack turns the soldier at intervals,
 * moves or halts it, and fires when the controller's shootTimer passes the weapon's threshold.
 * Enter must run first, as it seeds the controller's shoot and grenade timers and the rotation
 * timer. sv.hadAttacked, set by Attack, decides what happens once sight is lost.
 */
using UnityEngine;

public class NormalAIState : State {

	private StateVariables sv = new StateVariables();
	private float waitingTimer;
	private bool blindShootingDone;
	private float blindshootTimer;
	/// <summary>
	/// RotateTo runs only when this passes ac.rotationUpdateTimer, so turning is refreshed at
	/// intervals, not every frame.
	/// </summary>
	private float rUpdateTimer;
	private int magSize = 6;		//this is a relic from the previous team's era. They originally set the max bullet count per hit at 6, so I'll just leave this here
	private float idleWait = 2f;	//time for an AI to idle before continuing an action
	private	int shootCount;			//counts how many bullets an AI has fired since its last idle break
	private float currentWait;
	/// <summary>
	/// Cleared after blindShootingDelay plus 2 seconds out of sight and set again on each sighting,
	/// so each loss of sight gets one burst of blind fire.
	/// </summary>
	private bool willBlindShoot = true;
	private float willBlindShootTimer;

	public NormalAIState()
	{

	}

	public override void Enter (AIController ac) 
	{
		//setting the shoot time of the RPG user to shoot almost immediately after seeing the player
		if(ac.m_currentWeapon == AIController.WeaponType.RPG)
		{
			// Attack fires the RPG once shootTimer passes 10, so starting at 9 leaves about one
			// second before the first rocket.
			ac.shootTimer = 9f;
		}
		else
		{
			ac.shootTimer = 0f;
		}

		// The integer overload excludes 10, so the timer starts between 5 and 9 and the first
		// throw comes sooner than from zero.
		ac.grenadeThrowTimer = Random.Range(5,10);
		blindshootTimer = 0;
		ac.shootCounter = 2f;

		sv.hadAttacked = false;	
		// Starting at the full interval makes the first Attack frame turn toward the player at
		// once.
		rUpdateTimer = ac.rotationUpdateTimer;
	}

	public override void Execute (AIController ac) 
	{
		if(ac.hasRegisteredTarget)
		{
			if(ac.targetProps.freeSight)
			{
				if (ac.IsPlayerSpotted())
				{
					//the AI will record the last visible player position from the Gameplayer's perspective once spotted
					ac.targetLastPosition = ac.targetProps.lastVisiblePosition;

					//since the AI has seen the player, it will start shooting blindly once 
					//it loses sight on the player using Bool flag willBlindShoot
					willBlindShoot = true;

					//AI will start attacking once the current player position is lesser than the MIN distance required to attack because if it attacks outside
					//its attacking range, it will look like its shooting at empty air
					if(ac.targetProps.sqrDistance <= ac.sqrAttakingDistance)
					{
						//increments the grenade Throw timer each frame, if the AI is within attack distance
						ac.grenadeThrowTimer += Time.deltaTime;

						//this gives the AI some break time after firing some bullets at the player
						if(shootCount > magSize)
						{
							StartIdle (ac);
						}
						else
						{
							Attack(ac);
						}

						//the AI will throw a grenade at the player once its timer limit has been reached
						if(ac.grenadeThrowTimer > ac.maxGrenadeThrowDelay && ac.currentGrenadeCount > 0)
						{
							ac.willThrowGrenade = true;
							ac.grenadeThrowTimer = 0;
						}

						// willThrowGrenade persists across frames, so ThrowGrenade is called each
						// frame until it is cleared, and Attack fires nothing meanwhile.
						if(ac.willThrowGrenade)
						{
							ac.ThrowGrenade ();
						}
					}
					else
					{
						//AI will reset the timers when the player is outside the attack distance
						ac.grenadeThrowTimer = 0; 

						if(ac.willThrowGrenade )
						{
							ac.willThrowGrenade = false;
						}							

						//will be used when spawning the AI to guard an outpost, the AI will stay out of combat when the player is too far away
						if(ac.isAlwaysIdle)
						{
							ac.StayAlert();
						}
						//AI will now run towards the player if the above two if statements prove to be false
						else
						{
							ac.runSpeed = 4f;
							ac.RunToTarget();
						}
					}
				}
				//activates when an ambush AI has lost sight on the player, but still in close range
				else
				{
					if(ac.isAlwaysIdle)
					{
						ac.StayAlert();
					}
				}
			}
			else 
			{
				//this happens after the AI has lost sight on the player and does a final check to see if it has already started attacking at all
				if(sv.hadAttacked)
				{
					if(ac.isAlwaysIdle)
					{
						if(ac.AI_type == AIController.AI_Type.SNIPER)
						{
							ac.StayAlert();
							
						}
						else if(willBlindShoot)
						{
							// With a blindShootingDelay of 1 this fires about once a second and
							// stops after 3 seconds; snipers only stay alert.
							blindshootTimer += Time.deltaTime;
							
							//the AI will shoot the last known position for a few seconds while losing sight on the player
							if(blindshootTimer > ac.blindShootingDelay)
							{
								ac.Shoot(ac.m_currentWeapon);
								blindshootTimer = 0;
							}
							willBlindShootTimer += Time.deltaTime;
							if(willBlindShootTimer > (ac.blindShootingDelay + 2))
							{
								willBlindShoot = false;
								willBlindShootTimer = 0;
							}
						}
					}
					else
					{
						//AI runs towards the last known position
						ac.RunToLastKnownPosition();
					}
				}
				else
				{
					// Seen but never attacked: guards stay alert, others go to the last known
					// position.
					if(ac.isAlwaysIdle)
					{
						ac.StayAlert ();
					}
					else
					{
						ac.RunToLastKnownPosition();
					}
				}
			}
		}
	}

	public override void Exit (AIController ac) 
	{
		Debug.Log(ac.gameObject.name + " is exiting Normal AI State");
	}

	/// <summary>
	/// Returns at once while a grenade throw is pending, so there is no turning, movement or shot
	/// that frame.
	/// </summary>
	void Attack(AIController ac)
	{	
		if(ac.willThrowGrenade)
		{
			return;
		}

		sv.hadAttacked = true;
		
		ac.shootTimer += Time.deltaTime;
		
		// Offset from the soldier's own target point to the player; its squared length chooses
		// between approaching and standing close.
		Vector3 dist = ac.targetProps.lastVisiblePosition - ac.myTargetPoint.position;
		
		rUpdateTimer += Time.deltaTime;
		if(rUpdateTimer > ac.rotationUpdateTimer)
		{
			ac.RotateTo(ac.targetProps.lastVisiblePosition);
			rUpdateTimer = 0;
		}

		if(dist.sqrMagnitude > ac.sqrMinimalDistance)
		{
			if(!ac.isAlwaysIdle)
			{
				if(ac.collidedWithObstacle)
				{
					ac.Stop();
				}
				else
				{
					ac.WalkForward();
				}

				// shootTimer thresholds are 10 seconds for the RPG, 3.5 for snipers and
				// pistolShootDelay otherwise; an empty pistol stops and reloads instead of firing.
				if(ac.m_currentWeapon == AIController.WeaponType.RPG)
				{
					if(ac.shootTimer > 10f)
					{
						ac.Shoot(ac.m_currentWeapon);
						if(ac.shootTimer == 0f) shootCount++;	// Shoot zeroes shootTimer only when it fires
					}
					else
					{
						return;
					}

				}
				else if(ac.pistolBulletCount == 0)
				{
					ac.pistolReloadTimer += Time.deltaTime;
					ac.Stop();
					ac.ReloadPistol();
				}
				else 
				{
					if(ac.shootTimer > ac.pistolShootDelay)
					{
						ac.Shoot(ac.m_currentWeapon);
						if(ac.shootTimer == 0f) shootCount++;
					}
				}
			}
			else
			{
				ac.Stop();

				if(ac.AI_type == AIController.AI_Type.SNIPER)
				{
					
					if(ac.shootTimer > 3.5f)
					{
						ac.Shoot(ac.m_currentWeapon);
						if(ac.shootTimer == 0f) shootCount++;
					}
				}
				else 
				{
					if(ac.m_currentWeapon == AIController.WeaponType.RPG)
					{
						if(ac.shootTimer > 10f)
						{
							ac.Shoot(ac.m_currentWeapon);
							if(ac.shootTimer == 0f) shootCount++;
						}
						else
						{
							return;
						}
					}
					else if(ac.pistolBulletCount == 0)
					{
						ac.pistolReloadTimer += Time.deltaTime;
						ac.Stop();
						ac.ReloadPistol();
					}
					else 
					{
						if(ac.shootTimer > ac.pistolShootDelay)
						{
							ac.Shoot(ac.m_currentWeapon);
							if(ac.shootTimer == 0f) shootCount++;
						}
					}
				}
			}
		}
		else
		{
			// Close in, every weapon fires on pistolShootDelay, and the rotation timer gains a
			// second deltaTime this frame, so turning is refreshed about twice as often.
			ac.Stop();
			rUpdateTimer += Time.deltaTime;
			if(rUpdateTimer > ac.rotationUpdateTimer)
			{
				ac.RotateTo(ac.targetProps.lastVisiblePosition);
				rUpdateTimer = 0;
			}
			if(ac.shootTimer > ac.pistolShootDelay)
			{
				ac.Shoot(ac.m_currentWeapon);
				if(ac.shootTimer == 0f) shootCount++;
			}
		}
	}

	/// <summary>
	/// Once currentWait passes idleWait, shootCount and currentWait are zeroed so the next
	/// in-range frame returns to Attack.
	/// </summary>
	void StartIdle(AIController ac)
	{
		ac.Idle();
		currentWait += Time.deltaTime;

		if(currentWait > idleWait)
		{
			shootCount = 0;
			currentWait = 0;
		}
	}
}
