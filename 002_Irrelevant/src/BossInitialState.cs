/*
 * Starting state, entered from the controller's Start: registers target points, idles until the
 * player is spotted, then plays the threaten animation before switching to BossAttackState.
 */
using UnityEngine;

public class BossInitialState : bState
{
    bState newState;
    float threatenTimer;
    bool canStartAttacking;

    public override void Enter(BossAIController bc)
    {
        base.Enter(bc);
        Debug.Log(bc.gameObject.name + " has entered Initial Boss State");

        // This sets hasRegisteredTarget; without it the controller never runs SetTargetProperties,
        // so IsPlayerSpotted would stay false.
        bc.InitializeTargetPoint();

        bc.SetCurrentAnimationState(BossAIController.BossAnimationStates.Idle);
        threatenTimer = 0;
    }

    public override void Execute(BossAIController bc)
    {
        base.Execute(bc);

        if (bc.IsPlayerSpotted() == true)
        {
            // Latched: once the player is spotted, losing sight does not cancel the countdown.
            canStartAttacking = true;
        }

        if (canStartAttacking == true)
        {
            bc.SetCurrentAnimationState(BossAIController.BossAnimationStates.threaten);

            threatenTimer += Time.deltaTime;

            // 1.5 * 3 is 4.5 seconds of threatening.
            if (threatenTimer > 1.5f * 3f)
            {
                newState = new BossAttackState();
                bc.ChangeCurrentState(newState);
            }
        }
    }

    public override void Exit(BossAIController bc)
    {
        base.Exit(bc);
        Debug.Log(bc.gameObject.name + " has exited Initial Boss State");
        canStartAttacking = false;
    }
}
