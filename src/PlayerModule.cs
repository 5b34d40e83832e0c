/*
 * Keeps the current player's state in a singleton data module: account and icon data, currency and
 * progress items, world boss rank progress, queued level-up and achievement popups,
 * recovery-notification times, and player settings synced with the server. Player level, VIP
 * level, energy cap and fight power are not stored; each read derives them from SettingsModule
 * tables or other modules. The rank experience setter carries leftover experience across rank
 * rows. Both popup queues are drained one entry at a time, with each UI close callback calling the
 * show method again. Awake must run before any Item-based member is read, and
 * RequestPlayerSettings must run before RequirePlayerSettings or IsExistPlayerSetting, because it
 * creates the dictionary they read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.teldatia.game.protobuf;
using System;
using System.Text;

/// <summary>
/// 玩家模組
/// </summary>
public class PlayerModule : DataModuleBase
{
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
    /// <summary>
    /// Hides the base Ins with `new`, so code typed as PlayerModule gets the PlayerModule
    /// singleton.
    /// </summary>
    public static new PlayerModule Ins => Singleton<PlayerModule>.Ins;
    IconClass m_iconClass;
    public IconClass iconClass
    {
        get { return m_iconClass; }
        // Copies each field into a fresh IconClass and RoleClass, so the stored icon does not
        // share these objects with the caller's value; value.leaderRole must not be null, and the
        // leader's skill levels start as a new SkillClass.
        set
        {
            m_iconClass = new IconClass();
            m_iconClass.accLV = value.accLV;
            m_iconClass.accName = value.accName;
            m_iconClass.accNickName = value.accNickName;
            m_iconClass.accType = value.accType;
            m_iconClass.accVip = value.accVip;
            m_iconClass.isShowMySocialIcon = value.isShowMySocialIcon;
            m_iconClass.roleMainID = value.roleMainID;
            m_iconClass.leaderRole = new RoleClass();
            m_iconClass.leaderRole.roleExp = value.leaderRole.roleExp;
            m_iconClass.leaderRole.roleID = value.leaderRole.roleID;
            m_iconClass.leaderRole.roleLV = value.leaderRole.roleLV;
            m_iconClass.leaderRole.roleSid = value.leaderRole.roleSid;
            m_iconClass.leaderRole.roleStar = value.leaderRole.roleStar;
            m_iconClass.leaderRole.skillsLV = new SkillClass();
        }
    }

    public string Name
    {
        // Reads and writes the nickname on the stored icon, so iconClass must be assigned first.
        get { return m_iconClass.accNickName; }
        set { m_iconClass.accNickName = value; }
    }

    public int playerID { get; set; }
    public int lv
    {
        // Recomputed on every read from the experience item's current amount and capped by
        // LevelOfExp.
        get { return LevelOfExp(exp.amount); }
    }

    // The level at an amount of experience, capped at the game's maximum player level.
    public int LevelOfExp(int iExp)
    {
        return Mathf.Min(RPS_Const.MAX_PlAYER_LEVEL, GetRealLV(iExp));
    }

    int GetRealLV(int iExp)
    {
        // Scans the level rows in list order and returns the level of the first row whose
        // cumulative experience sum exceeds iExp, so the rows must be sorted by ascending sum.
        // With rows (1, 100) and (2, 250), exp 0 gives 1, exp 100 gives 2, and exp 300 falls past
        // every row and gives the last row's level, 2; an empty table gives 1.
        List<PlayerLevelData> _list = Singleton<SettingsModule>.Ins.GetSettingsData<PlayerLevelData>();
        for (int i = 0; i < _list.Count; i++)
        {
            if (iExp < _list[i].playerEXPSum)
            {
                return _list[i].playerLV;
            }
        }

        return _list.Count > 0 ? _list[_list.Count - 1].playerLV : 1;
    }

    public Item exp { get; private set; }

    public int expRequire
    {
        get
        {
            // The experience span of the current level is its cumulative sum minus the previous
            // level's sum, with 0 below level 2. With the rows above, level 2 needs 250 - 100 =
            // 150 and level 1 needs 100.
            int _lastExpSum = (lv > 1) ? Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PlayerLevelData>(ExcelEnum.PlayerLevelData.playerLV, lv - 1).playerEXPSum : 0;
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PlayerLevelData>(ExcelEnum.PlayerLevelData.playerLV, lv).playerEXPSum - _lastExpSum;
        }
    }

    #region 世界BOSS競賽排行
    Dictionary<int, WorldBossRankData> mWorldBossRankData;
    /// <summary>
    /// mRankLv is a zero-based row key and stays -1 until RankExp is first set; RankLv adds 1 for
    /// display, while RankData and the walks below use the raw key. The -1 starting values also
    /// mark "not yet set" for the checks in the RankExp setter.
    /// </summary>
    int mRankLv = -1;
    int mMaxRankLv = -1;
    int mRankExp = -1;
    int mRankExpDiff = -1;
    int mRankExpDiffMax = -1;
    WorldBossRankData mRankData;

    /// <summary>
    /// WorldBossRankData資料 init
    /// </summary>
    void InitWorldBossRankData()
    {
        // Builds the rank table keyed by rank level, keeps the first row when a level repeats, and
        // tracks the highest level; an empty table leaves mMaxRankLv at -1, so the rank walks
        // below do nothing.
        mWorldBossRankData = new Dictionary<int, WorldBossRankData>();
        List<WorldBossRankData> _list = Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossRankData>();
        foreach (WorldBossRankData data in _list)
        {
            if (data != null)
            {
                if (!mWorldBossRankData.ContainsKey(data.worldBossRankLV))
                {
                    mWorldBossRankData.Add(data.worldBossRankLV, data);
                }
                else { Debug.LogError("WorldBossRankData 等級重覆~!! 請檢察"); }
                if (data.worldBossRankLV > mMaxRankLv)
                {
                    mMaxRankLv = data.worldBossRankLV;
                }
            }
        }
    }

    /// <summary>
    /// 排位等級
    /// </summary>
    public int RankLv { get { return mRankLv + 1; } }

    /// <summary>
    /// 最大排位等級
    /// </summary>
    public int MaxRankLv { get { return mMaxRankLv; } }

    /// <summary>
    /// 排位總經驗值
    /// </summary>
    public int RankExp
    {
        get { return mRankExp; }
        set
        {
            // The table is built lazily on the first set, because this setter and GetRankLv both
            // depend on mMaxRankLv.
            if (mWorldBossRankData == null)
            {
                InitWorldBossRankData();
            }
            // The value is the total rank experience. The gain since the previous total is added
            // to the remainder already earned inside the current rank, and rows are walked upward
            // from the current rank, subtracting each rank's full requirement until the remainder
            // fits. Example: rank 0 with remainder 30 and previous total 30; new total 130 gives a
            // gain of 100 and a remainder of 130; rank 0 needs 50, leaving 80; rank 1 needs 200 >
            // 80, so the rank becomes 1 with remainder 80 of 200.
            int _value = value;
            int _diffTotal = 0;
            int _diff = 0;
            if (mRankLv < 0)
            {
                mRankLv = 0;
            }
            // A previous total of -1 or 0 counts as no earlier value, so the whole value is
            // treated as the gain.
            if (mRankExp > 0)
            {
                _diffTotal = _value - mRankExp;
            }
            else
            {
                _diffTotal = _value;
            }
            // A remainder of -1 or 0 adds nothing, so the first set starts counting from the gain
            // alone.
            if (mRankExpDiff > 0)
            {
                _diff = mRankExpDiff + _diffTotal;
            }
            else
            {
                _diff = _diffTotal;
            }

            mRankExp = _value;

            // A level missing from the table is logged and skipped, and its requirement is not
            // subtracted.
            for (int i = mRankLv; i <= mMaxRankLv; i++)
            {
                if (!mWorldBossRankData.ContainsKey(i))
                {
                    Debug.LogError("WorldBossRankData 沒有 " + i + " 該等級的資料請檢察~!!");
                }
                else
                {
                    WorldBossRankData data = mWorldBossRankData[i];
                    if (data != null)
                    {
                        // A negative requirement marks the last rank: the walk stops there with a
                        // remainder of 0, however much experience is left.
                        if (data.worldBossRankExp < 0)
                        {
                            mRankLv = data.worldBossRankLV;
                            mRankExpDiff = 0;
                            mRankExpDiffMax = data.worldBossRankExp;
                            break;
                        }
                        else if (data.worldBossRankExp > _diff)
                        {
                            mRankLv = data.worldBossRankLV;
                            mRankExpDiff = _diff;
                            mRankExpDiffMax = data.worldBossRankExp;
                            break;
                        }
                        else
                        {
                            _diff -= data.worldBossRankExp;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// WorldBossRankData資料
    /// </summary>
    public WorldBossRankData RankData
    {
        get
        {
            // Reuses the cached row only while it matches the current raw rank key; otherwise it
            // looks the row up again, so the row follows rank changes made by the setter.
            if (mRankData != null && mRankData.worldBossRankLV == mRankLv)
            {
                return mRankData;
            }
            mRankData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<WorldBossRankData>(ExcelEnum.WorldBossRankData.worldBossRankLV, mRankLv);
            return mRankData;
        }
    }

    /// <summary>
    /// 到再下級還需要的經驗值差異
    /// </summary>
    public int RankExpDiff { get { return mRankExpDiff; } }

    /// <summary>
    /// 到再下級的總經驗值
    /// </summary>
    public int RankExpDiffMAx { get { return mRankExpDiffMax; } }

    /// <summary>
    /// 將戰鬥值轉換為等級
    /// </summary>
    /// <param name="iRankExp">戰鬥值</param>
    /// <returns>排位等級</returns>
    public int GetRankLv(int iRankExp)
    {
        if (mWorldBossRankData == null)
        {
            InitWorldBossRankData();
        }
        // Performs the same walk as the RankExp setter but starts from rank 0 with no stored
        // remainder and changes no state. With the example requirements of 50 and 200, 130 becomes
        // 80 after rank 0 and returns raw level 1; the result does not get the +1 offset used by
        // RankLv, and an empty table returns 0.
        int _result = 0;
        for (int i = 0; i <= mMaxRankLv; i++)
        {
            if (!mWorldBossRankData.ContainsKey(i))
            {
                Debug.LogError("WorldBossRankData 沒有 " + i + " 該等級的資料請檢察~!!");
            }
            else
            {
                WorldBossRankData data = mWorldBossRankData[i];
                if (data != null)
                {
                    if (data.worldBossRankExp < 0)
                    {
                        _result = data.worldBossRankLV;
                        break;
                    }
                    else if (data.worldBossRankExp > iRankExp)
                    {
                        _result = data.worldBossRankLV;
                        break;
                    }
                    else
                    {
                        iRankExp -= data.worldBossRankExp;
                    }
                }
            }
        }
        return _result;
    }
    #endregion

    public int vip
    {
        get
        {
            // Any amount at or above the threshold of the second-to-last row yields Count - 1,
            // which needs at least two rows. Otherwise the first row whose threshold exceeds the
            // amount gives its level. With four rows of thresholds 10, 50, 100 and 200, an amount
            // of 120 gives 3 and an amount of 30 gives the level of the 50 row.
            int _vip = 0;
            List<VipData> _list = Singleton<SettingsModule>.Ins.GetSettingsData<VipData>();
            int _isMaxVipLv = _list.Count - 1;

            if (vipExp.amount >= _list[_isMaxVipLv - 1].vipExp)
            {
                _vip = _isMaxVipLv;
            }
            else
            {

                //iterate vipTS
                foreach (VipData data in _list)
                {
                    if (vipExp.amount < data.vipExp)
                    {
                        _vip = data.vipLV;
                        break;
                    }
                }
            }
            return _vip;
        }

    }

    public Item vipExp { get; private set; }
    /// <summary>
    /// Recomputed on each read from the members of the PVE team currently in use.
    /// </summary>
    public int fightPower { get { return BattleValueInterFace.GetRolesPower(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember()); } }
    /// <summary>
    /// The energy cap comes from the current player level's row, so it rises as the player levels
    /// up.
    /// </summary>
    public int AutoRecoverEnergyLimit { get { return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PlayerLevelData>(ExcelEnum.PlayerLevelData.playerLV, lv).maxEnergy; } }
    public DateTime lastLoginTime { get; set; }
    public Item coins { get; private set; }
    public Item diamond { get; private set; }
    public Item energy { get; private set; }
    public Item skillPoint { get; private set; }
    public int activityCoinItemID { get; set; }

    public int iconID
    {
        get
        {
            return m_iconClass.leaderRole.roleID;
        }
        set
        {
            // The setter takes a role serial ID and stores a snapshot of that role's data, while
            // the getter returns the role's main ID, so a value read back is a different kind of
            // ID from the one written.
            RoleMain _roleMain = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(value);
            RoleClass _roleClass = new RoleClass();
            _roleClass.roleSid = _roleMain.serialID;
            _roleClass.roleID = _roleMain.RoleDataSetting.roleMainID;
            _roleClass.roleLV = _roleMain.Level;
            _roleClass.roleStar = _roleMain.StarLv;
            _roleClass.roleExp = _roleMain.Exp;
            m_iconClass.leaderRole = _roleClass;
        }
    }
    #region 邀請碼
    public string invitationCode
    {
        get;
        set;
    }
    #endregion

    public int MedalID { get; set; }
    public int loginDays { get; set; }
    public bool isNamed { get; set; }
    public int isServerTodayFristLogin { get; set; }

    #region Teldatia Function

    public bool IsFullEnergy()
    {
        // Passing zero checks whether the current energy alone has reached the cap.
        return IsFullEnergy(0);
    }

    public bool IsFullEnergy(int iAddEnergy)
    {
        // True once energy plus the added amount reaches AutoRecoverEnergyLimit.
        return energy.amount + iAddEnergy >= AutoRecoverEnergyLimit;
    }

    public bool IsCoinNotEnoughToPay(int iPayCostCoin)
    {
        // The comparison is strict, so paying exactly the current balance counts as affordable.
        return iPayCostCoin > coins.amount;
    }

    public bool IsDiamondNotEnoughToPay(int iPayCostDiamond)
    {
        return iPayCostDiamond > diamond.amount;
    }

    public bool IsRecoverSkillPoint()
    {
        // True while skill points are below the maximum; this gates skill-point notification
        // scheduling.
        return skillPoint.amount < RPS_Const.MAX_SKILLPOINT;
    }

    public void OnUsedSP()
    {
        // The new amount is written through ItemModule using the item's serial and item IDs, not
        // by editing the local Item.
        Singleton<ItemModule>.Ins.SetItemAmmount(skillPoint.serialID, skillPoint.itemID, skillPoint.amount - 1);
    }

    public void OnCostCoin(int iCostCoin)
    {
        // Subtracts the cost through ItemModule, in the same way as OnUsedSP.
        Singleton<ItemModule>.Ins.SetItemAmmount(coins.serialID, coins.itemID, coins.amount - iCostCoin);
    }
    #endregion

    #region 成就系統

    List<AchievementClass> m_list_AchievementClass;
    Queue<AchievementData> m_queue_AchievementData = new Queue<AchievementData>();

    public List<AchievementClass> AchievementClass
    {
        get { return m_list_AchievementClass; }
    }

    public void SetAchievementRecrod(List<AchievementClass> iList_AchievementClz)
    {
        // Stores the caller's list reference as given.
        m_list_AchievementClass = iList_AchievementClz;
    }
    #endregion

    #region Show Function - Achievement & LvUp
    /// <summary>
    /// Each popup type has its own busy flag, so an achievement popup and a level-up popup can be
    /// open at the same time, while popups of the same type wait for each other.
    /// </summary>
    bool m_isShowingUIView;
    bool m_isLvUpReturnEnergyBC;
    Queue<LvUpReturnEnergyBC> m_queue_LvUpReturnEnergyBC = new Queue<LvUpReturnEnergyBC>();

    bool IsFinishAchievement(out AchievementData iAchievementData)
    {
        // Dequeues the next pending entry and reports whether one existed.
        if (m_queue_AchievementData.Count > 0)
        {
            iAchievementData = m_queue_AchievementData.Dequeue();
            return true;
        }
        else
        {
            iAchievementData = null;
            return false;
        }
    }

    void ShowFinishAchievement()
    {
        AchievementData _data;
        // Shows at most one achievement popup. Its close callback clears the flag and calls this
        // method again, so three entries queued while a popup is open are shown one after another
        // in arrival order.
        if (!m_isShowingUIView && IsFinishAchievement(out _data))
        {
            m_isShowingUIView = true;
            Singleton<GlobalUIModule>.Ins.AchievementCompleted_Frame(_data.subID, () =>
            {
                m_isShowingUIView = false;
                ShowFinishAchievement();
            });
        }
    }

    void Add_AchievementFinishBroadcast(AchievementData iAchievementData)
    {
        m_queue_AchievementData.Enqueue(iAchievementData);
    }

    public void ShowBroadcastAchievement(AchievementData iAchievementData)
    {
        // The entry is enqueued before the show attempt, so when a popup is already open it waits
        // until the current one closes.
        Add_AchievementFinishBroadcast(iAchievementData);
        ShowFinishAchievement();
    }

    public void ShowBroadcastLvUP(LvUpReturnEnergyBC iLvUpReturnEnergyBC)
    {
        Add_LvUPFinishBroadcast(iLvUpReturnEnergyBC);
        ShowFinishLvUpReturnEnergyBC();
    }

    void Add_LvUPFinishBroadcast(LvUpReturnEnergyBC iLvUpReturnEnergyBC)
    {
        m_queue_LvUpReturnEnergyBC.Enqueue(iLvUpReturnEnergyBC);
    }

    void ShowFinishLvUpReturnEnergyBC()
    {
        LvUpReturnEnergyBC _lvUpReturnEnergyBC;
        if (!m_isLvUpReturnEnergyBC && IsFinishLvUp(out _lvUpReturnEnergyBC))
        {
            bool _isNeedShowGiveFiveStarDialog = false;
            // The five-star dialog is needed only when the new level equals the value in
            // OtherSettingsData row 129; this is decided before the frame opens and acted on when
            // it closes.
            if (_lvUpReturnEnergyBC.afterLevel == Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 129).value)
            {
                _isNeedShowGiveFiveStarDialog = true;
            }

            m_isLvUpReturnEnergyBC = true;
            Singleton<GlobalUIModule>.Ins.PlayerLevelUp_Frame(_lvUpReturnEnergyBC, () =>
            {
                if (_isNeedShowGiveFiveStarDialog)
                {
                    RPSUtility.Logic.Check_FiveStarDialog();
                }
                // Marks the energy display for refresh after the level-up frame closes, before the
                // next queued level-up is shown.
                Global_Currency_Energy.isNeedUpDate = true; //暴力解法，要動態刷新體力數據
                m_isLvUpReturnEnergyBC = false;
                ShowFinishLvUpReturnEnergyBC();
            });
        }
    }

    bool IsFinishLvUp(out LvUpReturnEnergyBC iLvUpReturnEnergyBC)
    {
        if (m_queue_LvUpReturnEnergyBC.Count > 0)
        {
            iLvUpReturnEnergyBC = m_queue_LvUpReturnEnergyBC.Dequeue();
            return true;
        }
        else
        {
            iLvUpReturnEnergyBC = null;
            return false;
        }
    }

    #endregion

    /// <summary>
    /// 取得當前玩家等級能提升的等級上限
    /// </summary>
    public int GetLimitRoleLvByPlayerLv()
    {
        // The highest role level allowed comes from the current player level's row.
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PlayerLevelData>(ExcelEnum.PlayerLevelData.playerLV, lv).roleLVMax;
    }

    #region 新手活動首頁按鈕顯示開關
    List<int> m_noob_CloseIdList = new List<int>();

    public List<int> GetNewPlayerActivityHomePageBtnCloseIdList()
    {
        return m_noob_CloseIdList;
    }

    public void SetNewPlayerActivityHomePageBtnCloseIdList(List<int> iNoobCloseIdList)
    {
        // Appends rather than replaces, so repeated calls add to the list, and duplicate IDs are
        // possible.
        m_noob_CloseIdList.AddRange(iNoobCloseIdList);
    }

    public bool CheckNewPlayerActivityHomePageBtnCloseIDExist(int iSystemID)
    {
        // True when the ID appears at least once.
        int _number = m_noob_CloseIdList.FindAll(x => x == iSystemID).Count;
        return _number > 0 ? true : false;
    }
    #endregion

    /// <summary>
    /// 設定體力與技力回復時間
    /// </summary>
    bool OnSetRecoverTime(AutoRecoverModule.eType ieType, ref System.DateTime iRef_RecoverTime)
    {
        // Keeps the previous time, overwrites the field with AutoRecoverModule's full-recovery
        // time, and returns true only when the time changed, so callers reschedule notifications
        // only on a change.
        System.DateTime _localTime = iRef_RecoverTime;
        iRef_RecoverTime = Singleton<AutoRecoverModule>.Ins.GetTime_RecoverAllBy(ieType);
        return !(iRef_RecoverTime.CompareTo(_localTime) == 0);
    }

    System.DateTime m_energyRecoverTime; //體力回復時間
    System.DateTime m_skillPointRecoverTime; //技力回復時間

    /// <summary>
    /// 設定體力回復時間
    /// </summary>
    bool OnSetEnergyRecoverTime()
    {
        // Passes the energy time field by ref so the field itself is updated.
        return OnSetRecoverTime(AutoRecoverModule.eType.Energy, ref m_energyRecoverTime);
    }

    /// <summary>
    /// 設定技力回復時間
    /// 未補足，將重設日期，回復時間
    /// </summary>
    bool OnSetSkillRecoverTime()
    {
        return OnSetRecoverTime(AutoRecoverModule.eType.SkillPoint, ref m_skillPointRecoverTime);
    }

    /// <summary>
    /// 當技力不足時，設定通知
    /// </summary>
    public void OnSettingSkillPointNotification()
    {
        // Schedules a notification only when skill points are below the maximum and the recovery
        // time has changed.
        if (IsRecoverSkillPoint() && OnSetSkillRecoverTime())
        {
            TeldatiaLocalNotification.Schdule();
        }
    }

    /// <summary>
    /// 當體力不足時，設定通知
    /// </summary>
    public void OnSettingEnergyNotification()
    {
        // Unlike the skill-point version, there is no shortage check here; only a change in
        // recovery time triggers scheduling.
        if (OnSetEnergyRecoverTime())
        {
            TeldatiaLocalNotification.Schdule();
        }
    }

    /// <summary>
    /// 首次進遊戲設定體力與技力通知
    /// </summary>
    public void InitialNotification()
    {
        // Only records recovery times on first entry and does not schedule a notification.
        if (GetDiff_EnergyLimitAndCurrent() > 0)
        {
            OnSetEnergyRecoverTime();
        }
        if (IsRecoverSkillPoint())
        {
            OnSetSkillRecoverTime();
        }
    }

    /// <summary>
    /// 取得技力最後更新時間
    /// </summary>
    public System.DateTime GetNotificationTime_SkillPoint()
    {
        return m_skillPointRecoverTime;
    }

    /// <summary>
    /// 取得體力最後更新時間
    /// </summary>
    public System.DateTime GetNotificationTime_Energy()
    {
        return m_energyRecoverTime;
    }

    /// <summary>
    /// 取得當前體力上限，與當前體力的差值
    /// </summary>
    public int GetDiff_EnergyLimitAndCurrent()
    {
        // Positive while energy is below the cap.
        return AutoRecoverEnergyLimit - energy.amount;
    }

    /// <summary>
    /// 玩家設定
    /// </summary>
    Dictionary<int, string> m_dic_PlayerSettings;

    public static bool isOpPlayState { get; set; }

    #region Global Function
    /// <summary>
    /// 請求個人設定
    /// </summary>
    public void RequirePlayerSettings(ePlayerSetting iePlayerSetting, Action iCallBack)
    {
        // A setting not yet cached is sent as a type 1 packet. The packet string is all cached
        // values joined by '$' plus the new setting's name; with LineAt cached, requesting Ig
        // sends "LineAt$Ig".
        string _str = string.Empty;
        if (!m_dic_PlayerSettings.TryGetValue((int)iePlayerSetting, out _str))
        {
            string _playerSettingStr = GetStr_ByDicValue();
            _playerSettingStr += iePlayerSetting.ToString();

            SyncPlayerSettingsPacket _packet = new SyncPlayerSettingsPacket()
            {
                requireType = 1,
                settingsString = _playerSettingStr
            };

            Singleton<NetWorkModule>.Ins.SendPacket(_packet, (iRes) =>
            {
                //0成功, 1失敗可覆寫(或再請求1502, 2失敗不可覆寫
                if (iRes.SyncPlayerSettingsRes.result == 0)
                {
                    //成功才cache在本地端
                    m_dic_PlayerSettings.Add((int)iePlayerSetting, iePlayerSetting.ToString());
                }
                // Result 0 caches the setting locally; the callback runs whatever the result.
                iCallBack.Invoke();
            }, false);
        }
        else
        {
            iCallBack.Invoke();
        }
    }

    /// <summary>
    /// 請求玩家設定
    /// </summary>
    public void RequestPlayerSettings(Action iCallback)
    {
        // Clears the cache before refetching, so after the response it holds exactly what the
        // server returned.
        if (m_dic_PlayerSettings == null)
        {
            m_dic_PlayerSettings = new Dictionary<int, string>();
        }
        else
        {
            m_dic_PlayerSettings.Clear();
        }

        SyncPlayerSettingsPacket _packet = new SyncPlayerSettingsPacket()
        {
            requireType = 2,
            settingsString = string.Empty
        };

        Singleton<NetWorkModule>.Ins.SendPacket(_packet, (iRes) =>
        {
            //$分隔
            string[] _playerSettingsString_ary = iRes.SyncPlayerSettingsRes.settingsString.Split('$');
            foreach (string _str in _playerSettingsString_ary)
            {
                int _key; //緩存在本地端的key
                if (IsCacheToDic(_str, out _key))
                {
                    m_dic_PlayerSettings.Add(_key, _str);
                }
            }

            if (iCallback != null)
                iCallback();
        }, false);
    }

    /// <summary>
    /// 能否被快取在本地端
    /// </summary>
    bool IsCacheToDic(string iStr, out int iOut_Key)
    {
        iOut_Key = GetKey_ByPlayerSettingsStr(iStr);
        return iOut_Key > -1;
    }

    /// <summary>
    /// 透過玩家設定字串，取得key
    /// </summary>
    int GetKey_ByPlayerSettingsStr(string iStr)
    {
        // Maps a setting name to its enum value and returns None (-1) for any other string;
        // IsCacheToDic relies on -1 to reject a name.
        if (iStr == ePlayerSetting.LineAt.ToString())
        {
            return (int)ePlayerSetting.LineAt;
        }
        else if (iStr == ePlayerSetting.Ig.ToString())
        {
            return (int)ePlayerSetting.Ig;
        }
        else
        {
            return (int)ePlayerSetting.None;
        }
    }

    /// <summary>
    /// 取得字典的Str
    /// </summary>
    string GetStr_ByDicValue()
    {
        System.Text.StringBuilder _sb = new System.Text.StringBuilder();
        foreach (string _str in m_dic_PlayerSettings.Values)
        {
            // Every value is followed by '$', so RequirePlayerSettings can append a name directly;
            // an empty cache yields an empty string.
            _sb.Append(_str).Append("$");
        }
        return _sb.ToString();
    }


    public bool IsExistPlayerSetting(ePlayerSetting iePlayerSetting)
    {
        string _str = string.Empty;
        return m_dic_PlayerSettings.TryGetValue((int)iePlayerSetting, out _str);
    }
    #endregion

    /// <summary>
    /// 當玩家設定Line@後，取得狀態
    /// </summary>
    public bool IsHasBeenLineAt()
    {
        //Line@玩家設定狀態
        return IsExistPlayerSetting(ePlayerSetting.LineAt);
    }

    /// <summary>
    /// 當玩家設定參加Instagram後，取得狀態
    /// </summary>
    public bool IsHasBeenJoinIG()
    {
        //IG加入玩家設定狀態
        return IsExistPlayerSetting(ePlayerSetting.Ig);
    }

    /// <summary>
    /// 截取當下畫面，提供給分享按鈕
    /// </summary>
    public void OnCaptureCurrentTextureForFBshare()
    {
        StartCoroutine(CaptureScreenTexture());
    }

    IEnumerator CaptureScreenTexture()
    {
        // Waits until the end of the frame so ReadPixels copies the fully rendered screen, which
        // is then encoded as JPG for the share call.
        yield return new WaitForEndOfFrame();
        Texture2D tex2d = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex2d.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        Singleton<BrabevelModule>.Ins.ShareFacebookImage(tex2d.EncodeToJPG());
    }

    public enum ePlayerSetting
    {
        None = -1,
        LineAt = 0,
        Ig = 1
    }

    void Awake()
    {
        // Creates the six progress and currency items with their item IDs and zero amounts; the
        // properties that read these items depend on this having run.
        exp = new Item(200000017, 0);
        vipExp = new Item(200000048, 0);
        coins = new Item(200000050, 0);
        diamond = new Item(200000001, 0);
        energy = new Item(200000002, 0);
        skillPoint = new Item(200000014, 0);
    }

    public string Get_RuleUrl(string iUrl)
    {
        // The OS description is URL-escaped; the other values are appended unescaped.
        string _os = SystemInfo.operatingSystem.ToString();

        //額外追加安卓系統版本
        _os = SystemInfo.operatingSystem.ToString();
        Debug.Log("安卓版本資訊:" + _os);

        VseControllerModule _ctrl = Singleton<VseControllerModule>.Ins;

        // The query begins with "ActID=" and has no leading separator, so iUrl must already end
        // with the separator it needs.
        string _actId = "ActID=" + _ctrl.ACTID;
        string _bbsId = "&BBSID=" + _ctrl.BBSID;
        string _appVer = "&APPVer=" + _ctrl.GetGameVersionName();
        string _osType = "&OS=" + RPS_ProjectSettings.ClientOS_Platform_Str();
        string _osVer = "&OSVer=" + Uri.EscapeDataString(_os);
        string _googleplay = "&Googleplay=" + Utility_SDK.GetAdsID();

        string _params = _actId + _bbsId + _appVer + _osType + _osVer + _googleplay;
        string _url = iUrl + _params;

        return _url;
    }
}
