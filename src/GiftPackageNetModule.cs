/*
 * Turns the server's gift list into sorted GiftPackage objects, groups them by package type for
 * the shop tabs, and drives gift purchases and their results. Request_GetGiftListPacket fills
 * m_list_GiftPackage and m_dic_GiftPackage through SetServerPackageDataToDic, and most public
 * queries assume that request has already been answered. "New" markers live in PlayerPrefs under
 * "isNoShowNewGiftID" and are laid over each freshly built list before the activity red dot is
 * computed. A purchase sends the store receipt to the server and handles the reply in
 * SetBuyIAPGifRes, either at once or later through a cached callback.
 */
using com.teldatia.game.protobuf;
using static RPSUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GiftPackageNetModule : DataModuleBase
{
    /// <summary>
    /// Scratch buffer used by SetNoShowNewGiftIDListInPlayerPrefs: it is cleared, refilled from
    /// PlayerPrefs, extended by one ID and written back, so between calls it only mirrors the last
    /// write.
    /// </summary>
    public List<int> m_noShowNewGiftID = new List<int>();

    private GlobalUIModule m_dialogView;
    private NetWorkModule m_net;
    /// <summary>
    /// Every legal package from the latest server reply, sorted by GiftPackage.CompareTo; null
    /// until the first reply arrives.
    /// </summary>
    private List<GiftPackage> m_list_GiftPackage;
    /// <summary>
    /// Holds only packages whose type ID is below 797010000, grouped by type, each list keeping the
    /// sorted order of m_list_GiftPackage.
    /// </summary>
    private Dictionary<GiftPackageTypeData, List<GiftPackage>> m_dic_GiftPackage;
    /// <summary>
    /// Holds only the most recent deferred purchase handler set by RequestPurchaseGiftPacket; a
    /// later deferred purchase overwrites it, and nothing in this module clears it.
    /// </summary>
    private Action<Action> m_cacheIapCallback;

    /// <summary>
    /// Read-mostly view of one GiftInfoClass. Purchase state can change through
    /// OnDecreaseRemainCount, and the "new" flag through IsShowNew.
    /// </summary>
    public class GiftPackage : IComparable<GiftPackage>
    {
        #region Private Fields

        private int[] m_ary_PreviewObjID;
        private TimeModule m_timeModule;

        private string m_price;
        private string m_price_NTD;
        private string m_buyCondition;
        private string m_giftPackageIdentifier;
        private string m_giftPackageName;
        private string m_giftPackageExplain;
        private string m_banner;

        private int m_lv_buyCondition;
        /// <summary>
        /// Despite the name, this counter is compared against m_giftPackageBuyLimit as a count
        /// already used: reaching the limit blocks buying, and OnDecreaseRemainCount raises it.
        /// </summary>
        private int m_remainCount_CanBuy;
        private int m_giftPackageSid;
        private int m_typeId;
        private int m_giftPackageId;
        private int m_giftPackageOrder; //排序用，由大打到小
        private int m_giftPackageBuyLimit;
        private bool m_showNew;
        private DateTime m_startTime;
        private DateTime m_endTime;
        private GetObjClass m_getObjClz;

        private eConditionType m_eConditionType;
        /// <summary>
        /// Fixed at construction time, so it does not change later even when server time passes the
        /// start time.
        /// </summary>
        private bool m_isExistActivityTime;
        private GiftInfoClass m_giftInfoClass;

        /// <summary>
        /// Field order matters: the buy count and buy limit must be set before m_showNew is
        /// computed, and m_startTime must be set before the end time is converted, because that
        /// conversion can fall back to it.
        /// </summary>
        private GiftPackage(GiftInfoClass iGiftInfoClass)
        {
            m_timeModule = Singleton<TimeModule>.Ins;
            m_giftInfoClass = iGiftInfoClass;
            m_giftPackageIdentifier = iGiftInfoClass.identifier;
            m_price = iGiftInfoClass.price;
            m_price_NTD = iGiftInfoClass.price_nt;
            m_buyCondition = iGiftInfoClass.condition;
            m_giftPackageSid = iGiftInfoClass.sid;
            // "-1" means no condition; any other string starting with "VIP" (any case) is a VIP
            // condition; every remaining string is treated as a player level condition.
            m_eConditionType = m_buyCondition.Equals("-1") ? eConditionType.None : m_buyCondition.ToUpper().StartsWith("VIP") ? eConditionType.VIP : eConditionType.PlayerLV;
            m_getObjClz = iGiftInfoClass.goodsList.GetObjClassMany_to_One();
            m_startTime = GetDateTimeByServerLongTime(iGiftInfoClass.startTime);
            m_endTime = GetDateTimeByServerLongTime(iGiftInfoClass.endTime);
            m_remainCount_CanBuy = iGiftInfoClass.buyCount;

            // Sets the first-purchase flag to 1 only when it is still 0 and the server sent a
            // positive buy count for this package.
            if (Singleton<PlayerPrefsModule>.Ins.GetInt("isFirstIAP", 0) == 0 && m_remainCount_CanBuy > 0)
            {
                Singleton<PlayerPrefsModule>.Ins.SetInt("isFirstIAP", 1);
            }

            m_giftPackageBuyLimit = iGiftInfoClass.buyLimit;
            // Time-limited only when the start differs from the end and the start has already
            // passed. For example, start 10:00, end 12:00, server 11:00 gives true; a start of
            // 13:00 gives false, as does any package whose end fell back to its start.
            m_isExistActivityTime = m_startTime.Equals(m_endTime) ? false : m_startTime < m_timeModule.ServerTime ? true : false;
            m_ary_PreviewObjID = iGiftInfoClass.iconList.ToArray();

            // Takes the part after the first dot as the level, so "VIP.5" gives 5. A condition
            // without a dot or with a non-numeric part throws here.
            if (IsExistBuyCondition())
                m_lv_buyCondition = int.Parse(m_buyCondition.Split('.')[1]);

            // A package starts as "new" only while it can still be bought under its limit;
            // SetGiftShowNewStates later clears it for IDs stored as already seen.
            m_showNew = IsRemainCount_CanBuy();
            m_typeId = int.Parse(iGiftInfoClass.type);
            m_giftPackageId = iGiftInfoClass.giftID;
            m_giftPackageOrder = iGiftInfoClass.order;
            m_giftPackageName = Utility.JsonConvert2Language(iGiftInfoClass.name);
            m_giftPackageExplain = Utility.JsonConvert2Language(iGiftInfoClass.explain);
            m_banner = iGiftInfoClass.banner;
        }

        /// <summary>
        /// List.Sort puts packages in ascending order: first by type ID, then by the order value,
        /// and finally by gift ID when two different packages share an order value, which is also
        /// logged as a configuration error.
        /// </summary>
        public int CompareTo(GiftPackage iOtherGift)
        {
            int toResult = Type.typeID.CompareTo(iOtherGift.Type.typeID);

            if (toResult == 0)
            {
                toResult = GetSort().CompareTo(iOtherGift.GetSort());

                if (toResult == 0)
                {
                    if (GetID() != iOtherGift.GetID())
                    {
                        Debug.LogError("排序發生異常， giftPackageID : " + GetID() + ", 與 giftPackageID : " + iOtherGift.GetID() + " 的 giftPackageOrder 設定相同，將以 giftPackageID 大小作為排序依據");
                        toResult = GetID().CompareTo(iOtherGift.GetID());
                    }
                }
            }

            return toResult;
        }

        #endregion

        #region Public Record Fields

        public GiftInfoClass GiftInfoClz
        {
            get
            {
                return m_giftInfoClass;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A non-positive server time falls back to m_startTime. For the start time that field is
        /// still default(DateTime); for the end time it is the converted start, which makes start
        /// equal end and marks the package as not time-limited.
        /// </summary>
        private DateTime GetDateTimeByServerLongTime(long iServerLongTime)
        {

            return iServerLongTime > 0 ? Utility.ServerLongToDateTime(iServerLongTime) : m_startTime;
        }

        private TimeSpan GetTimeSpan_EndTimeSubtrackNowTime()
        {
            return m_endTime - m_timeModule.ServerTime;
        }

        #endregion

        #region Public Methods

        public int GetSort()
        {
            return m_giftPackageOrder;
        }

        public int GetLimitCount_CanBuy()
        {
            return m_giftPackageBuyLimit;
        }

        /// <summary>
        /// Checks the level or VIP requirement before the buy limit, so a package that fails both
        /// reports only the level or VIP failure.
        /// </summary>
        private bool IsCanBuy_CheckLimitCondition(out eFailureType ieFailureType)
        {
            ieFailureType = eFailureType.None;

            if (IsExistBuyCondition())
            {
                int iLv = IsVIPConditition() ? Singleton<PlayerModule>.Ins.vip : Singleton<PlayerModule>.Ins.lv;

                if (iLv < GetLV_BuyCondition())
                {
                    ieFailureType = IsVIPConditition() ? eFailureType.NotEnough_VIP : eFailureType.NotEnough_PlayerLv;
                    return false;
                }
            }

            bool isRemainCount_CanBuy = IsRemainCount_CanBuy();

            if (!isRemainCount_CanBuy)
                ieFailureType = eFailureType.NotEnough_RemainCount;

            return isRemainCount_CanBuy;
        }

        /// <summary>
        /// Rejects a package only when it is time-limited and its end time has passed; packages
        /// without activity time are always legal.
        /// </summary>
        public bool IsLegalGiftPackage()
        {
            return IsExistActivityTime() && IsWithoutActivityTime() ? false : true;
        }


        #endregion

        #region Public Data Fields

        /// <summary>
        /// Looked up from the settings table by m_typeId on every access, so callers in loops such
        /// as SetServerPackageDataToDic repeat the lookup.
        /// </summary>
        public GiftPackageTypeData Type
        {
            get
            {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<GiftPackageTypeData>(ExcelEnum.GiftPackageTypeData.typeID, m_typeId);
            }
        }

        public bool IsExistActivityTime()
        {
            return m_isExistActivityTime;
        }

        public bool IsWithoutActivityTime()
        {
            // Uses <= 0, so a package counts as out of time at its exact end instant.
            return GetTimeSpan_EndTimeSubtrackNowTime().Ticks <= 0;
        }

        public bool IsExistBuyCondition()
        {
            return m_eConditionType == eConditionType.None ? false : true;
        }

        public bool IsVIPConditition()
        {
            return m_eConditionType == eConditionType.VIP;
        }

        /// <summary>
        /// A limit of -1 means unlimited. Otherwise, for example, limit 3 and a count of 3 returns
        /// false, and a count of 2 returns true.
        /// </summary>
        public bool IsRemainCount_CanBuy()
        {
            bool toReturnResult = true;

            if (GetLimitCount_CanBuy() != -1)
            {
                if (GetCount_CanBuy() >= GetLimitCount_CanBuy())
                    toReturnResult = false;
            }

            return toReturnResult;
        }

        /// <summary>
        /// The time check runs first, so an expired package reports OutOfActivityTime even when it
        /// also fails its level or limit check.
        /// </summary>
        public bool IsCanBuyAfterCheck(out eFailureType ieFailureType)
        {
            if (IsExistActivityTime() && IsWithoutActivityTime())
            {
                ieFailureType = eFailureType.OutOfActivityTime;
                return false;
            }

            return IsCanBuy_CheckLimitCondition(out ieFailureType);
        }

        public bool IsShowNew
        {
            get
            {
                return m_showNew;
            }
            set
            {
                m_showNew = value;
            }
        }

        public int GetLV_BuyCondition()
        {
            return m_lv_buyCondition;
        }

        public int GetCount_CanBuy()
        {
            return m_remainCount_CanBuy;
        }

        /// <summary>
        /// TimeSpan.Days drops the partial day, so 1 day 3 hours left gives 2, and 0 days 5 hours
        /// gives 1.
        /// </summary>
        public int GetRemainDays()
        {
            //尾天會捨去的問題
            return GetTimeSpan_EndTimeSubtrackNowTime().Days + 1;
        }

        public int GetID()
        {
            return m_giftPackageId;
        }

        public int GetSid()
        {
            return m_giftPackageSid;
        }

        public int[] GetPreviewObjID()
        {
            return m_ary_PreviewObjID;
        }

        public bool IsSameIdentifier(string iIdentifier)
        {
            return GetIdentifier().Equals(iIdentifier);
        }

        public string GetIdentifier()
        {
            return m_giftPackageIdentifier;
        }

        public string GetName()
        {
            return m_giftPackageName;
        }

        public string GetDescription()
        {
            return m_giftPackageExplain;
        }

        public string GetPrice()
        {
            return m_price;
        }

        public string GetPrice_NTD()
        {
            return m_price_NTD;
        }

        public string GetResource_Banner()
        {
            return m_banner;
        }

        /// <summary>
        /// Formats the remaining count (floored at 0) with the limit, for example limit 5 and count
        /// 2 give 3 and 5. With an unlimited package (-1) the formatted text is replaced by an
        /// empty string.
        /// </summary>
        public string GetTxt_CanBuyCount()
        {
            int toInt = GetLimitCount_CanBuy() - GetCount_CanBuy();

            if (toInt <= 0)
                toInt = 0;

            string toTxt = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.GiftPackageUI.format_can_buy_count), toInt, GetLimitCount_CanBuy());

            if (GetLimitCount_CanBuy() == -1)
                toTxt = string.Empty;

            return toTxt;
        }

        public DateTime GetDate_StartTime()
        {
            return m_startTime;
        }

        public DateTime GetDate_EndTime()
        {
            return m_endTime;
        }

        public GetObjClass GetRewardObjs()
        {
            return m_getObjClz;
        }

        /// <summary>
        /// Called after a completed purchase; raising the counter brings it closer to the buy
        /// limit.
        /// </summary>
        public void OnDecreaseRemainCount()
        {
            m_remainCount_CanBuy++;
        }

        public enum eFailureType
        {
            None,
            NotEnough_PlayerLv,
            NotEnough_VIP,
            NotEnough_RemainCount,
            OutOfActivityTime

        }

        private enum eConditionType
        {
            None,
            VIP,
            PlayerLV
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Every conversion builds a new GiftPackage, so each one rereads the settings singletons
        /// and repeats the PlayerPrefs first-purchase check.
        /// </summary>
        public static implicit operator GiftPackage(GiftInfoClass iGetGiftListRes)
        {
            return new GiftPackage(iGetGiftListRes);
        }

        /// <summary>
        /// Drops packages that are time-limited and already expired, then sorts the rest with
        /// CompareTo.
        /// </summary>
        public static List<GiftPackage> TranslateToListBy(List<GiftInfoClass> iList_GiftInfoClz)
        {
            List<GiftPackage> toList_GiftPackage = new List<GiftPackage>(10);

            foreach (GiftInfoClass iter in iList_GiftInfoClz)
            {
                GiftPackage item = iter;

                if (!item.IsLegalGiftPackage())
                    continue;

                // Passing iter goes through the implicit conversion again, so the stored object is
                // a new instance built from the same data, not the one just checked.
                toList_GiftPackage.Add(iter);
            }

            toList_GiftPackage.Sort();

            return toList_GiftPackage;
        }

        #endregion
    }

    #region Override Functions

    public override void OnDataModuleMessage(params object[] iObjects)
    { }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    { }

    #endregion

    #region Dialog Methods

    private string SystemTitle()
    {
        return DialogTxt(eGameText.DialogSentence.title_system);
    }

    private string DialogTxt(eGameText.DialogSentence iDialog)
    {
        return Singleton<SettingsModule>.Ins.GetGameText(iDialog);
    }

    private void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content)
    {
        ShowSystemDialogView(iDialog_Content, null);
    }

    /// <summary>
    /// Relies on m_dialogView, which is set only in Start.
    /// </summary>
    private void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content, System.Action iCallBack)
    {
        m_dialogView.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(iDialog_Content), iCallBack);
    }

    private void ShowSystemOnDeadline()
    {
        m_dialogView.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(eGameText.DialogSentence.message_activity_close_backhome), null);
    }

    #endregion

    #region Send Packet

    private void SendPacket<T>(T iPacket, System.Action<RootPacket> iCallBackResponse)
    {
        m_net.SendPacket(iPacket, iCallBackResponse);
    }
    #endregion

    #region Public Fields

    /// <summary>
    /// True after the last SetGiftPackageRedDot call received a non-empty list, and false
    /// otherwise.
    /// </summary>
    public bool Get_GiftPackageState { get; private set; }

    #endregion

    #region Native Methods

    /// <summary>
    /// Unity calls this before the first frame; packet sending and the dialog helpers fail with a
    /// null reference if they run before it.
    /// </summary>
    private void Start()
    {
        m_net = Singleton<NetWorkModule>.Ins;
        m_dialogView = Singleton<GlobalUIModule>.Ins;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Does nothing for a package already marked as seen, which keeps a second click from appending
    /// its ID to the stored array again.
    /// </summary>
    public void SetNoShowNewGiftIDListInPlayerPrefs(GiftPackage iGiftPackage)
    {
        if (iGiftPackage.IsShowNew)
        {
            iGiftPackage.IsShowNew = false;
            //設定被點到後的紅點狀態
            int[] isNoShowNewGiftID = Singleton<PlayerPrefsModule>.Ins.GetIntArray("isNoShowNewGiftID", 0, 0);
            //把原本的存讀出來
            m_noShowNewGiftID.Clear();

            if (isNoShowNewGiftID.Length > 0)
            {
                m_noShowNewGiftID.AddRange(isNoShowNewGiftID);
            }

            m_noShowNewGiftID.Add(iGiftPackage.GetID());
            //把新的一筆加進來
            Singleton<PlayerPrefsModule>.Ins.SetIntArray("isNoShowNewGiftID", m_noShowNewGiftID.ToArray());
        }
    }

    /// <summary>
    /// Needs m_list_GiftPackage to be filled. It compares every stored ID against every package, so
    /// a stored ID that matches no current package has no effect.
    /// </summary>
    public void SetGiftShowNewStates()
    {
        //讀取已點的存檔，並把抓到的資料的isShowNew設false
        int[] isNoShowNewGiftID = Singleton<PlayerPrefsModule>.Ins.GetIntArray("isNoShowNewGiftID", 0, 0);

        foreach (var id in isNoShowNewGiftID)
        {
            foreach (var gift in m_list_GiftPackage)
            {
                if (gift.GetID().Equals(id))
                {
                    gift.IsShowNew = false;
                }
            }
        }
    }

    public List<GiftPackage> GetList_GiftPackage()
    {
        return m_list_GiftPackage;
    }

    /// <summary>
    /// Results follow the order of the requested IDs, and IDs with no package are skipped. Packages
    /// that fail only on player level or VIP are still returned; expired or sold-out ones are not.
    /// </summary>
    public List<GiftPackage> GetList_CanBuyGiftPackageBy(params int[] iGiftPackageID)
    {
        List<GiftPackage> toList_CanBuyGiftPackage = new List<GiftPackage>(10);

        foreach (var iter in iGiftPackageID)
        {
            foreach (var giftPackage in m_list_GiftPackage)
            {
                if (giftPackage.GetID().Equals(iter))
                {
                    GiftPackage.eFailureType toResult;

                    if (giftPackage.IsCanBuyAfterCheck(out toResult) || IsFailureTypeByVIPorPlayerLv(toResult))
                        toList_CanBuyGiftPackage.Add(giftPackage);

                    // Stops at the first package with this ID, so each requested ID adds at most
                    // one entry.
                    break;
                }
            }
        }

        return toList_CanBuyGiftPackage;
    }

    /// <summary>
    /// Uses the dictionary indexer, so a type with no packages below the tab threshold throws
    /// KeyNotFoundException; GetGiftPackageTypeRedDot shares this behaviour.
    /// </summary>
    public List<GiftPackage> GetList_GiftPackageBy(GiftPackageTypeData iGiftType)
    {
        return m_dic_GiftPackage[iGiftType];
    }

    public GiftPackage GetList_GiftPackageDataByGiftPackageID(int iGiftPackageID)
    {
        return m_list_GiftPackage.Find((_d) => _d.GetID() == iGiftPackageID);
    }

    public List<GiftPackageTypeData> GetList_GiftPackageType()
    {
        List<GiftPackageTypeData> toList_GiftPackageTypeData = new List<GiftPackageTypeData>(m_dic_GiftPackage.Keys);
        return toList_GiftPackageTypeData;

    }

    /// <summary>
    /// 禮包內容有無可點的地方 
    /// </summary>
    public bool GetGiftPackageTypeRedDot(GiftPackageTypeData iGiftType)
    {
        return GetList_GiftPackageBy(iGiftType).FindAll(x => x.IsShowNew == true).Count > 0;
    }

    private bool IsFailureTypeByVIPorPlayerLv(GiftPackage.eFailureType ieFailureType)
    {
        return ieFailureType == GiftPackage.eFailureType.NotEnough_PlayerLv || ieFailureType == GiftPackage.eFailureType.NotEnough_VIP;
    }

    /// <summary>
    /// Rebuilds both collections from scratch on every server reply, so earlier GiftPackage objects
    /// and their "new" flags are discarded.
    /// </summary>
    private void SetServerPackageDataToDic(GetGiftListRes iGiftRes)
    {
        m_list_GiftPackage = GiftPackage.TranslateToListBy(iGiftRes.giftList);
        m_dic_GiftPackage = new Dictionary<GiftPackageTypeData, List<GiftPackage>>();

        foreach (var gift in m_list_GiftPackage)
        {
            //小於 797010000 頁籤內容為 常駐禮包
            if (gift.Type.typeID < 797010000)
            {
                List<GiftPackage> sameTypeGift;

                // Groups packages by the settings object returned from Type; packages are appended
                // in sorted order, so each group keeps the global sort.
                if (m_dic_GiftPackage.TryGetValue(gift.Type, out sameTypeGift))
                {
                    sameTypeGift.Add(gift);
                }
                else
                {
                    m_dic_GiftPackage.Add(gift.Type, new List<GiftPackage>(10) { gift });
                }
            }
        }

        // Must run before SetGiftPackageRedDot so that gifts already seen do not light the red
        // dot.
        SetGiftShowNewStates();

        SetGiftPackageRedDot(m_list_GiftPackage);

        // While the second promotion is active, its end time is reset to -1 only if neither
        // recommended gift from the "ReceiveFirstIAPGift" row appears in the new list; outside
        // that state it is always reset to -1.
        if (Singleton<RecommendModule>.Ins.IsSecondPromoteState())
        {
            //如果礼包都找不到
            RecommendData FirstRecom = Singleton<SettingsModule>.Ins.GetSettingsData<RecommendData>().ToList().FirstOrDefault(_iData => _iData.enumName == "ReceiveFirstIAPGift");
            if (GetList_GiftPackageDataByGiftPackageID(FirstRecom.recommendGift_1) == null && GetList_GiftPackageDataByGiftPackageID((FirstRecom.recommendGift_2)) == null)
            {
                Singleton<RecommendModule>.Ins.IsSecondPromoteEndTime = -1;
            }
        }
        else
        {
            Singleton<RecommendModule>.Ins.IsSecondPromoteEndTime = -1;
        }
    }

    /// <summary>
    /// 禮包紅點判斷
    /// </summary>
    public void SetGiftPackageRedDot(List<GiftPackage> iGiftPackageList)
    {
        // The emptiness check reads the argument, while the red-dot count below always reads
        // m_list_GiftPackage.
        if (iGiftPackageList != null && iGiftPackageList.Count > 0)  //有禮包
        {
            Get_GiftPackageState = true;

            // The dot is visible when at least one package below the tab threshold is still marked
            // as new; the same state is stored as an int under "isGiftShowNewState".
            eRedDotState Get_NewGiftTips = m_list_GiftPackage.FindAll(x => x.Type.typeID < 797010000 && x.IsShowNew == true).Count > 0 ? eRedDotState.Visible : eRedDotState.Hide;
            Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.GiftPackage, Get_NewGiftTips);
            Singleton<PlayerPrefsModule>.Ins.SetInt("isGiftShowNewState", (int)Get_NewGiftTips);
        }
        else  //沒有禮包
        {
            Get_GiftPackageState = false;
            Singleton<PlayerPrefsModule>.Ins.SetInt("isGiftShowNewState", 0);
            Debug.Log("=====禮包無資料或已關閉=====");
        }
    }

    /// <summary>
    /// Sends the client platform, cash type and channel. iExecuteSuccessAction runs only after the
    /// store product list for the returned gifts has been fetched, whatever boolean that fetch
    /// reports.
    /// </summary>
    public void Request_GetGiftListPacket(System.Action iExecuteSuccessAction)
    {
        int iPlatform = RPS_ProjectSettings.ClientOS_Platform();
        int iCashType = Singleton<IAPStoreNetWorkModule>.Ins.IAP_CashType();
        int iChannelTyp = RPS_ProjectSettings.ChannelType().ToInt();

        Debug.Log("iPlatform=" + iPlatform + " ,iCashType=" + iCashType + " ,iChannelTyp=" + iChannelTyp);

        SendPacket(new GetGiftListPacket()
        {
            platform = iPlatform,
            cashType = iCashType,
            channelType = iChannelTyp
        },
        iResPackt =>
        {
            SetServerPackageDataToDic(iResPackt.GetGiftListRes);
            Debug.Log("=====禮包:要求核對後台並取得列表=====");
            IAPModule iapModule = Singleton<IAPModule>.Ins;
            {
                // The product query uses the raw server gift list, including entries that
                // TranslateToListBy dropped as expired.
                iapModule.GetAllProductList(iapModule.GetGifItemSdkID(iResPackt.GetGiftListRes.giftList), (iBool) =>
                {
                    iExecuteSuccessAction();
                    Debug.Log("=====禮包:成功取得後台列表=====");
                });
            }
        });
    }

    /// <summary>
    /// Returns the deferred purchase handler, or null if no deferred purchase has been cached; the
    /// caller passes it the UI update action to run.
    /// </summary>
    public Action<Action> GetCacheCallback_IapProduct()
    {
        return m_cacheIapCallback;
    }

    /// <summary>
    /// Sends the store signature and original receipt JSON along with the gift ID and sid; the
    /// charge ID is filled only when the isVersion_JpOnlyJ setting is on.
    /// </summary>
    public void RequestPurchaseGiftPacket(IAPModule.eGiftFrom from, GiftPackage iGiftPackage, IapProductData iIapProductData, Action iUpdateUiCallBack, Action iCloseLoadingCallBack)
    {
        var sendPacket = new PurchaseGiftPacket()
        {
            giftId = iGiftPackage.GetID(),
            confirmTransactions = iIapProductData.Signature,
            billingData = iIapProductData.OriginalJson,
            sid = iGiftPackage.GetSid(),
            chargeId = RPS_ProjectSettings.isVersion_JpOnlyJ ? Singleton<VseControllerModule>.Ins.ChargeID : string.Empty
        };

        SendPacket(sendPacket, (iResPackt) =>
        {
            Singleton<IAPModule>.Ins.SaveSendIapState(iIapProductData);

            // On the home entrance the reply is shown at once; otherwise handling is deferred into
            // m_cacheIapCallback with iIsIapCall set, so that failure dialogs later receive the UI
            // callback.
            if (Singleton<Home_UIView>.Ins.IsHomePageEntrance())
            {
                SetBuyIAPGifRes(iResPackt, iIapProductData, iGiftPackage, from, iUpdateUiCallBack);
            }
            else
            {
                m_cacheIapCallback = (iCallback) => SetBuyIAPGifRes(iResPackt, iIapProductData, iGiftPackage, from, iCallback, true);
            }

            // The loading indicator closes in both branches, even when the result itself is
            // deferred.
            iCloseLoadingCallBack();
        });
    }

    /// <summary>
    /// Returns null when no list is loaded or no package has this identifier; otherwise returns the
    /// first match.
    /// </summary>
    public string GetPriceNTDByIdentifier(string iIdentifier_Gift)
    {
        if (m_list_GiftPackage == null || m_list_GiftPackage.Count <= 0) return null;

        foreach (var gift in m_list_GiftPackage)
        {
            if (gift.IsSameIdentifier(iIdentifier_Gift))
                return gift.GetPrice_NTD();
        }

        return null;
    }

    #endregion

    #region private Methods

    /// <summary>
    /// The server error code picks the branch: 0 grants the rewards, the known negative codes show
    /// dialogs, and any other value goes to the shared error handler. Tracking events after the
    /// switch are sent for every outcome.
    /// </summary>
    private void SetBuyIAPGifRes(RootPacket iRootPacket, IapProductData iIapProductData, GiftPackage iGiftPackage, IAPModule.eGiftFrom giftFrom, System.Action iUpdateUiCallBack, bool iIsIapCall = false)
    {
        int iIntErrorCode = iRootPacket.PurchaseGiftRes.errorCode;
        eBuyIAPGifResErrorCode iResErrorCode = (eBuyIAPGifResErrorCode)iIntErrorCode;

        switch (iResErrorCode)
        {
            case eBuyIAPGifResErrorCode.complete:
                // Updates only this GiftPackage instance; the counter changes here without a new
                // gift list request.
                iGiftPackage.OnDecreaseRemainCount();

                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame
                (iRootPacket.PurchaseGiftRes.gotList.GetObjClassMany_to_One(), true, iUpdateUiCallBack);

                // Marks the first gift as received once and mirrors the value into the
                // "isFirstIAP" PlayerPrefs key on every successful purchase.
                if (Singleton<IAPModule>.Ins.isReceiveFristGift == 0)
                {
                    Singleton<IAPModule>.Ins.isReceiveFristGift = 1;
                }
                Singleton<PlayerPrefsModule>.Ins.SetInt("isFirstIAP", Singleton<IAPModule>.Ins.isReceiveFristGift);

                SetTrack(iGiftPackage.GetIdentifier());

                Dictionary<string, object> paramters_Purchased = new Dictionary<string, object>();
                paramters_Purchased.Add("fb_content_type", eIAPType.GiftPackage.ToString());
                paramters_Purchased.Add("fb_content_id", iGiftPackage.GetID());
                paramters_Purchased.Add("fb_num_items", 1);
                paramters_Purchased.Add("fb_currency", Singleton<IAPModule>.Ins.GetSDKMoneyType(iGiftPackage.GetIdentifier()));
                Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_PURCHASED, paramters_Purchased);

                // Reports which entry point the purchase came from, using the cast value of
                // giftFrom.
                GiftPackageClickRecordPacket sendPacket = new GiftPackageClickRecordPacket();
                sendPacket.giftPackageIdBuy = iGiftPackage.GetID();
                sendPacket.giftType = (int)giftFrom;
                Singleton<NetWorkModule>.Ins.SendPacket(sendPacket);
                break;
            case eBuyIAPGifResErrorCode.notExist:
                // In the immediate path the UI update callback is passed as null on failure, so
                // iUpdateUiCallBack is only invoked on success; in the deferred path it is handed
                // to the dialog.
                ShowSystemDialogView(eGameText.DialogSentence.message_no_this_product, iIsIapCall ? iUpdateUiCallBack : null);
                break;

            case eBuyIAPGifResErrorCode.passFail:
                ShowSystemDialogView(eGameText.DialogSentence.message_iap_pass_fail, iIsIapCall ? iUpdateUiCallBack : null);
                break;

            case eBuyIAPGifResErrorCode.failLog:
                ShowSystemDialogView(eGameText.DialogSentence.message_iap_fail, iIsIapCall ? iUpdateUiCallBack : null);
                break;

            case eBuyIAPGifResErrorCode.notEnough:
                m_dialogView.OneBtnOK_Message_TextDialog(SystemTitle(), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.CostumesUI.condition_not_finished), iIsIapCall ? iUpdateUiCallBack : null);
                break;

            case eBuyIAPGifResErrorCode.datePass:
                ShowSystemDialogView(eGameText.DialogSentence.message_datePass, iIsIapCall ? iUpdateUiCallBack : null);
                break;

            case eBuyIAPGifResErrorCode.timeNotEnough:
                m_dialogView.OneBtnOK_Message_TextDialog(SystemTitle(), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.times_not_enough), iIsIapCall ? iUpdateUiCallBack : null);
                break;

            default:
                // Reinterprets the unhandled purchase code as a general error type so the shared
                // handler can show its own message.
                Logic.UniversalErrorCode((eErrorCodeType)iIntErrorCode, iIsIapCall ? iUpdateUiCallBack : null);
                break;
        }

        //辣台加購FB事件
        #region Special - FB(Facebook)
        Dictionary<string, object> paramters_ = new Dictionary<string, object>();
        // Facebook payment and checkout events are sent for every reply, with success given as 1
        // only when the error code is 0.
        paramters_.Add("fb_success", iIntErrorCode == 0 ? 1 : 0);
        Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_ADDED_PAYMENT_INFO, paramters_);

        Dictionary<string, object> paramters = new Dictionary<string, object>();
        paramters.Add("fb_content_type", eIAPType.GiftPackage.ToString());
        paramters.Add("fb_content_id", iGiftPackage.GetID());
        paramters.Add("fb_num_items", 1);
        paramters.Add("fb_currency", Singleton<IAPModule>.Ins.GetSDKMoneyType(iGiftPackage.GetIdentifier()));
        paramters.Add("fb_payment_info_available", iIntErrorCode == 0 ? 1 : 0);
        Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_INITIATED_CHECKOUT, paramters);        
        #endregion
        #region Special - Tracking for Brabevel In App Purchase
        // The extra purchase tracking runs only when the isVersion_SE_AsiaOnlyA setting is on. The
        // transaction log is always written, with state 1 on success and -1 otherwise, while the
        // purchase event is sent only on success.
        if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
        {
            BrabevelModule iBrabevelModule = Singleton<BrabevelModule>.Ins;
            string isStoreVendor = "google";
            int isPurchaseState_IntValue = -1;

            if (iIntErrorCode == 0)
            {
                isPurchaseState_IntValue = 1;
                iBrabevelModule.BrabevelInAppPurchaseTracking(iGiftPackage.GetPrice_NTD(), "GiftPack", iGiftPackage.GetIdentifier(), Singleton<IAPModule>.Ins.GetSDKMoneyType(iGiftPackage.GetIdentifier()));
            }
            iBrabevelModule.BrabevelInAppPurchaseTransactionLog("2", iBrabevelModule.GetBrabevelUserId(), "IAP", isStoreVendor, iGiftPackage.GetIdentifier(),
                iIapProductData.OrderID, iGiftPackage.GetPrice_NTD(), "Pack", iGiftPackage.GetName(), isPurchaseState_IntValue.ToString());
        }
        #endregion
    }

    /// <summary>
    /// Each tracked package matches one of two accepted identifier spellings; a null identifier or
    /// any identifier not listed sends no event.
    /// </summary>
    private void SetTrack(string iIdentifier)
    {
        if (iIdentifier == null)
            return;

        if (iIdentifier.Equals("teldatia.gp.t12k.pack01") || iIdentifier.Equals("teldatia.gp.t12k_Pack01"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_pack01_30, TrackingModule.EnumFacebookTrack.None);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k.pack02") || iIdentifier.Equals("teldatia.gp.t12k_Pack02"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_pack02_90, TrackingModule.EnumFacebookTrack.None);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k.pack03") || iIdentifier.Equals("teldatia.gp.t12k_Pack03"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_pack03_150, TrackingModule.EnumFacebookTrack.None);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k.pack04") || iIdentifier.Equals("teldatia.gp.t12k_Pack04"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_pack04_300, TrackingModule.EnumFacebookTrack.None);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k.pack05") || iIdentifier.Equals("teldatia.gp.t12k_Pack05"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_pack05_450, TrackingModule.EnumFacebookTrack.None);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k.pack06") || iIdentifier.Equals("teldatia.gp.t12k_Pack06"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_pack06_890, TrackingModule.EnumFacebookTrack.None);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k.pack07") || iIdentifier.Equals("teldatia.gp.t12k_Pack07"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_pack07_1490, TrackingModule.EnumFacebookTrack.None);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k.pack08") || iIdentifier.Equals("teldatia.gp.t12k_Pack08"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_pack08_2990, TrackingModule.EnumFacebookTrack.None);
        }
    }

    /// <summary>
    /// Mirrors the error codes in the purchase reply: 0 is success and each negative value has its
    /// own dialog in SetBuyIAPGifRes; any other value is passed on as a general error.
    /// </summary>
    private enum eBuyIAPGifResErrorCode
    {
        complete = 0,

        notExist = -1,

        passFail = -2,

        failLog = -3,

        notEnough = -4,

        datePass = -5,

        /// <summary>收購、出售次數不足 </summary>
        timeNotEnough = -6
    }

    #endregion
}
