/*
 * Watches game events (draws, stage results, equipment promotion, role transfers, item amount
 * changes, returning from screens, login, player level) and keeps at most one pending gift
 * recommendation for the UI to show. Initial must run first. It builds per-condition-type lists of
 * programs from the settings rows, skips IDs saved as excluded, and restores a program that was
 * pending but never shown. Each event method runs LoopAchieveCondition for its condition type,
 * which offers matching programs to the single pending slot. OnRecommendEvent then hands that
 * program out and either reschedules it or adds it to a sorted, persisted exclusion list. Two
 * end-time properties mark second-promotion and countdown windows, and while either is active some
 * frame types are suppressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RecommendModule : DataModuleBase
{
    /// <summary>
    /// Buy flags per recommendation ID, filled once from settings by SetBuyStatesDataList. They are
    /// held only in memory, so each run starts with every flag false.
    /// </summary>
    private List<RecommendBuyStatesData> m_RecommendBuyStatesData = new List<RecommendBuyStatesData>();
    private const string KEY_FIRSTGETROLE = "KEY_FIRSTGETROLE";
    /// <summary>
    /// Prefs key for the sorted array of recommendation IDs that are excluded from matching.
    /// </summary>
    private const string KEY_NOCHECKID = "KEY_NOCHECKID";
    /// <summary>
    /// Prefs key for the ID in the pending slot. It is -1 when nothing is pending, so a program
    /// chosen but not yet shown survives a restart.
    /// </summary>
    private const string KEY_LOSSRECOMMENDID = "KEY_LOSSRECOMMENDID";

    private PlayerPrefsModule m_prefsModule;

    /// <summary>
    /// Programs keyed by eConditionType cast to int, so each event scans only the list for its own
    /// type. It stays null until Initial runs.
    /// </summary>
    private Dictionary<int, List<RecommendProgram>> m_dic_WaitToRecommendProgram;
    /// <summary>
    /// The single pending slot, RecommendProgram.Empty when nothing waits; PushRecommendProgram
    /// only replaces it with a program that compares lower.
    /// </summary>
    private RecommendProgram m_recommendProgram;
    /// <summary>
    /// Loaded lazily on the first IsFirstGetNewRole call and kept sorted, because that method finds
    /// entries by binary search.
    /// </summary>
    private List<int> m_list_FirstGetRoleInfoID;
    private List<int> m_list_NoCheckRecommendID;
    /// <summary>
    /// Set through SetReturnHomeInfo and read only when OnReturnHomeCheck sees the Home system
    /// being destroyed.
    /// </summary>
    private UIViewStackModule.ReturnHomeInfo m_returnHomeInfo;

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// Before this runs the dictionary is null, so GetCacheList_RecommendProgram returns throwaway
    /// empty lists and no event can match anything.
    /// </summary>
    public void Initial()
    {
        RecommendProgram.IsLogin = true;

        m_prefsModule = Singleton<PlayerPrefsModule>.Ins;

        m_recommendProgram = RecommendProgram.Empty;
        m_dic_WaitToRecommendProgram = new Dictionary<int, List<RecommendProgram>>();

        m_list_NoCheckRecommendID = new List<int>(m_prefsModule.GetIntArray(KEY_NOCHECKID));
        // Defaults to -1 when the key was never saved or was cleared by OnRecommendEvent.
        int losslyRecommendid = m_prefsModule.GetInt(KEY_LOSSRECOMMENDID, -1);

        List<RecommendData> settings = Singleton<SettingsModule>.Ins.GetSettingsData<RecommendData>();
        foreach (RecommendData setting in settings)
        {
            // Excluded programs never enter the cache, so events cannot match them this session
            // unless OnReceiveFirstIAPGiftCheck adds one back.
            if (IsNoCheckRecommendID(setting.recommendID))
            {
                continue;
            }

            RecommendProgram program = AddRecommendProgram(setting);

            // The slot is still Empty here, so the restored program fills it and is saved again. A
            // later push replaces it only if that program compares lower.
            if (setting.recommendID.Equals(losslyRecommendid))
            {
                PushRecommendProgram(program);
            }
        }

        RecommendProgram.ToInstanceHeapCountCheck();
    }

    /// <summary>
    /// Each call appends a new entry to its type's list, so calling it twice with the same row
    /// leaves two entries.
    /// </summary>
    private RecommendProgram AddRecommendProgram(RecommendData iRecommendSetting)
    {
        RecommendProgram program = RecommendProgram.CreateBy(iRecommendSetting);
        GetCacheList_RecommendProgram(program.eType).Add(program);

        return program;
    }

    /// <summary>
    /// On the first request for a type, creates a list with capacity 10 and registers it. When the
    /// dictionary is null, it returns a fresh list that is not stored, so anything added to it is
    /// dropped.
    /// </summary>
    private List<RecommendProgram> GetCacheList_RecommendProgram(eConditionType ieConditionType)
    {
        if (m_dic_WaitToRecommendProgram != null)
        {
            List<RecommendProgram> listProgram;
            if (!m_dic_WaitToRecommendProgram.TryGetValue((int)ieConditionType, out listProgram))
            {
                listProgram = new List<RecommendProgram>(10);
                m_dic_WaitToRecommendProgram.Add((int)ieConditionType, listProgram);
            }

            return listProgram;
        }

        return new List<RecommendProgram>();
    }

    /// <summary>
    /// Several programs can match in one call. Each one gets OnRecommend, and afterwards the slot
    /// holds whichever compared lowest.
    /// </summary>
    private void LoopAchieveCondition<T>(eConditionType ieConditionType, T iCheckData)
    {
        List<RecommendProgram> listPrograms = GetCacheList_RecommendProgram(ieConditionType);
        foreach (RecommendProgram programe in listPrograms)
        {
            //互斥推薦規則：若處於二次推廣期間或倒數計時期間，則無條件忽略「直接購買」、「倒數計時」的推薦禮包顯示。
            if (IsSecondPromoteState() || IsNormalCountDownState())
            {
                // Only these three frame types are skipped; Normal and ChoiceOne programs are
                // still checked during either window.
                if (programe.eGiftPackageFrameType == eFrameType.ReceiveFirstIAPGift
                    || programe.eGiftPackageFrameType == eFrameType.CountdownTime
                    || programe.eGiftPackageFrameType == eFrameType.Mix)
                {
                    continue;
                }
            }

            if (programe.IsMatchCondition(iCheckData) &&
                programe.IsMatchSubscribeMember() &&
                !IsNoCheckRecommendID(programe))
            {
                programe.OnRecommend();

                PushRecommendProgram(programe);
            }
        }
    }

    /// <summary>
    /// Ties keep the current program. Example: with A pending, a B whose CompareTo(A) is -1
    /// replaces A and saves B's ID, while a B returning 0 or 1 is ignored.
    /// </summary>
    private void PushRecommendProgram(RecommendProgram iRecommenProgram)
    {
        if (m_recommendProgram.IsEmpty() || iRecommenProgram.CompareTo(m_recommendProgram) < 0)
        {
            m_recommendProgram = iRecommenProgram;
            m_prefsModule.SetInt(KEY_LOSSRECOMMENDID, m_recommendProgram.ID);
        }
    }

    private bool IsNoCheckRecommendID(RecommendProgram iProgram)
    {
        return IsNoCheckRecommendID(iProgram.ID);
    }

    private bool IsNoCheckRecommendID(int iRecommendID)
    {
        // BinarySearch only works on a sorted list, so every write to m_list_NoCheckRecommendID
        // sorts it before saving. The saved array therefore comes back already sorted when Initial
        // reloads it.
        return m_list_NoCheckRecommendID.BinarySearch(iRecommendID) > -1;
    }

    /// <summary>
    /// Gives every HeapCount program its OnSecondInitial call, then runs the static
    /// ToSerializableHeapCountCheck step.
    /// </summary>
    public void OnSerializableDrawCountCheck()
    {
        List<RecommendProgram> listPrograms = GetCacheList_RecommendProgram(eConditionType.HeapCount);

        foreach (RecommendProgram programe in listPrograms)
        {
            programe.OnSecondInitial();
        }



        RecommendProgram.ToSerializableHeapCountCheck();
    }

    public void SetReturnHomeInfo(UIViewStackModule.ReturnHomeInfo iReturnHomeInfo)
    {
        m_returnHomeInfo = iReturnHomeInfo;
    }
    #region 推薦加總嘗試檢查
    /// <summary>
    /// Returns false with Empty when nothing is pending. Otherwise it clears the saved pending ID,
    /// either reschedules the program or excludes it permanently, and resets the slot, so each push
    /// is delivered at most once.
    /// </summary>
    public bool OnRecommendEvent(out RecommendProgram iOut_RecommenProgram)
    {
        iOut_RecommenProgram = m_recommendProgram;
        bool result = !m_recommendProgram.IsEmpty();
        if (result)
        {
            m_prefsModule.SetInt(KEY_LOSSRECOMMENDID, -1);
            if (m_recommendProgram.IsCheckAgain())
            {
                m_recommendProgram.SetNextRecommendTime();
            }
            else
            {
                m_list_NoCheckRecommendID.Add(m_recommendProgram.ID);
                m_list_NoCheckRecommendID.Sort();
                m_prefsModule.SetIntArray(KEY_NOCHECKID, m_list_NoCheckRecommendID.ToArray());
            }

            m_recommendProgram = RecommendProgram.Empty;
        }

        return result;
    }
    #endregion

    /// <summary>
    /// 是否為第一次獲得角色
    /// </summary>
    /// <param name="iRoleInfoId"></param>
    /// <returns></returns>
    public bool IsFirstGetNewRole(int iRoleInfoId)
    {
        if (m_list_FirstGetRoleInfoID == null)
        {
            m_list_FirstGetRoleInfoID = new List<int>(m_prefsModule.GetIntArray(KEY_FIRSTGETROLE));
        }

        // A role that is not owned yet returns false and is not recorded, so a call after it is
        // acquired still returns true once. Every later call finds the ID and returns false.
        if ((m_list_FirstGetRoleInfoID.BinarySearch(iRoleInfoId) < 0) &&
            Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(iRoleInfoId))
        {
            m_list_FirstGetRoleInfoID.Add(iRoleInfoId);
            m_list_FirstGetRoleInfoID.Sort();
            m_prefsModule.SetIntArray(KEY_FIRSTGETROLE, m_list_FirstGetRoleInfoID.ToArray());

            return true;
        }

        return false;
    }

    #region 檢查與推薦同型態的條件

    /// <summary>
    /// The same role is checked under two condition types in turn, and either can fill the slot.
    /// </summary>
    public void OnRoleTransfer(RoleMain iTransferRole)
    {
        LoopAchieveCondition(eConditionType.RoleTransfer, iTransferRole);
        LoopAchieveCondition(eConditionType.JobTransfer, iTransferRole);
    }

    public void OnEquipPromote(Equip iPromoteEquip)
    {
        LoopAchieveCondition(eConditionType.EquipPromote, iPromoteEquip);
    }

    public void OnUseDrawMachine(eDrawPlane ieDrawPlane, DrawMachine iDrawMachine, List<RoleMain> iList_DrawRoles)
    {
        // The two ten-draw checks run only when the count is exactly 10. Example: a single draw
        // with count 1 runs just the DrawRole checks and a HeapCount check with the group ID and
        // 1.
        int drawTime = iDrawMachine.GetDrawTimes(ieDrawPlane);
        if (drawTime == 10)
        {
            OnFirstTenDrawCheck();
            OnTenDrawCheck(iDrawMachine.GroupID);
        }

        foreach (RoleMain drawRole in iList_DrawRoles)
        {
            OnDrawRole(drawRole);
        }

        OnHeapCountCheck(iDrawMachine.GroupID, drawTime);
    }

    private void OnDrawRole(RoleMain iDrawRole)
    {
        LoopAchieveCondition(eConditionType.DrawRole, iDrawRole);
    }

    private void OnFirstTenDrawCheck()
    {
        LoopAchieveCondition(eConditionType.FirstTenDraw, 1);
    }

    private void OnTenDrawCheck(int iMachineGroupId)
    {
        LoopAchieveCondition(eConditionType.TenDraw, iMachineGroupId);
    }
    #endregion

    /// <summary>
    /// A count of zero is ignored. HeapCountRecord receives the ID by ref, and the matching uses
    /// whatever value it holds after that call.
    /// </summary>
    private void OnHeapCountCheck(int iObjectID, int iCount)
    {
        if (iCount != 0)
        {
            RecommendProgram.HeapCountRecord(ref iObjectID, iCount);
            LoopAchieveCondition(eConditionType.HeapCount, iObjectID);
        }
    }

    #region 檢查關卡
    public void OnFirstPassSection(StageSectionData iSectionSetting)
    {
        LoopAchieveCondition(eConditionType.FirstPassSection, iSectionSetting);
    }

    /// <summary>
    /// The count is forwarded unchanged, so a count of 0 records nothing.
    /// </summary>
    public void OnPassSection(StageSectionData iSectionSetting, int iCount)
    {
        OnHeapCountCheck(iSectionSetting.sectionID, iCount);
    }

    public void OnFailureSection(StageSectionData iSectionSetting)
    {
        // A failure is recorded as a count of -1 against the section ID.
        OnHeapCountCheck(iSectionSetting.sectionID, -1);
    }
    #endregion

    #region 取得推薦設定資料&二次推薦資料
    /// <summary>
    /// Scans the settings linearly on every call and returns null when no row has the ID.
    /// </summary>
    public RecommendData GetRecommendData(int iRecommendID)
    {
        return Singleton<SettingsModule>.Ins.GetSettingsData<RecommendData>().ToList().FirstOrDefault(_iData => _iData.recommendID == iRecommendID);
    }

    void SetBuyStatesDataList()
    {
        // If the settings return no rows, the list stays empty and the fill is retried on every
        // call.
        if (m_RecommendBuyStatesData.Count <= 0)
        {
            List<RecommendData> _recommendDatas = Singleton<SettingsModule>.Ins.GetSettingsData<RecommendData>().ToList();
            for (int i = 0; i < _recommendDatas.Count; i++)
            {
                m_RecommendBuyStatesData.Add(new RecommendBuyStatesData(_recommendDatas[i].recommendID, false));
            }
        }
    }

    /// <summary>
    /// 取得購買狀態
    /// </summary>
    /// <param name="iRecommendID"></param>
    /// <returns></returns>
    public bool GetBuyState(int iRecommendID)
    {
        SetBuyStatesDataList();

        return m_RecommendBuyStatesData.FirstOrDefault(_iData => _iData.recommendID == iRecommendID).buyState;
    }

    /// <summary>
    /// 設定牌套資料購買狀態
    /// </summary>
    /// <param name="iRecommendID"></param>
    /// <param name="iState"></param>
    public void SetBuyState(int iRecommendID, bool iState)
    {
        SetBuyStatesDataList();

        m_RecommendBuyStatesData.Where(_iData => _iData.recommendID == iRecommendID).First().buyState = iState;
    }

    /// <summary>
    /// Returns a new program that is not added to the cache, so it takes no part in event matching
    /// or in the pending slot.
    /// </summary>
    public RecommendProgram GetRecommendProgramData(int iRecommendID)
    {
        if(GetRecommendData(iRecommendID) == null)
        {
            return null;
        }

        return RecommendProgram.CreateBy(GetRecommendData(iRecommendID));
    }
    #endregion

    #region 其他條件檢查
    /// <summary>
    /// Looks the row up by enumName, removes its ID from the exclusion list and saves, then caches
    /// a new program and runs the check. Repeated calls cache another instance of the same row each
    /// time.
    /// </summary>
    public void OnReceiveFirstIAPGiftCheck()
    {
        RecommendData _data = Singleton<SettingsModule>.Ins.GetSettingsData<RecommendData>().ToList().FirstOrDefault(_iData => _iData.enumName == "ReceiveFirstIAPGift");
        if (_data == null)
        {
            Debug.LogError("RecommendData沒有填寫二次推薦新手禮包(ReceiveFirstIAPGift)的資料喔!");
            return;
        }

        m_list_NoCheckRecommendID.Remove(_data.recommendID);
        m_list_NoCheckRecommendID.Sort();
        m_prefsModule.SetIntArray(KEY_NOCHECKID, m_list_NoCheckRecommendID.ToArray());

        AddRecommendProgram(_data);
        LoopAchieveCondition(eConditionType.ReceiveFirstIAPGift, 1);
    }

    public void OnLastLoginCheck()
    {
        // Passes the player's stored last login time as the check data.
        LoopAchieveCondition(eConditionType.LastLogin, Singleton<PlayerModule>.Ins.lastLoginTime);
    }

    public void OnPlayerLvCheck()
    {
        LoopAchieveCondition(eConditionType.PlayerLv, Singleton<PlayerModule>.Ins.lv);
    }

    /// <summary>
    /// Only UI types that map to an eSystemIDData are checked. When Home is destroyed, the saved
    /// return info supplies the topmost main UI and, if different, the next main UI from Home,
    /// giving up to two ReturnCommend checks; any other system is checked by its own ID.
    /// </summary>
    public void OnReturnHomeCheck(Type iDestroyUIClz)
    {
        eSystemIDData destroySystemID;
        if (iDestroyUIClz != null && RPSUtility.Logic.IsExist_eSystemID(iDestroyUIClz, out destroySystemID))
        {
            if (destroySystemID == eSystemIDData.Home)
            {
                if (m_returnHomeInfo != null)
                {
                    Type toppestMainUI = m_returnHomeInfo.toppestMainUI;
                    if (toppestMainUI != null)
                    {
                        eSystemIDData toppestSystemID;
                        if (RPSUtility.Logic.IsExist_eSystemID(toppestMainUI, out toppestSystemID))
                        {
                            LoopAchieveCondition(eConditionType.ReturnCommend, (int)toppestSystemID);
                        }

                        Type nextMainUI = m_returnHomeInfo.nextMainUIFromHome;
                        eSystemIDData nextSystemID;
                        if (nextMainUI != null && !nextMainUI.Equals(toppestMainUI) && RPSUtility.Logic.IsExist_eSystemID(nextMainUI, out nextSystemID))
                        {
                            LoopAchieveCondition(eConditionType.ReturnCommend, (int)nextSystemID);
                        }
                    }
                }
                else
                {
                    Debug.LogError("在Home_UI的OnUpdateUI中進行返回檢查時，有資料未被設定，若非從按Home鍵回到Home_UI，請忽略該則訊息");
                }
            }
            else
            {
                LoopAchieveCondition(eConditionType.ReturnCommend, (int)destroySystemID);
            }
        }
    }

    /// <summary>
    /// Every change feeds the heap count, with zero ignored, and only decreases also run the
    /// ObjLess check.
    /// </summary>
    public void OnObjectAmountCheck(int iObjectID, int iDiff)
    {
        OnHeapCountCheck(iObjectID, iDiff);
        if (iDiff < 0)
        {
            LoopAchieveCondition(eConditionType.ObjLess, iObjectID);
        }
    }
    #endregion

    #region 推薦 _新手禮包
    /// <summary>
    /// Each value indexes one list in the program cache, and an event matches only programs whose
    /// eType equals the type it passes.
    /// </summary>
    public enum eConditionType
    {
        /// <summary>
        /// 無判斷
        /// </summary>
        None,

        /// <summary>
        /// 首次通關某關卡
        /// </summary>
        FirstPassSection,

        /// <summary>
        /// 第一次 十連抽
        /// </summary>
        FirstTenDraw,

        /// <summary>
        /// 第一次 取得 角色
        /// </summary>
        DrawRole,

        /// <summary>
        /// 第一次 強化 裝備 至 X 級
        /// </summary>
        EquipPromote,

        /// <summary>
        /// 第一次 轉蛋轉珠 至 X 等級
        /// </summary>
        RoleTransfer,

        /// <summary>
        /// 第一次 轉職 至 X 等級
        /// </summary>
        JobTransfer,

        /// <summary>
        /// 每天 十連抽
        /// </summary>
        TenDraw,

        /// <summary>
        /// 第一次目標
        /// ex: 首次通關第一章，則會顯示新手禮包
        /// </summary>
        ReceiveFirstIAPGift,

        /// <summary>
        /// 上次登入時間(未登入n天)
        /// </summary>
        LastLogin,

        /// <summary>
        /// 達到 指定等級
        /// </summary>
        PlayerLv,

        /// <summary>
        /// 點選未跳轉至推薦
        /// </summary>
        ReturnCommend,

        /// <summary>
        /// 百分比<100%的物件
        /// ex: 魔法之鑰售完後，使用魔法之鍵抽一次，則魔法之鍵剩餘比率<100%，代表可推薦
        /// </summary>
        ObjLess,

        /// <summary>
        /// 完成關卡
        /// ex: 叢林未需15次後，叢林物件百分比只剩85%
        /// </summary>
        HeapCount,
    }
    #endregion

    #region 二次推薦_倒數_給客戶端用
    /// <summary>
    /// Values are explicit. LoopAchieveCondition suppresses CountdownTime, Mix and
    /// ReceiveFirstIAPGift while a timed window is active.
    /// </summary>
    public enum eFrameType
    {
        Normal = 0,
        ChoiceOne = 1,
        CountdownTime = 2,
        Mix = 3,
        ReceiveFirstIAPGift = 4

    }

    /// <summary>
    /// 二次推薦結束時間.
    /// </summary>
    /// <value>The is second promote time span.</value>
    public long IsSecondPromoteEndTime
    {
        get; set;
    }

    /// <summary>
    /// 倒數
    /// </summary>
    public long IsCountDownEndTime
    {
        get; set;
    }

    /// <summary>
    /// 重設倒數.
    /// </summary>
    public void ReSetCountDownEndTime()
    {
        IsCountDownEndTime = -1;
        Singleton<PlayerPrefsModule>.Ins.SetString("isCountDownEndTime", Singleton<RecommendModule>.Ins.IsCountDownEndTime.ToString(), true);
        Singleton<PlayerPrefsModule>.Ins.SetInt("isRecommendID", 0);
    }

    /// <summary>
    /// 是否在二次推薦禮包時間內
    /// </summary>
    /// <returns><c>true</c>, if second promote state was ised, <c>false</c> otherwise.</returns>
    public bool IsSecondPromoteState()
    {
        DateTime dateTime = Utility.ServerLongToDateTime(IsSecondPromoteEndTime);

        RecommendData _data = Singleton<SettingsModule>.Ins.GetSettingsData<RecommendData>().ToList().FirstOrDefault(_iData => _iData.enumName == "ReceiveFirstIAPGift");

        if (IsSecondPromoteEndTime == -1 || dateTime < Singleton<TimeModule>.Ins.ServerTime || _data == null)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 是否在倒數禮包時間內
    /// </summary>
    /// <returns><c>true</c>, if normal count down state was ised, <c>false</c> otherwise.</returns>
    public bool IsNormalCountDownState()
    {
        DateTime dateTime = Utility.ServerLongToDateTime(IsCountDownEndTime);

        if (IsCountDownEndTime == -1 || dateTime < Singleton<TimeModule>.Ins.ServerTime)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 二次推薦剩餘時間.
    /// </summary>
    /// <returns>The second promote time span.</returns>
    public TimeSpan IsSecondPromoteTimeSpan()
    {
        DateTime dateTime = Utility.ServerLongToDateTime(IsSecondPromoteEndTime);

        TimeSpan timeSpan = dateTime - Singleton<TimeModule>.Ins.ServerTime;
        if (dateTime < Singleton<TimeModule>.Ins.ServerTime)
        {
            timeSpan = TimeSpan.Zero;
        }
        return timeSpan;
    }
    /// <summary>
    /// 倒數剩餘時間.
    /// </summary>
    /// <returns>The normal count down time span.</returns>
    public TimeSpan IsNormalCountDownTimeSpan()
    {
        DateTime dateTime = Utility.ServerLongToDateTime(IsCountDownEndTime);

        TimeSpan timeSpan = dateTime - Singleton<TimeModule>.Ins.ServerTime;
        if (dateTime < Singleton<TimeModule>.Ins.ServerTime)
        {
            timeSpan = TimeSpan.Zero;
        }
        return timeSpan;
    }

    /// <summary>
    /// 發送首購禮包封包.
    /// </summary>
    public void OnSendClientFirstIAPGiftPacket()
    {
        Singleton<NetWorkModule>.Ins.SendPacket(new com.teldatia.game.protobuf.ClientFirstIAPGiftPacket() { giftPackageTypeID = 797010000 }, null, false);

        int countTheTime = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 92).value;
        // The settings value is used as hours; for example, 24 sets the end to server time plus 24
        // hours.
        IsSecondPromoteEndTime = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime + new TimeSpan(countTheTime, 0, 0));
    }

    /// <summary>
    /// 點購買後紀錄倒數結束時間
    /// </summary>
    /// <param name="iRecommendID"></param>
    public void OnCountDownGiftPacket(int iRecommendID)
    {
        int countTheTime = GetRecommendData(iRecommendID).countdownTime;
        IsCountDownEndTime = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime + new TimeSpan(0, 0, countTheTime, 0));
        Singleton<PlayerPrefsModule>.Ins.SetString("isCountDownEndTime", IsCountDownEndTime.ToString(), true);
        Singleton<PlayerPrefsModule>.Ins.SetInt("isRecommendID", iRecommendID);
    }
    #endregion
}
