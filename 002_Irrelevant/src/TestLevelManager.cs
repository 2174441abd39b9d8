using UnityEngine;
using TELSALIA;

/*
 * Level Specific game state script.  Will set up anything
 * specific to the level.
 */
public class TestLevelManager : GameLevel 
{	
	
	#region IGameState implementation
	
	/// <summary>
	/// Pausing and resuming need no work for this level.
	/// </summary>
	public override void Pause ()
	{
	}

	public override void Resume ()
	{
	}
	
	#endregion
}
