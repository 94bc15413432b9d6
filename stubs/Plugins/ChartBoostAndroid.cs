// Plain stand-in of Prime31's ChartBoost Android plugin: nothing is ever cached or shown here.
using System;
using UnityEngine;

public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature) { Debug.Log("ChartBoost: init"); }

	public static void onStart() { }

	public static void onStop() { }

	public static void cacheInterstitial() { }

	/// <summary>
	/// Always false: caching does nothing here, whereas the plugin answers true once an
	/// interstitial is cached.
	/// </summary>
	public static bool hasCachedInterstitial() { return false; }

	public static void showInterstitial() { Debug.Log("ChartBoost: interstitial (none cached)"); }

	public static void cacheMoreApps() { }

	public static bool hasCachedMoreApps() { return false; }
}

public static class ChartBoostAndroidManager
{
	public static event Action<string> didFailToLoadInterstitialEvent;
	public static event Action<string> didFinishInterstitialEvent;
}
