/*
 * Level manager that pauses ad refreshing when the level starts and, on exit, runs the level-end
 * handling before moving to m_nextLevel.
 */
using UnityEngine;

public class LevelManager_6_0 : GameLevel
{	
	public override void Awake()
	{
		base.Awake();
	}
	
	public override void StartLevel( LevelData a_startData )
	{
		base.StartLevel( a_startData );		
		GameManager.gameManager.m_adAdapter.SendMessage("PauseRefresh",SendMessageOptions.DontRequireReceiver);
	}
	
	public override void Pause()
	{
		
	}
	
	public override void Resume()
	{
	}
	
	public override void ExitLevel()
	{
		// Once hasEnded is set, a further exit skips both OnGameLevelEnd and the level move.
		if( hasEnded )
			return;
		
		OnGameLevelEnd();
		GameManager.gameManager.MoveToLevel( m_nextLevel );
	}

    public override void OnApplicationPause(bool pause)
    {
    }
}
