/*
 * Boss state base: Enter, Execute and Exit on a BossAIController, empty unless overridden.
 */
using UnityEngine;
public abstract class bState {
	public virtual void Enter(BossAIController bc)
	{}
	public virtual void Execute(BossAIController bc)
	{}
	public virtual void Exit(BossAIController bc)
	{}
}
