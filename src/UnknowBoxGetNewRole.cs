/*
 * Turns the objects granted by a box into what the draw animation shows: newly obtained roles,
 * repeated roles whose star level is raised, and one card back per shown card. The constructors
 * fix the order: build backs, queue new roles, promote repeated roles, then possibly fake some
 * high-rarity backs. Repeated roles are either added as role cards or swapped into a back that
 * carries a full-star bonus item. Callers then dequeue roles to display and read backs, effects
 * and merged or unmerged grant lists.
 */
using com.teldatia.game.protobuf;
using System.Collections.Generic;
using UnityEngine;

// 【需求】
// 1.開出新的角色的最小單位是 item(一張卡牌)。
//   因為他的條件內含著角色名稱,角色星數,角色類型
// 2.但兩者都可以觸發獎勵資訊(item 會特別合併.原因是客戶要求當獲得同一個道具時,將他合併在一起)
// 3.因為星數也可提升,同時提升的就是角色裡的星數獎勵資訊

/** 消耗道具的物件 */
public class UseItemGetObj
{
    public Item UseItem;
    public UnknowBoxGetNewRole UnknowBox;
}

public class UnknowBoxGetNewRole
{
    GetObjClass m_getObj;
    RoleMainModule m_roleModule;

    /// <summary> 每個卡牌對應的牌背資料 </summary>
    List<BackGround> m_list_CardBackground;
    /// <summary>是不是有新角色</summary>
    bool m_isGetNewRole;
    /// <summary>未結算時,這角色是新角色 </summary>
    List<RoleMain> m_list_GetNewRole;
    /// <summary>用來顯示升階流程</summary>
    Queue<RoleMain> m_que_NeedToDisplayRole;
    /// <summary>所有重複的角色</summary>
    List<RoleMain> m_list_RepeatRole;
    /// <summary>這次處理的所有展示角色</summary>
    List<RoleMain> m_list_CacheAllDisplayRole;
    /// <summary>處於升階中但是還沒轉換為星塵前.所有的角色</summary>
    List<RoleMain> m_list_RoleBeforeTransToStone;
    /// <summary>是否隨機出後面的牌背當作假資料(滿星獎勵 SSR 或者 LR)</summary>
    bool m_isFakeResult;
    /// <summary>是否有抽到 SSR 以上的稀有度角色</summary>
    bool m_isGetGrandReward;

    /// <summary>
    /// Both public constructors run this first. m_getObj keeps the caller's GetObjClass reference,
    /// so repeat roles appended to its roleList later also change the caller's object.
    /// </summary>
    UnknowBoxGetNewRole(GetObjClass iGetObjClz) : base() /*私有建構*/
    {
        m_roleModule = Singleton<RoleMainModule>.Ins;
        m_getObj = iGetObjClz;
    }

    /// <summary> 補 iBounse 的內容是因為要有角色升星的 item 獎勵 </summary>
    public UnknowBoxGetNewRole(GetObjClass iGetObjClz, List<int> iList_RepeatRoleMainID, BonusSetting iBounse) : this(iGetObjClz)
    {
        // The order of these calls matters: repeat handling reads the backs and the new-role list
        // built before it, and faking reads the backs after repeats have added theirs.
        m_list_CardBackground = RPSUtility.Convert.ToCardBackGround(iGetObjClz, iBounse.ItemSetting);
        OnSettingCreateNewGetRole();
        OnSettingRepeatRole(iList_RepeatRoleMainID);
        OnSettingFakeCardBackground();
    }

    /// <summary> 當是使用自選角色的箱子時使用這函數 </summary>
    public UnknowBoxGetNewRole(GetObjClass iGetObjClz, List<int> iList_RepeatRoleMainID) : this(iGetObjClz, iList_RepeatRoleMainID, new BonusSetting())
    {
        // The bonus passed on here is an empty BonusSetting with ItemSetting left at its default;
        // afterwards the role module's star promotion is also called once per repeated ID.
        SetRoleToPromoteStar(iList_RepeatRoleMainID);
    }

    /// <summary> 推入重複出現的角色 </summary>
    void PushRepeatRoleToCollection(RoleMain iRole)
    {
        // A repeated role is both recorded as repeated and queued for display, so IsRepeatRole can
        // tell it apart when it is dequeued.
        m_list_RepeatRole.Add(iRole);
        m_que_NeedToDisplayRole.Enqueue(iRole);
    }

    #region 建構式初始化

    /// <summary>獨自的設定角色</summary>
    void OnSettingCreateNewGetRole()
    {
        m_list_GetNewRole = new List<RoleMain>(10);
        m_que_NeedToDisplayRole = new Queue<RoleMain>(10);
        foreach (RoleClass item in m_getObj.roleList)
        {
            RoleMain roleMain = new RoleMain(item);
            m_que_NeedToDisplayRole.Enqueue(roleMain);
            // The queued object and the listed clone are separate, so promotions done through
            // m_list_GetNewRole act on the clone and not on the role waiting for display.
            m_list_GetNewRole.Add(roleMain.Clone());
        }
        m_isGetNewRole = m_que_NeedToDisplayRole.Count > 0;
    }

    /// <summary>用來升級重複角色的星級等</summary>
    void OnSettingRepeatRole(List<int> iList_RepeatRoleMainID)
    {
        m_list_RepeatRole = new List<RoleMain>(10);
        m_list_RoleBeforeTransToStone = new List<RoleMain>(10);
        foreach (int item in iList_RepeatRoleMainID)
        {
            bool isFullStarBeforePromote;
            // A second occurrence of the same ID finds the entry the first occurrence added or
            // found, so each promotion starts from that entry.
            RoleMain repeatRole = CreateRepeatRole(item, out isFullStarBeforePromote);

            PushRepeatRoleToCollection(repeatRole);
            if (isFullStarBeforePromote)
            {
                // A role already at full star gets no role card: the first non-role back holding a
                // matching full-star bonus item is removed and a role back carrying that item is
                // appended at the end instead.
                for (int i = 0; i < m_list_CardBackground.Count; i++)
                {
                    BackGround backGround = m_list_CardBackground[i];
                    if (backGround.ItemClz != null && backGround.IsRole == false && repeatRole.IsSame_FullStarBonus(backGround.ObjID, backGround.Amount))
                    {
                        m_list_CardBackground.RemoveAt(i);
                        m_list_CardBackground.Add(CreateBackGround(repeatRole, backGround.ItemClz));
                        break;
                    }
                }
            }
            else
            {
                // Otherwise the role becomes a new card: it is listed as not yet turned into
                // stardust, its new state is cleared, it is appended to the grant's role list and
                // it gets its own role back.
                m_list_RoleBeforeTransToStone.Add(repeatRole);

                repeatRole.InGrowth.OffNewState();
                m_getObj.roleList.Add(RPSUtility.Convert.ToRoleClass(repeatRole));
                m_list_CardBackground.Add(CreateBackGround(repeatRole));
            }
        }
        // Snapshot taken before any dequeue, so ToRole_Display and ToGetObj still see every role
        // after the queue has been drained.
        m_list_CacheAllDisplayRole = new List<RoleMain>(m_que_NeedToDisplayRole);
    }

    /// <summary> 構成一組只有代表星級的角色 </summary>
    RoleMain CreateRepeatRole(int iRepeatRoleMainID, out bool iIsFullStarBeforePromote)
    {
        RoleMain repeatRole = new RoleMain(iRepeatRoleMainID);
        RoleMain cacheNewRole = m_list_GetNewRole.Find((RoleMain iRole) => { return iRole.RoleMainID == iRepeatRoleMainID; });

        // 如果是有跟未收藏的角色作提前星級提升的時候.就先加入
        if (cacheNewRole == null)
        {
            // A repeat of a role absent from this grant is promoted from the owned role's
            // InitialClone, and that copy is stored so later duplicates continue from it.
            cacheNewRole = m_roleModule.GetRoleByInfoID(repeatRole.RoleInfoID).InitialClone();
            m_list_GetNewRole.Add(cacheNewRole);
        }

        repeatRole.StarLv = m_roleModule.OnPromoteRoleStarBy(cacheNewRole, out iIsFullStarBeforePromote);
        return repeatRole;
    }

    /// <summary>若是在 ItemClz 有東西的時候代表要轉成星塵(Item),否則就是設定角色</summary>
    BackGround CreateBackGround(RoleMain iRoleMain, ItemClass iTransToItem = null)
    {
        // IsRole is true in both cases; a role back that carries an item is highlighted by
        // ToItemHighLigthList and skipped by ToGetObj.
        return new BackGround
        {
            ItemClz = iTransToItem,
            eRear = iRoleMain.eRear,
            IsRole = true,
            ObjID = iRoleMain.RoleMainID,
            SE = iRoleMain.eRear.ToDrawCardSE()
        };
    }

    /// <summary>
    /// 抽到 SSR 以上的角色時,依設定決定是否把部分牌背換成假牌面
    /// </summary>
    void OnSettingFakeCardBackground()
    {
        List<BackGround> list_SSRorLR = new List<BackGround>(10);
        foreach (BackGround item in m_list_CardBackground)
        {
            // Only role backs above UR qualify; this comparison relies on the enum order, as
            // GetDrawEff does.
            if ((item.IsRole) && (item.eRear > eRear.UR))
            {
                list_SSRorLR.Add(item);
            }
        }

        if (list_SSRorLR.Count != 0)
        {
            m_isGetGrandReward = true;

            List<DrawCardShowData> list_drawCardShowSetting = Singleton<SettingsModule>.Ins.GetSettingsData<DrawCardShowData>();
            DrawCardShowData showSetting;
            // The show-setting row is chosen by how many such backs there are, capped at the last
            // row; with 4 rows, 2 backs use row 2 and 5 backs use row 3.
            if (list_SSRorLR.Count > list_drawCardShowSetting.Count - 1)
            {
                showSetting = list_drawCardShowSetting[list_drawCardShowSetting.Count - 1];
            }
            else
            {
                showSetting = list_drawCardShowSetting[list_SSRorLR.Count];
            }

            m_isFakeResult = showSetting.IsFakeResult();
            if (m_isFakeResult)
            {
                int countToFake = showSetting.GetCountToFake();
                for (int i = 0; i < countToFake; i++)
                {
                    // 在候補的牌面隨機抽一個當假牌面,並且寫入假牌面的資訊後,移除該候補牌面.
                    BackGround cacheBackGround = list_SSRorLR[UnityEngine.Random.Range(0, list_SSRorLR.Count)];
                    // The real rarity is kept in eRear_Reality, which IsFake compares with
                    // Default, and the sound follows the rarity that is shown.
                    cacheBackGround.eRear_Reality = cacheBackGround.eRear;
                    cacheBackGround.eRear = showSetting.ToFake(cacheBackGround.eRear);
                    cacheBackGround.SE = cacheBackGround.eRear.ToDrawCardSE();
                    list_SSRorLR.Remove(cacheBackGround);
                }
            }
        }
    }

    #endregion

    /// <summary> 當是使用自選角色的箱子時使用這函數 </summary>
    public void SetRoleToPromoteStar(List<int> iList_RepeatRoleMainID)
    {
        foreach (int item in iList_RepeatRoleMainID)
        {
            m_roleModule.OnPromoteRoleStarBy(item);
        }
    }

    #region 回傳資訊
    /// <summary> 回傳是否有獲得新角色 </summary>
    public bool IsGetNewRole()
    {
        return m_isGetNewRole;
    }
    /// <summary> 回傳是否有抽到 SSR 以上的稀有度角色 </summary>
    public bool IsGetGrandReward()
    {
        return m_isGetGrandReward;
    }
    /// <summary> 回傳是否有還存在沒播放的新角色 </summary>
    public bool IsExistDisplayRole()
    {
        return m_que_NeedToDisplayRole.Count > 0;
    }
    /// <summary> 回傳是否有存在重複角色 </summary>
    public bool IsExistRepeatRole()
    {
        return m_list_RepeatRole.Count > 0;
    }
    /// <summary> 回傳是否傳進來的為重複角色 </summary>
    public bool IsRepeatRole(RoleMain iRole)
    {
        return m_list_RepeatRole.Contains(iRole);
    }
    /// <summary> 彈出目前的新角色 </summary>
    public RoleMain GetNewRole()
    {
        // Returns null once the queue is empty instead of throwing.
        return IsExistDisplayRole() ? m_que_NeedToDisplayRole.Dequeue() : null;
    }
    /// <summary> 直接抹除當下所有需要顯示的角色 </summary>
    public void ClearNeedDisplayRole()
    {
        m_que_NeedToDisplayRole.Clear();
    }

    /// <summary> 回傳目前此輪獲得的所有角色,不指針 Get方法.注意!相當於重新取一個新的 collection </summary>
    public List<RoleMain> ToRole_Display()
    {
        return new List<RoleMain>(m_list_CacheAllDisplayRole);
    }
    /// <summary> 回傳升階時尚未轉成星塵的角色 </summary>
    public List<RoleMain> ToRole_NoneStone()
    {
        // Returns the live list, not a copy, unlike ToRole_Display.
        return m_list_RoleBeforeTransToStone;
    }
    /// <summary> 每個在顯示用數量的背面資訊,已上身到 item 的所有變化狀態這也有取到 </summary>
    public List<BackGround> GetList_BackGround()
    {
        return m_list_CardBackground;
    }
    /// <summary> 每個位置是否有需要設置為角色高光模式 </summary>
    public List<bool> ToItemHighLigthList()
    {
        List<bool> list_result = new List<bool>(m_list_CardBackground.Count);
        foreach (BackGround item in m_list_CardBackground)
        {
            // True only for role backs that carry an item, which are the full-star swaps made in
            // OnSettingRepeatRole.
            list_result.Add((item.ItemClz != null) && (item.IsRole));
        }
        return list_result;
    }

    /// <summary> 轉成合併過後的物品資料 </summary>
    public GetObjClass ToMergeGetObj()
    {
        GetObjClass allGetObj = ToGetObj();
        // Items are merged by itemID by adding amounts into the first entry, a copy, so the
        // ItemClass objects that ToGetObj took from the backs keep their amounts.
        List<ItemClass> cacheItemClzList = new List<ItemClass>(allGetObj.itemList);
        allGetObj.itemList.Clear();
        for (int i = 0; i < cacheItemClzList.Count; i++)
        {
            ItemClass _itemClz = cacheItemClzList[i];
            // For example id/amount pairs (5, 10), (7, 3), (5, 2) become (5, 12), (7, 3).
            ItemClass sameItemClass = allGetObj.itemList.Find((ItemClass iTemp) => { return iTemp.itemID.Equals(_itemClz.itemID); });
            if (sameItemClass != null)
            {
                sameItemClass.itemAmount += _itemClz.itemAmount;
            }
            else
            {
                allGetObj.itemList.Add(new ItemClass { itemID = _itemClz.itemID, itemAmount = _itemClz.itemAmount, itemSid = _itemClz.itemSid });
            }
        }
        return allGetObj;
    }
    /// <summary> 轉成未合併的物品資料 </summary>
    public GetObjClass ToGetObj()
    {
        // 確保不指針
        GetObjClass allGetObj = new GetObjClass();
        // The lists are new, but the elements are the same objects as in m_getObj and in the
        // backs.
        allGetObj.gemList.AddRange(m_getObj.gemList);
        allGetObj.equipList.AddRange(m_getObj.equipList);
        allGetObj.costumeList.AddRange(m_getObj.costumeList);
        allGetObj.roleList.AddRange(RPSUtility.Convert.ToRoleClass(m_list_CacheAllDisplayRole));
        foreach (BackGround item in m_list_CardBackground)
        {
            // Items come only from non-role backs; item-carrying role backs are left out.
            if ((item.ItemClz != null) && (item.IsRole == false))
            {
                allGetObj.itemList.Add(item.ItemClz);
            }
        }
        return allGetObj;
    }

    #endregion

    /// <summary>
    /// Private constructor, so instances are created only through ToTempItem, one per ItemClass.
    /// </summary>
    private class TempItem
    {
        ItemClass m_itemClz;
        int m_id;
        bool m_isRole;

        TempItem(ItemClass iItemClz)
        {
            m_itemClz = iItemClz;
            m_id = m_itemClz.itemID;
        }
        public int Amount { get { return m_itemClz.itemAmount; } }
        public int ID { get { return m_id; } }
        public void ReMarkID_SetIsRole()
        {
            m_isRole = true;
            // Negates the ID, so 42 becomes -42; a second call restores the sign while IsRole
            // stays true.
            m_id *= -1;
        }
        public bool IsRole { get { return m_isRole; } }

        public ItemClass ToItemClz()
        {
            return m_itemClz;
        }

        public void AddTemItem(TempItem iTempItem)
        {
            // Adds the other entry's amount into this entry's ItemClass, changing that object in
            // place.
            m_itemClz.itemAmount += iTempItem.Amount;
        }

        public static List<TempItem> ToTempItem(List<ItemClass> iList_GetItemClz)
        {
            List<TempItem> list_Result = new List<TempItem>();
            foreach (ItemClass item in iList_GetItemClz)
            {
                list_Result.Add(new TempItem(item));
            }
            return list_Result;
        }
    }

    #region 得到的動畫變化

    /// <summary>取得此次動畫最屌特效類型</summary>
    public eDrawSpecialEff GetDrawEff()
    {
        eDrawSpecialEff drawType = eDrawSpecialEff.Eff_None;
        eRear cacheMaxRear = eRear.Default;
        // Any UR role back stops the scan and gives the UR effect. Otherwise the highest rarity
        // above UR decides: SSR rolls once against the SSR chance, and LR rolls that check and
        // then a separate LR check whose success overrides it.
        foreach (BackGround item in m_list_CardBackground)
        {
            if (item.IsRole)
            {
                if (item.eRear == eRear.UR)
                {
                    drawType = eDrawSpecialEff.Eff_UR;
                    break;
                }
                else if (item.eRear > cacheMaxRear)
                {
                    cacheMaxRear = item.eRear;
                }
            }
        }
        if ((drawType == eDrawSpecialEff.Eff_None) && (cacheMaxRear > eRear.UR))
        {
            if (cacheMaxRear == eRear.SSR)
            {
                // The effect is granted when the roll exceeds the configured value converted to a
                // percentage.
                if (RPSUtility.Logic.GetRandomInHundred() > RPSUtility.Convert.TENMILLToPercent(RPS_Const.DrawEffProbability_SSR))
                {
                    drawType = eDrawSpecialEff.Eff_SSR;
                }
            }
            else if (cacheMaxRear == eRear.LR)
            {
                if (RPSUtility.Logic.GetRandomInHundred() > RPSUtility.Convert.TENMILLToPercent(RPS_Const.DrawEffProbability_SSR))
                {
                    drawType = eDrawSpecialEff.Eff_SSR;
                }
                if (RPSUtility.Logic.GetRandomInHundred() > RPSUtility.Convert.TENMILLToPercent(RPS_Const.DrawEffProbability_LR))
                {
                    drawType = eDrawSpecialEff.Eff_LR;
                }
            }
        }
        return drawType;
    }

    /// <summary>取得此次召喚是否會有簽名</summary>
    public bool IsChangeSign()
    {
        foreach (BackGround item in m_list_CardBackground)
        {
            // Rolls at most once, on the first role back above UR; without one there is no
            // signature.
            if ((item.IsRole) && (item.eRear > eRear.UR))
            {
                return RPSUtility.Logic.GetRandomInHundred() > RPSUtility.Convert.TENMILLToPercent(RPS_Const.DrawEffProbability_Sign);
            }
        }
        return false;
    }

    /// <summary> 是否有假牌面</summary>
    public bool IsFakeResult()
    {
        return m_isFakeResult;
    }
    #endregion
}

public class BackGround
{
    public eQualityTypeData eQualityType;
    public eRear eRear;
    public eRear eRear_Reality;
    public ItemClass ItemClz;
    public string SE;
    public bool IsRole;
    public bool IsEquip;
    public int ObjID;
    public int Amount;

    /// <summary> 是否為假牌面 </summary>
    public bool IsFake()
    {
        // OnSettingFakeCardBackground is the step in this document that writes eRear_Reality.
        return (eRear_Reality.Equals(eRear.Default) == false);
    }
}


/** 獎勵設定,多包一層 class 是為了之後有項目時可以使用到 */
public class BonusSetting
{
    /// <summary>
    /// Its ItemSetting is passed to ToCardBackGround when the backs are built.
    /// </summary>
    public ItemData ItemSetting;
}
