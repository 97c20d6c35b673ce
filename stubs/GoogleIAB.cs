// Stand-in for the Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase): called members only;
// answers unpaid unless a test sets GoogleIAB.answerPaid. Answers come, as from the store, on the next frame (StoreAnswers)
// through GoogleIABManager's events.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase {
	public enum GooglePurchaseState {
		Purchased
	}

	public string productId;
	public GooglePurchaseState purchaseState;
	public string originalJson;
	public string signature;
}

// Receives the store's answers and raises them as events on the frame after the request.
public class GoogleIABManager {
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void AnswerPurchaseSucceeded(GooglePurchase purchase) {
		StoreAnswers.Add(() => {
			if (purchaseCompleteAwaitingVerificationEvent != null) {
				purchaseCompleteAwaitingVerificationEvent(purchase.originalJson, purchase.signature);
			}
			if (purchaseSucceededEvent != null) {
				purchaseSucceededEvent(purchase);
			}
		});
	}

	internal static void AnswerPurchaseFailed(string error) {
		StoreAnswers.Add(() => {
			if (purchaseFailedEvent != null) {
				purchaseFailedEvent(error);
			}
		});
	}

	internal static void AnswerConsumeSucceeded(GooglePurchase purchase) {
		StoreAnswers.Add(() => {
			if (consumePurchaseSucceededEvent != null) {
				consumePurchaseSucceededEvent(purchase);
			}
		});
	}

	internal static void AnswerConsumeFailed(string error) {
		StoreAnswers.Add(() => {
			if (consumePurchaseFailedEvent != null) {
				consumePurchaseFailedEvent(error);
			}
		});
	}
}

public class GoogleIAB {
	// Set only by a test's own call: purchases then succeed instead of being cancelled.
	public static bool answerPaid = false;

	// Products bought and not yet consumed in this run.
	private static Dictionary<string, GooglePurchase> _owned = new Dictionary<string, GooglePurchase>();

	public static void init(string publicKey) {
		Debug.Log("[GoogleIAB] init");
	}

	public static void purchaseProduct(string sku) {
		Debug.Log("[GoogleIAB] purchaseProduct " + sku + (answerPaid ? ": paid" : ": not paid"));
		if (!answerPaid) {
			GoogleIABManager.AnswerPurchaseFailed("User canceled. (response: -1005:User cancelled)");
			return;
		}
		GooglePurchase purchase = new GooglePurchase();
		purchase.productId = sku;
		purchase.purchaseState = GooglePurchase.GooglePurchaseState.Purchased;
		purchase.originalJson = "{\"productId\":\"" + sku + "\",\"purchaseState\":0}";
		purchase.signature = string.Empty;
		_owned[sku] = purchase;
		GoogleIABManager.AnswerPurchaseSucceeded(purchase);
	}

	public static void consumeProduct(string sku) {
		GooglePurchase purchase;
		if (sku != null && _owned.TryGetValue(sku, out purchase)) {
			_owned.Remove(sku);
			Debug.Log("[GoogleIAB] consumeProduct " + sku);
			GoogleIABManager.AnswerConsumeSucceeded(purchase);
		} else {
			Debug.Log("[GoogleIAB] consumeProduct " + sku + ": not owned");
			GoogleIABManager.AnswerConsumeFailed("Item not owned: " + sku);
		}
	}
}
