// Stand-in for the Amazon In-App Purchasing v2 plug-in (com.amazon.device.iap.cpt): called members only;
// a purchase answers FAILED unless a test sets AmazonIapV2Impl.answerPaid; purchase updates answer SUCCESSFUL
// with no receipts; product data answers each asked SKU with a blank price. Answers come, as from the store,
// on the next frame through the added listeners.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.amazon.device.iap.cpt {
	public class AmazonException : Exception {
		public AmazonException(string message) : base(message) {
		}
	}

	public class SkuInput {
		public string Sku;
	}

	public class SkusInput {
		public List<string> Skus;
	}

	public class ResetInput {
		public bool Reset;
	}

	public class NotifyFulfillmentInput {
		public string ReceiptId;
		public string FulfillmentResult;
	}

	public class RequestOutput {
		public string RequestId;
	}

	public class PurchaseReceipt {
		public string ReceiptId;
		public long CancelDate;
		public long PurchaseDate;
		public string Sku;
		public string ProductType;
	}

	public class PurchaseResponse {
		public string RequestId;
		public PurchaseReceipt PurchaseReceipt;
		public string Status;
	}

	public class GetPurchaseUpdatesResponse {
		public string RequestId;
		public List<PurchaseReceipt> Receipts;
		public string Status;
		public bool HasMore;
	}

	public class ProductData {
		public string Price;
	}

	public class GetProductDataResponse {
		public Dictionary<string, ProductData> ProductDataMap;
	}

	public class GetUserDataResponse {
	}

	// The listener delegates of the plug-in (PurchaseResponseDelegate...) are declared in the game's
	// assembly, so listeners are taken as Actions of the same shape.
	public interface IAmazonIapV2 {
		RequestOutput Purchase(SkuInput skuInput);
		RequestOutput GetPurchaseUpdates(ResetInput resetInput);
		RequestOutput GetProductData(SkusInput skusInput);
		void NotifyFulfillment(NotifyFulfillmentInput notifyFulfillmentInput);
		void AddPurchaseResponseListener(Action<PurchaseResponse> responseDelegate);
		void AddGetPurchaseUpdatesResponseListener(Action<GetPurchaseUpdatesResponse> responseDelegate);
		void AddGetProductDataResponseListener(Action<GetProductDataResponse> responseDelegate);
	}

	public class AmazonIapV2Impl : IAmazonIapV2 {
		// Set only by a test's own call: purchases then answer SUCCESSFUL with a receipt.
		public static bool answerPaid = false;

		private static AmazonIapV2Impl _instance;
		private static int _lastId = 0;

		private event Action<PurchaseResponse> _purchaseListeners;
		private event Action<GetPurchaseUpdatesResponse> _updatesListeners;
		private event Action<GetProductDataResponse> _productDataListeners;

		public static IAmazonIapV2 Instance {
			get {
				if (_instance == null) {
					_instance = new AmazonIapV2Impl();
				}
				return _instance;
			}
		}

		private static string NextId() {
			_lastId++;
			return _lastId.ToString();
		}

		public RequestOutput Purchase(SkuInput skuInput) {
			RequestOutput output = new RequestOutput();
			output.RequestId = NextId();
			PurchaseResponse response = new PurchaseResponse();
			response.RequestId = output.RequestId;
			if (answerPaid) {
				PurchaseReceipt receipt = new PurchaseReceipt();
				receipt.ReceiptId = "receipt" + output.RequestId;
				receipt.PurchaseDate = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
				receipt.Sku = skuInput.Sku;
				receipt.ProductType = "CONSUMABLE";
				response.PurchaseReceipt = receipt;
				response.Status = "SUCCESSFUL";
			} else {
				response.Status = "FAILED";
			}
			Debug.Log("[AmazonIap] Purchase " + skuInput.Sku + ": " + response.Status);
			StoreAnswers.Add(() => {
				if (_purchaseListeners != null) {
					_purchaseListeners(response);
				}
			});
			return output;
		}

		/// <summary>
		/// Reset is only logged: the real plug-in returns the whole purchase history when it is
		/// true and only the changes since the last call when it is false, while here the list of
		/// receipts is empty either way.
		/// </summary>
		public RequestOutput GetPurchaseUpdates(ResetInput resetInput) {
			RequestOutput output = new RequestOutput();
			output.RequestId = NextId();
			GetPurchaseUpdatesResponse response = new GetPurchaseUpdatesResponse();
			response.RequestId = output.RequestId;
			response.Receipts = new List<PurchaseReceipt>();
			response.Status = "SUCCESSFUL";
			response.HasMore = false;
			Debug.Log("[AmazonIap] GetPurchaseUpdates reset=" + resetInput.Reset);
			StoreAnswers.Add(() => {
				if (_updatesListeners != null) {
					_updatesListeners(response);
				}
			});
			return output;
		}

		public RequestOutput GetProductData(SkusInput skusInput) {
			RequestOutput output = new RequestOutput();
			output.RequestId = NextId();
			GetProductDataResponse response = new GetProductDataResponse();
			response.ProductDataMap = new Dictionary<string, ProductData>();
			foreach (string sku in skusInput.Skus) {
				ProductData data = new ProductData();
				data.Price = string.Empty;
				response.ProductDataMap[sku] = data;
			}
			Debug.Log("[AmazonIap] GetProductData " + string.Join(", ", skusInput.Skus));
			StoreAnswers.Add(() => {
				if (_productDataListeners != null) {
					_productDataListeners(response);
				}
			});
			return output;
		}

		/// <summary>
		/// This only logs, while the real plug-in reports the receipt's fulfillment result to the
		/// Amazon Appstore.
		/// </summary>
		public void NotifyFulfillment(NotifyFulfillmentInput notifyFulfillmentInput) {
			Debug.Log("[AmazonIap] NotifyFulfillment " + notifyFulfillmentInput.ReceiptId + " " + notifyFulfillmentInput.FulfillmentResult);
		}

		public void AddPurchaseResponseListener(Action<PurchaseResponse> responseDelegate) {
			_purchaseListeners += responseDelegate;
		}

		public void AddGetPurchaseUpdatesResponseListener(Action<GetPurchaseUpdatesResponse> responseDelegate) {
			_updatesListeners += responseDelegate;
		}

		public void AddGetProductDataResponseListener(Action<GetProductDataResponse> responseDelegate) {
			_productDataListeners += responseDelegate;
		}
	}
}
