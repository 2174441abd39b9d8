/*
 * Holder of timers, counters and flags for a state; NormalAIState keeps its own instance and uses
 * only hadAttacked.
 */
using UnityEngine;

public class StateVariables 
{
	public Collider[] col;
	public float popTimer = 0;
	public float exitCoverTimer = 0;
	public bool didNotFindCover;
	public int isShootingCounter;
	public float blindShootingTimer;
	public bool willBlindShoot;
	public bool hadAttacked;
	public float shootFromCoverTimer;
	public float normalShootTimer;
	public float forceCoverExitTimer;
	public float reloadTimer;
	public float shootCounter;
}
