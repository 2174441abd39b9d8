/*
 * New game menu drawn with immediate-mode GUI: a label and two buttons, each loading a fixed scene
 * name directly when clicked.
 */
using UnityEngine;

public class NewGameScreen : MenuLevel
{
	public override void Awake()
	{
		base.Awake();
	}
	
	public override void StartLevel( LevelData a_startData )
	{
		base.StartLevel( a_startData );		
	}
	
	void OnGUI()
	{
		GUI.Label( new Rect( 100,100,200,100 ), "New Game" );
		
		// GUI.Button returns true on the OnGUI event in which it is clicked.
		if( GUI.Button( new Rect( 100,200,200,50 ), "Level 1 - Shooting" ) )
		{
			GameManager.gameManager.MoveToLevel( "Level1_WalkToJeep" );
		}
		
		if( GUI.Button( new Rect( 100,280,200,50 ), "Level 2 - Driving" ) )
		{
			GameManager.gameManager.MoveToLevel( "6_2_Driving" );
		}
	}
	
	public override void Pause()
	{
		
	}
	
	public override void Resume()
	{
	}
	
}
