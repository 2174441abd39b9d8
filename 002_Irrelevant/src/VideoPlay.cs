using UnityEngine;

/// <summary>
/// Holds the startup video file name.
/// </summary>
public class VideoPlay : MonoBehaviour
{
	
	public string _movieName;
	
	// Use this for initialization
	void Start ()
	{
		// Start overwrites any value set in the Inspector.
		_movieName = "DON_2_new.mp4";
	}
}
