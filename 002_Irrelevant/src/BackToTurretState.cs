/*
 * Holds the boss in its back-to-turret animation for just over one second, then hands control to a
 * new BossAttackState through ChangeCurrentState, which runs this state's Exit before the new
 * state's Enter.
 */
using UnityEngine;

public class BackToTurretState : bState
{
    bState newState;
    float backToTurretTimer;

    public override void Enter(BossAIController bc)
    {
        base.Enter(bc);

        Debug.Log(bc.gameObject.name + " has entered Back To Turret State");

        bc.SetCurrentAnimationState(BossAIController.BossAnimationStates.BackToTurret);

        // Reset on entry so the one-second wait is measured from this entry.
        backToTurretTimer = 0;
    }

    public override void Execute(BossAIController bc)
    {
        base.Execute(bc);

        backToTurretTimer += Time.deltaTime;

        // The test is strictly greater, so a timer of exactly 1.0 waits one more tick.
        if (backToTurretTimer > 1.0f)
        {
            newState = new BossAttackState();
            bc.ChangeCurrentState(newState);
        }
    }

    public override void Exit(BossAIController bc)
    {
        base.Exit(bc);

        Debug.Log(bc.gameObject.name + " has exited Back To Turret State");
    }
}
