/*
 * Draws an IMGUI menu whose two buttons load the scene Level1_WalkToJeep for shooting or the scene
 * Driving, by name.
 */
using UnityEngine;

public class GameMode : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
	
	void OnGUI() {
		GUI.Label(new Rect(100,100, 200, 100), "Game Mode Screen");
		if (GUI.Button(new Rect(100,200, 200, 50), "Level 1 - Shooting")) {
			Application.LoadLevel ("Level1_WalkToJeep");
		}
		if (GUI.Button(new Rect(100,280, 200, 50), "Level 2 - Driving")) {
			Application.LoadLevel ("Driving");
		}
	}
}
