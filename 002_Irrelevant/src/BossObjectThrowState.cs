/*
 * Plays the throw animation, launches the object after 0.2 seconds, and after 0.8 seconds returns
 * to BackToTurretState, unless the boss becomes vulnerable first.
 */
using UnityEngine;

public class BossObjectThrowState : bState
{
    bState newState;
    float objectThrowTimer;

    public override void Enter(BossAIController bc)
    {
        base.Enter(bc);

        Debug.Log(bc.gameObject.name + " has entered Boss Object Throw State");

        // play throw anim
        bc.SetCurrentAnimationState(BossAIController.BossAnimationStates.Throw);

        objectThrowTimer = 0;

    }

    public override void Execute(BossAIController bc)
    {
        base.Execute(bc);

        objectThrowTimer += Time.deltaTime;

        // Runs on every tick past 0.2 s, recomputing launchDirection toward the target's current
        // position and setting the launch flags again.
        if (objectThrowTimer > 0.2f)
        {
            bc.LaunchThrowObject();
        }

        if(bc.isVulnerable)
        {
            // DestroyThrowObject acts only while isThrowObjectInstantiated, which
            // LaunchThrowObject clears, so a thrown object is left to the controller's
            // three-second cleanup.
            bc.DestroyThrowObject();
            newState = new BossVulnerableState();
            bc.ChangeCurrentState(newState);
        }
        else  if (objectThrowTimer > 0.8f)
        {
            newState = new BackToTurretState();
            bc.ChangeCurrentState(newState);
        }
    }

    public override void Exit(BossAIController bc)
    {
        base.Exit(bc);

        Debug.Log(bc.gameObject.name + " has exited Boss Object Throw State");
        // Clearing this ends the window in which the boss can be made vulnerable.
        bc.canBeVulnerable = false;
    }
}
