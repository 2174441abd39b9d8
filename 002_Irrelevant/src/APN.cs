using UnityEngine;

public class APN : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// set our Urban Airship key/secret
		EtceteraBinding.setUrbanAirshipCredentials( "YOUR_URBAN_AIRSHIP_APP_KEY", "YOUR_URBAN_AIRSHIP_APP_SECRET" );
		// Asks the device for every remote notification type; credentials must be set before this
		// call.
		EtceteraBinding.registerForRemoteNotifcations( RemoteNotificationType.All );
	}
}
