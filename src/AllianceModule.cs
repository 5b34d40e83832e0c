/*
 * Tracks the player's alliance membership, the alliance id and name, and answers alliance
 * questions by reading setting tables through SettingsModule. A private nested state object keeps
 * one in-memory flag per eState and mirrors the player's vocation into PlayerPrefs, so a later
 * call can tell whether it changed. Badge data is built on first request from the badge table and
 * then cached for the module's lifetime. Level, experience, creation-cost and box queries read
 * table rows, and levels above the last row are clamped to it. Start must run before any
 * membership or vocation member, because it creates the state object they all use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AllianceModule : DataModuleBase
{
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
    public static new AllianceModule Ins => Singleton<AllianceModule>.Ins;
    /// <summary>
    /// Holds an in-memory flag for each eState and reads or writes the recorded vocation under a
    /// single PlayerPrefs key.
    /// </summary>
    private class AllianceState
    {
        private Dictionary<int, bool> m_dic_AllianceState;

        private const string MYVOCATION = "MYVOCATION";

        public AllianceState()
        {
            m_dic_AllianceState = new Dictionary<int, bool>();
            // Seeds every enum value except BeKickOut with false, so reading BeKickOut before it
            // has been set throws KeyNotFoundException at the dictionary read in GetAllianceState.
            foreach (eState iState in Enum.GetValues(typeof(eState)))
            {
                if (iState != eState.BeKickOut)
                {
                    m_dic_AllianceState.Add((int)iState, false);
                }
            }
        }
        
        public void SetAllianceState(eState ieState, bool iState)
        {
            // Indexer assignment overwrites an existing flag and adds a missing key, so this also
            // creates the BeKickOut entry the constructor skips.
            m_dic_AllianceState[(int) ieState] = iState;
        }
        public void OnRecordMyVocation()
        {
            // Stores the vocation that AllianceNetWorkModule reports now; that stored value is the
            // baseline IsMyselfVocationChange compares against.
            SetToLocalRecord(GetMyVocation_Current());
        }


        public bool GetAllianceState(eState ieState)
        {
            return m_dic_AllianceState[(int)ieState];
        }

        public bool IsMyselfVocationChange()
        {
            // With nothing stored, the live vocation is compared against
            // RPS_Const.NullDataOnSetting, the fallback returned by GetMyVocation_Record.
            return !GetMyVocation_Current().Equals(GetMyVocation_Record());
        }

        public bool IsRecordVocationEmpty()
        {
            return GetMyVocation_Record().Equals(RPS_Const.NullDataOnSetting);
        }

        private int GetMyVocation_Current()
        {
            return Singleton<AllianceNetWorkModule>.Ins.GetMyCurrentVocation();
        }

        private void SetToLocalRecord(int iValue)
        {
            Singleton<PlayerPrefsModule>.Ins.SetInt(MYVOCATION, iValue);
        }

        private int GetMyVocation_Record()
        {
            // A key that was never written yields RPS_Const.NullDataOnSetting, the same value
            // OnSetVocationToEmpty stores, so both cases read as empty.
            return Singleton<PlayerPrefsModule>.Ins.GetInt(MYVOCATION, RPS_Const.NullDataOnSetting);
        }

        public void OnSetVocationToEmpty()
        {
            SetToLocalRecord(RPS_Const.NullDataOnSetting);
        }
    }

    public enum eState
    {
        /// <summary>
        /// 目前是否加入公會中
        /// </summary>
        Join,

        /// <summary>
        /// 再次點選邀請，是否代表被踢過了
        /// </summary>
        BeKickOut,
        /// <summary>
        /// 是否已經邀請玩家
        /// </summary>
        InviteMine,

        /// <summary>
        /// 公會宝箱是否可以領取
        /// </summary>
        HaveBox,
        Done, Undone, HaveBeen_ResurretedOther, AlliancePromoteLV, BeAgreedApply
    }

    /// <summary>
    /// Created in Start; every membership and vocation member below dereferences it.
    /// </summary>
    private AllianceState m_allianceState;

    /// <summary>
    /// 公會對應ID
    /// </summary>
    private int m_allianceSID = -1;

    /// <summary>
    /// 公會名稱
    /// </summary>
    private string m_allianceName = string.Empty;

    private BadgeInfo m_badge;
    public BadgeInfo Badge;

    private AlliancebadgeData[] m_ary_badgeResource;

    /// <summary>
    /// 建立公會介面可用的徽章們 資料
    /// </summary>
    private List<BadgeInfo> m_list_badgeInfo;

    /// <summary>
    /// 預設徽章
    /// </summary>
    private BadgeInfo m_defaultBadgeInfo;

    /// <summary>
    /// Creates the state object, which the join, exit and vocation members require before they are
    /// called.
    /// </summary>
    private void Start()
    {
        m_allianceState = new AllianceState();
    }

    /// <summary>
    /// 目前設定-->iValue == 1 該公會ID不為0開啟, iValue == 0 該公會ID為0關閉
    /// </summary>
    public void SetAllianceState(int iValue_State)
    {
        // Any value other than 1, not only 0, takes the exit path.
        if (iValue_State == 1)
        {
            ToJoinAlliance();
        }
        else
        {
            ToExitAlliance();
        }
    }

    public void ToJoinAlliance()
    {
        m_allianceState.SetAllianceState(eState.Join, true);
    }

    public void ToExitAlliance()
    {
        m_allianceState.SetAllianceState(eState.Join, false);
        // Leaving also clears the recorded vocation, so IsVocationEmpty reports true until
        // OnRecordMyVocation runs again.
        m_allianceState.OnSetVocationToEmpty();
    }

    public void OnRecordMyVocation()
    {
        m_allianceState.OnRecordMyVocation();
    }

    public bool IsJoinAlliance
    {
        get { return m_allianceState.GetAllianceState(eState.Join); }
    }

    public bool IsVocationChange()
    {
        return m_allianceState.IsMyselfVocationChange();
    }

    public bool IsVocationEmpty()
    {
        return m_allianceState.IsRecordVocationEmpty();
    }
    public int AllianceSID
    {
        get
        {
            return m_allianceSID;
        }

        set { m_allianceSID = value; }
    }

    public string AllianceName
    {
        get
        {
            return m_allianceName;
        }

        set { m_allianceName = value; }
    }

    private AlliancebadgeData[] BadgeResource
    {
        get
        {
            if (m_ary_badgeResource == null)
            {
                // Built once: rows whose iconID equals the null marker in string form are dropped,
                // and the result feeds both the badge list and the default badge.
                m_ary_badgeResource = Singleton<SettingsModule>.Ins.GetSettingsData<AlliancebadgeData>().Where(
                    iData => !iData.iconID.Equals(RPS_Const.NullDataOnSetting.ToString())).ToArray();
            }
            return m_ary_badgeResource;
        }
    }

    private BadgeInfo CreateBadgeInfo(AlliancebadgeData iBadgeData)
    {
        BadgeInfo badgeInfo = new BadgeInfo()
        {
            SettingID = iBadgeData.alliancebadgDataID,
            Resource = iBadgeData.iconID
        };
        return badgeInfo;
    }

    /// <summary>
    /// 建立公會用時 可用徽章資料們
    /// </summary>
    public List<BadgeInfo> GetBadge_CreateAlliance()
    {
        if (m_list_badgeInfo == null)
        {
            // The cached list instance is returned to every caller, so changes a caller makes to
            // it are seen by later calls.
            m_list_badgeInfo = new List<BadgeInfo>(BadgeResource.Select(iData =>
            {
                return CreateBadgeInfo(iData);
            }));
        }
        return m_list_badgeInfo;
    }

    public BadgeInfo DefaultBadgeInfo()
    {
        if (m_defaultBadgeInfo == null)
        {
            // Picks the first remaining badge row whose value is 1; First throws
            // InvalidOperationException when no row matches, and a found badge is cached.
            m_defaultBadgeInfo = BadgeResource.Where(iData=>iData.value == 1).Select(iData => CreateBadgeInfo(iData)).First();
        }
        return m_defaultBadgeInfo;
    }


    /// <summary>
    /// 使用公會排行榜公會資訊取得對應徽章
    /// </summary>
    public BadgeInfo SearchBadgeInfoBy(string iAllianceDataID)
    {
        // Null or empty ids fall back to the default badge; a non-numeric string makes int.Parse
        // throw FormatException.
        if (string.IsNullOrEmpty(iAllianceDataID))
        {
            return DefaultBadgeInfo();
        }
        return SearchBadgeInfoBy(int.Parse(iAllianceDataID));
    }

    public BadgeInfo SearchBadgeInfoBy(int iBadgeID)
    {
        // Starting from the default means ids of 0 or below, and lookups that throw, still return
        // a usable badge.
        BadgeInfo _badgeInfo = DefaultBadgeInfo();

        if (iBadgeID > 0)
        {
            try
            {
                // Any exception from this lookup is caught and logged, and the default badge set
                // above is returned instead.
                AlliancebadgeData aBadge = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<AlliancebadgeData>(
                    ExcelEnum.AlliancebadgeData.alliancebadgDataID, iBadgeID);
                _badgeInfo = CreateBadgeInfo(aBadge);
            }
            catch
            {
                Debug.LogError("找不到對應的公會徽章SettingID " + iBadgeID + "，將使用預設公會徽章");
                //唯一重點，軟錯誤處理
            }
        }

        return _badgeInfo;
    }

    private int SearchAllianceDataBy(int iAllianceDataId)
    {
        // Returns the value column of the AllianceData row with that primary key; the numeric
        // arguments passed by the getters below are row keys in that table.
        return SearchAllianceDataBy(ExcelEnum.AllianceData.allianceDataID,
            iAllianceDataId).value;
    }

    private AllianceData SearchAllianceDataBy(ExcelEnum.AllianceData ieAllianceData, int iFieldValue)
    {
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<AllianceData>(ieAllianceData,
            iFieldValue);
    }

    public AllianceLevelData SearchLevelDataByLv(int iAllianceLV)
    {
        int lastLv = LastAllianceLv;
        // For example, with a last level of 10, asking for 12 reads row 10; levels below the first
        // row are passed through unchanged.
        int iSearchLv = iAllianceLV > lastLv ? lastLv : iAllianceLV;
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<AllianceLevelData>(ExcelEnum.AllianceLevelData.allianceLV, iSearchLv);
    }

    private List<AllianceLevelData> ToList_AllianceLvSetting()
    {
        return Singleton<SettingsModule>.Ins.GetSettingsData<AllianceLevelData>();
    }

    public int LastAllianceLv
    {
        get
        {
            var temp = ToList_AllianceLvSetting();
            // Reads allianceLV from the last row in the order the table is returned; an empty
            // table makes the index -1 and throws.
            return temp[temp.Count - 1].allianceLV;
        }
    }

    public string GetLogContentBy(int iAllianceLogID)
    {
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<AllianceLogData>(ExcelEnum.AllianceLogData.allianceLogDataID, iAllianceLogID).logString;
    }


    public int GetLimitLv_ToJoinAlliance()
    {
        return Singleton<SystemOpenModule>.Ins.GetSystemIDData(eSystemIDData.Alliance).systemUnlockPlayerLv;
    }

    public int RequestPlayerLv_ToCreateAlliance()
    {
        return SearchAllianceDataBy(691000002);
    }

    public Item GetCost_CreateAlliance()
    {
        return new Item(SearchAllianceDataBy(691000003), SearchAllianceDataBy(691000004));
    }

    public bool IsNotEnoughItemToCreateAlliance()
    {
        // Uses the same two AllianceData rows as GetCost_CreateAlliance, one for the item id and
        // one for the required amount.
        Item item = Singleton<ItemModule>.Ins.GetItem(SearchAllianceDataBy(691000003));
        return (item.amount < SearchAllianceDataBy(691000004));
    }

    public int Amount_ToDonate()
    {
        return SearchAllianceDataBy(691000005);
    }

    public int MaxLength_BoardText()
    {
        return SearchAllianceDataBy(691000008);
    }

    public int MaxLength_CreateAllianceName()
    {
        return SearchAllianceDataBy(691000009);
    }

    public int GetCount_AllianceMembersBy(int iAllianceLv)
    {
        return SearchLevelDataByLv(iAllianceLv).maxPeople;
    }

    /// <summary>
    /// 聯合戰功能組隊開啟等級
    /// </summary>
    public int GetCoBattleOpenLv()
    {
        return SearchAllianceDataBy(691000018);
    }

    public int GetExpBy(int iAllianceLv)
    {
        // Level 0 returns 0 without touching the level table.
        if (iAllianceLv == 0)
        {
            //iAllianceLv == 0 is null
            return 0;
        }
        return SearchLevelDataByLv(iAllianceLv).allianceEXP;
    }

    public int GetExp_ToNextLv(int iAllianceLv)
    {
        // The step to the next level is this level's experience value minus the previous level's,
        // e.g. 300 at level 3 and 120 at level 2 give 180; level 1 subtracts nothing.
        if (iAllianceLv == 1)
        {
            return GetExpBy(1) - 0;
        }
        else if (iAllianceLv == LastAllianceLv)
        {
            // The last level has no further step, so int.MaxValue is returned as the requirement.
            return int.MaxValue;
        }
        int getExpLv = GetExpBy(iAllianceLv) - GetExpBy(iAllianceLv - 1);
        return getExpLv;
    }

    public int GetAllianceLvBy(int iAllianceExp)
    {
        List<AllianceLevelData> list_AllianceLv = ToList_AllianceLvSetting();

        int _nullValue = RPS_Const.NullDataOnSetting;

        // Walks rows in table order, skips rows holding the null marker, and returns the level
        // before the first row whose experience exceeds the input. With 100 at level 1, 250 at
        // level 2 and 150 exp, row 2 is the first above, giving 1; below every threshold gives the
        // first level minus 1.
        for (int i = 0; i < list_AllianceLv.Count; i++)
        {
            int _value = list_AllianceLv[i].allianceEXP;
            if ((_value != _nullValue) && (iAllianceExp < _value))
            {
                return list_AllianceLv[i].allianceLV - 1;
            }
        }
        // Experience at or above every threshold maps to the last row's level.
        return list_AllianceLv[list_AllianceLv.Count - 1].allianceLV;
    }

    public List<AllianceDonateData> GetDonateSettings()
    {
        return Singleton<SettingsModule>.Ins.GetSettingsData<AllianceDonateData>();
    }

    public AllianceDonateData GetAllianceDonateDataBy(int iDonateId)
    {
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<AllianceDonateData>(ExcelEnum.AllianceDonateData.donateID, iDonateId);
    }

    private AllianceBoxData GetBoxData()
    {
        List<AllianceBoxData> list_data = Singleton<SettingsModule>.Ins.GetSettingsData<AllianceBoxData>();
        // Sorts by hvLv ascending so the loop below can stop at the first row above the player's
        // vip.
        list_data.Sort((iBox1, iBox2) =>
        {
            return iBox1.hvLv.CompareTo(iBox2.hvLv);
        });
        // Starting from the lowest row means a row is returned even when vip is below every hvLv.
        // For example, with hvLv 0, 3 and 5 and vip 4, the row with hvLv 3 is chosen.
        AllianceBoxData _resultData = list_data[0];
        foreach (AllianceBoxData boxData in list_data)
        {
            if (boxData.hvLv <= Singleton<PlayerModule>.Ins.vip)
            {
                _resultData = boxData;
            }
            else
            {
                break;
            }
        }
        return _resultData;
    }

    /// <summary>
    /// 是否可以領取
    /// </summary>
    public bool IsCanSendBoxBonus()
    {
        // GetBoxData returns the highest row not above vip whenever one exists, so this is false
        // only when vip is below the lowest hvLv.
        return GetSetting_CanSendBox().hvLv <= Singleton<PlayerModule>.Ins.vip;
    }

    public AllianceBoxData GetSetting_CanSendBox()
    {
        return GetBoxData();
    }

    public Item GetItem_BoxBy(int iAllianceBoxID)
    {
        AllianceBoxData _boxData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<AllianceBoxData>(ExcelEnum.AllianceBoxData.boxDataID, iAllianceBoxID);
        // The item granted is the box's itemID with an amount of exactly one.
        return new Item(_boxData.boxID.itemID, 1);
    }

    /// <summary>
    /// 公會寶箱發送次數
    /// </summary>
    public int GetCount_SendBoxBonus(int iAllianceLv)
    {
        // Goes through SearchLevelDataByLv, so a level above the table's last row reads the last
        // row's limit.
        return SearchLevelDataByLv(iAllianceLv).boxSendLimit;
    }

    /// <summary>
    /// 公會可以探勘攻打幾次礦坑 
    /// </summary>
    public int GetCount_PitMining(int iAllianceLv)
    {
        return SearchLevelDataByLv(iAllianceLv).pitLimit;
    }
}
