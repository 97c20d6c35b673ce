/*
 * Wraps two in-app purchase stores behind static state: a non-empty _publicKey selects Google IAB,
 * otherwise Amazon IAP v2 is used. Init attaches all store handlers once and starts the store; on
 * Amazon it requests purchase updates and product data, whose listeners fulfill receipts, fire the
 * one-shot init callback and publish prices. BuyItem stores one pending callback plus the
 * requested id, and whichever store reply arrives reports (success, index into _items) and clears
 * the callback. _items must be set before Init, which sizes arrays from it.
 */
using System.Collections.Generic;
using UnityEngine;

using System;

using com.amazon.device.iap.cpt;


public class AM_Purchase
{
	/// <summary>
	/// Raised by ProductDataResponseListener with one price string per entry of _items, in the same
	/// order.
	/// </summary>
	public static Action<string[]> productPricesReceived;

	/// <summary>
	/// Only UpdatesResponseListener sets this true; once set, Init returns WAS_INIT.
	/// </summary>
	private static bool _wasInit = false;

	/// <summary>
	/// Product ids; every index passed to a callback is a position here, and Array.FindIndex yields
	/// -1 for an id not in the array.
	/// </summary>
	protected static string[] _items;

	/// <summary>
	/// Handles the Amazon reply to the GetPurchaseUpdates call made by Init.
	/// </summary>
	private static void UpdatesResponseListener(GetPurchaseUpdatesResponse args)
	{
		Debug.LogError("UpdatesResponseListener");

		string requestId = args.RequestId;
		List<PurchaseReceipt> receipt = args.Receipts;
		string status = args.Status;
		bool hasMore = args.HasMore;
		Debug.LogError(" UpdatesResponseListener " + status);

		// On success every returned receipt is notified as FULFILLED and init counts as done; any
		// other status leaves init undone.
		if(status == "SUCCESSFUL")
		{
			_wasInit = true;
			foreach(PurchaseReceipt r in receipt)
			{
				string receiptId = r.ReceiptId;
				long cancelDate = r.CancelDate;
				long purchaseDate = r.PurchaseDate;
				string sku = r.Sku;
				string productType = r.ProductType;
				IAmazonIapV2 iapService = AmazonIapV2Impl.Instance;
				iapService.NotifyFulfillment(new NotifyFulfillmentInput()
				{
					ReceiptId = receiptId,
					FulfillmentResult = "FULFILLED"
				});
			}
		}
		else
		{
			_wasInit = false;
		}

		// The init callback is one-shot: clearing it lets a failed Init be retried.
		if(_initResultCallback != null)
		{
			_initResultCallback(_wasInit);
		}
		_initResultCallback = null;
	}

	/// <summary>
	/// Handles the Amazon purchase reply; on failure the index comes from the id BuyItem stored, on
	/// success from the receipt's sku.
	/// </summary>
	private static void PurchaseResponseListener(PurchaseResponse args)
	{
		Debug.LogError("PurchaseResponseListener");

		string requestId = args.RequestId;
		string receiptId = string.Empty;
		string sku = string.Empty;
		if(args.PurchaseReceipt != null)
		{
			receiptId = args.PurchaseReceipt.ReceiptId;
			long cancelDate = args.PurchaseReceipt.CancelDate;
			long purchaseDate = args.PurchaseReceipt.PurchaseDate;
			sku = args.PurchaseReceipt.Sku;
			string productType = args.PurchaseReceipt.ProductType;
		}
		string status = args.Status;

		if(status != "SUCCESSFUL")
		{
			IAmazonIapV2 iapService = AmazonIapV2Impl.Instance;
			int index = Array.FindIndex<string>(_items, delegate (string element) { return element == _itemId; });
			if(_purchaseResultCallback != null)
			{
				_purchaseResultCallback(false, index);
			}
		}
		else
		{
			int index = Array.FindIndex<string>(_items, delegate (string element) { return element == sku; });
			IAmazonIapV2 iapService = AmazonIapV2Impl.Instance;
			iapService.NotifyFulfillment(new NotifyFulfillmentInput()
			{
				ReceiptId = receiptId,
				FulfillmentResult = "FULFILLED"
			});
			if(_purchaseResultCallback != null)
			{
				_purchaseResultCallback(true, index);
			}
		}

		// Clearing the pending callback lets BuyItem accept the next purchase.
		_purchaseResultCallback = null;
	}

	// Prices in the order of _items; a product the store did not list gets an empty price.
	private static void ProductDataResponseListener(GetProductDataResponse args)
	{
		string[] prices = new string[_items.Length];
		for(int i = 0; i < _items.Length; i++)
		{
			// Example: _items {"a","b"} with only "b" in the map gives {"", price of "b"}.
			prices[i] = args.ProductDataMap.ContainsKey(_items[i]) ? args.ProductDataMap[_items[i]].Price : string.Empty;
		}
		if(productPricesReceived != null)
		{
			productPricesReceived(prices);
		}
	}

	/// <summary>
	/// Optional check run before a consumed Google purchase is reported; it gets the GooglePurchase
	/// and a callback taking the verdict.
	/// </summary>
	protected static Action<object, Action<bool>> _validationPurchase;

	protected static string _publicKey;

	/// <summary>
	/// Returns WAS_INIT or INITIALIZING with no side effects when init is done or still pending.
	/// </summary>
	public static AM_INIT_ERROR Init(Action<bool> callback)
	{
		if(_wasInit)
		{
			Debug.Log("AM_Purchase: Has been initializated.");
			return AM_INIT_ERROR.WAS_INIT;
		}
		if(_initResultCallback != null)
		{
			Debug.Log("AM_Purchase: Cannot call Init until previous call has returned success or failure.");
			return AM_INIT_ERROR.INITIALIZING;
		}
		_initResultCallback += callback;
		_wasBought = new bool[_items.Length];
		// Handlers are attached only on the first accepted call, so a retried Init does not
		// subscribe them twice.
		if(!_initCallbackWasAdded)
		{
			_initCallbackWasAdded = true;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
			AmazonIapV2Impl.Instance.AddPurchaseResponseListener(PurchaseResponseListener);
			AmazonIapV2Impl.Instance.AddGetPurchaseUpdatesResponseListener(UpdatesResponseListener);
			AmazonIapV2Impl.Instance.AddGetProductDataResponseListener(ProductDataResponseListener);
		}
		if(!string.IsNullOrEmpty(_publicKey))
		{
			GoogleIAB.init(_publicKey);
		}
		else
		{
			// Reset = true asks for purchase updates from the start rather than since the last
			// request.
			AmazonIapV2Impl.Instance.GetPurchaseUpdates(new ResetInput(){Reset = true});
			AmazonIapV2Impl.Instance.GetProductData(new SkusInput(){Skus = new List<string>(_items)});
		}
		return AM_INIT_ERROR.OK;
	}

	/// <summary>
	/// Non-null means an Init is awaiting its reply.
	/// </summary>
	private static Action<bool> _initResultCallback = null;
	private static bool _initCallbackWasAdded = false;

	/// <summary>
	/// Non-null blocks BuyItem, so only one purchase is in flight at a time.
	/// </summary>
	private static Action<bool, int> _purchaseResultCallback = null;

	public static AM_BUY_ERROR BuyItem(int item, Action<bool, int> callback)
	{
		if(_purchaseResultCallback != null)
		{
			Debug.LogError("AM_Purchase: Cannot call BuyItem until previous call has returned success or failure.");
			return AM_BUY_ERROR.NOT_PREVIOUS_COMPLETE;
		}
		if(callback == null)
		{
			Debug.LogError("AM_Purchase: No callback supplied to BuyItem.");
			return AM_BUY_ERROR.NO_CALLBACK;
		}
		// Refuses only while an Init is still pending without success.
		if(_initResultCallback != null && !_wasInit)
		{
			Debug.LogError("AM_Purchase: Wasn't initializated.");
			return AM_BUY_ERROR.WASNT_INIT;
		}
		_purchaseResultCallback += callback;
		// item is a position in _items.
		string id = _items[item];

		if(!string.IsNullOrEmpty(_publicKey))
		{
			GoogleIAB.purchaseProduct(id);
		}
		else
		{
			IAmazonIapV2 service = AmazonIapV2Impl.Instance;
			RequestOutput response = service.Purchase(new SkuInput(){Sku = id});
			string requestId = response.RequestId;
		}

		// Stored so failure handlers, which receive no product id, can find the item's index.
		_itemId = id;

		return AM_BUY_ERROR.OK;
	}

	private static void purchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("purchaseSucceededEvent: " + purchase.productId);

		int index = Array.FindIndex<string>(_items, delegate (string element) { return element == purchase.productId; });

		// Items at indices 0–6 and 11–20 are consumed first and reported later by the consume
		// handlers; others report now. Example: index 8 reports at once, index 12 waits, and an
		// unknown id (-1) also falls below 7.
		if(index < 7 || (index >= 11 && index < 21))
		{
			GoogleIAB.consumeProduct(purchase.productId);
		}
		else
		{
			if(_purchaseResultCallback != null)
			{
				_purchaseResultCallback(purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased, index);
			}
			_purchaseResultCallback = null;
		}
	}

	private static void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		Debug.Log("<<<purchaseCompleteAwaitingVerificationEvent\n" + purchaseData + "\n" + signature + "\n>>>purchaseCompleteAwaitingVerificationEvent");
	}

	private static void purchaseFailedEvent(string error)
	{
		Debug.Log("purchaseFailedEvent: " + error);

		int index = Array.FindIndex<string>(_items, delegate (string element) { return element == _itemId; });

		// Same index rule on the stored _itemId: for the consumed ranges the callback stays
		// pending for the consume result; otherwise failure is reported with index -1.
		if(index < 7 || (index >= 11 && index < 21))
		{
			GoogleIAB.consumeProduct(_itemId);
		}
		else
		{
			if(_purchaseResultCallback != null)
			{
				_purchaseResultCallback(false, -1);
			}
			_purchaseResultCallback = null;
		}
	}

	private static string _itemId = string.Empty;
	private static bool[] _wasBought;

	private static void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase.productId);

		int index = Array.FindIndex<string>(_items, delegate (string element) { return element == purchase.productId; });

		if(_purchaseResultCallback != null)
		{
			// With a validator set and a Purchased state, the report waits for the validator's
			// verdict and the callback is cleared inside the lambda.
			if(_validationPurchase != null && purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
			{
				_validationPurchase(purchase, (bool result) =>
				{
					_purchaseResultCallback(result, index);
					_purchaseResultCallback = null;
				});
			}
			else
			{
				_purchaseResultCallback(purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased, index);
				_purchaseResultCallback = null;
			}
		}
	}

	private static void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);

		// A failed consume reports failure with index -1.
		if(_purchaseResultCallback != null)
		{
			_purchaseResultCallback(false, -1);
		}
		_purchaseResultCallback = null;
	}

	public static bool WasBought(MelriRo_ITEM item)
	{
		// Indexes _wasBought by the item's integer value, so Init must have allocated it.
		return _wasBought[((int)item)];
	}
}
