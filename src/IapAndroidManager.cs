/*
 * Wraps the Prime31 GoogleIAB plugin in a callback-driven flow. Initialize picks a license key,
 * starts billing and polls until a billing event sets canMakePayment or 10 seconds pass.
 * GetAllProductList queries the store inventory and copies the SKUs into IAPModule's shared
 * product list. BuyProduct needs both steps done first: it re-queries inventory, consumes each
 * owned non-subscription purchase one at a time, and only then calls purchaseProduct, with the
 * outcome delivered through m_buyProductCallBack. Each step subscribes its handlers to the static
 * GoogleIABManager events before calling the plugin and unsubscribes them when a result arrives.
 */
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class IapAndroidManager
{
    /// <summary>
    /// Id from the latest BuyProductProcess; purchaseProduct is called with it once consumption is
    /// done, and GetJustBuyProductId returns it.
    /// </summary>
    string m_currentPurchaseId = string.Empty;
    /// <summary>
    /// Set from the store-entry inventory result, even when that result is null; BuyProduct fails
    /// at once while it is null.
    /// </summary>
    List<GoogleSkuInfo> products_Android;
    /// <summary>
    /// Null while the billing reply is pending, then true or false; Initialize polls until it is no
    /// longer null, and BuyProduct requires true.
    /// </summary>
    bool? canMakePayment;

    /// <summary>
    /// Kept because the inventory result arrives later through an event; invoked by whichever
    /// store-entry query handler runs.
    /// </summary>
    Action<bool> m_productListCompleteCallBack;
    /// <summary>
    /// Receives every purchase outcome, including query and consume failures routed through
    /// purchaseFailedEvent.
    /// </summary>
    Action<IapProductData> m_buyProductCallBack;

    /// <summary>
    /// BuyProductProcess returns early while this is true; both purchase outcome handlers clear it.
    /// </summary>
    bool m_isPurchasing = false;
    /// <summary>
    /// Set by consumePurchaseFailedEvent so EnumeratorConsumeAll skips purchaseProduct; ConsumeAll
    /// clears it at the start of each run.
    /// </summary>
    bool m_isConsumeError = false;
    #region 初始化流程

    public IEnumerator Initialize(Action<bool> iCompleteCallBack)
    {
        TeldatiaThread.InitTeldatiaThread();
        string _keyTwV510 = "<GOOGLE_PLAY_LICENSE_KEY_TW_V510>";
        string _keyTwReNew = "<GOOGLE_PLAY_LICENSE_KEY_TW_RENEW>";
        string _keyTwHaweii = "<GOOGLE_PLAY_LICENSE_KEY_TW_HUAWEI>";
        string _keyJp = "<GOOGLE_PLAY_LICENSE_KEY_JP>";
        string _keyAsia = "<GOOGLE_PLAY_LICENSE_KEY_ASIA>";

        string key = string.Empty;

        // The first matching version flag in this order wins; with no flag set the key stays empty
        // and init is still called with it.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            key = _keyJp;
        }
        else if (RPS_ProjectSettings.isVersion_TwOnlyR)
        {
            key = _keyTwReNew;
        }
        else if (RPS_ProjectSettings.isVersion_TwOnly)
        {
            key = _keyTwV510;
        }
        else if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
        {
            key = _keyAsia;
        }
        else
        {
            Debug.LogError("沒有對應的android Key");
        }

        // Handlers are subscribed before init so a billing reply raised during init is not missed.
        RegistSupportEvent();
        GoogleIAB.init(key);


        // Polls once per frame; if billingSupported arrives after 3 s the loop ends then and the
        // callback gets true, but past 10000 ms the handlers are removed so a late reply cannot
        // change the reported false.
        System.Diagnostics.Stopwatch _st = new System.Diagnostics.Stopwatch();
        _st.Start();
        while (canMakePayment == null)
        {
            if (_st.ElapsedMilliseconds > 10000)
            {
                RemoveInitEvent();
                canMakePayment = false;
                break;
            }

            yield return new WaitForEndOfFrame();
        }


        // Either loop exit leaves canMakePayment non-null, so Value does not throw here.
        iCompleteCallBack(canMakePayment.Value);
    }

    /// <summary>
    /// Each billing handler unsubscribes both events first, so only the first reply sets
    /// canMakePayment.
    /// </summary>
    void billingSupportedEvent_ForInitProductList()
    {
        RemoveInitEvent();
        canMakePayment = true;

        Debug.Log("billingSupportedEvent_ForInitProductList");
    }

    void billingNotSupportedEvent_ForInitProductList(string error)
    {
        RemoveInitEvent();
        canMakePayment = false;

        Debug.Log("billingNotSupportedEvent_ForInitProductList: " + error);
    }


    #endregion

    #region 戳上架SDK商品清單（進商城時使用）

    public void GetAllProductList(string[] productIds, Action<bool> iCompleteCallBack)
    {
        m_productListCompleteCallBack = iCompleteCallBack;

        // This registration also removes the purchase-flow query handlers, so one inventory result
        // is not handled by both flows.
        RegistQueryEvent_EnterStore();

        Debug.Log("GetAllProductList");
        GoogleIAB.queryInventory(productIds);
    }

    void queryInventorySucceededEvent_ForInitProductList(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        RemoveQueryEvent_EnterStore();
        // Stored before the null check, so a null skus list also makes later BuyProduct calls
        // fail.
        products_Android = skus;
        if (purchases != null && skus != null)
        {
            Debug.Log(string.Format("queryInventorySucceededEvent_ForInitProductList. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));

            Debug.Log("productListReceivedEvent. total products received: " + skus.Count);

            if (skus.Count == 0)
            {
                Debug.Log("GetAllProductList fail：skus is empty");
                m_productListCompleteCallBack(false);
            }
            else
            {
                Debug.Log("GetAllProductList success");
                // The shared list is rebuilt from scratch on each successful query.
                Singleton<IAPModule>.Ins.ProductList.Clear();
                foreach (var skuInfo in skus)
                {
                    Debug.Log(skuInfo.ToString());
                    // Price turns micros into currency units, e.g. 1990000 micros gives 1.99;
                    // Money keeps the store's formatted price string.
                    productInfo _info = new productInfo()
                    {
                        productId = skuInfo.productId,
                        MoneyType = Singleton<IAPModule>.Ins.GetMoneyType(skuInfo.priceCurrencyCode),
                        Money = skuInfo.price,
                        Currency = skuInfo.priceCurrencyCode,
                        Price = skuInfo.priceAmountMicros / 1000000d
                    };
                    Singleton<IAPModule>.Ins.ProductList.Add(_info);
                }
                // Sorts descending by the Money string, compared as text rather than as numbers.
                Singleton<IAPModule>.Ins.ProductList.Sort((x, y) => { return -(x.Money.CompareTo(y.Money)); });
                for (int i = 0; i < Singleton<IAPModule>.Ins.ProductList.Count; i++)
                {
                    Debug.Log("====SDK====>" + i + " id=" + Singleton<IAPModule>.Ins.ProductList[i].productId + " money=" + Singleton<IAPModule>.Ins.ProductList[i].Money + " price=" + Singleton<IAPModule>.Ins.ProductList[i].Price);
                }
                m_productListCompleteCallBack(true);
            }
        }
        else
        {
            Debug.Log("GetAllProductList fail：skus or purchased list is NULL");
            m_productListCompleteCallBack(false);
        }
    }


    /// <summary>
    /// Reports failure through the same stored callback the success handler uses.
    /// </summary>
    void queryInventoryFailedEvent_ForInitProductList(string error)
    {
        RemoveQueryEvent_EnterStore();

        m_productListCompleteCallBack(false);
        Debug.Log("queryInventoryFailedEvent_ForInitProductList: " + error);
    }

    #endregion

    #region 買東西
    public void BuyProduct(string iProductId, Action<IapProductData> iBuyProductCallBack)
    {
        m_buyProductCallBack = iBuyProductCallBack;
        try
        {

            // Requires a successful Initialize and a completed GetAllProductList; otherwise fails
            // at once and unsubscribes all handlers.
            if (products_Android == null || canMakePayment != true)
            {
                iBuyProductCallBack(IapProductData.CreateFailureIapProduct("Android products list is null", string.Empty));

                Remove();

                return;
            }

            BuyProductProcess(iProductId);
        }
        catch (Exception e)
        {
            Debug.Log("BuyProduct Error：" + e.ToString());

            string _error = e.ToString();
            // Keeps at most the first 255 characters of the exception text.
            iBuyProductCallBack(IapProductData.CreateFailureIapProduct(_error.Substring(0, Math.Min(255, _error.Length)), string.Empty));
        }
       
    }

    void BuyProductProcess(string id)
    {
        if (m_isPurchasing)
            return;

        m_isPurchasing = false;

        m_currentPurchaseId = id;

        // Re-queries every known SKU id so owned items can be found and consumed before buying
        // again.
        QueryAllProductList_ForComsume(products_Android.Select(x => x.productId).ToArray());
    }

    public string GetJustBuyProductId()
    {
        return m_currentPurchaseId;
    }

    /// <summary>
    /// Subscribes the whole purchase handler group: the query result starts ConsumeAll, which ends
    /// in purchaseProduct.
    /// </summary>
    void QueryAllProductList_ForComsume(string[] productIds)
    {
        RegistPurchaseProcessEvent();

        Debug.Log("QueryAllProductList_ForComsume");
        GoogleIAB.queryInventory(productIds);
    }

    #region 查詢到購買流程中的所有商品清單（檢查是否有未Consume的商品）
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        // Only the query handlers are removed; the consume and purchase handlers stay subscribed
        // for the rest of the flow.
        RemovePurchaseQueryInventoryEvent();

        if (purchases != null && skus != null)
        {
            Debug.Log(string.Format("queryInventorySucceededEvent. total purchases(won): {0}, total skus: {1}", purchases.Count, skus.Count));

            if (skus.Count == 0)
            {
                Debug.Log("On queryInventory fail , 後台skus list is empty");
                purchaseFailedEvent("On queryInventory , 後台skus list is empty", -1);
            }
            else
            {
                // Keeps owned purchases whose SKU is not of type "subs"; with owned "gem_100"
                // (inapp) and "vip" (subs), only gem_100 is consumed.
                var notSubProducts = skus.Where(x => x.type != "subs");
                ConsumeAll(purchases.Where(x => notSubProducts.FirstOrDefault(y => y.productId == x.productId) != null).ToList());
            }
        }
        else
        {
            Debug.Log("On queryInventory ,  skus or purchased list is NULL");
            purchaseFailedEvent("On queryInventory ,  skus or purchased list is NULL", -1);
        }
    }

    /// <summary>
    /// Routed through purchaseFailedEvent so the caller gets the failure with code -1.
    /// </summary>
    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("On queryInventory ,queryInventoryFailedEvent: " + error);
        purchaseFailedEvent("On queryInventory ,queryInventoryFailedEvent: " + error, -1);
        RemovePurchaseQueryInventoryEvent();
    }
    #endregion

    #region 把所有未Consume的商品進行Consume

    /// <summary>
    /// Work queue shared by EnumeratorConsumeAll and ConsumeLast, consumed from its end;
    /// consumePurchaseFailedEvent replaces it with an empty list.
    /// </summary>
    List<GooglePurchase> m_waittingForConsumeList = new List<GooglePurchase>();
    void ConsumeAll(List<GooglePurchase> purchases)
    {
        Debug.Log("ConsumeAll");

        m_isConsumeError = false;

        // Nothing owned to consume, so the purchase starts right away.
        if (purchases.Count == 0)
        {
            m_waittingForConsumeList = new List<GooglePurchase>();
            GoogleIAB.purchaseProduct(m_currentPurchaseId);
        }
        else
        {
            m_waittingForConsumeList = purchases;
            TeldatiaThread.Start(EnumeratorConsumeAll());
        }

        
    }

    /// <summary>
    /// Detects progress by the list shrinking: with 2 items it records index 1, starts ConsumeLast
    /// and waits until Count is 1, then index 0 until Count is 0; a consume failure empties the
    /// list, which also ends both loops.
    /// </summary>
    IEnumerator EnumeratorConsumeAll()
    {
        int currentConsumeIndex = 0;
        while (m_waittingForConsumeList.Count != 0)
        {
            currentConsumeIndex = m_waittingForConsumeList.Count - 1;
            TeldatiaThread.Start(ConsumeLast());
            while (currentConsumeIndex == m_waittingForConsumeList.Count - 1)
            {
                yield return new WaitForEndOfFrame();
                if (m_waittingForConsumeList.Count == 0)
                    break;
            }
        }

        yield return new WaitForEndOfFrame();

        // After a consume failure the caller already got a failure result, so no purchase is
        // started.
        if (!m_isConsumeError)
        {
            GoogleIAB.purchaseProduct(m_currentPurchaseId);
        }
    }

    /// <summary>
    /// Raised by ConsumeLast and cleared by either consume handler.
    /// </summary>
    bool IsWaittingConsume = false;
    /// <summary>
    /// Consumes the last queued item, waits for a consume reply to clear IsWaittingConsume, then
    /// drops that item; the Count check covers the failure handler having replaced the list with an
    /// empty one.
    /// </summary>
    IEnumerator ConsumeLast()
    {
        IsWaittingConsume = true;
        GoogleIAB.consumeProduct(m_waittingForConsumeList[m_waittingForConsumeList.Count - 1].productId);

        while (IsWaittingConsume)
        {
            yield return new WaitForEndOfFrame();
        }

        if (m_waittingForConsumeList.Count != 0)
            m_waittingForConsumeList.RemoveAt(m_waittingForConsumeList.Count - 1);

        yield return new WaitForEndOfFrame();
    }

    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent");

        IsWaittingConsume = false;
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);

        IsWaittingConsume = false;

        m_isConsumeError = true;

        m_waittingForConsumeList = new List<GooglePurchase>();

        purchaseFailedEvent("On consumePurchaseFailedEvent: " + error, -1);
    }
    #endregion 

    #region 正确執行購買流程

    /// <summary>
    /// Passes the signature, original JSON and order id from the store to the caller.
    /// </summary>
    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        m_buyProductCallBack(IapProductData.CreateSucessIapProduct(purchase.signature, purchase.originalJson, purchase.orderId));
        m_isPurchasing = false;
    }


    /// <summary>
    /// Appends the response code; internal failures use -1.
    /// </summary>
    void purchaseFailedEvent(string error, int response)
    {
        m_buyProductCallBack(IapProductData.CreateFailureIapProduct(error + ",code：" + response, string.Empty));
        m_isPurchasing = false;
    }

    /// <summary>
    /// Subscribed with the other purchase handlers but ignores the event.
    /// </summary>
    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
    }

    /// <summary>
    /// Unsubscribes all three handler groups; removing a handler that is not subscribed leaves the
    /// event unchanged.
    /// </summary>
    public void Remove()
    {
        Debug.Log("Remove");

        RemoveInitEvent();

        RemovePurchaseProcessEvent();

        RemoveQueryEvent_EnterStore();
    }

    #endregion

    #endregion

    #region 事件監聽切換

    void RegistSupportEvent()
    {
        Debug.Log("RegistSupportEvent");
        GoogleIABManager.billingSupportedEvent += new System.Action(billingSupportedEvent_ForInitProductList);
        GoogleIABManager.billingNotSupportedEvent += new System.Action<string>(billingNotSupportedEvent_ForInitProductList);
    }

    void RemoveInitEvent()
    {
        Debug.Log("RemoveInitEvent");
        // Removal with a new delegate works because delegates with the same target and method
        // compare equal.
        GoogleIABManager.billingSupportedEvent -= new System.Action(billingSupportedEvent_ForInitProductList);
        GoogleIABManager.billingNotSupportedEvent -= new System.Action<string>(billingNotSupportedEvent_ForInitProductList);
    }

    void RegistQueryEvent_EnterStore()
    {
        Debug.Log("RegistQueryEvent_EnterStore");
        RemovePurchaseQueryInventoryEvent();
        GoogleIABManager.queryInventorySucceededEvent += new System.Action<List<GooglePurchase>, List<GoogleSkuInfo>>(queryInventorySucceededEvent_ForInitProductList);
        GoogleIABManager.queryInventoryFailedEvent += new System.Action<string>(queryInventoryFailedEvent_ForInitProductList);
    }

    void RemoveQueryEvent_EnterStore()
    {
        Debug.Log("RemoveQueryEvent_EnterStore");
        GoogleIABManager.queryInventorySucceededEvent -= new System.Action<List<GooglePurchase>, List<GoogleSkuInfo>>(queryInventorySucceededEvent_ForInitProductList);
        GoogleIABManager.queryInventoryFailedEvent -= new System.Action<string>(queryInventoryFailedEvent_ForInitProductList);
    }

    void RegistPurchaseProcessEvent()
    {
        // Clearing first keeps repeated purchases from stacking duplicate subscriptions.
        RemovePurchaseProcessEvent();

        Debug.Log("RegistPurchaseProcessEvent");
        GoogleIABManager.queryInventorySucceededEvent += new System.Action<List<GooglePurchase>, List<GoogleSkuInfo>>(queryInventorySucceededEvent);
        GoogleIABManager.queryInventoryFailedEvent += new System.Action<string>(queryInventoryFailedEvent);
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += new System.Action<string, string>(purchaseCompleteAwaitingVerificationEvent);
        GoogleIABManager.purchaseSucceededEvent += new System.Action<GooglePurchase>(purchaseSucceededEvent);
        GoogleIABManager.purchaseFailedEvent += new System.Action<string, int>(purchaseFailedEvent);
        GoogleIABManager.consumePurchaseSucceededEvent += new System.Action<GooglePurchase>(consumePurchaseSucceededEvent);
        GoogleIABManager.consumePurchaseFailedEvent += new System.Action<string>(consumePurchaseFailedEvent);
    }

    void RemovePurchaseProcessEvent()
    {
        Debug.Log("RemovePurchaseProcessEvent");
        GoogleIABManager.queryInventorySucceededEvent -= new System.Action<List<GooglePurchase>, List<GoogleSkuInfo>>(queryInventorySucceededEvent);
        GoogleIABManager.queryInventoryFailedEvent -= new System.Action<string>(queryInventoryFailedEvent);
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= new System.Action<string, string>(purchaseCompleteAwaitingVerificationEvent);
        GoogleIABManager.purchaseSucceededEvent -= new System.Action<GooglePurchase>(purchaseSucceededEvent);
        GoogleIABManager.purchaseFailedEvent -= new System.Action<string, int>(purchaseFailedEvent);
        GoogleIABManager.consumePurchaseSucceededEvent -= new System.Action<GooglePurchase>(consumePurchaseSucceededEvent);
        GoogleIABManager.consumePurchaseFailedEvent -= new System.Action<string>(consumePurchaseFailedEvent);
    }

    /// <summary>
    /// Leaves the consume and purchase handlers subscribed.
    /// </summary>
    void RemovePurchaseQueryInventoryEvent()
    {
        GoogleIABManager.queryInventorySucceededEvent -= new System.Action<List<GooglePurchase>, List<GoogleSkuInfo>>(queryInventorySucceededEvent);
        GoogleIABManager.queryInventoryFailedEvent -= new System.Action<string>(queryInventoryFailedEvent);
    }
    #endregion

    #region 轉接介面

    /// <summary>
    /// Null until the store-entry query has returned.
    /// </summary>
    public List<GoogleSkuInfo> GetGoogleSkuInfo()
    {
        return products_Android;
    }

    public void SaveIapState(IapProductData iIapProductData)
    {
    }

    /// <summary>
    /// Always reports no pending data, with a null out value.
    /// </summary>
    public bool IsLastIapNotSentToServer(out IapProductData iIapProductData)
    {
        iIapProductData = null;
        return false;

    }


    /// <summary>
    /// Ignores the products and runs the callback at once when one is given.
    /// </summary>
    public void OnInitialProducts(IEnumerable<IAPproduct> iIAPproduct, Action iInitialedCallback)
    {
        if (iInitialedCallback != null)
        {
            Action _onInitialProductCallback = iInitialedCallback;
            iInitialedCallback = null;

            _onInitialProductCallback();
        }
    }

    #endregion
}
