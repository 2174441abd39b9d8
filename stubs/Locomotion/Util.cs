// Stand-in for the locomotion library's Util helpers, written for this project.
using UnityEngine;

public class Util
{
	/// <summary>Logs the message, as the game's own assertion helper does.</summary>
	public static void Assert(string a_message)
	{
		Debug.Log(a_message);
	}

	/// <summary>The vector without its component along the plane's normal.</summary>
	public static Vector3 ProjectOntoPlane(Vector3 v, Vector3 normal)
	{
		return v - Vector3.Project(v, normal);
	}
}
