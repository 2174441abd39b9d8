// Stand-in for the Android ad-banner plug-in, written for this project: no ads are shown, each call is logged.
using UnityEngine;

public static class AdMobAndroid
{
	public static void init(string publisherId) { Debug.Log("Android ad banner: init " + publisherId); }

	/// <summary>Baseline density: the host screen is not scaled.</summary>
	public static float getScreenDensity() { return 1.0f; }

	public static void createBanner(AdMobAndroidAd type, float x, float y) { Debug.Log("Android ad banner: " + type + " banner at " + x + ", " + y); }

	public static void refreshAd() { Debug.Log("Android ad banner: refresh"); }

	public static void destroyBanner() { Debug.Log("Android ad banner: banner destroyed"); }
}
