/*
 * Plays the pickup animation, creates the throw object after 2.5 seconds, and after 4 seconds
 * moves on to BossObjectHoldState.
 */
using UnityEngine;

/// <summary>
/// The boss picks up the object it is going to throw.
/// </summary>
public class BossObjectPickupState : bState
{
    bState newState;

    float objectPickupTimer;

    public override void Enter(BossAIController bc)
    {
        base.Enter(bc);

        // play pickup anim
        bc.SetCurrentAnimationState(BossAIController.BossAnimationStates.Pickup);

        objectPickupTimer = 0;
    }

    public override void Execute(BossAIController bc)
    {
        base.Execute(bc);

        objectPickupTimer += Time.deltaTime;

        if (objectPickupTimer > 2.5f)
        {
            // The guard stops ticks between 2.5 and 4 seconds from spawning more objects; the flag
            // is set only if throwObject is assigned, so a missing prefab just retries each tick.
            if (!bc.isThrowObjectInstantiated)
            {
                bc.InstantiateThrowObject();
            }
        }

        // While instantiated, the object follows throwObjectTransformReference each FixedUpdate,
        // so it is carried into the hold state.
        if (objectPickupTimer > 4)
        {
            newState = new BossObjectHoldState();
            bc.ChangeCurrentState(newState);
        }
    }

    public override void Exit(BossAIController bc)
    {
        base.Exit(bc);
    }
}
