// Plain stand-in of Prime31's in-app billing Android plugin: every purchase answers unpaid (purchaseFailedEvent); only a test's own call raises success.
using System;
using UnityEngine;

public static class IABAndroid
{
	public static void init(string publicKey) { Debug.Log("Billing: init"); }

	public static void purchaseProduct(string productId)
	{
		Debug.Log("Billing: purchase " + productId + " not paid");
		// Fails at once through purchaseFailedEvent. The real plugin opens the store's purchase
		// flow and reports its outcome.
		IABAndroidManager.raisePurchaseFailed("billing unavailable: unpaid");
	}
}

public static class IABAndroidManager
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSignatureVerifiedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseRefundedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;

	public static void raisePurchaseSucceeded(string productId) { purchaseSucceededEvent?.Invoke(productId); }
	public static void raisePurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }
}
