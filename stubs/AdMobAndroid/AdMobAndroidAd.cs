// Stand-in for the Android ad-banner plug-in, written for this project: the banner sizes.
public enum AdMobAndroidAd { phone_320x50 };
