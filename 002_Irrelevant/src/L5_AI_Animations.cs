/*
 * Copies the names of assigned animation clips into the L5_AI_Controller found on this object or
 * its children. It runs in Awake so the names are set before any Start code. Clips left empty keep
 * the controller's existing names.
 */
using UnityEngine;

public class L5_AI_Animations : MonoBehaviour
{
	public AnimationClip idle;
	public AnimationClip walk;
	public AnimationClip run;
	public AnimationClip fight;
	public AnimationClip walkAim;
	public AnimationClip idleAim;
	public AnimationClip runAim;

	private L5_AI_Controller aController;
	
	void Awake()
	{
		aController = gameObject.GetComponentInChildren<L5_AI_Controller>();
		
		if (idle != null)
			aController.idleAnimation = idle.name;
		if (walk != null)
			aController.walkAnimation = walk.name;
		if (run != null)
			aController.runAnimation = run.name;
		if (fight != null)
			aController.fightAnimation = fight.name;
		if (walkAim != null)
			aController.walkAimAnimation = walkAim.name;
		if (idleAim != null)
			aController.idleAimAnimation = idleAim.name;
		if (runAim != null)
			aController.runAimAnimation = runAim.name;
	}
}
