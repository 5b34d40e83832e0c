/*
 * Holds in-app purchase data. IapProductData records the outcome of one purchase and is built
 * through its two factory methods. productInfo, IapProductType and IAPproduct are plain field
 * holders with no behavior.
 */
using System;
using com.teldatia.game.protobuf;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class productInfo
{
    public string productId;
    public string MoneyType;
    public string Money;
    public string Currency;
    public double Price;
}

public class IapProductData
{
    public bool IsSuccess;
    public bool IsSendToSever;
    public string PlayerID;
    public string Signature = string.Empty;
    public string OriginalJson = string.Empty;
    public string OrderID = string.Empty;
    public string ChargeID = string.Empty;

    /// <summary>
    /// Marks the result as successful and copies the three store values. PlayerID, ChargeID and
    /// IsSendToSever are left at their defaults.
    /// </summary>
    public static IapProductData CreateSucessIapProduct(string iSignature, string iOriginalJson, string iOrderID)
    {
        Debug.Log("IAPModule, at line 986, IapProduct, iSignature : " + iSignature +
                ", iOriginalJson : " + iOriginalJson + ", iOrderID : " + iOrderID);
        return new IapProductData
        {
            IsSuccess = true,
            Signature = iSignature,
            OriginalJson = iOriginalJson,
            OrderID = iOrderID
        };
    }

    /// <summary>
    /// On failure OriginalJson carries the reason instead of a receipt. It falls back to
    /// RPS_Const.NullSetting when the reason is null or empty, and OrderID is always
    /// RPS_Const.NullSetting.
    /// </summary>
    public static IapProductData CreateFailureIapProduct(string iSignature, string iFailReason = "")
    {
        Debug.LogError("IAPModule, at line 998, FailureIap, iSignature : " + iSignature);
        return new IapProductData
        {
            IsSuccess = false,
            Signature = iSignature,
            OriginalJson = string.IsNullOrEmpty(iFailReason) ? RPS_Const.NullSetting : iFailReason,
            OrderID = RPS_Const.NullSetting
        };
    }
}

public class IapProductType
{
    public CashItemClass CashItemServerClz;
    public SubscriptionClass SubscriptionServerClz;
    public GiftInfoClass GiftInfoServerClz;
    public IAPModule.eGiftFrom giftFrom;
}

public class IAPproduct
{
    public string ProductID;
    public int Type;
    public string ProductName;
}
