/*
 * Draws an immediate-mode main menu on every GUI pass; only the New Game button acts, loading the
 * GameMode scene.
 */
using UnityEngine;

public class MainMenuLevel : MonoBehaviour
{

	
	void OnGUI()
	{
		GUI.Label (new Rect (100, 100, 200, 100), "Main Menu");
		
		if(GUI.Button(new Rect(100,200,200,50), "New Game") )
		{
			Application.LoadLevel("GameMode");
		}
		if(GUI.Button(new Rect(100,280,200,50), "Load Game") )
		{
		}
		
		if(GUI.Button(new Rect(100,360,200,50), "Options") )
		{
		}
		
		if(GUI.Button(new Rect(100,440,200,50), "Contents") )
		{
		}
	}
}
