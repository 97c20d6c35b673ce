/*
 * Declares one delegate per response type, each taking that response object. Also declares
 * IDelegator, whose implementers are told of success, with or without a string-keyed dictionary
 * payload, or of failure through an AmazonException.
 */
using System.Collections.Generic;

namespace com.amazon.device.iap.cpt {
    #region delegates

    public delegate void PurchaseResponseDelegate(PurchaseResponse eventName);

    public delegate void GetUserDataResponseDelegate(GetUserDataResponse eventName);

    public delegate void GetProductDataResponseDelegate(GetProductDataResponse eventName);

    public delegate void GetPurchaseUpdatesResponseDelegate(GetPurchaseUpdatesResponse eventName);

    #endregion

    public interface IDelegator {
        void ExecuteSuccess();

        void ExecuteSuccess(Dictionary<string, object> objDict);

        void ExecuteError(AmazonException e);
    }
}
