// Stand-ins for the device services the game calls: Prime31's Google billing and Android share
// intent, and the AdinCube ad plug-in. There is no store, device or ad network here: each prints
// what it was asked. Billing answers unpaid; only a test's own call makes a purchase succeed.
using System;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
	}

	public static class GoogleIABManager
	{
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;

		// What the store would send on a paid purchase. Nothing here calls it: only a test does.
		public static void purchaseSucceeded(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);

		internal static void purchaseFailed(string error, int response) => purchaseFailedEvent?.Invoke(error, response);

		internal static void queryInventoryFailed(string error) => queryInventoryFailedEvent?.Invoke(error);
	}

	public static class GoogleIAB
	{
		const string Unavailable = "billing is not available on this machine";

		public static void init(string publicKey) => Debug.Log("GoogleIAB stand-in: " + Unavailable);

		public static void queryInventory(string[] skus) => GoogleIABManager.queryInventoryFailed(Unavailable);

		// Answers unpaid: 3 is the store's "billing unavailable" response.
		public static void purchaseProduct(string sku) => GoogleIABManager.purchaseFailed(Unavailable + ", " + sku + " not bought", 3);
	}

	public static class EtceteraAndroid
	{
		public static void shareWithNativeShareIntent(string text, string subject, string chooserTitle, string imagePath) =>
			Debug.Log("Share intent (" + chooserTitle + "): subject '" + subject + "', text '" + text + "'");
	}
}

public static class AdinCube
{
	public static void SetAndroidAppKey(string appKey) => Debug.Log("AdinCube stand-in: app key " + appKey);

	public static class Interstitial
	{
		public static void Init() => Debug.Log("AdinCube stand-in: interstitial init");

		public static void Show() => Debug.Log("AdinCube stand-in: interstitial asked for, nothing shown");
	}
}
