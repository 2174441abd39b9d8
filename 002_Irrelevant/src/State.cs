/*
 * Base for soldier AI states; Enter, Execute and Exit do nothing unless a state overrides them.
 */
using UnityEngine;

public abstract class State
{
	public virtual void Enter(AIController ac)
	{}
	public virtual void Execute(AIController ac)
	{}
	public virtual void Exit(AIController ac)
	{}
}
