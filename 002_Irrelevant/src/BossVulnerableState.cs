/*
 * Entered from the hold or throw states once isVulnerable is set; since OnBulletHit applies damage
 * only while isVulnerable holds, this state's length is the damage window.
 */
using UnityEngine;

/// <summary>
/// The boss is vulnerable for a limited time and shows its snap target, then returns to the turret.
/// </summary>
public class BossVulnerableState : bState
{
    bState newState;
    float vulnerabilityTimer;



    public override void Enter(BossAIController bc)
    {
        base.Enter(bc);
        Debug.Log(bc.gameObject.name + " has entered Boss Vulnerable State");
        // play vulnerable anim
        bc.SetCurrentAnimationState(BossAIController.BossAnimationStates.Vulnerable);

        if(bc.snaptarget)
        {
            bc.snaptarget.SetActiveRecursively(true);
        }

        vulnerabilityTimer = 0;
    }

    public override void Execute(BossAIController bc)
    {
        base.Execute(bc);

        vulnerabilityTimer += Time.deltaTime;

        // maxVulnerabilityTimer defaults to 2.6, so the boss can take hits for just over 2.6
        // seconds.
        if (vulnerabilityTimer > bc.maxVulnerabilityTimer)
        {
            newState = new BackToTurretState();
            bc.ChangeCurrentState(newState);
        }     
    }

    public override void Exit(BossAIController bc)
    {
        base.Exit(bc);
        Debug.Log(bc.gameObject.name + " has exited Boss Vulnerable State");
        
        // Clearing the flag closes the damage window, because OnBulletHit returns early when it is
        // false.
        bc.isVulnerable = false;

        if (bc.snaptarget)
        {
            // Hides the snap target again, matching Start, which also begins with it hidden.
            bc.snaptarget.SetActiveRecursively(false);
        }
    }
}
