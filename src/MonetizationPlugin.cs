/*
 * A static facade for in-app payments, tariff lookup, transaction checks and statistics logging,
 * whose members all return fixed results without calling native code. Payment calls return an
 * empty string, tariff lookups and the payment-method list return null, boolean checks return
 * false, transaction queries return a new empty list, and the void methods do nothing. No state is
 * kept between calls, so they can be made in any order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MonetizationPlugin
{
    /// <summary>
    /// Returns at once on any platform other than Android; on Android it also ends with no further
    /// work.
    /// </summary>
    public static void Init(string promotionId)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
    }

    /// <summary>
    /// The Obsolete attribute makes the compiler warn callers of this overload; it returns the same
    /// empty string as the current overload.
    /// </summary>
    [Obsolete("This method is deprecated. Use GooglaInAppPay method instead")]
    public static string GoogleAppInPay(string productId, string metaInfo)
    {
        return string.Empty;
    }

    [Obsolete("This method is deprecated. Use GooglaInAppPay method instead")]
    public static string GoogleAppInPay(string productId, string productName, string metaInfo)
    {
        return string.Empty;
    }

    public static string GoogleInAppPay(string productId, string productName, string metaInfo)
    {
        return string.Empty;
    }

    public static string PayPalPay(int amount, string currency, string metaInfo, string applicationName, string goodName)
    {
        return string.Empty;
    }

    [Obsolete("This method is deprecated. Use SmsPay method with productName specified instead")]
    public static string SmsPay(string currency, int price, string metaInfo)
    {
        return string.Empty;
    }

    public static string SmsPay(string currency, int price, string productName, string metaInfo)
    {
        return string.Empty;
    }

    public static string AmazonPay(string productId, string productName, string metaInfo)
    {
        return string.Empty;
    }

    public static string SamsungPay(string groupId, string productId, string productName, string metaInfo)
    {
        return string.Empty;
    }

    /// <summary>
    /// Returns null, so callers must check the result before reading any Tariff member.
    /// </summary>
    public static Tariff FindNearestTariff(string currency, int price)
    {
        return null;
    }

    public static bool HasTariffs()
    {
        return false;
    }

    public static Tariff FindNearestTariffWithRate(string currency, int price, int rateMin, int rateMax)
    {
        return null;
    }

    public static bool IsPaymentMethodAvailable(PaymentMethod method)
    {
        return false;
    }
    
    public static PaymentMethod[] GetAvailablePaymentMethods()
    {
        // Returns null rather than an empty array, so a foreach over the result would throw
        // NullReferenceException.
        return null;
    }
    
    public static bool CheckTransaction(string transactionId)
    {
        return false;
    }

    public static bool CheckTransactionByMetaInfo(string arg)
    {
        return false;
    }

    public static bool CheckTransactionLocallyByMetaInfo(string arg)
    {
        return false;
    }

    public static bool IsSmsPaidByGuid(string arg)
    {
        return false;
    }

    public static void CreateStatLog()
    {
    }

    public static void StatLogSendOnRefferer(string refParam)
    {
    }

    public static void StatLogSendOnStart()
    {
    }

    public static void UnregisterListener()
    {
    }

    public static bool ConfirmTransaction(string transactionId)
    {
        return false;
    }

    /// <summary>
    /// Each call builds a new list, so a caller that changes it does not affect later results.
    /// </summary>
    public static List<TransactionInfo> GetLostMoneyCharged()
    {
        return new List<TransactionInfo>();
    }

    public static List<TransactionInfo> GetLostConfirmations()
    {
        return new List<TransactionInfo>();
    }

    public static List<TransactionInfo> GetAllTransactions()
    {
        return new List<TransactionInfo>();
    }

    /// <summary>
    /// The javaList argument is not read; the result is always a new empty list.
    /// </summary>
    private static List<TransactionInfo> CreateTransactionList(AndroidJavaObject javaList)
    {
        return new List<TransactionInfo>();
    }
}
