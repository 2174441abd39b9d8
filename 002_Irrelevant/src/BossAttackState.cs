/*
 * Keeps the boss in its attack animation with willUseTurret set, then switches to
 * BossObjectPickupState once the controller's attackTimer has elapsed; Exit clears willUseTurret
 * and sets hasFinishedUsingTurret, so the two flags show whether this phase is active.
 */
using UnityEngine;

/// <summary>
/// This is the highest combat state the
/// </summary>
public class BossAttackState : bState
{
    bState newState;
    bool willShoot;
    float shootTimer;

    public override void Enter(BossAIController bc)
    {
        base.Enter(bc);
        Debug.Log(bc.gameObject.name + " has entered Boss Attack State");

        bc.SetCurrentAnimationState(BossAIController.BossAnimationStates.Attack);

        bc.willUseTurret = true;
        bc.hasFinishedUsingTurret = false;
        willShoot = true;
        shootTimer = 0;
    }

    public override void Execute(BossAIController bc)
    {
        base.Execute(bc);

        shootTimer += Time.deltaTime;

        // attackTimer is an inspector value; at its default of 10, just over 10 seconds of ticks
        // pass before the pickup phase.
        if (shootTimer > bc.attackTimer)
        {
            newState = new BossObjectPickupState();
            bc.ChangeCurrentState(newState);
        }
    }

    public override void Exit(BossAIController bc)
    {
        base.Exit(bc);

        Debug.Log(bc.gameObject.name + " has exited Boss Attack State");

        bc.willUseTurret = false;
        bc.hasFinishedUsingTurret = true;
    }
}
