/*
 * Drives in-app purchases through the shared UnityIapManager and caches the store catalog data
 * that server packets supply: cash items, month cards, subscriptions and refill activities. A
 * purchase runs BuyProduct, then the SDK, then BuyProductFinished. BuyProductFinished prices the
 * product from the cached lists for tracking, hands the result to the stored callback and clears
 * the busy flag. Before a purchase, callers record what is being bought with SaveIapType. If the
 * SDK later reports a purchase that never reached the server, CheckLastIapProductState resends it
 * using that record, and ExecuteIapCallback then shows a success or failure dialogue. Display
 * helpers choose between SDK-localized prices and packet prices, and NPC helpers read dialogue
 * rows from the settings tables.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using com.teldatia.game.protobuf;
using static RPSUtility;
public class IAPModule : DataModuleBase
{
    /// <summary>
    /// Captured once at construction; every SDK call in this module goes through this one instance.
    /// </summary>
    private UnityIapManager iapSdk = UnityIapManager.Ins;
    /// <summary>
    /// Busy flag for a purchase in flight; set in BuyProduct and cleared in BuyProductFinished and
    /// in the Start initialization callback.
    /// </summary>
    private bool IsIaping;
    /// <summary>
    /// Holds the caller's callback for the single purchase in flight; BuyProductFinished invokes it
    /// and then clears it.
    /// </summary>
    private Action<IapProductData> m_BuyProductCallBack;
    /// <summary>
    /// Purchase being resent to the server; set by CheckLastIapProductState and consumed once by
    /// ExecuteIapCallback to choose the result dialogue.
    /// </summary>
    private IapProductData m_iapProduct;
    //---------------------------------------
    private List<string> _productsID = new List<string>();
    public List<string> m_productsID { get { return _productsID; } }

    private List<CashItemClass> _cashItemClassList = new List<CashItemClass>();
    public List<CashItemClass> m_cashItemClassList
    {
        get { return _cashItemClassList; }
    }

    private List<CashItemClass> _cashMonthCardDataList = new List<CashItemClass>();
    public List<CashItemClass> m_cashMonthCardDataList
    {
        get { return _cashMonthCardDataList; }
    }

    private List<MonthCardClass> _cashMonthCardInfoList = new List<MonthCardClass>();
    public List<MonthCardClass> m_cashMonthCardInfoList
    {
        get { return _cashMonthCardInfoList; }
    }

    private List<RefillActiveDataClass> _refillActiveDataList = new List<RefillActiveDataClass>();
    public List<RefillActiveDataClass> m_refillActiveDataList
    {
        get { return _refillActiveDataList; }
    }

    /// <summary>
    /// Paired by index with m_activityRewardIDList; SetActivityList appends to both together.
    /// </summary>
    public List<int> m_activityRewardSerialIDList = new List<int>();
    public List<int> m_activityRewardIDList = new List<int>();

    private List<SubscriptionClass> _subscriptionClassList = new List<SubscriptionClass>();
    public List<SubscriptionClass> m_subscriptionClassList
    {
        get { return _subscriptionClassList; }
    }
    public List<int> m_haveSubscriptionIDList = new List<int>();
    private List<productInfo> m_productList = new List<productInfo>();


    /// <summary>
    /// Starts at the idle NPC action, stored as the int value of NPCActionType.
    /// </summary>
    public int m_NPCStatesType = (int)NPCActionType.idle;
    private List<string> _npcAnimatorList = new List<string>();
    public int isReceiveFristGift { get; set; }//是否已解鎖過（點過禮物）

    #region Init
    /// <summary>
    /// Runs SDK initialization when the component starts; the completion callback clears the busy
    /// flag whatever the result, so purchases can begin.
    /// </summary>
    private void Start()
    {
        Initialize(
            delegate (bool b)
            {
                IsIaping = false;
                Debug.Log("==============初始化金流 : " + b);
            }
        );
    }

    /// <summary>
    /// Releases the SDK's state through Remove when this component is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        Remove();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="iCompleteCallBack"></param>
    public void Initialize(Action<bool> iCompleteCallBack)
    {
        // SDK initialization is a coroutine, so it must be started on this component;
        // iCompleteCallBack receives the SDK's result when it ends and must not be null.
        StartCoroutine(iapSdk.Initialize(delegate (bool iResult)
        {
            iCompleteCallBack(iResult);
        }));
    }

    /// <summary>
    /// 取得全部商品
    /// </summary>
    /// <param name="productIds"></param>
    /// <param name="iCompleteCallBack"></param>
    public void GetAllProductList(string[] productIds, Action<bool> iCompleteCallBack)
    {
        iapSdk.GetAllProductList(productIds, iCompleteCallBack);

    }

    /// <summary>
    /// 購買商品
    /// </summary>
    /// <param name="iProductId"></param>
    /// <param name="iBuyProductCallBack"></param>
    public void BuyProduct(string iProductId, int payAmount, int getVirtualAmount, Action<IapProductData> iBuyProductCallBack)
    {
        // A second purchase while one is pending returns silently; its callback is neither stored
        // nor invoked.
        if (IsIaping)
        {
            return;
        }
        IsIaping = true;
        m_BuyProductCallBack = iBuyProductCallBack;
        // In the JP build the VseControllerModule must approve the purchase first. On refusal, a
        // failure product goes through BuyProductFinished, so tracking and the busy flag follow
        // the same path as a failed SDK purchase.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            Singleton<VseControllerModule>.Ins.OnPurchaseStart(iProductId, payAmount, (bool result, string message) =>
            {
                if (result)
                {
                    Singleton<TrackingModule>.Ins.TrackPurchaseStarted(iProductId, payAmount, getVirtualAmount);
                    iapSdk.BuyProduct(iProductId, BuyProductFinished);
                }
                else
                {
                    BuyProductFinished(IapProductData.CreateFailureIapProduct("Vector Fail Message:" + message, string.Empty));
                }
            });
        }
        else
        {
            Singleton<TrackingModule>.Ins.TrackPurchaseStarted(iProductId, payAmount, getVirtualAmount);
            iapSdk.BuyProduct(iProductId, BuyProductFinished);
        }
    }

    /// <summary>
    /// 購買後的事件
    /// </summary>
    /// <param name="iIapProduct"></param>
    private void BuyProductFinished(IapProductData iIapProduct)
    {
        // The tracking price is looked up in order: cash-item packet price, gift-package price,
        // then subscription packet price. The first non-null value wins and must parse as a
        // double.
        if (iIapProduct.IsSuccess)
        {
            string productId = iapSdk.GetJustBuyProductId();
            string price = GetPacketIAPStorePrice(productId);
            if (price == null)
                price = Singleton<GiftPackageNetModule>.Ins.GetPriceNTDByIdentifier(productId);
            if (price == null)
                price = GetPacketSubscribePrice(productId);

            if (price != null)
            {
                // The currency code depends only on the build: JPY for the JP build, TWD
                // otherwise.
                if (RPS_ProjectSettings.isVersion_JpOnlyJ)
                    Singleton<TrackingModule>.Ins.TrackPurchase(productId, "JPY", double.Parse(price));
                else
                    Singleton<TrackingModule>.Ins.TrackPurchase(productId, "TWD", double.Parse(price));
            }
            else
            {
                Debug.LogError("購買的商品在一般、禮包、訂閱中找不到:" + productId);
                // When no packet carries the product, the SDK product list supplies its own
                // currency and price. If that list also lacks it, the purchase is tracked as
                // failed even though the SDK reported success.
                productInfo nProductData = ProductList.FirstOrDefault(x => x.productId == productId);
                if (nProductData != null)
                {
                    Singleton<TrackingModule>.Ins.TrackPurchase(nProductData.productId, nProductData.Currency, nProductData.Price);
                }
                else
                {
                    Singleton<TrackingModule>.Ins.TrackPurchaseFailed(iIapProduct.Signature);
                }
            }
        }
        else
        {
            Singleton<TrackingModule>.Ins.TrackPurchaseFailed(iIapProduct.Signature);
        }
        // The busy flag is cleared only after the callback returns, so a purchase started from
        // inside the callback is ignored by the guard in BuyProduct.
        if (m_BuyProductCallBack != null)
        {
            m_BuyProductCallBack(iIapProduct);
        }

        m_BuyProductCallBack = null;
        IsIaping = false;
    }

    public void RequestAllIapProduct(Action iCallback)
    {
        AllProductPacket nPacket = new AllProductPacket();
        // An errorCode of -1 skips the SDK and calls iCallback directly. Otherwise the server's
        // product list goes to the SDK, which is given iCallback to call when it is done.
        Singleton<NetWorkModule>.Ins.SendPacket(nPacket,
            delegate (RootPacket iRootPacket)
            {
                AllProductRes nAllProductRes = iRootPacket.AllProductRes;
                if (nAllProductRes.errorCode == -1)
                {
                    iCallback();
                }
                else
                {
                    iapSdk.OnInitialProducts(nAllProductRes.iapProductList.CreateList_IapProduct(),
                        iCallback
                    );
                }
            }
            ,false
        );
    }
    #endregion

    public void Remove()
    {
        iapSdk.Remove();
    }

    /// <summary>
    /// Marks the record as sent and blanks its raw JSON with RPS_Const.NullSetting before the SDK
    /// stores it.
    /// </summary>
    public void SaveSendIapState(IapProductData iIapProductData)
    {
        iIapProductData.IsSendToSever = true;
        iIapProductData.OriginalJson = RPS_Const.NullSetting;
        iapSdk.SaveIapState(iIapProductData);
    }

    #region 存取 IapProductType

    /// <summary>
    /// Stored with a gift in the saved purchase type, so a resend can report which screen sold it.
    /// </summary>
    public enum eGiftFrom
    {
        NormalGift = 0,    //TMPC商店的禮包
        RecommendGift = 1, //推薦禮包
        LobbyGift = 2,     //主選單購買視窗
    }

    private enum eIsBuy
    {
        no,
        yes,
    }

    private enum eIsDouble
    {
        no,
        yes,
    }

    /// <summary>
    /// Each SaveIapType overload fills exactly one of the three class fields, and that field
    /// decides which request overload SendIapDataToServer picks later.
    /// </summary>
    public void SaveIapType(CashItemClass iCashItemClass)
    {
        SaveIapType(new IapProductType()
        {
            CashItemServerClz = iCashItemClass
        });
    }

    public void SaveIapType(SubscriptionClass iSubscriptionServerClz)
    {
        SaveIapType(new IapProductType()
        {
            SubscriptionServerClz = iSubscriptionServerClz
        });
    }

    /// <summary>
    /// 用途：記錄是在ViewCashStore禮包商店購買（eGiftFrom.NormalGift）, 在ViewGiftIAP推薦禮包（eGiftFrom.RecommendGift）, 還是ViewLobby購買視窗購買（eGiftFrom.LobbyGift）
    /// </summary>
    /// <param name="GiftInfoServerClz"></param>
    /// <param name="from"></param>
    public void SaveIapType(GiftInfoClass GiftInfoServerClz, eGiftFrom from)
    {
        SaveIapType(new IapProductType()
        {
            GiftInfoServerClz = GiftInfoServerClz,
            giftFrom = from
        });
    }

    /// <summary>
    /// Serialized with JsonFx under one PlayerPrefs key, so each save replaces the previous record
    /// and only the latest purchase type can be resent.
    /// </summary>
    private void SaveIapType(IapProductType iIapProductType)
    {
        Singleton<PlayerPrefsModule>.Ins.SetString(RPS_Const.IapProductType, JsonWriter.Serialize(iIapProductType), true);
    }

    /// <summary>
    /// When nothing was saved, this returns an object with every field null, which
    /// SendIapDataToServer reports as an abnormal record.
    /// </summary>
    private IapProductType GetIapProductType()
    {
        IapProductType iSaveIapProduct = new IapProductType();
        string strData = Singleton<PlayerPrefsModule>.Ins.GetString(RPS_Const.IapProductType);
        if (!string.IsNullOrEmpty(strData))
        {
            iSaveIapProduct = JsonReader.Deserialize<IapProductType>(strData);
        }
        return iSaveIapProduct;
    }
    #endregion

    #region 儲存網路封包資料
    /// <summary>
    /// 取得網路封包道具資料
    /// </summary>
    /// <param name="iCashItemClassList"></param>
    public void SetCashItemAndMonthCardList(List<CashItemClass> iCashItemClassList)
    {
        // Items are split by sellType into the normal and month-card lists, and any other sellType
        // is dropped. Both lists are appended to rather than replaced, so calling this twice adds
        // every entry again.
        List<CashItemClass> nCashItemClass = iCashItemClassList.FindAll(x => x.sellType == (int)RPS_ProjectSettings.eIAP_CashActionType.Normal);//金幣商店禮包
        List<CashItemClass> nMonthCardClass = iCashItemClassList.FindAll(x => x.sellType == (int)RPS_ProjectSettings.eIAP_CashActionType.MonthCard);// 月卡
        m_cashItemClassList.AddRange(nCashItemClass);
        m_cashMonthCardDataList.AddRange(nMonthCardClass);
        //增加廣告兌換道具
        if (IsUseAdReward())
        {
            // In the TW build a free ad-reward diamond entry is appended after the packet items.
            // It has serialID -1, price "0" and an empty identifier, and its amount is the value
            // of the daily ad diamond exchange setting.
            int addnum = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.cashDiamondAdDailyExAmount).value;
            m_cashItemClassList.Add(new CashItemClass()
            {
                sellType = (int)RPS_ProjectSettings.eIAP_CashActionType.Normal,
                serialID = -1,
                itemId = 200000001,
                sequence = 0,
                price = "0",
                amount = addnum,
                isDouble = 0,
                extra_amount = 0,
                dailyDiamond = 0,
                iconbanner = "diamond_01_Icon",
                refillActiveID = -1,
                identifier = string.Empty,
                price_nt = string.Empty
            });
        }
    }
    /// <summary>
    /// 是否要顯示視窗獎勵內購道具
    /// </summary>
    /// <returns></returns>
    private bool IsUseAdReward()
    {
        return RPS_ProjectSettings.isVersion_TwOnlyR;
    }

    /// <summary>
    /// Returns one identifier per item in list order, including empty ones.
    /// </summary>
    public string[] GetCashItemSdkID(List<CashItemClass> iCashItemClassList)
    {
        return iCashItemClassList.Select(x => x.identifier).ToArray();
    }

    public string[] GetGifItemSdkID(List<GiftInfoClass> iGiftInfoClassList)
    {
        return iGiftInfoClassList.Select(x => x.identifier).ToArray();
    }

    /// <summary>
    /// Appends to the stored list; earlier entries are kept.
    /// </summary>
    public void SetSubscriptionClassList(List<SubscriptionClass> iSubscriptionClassList)
    {
        m_subscriptionClassList.AddRange(iSubscriptionClassList);
    }

    public string[] GetSubscriptionSdkID(List<SubscriptionClass> iSubscriptionClassList)
    {
        return iSubscriptionClassList.Select(x => x.identifier).ToArray();
    }
    #endregion
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    #region LIST 商品資訊

    /// <summary>
    /// 商品資料
    /// </summary>
    public List<productInfo> ProductList
    {
        // Recreates an empty list if the setter was given null, so readers never see null.
        get
        {
            if (m_productList == null)
            {
                m_productList = new List<productInfo>();
            }
            return m_productList;
        }
        set
        {
            m_productList = value;
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    public string GetMoneyType(string iMoneyType)
    {
        return iMoneyType;
    }

    #endregion

    #region 判斷首次購買要不要顯示金額
    /// <summary>
    /// 儲存每種首次購買是否為買過了
    /// </summary>
    /// <param name="iSid"></param>
    /// <returns></returns>
    public bool OnFirstBuyStates(int iSid)
    {
        // True unless isDouble equals eIsBuy.no (0). The serial ID must exist in the list because
        // the match is dereferenced directly. After SetFirstBuyStates on the same ID, this returns
        // false.
        return m_cashItemClassList.FirstOrDefault(_iData => _iData.serialID == iSid).isDouble == (int)eIsBuy.no ? false : true;
    }

    public void SetFirstBuyStates(int iSid)
    {
        m_cashItemClassList.FirstOrDefault(_iData => _iData.serialID == iSid).isDouble = (int)eIsBuy.no;
    }
    #endregion

    #region 活動購買
    /// <summary>
    /// 是否有活動狀態
    /// </summary>
    /// <param name="iSid"></param>
    /// <returns></returns>
    public bool OnActivityStates(int iSid)
    {
        // A refillActiveID of -1 means the item has no activity. An expired activity is also
        // reported as inactive, and its ID on the item is set to -1 through SetActivityStates.
        var activityID = m_cashItemClassList.FirstOrDefault(_iData => _iData.serialID == iSid).refillActiveID;
        bool isActivate = activityID == -1 ? false : true;
        if (!isActivate || !IsTimeState(activityID))// 沒有活動ID或是超過時間重設為-1
        {
            SetActivityStates(activityID, -1);
            return false;
        }
        else
            return true;
    }

    public bool IsTimeState(int iActivityID)
    {
        // An empty activity table means no activity is running. Otherwise the ID must be in the
        // table. Only an end date earlier than the server time counts as expired, so an activity
        // ending exactly now still runs.
        if (m_refillActiveDataList.Count <= 0)
            return false;
        RefillActiveDataClass nRefillActiveDataClass = m_refillActiveDataList.FirstOrDefault(_iData => _iData.refillActiveID == iActivityID);
        DateTime endDate = Utility.ServerLongToDateTime(nRefillActiveDataClass.endDate);
        if (endDate < Singleton<TimeModule>.Ins.ServerTime)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 儲存每種的活動狀態 state 狀態 1:首購 2:二購 3:爪購 4:四購 -1:以上都沒有
    /// </summary>
    /// <param name="iActivityID"></param>
    /// <param name="iState"></param>
    public void SetActivityStates(int iActivityID, int iState)
    {
        // Changes only the first item whose refillActiveID matches; iState replaces that ID, so
        // passing -1 detaches the item from the activity.
        m_cashItemClassList.FirstOrDefault(_iData => _iData.refillActiveID == iActivityID).refillActiveID = iState;
    }
    /// <summary>
    /// 活動再接著購買再加一
    /// </summary>
    /// <param name="iSid"></param>
    public void SetRewardUseTime(int iSid)
    {
        // Counts one more use of the item's activity reward, capped at the activity's
        // rewardItemAmount; a cap of -1 disables counting. With a cap of 3, a count of 2 becomes
        // 3, and a count of 3 stays 3.
        CashItemClass nCashItemClass = m_cashItemClassList.FirstOrDefault(_iData => _iData.serialID == iSid);
        if (nCashItemClass.refillActiveID != -1)
        {
            int maxtime = GetRefillActiveData(nCashItemClass.refillActiveID).rewardItemAmount;
            if (maxtime != -1)
            {
                if (nCashItemClass.refillActiveTime < maxtime)
                {
                    m_cashItemClassList.FirstOrDefault(_iData => _iData.serialID == iSid).refillActiveTime++;
                }
            }
        }
    }
    public void SetActivityList(List<int> iSidList, List<int> iActivityIDList)
    {
        // Both lists are read with the same index, so iActivityIDList must be at least as long as
        // iSidList. Serial IDs absent from the cash item list are skipped together with their
        // activity ID.
        for (int j = 0; j < iSidList.Count; j++)
        {
            CashItemClass nCashItemClass = m_cashItemClassList.FirstOrDefault(_iData => _iData.serialID == iSidList[j]);
            if (nCashItemClass != null)
            {
                m_activityRewardSerialIDList.Add(iSidList[j]);
                m_activityRewardIDList.Add(iActivityIDList[j]);
            }
        }
    }
    public void UpdateActivityValue(int iSid, int iActivityID)
    {
        // An unknown serial ID drops the serial and activity ID values from the pending lists. A
        // known one is attached to the activity, and when the activity has a use cap other than
        // -1, its use count restarts at 0.
        CashItemClass nCashItemClass = m_cashItemClassList.FirstOrDefault(_iData => _iData.serialID == iSid);
        if (nCashItemClass == null)
        {
            m_activityRewardSerialIDList.Remove(iSid);
            m_activityRewardIDList.Remove(iActivityID);
            return;
        }
        nCashItemClass.refillActiveID = iActivityID;
        int maxtime = GetRefillActiveData(iActivityID).rewardItemAmount;
        if (maxtime != -1)
        {
            nCashItemClass.refillActiveTime = 0;
        }
    }
    #endregion

    #region 取得SDK貨幣資訊

    public string GetSDKMoneyType(string identifier)
    {
        // Returns an empty string when the SDK list has no product with this identifier.
        productInfo nproductInfo = ProductList.FirstOrDefault(_iData => _iData.productId.Equals(identifier));
        return nproductInfo == null ? string.Empty : nproductInfo.MoneyType;
    }

    public string GetSDKMoney(string identifier)
    {
        productInfo nproductInfo = ProductList.FirstOrDefault(_iData => _iData.productId.Equals(identifier));
        return nproductInfo == null ? string.Empty : nproductInfo.Money;
    }

    public bool HasProductData(string identifier)
    {
        return ProductList.FirstOrDefault(data => data.productId == identifier) != null;
    }

    /// <summary>
    /// 使用封包花出來的實際台幣價錢
    /// </summary>
    /// <param name="identifier"></param>
    /// <returns></returns>
    public string GetPacketIAPStorePrice(string identifier)
    {
        // Returning null on an empty list or no match lets BuyProductFinished fall through to the
        // next price source; price_nt is the packet's stored price string.
        if (m_cashItemClassList == null || m_cashItemClassList.Count <= 0)
        {
            return null;
        }
        CashItemClass ncashItemClass = m_cashItemClassList.FirstOrDefault(_iData => _iData.identifier.Equals(identifier));
        return ncashItemClass != null ? ncashItemClass.price_nt : null;
    }

    /// <summary>
    /// The JP build always shows the packet price. Elsewhere the SDK's localized price wins when
    /// the SDK knows the product, so a known ID returns its SDK Money string instead of iPrice.
    /// </summary>
    public string GetPriceToShow(string iPrice, string identifier)
    {
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            return iPrice;
        }

        return HasProductData(identifier) ? GetSDKMoney(identifier) : iPrice;
    }

    /// <summary>
    /// Makes the same choice as GetPriceToShow: the JP currency is fixed, and iUSDPmoneyType is the
    /// fallback when the SDK lacks the product.
    /// </summary>
    public string GetMoneyTypeToShow(string identifier, string iJPmoneyType, string iUSDPmoneyType)
    {
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            return iJPmoneyType;
        }
        return HasProductData(identifier) ? GetSDKMoneyType(identifier) : iUSDPmoneyType;
    }
    #endregion

    #region NPC Animator 資訊

    /// <summary>
    /// 得到兩個不同類型的動畫
    /// </summary>
    /// <param name="iSystemNPCDialogId"></param>
    /// <returns></returns>
    public List<string> GetTypeNpcAnimatorList(int iSystemNPCDialogId)
    {
        // The returned list is this module's shared field, cleared and refilled on each call, so a
        // list kept from an earlier call changes too. It holds each npcAction once, in table
        // order.
        List<NPCDialogData> nNPCDialogData = Singleton<SettingsModule>.Ins.GetSettingsData<NPCDialogData>().ToList().
                                             Where(_iData => _iData.systemNPCDialogId == iSystemNPCDialogId).ToList();
        _npcAnimatorList.Clear();
        for (int i = 0; i < nNPCDialogData.Count; i++)
        {
            if (!_npcAnimatorList.Contains(nNPCDialogData[i].npcAction))
                _npcAnimatorList.Add(nNPCDialogData[i].npcAction);
        }
        return _npcAnimatorList;
    }

    public string GetTypeNpcModuleName(int iSystemNPCDialogId)
    {
        List<NPCDialogData> nNPCDialogData = Singleton<SettingsModule>.Ins.GetSettingsData<NPCDialogData>().ToList().
                                             Where(_iData => _iData.systemNPCDialogId == iSystemNPCDialogId).ToList();
        // Takes the model of the first matching row; at least one row must exist for the dialog
        // ID.
        return nNPCDialogData[0].systemNPCModel;
    }

    public string GetTypeNpcAnimatorName(int iSystemNPCDialogId, int useType)
    {
        List<NPCDialogData> nNPCDialogData = Singleton<SettingsModule>.Ins.GetSettingsData<NPCDialogData>().ToList().
                                             Where(_iData => _iData.systemNPCDialogId == iSystemNPCDialogId).ToList();
        List<NPCDialogData> nNPCDialogData2 = nNPCDialogData.Where(_iData => _iData.dialogType == useType).ToList();
        // Random.Range with int arguments excludes the upper bound, so every matching row has an
        // equal chance of being picked. At least one row must match both IDs.
        return nNPCDialogData2[UnityEngine.Random.Range(0, nNPCDialogData2.Count)].npcAction;
    }

    public string GetTypeNpcAnimatorDialog(int iSystemNPCDialogId, int useType)
    {
        List<NPCDialogData> nNPCDialogData = Singleton<SettingsModule>.Ins.GetSettingsData<NPCDialogData>().ToList().
                                             Where(_iData => _iData.systemNPCDialogId == iSystemNPCDialogId).ToList();
        List<NPCDialogData> nNPCDialogData2 = nNPCDialogData.Where(_iData => _iData.dialogType == useType).ToList();
        // Picks independently of GetTypeNpcAnimatorName, so the text and the animation from two
        // calls can come from different rows.
        return nNPCDialogData2[UnityEngine.Random.Range(0, nNPCDialogData2.Count)].dialogText;
    }

    #endregion


    #region 月訂閱
    /// <summary>
    /// 取得月訂閱設定表打開的月訂閱類型
    /// </summary>
    /// <param name="iSubscribeDataID"></param>
    /// <returns></returns>
    public SubscribeData GetSubscribeSettingsDataBySubscribeID(int iSubscribeDataID)
    {
        // Returns null when no row has this subscribe ID.
        List<SubscribeData> nSubscribeData = Singleton<SettingsModule>.Ins.GetSettingsData<SubscribeData>().ToList();
        return nSubscribeData.FirstOrDefault(_iData => _iData.subscribeID == iSubscribeDataID);
    }

    public void SetSubscribeState(int iSubscriptionID)
    {
        // The subscription ID must already be loaded; its state becomes 1.
        m_subscriptionClassList.FirstOrDefault(_iData => _iData.subscriptionID == iSubscriptionID).state = 1;
    }
    /// <summary>
    /// 取得月訂閱商品
    /// </summary>
    /// <param name="iSid"></param>
    /// <returns></returns>
    public SubscriptionClass GetSubscribePacketDataBySid(int iSid)
    {
        return m_subscriptionClassList.FirstOrDefault(_iData => _iData.sid == iSid);
    }

    public string GetPacketSubscribePrice(string identifier)
    {
        // Last price source for BuyProductFinished; returns null on an empty list or no match.
        if (m_subscriptionClassList == null || m_subscriptionClassList.Count <= 0) { return null; }
        SubscriptionClass nSubscriptionClass = m_subscriptionClassList.FirstOrDefault(_iData => _iData.identifier.Equals(identifier));
        return nSubscriptionClass != null ? nSubscriptionClass.price_nt : null;
    }

    public RefillActiveDataClass GetRefillActiveData(int iActivityID)
    {
        return m_refillActiveDataList.FirstOrDefault(_iData => _iData.refillActiveID == iActivityID);
    }

    /// <summary>
    /// True once SetSubscriptionClassList has loaded any subscription.
    /// </summary>
    public bool isSubscriptionOpenState()
    {
        if (m_subscriptionClassList != null && m_subscriptionClassList.Count > 0) return true;
        return false;
    }
    #endregion

    #region 金流訂單取消、特定版本不存在之金流訂單要加入回應檢查機制

    /// <summary>
    /// 檢查上次購買的商品是否要補送資料給伺服器
    /// </summary>
    /// <param name="iExecuteCallback"></param>
    public void CheckLastIapProductState(Action iExecuteCallback)
    {
        IapProductData nIapProductData;
        // Must run before ExecuteIapCallback, which relies on the m_iapProduct set here. A pending
        // purchase from a different player ID is not resent, and the callback runs at once.
        bool isNeedToSendIap = iapSdk.IsLastIapNotSentToServer(out nIapProductData);
        if (isNeedToSendIap)
        {
            if (nIapProductData.PlayerID.Equals(Singleton<PlayerModule>.Ins.playerID.ToString()))
            {
                m_iapProduct = nIapProductData;
                SendIapDataToServer(nIapProductData, iExecuteCallback);
            }
            else
            {
                iExecuteCallback();
            }
        }
        else
        {
            if (iExecuteCallback != null)
            {
                iExecuteCallback();
            }
        }
    }

    /// <summary>
    /// 補送網路封包
    /// </summary>
    /// <param name="iIapProduct"></param>
    /// <param name="iCallback"></param>
    private void SendIapDataToServer(IapProductData iIapProduct, Action iCallback)
    {
        // The first non-null field of the saved type picks the network request. If nothing was
        // recorded, the resend is dropped and m_iapProduct is cleared, so no dialogue plays, and
        // then the callback runs.
        IapProductType nIapProductType = GetIapProductType();
        if (nIapProductType.CashItemServerClz != null)
        {
            Singleton<IAPStoreNetWorkModule>.Ins.RequestLastIapProductToSever(nIapProductType.CashItemServerClz, iIapProduct, iCallback);
        }
        else if (nIapProductType.GiftInfoServerClz != null)
        {
            // Gift requests also pass the screen the gift was bought from.
            Singleton<IAPStoreNetWorkModule>.Ins.RequestLastIapProductToSever(nIapProductType.giftFrom, nIapProductType.GiftInfoServerClz, iIapProduct, iCallback);
        }
        else if (nIapProductType.SubscriptionServerClz != null)
        {
            Singleton<IAPStoreNetWorkModule>.Ins.RequestLastIapProductToSever(nIapProductType.SubscriptionServerClz, iIapProduct, iCallback);
        }
        else
        {
            Debug.LogError("IAP 資料記錄異常~");
            m_iapProduct = null;
            iCallback();
        }
    }

    /// <summary>
    /// 執行購買商品後Callback
    /// </summary>
    /// <param name="iCallback"></param>
    public void ExecuteIapCallback(Action iCallback)
    {
        // m_iapProduct is cleared before the dialogue plays, so each resent purchase shows its
        // result once. The caller's callback runs after the dialogue, through
        // IAPStoreNetWorkModule.
        if (m_iapProduct != null)
        {
            bool isIapSuccess = m_iapProduct.IsSuccess;
            m_iapProduct = null;

            Singleton<StoryPlayModule>.Ins.PlayTeachingTakeList(
                CreateList_TeachDialogue(isIapSuccess),
                delegate ()
                {
                    Singleton<StoryPlayModule>.Ins.CloseAllTeachingTakeObj();
                    Singleton<IAPStoreNetWorkModule>.Ins.ExecuteIapCallback(iCallback);
                }
            );
        }
        else
        {
            if (iCallback != null)
            {
                iCallback();
            }
        }
    }

    /// <summary>
    /// Builds a single dialogue line with no voice: a happy take with success text, or the other
    /// take with failure text.
    /// </summary>
    private List<TeachDialogue> CreateList_TeachDialogue(bool iIsSuccess)
    {
        List<TeachDialogue> nTeachDialogue = new List<TeachDialogue>();
        nTeachDialogue.Add(new TeachDialogue()
        {
            TakeName = iIsSuccess ? RPS_Const.Dialog_Happy : RPS_Const.Dialog_2,
            TalkStr = iIsSuccess ? Logic.GetGameTxt(eGameText.DialogSentence.message_buy_purchase_success) : Logic.GetGameTxt(eGameText.DialogSentence.message_buy_purchase_failure),
            TalkVoice = RPS_Const.NullSetting,
        });

        return nTeachDialogue;
    }
    #endregion

    #region eoapp大平台 相關純函式


    /// <summary>
    /// elbenia ga log 的GamePayInfo字串
    /// 各欄位以分隔符l連結，目前只填入平台ID、伺服器ID與時間，其餘欄位給出空值
    /// </summary>
    public string GamePayInfo { get; private set; }
    /// <summary>
    /// Fills the seven slots of GameInfo_Format in order: platform ID, last login server ID, four
    /// empty fields and server time. The result is also kept in GamePayInfo.
    /// </summary>
    public string CreateGamePayInfo(string productId = "")
    {
        PlayerModule mPlayerModule = Singleton<PlayerModule>.Ins;
        TimeModule mTimeModule = Singleton<TimeModule>.Ins;
        return GamePayInfo = string.Format(GameInfo_Format,
            (int)ePlatformId.Elbenia,
            Singleton<GameProgressModule>.Ins.LastLoginGameServerID,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            mTimeModule.ServerTime
            );
    }
    #endregion
    private const string gameInfo_gameId_key = "GameId";
    private const string gameInfo_gameId = "callavo";
    private const string gameInfo_serverId_key = "ServerId";
    private const string gameInfo_platform_key = "PlatformId";
    private const string gameInfo_playerId_key = "PlayerId";
    private const string gameInfo_packageId_key = "PackageId";
    private const string gameInfo_productId_key = "ProductId";
    /// <summary>
    /// Seven placeholders separated by the letter l, matching the seven arguments passed in
    /// CreateGamePayInfo.
    /// </summary>
    private const string GameInfo_Format = "{0}l{1}l{2}l{3}l{4}l{5}l{6}";
}
