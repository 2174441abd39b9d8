// Stand-in for the iOS ad-banner plug-in, written for this project: no ads are shown, each call is logged.
using UnityEngine;

public static class AdWhirlBinding
{
	public static void init(string publisherId) { Debug.Log("Ad banner: init " + publisherId); }

	public static void createBanner(float x, float y) { Debug.Log("Ad banner: banner at " + x + ", " + y); }

	public static void destroyBanner() { Debug.Log("Ad banner: banner destroyed"); }

	public static void rotateToOrientation(DeviceOrientation orientation) { }
}
