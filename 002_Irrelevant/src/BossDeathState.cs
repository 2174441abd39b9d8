/*
 * Plays the death animation and sets isRestingInPeace, so the controller's AI loop stops building
 * new death states; Execute never changes state.
 */
using UnityEngine;

public class BossDeathState : bState
{
    float deathAnimationTimer;

    public override void Enter(BossAIController bc)
    {
        base.Enter(bc);

        Debug.Log(bc.gameObject.name + " has entered Death State");
        bc.SetCurrentAnimationState(BossAIController.BossAnimationStates.Death);

        bc.isRestingInPeace = true;
        deathAnimationTimer = 0;
    }

    public override void Execute(BossAIController bc)
    {
        base.Execute(bc);

        deathAnimationTimer += Time.deltaTime;

        // 0.05 * 30 is 1.5 seconds; after that, PlayAnimations no longer cross-fades the death
        // clip.
        if (deathAnimationTimer > .05f * 30f)
        {
            bc.stopPlayingDeathAnimation = true;
        }
    }

    public override void Exit(BossAIController bc)
    {
        base.Exit(bc);
        Debug.Log(bc.gameObject.name + " has exited Death State");
    }
}
