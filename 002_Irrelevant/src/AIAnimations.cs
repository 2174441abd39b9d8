/*
 * Copies the names of the animation clips set in the inspector into matching string fields on an
 * AIController, once, when the object wakes. Each empty slot is skipped, so the controller keeps
 * its own value for that action.
 */
using UnityEngine;

public class AIAnimations : MonoBehaviour
{

    public AnimationClip idle;
    public AnimationClip walk;
    public AnimationClip run;
    public AnimationClip fight;
    public AnimationClip fightAlt;
    public AnimationClip hit;
    public AnimationClip die;
    public AnimationClip WalkAim;
    public AnimationClip IdleAim;
    public AnimationClip ReverseRun;
    public AnimationClip CrouchIdle;
    public AnimationClip CoverStandAim;
    public AnimationClip RunShoot;
    public AnimationClip RunAim;
    public AnimationClip GrenadeThrow;

    /// <summary>
    /// Found once in Awake and not looked up again afterwards.
    /// </summary>
    private AIController aiController;

    void Awake()
    {
        // The search covers this GameObject and its children; an AIController must exist there,
        // since the assignments below use it without a null check.
        aiController = gameObject.GetComponentInChildren<AIController>();

        // Only the clip's name string is handed over; the AIController gets no reference to the
        // clip object.
        if (idle != null)
        {
            aiController.idleAnimation = idle.name;
        }
        if (walk != null)
        {
            aiController.walkAnimation = walk.name;
        }
        if (fight != null)
        {
            aiController.fightAnimation = fight.name;
        }
        if (WalkAim != null)
        {
            aiController.walkAimAnimation = WalkAim.name;
        }
        if (IdleAim != null)
        {
            aiController.idleAimAnimation = IdleAim.name;
        }
        if (ReverseRun != null)
        {
            aiController.reverseRunAnimation = ReverseRun.name;
        }
        if (RunAim != null)
        {
            aiController.runAimAnimation = RunAim.name;
        }
        if (GrenadeThrow != null)
        {
            aiController.grenadeThrowAnimation = GrenadeThrow.name;
        }
        if (CrouchIdle != null)
        {
            aiController.crouchIdleAnimation = CrouchIdle.name;
        }
        if (CoverStandAim != null)
        {
            aiController.coverStandAimAnimation = CoverStandAim.name;
        }
        if (fightAlt != null)
        {
            aiController.fightAltAnimation = fightAlt.name;
        }
        // The order of these checks does not matter, as each one writes a different field.
        if (run != null)
        {
            aiController.runAnimation = run.name;
        }
        if (hit != null)
        {
            aiController.hitAnimation = hit.name;
        }
        if (die != null)
        {
            aiController.dieAnimation = die.name;
        }
        if (RunShoot != null)
        {
            aiController.runShootAnimation = RunShoot.name;
        }
    }
}
