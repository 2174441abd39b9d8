using UnityEngine;

/// <summary>
/// The boss holds the picked up object before throwing it. If the boss is made vulnerable
/// meanwhile, the object is dropped and the boss becomes vulnerable.
/// </summary>
public class BossObjectHoldState : bState
{
    bState newState;
    float objectHoldTimer;

    public override void Enter(BossAIController bc)
    {
        base.Enter(bc);

        // play special idle anim
        bc.SetCurrentAnimationState(BossAIController.BossAnimationStates.SpecalIdle);
        // Becoming vulnerable is allowed from the hold state on, and only the throw state's Exit
        // clears this flag.
        bc.canBeVulnerable = true;
        bc.isNowHoldingThrowObject = true;

        objectHoldTimer = 0;
    }

    public override void Execute(BossAIController bc)
    {
        base.Execute(bc);

        objectHoldTimer += Time.deltaTime;

        // Vulnerability takes priority over throwing; the held object is destroyed so it is not
        // left floating without gravity.
        if(bc.isVulnerable)
        {
            bc.DestroyThrowObject();
            newState = new BossVulnerableState();
            bc.ChangeCurrentState(newState);
        }
        else if (objectHoldTimer > 1.5f)
        {
            newState = new BossObjectThrowState();
            bc.ChangeCurrentState(newState);
        }
    }

    public override void Exit(BossAIController bc)
    {
        base.Exit(bc);

        bc.isNowHoldingThrowObject = false;
    }
}
