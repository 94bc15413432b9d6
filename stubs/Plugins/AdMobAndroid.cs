// Plain stand-in of Prime31's AdMob Android plugin: no ads are served here.
using System;
using UnityEngine;

public enum AdMobAndroidAd { banner }

public enum AdMobAdPlacement { topCenter, topRight, bottomCenter, bottomRight }

public static class AdMobAndroid
{
	public static void init(string publisherId) { Debug.Log("AdMob: init"); }

	/// <summary>
	/// Logs only: no banner appears, unlike the real plugin.
	/// </summary>
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { Debug.Log("AdMob: " + type + " at " + placement); }

	public static void destroyBanner() { Debug.Log("AdMob: banner removed"); }
}

public static class AdMobAndroidManager
{
	public static event Action receivedAdEvent;
	public static event Action<string> failedToReceiveAdEvent;
}
