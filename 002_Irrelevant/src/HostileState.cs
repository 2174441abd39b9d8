/*
 * Placeholder state whose Execute and Exit only write log messages and change nothing on the
 * controller.
 */
using UnityEngine;

public class HostileState : State {

	public override void Enter(AIController ac)
	{
	}
	
	public override void Execute(AIController ac)
	{
		Debug.Log("Now Executing Aggressive State..");
	}
	
	public override void Exit(AIController ac)
	{
		Debug.Log("Exiting Aggressive State..");
	}
}
