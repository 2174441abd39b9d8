/*
 * Shows one IMGUI button that loads the Main Menu scene when clicked.
 */
using UnityEngine;

public class IntroMovie : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		
	}
	
	void OnGUI() {
		if (GUI.Button(new Rect(100,100, 200, 200), "IntroMovie")) {
			Application.LoadLevel ("Main Menu");
		}
	}
}
