// Plain stand-in of Prime31's Tapjoy Android plugin: the offer wall pays nothing here (the balance is always 0 points).
using System;
using System.Collections;
using UnityEngine;

public static class TapjoyAndroid
{
	public static void init(string appId, string secretKey, bool debug) { Debug.Log("Tapjoy: init"); }

	/// <summary>
	/// Answers at once, synchronously, with 0 points through getUpdatePointsEvent. The real plugin
	/// asks the server and reports the account's balance later.
	/// </summary>
	public static void getTapPoints() { TapjoyAndroidManager.raiseGetUpdatePoints(0); }

	public static void showOffers() { Debug.Log("Tapjoy: offer wall"); }

	public static void spendTapPoints(int points) { Debug.Log("Tapjoy: spend " + points + " points"); }
}

public static class TapjoyAndroidManager
{
	public static event Action<Hashtable> featuredAppDidLoadEvent;
	public static event Action featuredAppFailedToLoadEvent;
	public static event Action<int> getUpdatePointsEvent;
	public static event Action<string> getUpdatePointsFailedEvent;
	public static event Action<string> getSpendPointsResponseEvent;
	public static event Action<string> getSpendPointsResponseFailedEvent;
	public static event Action<string> getAwardPointsResponseEvent;
	public static event Action<string> getAwardPointsResponseFailedEvent;
	public static event Action<string> earnedTapPointsEvent;
	public static event Action<ArrayList> purchasedItemsDidLoadEvent;
	public static event Action<string> virtualGoodsDownloadedEvent;
	public static event Action getDisplayAdResponseEvent;
	public static event Action<string> getDisplayAdResponseFailedEvent;

	public static void raiseGetUpdatePoints(int points) { getUpdatePointsEvent?.Invoke(points); }
}
