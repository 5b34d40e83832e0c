/*
 * Keeps the client-side shop state: product rows for every store, the paid-refresh count per
 * store, and which store pages the player has opened. It answers UI queries by joining that state
 * with settings tables read through SettingsModule. The page IDs in m_stroeTypeList become cached
 * settings rows in SetStoreSettingsDataList, and most lookups search that cache, so it must be
 * filled first. Refresh prices come from a base-plus-increase formula for the first
 * dailySpeicialOfferTimes refreshes and from StoreRefreshData rows after that. The read-page list
 * is saved to PlayerPrefs and, with the product counts, decides the home-page red dot in
 * RedDotModule.
 */
using com.teldatia.game.protobuf;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StoreModule : DataModuleBase
{
    /// <summary>
    /// Only SetIsStoreID writes this; nothing else in this class reads it.
    /// </summary>
    public int IsStoreID { get; private set; }

    /// <summary>
    /// Passed to RedDotModule when the home red dot is added. SetStoreHomeRedDotStatus zeroes it
    /// once every open page is read, and CheckAdCdRedDot only acts while it is 0.
    /// </summary>
    public long IsHomeRedDotTriggerTimes { get; set; }

    public bool IsBCUpdateStore { get; set; }

    /// <summary>
    /// SetStoreHomeRedDotStatus zeroes this when no shelf-type-1 product has purchases left.
    /// CheckAdCdRedDot requires it to equal 1.
    /// </summary>
    public long IsHomeRedDotExpireTimes { get; set; }

    public Action m_openUI_CallBack;

    /// <summary>
    /// Products of all stores in one list, told apart by storeID. Adding a product does not check
    /// for duplicates, so old rows stay until RemoveProductList or ClearStoreList removes them.
    /// </summary>
    private List<Store> m_stroeProduct = new List<Store>();

    public List<com.teldatia.game.protobuf.GetObjClass> m_TempAdReWardList = new List<com.teldatia.game.protobuf.GetObjClass>();

    /// <summary>
    /// Store IDs of the pages in use. It drives SetStoreSettingsDataList, SetStoreHaveReadList and
    /// CheckAllStoreRedDotState.
    /// </summary>
    public List<int> m_stroeTypeList = new List<int>();

    /// <summary>
    /// One settings row per page ID, sorted by storePageOrder. A page ID with no matching settings
    /// row adds a null entry.
    /// </summary>
    public List<StoreSettingsData> m_storeSettingsDataList = new List<StoreSettingsData>();

    /// <summary>
    /// Refresh counts keyed by store ID. Reading a store that was never set throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<int, int> m_storeHaveResetCountList = new Dictionary<int, int>();

    /// <summary>
    /// Store IDs whose page the player has opened. Every change is written back to PlayerPrefs
    /// under "isStoreHaveReadList".
    /// </summary>
    private List<int> m_storeHaveReadList = new List<int>();

    public int m_NPCStatesType = 1;
    /// <summary>
    /// Its single member takes the value of the global eNPCStatesType.checkout.
    /// </summary>
    public enum eNPCStatesType { BuyButBtnGotoEnd = global::eNPCStatesType.checkout }

    /// <summary>
    /// Reused buffer. GetStoreTypeNpcAnimatorList clears it and returns it, so a later call
    /// overwrites the list an earlier caller holds.
    /// </summary>
    private List<string> _npcAnimatorList = new List<string>();

    public void SetIsStoreID(int iStoreID)
    {
        this.IsStoreID = iStoreID;
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
        throw new NotImplementedException();
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
        throw new NotImplementedException();
    }

    public void Update()
    {
        this.CheckAdCdRedDot();
    }

    public void AddStoreProduct(
        int iStoreTypeID,
        int iProductSID,
        int iItemID,
        int iItemSet,
        int iNowBuyCount,
        int iMaxBuyCount,
        int iCurrencyType,
        int iPrice,
        string iCondition,
        int iShelfType,
        string iProductPromo,
        string iLimitPromo,
        int iOrder)
    {
        // The arguments go to Store in the same order they are received.
        Store o_store = new Store(iStoreTypeID, iProductSID, iItemID, iItemSet, iNowBuyCount, iMaxBuyCount, iCurrencyType, iPrice, iCondition, iShelfType, iProductPromo, iLimitPromo, iOrder);
        this.m_stroeProduct.Add(o_store);
    }

    public List<Store> GetStoreTypeProductList(int iStoreID)
    {
        List<Store> var_temporaryList = this.m_stroeProduct.Where((_istroeProduct) => _istroeProduct.storeID == iStoreID).ToList();

        return var_temporaryList;
    }

    public void RemoveProductList(int iStoreID)
    {
        this.m_stroeProduct.RemoveAll((_istroeProduct) => _istroeProduct.storeID == iStoreID);
    }

    /// <summary>
    /// The first row in iStorelist with the matching productSID gets the new count. A matching row
    /// must exist.
    /// </summary>
    public void SetProductBuyCount(List<Store> iStorelist, int iProductSID, int iNowBuyCount)
    {
        Store var_store = iStorelist.Where((_iStore) => _iStore.productSID == iProductSID).FirstOrDefault();
        var_store.nowBuyCount = iNowBuyCount;
    }

    /// <summary>
    /// With -1, all products, reset counts and read marks are cleared. With a store ID, only that
    /// store's products and read mark go, and its reset count stays. Either way the read list is
    /// saved again, so a cleared store reads as unread and shows its red dot.
    /// </summary>
    public void ClearStoreList(int storeID = -1)
    {
        if (storeID == -1)
        {
            this.m_stroeProduct.Clear();
            this.m_storeHaveResetCountList.Clear();
            m_storeHaveReadList.Clear();
        }
        else
        {
            this.m_stroeProduct.RemoveAll((_iData) => _iData.storeID == storeID);
            m_storeHaveReadList.Remove(storeID);
        }
        Singleton<PlayerPrefsModule>.Ins.SetIntArray("isStoreHaveReadList", m_storeHaveReadList.ToArray());
    }

    /// <summary>
    /// Inserts the count or overwrites it, so calling it again for the same store replaces the
    /// value.
    /// </summary>
    public void SetStoreHaveResetCount(int iStoreID, int iHaveRestCount)
    {
        if (!this.m_storeHaveResetCountList.ContainsKey(iStoreID))
            this.m_storeHaveResetCountList.Add(iStoreID, iHaveRestCount);
        else
            this.m_storeHaveResetCountList[iStoreID] = iHaveRestCount;
    }

    public int GetStoreHaveResetCount(int iStoreID)
    {
        return this.m_storeHaveResetCountList[iStoreID];
    }

    /// <summary>
    /// Uses base + count × increase without checking the special-offer limit. Example: base 10,
    /// count 2, increase 5 gives 20.
    /// </summary>
    public int GetStoreHaveResetCost(int iStoreID)
    {
        StoreSettingsData var_storeSettingData = GetStoreSettingsData(iStoreID);
        int var_moneyNum = var_storeSettingData.dailySpeicialOfferBase + GetStoreHaveResetCount(iStoreID) * var_storeSettingData.dailySpeicialOfferIncrease;
        return var_moneyNum;
    }

    public void SetStoreSettingsDataList()
    {
        // Each page ID is looked up in the full StoreSettingsData table. The rows are appended to
        // the cache, which is not cleared first.
        List<StoreSettingsData> _storeSettingsDataList = Singleton<SettingsModule>.Ins.GetSettingsData<StoreSettingsData>().ToList();
        for (int i = 0; i < this.m_stroeTypeList.Count; ++i)
        {
            this.m_storeSettingsDataList.Add(_storeSettingsDataList.Where(_iStoreSetting => _iStoreSetting.storeID == this.m_stroeTypeList[i]).FirstOrDefault());
        }

        //依开表排序笫二层
        if (this.m_storeSettingsDataList.Count > 0)
        {
            // List.Sort is not stable, so pages with equal storePageOrder may come out in any
            // order.
            this.m_storeSettingsDataList.Sort((x, y) => x.storePageOrder.CompareTo(y.storePageOrder));
        }
    }

    public List<StoreSettingsData> GetStoreSettingsDataList()
    {
        return this.m_storeSettingsDataList;
    }

    /// <summary>
    /// Indexes the raw settings table by position, not by store ID. The enum value must therefore
    /// match the row's position in the table.
    /// </summary>
    public int GetStoreID(int iEnumNum)
    {
        List<StoreSettingsData> _storeSettingsDataList = Singleton<SettingsModule>.Ins.GetSettingsData<StoreSettingsData>().ToList();

        int storeID = _storeSettingsDataList[iEnumNum].storeID;

        return storeID;
    }

    /// <summary>
    /// 抓工作表里的值
    /// </summary>
    /// <param name="iStoreID"></param>
    public StoreSettingsData GetStoreSettingsData(int iStoreID)
    {
        return GetStoreSettingsDataList().Where(_iStoreSetting => _iStoreSetting.storeID == iStoreID).FirstOrDefault();
    }

    /// <summary>
    /// 抓工作表里的值
    /// </summary>
    /// <param name="iProductSID"></param>
    public StoreProductListData GetStoreProductListData(int iProductSID)
    {
        // Reloads the whole product table on each call and returns the first row whose productID
        // matches, or null.
        List<StoreProductListData> _storeProductListDataList = Singleton<SettingsModule>.Ins.GetSettingsData<StoreProductListData>().ToList();

        return _storeProductListDataList.Where(_iStoreSetting => _iStoreSetting.productID == iProductSID).FirstOrDefault();
    }

    /// <summary>
    /// The store's time field is split into pieces. Each piece is formatted into the localized
    /// rest_time text and parsed with DateTime.Parse, which throws on text it cannot read. The
    /// first piece whose time is at or after server time is returned. Example: pieces A and B, with
    /// the server time between them, returns B. If the server time is past both, A is returned.
    /// </summary>
    public string GetStoreResetTime(int iStoreID)
    {
        List<StoreSettingsData> var_storeSettingsData = GetStoreSettingsDataList();
        string var_storeResetTime = var_storeSettingsData.Where(_iStoreSetting => _iStoreSetting.storeID == iStoreID).FirstOrDefault().time;
        string var_storeRefreshTimeIsOut = string.Empty;
        string var_gameTextRefreshTime = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Store.rest_time);
        // Split always yields at least one piece, so the fallback is the first entry, or the whole
        // string when it has no separator.
        if (var_storeResetTime.Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray()).Length > 0)
        {
            var_storeRefreshTimeIsOut = var_storeResetTime.Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray())[0];
        }

        //取得现在时间
        DateTime var_serverTime = Singleton<TimeModule>.Ins.ServerTime;

        foreach (string iStoreResetTimeKey in var_storeResetTime.Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray()))
        {
            string var_serviceTime = string.Format(var_gameTextRefreshTime, iStoreResetTimeKey);
            if (DateTime.Compare(DateTime.Parse(var_serviceTime), var_serverTime) >= 0)
            {
                var_storeRefreshTimeIsOut = iStoreResetTimeKey;
                break;
            }
        }

        return var_storeRefreshTimeIsOut;
    }

    /// <summary>
    /// 商店有开启的页面才要记录
    /// </summary>
    public void SetStoreHaveReadList()
    {
        m_storeHaveReadList.Clear();
        var var_tempStoreHaveReadList = Singleton<PlayerPrefsModule>.Ins.GetIntArray("isStoreHaveReadList").ToList();
        for (int i = 0; i < this.m_stroeTypeList.Count; ++i)
        {
            if (var_tempStoreHaveReadList.FindAll((_iStoreID) => _iStoreID == this.m_stroeTypeList[i]).Count > 0)
            {
                m_storeHaveReadList.Add(this.m_stroeTypeList[i]);
            }
        }
        Singleton<PlayerPrefsModule>.Ins.SetIntArray("isStoreHaveReadList", m_storeHaveReadList.ToArray());
    }

    /// <summary>
    /// Adds the ID only if it is absent, then saves the list.
    /// </summary>
    public void SetHaveReadStoreID(int iStoreID)
    {
        if (m_storeHaveReadList.FindAll((_iStoreID) => _iStoreID == iStoreID).Count <= 0)
        {
            m_storeHaveReadList.Add(iStoreID);
        }
        Singleton<PlayerPrefsModule>.Ins.SetIntArray("isStoreHaveReadList", m_storeHaveReadList.ToArray());
    }

    /// <summary>
    /// True means the page is unread and should show a red dot.
    /// </summary>
    public bool GetStoreRedDotState(int iStoreID)
    {
        if (m_storeHaveReadList.FindAll((_iStoreID) => _iStoreID == iStoreID).Count <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True if any open page is unread. With no pages it returns false.
    /// </summary>
    public bool CheckAllStoreRedDotState()
    {
        for (int i = 0; i < this.m_stroeTypeList.Count; ++i)
        {
            if (m_storeHaveReadList.FindAll((_iStoreID) => _iStoreID == this.m_stroeTypeList[i]).Count <= 0)
            {
                return true;
            }
        }
        return false;
    }

    public void SetStoreHomeRedDotStatus()
    {
        // Counts shelf-type-1 products that can still be bought.
        var var_tempRedDotCount = this.m_stroeProduct.FindAll((x) => x.shelfType == 1 && x.nowBuyCount < x.maxBuyCount).Count;
        if (var_tempRedDotCount == 0)
        {
            this.IsHomeRedDotExpireTimes = 0;
        }
        if (!CheckAllStoreRedDotState())
        {
            this.IsHomeRedDotTriggerTimes = 0;
        }

        // The home red dot is removed when every page is read and either no such product remains
        // or the ad cooldown is on. Otherwise it is added with the current trigger and expire
        // times. The ad check goes through the singleton instance, not this object.
        if ((var_tempRedDotCount == 0 && !CheckAllStoreRedDotState()) ||
            (var_tempRedDotCount != 0 && Singleton<StoreModule>.Ins.IsAdCdTimeOn() && !CheckAllStoreRedDotState()))
        {
            Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.Store);
            Singleton<RedDotModule>.Ins.RemoveHomePageShowRefreshTip(eSystemIDData.Store);
        }
        else
        {
            Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Store, this.IsHomeRedDotTriggerTimes, this.IsHomeRedDotExpireTimes);
        }
    }

    public string GetStoreTypeName(int iStoreID)
    {
        StoreSettingsData var_storeSettingData = GetStoreSettingsData(iStoreID);

        return var_storeSettingData.storePageName;
    }

    /// <summary>
    /// The enum value is used as a row position through GetStoreID, then turned into a name.
    /// </summary>
    public string GetStoreTypeName(eStoreSettingsData iStoreType)
    {
        return this.GetStoreTypeName(this.GetStoreID((int)iStoreType));
    }

    /// <summary>
    /// 获取商店此物品商品数量
    /// </summary>
    /// <param name="iStoreID"></param>
    /// <param name="iItemID"></param>
    /// <returns></returns>
    public int GetItemInStoreCount(int iStoreID, int iItemID)
    {
        List<Store> var_temporaryList = this.m_stroeProduct.Where((_istroeProduct) => _istroeProduct.storeID == iStoreID && _istroeProduct.itemID == iItemID).ToList();
        return var_temporaryList.Count;
    }

    /// <summary>
    /// Gets the store's systemNPCDialogId from the cached settings, then returns the model of the
    /// first NPCDialogData row with that ID. Either lookup missing throws.
    /// </summary>
    public string GetStoreNpc(int iStoreID)
    {
        List<StoreSettingsData> var_storeSettingsData = this.GetStoreSettingsDataList();
        int _npcDialogid = var_storeSettingsData.Where(_iStoreSetting => _iStoreSetting.storeID == iStoreID).FirstOrDefault().systemNPCDialogId;

        List<NPCDialogData> _nPCDialogDataList = Singleton<SettingsModule>.Ins.GetSettingsData<NPCDialogData>().ToList();
        string var_npcModel = _nPCDialogDataList.Where(_iData => _iData.systemNPCDialogId == _npcDialogid).FirstOrDefault().systemNPCModel;
        return var_npcModel;
    }

    /// <summary>
    /// Collects the distinct npcAction values of the store's dialog rows, in table order.
    /// </summary>
    public List<string> GetStoreTypeNpcAnimatorList(int iStoreID)
    {
        StoreSettingsData _storeSettingData = GetStoreSettingsData(iStoreID);

        List<NPCDialogData> _nPCDialogDataList = Singleton<SettingsModule>.Ins.GetSettingsData<NPCDialogData>().ToList();
        List<NPCDialogData> var_storeNpcDialogDataListt = _nPCDialogDataList.Where(_iData => _iData.systemNPCDialogId == _storeSettingData.systemNPCDialogId).ToList();
        _npcAnimatorList.Clear();
        for (int i = 0; i < var_storeNpcDialogDataListt.Count; ++i)
        {
            if (!_npcAnimatorList.Contains(var_storeNpcDialogDataListt[i].npcAction))
            {
                _npcAnimatorList.Add(var_storeNpcDialogDataListt[i].npcAction);
            }
        }
        return _npcAnimatorList;
    }

    /// <summary>
    /// Picks a random row among the store's dialog rows whose dialogType equals useType.
    /// Random.Range excludes its int maximum, so the index is valid. With no such row, Range(0, 0)
    /// returns 0 and indexing throws.
    /// </summary>
    public string GetStoreTypeNpcAnimatorName(int iStoreID, int useType)
    {
        StoreSettingsData _storeSettingData = this.GetStoreSettingsData(iStoreID);

        List<NPCDialogData> _nPCDialogDataList = Singleton<SettingsModule>.Ins.GetSettingsData<NPCDialogData>().ToList();
        List<NPCDialogData> var_storeNpcDialogDataListt = _nPCDialogDataList.Where(_iData => _iData.systemNPCDialogId == _storeSettingData.systemNPCDialogId).ToList();
        List<NPCDialogData> var_storebeenplayActionDataList = var_storeNpcDialogDataListt.Where(_iData => _iData.dialogType == useType).ToList();
        return var_storebeenplayActionDataList[UnityEngine.Random.Range(0, var_storebeenplayActionDataList.Count)].npcAction;
    }

    /// <summary>
    /// Makes its own random pick, so an animator name and a dialog text fetched in separate calls
    /// may come from different rows.
    /// </summary>
    public string GetStoreTypeNpcAnimatorDialog(int iStoreID, int useType)
    {
        StoreSettingsData _storeSettingData = this.GetStoreSettingsData(iStoreID);

        List<NPCDialogData> _nPCDialogDataList = Singleton<SettingsModule>.Ins.GetSettingsData<NPCDialogData>().ToList();
        List<NPCDialogData> var_storeNpcDialogDataListt = _nPCDialogDataList.Where(_iData => _iData.systemNPCDialogId == _storeSettingData.systemNPCDialogId).ToList();
        List<NPCDialogData> var_storebeenplayActionDataList = var_storeNpcDialogDataListt.Where(_iData => _iData.dialogType == useType).ToList();
        return var_storebeenplayActionDataList[UnityEngine.Random.Range(0, var_storebeenplayActionDataList.Count)].dialogText;
    }

    //刷新功能

    /// <summary>
    /// 商店刷新开关
    /// </summary>
    /// <param name="iStoreID"></param>
    public bool GetOpenResetCountOffStates(int iStoreID, string resetCountLimitStr = null, string moneyLimitStr = null)
    {
        StoreSettingsData var_storeSettingData = GetStoreSettingsData(iStoreID);

        //觸發VipTimes
        int var_tempTimes = this.GetStoreHaveResetCount(iStoreID) - var_storeSettingData.dailySpeicialOfferTimes;
        // Only refreshes beyond the special-offer phase count against the VIP limit. Example:
        // times 3, count 5, limit 2 gives 2 ≥ 2, so blocked. In the first phase var_tempTimes is
        // negative.
        if (var_tempTimes >= Singleton<VipModule>.Ins.GetVipLimitData(eVipLimitType.Store))
        {
            if (resetCountLimitStr != null)
            {
                Singleton<HintViewModule>.Ins.ShowText(resetCountLimitStr);
            }
            return true;
        }

        List<StoreRefreshData> _storeRefreshDataList = Singleton<SettingsModule>.Ins.GetSettingsData<StoreRefreshData>().ToList();
        List<StoreRefreshData> var_tempStoreRefreshDataList = _storeRefreshDataList.Where(_iStoreSetting => _iStoreSetting.storeID == iStoreID).ToList();

        if (this.GetStoreHaveResetCount(iStoreID) < var_storeSettingData.dailySpeicialOfferTimes)
        {
            //建立扣款一次 大於等於的話 從刷新表扣款
            int var_moneyNum = var_storeSettingData.dailySpeicialOfferBase + this.GetStoreHaveResetCount(iStoreID) * var_storeSettingData.dailySpeicialOfferIncrease;
            // Compares the player's holding of the special-offer cost item with the formula price.
            int var_haveMonrryNum = Singleton<ItemModule>.Ins.GetItem(var_storeSettingData.speicialOfferRequire.itemID).amount;
            if (var_haveMonrryNum < var_moneyNum)
            {
                if (moneyLimitStr != null)
                {
                    // Two specific cost item IDs open a currency purchase window instead of the
                    // hint text.
                    if (var_storeSettingData.speicialOfferRequire.itemID == 200000001)//開啟買鑽
                    {
                        Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                    }
                    else if (var_storeSettingData.speicialOfferRequire.itemID == 200000050)//開啟買幣
                    {
                        Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                    }
                    else
                    {
                        Singleton<HintViewModule>.Ins.ShowText(moneyLimitStr);
                    }
                }
                return true;
            }
        }
        else
        {
            //先判斷刷新表滿了沒
            if (var_tempTimes >= var_tempStoreRefreshDataList.Count)
            {
                if (resetCountLimitStr != null)
                {
                    Singleton<HintViewModule>.Ins.ShowText(resetCountLimitStr);
                }
                return true;
            }

            //從刷新表扣款
            int var_moneyNum = var_tempStoreRefreshDataList[var_tempTimes].itemCost;
            int var_haveMonrryNum = Singleton<ItemModule>.Ins.GetItem(var_tempStoreRefreshDataList[var_tempTimes].itemID.itemID).amount;
            if (var_haveMonrryNum < var_moneyNum)
            {
                if (moneyLimitStr != null)
                {
                    if (var_tempStoreRefreshDataList[var_tempTimes].itemID.itemID == 200000001)//開啟買鑽
                    {
                        Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                    }
                    else if (var_tempStoreRefreshDataList[var_tempTimes].itemID.itemID == 200000050)//開啟買幣
                    {
                        Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                    }
                    else
                    {
                        Singleton<HintViewModule>.Ins.ShowText(moneyLimitStr);
                    }
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// UI刷新 此刷新價錢
    /// </summary>
    /// <param name="iStoreID"></param>
    public string GetResetCost(int iStoreID)
    {
        StoreSettingsData var_storeSettingData = GetStoreSettingsData(iStoreID);
        List<StoreRefreshData> _storeRefreshDataList = Singleton<SettingsModule>.Ins.GetSettingsData<StoreRefreshData>().ToList();
        List<StoreRefreshData> var_tempStoreRefreshDataList = _storeRefreshDataList.Where(_iStoreSetting => _iStoreSetting.storeID == iStoreID).ToList();
        if (this.GetStoreHaveResetCount(iStoreID) < var_storeSettingData.dailySpeicialOfferTimes)
        {
            return (var_storeSettingData.dailySpeicialOfferBase + this.GetStoreHaveResetCount(iStoreID) * var_storeSettingData.dailySpeicialOfferIncrease).ToString();
        }
        else
        {
            int var_different = this.GetStoreHaveResetCount(iStoreID) - var_storeSettingData.dailySpeicialOfferTimes;
            // Past the table's last row, when every refresh is used, the last row's cost is kept.
            int var_storemoneyNum = var_tempStoreRefreshDataList[Mathf.Min(var_different, var_tempStoreRefreshDataList.Count - 1)].itemCost;
            return var_storemoneyNum.ToString();
        }
    }

    /// <summary>
    /// Follows the same two phases as GetResetCost, returning the cost item's uiAssetID instead of
    /// a price.
    /// </summary>
    public string GetResetIconID(int iStoreID)
    {
        StoreSettingsData var_storeSettingData = this.GetStoreSettingsData(iStoreID);
        List<StoreRefreshData> _storeRefreshDataList = Singleton<SettingsModule>.Ins.GetSettingsData<StoreRefreshData>().ToList();
        List<StoreRefreshData> var_tempStoreRefreshDataList = _storeRefreshDataList.Where(_iStoreSetting => _iStoreSetting.storeID == iStoreID).ToList();
        if (this.GetStoreHaveResetCount(iStoreID) < var_storeSettingData.dailySpeicialOfferTimes)
        {
            string var_moneyIconID = var_storeSettingData.speicialOfferRequire.uiAssetID;
            return var_moneyIconID;
        }
        else
        {
            int var_different = this.GetStoreHaveResetCount(iStoreID) - var_storeSettingData.dailySpeicialOfferTimes;
            string var_moneyIconID = var_tempStoreRefreshDataList[Mathf.Min(var_different, var_tempStoreRefreshDataList.Count - 1)].itemID.uiAssetID;
            return var_moneyIconID;
        }
    }

    /// <summary>
    /// Follows the same two phases as GetResetCost, returning the cost item's ID.
    /// </summary>
    public int GetResetItemID(int iStoreID)
    {
        StoreSettingsData var_storeSettingData = this.GetStoreSettingsData(iStoreID);
        List<StoreRefreshData> _storeRefreshDataList = Singleton<SettingsModule>.Ins.GetSettingsData<StoreRefreshData>().ToList();
        List<StoreRefreshData> var_tempStoreRefreshDataList = _storeRefreshDataList.Where(_iStoreSetting => _iStoreSetting.storeID == iStoreID).ToList();
        if (this.GetStoreHaveResetCount(iStoreID) < var_storeSettingData.dailySpeicialOfferTimes)
        {
            int var_moneyIconID = var_storeSettingData.speicialOfferRequire.itemID;
            return var_moneyIconID;
        }
        else
        {
            int var_different = this.GetStoreHaveResetCount(iStoreID) - var_storeSettingData.dailySpeicialOfferTimes;
            int var_moneyIconID = var_tempStoreRefreshDataList[Mathf.Min(var_different, var_tempStoreRefreshDataList.Count - 1)].itemID.itemID;
            return var_moneyIconID;
        }
    }
    /// <summary>
    /// CD時間開關
    /// </summary>
    /// <returns></returns>
    public bool IsAdCdTimeOn()
    {
        //隱藏此商店廣告區
        bool var_adTimeOpen = false;
        // Returns false as written. The ad-cooldown branches in SetStoreHomeRedDotStatus and
        // CheckAdCdRedDot depend on this value.
        return var_adTimeOpen;
    }

    /// <summary>
    /// Runs from Update. It only acts when home red dots exist, the trigger time is 0, the expire
    /// time is 1, no Store_UIView is in the scene and the ad cooldown is on.
    /// </summary>
    private void CheckAdCdRedDot()
    {
        if (Singleton<RedDotModule>.Ins.homePageRedDotList.Count > 0 &&
            this.IsHomeRedDotTriggerTimes == 0 &&
            this.IsHomeRedDotExpireTimes == 1 &&
            UnityEngine.Object.FindObjectOfType<Store_UIView>() == null &&
            Singleton<StoreModule>.Ins.IsAdCdTimeOn())
        {
            // The saved "isAdCdTime" string is read as a server timestamp. Convert.ToInt64 throws
            // if it is not numeric.
            DateTime var_shelfcd = Utility.ServerLongToDateTime(System.Convert.ToInt64(Singleton<PlayerPrefsModule>.Ins.GetString("isAdCdTime")));

            // Once the cooldown end has passed, the saved value is set to "0" and the home red dot
            // is added again.
            if ((var_shelfcd - Singleton<TimeModule>.Ins.ServerTime).TotalSeconds <= 0)
            {
                Singleton<PlayerPrefsModule>.Ins.SetString("isAdCdTime", "0");
                Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Store, this.IsHomeRedDotTriggerTimes, this.IsHomeRedDotExpireTimes);
            }
        }
    }
}
