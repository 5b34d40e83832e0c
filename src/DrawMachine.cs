/*
 * Wraps one draw machine by joining its static DrawMachineData row with per-player server state.
 * The private constructor is reached only through the implicit conversion from
 * DrawMachineNewDataClass. It looks up the row by machine ID and copies server state through
 * SetDataFromServer. It then sets the activity deadline, checks whether a required group item is
 * owned, and caches the player's draw-roll items. Later queries combine SettingData, those cached
 * fields and the TimeModule server clock to decide free draws, roll-item draws and activity time.
 * OnUpdateDrawRollItem has to run again to re-fetch the roll items from ItemModule.
 */
using UnityEngine;
using System;
using com.teldatia.game.protobuf;
using System.Collections.Generic;

/// <summary>
/// Ordered by the group's groupPriority through CompareTo, so sorting a list of machines arranges
/// them by that value, ascending.
/// </summary>
public class DrawMachine : System.IComparable<DrawMachine>
{
    private TimeModule m_timeModule;
    private ItemModule m_itemModule;

    /// <summary>
    /// Static config row for this machine. It is null when the ID has no row, and ResetMachineDat
    /// or ResetMachineData can swap it without re-running SetDataFromServer.
    /// </summary>
    private DrawMachineData m_drawMachineSetting;

    private DateTime m_time_activityDeadline;           // 活動結束時間

    /// <summary>
    /// Moment after which a free draw is allowed. When no cooldown applies it is set one minute
    /// before server time, so IsOverFreeDrawCDTime is true at once.
    /// </summary>
    private DateTime m_nextFreeDrawTime;

    /// <summary>
    /// Raw group activityTip; Str_DrawMachingTip turns the placeholder "-1" into an empty string.
    /// </summary>
    private string mStr_DrawMachingTip = string.Empty;

    private bool mIsOpenThisMachine = true;
    /// <summary>
    /// Stays true unless the group lists required items and the player holds none of them; exposed
    /// as IsHasSpecialItem.
    /// </summary>
    private bool mIsNeedSpecialItem = true;

    private string mStr_OneDrawTip = string.Empty;
    private string mStr_OneDrawGetOtherItemName = string.Empty;
    /// <summary>
    /// Stays -1 until SetDataFromServer copies the server gift ID; the same holds for the N-draw
    /// gift ID below.
    /// </summary>
    private int m_OneDrawGetOtherItemID = -1;

    private string mStr_N_DrawTip = string.Empty;
    private string mStr_N_DrawGetOtherItemName = string.Empty;
    private int m_N_DrawGetOtherItemID = -1;

    private string mStr_SmallBanner = string.Empty;
    private string mStr_BigBanner = string.Empty;

    private bool mIsChange;
    /// <summary>
    /// True only when the server sends isForver equal to 1.
    /// </summary>
    private bool mIsLoopDrawMachine;

    /// <summary>
    /// Free draws from the settings minus draws already used. It is only updated when single draw
    /// is open; otherwise it keeps its earlier value, which is zero on a new machine.
    /// </summary>
    private int m_remainFreeDrawCount;
    /// <summary>
    /// Server targetCount; any negative value means no guarantee counter, as checked by
    /// IsExistGuaranteeCount.
    /// </summary>
    private int m_guaranteeCount;

    /// <summary>
    /// Inventory entries for each plan's draw-roll item, fetched in OnUpdateDrawRollItem. They stay
    /// null when the plan has no roll item or ItemModule returns none.
    /// </summary>
    private Item m_drawRoll_OnceDraw;
    private Item m_drawRoll_N_Draw;


    /// <summary>
    /// Any exception is caught and shown as a warning dialogue with its stack trace, so a partly
    /// built machine is still returned. Callers can check IsExistSetting.
    /// </summary>
    private DrawMachine(DrawMachineNewDataClass iDrawMachineDataClz)
    {
        try
        {
            m_drawMachineSetting = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<DrawMachineData>(ExcelEnum.DrawMachineData.drawMachineID, iDrawMachineDataClz.drawMachineID);

            m_timeModule = Singleton<TimeModule>.Ins;
            m_itemModule = Singleton<ItemModule>.Ins;

            // Runs after the module singletons are assigned, because it reads
            // m_timeModule.ServerTime.
            SetDataFromServer(iDrawMachineDataClz);

            long serverSendCloseTime = iDrawMachineDataClz.closeTime;
            // A close time of zero or less means no deadline, and DateTime(0) marks that for
            // IsExistEndTime.
            if (serverSendCloseTime > 0)
            {
                m_time_activityDeadline = Utility.ServerLongToDateTime(serverSendCloseTime);
            }
            else
            {
                m_time_activityDeadline = new DateTime(0);
            }


            // Defaults to true. It is recomputed only when the group lists required items whose
            // first entry is not -1, and then it becomes whether any of them has a positive
            // amount.
            mIsNeedSpecialItem = true;

            if (SettingData.drawMachineGroupID != null && SettingData.drawMachineGroupID.needItemID.Length > 0 && SettingData.drawMachineGroupID.needItemID[0] != -1)
            {
                int[] needItemIDs = SettingData.drawMachineGroupID.needItemID;
                bool isOk = false;
                // Stops at the first owned item. For example, with IDs {A, B}, where A has amount
                // 0 and B has amount 2, the result is true after checking B.
                for (var i = 0; i < needItemIDs.Length; i++)
                {
                    Item tempItem = Singleton<ItemModule>.Ins.GetItem(needItemIDs[i]);
                    if (tempItem != null && tempItem.amount > 0)
                    {
                        isOk = true;
                    }

                    if (isOk)
                    {
                        break;
                    }
                }

                mIsNeedSpecialItem = isOk;
            }

            // Caches the roll items last, once the settings row and the item module are in place.
            OnUpdateDrawRollItem();
        }
        catch (System.Exception iE)
        {
            Singleton<HomeModule>.Ins.AddWarningDialogue(new WarningDialogue(iE.StackTrace));
        }
    }

    public int CompareTo(DrawMachine iOtherDrawMachine)
    {
        // Ascending by groupPriority; for example, priority 1 sorts before priority 5.
        return SettingData.drawMachineGroupID.groupPriority.CompareTo(iOtherDrawMachine.SettingData.drawMachineGroupID.groupPriority);
    }

    public string Str_DrawMachingTip
    {
        get
        {
            if (mStr_DrawMachingTip == "-1")
            {
                return string.Empty;
            }
            return mStr_DrawMachingTip;
        }
    }

    public bool IsOpen
    {
        get
        {
            return mIsOpenThisMachine;
        }
    }

    public bool IsHasSpecialItem
    {
        get
        {
            return mIsNeedSpecialItem;
        }
    }

    public void SetIsOpen(bool iStatus)
    {
        mIsOpenThisMachine = iStatus;
    }

    public bool IsChange
    {
        get
        {
            return mIsChange;
        }
    }

    public void SetIsChange(bool iIsChange)
    {
        mIsChange = iIsChange;
    }

    public string Str_OneDrawTip
    {
        get
        {
            return mStr_OneDrawTip;
        }
    }
    public string Str_OneDrawGetOtherItemName
    {
        get
        {
            return mStr_OneDrawGetOtherItemName;
        }
    }
    public int OneDrawGetOtherItemID
    {
        get
        {
            return m_OneDrawGetOtherItemID;
        }
    }

    public string Str_N_DrawTip
    {
        get
        {
            return mStr_N_DrawTip;
        }
    }
    public string Str_N_DrawGetOtherItemName
    {
        get
        {
            return mStr_N_DrawGetOtherItemName;
        }
    }
    public int N_DrawGetOtherItemID
    {
        get
        {
            return m_N_DrawGetOtherItemID;
        }
    }

    public string SmallBanner
    {
        get
        {
            return mStr_SmallBanner;
        }
    }

    public string BigBanner
    {
        get
        {
            return mStr_BigBanner;
        }
    }

    public bool IsLoopDrawMachine
    {
        get
        {
            return mIsLoopDrawMachine;
        }
    }

    /// <summary>
    /// Only replaces the settings row. Tips, gift IDs and counters taken from the server keep their
    /// values until SetDataFromServer runs again.
    /// </summary>
    public void ResetMachineDat(int iMachineID)
    {
        m_drawMachineSetting = Singleton<SettingsModule>.Ins.
            GetSettingsObj_ByPrimaryKey<DrawMachineData>(ExcelEnum.DrawMachineData.drawMachineID, iMachineID);
    }

    /// <summary>
    /// 緊急用 因為需要重抽抽卡池，無法等server啟動後更新。
    /// </summary>
    /// <param name="iMachineData"></param>
    public void ResetMachineData(DrawMachineData iMachineData)
    {
        // Takes the row directly with no lookup; server-derived fields are left as they are.
        m_drawMachineSetting = iMachineData;
    }

    private string GetFormateCountForDrawRoll(int iItemAmount, int iRequireAmount)
    {
        // Fills the localized fraction phrase with the owned amount as argument 0 and the required
        // amount as argument 1.
        return string.Format(
            Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.fraction),
            iItemAmount,
            iRequireAmount);
    }

    /// <summary>
    /// Needs a non-null SettingData. It returns early, leaving every field untouched, when the row
    /// has no group.
    /// </summary>
    public void SetDataFromServer(DrawMachineNewDataClass iDrawMachineDataClass)
    {
        if (SettingData.drawMachineGroupID == null)
        {
            return;
        }

        /*
         * 這裡同步更新資料，有時候遊戲中抽卡池過期，但是資料抽卡池的資料沒有更新，導致重進遊戲後抽卡池內容物沒有排除deadline的項目正常更新。
         *  1. 活動Tip
         *  2. 單抽/X抽 內文
         *  3. 單抽/X抽 額外贈送還暴露 贈送內容
         */
        mStr_DrawMachingTip = SettingData.drawMachineGroupID.activityTip;

        // RPS_Const.NullDataOnSetting marks "no value" in the settings, and such tips become
        // empty. Other guarantee tips are used as they are, while bonus tips are filled with the
        // matching bonus amount.
        mStr_OneDrawTip = SettingData.drawGuaranteeTipPlanA.Equals(RPS_Const.NullDataOnSetting.ToString()) ? string.Empty : SettingData.drawGuaranteeTipPlanA;
        mStr_OneDrawGetOtherItemName = SettingData.drawBonusTipA.Equals(RPS_Const.NullDataOnSetting.ToString()) ? string.Empty : string.Format(SettingData.drawBonusTipA, SettingData.drawBonusAmountA);

        mStr_N_DrawTip = SettingData.drawGuaranteeTipPlanB.Equals(RPS_Const.NullDataOnSetting.ToString()) ? string.Empty : SettingData.drawGuaranteeTipPlanB;
        mStr_N_DrawGetOtherItemName = SettingData.drawBonusTipB.Equals(RPS_Const.NullDataOnSetting.ToString()) ? string.Empty : string.Format(SettingData.drawBonusTipB, SettingData.drawBonusAmountB);

        m_OneDrawGetOtherItemID = iDrawMachineDataClass.oneDrawOtherGiftID;
        m_N_DrawGetOtherItemID = iDrawMachineDataClass.tenDrawOtherGiftID;

        mStr_SmallBanner = iDrawMachineDataClass.samllBanner;
        mStr_BigBanner = iDrawMachineDataClass.bigBanner;

        mIsLoopDrawMachine = iDrawMachineDataClass.isForver == 1;

        // The free-draw count is tracked only when single draw is open; for example, 3 free draws
        // in the settings with 1 used gives 2 remaining.
        if (IsOpen_Single_Draw())
        {
            m_remainFreeDrawCount = GetFreeDrawCountOnSetting() - iDrawMachineDataClass.drawCount;
        }

        m_guaranteeCount = iDrawMachineDataClass.targetCount;
        // With free draws left and a cooldown, the next free time is the last draw plus
        // drawFreeTimesCD seconds. For example, a last draw at 12:00:00 with a cooldown of 600
        // gives 12:10:00. Otherwise the time is set one minute in the past, so the cooldown check
        // passes immediately.
        if (m_remainFreeDrawCount > 0 && IsExistFreeTimesCD())
        {
            m_nextFreeDrawTime = Utility.ServerLongToDateTime(iDrawMachineDataClass.lastDrawTime) + new System.TimeSpan(0, 0, SettingData.drawFreeTimesCD);
        }
        else
        {
            m_nextFreeDrawTime = m_timeModule.ServerTime - new TimeSpan(0, 1, 0);
        }
    }

    public void OnUpdateDrawRollItem()
    {
        // Each plan's roll item is looked up only when the settings define one; otherwise the
        // cached field keeps its earlier value.
        if (SettingData.drawCoin0PlanA != null)
        {
            m_drawRoll_OnceDraw = m_itemModule.GetItem(GetDrawRollItem_OnceDraw().itemID);
        }

        if (SettingData.drawCoin0PlanB != null)
        {
            m_drawRoll_N_Draw = m_itemModule.GetItem(GetDrawRollItem_N_Draw().itemID);
        }
    }

    public DrawMachineData SettingData
    {
        get
        {
            return m_drawMachineSetting;
        }
    }

    /// <summary>
    /// 檢查伺服器資料是否有對應到抽卡池設定檔
    /// </summary>
    /// <returns>Required = [true]</returns>
    public bool IsExistSetting()
    {
        return SettingData != null;
    }

    /// <summary>
    /// Classifies by the first featureList entry only. A null list or -1 gives Null; otherwise the
    /// ID is tested as role, then equip, then item. Any other ID logs an error and returns Null.
    /// </summary>
    public DrawMachine.eDrawMahcineFeatureType Get_FeatureType()
    {
        if (SettingData.featureList == null)
        {
            return eDrawMahcineFeatureType.Null;
        }
        if (SettingData.featureList[0] == -1)
        {
            return eDrawMahcineFeatureType.Null;
        }
        if (ExtendFunction.IsRoleInfo(SettingData.featureList[0]))
        {
            return eDrawMahcineFeatureType.Role;
        }
        if (ExtendFunction.IsEquip(SettingData.featureList[0]))
        {
            return eDrawMahcineFeatureType.Equip;
        }
        if (ExtendFunction.IsItem(SettingData.featureList[0]))
        {
            return eDrawMahcineFeatureType.Item;
        }

        UnityEngine.Debug.LogError("尚未處理到的 顯示獎勵累型 請檢察 featureList => " + SettingData.featureList[0]);
        return eDrawMahcineFeatureType.Null;
    }

    /// <summary>
    /// Builds an initialised RoleMain for each role ID in featureList, skipping -1 and non-role
    /// IDs. Battle values are computed before each role is added. A missing RoleInfoData logs an
    /// error, hides the loading view and skips that entry.
    /// </summary>
    public List<RoleMain> GetList_FeatureRoles()
    {
        List<RoleMain> featureRoles = new List<RoleMain>();

        for (int i = 0, length = SettingData.featureList.Length; i < length; i++)
        {
            if (SettingData.featureList[i] != -1)
            {
                if (ExtendFunction.IsRoleInfo(SettingData.featureList[i]))
                {
                    RoleInfoData roleInfoData = RPSUtility.Logic.GetRoleInfoData(SettingData.featureList[i]);
                    if (roleInfoData != null)
                    {
                        RoleMain roleMain = RoleMain.GetInitialRole(roleInfoData);
                        BattleValueFormula.Ins.InitRoleInfo(roleMain, roleMain.ExtraPowerRate, false);
                        roleMain.GetBattleNumber();
                        featureRoles.Add(roleMain);
                    }
                    else
                    {
                        Debug.LogError("DrawMachineData表, MachineID : " + MachineID + " 的featureList有問題，請確認登入時的表檢查是否有異常訊息");
                        Singleton<LoadingViewModule>.Ins.Loading(false, false);
                    }
                }
            }
        }

        return featureRoles;
    }

    /// <summary>
    /// Same scan as the role list, adding an Equip with amount 1 for each equip ID.
    /// </summary>
    public List<Equip> GetList_FeatureEquips()
    {
        List<Equip> featureEquips = new List<Equip>();

        for (int i = 0, length = SettingData.featureList.Length; i < length; i++)
        {
            if (SettingData.featureList[i] != -1)
            {
                if (ExtendFunction.IsEquip(SettingData.featureList[i]))
                {
                    featureEquips.Add(new Equip(SettingData.featureList[i], 1));
                }
            }
        }

        return featureEquips;
    }

    /// <summary>
    /// Same scan again, adding an Item with amount 1 for each item ID.
    /// </summary>
    public List<Item> GetList_FeatureItems()
    {
        List<Item> featureItems = new List<Item>();

        for (int i = 0, length = SettingData.featureList.Length; i < length; i++)
        {
            if (SettingData.featureList[i] != -1)
            {
                if (ExtendFunction.IsItem(SettingData.featureList[i]))
                {
                    featureItems.Add(new Item(SettingData.featureList[i], 1));
                }
            }
        }

        return featureItems;
    }

    public DateTime GetNextFreeDrawTime()
    {
        return m_nextFreeDrawTime;
    }

    public int GetFreeDrawCountOnSetting()
    {
        return SettingData.drawFreeTimes;
    }

    public int GetRemainFreeDrawCount()
    {
        return m_remainFreeDrawCount;
    }

    private int GetGuaranteeCount()
    {
        return m_guaranteeCount;
    }

    #region Setting

    public int MachineID
    {
        get
        {
            return SettingData.drawMachineID;
        }
    }

    public int GroupID
    {
        get
        {
            return SettingData.drawMachineGroupID.drawMachineGroupID;
        }
    }

    /// <summary>
    /// 單抽模式的代幣價格
    /// </summary>
    /// <returns></returns>
    public int GetCost_OnceDraw()
    {
        return SettingData.drawRequirePlanA;
    }

    /// <summary>
    /// 幾抽模式的代幣價格
    /// </summary>
    /// <returns></returns>
    public int GetCost_N_Draw()
    {
        return SettingData.drawRequirePlanB;
    }

    /// <summary>
    /// Amount of the draw-roll item that a single draw costs, kept apart from the coin or diamond
    /// price in GetCost_OnceDraw.
    /// </summary>
    public int GetCost_DrawRoll_OnceDraw()
    {
        return SettingData.drawRequire0PlanA;
    }

    public int GetCost_DrawRoll_N_Draw()
    {
        return SettingData.drawRequire0PlanB;
    }

    /// <summary>
    /// 單抽模式的抽卦次數
    /// </summary>
    /// <returns></returns>
    public int GetDrawTimes_OnceDraw()
    {
        return SettingData.drawTimesPlanA;
    }

    /// <summary>
    /// 幾抽模式的抽卦次數
    /// </summary>
    /// <returns></returns>
    public int GetDrawTimes_N_Draw()
    {
        return SettingData.drawTimesPlanB;
    }

    /// <summary>
    ///  單抽模式的額外獎勵數量
    /// </summary>
    /// <returns></returns>
    public int GetBonusAmount_OnceDraw()
    {
        return 0;
    }

    /// <summary>
    /// 幾抽模式的額外獎勵數量
    /// </summary>
    /// <returns></returns>
    public int GetBonusAmount_N_Draw()
    {
        return 0;
    }

    public ItemData GetBonusItem()
    {
        return null;
    }

    /// <summary>
    /// Any plan other than OnceDraw reads the plan-B bonus.
    /// </summary>
    public ItemData GetBonusItem(eDrawPlane iType)
    {
        if (iType == eDrawPlane.OnceDraw)
        {
            return SettingData.drawGainBonusA;
        }
        return SettingData.drawGainBonusB;
    }

    public ItemData GetCostItem_OnceDraw()
    {
        return SettingData.drawCoinPlanA;
    }

    public ItemData GetCostItem_N_Draw()
    {
        return SettingData.drawCoinPlanB;
    }

    public ItemData GetDrawRollItem_OnceDraw()
    {
        return SettingData.drawCoin0PlanA;
    }

    public ItemData GetDrawRollItem_N_Draw()
    {
        return SettingData.drawCoin0PlanB;
    }

    #endregion

    #region Extend Function

    public bool IsSameMachineID(int iMachineID)
    {
        return MachineID.Equals(iMachineID);
    }

    public bool IsSameGroup(int iGroupID)
    {
        if (m_drawMachineSetting == null || m_drawMachineSetting.drawMachineGroupID == null)
        {
            return false;
        }

        return m_drawMachineSetting.drawMachineGroupID.drawMachineGroupID.Equals(iGroupID);
    }

    /// <summary>
    /// Zero counts as an existing counter; only negative values mean none.
    /// </summary>
    public bool IsExistGuaranteeCount()
    {
        return GetGuaranteeCount() > -1;
    }

    public bool IsExistDrawBonusReward()
    {
        return GetBonusItem() != null;
    }

    public bool IsExistDrawBonusReward(eDrawPlane iType)
    {
        return GetBonusItem(iType) != null;
    }

    /// <summary>
    /// Ticks are zero only while SetDataFromServer has never set the time.
    /// </summary>
    public bool IsExistNextFreeDrawTime()
    {
        return GetNextFreeDrawTime().Ticks > 0;
    }

    public bool IsExistFreeTimesCD()
    {
        return SettingData.drawFreeTimesCD > 0;
    }

    /// <summary>
    /// 是否為 通用抽卡池
    /// </summary>
    /// <returns></returns>
    public bool IsGeneralDraw()
    {
        return IsSameMachineID(RPS_Const.GeneralDrawMachineID);
    }

    /// <summary>
    /// 判斷是否為主線教學專用的抽卡池
    /// 一般玩家，當無兩抽可用時，會顯示這個抽卡池
    /// </summary>
    /// <returns></returns>
    public bool IsTeachingUse()
    {
        // Chooses which machine counts as the teaching one by whether the teaching step can still
        // be triggered. While it can, that is the hero machine; once it cannot, it is the
        // unlimited machine.
        if (Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000002) == false)
        {
            return IsSameMachineID(RPS_Const.UnlimitedDrawMachineID);
        }
        else
        {
            return IsSameMachineID(RPS_Const.HeroDrawMachineID);
        }
    }

    /// <summary>
    /// 沒有使用任何特別的表演。用通用表演。
    /// 這個表演不用呈現 flag ship
    /// 但是通用抽卡池要排除這個不正常的判定
    /// </summary>
    /// <returns></returns>
    public bool IsGenericLayout()
    {
        // Checks only the first featureList entry.
        return SettingData.featureList[0] == -1;
    }

    public bool IsCanFreeDraw()
    {
        // Needs both a remaining free count and an elapsed cooldown.
        return IsRemainFreeDrawCount() && IsOverFreeDrawCDTime();
    }

    public bool IsOverFreeDrawCDTime()
    {
        // Strictly after: an equal time still counts as inside the cooldown.
        return (m_timeModule.ServerTime - GetNextFreeDrawTime()).Ticks > 0;
    }

    public bool IsRemainFreeDrawCount()
    {
        return GetRemainFreeDrawCount() > 0;
    }

    public bool IsCanFreeOrUseRollDraw()
    {
        return IsCanFreeDraw() || IsCanDrawUseRoll_OnceDraw() || IsCanDrawUseRoll_N_Draw();
    }





    public bool IsGuaranteeCountSmallThan(int iCount)
    {
        return GetGuaranteeCount() < iCount;
    }

    /// <summary>
    /// These parameterless overloads discard the UseDrawItem details.
    /// </summary>
    public bool IsCanDrawUseRoll_OnceDraw()
    {
        DrawMachine.UseDrawItem useDrawItem = null;
        return IsCanDrawUseRoll_OnceDraw(out useDrawItem);
    }

    public bool IsCanDrawUseRoll_N_Draw()
    {
        DrawMachine.UseDrawItem useDrawItem = null;
        return IsCanDrawUseRoll_N_Draw(out useDrawItem);
    }

    /// <summary>
    /// The owned amount is fetched only to satisfy the helper and is then dropped.
    /// </summary>
    public bool IsCanDrawUseRoll_OnceDraw(out DrawMachine.UseDrawItem iOut_UseDrawItem)
    {
        int itemAmount = 0;
        return IsRemainDrawRollItem_OnceDraw(out itemAmount, out iOut_UseDrawItem);
    }

    /// <summary>
    /// With no cached roll item the amount stays 0 and the result is false, so zero owned never
    /// passes even when the cost is 0.
    /// </summary>
    private bool IsRemainDrawRollItem_OnceDraw(out int iOut_ItemAmount)
    {
        iOut_ItemAmount = 0;
        if (IsExistItemDrawRoll_OnceDraw())
        {
            iOut_ItemAmount = m_drawRoll_OnceDraw.amount;
        }
        return iOut_ItemAmount > 0;
    }

    /// <summary>
    /// Always hands back a new UseDrawItem, left empty on failure. For example, 3 owned at a cost
    /// of 1 fills FormatCount from 3 and 1 and sets RequireAmount to 1.
    /// </summary>
    private bool IsRemainDrawRollItem_OnceDraw(out int iOut_ItemAmount, out DrawMachine.UseDrawItem iOut_UseDrawItem)
    {
        iOut_UseDrawItem = new DrawMachine.UseDrawItem();

        if (IsRemainDrawRollItem_OnceDraw(out iOut_ItemAmount) && iOut_ItemAmount >= GetCost_DrawRoll_OnceDraw())
        {
            iOut_UseDrawItem.ItemSetting = GetDrawRollItem_OnceDraw();
            iOut_UseDrawItem.FormatCount = GetFormateCountForDrawRoll(iOut_ItemAmount, GetCost_DrawRoll_OnceDraw());
            iOut_UseDrawItem.RequireAmount = GetCost_DrawRoll_OnceDraw();
            return true;
        }
        return false;
    }

    /// <summary>
    /// First tries the plan-B roll item at its own cost. If that item is missing or short, it falls
    /// back to single-draw rolls at the single cost times the plan-B draw count. For example, a
    /// cost of 1 with 10 draws needs 10, so owning 12 gives RequireAmount 10. Unlike the single
    /// path, plan B passes with zero owned when its cost is 0.
    /// </summary>
    public bool IsCanDrawUseRoll_N_Draw(out DrawMachine.UseDrawItem iOut_UseDrawItem)
    {
        iOut_UseDrawItem = new DrawMachine.UseDrawItem();
        if (IsExistItem_DrawRoll_N_Draw())
        {
            int itemAmount = m_drawRoll_N_Draw.amount;

            if (itemAmount >= GetCost_DrawRoll_N_Draw())
            {
                iOut_UseDrawItem.ItemSetting = GetDrawRollItem_N_Draw();
                iOut_UseDrawItem.FormatCount = GetFormateCountForDrawRoll(itemAmount, GetCost_DrawRoll_N_Draw());
                iOut_UseDrawItem.RequireAmount = GetCost_DrawRoll_N_Draw();
                return true;
            }
        }

        int itemAmount_OnceDraw;
        if (IsRemainDrawRollItem_OnceDraw(out itemAmount_OnceDraw))
        {
            int sum_UseItemAmount = GetCost_DrawRoll_OnceDraw() * GetDrawTimes_N_Draw();
            if (itemAmount_OnceDraw >= sum_UseItemAmount)
            {
                iOut_UseDrawItem.ItemSetting = GetDrawRollItem_OnceDraw();
                iOut_UseDrawItem.FormatCount = GetFormateCountForDrawRoll(itemAmount_OnceDraw, sum_UseItemAmount);
                iOut_UseDrawItem.RequireAmount = sum_UseItemAmount;
                return true;
            }
        }

        return false;
    }

    private bool IsExistItemDrawRoll_OnceDraw()
    {
        return m_drawRoll_OnceDraw != null;
    }

    private bool IsExistItem_DrawRoll_N_Draw()
    {
        return m_drawRoll_N_Draw != null;
    }

    /// <summary>
    /// Any plan other than OnceDraw is treated as the N draw.
    /// </summary>
    public bool IsCanDrawUseRollBy(eDrawPlane ieDrawPlane, out DrawMachine.UseDrawItem iUseDrawItem)
    {
        if (ieDrawPlane == eDrawPlane.OnceDraw)
        {
            return IsCanDrawUseRoll_OnceDraw(out iUseDrawItem);
        }
        return IsCanDrawUseRoll_N_Draw(out iUseDrawItem);
    }

    public bool IsCanDrawUseRollBy(eDrawPlane ieDrawPlane)
    {
        DrawMachine.UseDrawItem useDrawItem = null;
        return IsCanDrawUseRollBy(ieDrawPlane, out useDrawItem);
    }

    /// <summary>
    /// True when the plan's cost item is coin or diamond; GetStr_DrawCost uses this to choose
    /// between a plain price and an owned/required fraction.
    /// </summary>
    private bool IsUseDiamoneOrCoin(eDrawPlane ieDrawPlane)
    {
        if (ieDrawPlane == eDrawPlane.OnceDraw)
        {
            return GetCostItem_OnceDraw().IsCoin() || GetCostItem_OnceDraw().IsDiamond();
        }
        return GetCostItem_N_Draw().IsCoin() || GetCostItem_N_Draw().IsDiamond();
    }

    /// <summary>
    /// 判斷這個獎勵池是不是屬於此抽卡池
    /// 有些抽卡池一併顯示在同一個抽卡池裡面
    /// 但單抽/10抽/Exchange 獎勵池各不相同
    /// 例如：累積包主線奇蹟
    /// </summary>
    /// <param name="iRewardPoolID"></param>
    /// <returns></returns>
    public bool IsContainRewardPool(int iRewardPoolID)
    {
        // Matches any of the three single-draw phase pools or the ten-draw pool.
        return iRewardPoolID.Equals(SettingData.drawSinglePhase1)
            || iRewardPoolID.Equals(SettingData.drawSinglePhase2)
            || iRewardPoolID.Equals(SettingData.drawSinglePhase3)
            || iRewardPoolID.Equals(SettingData.drawTenReward);
    }

    public bool IsOpenAll()
    {
        // drawPlanBSwitch 3 opens both plans, 1 opens only single draw and 2 opens only the N
        // draw; any other value opens neither.
        return SettingData.drawPlanBSwitch == 3;
    }

    public bool IsOpen_Single_Draw()
    {
        return IsOpenAll() || SettingData.drawPlanBSwitch == 1;
    }

    public bool IsOpen_N_Draw()
    {
        return IsOpenAll() || SettingData.drawPlanBSwitch == 2;
    }

    public int GetDrawTimes(eDrawPlane ieDrawPlane)
    {
        if (ieDrawPlane == eDrawPlane.OnceDraw)
        {
            return GetDrawTimes_OnceDraw();
        }
        return GetDrawTimes_N_Draw();
    }

    #endregion

    #region Function For UI

    /// <summary>
    /// 用來表示抽卡池主題的資原名稱字串
    /// </summary>
    public string GetUIRes_MachineName()
    {
        return string.Empty;
    }

    /// <summary>
    /// 不用了，表演改動
    /// </summary>
    /// <returns></returns>
    public string GetUIRes_FlagshipBanner()
    {
        return string.Empty;
    }

    public string GetUIRes_BaseItemIcon_OnceDraw()
    {
        return GetCostItem_OnceDraw().uiAssetID;
    }

    public string GetUIRes_BaseItemIcon_N_Draw()
    {
        return GetCostItem_N_Draw().uiAssetID;
    }

    public string GetUIRes_BonusIcon()
    {
        return GetBonusItem().uiAssetID;
    }

    public string GetStr_GainItem()
    {
        return string.Empty;
    }

    public string GetStr_GainItemWhenDraw_N_times()
    {
        // Above 1, the counter is formatted into plan A's guarantee tip, so for example 5 fills
        // its first slot. At 1 or below, the fixed gCDrawTip is returned.
        if (GetGuaranteeCount() > 1)
        {
            return string.Format(SettingData.drawGuaranteeTipPlanA, GetGuaranteeCount());
        }
        else
        {
            return SettingData.gCDrawTip;
        }
    }

    public string GetStr_GainItemWhenTenDraw()
    {
        return SettingData.drawGuaranteeTipPlanB;
    }

    /// <summary>
    /// 顯示關於此抽卡池的特殊演出
    /// </summary>
    /// <returns></returns>
    public string GetStr_FlagshipObj()
    {
        return string.Empty;
    }

    public string GetStr_MachineName()
    {
        if (SettingData.drawMachineGroupID != null)
        {
            return SettingData.drawMachineGroupID.activityName;
        }
        return string.Empty;
    }

    public string GetStr_DrawCost(eDrawPlane ieDrawPlane)
    {
        // Coin or diamond plans show the plain price. Other plans show the inventory amount of the
        // cost item against the roll-item cost for that plan.
        if (IsUseDiamoneOrCoin(ieDrawPlane))
        {
            if (ieDrawPlane == eDrawPlane.OnceDraw)
            {
                return GetCost_OnceDraw().ToString();
            }
            return GetCost_N_Draw().ToString();
        }
        else
        {
            if (ieDrawPlane == eDrawPlane.OnceDraw)
            {
                return GetFormateCountForDrawRoll(Singleton<ItemModule>.Ins.GetItem(GetCostItem_OnceDraw().itemID).amount, GetCost_DrawRoll_OnceDraw());
            }

            return GetFormateCountForDrawRoll(Singleton<ItemModule>.Ins.GetItem(GetCostItem_N_Draw().itemID).amount, GetCost_DrawRoll_N_Draw());
        }
    }

    #endregion

    public TimeSpan GetTimeSpane_Deadline()
    {
        // Negative once the deadline has passed; when no end time is set it measures from
        // DateTime(0).
        return m_time_activityDeadline - m_timeModule.ServerTime;
    }

    public bool IsOnActivityTime()
    {
        // A machine with no end time is always in its activity time.
        return IsExistEndTime() == false || GetTimeSpane_Deadline().Ticks > 0;
    }

    public bool IsExistEndTime()
    {
        return m_time_activityDeadline.Ticks != 0;
    }

    /// <summary>
    /// Each assignment from DrawMachineNewDataClass builds a new instance, running the full
    /// constructor again.
    /// </summary>
    public static implicit operator DrawMachine(DrawMachineNewDataClass iDrawMachineDataClass)
    {
        return new DrawMachine(iDrawMachineDataClass);
    }

    public enum eDrawMahcineFeatureType
    {
        /// <summary>
        /// Null is -1, keeping it outside the real kinds 0 to 2, and Max follows them as their
        /// count.
        /// </summary>
        Null = -1,
        Item = 0,
        Role,
        Equip,
        Max
    }

    /// <summary>
    /// Result of a roll-item check: which item pays, the owned/required text, and the total amount
    /// to spend.
    /// </summary>
    public class UseDrawItem
    {
        public ItemData ItemSetting;
        public string FormatCount;
        public int RequireAmount;
    }
}
