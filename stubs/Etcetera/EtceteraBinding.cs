// Stand-in for the iOS utility plug-in, written for this project: push registration is only logged.
using UnityEngine;

public static class EtceteraBinding
{
	public static void setUrbanAirshipCredentials(string appKey, string appSecret) { Debug.Log("Push: push credentials set for " + appKey); }

	public static void registerForRemoteNotifcations(RemoteNotificationType types) { Debug.Log("Push: registered for remote notifications " + types); }
}
