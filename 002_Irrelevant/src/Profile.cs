using UnityEngine;

/// <summary>
/// Profile screen whose single button moves on to the "Intro Movie" scene.
/// </summary>
public class Profile : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(100,100,200,200), "Profile Screen") )
		{
			Application.LoadLevel("Intro Movie");
		}
		
	}
}
