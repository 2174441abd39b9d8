using UnityEngine;

/// <summary>
/// Splash screen whose single button moves on to the "Profile Scene" scene.
/// </summary>
public class Splash : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(100,100,200,200), "Splash Screen") )
		{
			Application.LoadLevel("Profile Scene");
		}
		
	}
}
