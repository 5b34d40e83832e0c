/*
 * Wraps Unity IAP for the game: it initializes the store with a product list, fills IAPModule's
 * product list with localized prices, starts purchases and turns the store's callbacks into
 * IapProductData results for one waiting caller. OnInitialProducts hands this object to
 * UnityPurchasing.Initialize, and the store then answers through OnInitialized or
 * OnInitializeFailed, both ending in ExecuteInitialCallBack. BuyProduct closes the network socket
 * and calls InitiatePurchase, and ProcessPurchase or OnPurchaseFailed later reach
 * ExecuteBuyProductCallBack. That method saves the result to PlayerPrefs, reconnects, and only
 * then hands it to the buyer's callback. Two bool locks track a running initialization and a
 * running purchase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

/// <summary>
/// Unity IAP 的管理器，獨立出來讓其他專案可直接使用。
/// </summary>
public class UnityIapManager : IStoreListener
{
    /// <summary>
    /// Created once, when the class is first used; the private constructor keeps other code from
    /// making more.
    /// </summary>
    public static UnityIapManager Ins = new UnityIapManager();
    
    // Class Base Data    
    private IStoreController m_controller;                      // 第三方眼中的商店 - Unity IAP's controller
    private IExtensionProvider m_extensions;                    // The Unity Purchasing system.
    /// <summary>
    /// Keeps its default value until OnInitializeFailed stores a reason, and BuyProduct reports its
    /// text when no controller is held.
    /// </summary>
    private InitializationFailureReason m_eErr_InitializationFailure = default(InitializationFailureReason);
    private Action m_initialedCallback;

    // Lock System
    private bool m_isInitiating;                                // Lock System : For is Initiating
    /// <summary>
    /// Set by OnPurchasing and cleared in ExecuteBuyProductCallBack.
    /// </summary>
    private bool m_isPurchasing;                                // Lock System : For is Purchasing   
    /// <summary>
    /// Held only until ExecuteBuyProductCallBack runs it, then set to null so each result reaches
    /// it once.
    /// </summary>
    private Action<IapProductData> m_BuyProductCallBack;        // Call back when Shop buy product complete!
    /// <summary>
    /// Set when a purchase starts and never cleared, so GetJustBuyProductId keeps returning the
    /// last id asked for.
    /// </summary>
    private string m_currentPurchaseId;

    private UnityIapManager() { }
    #region IStoreListener : 儲值回覆
    public void OnInitialized(IStoreController iController, IExtensionProvider iExtensions)
    {
        // Both are stored before the product loop, so IsInitial turns true even if reading the
        // products throws.
        m_controller = iController;
        m_extensions              = iExtensions;
        try
        {
            ProductCollection sTempProductCollection = iController.products;
            foreach (Product sTempProduct in sTempProductCollection.all)
            {
                productInfo tempProductInfo = new productInfo()
                {
                    productId = sTempProduct.definition.id,
                    MoneyType = Singleton<IAPModule>.Ins.GetMoneyType(sTempProduct.metadata.isoCurrencyCode),
                    Money = sTempProduct.metadata.localizedPriceString,
                    Currency = sTempProduct.metadata.isoCurrencyCode,
                    Price = (double)sTempProduct.metadata.localizedPrice
                };
                // A product whose localized price string is empty is left out of the list.
                if (!string.IsNullOrEmpty(tempProductInfo.Money))
                {
                    Singleton<IAPModule>.Ins.ProductList.Add(tempProductInfo);
                    Debug.Log("====SDK====> id=" + tempProductInfo.productId + ", money=" + tempProductInfo.Money + ", price=" + tempProductInfo.Price);
                }
            }
            // (2)Sorting By Money
            Singleton<IAPModule>.Ins.ProductList.Sort(
                (x, y) =>
                {
                    // 逆排序
                    return -x.Money.CompareTo(y.Money);
                });
        }
        catch (Exception tempEx)
        {
            // The error is only logged; the init callback below still runs and the products read
            // before the throw stay in the list.
            Debug.LogError("message : " + tempEx.Message + ", track : " + tempEx.StackTrace + ", source : " + tempEx.Source);
        }
        ExecuteInitialCallBack();
    }

    /// <summary>
    /// Called by Unity IAP instead of OnInitialized; the controller stays null, so BuyProduct will
    /// fail with this stored reason.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason iError)
    {
        Debug.LogError("UnityIapManager.cs at line 65 OnInitializeFailed, " + iError);
        m_eErr_InitializationFailure = iError;
        ExecuteInitialCallBack();
    }

    public void OnPurchaseFailed(Product iProduct, PurchaseFailureReason iFailureReason)
    {
        // A user cancel passes an empty reason, and any other failure reason passes a location
        // text.
        ExecuteErrPurcharseMsg(
            "Failed Reason : " + iFailureReason,
            (iFailureReason != PurchaseFailureReason.UserCancelled) ? "UnityIapManager.cs at line 72, OnPurchaseFailed." : string.Empty);
    }
        
    /// <summary>
    /// 通知儲值(Google Store)
    /// </summary>
    /// <returns></returns>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs iArgs_Purchase)
    {
        // The Unity IAP receipt is JSON with Store, TransactionID and Payload, and Payload is
        // itself a JSON string that needs a second Deserialize.
        UnityIapManager.PurchaseReceipt sTempPurchaseReceipt = JsonFx.Json.JsonReader.Deserialize<UnityIapManager.PurchaseReceipt>(iArgs_Purchase.purchasedProduct.receipt);
        string sTempSignature = String.Empty;
        string sTempOriginalJson = String.Empty;
        string sTempOrderId = RPS_Const.NullSetting;

        // The payload is read as Google's shape, with the purchase json and its signature, and the
        // order id comes from the outer TransactionID.
        UnityIapManager.GooglePayload sTempPurchaseReceipt_Payload = JsonFx.Json.JsonReader.Deserialize<UnityIapManager.GooglePayload>(sTempPurchaseReceipt.Payload);
        sTempSignature = sTempPurchaseReceipt_Payload.signature;
        sTempOriginalJson = sTempPurchaseReceipt_Payload.json;
        sTempOrderId = sTempPurchaseReceipt.TransactionID;

        // Complete tells Unity IAP the purchase is finished, so it is not sent again; the data is
        // saved to PlayerPrefs inside this call for a later resend.
        ExecuteBuyProductCallBack(IapProductData.CreateSucessIapProduct(sTempSignature, sTempOriginalJson, sTempOrderId));

        // 判斷回復： PurchaseComplete = Get 回復
        return PurchaseProcessingResult.Complete;
    }

    private class PurchaseReceipt
    {
        public string Store;
        public string TransactionID;
        public string Payload;
    }

    private class GooglePayload
    {
        public string json;
        public string signature;
    }
    #endregion


    #region API
    /// <summary>
    /// 未在初始化中，且已取得controller與extensions時，視為已初始化
    /// </summary>
    public bool IsInitial()
    {
        // Remove nulls the controller and extensions, so it makes this false again and the next
        // OnInitialProducts runs a new initialization.
        return (m_isInitiating == false) && (m_controller != null) && (m_extensions != null);
    }

    /// <summary>
    /// 執行初始化操作
    /// 說明： 此部分主要是獨立用的。
    /// </summary>
    public void OnInitialProducts(
        IEnumerable<IAPproduct>     iIAPproduct,
        Action                           iInitialedCallback)
    {
        // IsInitial is false while an initialization is still running. Once a controller and
        // extensions are held the products stand, and the caller goes on at once.
        if (IsInitial())
        {
            iInitialedCallback();
            return;
        }
        //
        OnLock(ref m_isInitiating);
        // Kept until ExecuteInitialCallBack runs and clears it.
        m_initialedCallback = iInitialedCallback;
        var m_builderController = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        SetPublicKey(m_builderController);
        string vendor = (RPS_ProjectSettings.IsChannel_AppleStore()) ? "AppleAppStore" : "GooglePlay";
        // (2)AddProduct(商品資料)
        foreach (IAPproduct product in iIAPproduct)
        {
            // IAPproduct.Type is cast straight to ProductType, so its numbers must match that
            // enum.
            m_builderController.AddProduct(product.ProductID, (ProductType)product.Type);
        }
        // Returns before the store answers; the lock stays on until OnInitialized or
        // OnInitializeFailed calls ExecuteInitialCallBack.
        UnityPurchasing.Initialize(this, m_builderController);
    }

    private void SetPublicKey(ConfigurationBuilder iBilder)
    {
        if (RPS_ProjectSettings.IsChannel_GoogleStore())
        {
            //public key
            string secondPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_SECOND";
            //public key
            string twPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_TW";
            //public key
            string twROnlyPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_TW_R";
            //public key
            string sejpPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_JP";
            //public key
            string seaPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_SEA";
            string key = string.Empty;

            // The first matching version flag picks the key; if none matches, key stays empty and
            // only an error is logged, so no key is set.
            if (RPS_ProjectSettings.isVersion_JpOnlyJ)
            { 
                key = sejpPublicKey;
            }
            else if (RPS_ProjectSettings.isVersion_TwOnlyR)
            {
                key = twPublicKey;
            }
            else if (RPS_ProjectSettings.isVersion_TwOnly)
            {
                key = secondPublicKey;
            }
            else if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
            {
                key = seaPublicKey;
            }


            if (!String.IsNullOrEmpty(key))
            {
                //設定靠北Google的public key
                iBilder.Configure<IGooglePlayConfiguration>().SetPublicKey(key);
            }
            else
            {
                Debug.LogError("沒有對應的android Key");
            }
        }
    }
    #endregion

    #region 第三方SDK在後端的基本API

    #region 初始化 + 取得query productId後的產品列表API
    /// <summary>
    /// Runs as a coroutine that waits one frame and then always reports true; no store work is done
    /// here.
    /// </summary>
    public IEnumerator Initialize(Action<bool> iCompleteCallBack)
    {
        yield return null;
        if (iCompleteCallBack != null)
        {
            iCompleteCallBack.Invoke(true);
        }
    }

    /// <summary>
    /// Ignores productIds and reports true at once; products are loaded through OnInitialProducts.
    /// </summary>
    public void GetAllProductList(string[] productIds, Action<bool> iCompleteCallBack)
    {
        if (iCompleteCallBack != null)
        {
            iCompleteCallBack.Invoke(true);
        }
    }
    #endregion

    #region 儲值
    public string GetJustBuyProductId()
    {
        return m_currentPurchaseId;
    }
    #endregion

    #region Remove
    public void Remove()
    {
        // Set Null String
        UnityIapManager.Ins.m_controller = null;
        // Goes through the static instance, so this clears the singleton's store objects whichever
        // object it is called on.
        UnityIapManager.Ins.m_extensions = null;
    }
    #endregion
    
    #endregion

    #region Base Function

    #region Lock System
    private void OnPurchasing(Action<IapProductData> iBuyProductCallBack)
    {
        OnLock(ref m_isPurchasing);
        m_BuyProductCallBack = iBuyProductCallBack;
    }
    private void OffPurchasing()
    {
        OffLock(ref m_isPurchasing);
    }
    /// <summary>
    /// Takes the flag by ref so one helper can set either m_isInitiating or m_isPurchasing.
    /// </summary>
    private void OnLock(ref bool iState)
    {
        iState = true;
    }
    private void OffLock(ref bool iState)
    {
        iState = false;
    }
    #endregion


    #endregion

    #region Function Publish

    #region 儲值
    public void BuyProduct(string iProductId, Action<IapProductData> iBuyProductCallBack)
    {
        // Null and empty ids are reported separately, each through the failure path.
        if (!String.IsNullOrEmpty(iProductId))
        {
            if (m_controller != null)
            {
                //有些第三方會監聽斷線(Disconnect):中斷IAP
                //因此我們當進入刷幣的時候中斷對Pubsub的通訊
                Singleton<NetWorkModule>.Ins.CloseSocket();
                // 進入讀取
                OnPurchasing(iBuyProductCallBack);
                // The socket is closed above before the purchase starts, and
                // ExecuteBuyProductCallBack reconnects it before the caller hears the result.
                m_currentPurchaseId = iProductId;
                m_controller.InitiatePurchase(iProductId);
            }
            else
            {
                ExecuteErrPurcharseMsg("UnityIapManager.cs at line 251, OnPurchaseFailed.", m_eErr_InitializationFailure.ToString());
            }
        }
        else if (iProductId != null)
            ExecuteErrPurcharseMsg("UnityIapManager.cs at line 254, OnPurchaseFailed.", "iProductId is empty string!");
        else
            ExecuteErrPurcharseMsg("UnityIapManager.cs at line 256, OnPurchaseFailed.", "iProductId is null string!");

    }
    #endregion

    #region 儲值狀態管理

    /// <summary>
    /// Only one record is kept; each SaveIapState call overwrites the previous one.
    /// </summary>
    private const string KEY_IapProductData = "LastIapProduct";

    public void SaveIapState(IapProductData iIapProductData)
    {
        // (1): 設定資料附註使用者的ID
        iIapProductData.PlayerID = Singleton<PlayerModule>.Ins.playerID.ToString();
        // (2): 取得日本SDK所需要附註的ChargeID
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            // Only the JpOnlyJ build adds ChargeID; in other builds the field is left as given.
            iIapProductData.ChargeID = Singleton<VseControllerModule>.Ins.ChargeID;
        }
        Singleton<PlayerPrefsModule>.Ins.SetString(KEY_IapProductData, JsonFx.Json.JsonWriter.Serialize(iIapProductData), true);
    }

    /// <summary>
    /// True only when a saved record deserializes, its OriginalJson is neither empty nor
    /// RPS_Const.NullSetting, and IsSendToSever is false. A missing key, bad JSON or an already
    /// sent record gives false, and a deserialize error is logged, not thrown.
    /// </summary>
    public bool IsLastIapNotSentToServer(out IapProductData iIapProductData)
    {
        iIapProductData = null;
        try
        {
            string tempContent = Singleton<PlayerPrefsModule>.Ins.GetString(KEY_IapProductData, null);
            if (!String.IsNullOrEmpty(tempContent))
                iIapProductData = JsonFx.Json.JsonReader.Deserialize<IapProductData>(tempContent);
        }
        catch (Exception ex)
        {
            Debug.LogError("UnityIapManager at Line 291, Exception : " + ex);
        }

        return iIapProductData != null
            // (1)轉換成功 
            && (!string.IsNullOrEmpty(iIapProductData.OriginalJson))
            // (2)轉換成功 
            && (!iIapProductData.OriginalJson.Equals(RPS_Const.NullSetting))
            // (3)轉換成功 Only 當上一次的儲值資料為沒送過時
            && (!iIapProductData.IsSendToSever);
    }
    #endregion
    #endregion

    #region Function Publish + IAP Callback

    /// <summary>
    /// 購買商品回呼
    /// </summary>
    private void ExecuteBuyProductCallBack(IapProductData iIapProductData)
    {
        // Success and failure results are both saved and both reach the buyer, and the buyer runs
        // only after RecoverConnect calls back.
        OffPurchasing();            // Off Lock
        SaveIapState(iIapProductData);
        Singleton<NetWorkModule>.Ins.RecoverConnect(() =>
        {
            if (m_BuyProductCallBack != null)
            {
                // The stored callback is copied and cleared before it is called, so one result is
                // delivered once even if the callback starts a new purchase.
                Action<IapProductData> tempAction = m_BuyProductCallBack;
                m_BuyProductCallBack = null;

                if (!iIapProductData.IsSuccess)
                {
                    Debug.LogError(iIapProductData.Signature);
                }
                tempAction(iIapProductData); // Call Back
            }
        });
    }

    /// <summary>
    /// 執行初始化完畢
    /// </summary>
    private void ExecuteInitialCallBack()
    {
        // The lock is released before the callback runs, so IsInitial already reflects the new
        // state inside it.
        OffLock(ref m_isInitiating);
        if (m_initialedCallback != null)
        {
            Action tempAction = m_initialedCallback;
            m_initialedCallback = null;
            tempAction();
        }
    }

    /// <summary>
    /// 執行Purchase Fail , CallBack : 此函式主要給IOS 用
    /// </summary>
    /// <param name="iErrMsg">第一個參數，錯誤原因</param>
    /// <param name="iReason">第二個參數，失敗原因</param>
    private void ExecuteErrPurcharseMsg(string iErrMsg, string iReason)
    {
        // A failure is built as an IapProductData and sent down the same path as a success, so it
        // is also saved and reconnects the network.
        ExecuteBuyProductCallBack(IapProductData.CreateFailureIapProduct(iErrMsg, iReason));
    }
    #endregion       
}
