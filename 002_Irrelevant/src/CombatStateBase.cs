/*
 * Empty Enter, Execute and Exit hooks that combat states override per HostileState.
 */
using UnityEngine;

public class CombatStateBase {
	public virtual void Enter(HostileState hs){}
	public virtual void Execute(HostileState hs){}
	public virtual void Exit(HostileState hs){}
}
