/*
 * Builds recommendation programs from RecommendData rows and decides when each may be shown.
 * CreateBy picks a nested subclass from the row's enumName. The base constructor parses the
 * condition string into integers, chooses the frame type, restores the saved next-display time and
 * gathers gift package IDs. Callers pass event data to IsMatchCondition, which applies the
 * re-check delay and then the subclass test, while the parameterless CheckCondition overrides
 * validate condition values against setting tables. Heap-count programs share static record lists
 * that ToInstanceHeapCountCheck must load before OnSecondInitial; HeapCountRecord then accumulates
 * counts and saves them to player prefs.
 */
using ExcelEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Programs order by their setting's priority, ascending, through CompareTo, so sorting puts the
/// lowest priority number first.
/// </summary>
public class RecommendProgram : IComparable<RecommendProgram>
{
    #region -- 類別處理 --

    /// <summary>
    /// Used only for the shared Empty instance; it has no setting, so ID, Introduce and condition
    /// values are unavailable on it.
    /// </summary>
    private RecommendProgram()
    {
        m_eType = RecommendModule.eConditionType.None;
    }

    /// <summary>
    /// Order matters: ParseType fills the condition values before subclass constructors read them.
    /// The frame type comes from choiceOne and countdownTime, where -1 means unset. Example:
    /// choiceOne 3 with countdownTime -1 gives ChoiceOne, both set gives Mix, and both -1 keeps
    /// Normal. ReceiveFirstIAPGift takes its own frame whatever those fields hold.
    /// </summary>
    public RecommendProgram(RecommendModule.eConditionType ieType, RecommendData iSetting)
    {
        m_setting = iSetting;
        m_eType = ieType;
        ParseType();
        m_eFrameType = RecommendModule.eFrameType.Normal;

        if (m_eType == RecommendModule.eConditionType.ReceiveFirstIAPGift)
        {
            m_eFrameType = RecommendModule.eFrameType.ReceiveFirstIAPGift;
        }
        else if (m_setting.choiceOne != -1 && m_setting.countdownTime != -1)
        {
            m_eFrameType = RecommendModule.eFrameType.Mix;
        }
        else if (m_setting.choiceOne != -1 && m_setting.countdownTime == -1)
        {
            m_eFrameType = RecommendModule.eFrameType.ChoiceOne;
        }
        else if (m_setting.choiceOne == -1 && m_setting.countdownTime != -1)
        {
            m_eFrameType = RecommendModule.eFrameType.CountdownTime;
        }

        // Restores the saved next-display time only when IsLogin is already true, so that flag
        // must be set before programs are created.
        OnLoadingLocalRecordCheckTime();
        OnSettingRecommendGiftPackageID();
    }

    public int CompareTo(RecommendProgram iOther)
    {
        return GetPriority().CompareTo(iOther.GetPriority());
    }

    #endregion -- 類別處理 --

    #region -- 預設處理 --

    // Global
    private static PlayerPrefsModule m_stc_PrefsModule;

    /// <summary>
    /// Resolved on first access and cached in a static field shared by every program.
    /// </summary>
    protected static PlayerPrefsModule PrefsModule
    {
        get
        {
            if (m_stc_PrefsModule == null)
            {
                m_stc_PrefsModule = Singleton<PlayerPrefsModule>.Ins;
            }
            return m_stc_PrefsModule;
        }
    }

    /// <summary>
    /// Returns -1 past the parsed values, so a condition with fewer entries than a subclass reads
    /// yields -1 for the missing ones.
    /// </summary>
    protected int GetValue(int iIdx)
    {
        if (iIdx < m_ary_Value.Length)
        {
            return m_ary_Value[iIdx];
        }
        return -1;
    }

    /// <summary>
    /// The index must lie within the array sized by ParseType.
    /// </summary>
    protected void SetValue(int iIdx, int iValue)
    {
        m_ary_Value[iIdx] = iValue;
    }

    /// <summary>
    /// Gates loading of the stored next-display time during construction.
    /// </summary>
    public static bool IsLogin;

    #endregion -- 預設處理 --

    /// <summary>
    /// One persisted heap-count entry: program ID, signed object ID, end time in ticks and signed
    /// running count.
    /// </summary>
    protected class Record
    {
        #region -- 紀錄結構 --

        /// <summary>
        /// Serialized form is program:object:endTicks:count, read back by the string constructor.
        /// </summary>
        private const string VALUE = "{0}:{1}:{2}:{3}";

        public Record(int iProgramID, int iObjectID, long iTimeTick, int iCount)
        {
            OnInstanceSetting(iProgramID, iObjectID, iTimeTick, iCount);
        }

        /// <summary>
        /// Expects the four colon-separated fields ToString writes; each is parsed, so a malformed
        /// entry throws.
        /// </summary>
        public Record(string iLocalRecord)
        {
            string[] ary_Value = iLocalRecord.Split(new char[] { ':' });
            OnInstanceSetting(int.Parse(ary_Value[0]), int.Parse(ary_Value[1]), long.Parse(ary_Value[2]), int.Parse(ary_Value[3]));
        }

        private void OnInstanceSetting(int iProgramID, int iObjectID, long iTimeTick, int iCount)
        {
            SetProgramID(iProgramID);
            SetObjectID(iObjectID);
            SetEndTime(iTimeTick);
            SetCount(iCount);
        }

        private int m_programID;

        private void SetProgramID(int iProgramID)
        {
            m_programID = iProgramID;
        }

        private int m_objectID;

        private void SetObjectID(int iObjectID)
        {
            m_objectID = iObjectID;
        }

        private int m_count;

        private void SetCount(int iCount)
        {
            m_count = iCount;
        }

        private long m_endTime;

        public void SetEndTime(long iAcitvityLongTicks)
        {
            m_endTime = iAcitvityLongTicks;
        }

        /// <summary>
        /// Adds the signed amount, so negative counts from costs or failures drive the total below
        /// zero.
        /// </summary>
        public void HeapCount(int iCount)
        {
            this.m_count += iCount;
        }

        public void CleanCount()
        {
            this.m_count = 0;
        }

        public bool IsSameObjectID(int iObjectID)
        {
            return this.m_objectID.Equals(iObjectID);
        }

        public bool IsSameProgram(int iProgramID)
        {
            return this.m_programID.Equals(iProgramID);
        }

        /// <summary>
        /// 活動檢查是否結束
        /// </summary>
        public bool IsValid()
        {
            // An end time of zero or less means no deadline; otherwise the record stays valid up
            // to and including the end tick in server time.
            return (m_endTime > 0) ? Singleton<TimeModule>.Ins.ServerTime.Ticks <= this.m_endTime : true;
        }
        /// <summary>
        /// Compares the absolute count, so a negative total counts the same as a positive one.
        /// Example: count -5 with target 5 is active.
        /// </summary>
        public bool IsAcitve(int iTargetCount)
        {
            return Mathf.Abs(this.m_count) >= iTargetCount;
        }
        public override string ToString()
        {
            return string.Format(VALUE, m_programID, m_objectID, m_endTime, m_count);
        }

        /// <summary>
        /// Keeps list order, one string per record.
        /// </summary>
        public static string[] ToLocalRecord(List<Record> iList_Record)
        {
            string[] ary_Values = new string[iList_Record.Count];

            for (int i = 0; i < iList_Record.Count; i++)
            {
                ary_Values[i] = iList_Record[i].ToString();
            }

            return ary_Values;
        }

        #endregion -- 紀錄結構 --
    }

    public RecommendModule.eConditionType eType
    {
        get { return this.m_eType; }
    }

    public RecommendModule.eFrameType eGiftPackageFrameType
    {
        get { return this.m_eFrameType; }
    }

    /// <summary>
    /// Reference comparison with the shared Empty instance that CreateBy returns for unknown names.
    /// </summary>
    public bool IsEmpty()
    {
        return this == Empty;
    }

    public static RecommendProgram Empty = new RecommendProgram();

    public int ID
    {
        get { return this.m_setting.recommendID; }
    }

    /// <summary>
    /// Returns a new array built from the IDs collected at construction, at most two positive IDs.
    /// </summary>
    public int[] GiftPackageIDs
    {
        get { return this.m_list_recommendGiftPackageID.ToArray(); }
    }

    /// <summary>
    /// When re-checking is enabled and the next display time has not yet passed, the program is
    /// suppressed without asking the subclass; otherwise the subclass test decides. With no stored
    /// time the field holds DateTime's minimum, so the delay passes.
    /// </summary>
    public bool IsMatchCondition<T>(T iData)
    {
        if (IsCheckAgain() && !IsAchieveTimeToRecommend())
        {
            return false;
        }
        return this.CheckCondition<T>(iData);
    }

    /// <summary>
    /// The base answer is false, so a program type that does not override this never matches.
    /// </summary>
    protected virtual bool CheckCondition<M>(M iData)
    {
        return false;
    }

    public string Introduce
    {
        get
        {
            return this.m_setting.introduce;
        }
    }

    /// <summary>
    /// Validation hook; overrides look up condition targets in setting tables and report mistakes
    /// through a dialog.
    /// </summary>
    public virtual void CheckCondition()
    { }

    /// <summary>
    /// Second-stage setup after construction; only heap-count programs use it, to bind gift
    /// packages and records.
    /// </summary>
    public virtual void OnSecondInitial()
    { }

    /// <summary>
    /// Called when the recommendation is shown; heap-count programs reset and save their count
    /// here.
    /// </summary>
    public virtual void OnRecommend()
    { }

    public void SetNextRecommendTime()
    {
        // Next time is server now plus againTime minutes; it is kept in m_nextDisplayTime and
        // saved under the RecommendID key so OnLoadingLocalRecordCheckTime can restore it.
        // Example: againTime 60 at 10:00 gives 11:00.
        long iTimeTicks = Utility.DateTimeToServerLong(SetNextCheckTime(Singleton<TimeModule>.Ins.ServerTime.AddMinutes(m_setting.againTime)));
        Singleton<PlayerPrefsModule>.Ins.SetString(GetLocalRecordKEY(), iTimeTicks.ToString(), true);
    }

    /// <summary>
    /// A -1 among the row's isSubscribe values matches every player; otherwise the player must own
    /// at least one listed subscription ID. Example: isSubscribe {3,5} with owned {5} matches.
    /// </summary>
    public bool IsMatchSubscribeMember()
    {
        List<int> list_Threaty_bFlag = m_setting.isSubscribe.ToList();
        List<int> list_SubscribeFlag = Singleton<IAPModule>.Ins.m_haveSubscriptionIDList;

        bool iZeroContains0or1 = list_Threaty_bFlag.Contains(-1);

        if (iZeroContains0or1)
            return true;

        bool iIsContainAny = list_SubscribeFlag.Intersect(list_Threaty_bFlag).Count() > 0;

        return iIsContainAny;
    }
    #region --- 固定次數計數器 ---

    /// <summary>
    /// The object ID is passed by ref and comes back signed by the count's direction.
    /// </summary>
    public static void HeapCountRecord(ref int iObjectID, int iCount)
    {
        OnHeapCountCheck.HeapRecordValue(ref iObjectID, iCount);
    }

    /// <summary>
    /// Clears the shared heap-count lists and reloads saved records; call it before OnSecondInitial
    /// runs on heap-count programs.
    /// </summary>
    public static void ToInstanceHeapCountCheck()
    {
        OnHeapCountCheck.ToInstanceRecord();
    }

    /// <summary>
    /// Writes every record held by current programs, replacing the saved array.
    /// </summary>
    public static void ToSerializableHeapCountCheck()
    {
        OnHeapCountCheck.ToSerializableRecord();
    }

    #endregion --- 計數器 ---

    #region --- 內部處理區 ---

    private const string KEY_RECOMMENDID = "RecommendID{0}";

    private RecommendModule.eConditionType m_eType;

    private RecommendModule.eFrameType m_eFrameType;

    private RecommendData m_setting;

    /// <summary>
    /// Condition values parsed from the setting's condition column; subclasses read them by index.
    /// </summary>
    private int[] m_ary_Value;

    /// <summary>
    /// Earliest server time at which a re-check program may show again.
    /// </summary>
    private DateTime m_nextDisplayTime;

    private List<int> m_list_recommendGiftPackageID;

    /// <summary>
    /// Purchasable gift packages for this program, filled by OnSecondInitial in heap-count
    /// programs.
    /// </summary>
    public List<GiftPackageNetModule.GiftPackage> List_GiftPackage;

    #region 推薦檢查

    //CLASS:ReceiveFirstIAPGift
    private sealed class OnReceiveFirstIAPGiftCheck : RecommendProgram
    {
        public OnReceiveFirstIAPGiftCheck(RecommendData iSetting)
            : base(RecommendModule.eConditionType.ReceiveFirstIAPGift, iSetting) { }

        protected override bool CheckCondition<M>(M iData)
        {
            // Matches when the event value, converted to int, equals the first condition value.
            return this.GetValue(0) == Convert.ToInt32(iData);
        }
    }

    //CLASS:FirstPassMainSection
    private sealed class OnFirstPassSection : RecommendProgram
    {
        public OnFirstPassSection(RecommendData iSetting)
            : base(RecommendModule.eConditionType.FirstPassSection, iSetting) { }

        private int Treaty_SectionID
        {
            get { return this.GetValue(0); }
        }

        protected override bool CheckCondition<M>(M iData)
        {
            bool isRecommend = false;

            // Only StageSectionData events can match; null or other types return false.
            if (iData != null && iData is StageSectionData)
            {
                StageSectionData data = iData as StageSectionData;
                isRecommend = data.sectionID.Equals(this.Treaty_SectionID);
            }

            return isRecommend;
        }

        public override void CheckCondition()
        {
            base.CheckCondition();
            // Routes by the leading digits of the section ID: 102 to StageSectionData, 129 to
            // SpecialSectionData, anything else is reported as a bad value.
            if (this.Treaty_SectionID.ToString().StartsWith("102"))
            {
                SettingCheck<StageSectionData>(ExcelEnum.StageSectionData.sectionID, this.ID, this.Treaty_SectionID);
            }
            else if (this.Treaty_SectionID.ToString().StartsWith("129"))
            {
                SettingCheck<SpecialSectionData>(ExcelEnum.SpecialSectionData.sectionID, this.ID, this.Treaty_SectionID);
            }
            else
            {
                SettingCheck(this.ID, this.Treaty_SectionID, "sectionID(編號開頭102 or 129)");
            }
        }
    }

    //CLASS:First Ten Draw
    private sealed class OnFirstTenDrawCheck : RecommendProgram
    {
        public OnFirstTenDrawCheck(RecommendData iSetting)
            : base(RecommendModule.eConditionType.FirstTenDraw, iSetting) { }

        protected override bool CheckCondition<M>(M iData)
        {
            // Any first ten-draw event matches; the condition values are not consulted.
            bool isRecommend = true;

            return isRecommend;
        }
    }

    //CLASS:Ten Draw
    private sealed class OnTenDrawCheck : RecommendProgram
    {
        public OnTenDrawCheck(RecommendData iSetting)
            : base(RecommendModule.eConditionType.TenDraw, iSetting) { }

        private int Treaty_MachineGroupID
        {
            get { return this.GetValue(0); }
        }

        protected override bool CheckCondition<M>(M iData)
        {
            // The event data is the draw machine group ID.
            int Value = Convert.ToInt32(iData);

            bool isRecommend = Treaty_MachineGroupID.Equals(Value);

            return isRecommend;
        }

        public override void CheckCondition()
        {
            base.CheckCondition();
            SettingCheck<DrawMachineGroupData>(ExcelEnum.DrawMachineGroupData.drawMachineGroupID, this.ID, this.Treaty_MachineGroupID);
        }
    }

    //CLASS:TransferRole
    private sealed class OnRoleTransfer : RecommendProgram
    {
        public OnRoleTransfer(RecommendData iSetting)
            : base(RecommendModule.eConditionType.RoleTransfer, iSetting) { }

        private int Treaty_RoleInfoID
        {
            get { return this.GetValue(0); }
        }

        private int Treaty_Quality
        {
            get { return this.GetValue(1); }
        }

        protected override bool CheckCondition<M>(M iData)
        {
            // Expects a RoleMain; matches when its role info ID equals the first value and its
            // current quality is at least the second. Example: values 5001 and 3 match role 5001
            // at quality 3 or higher.
            RoleMain role = iData as RoleMain;

            bool isRecommend = Treaty_RoleInfoID.Equals(role.RoleInfoID);
            if (isRecommend)
            {
                isRecommend = !(role.GetCurrentQuality() < Treaty_Quality);
            }

            return isRecommend;
        }

        public override void CheckCondition()
        {
            base.CheckCondition();
            SettingCheck<RoleInfoData>(ExcelEnum.RoleInfoData.roleID, this.ID, this.Treaty_RoleInfoID);
            // A negative quality, including -1 from a missing second value, is reported.
            if (Treaty_Quality < 0)
            {
                SettingCheck(this.ID, Treaty_Quality, "升階檢查數值");
            }
        }
    }

    //CLASS:JobTransfer
    private sealed class OnJobTransfer : RecommendProgram
    {
        public OnJobTransfer(RecommendData iSetting)
            : base(RecommendModule.eConditionType.JobTransfer, iSetting) { }

        private int Treaty_JobID
        {
            get { return this.GetValue(0); }
        }

        private int Treaty_Quality
        {
            get { return this.GetValue(1); }
        }

        protected override bool CheckCondition<M>(M iData)
        {
            // Same rule as role transfer, but compares the role's job ID.
            RoleMain role = iData as RoleMain;

            bool isRecommend = Treaty_JobID.Equals(role.InfoSetting.JobID);
            if (isRecommend)
            {
                isRecommend = !(role.GetCurrentQuality() < Treaty_Quality);
            }

            return isRecommend;
        }

        public override void CheckCondition()
        {
            base.CheckCondition();
            SettingCheck<JobData>(ExcelEnum.JobData.jobID, this.ID, this.Treaty_JobID);
            if (Treaty_Quality < 0)
            {
                SettingCheck(this.ID, Treaty_Quality, "升階檢查數值");
            }
        }
    }

    //CLASS:EquipPromote
    private sealed class OnEquipPromote : RecommendProgram
    {
        private int m_treaty_Quality;
        private int m_treaty_Star;

        public OnEquipPromote(RecommendData iSetting)
            : base(RecommendModule.eConditionType.EquipPromote, iSetting)
        {
            // The first condition value packs quality and star: all digits but the last are the
            // quality, the last digit is the star. Example: 53 gives quality 5 and star 3, and 123
            // gives 12 and 3. A single digit 5 gives 5 for both, because the quality length is at
            // least one.
            string quality_star = this.GetValue(0).ToString();
            int starIndex = quality_star.Length - 1;
            this.m_treaty_Quality = int.Parse(quality_star.Substring(0, Mathf.Max(starIndex, 1)));
            this.m_treaty_Star = int.Parse(quality_star.Substring(starIndex, 1));
        }

        private int Treaty_Quality
        {
            get { return m_treaty_Quality; }
        }

        private int Treaty_Star
        {
            get { return m_treaty_Star; }
        }

        protected override bool CheckCondition<M>(M iData)
        {
            Equip equip = iData as Equip;

            // Quality must match exactly and the equip's star must be at least the required star.
            bool isRecommend = Treaty_Quality.Equals((int)equip.eQuality);
            if (isRecommend)
            {
                isRecommend = !(Treaty_Star > equip.Star);
            }

            return isRecommend;
        }

        public override void CheckCondition()
        {
            base.CheckCondition();
            if (Treaty_Quality < 0)
            {
                SettingCheck(this.ID, Treaty_Quality, "品階檢查數值");
            }
            if (Treaty_Star < 0)
            {
                SettingCheck(this.ID, Treaty_Star, "升星檢查數值");
            }
        }
    }

    //CLASS:DrawRole
    private sealed class OnDrawRole : RecommendProgram
    {
        public OnDrawRole(RecommendData iSetting)
            : base(RecommendModule.eConditionType.DrawRole, iSetting) { }

        private int Treaty_Qualification
        {
            get { return this.GetValue(0); }
        }

        protected override bool CheckCondition<M>(M iData)
        {
            RoleMain role = iData as RoleMain;

            // Matches any drawn role whose qualification reaches the threshold.
            return role.GetQualification() >= Treaty_Qualification;
        }

        public override void CheckCondition()
        {
            base.CheckCondition();
            if (Treaty_Qualification < 0)
            {
                SettingCheck(this.ID, Treaty_Qualification, "素質檢查數值");
            }
        }
    }

    sealed class OnPlayerLvCheck : RecommendProgram
    {
        public OnPlayerLvCheck(RecommendData iSetting)
            : base(RecommendModule.eConditionType.PlayerLv, iSetting)
        { }

        private int Treaty_PlayerLV
        {
            get { return this.GetValue(0); }
        }

        protected override bool CheckCondition<M>(M iData)
        {
            bool isRecommend;

            // Matches only at exactly the configured level, not above it.
            isRecommend = Treaty_PlayerLV.Equals(Convert.ToInt32(iData));

            return isRecommend;
        }
    }

    sealed class OnLastLoginCheck : RecommendProgram
    {
        public OnLastLoginCheck(RecommendData iSetting)
            : base(RecommendModule.eConditionType.LastLogin, iSetting)
        { }

        private int Treaty_TotalHours
        {
            get { return this.GetValue(0); }
        }

        protected override bool CheckCondition<M>(M iData)
        {
            bool isRecommend;

            // The event data is the last login time; it matches when strictly more than the
            // configured hours have passed. Example: with 24 configured, 25 elapsed hours match
            // and exactly 24 do not.
            DateTime lastLoginTime = Convert.ToDateTime(iData);
            TimeSpan nowSpan = Singleton<TimeModule>.Ins.ServerTime - lastLoginTime;
            isRecommend = nowSpan.TotalHours > Treaty_TotalHours;

            return isRecommend;
        }
    }

    private sealed class OnReturnCommendCheck : RecommendProgram
    {
        public OnReturnCommendCheck(RecommendData iSetting)
            : base(RecommendModule.eConditionType.ReturnCommend, iSetting)
        { }

        private int Treaty_SystemID
        {
            get { return GetValue(0); }
        }

        protected override bool CheckCondition<M>(M iData)
        {
            bool isRecommend;

            isRecommend = Treaty_SystemID.Equals(Convert.ToInt32(iData));

            return isRecommend;
        }

        public override void CheckCondition()
        {
            base.CheckCondition();
            SystemIDData setting = SettingCheck<SystemIDData>(ExcelEnum.SystemIDData.systemID, this.ID, this.Treaty_SystemID);
            if (setting != null)
            {
                // The uiName must resolve to a loadable type by name, otherwise an error dialog is
                // shown.
                Type type = Type.GetType(setting.uiName);
                if (type == null)
                {
                    PrintAndShowErrMsg(string.Format("SystemIDData ID : {0} 的 uiName欄位 所設定的內容 : {1} 未能成功轉換，請反應給技術確認", setting.systemID, setting.uiName));
                }
            }
        }
    }

    sealed class OnObjLessCheck : RecommendProgram
    {
        public OnObjLessCheck(RecommendData iSetting)
            : base(RecommendModule.eConditionType.ObjLess, iSetting)
        { }

        private int Treaty_ObjectID
        {
            get { return this.GetValue(0); }
        }

        private int Treaty_Amount
        {
            get { return this.GetValue(1); }
        }

        protected override bool CheckCondition<M>(M iData)
        {
            bool isRecommend;

            int nowValue = Convert.ToInt32(iData);
            // The value must be the configured ID and an item; only then is the inventory read,
            // matching when the held amount is at or below the threshold.
            isRecommend = Treaty_ObjectID.Equals(nowValue) && ExtendFunction.IsItem(nowValue);

            if (isRecommend)
            {
                Item item = Singleton<ItemModule>.Ins.GetItem(nowValue);
                isRecommend = item.amount <= Treaty_Amount;
            }

            return isRecommend;
        }

        public override void CheckCondition()
        {
            base.CheckCondition();
            // The table lookup applies only when the configured ID is an item.
            if (ExtendFunction.IsItem(this.Treaty_ObjectID))
            {
                SettingCheck<ItemData>(ExcelEnum.ItemData.itemID, this.ID, this.Treaty_ObjectID);
            }
            if (Treaty_Amount < 0)
            {
                SettingCheck(this.ID, Treaty_Amount, "數量檢查數值");
            }
        }
    }

    /// <summary>
    /// Counts signed occurrences of an object across sessions; the sign of the first condition
    /// value says whether gains or losses are counted.
    /// </summary>
    private sealed class OnHeapCountCheck : RecommendProgram
    {
        private int m_coefficient;

        private Record m_record;

        public OnHeapCountCheck(RecommendData iSetting, bool iIsPositive)
            : base(RecommendModule.eConditionType.HeapCount, iSetting)
        {
            // Runs after ParseType and flips the stored target's sign for negative programs, so it
            // matches the keys built by HeapRecordValue. Example: target 2001 becomes -2001 for
            // ObjCost.
            SetValue(0, (iIsPositive ? 1 : -1) * GetValue(0));
        }

        private int Treaty_TargetID
        {
            get { return GetValue(0); }
        }

        private int TargetID
        {
            // Unsigned ID used for table validation.
            get { return Mathf.Abs(Treaty_TargetID); }
        }

        private int Treaty_Value
        {
            get { return GetValue(1); }
        }

        private long GetEndTimeTicks()
        {
            // Starts from a one-tick DateTime and keeps the latest end time among the gift
            // packages, so with no packages the result is one tick.
            DateTime endTime = new DateTime(1);
            if (List_GiftPackage != null && List_GiftPackage.Count > 0)
            {
                foreach (var gift in List_GiftPackage)
                {
                    if (endTime.CompareTo(gift.GetDate_EndTime()) < 0)
                    {
                        endTime = gift.GetDate_EndTime();
                    }
                }
            }
            return endTime.Ticks;
        }

        private List<GiftPackageNetModule.GiftPackage> mList_GiftPackage
        {
            // Asks the gift package module for the purchasable packages among this program's gift
            // IDs on every access.
            get { return Singleton<GiftPackageNetModule>.Ins.GetList_CanBuyGiftPackageBy(GiftPackageIDs); }
        }

        protected override bool CheckCondition<M>(M iData)
        {
            // The signed event ID must equal the signed target; then the record decides whether
            // the absolute count reaches the second condition value.
            bool isRecommend = Treaty_TargetID.Equals(Convert.ToInt32(iData));
            if (isRecommend)
            {
                return m_record.IsAcitve(Treaty_Value);
            }
            return false;
        }

        public override void CheckCondition()
        {
            base.CheckCondition();
            // The first three digits of the unsigned target choose the table to validate against;
            // other prefixes skip validation.
            switch (TargetID.ToString().Substring(0, 3))
            {
                case "200": SettingCheck<ItemData>(ExcelEnum.ItemData.itemID, ID, TargetID); break;
                case "300": SettingCheck<EquipData>(ExcelEnum.EquipData.equipID, ID, TargetID); break;
                case "102": SettingCheck<StageSectionData>(ExcelEnum.StageSectionData.sectionID, ID, TargetID); break;
                case "129": SettingCheck<SpecialSectionData>(ExcelEnum.SpecialSectionData.sectionID, ID, TargetID); break;
                case "252": SettingCheck<DrawMachineGroupData>(ExcelEnum.DrawMachineGroupData.drawMachineGroupID, ID, TargetID); break;
            }
        }

        /// <summary>
        /// Reuses a loaded record with the same program ID, or starts one with zero count and the
        /// packages' latest end time. Either way it joins the current list, and the signed target
        /// becomes a key HeapRecordValue listens for. Loaded records no program claims stay out of
        /// the current list and so out of the next save.
        /// </summary>
        private void SetRecordProgram()
        {
            foreach (Record serializableRecord in m_stc_LastRecord)
            {
                if (serializableRecord.IsSameProgram(ID))
                {
                    m_record = serializableRecord;
                    break;
                }
            }

            if (m_record == null)
            {
                m_record = new Record(ID, Treaty_TargetID, GetEndTimeTicks(), 0);
            }

            m_stc_CurrentReord.Add(m_record);

            if (!IsContainKEY(Treaty_TargetID))
            {
                m_stc_ObjIDKey.Add(Treaty_TargetID);
            }
        }

        public override void OnSecondInitial()
        {
            base.OnSecondInitial();
            // List_GiftPackage is set before SetRecordProgram because a new record takes its end
            // time from it.
            List_GiftPackage = mList_GiftPackage;
            SetRecordProgram();
        }

        public override void OnRecommend()
        {
            base.OnRecommend();
            // Resets the count once shown, then saves all current records.
            m_record.CleanCount();
            ToSerializableRecord();
        }

        private const string KEY_ALLRECORD = "HeapCountCheck";

        private static bool IsContainKEY(int iObjectID)
        {
            return m_stc_ObjIDKey.Contains(iObjectID);
        }

        public static void ToSerializableRecord()
        {
            PrefsModule.SetStringArray(KEY_ALLRECORD, Record.ToLocalRecord(m_stc_CurrentReord));
        }

        public static void ToInstanceRecord()
        {
            // Clears all three static lists first, so reloading twice does not duplicate records.
            CleanStaticMember();
            string[] ary_Value = PrefsModule.GetStringArray(KEY_ALLRECORD);
            foreach (string recordData in ary_Value)
            {
                m_stc_LastRecord.Add(new Record(recordData));
            }
        }

        public static void CleanStaticMember()
        {
            if (m_stc_CurrentReord.Count > 0)
            {
                m_stc_CurrentReord.Clear();
            }
            if (m_stc_ObjIDKey.Count > 0)
            {
                m_stc_ObjIDKey.Clear();
            }
            if (m_stc_LastRecord.Count > 0)
            {
                m_stc_LastRecord.Clear();
            }
        }

        /// <summary>
        /// Records read from prefs, waiting to be claimed by programs.
        /// </summary>
        private static List<Record> m_stc_LastRecord = new List<Record>(20);
        /// <summary>
        /// Records owned by live programs; this is the list that gets saved.
        /// </summary>
        private static List<Record> m_stc_CurrentReord = new List<Record>(20);
        /// <summary>
        /// Signed object IDs that at least one program counts; duplicates are skipped.
        /// </summary>
        private static List<int> m_stc_ObjIDKey = new List<int>(20);

        public static void HeapRecordValue(ref int iObjectID, int iCount)
        {
            // Signs the ID by the count's direction, with zero treated as negative, then adds the
            // count to every valid current record with that signed ID. Example: ID 2001 with count
            // -2 becomes -2001 and lowers matching records by 2. The whole list is saved only when
            // some record changed.
            iObjectID *= (iCount > 0 ? 1 : -1);

            if (IsContainKEY(iObjectID))
            {
                string[] ary_Values = new string[m_stc_CurrentReord.Count];
                bool isChange = false;
                for (int i = 0; i < m_stc_CurrentReord.Count; i++)
                {
                    Record heapCount = m_stc_CurrentReord[i];
                    if (heapCount.IsSameObjectID(iObjectID) && heapCount.IsValid())
                    {
                        heapCount.HeapCount(iCount);
                        isChange = true;
                    }
                    ary_Values[i] = heapCount.ToString();
                }

                if (isChange)
                {
                    PrefsModule.SetStringArray(KEY_ALLRECORD, ary_Values);
                }
            }
        }

        public static OnHeapCountCheck ToPositive(RecommendData iSetting)
        {
            return new OnHeapCountCheck(iSetting, true);
        }

        public static OnHeapCountCheck ToNegative(RecommendData iSetting)
        {
            return new OnHeapCountCheck(iSetting, false);
        }
    }

    #endregion 推薦檢查

    public static RecommendProgram CreateBy(RecommendData iSetting)
    {
        // Maps the trimmed enumName to a subclass. PassSection, DrawCount and ObjGain count
        // upward, while FailureSection and ObjCost count downward. Unknown names are logged and
        // yield the shared Empty instance.
        switch (iSetting.enumName.Trim())
        {
            case "FirstPassSection": return new OnFirstPassSection(iSetting);
            case "FirstTenDraw": return new OnFirstTenDrawCheck(iSetting);
            case "DrawRole": return new OnDrawRole(iSetting);
            case "EquipPromote": return new OnEquipPromote(iSetting);
            case "RoleTransfer": return new OnRoleTransfer(iSetting);
            case "JobTransfer": return new OnJobTransfer(iSetting);
            case "TenDraw": return new OnTenDrawCheck(iSetting);
            case "ReceiveFirstIAPGift": return new OnReceiveFirstIAPGiftCheck(iSetting);
            case "PlayerLv": return new OnPlayerLvCheck(iSetting);
            case "LastLogin": return new OnLastLoginCheck(iSetting);
            case "ReturnCommend": return new OnReturnCommendCheck(iSetting);

            case "ObjLess": return new OnObjLessCheck(iSetting);
            case "PassSection":
            case "DrawCount":
            case "ObjGain":
                return OnHeapCountCheck.ToPositive(iSetting);
            case "FailureSection":
            case "ObjCost":
                return OnHeapCountCheck.ToNegative(iSetting);
        }

        Debug.LogError("不存在的enumName定義 : " + iSetting.enumName);
        return Empty;
    }

    private int GetPriority()
    {
        return m_setting.priority;
    }

    public bool IsCheckAgain()
    {
        // Only the value 1 enables the re-check delay.
        return m_setting.isCheckAgain == 1;
    }

    private bool IsAchieveTimeToRecommend()
    {
        // True only when server time is strictly later than the stored time.
        return Singleton<TimeModule>.Ins.ServerTime.CompareTo(m_nextDisplayTime) > 0;
    }

    private void ParseType()
    {
        try
        {
            // Splits on any of the configured separator characters and parses each part as an int.
            // If a part fails, the error is logged and the array keeps the values parsed so far,
            // with zeros after them. A null setting also lands in the catch and logs the table
            // error.
            string[] ary = m_setting.condition.Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
            m_ary_Value = new int[ary.Length];
            for (int i = 0; i < ary.Length; i++)
            {
                SetValue(i, int.Parse(ary[i]));
            }
        }
        catch
        {
            if (m_setting != null)
            {
                Debug.LogError("推薦禮包條件轉換異常，請確認表RecommendDataID : " + this.ID + "的 condition 欄位格式是否正確");
            }
            else
            {
                Debug.LogError("推薦禮包表資料未正確設定!!!");
            }
        }
    }

    private DateTime SetNextCheckTime(DateTime iCheckTime)
    {
        // Stores and returns the time, so SetNextRecommendTime can save it in one expression.
        m_nextDisplayTime = iCheckTime;
        return m_nextDisplayTime;
    }

    private void OnLoadingLocalRecordCheckTime()
    {
        if (IsLogin && IsCheckAgain())
        {
            // A missing key reads as zero before conversion to a DateTime.
            long iTimeTicks = long.Parse(PrefsModule.GetString(GetLocalRecordKEY(), "0"));
            SetNextCheckTime(Utility.ServerLongToDateTime(iTimeTicks));
        }
    }

    private void OnSettingRecommendGiftPackageID()
    {
        // Keeps only positive gift IDs from the two columns.
        m_list_recommendGiftPackageID = new List<int>(5);
        if (m_setting.recommendGift_1 > 0)
        {
            m_list_recommendGiftPackageID.Add(m_setting.recommendGift_1);
        }
        if (m_setting.recommendGift_2 > 0)
        {
            m_list_recommendGiftPackageID.Add(m_setting.recommendGift_2);
        }
    }

    private string GetLocalRecordKEY()
    {
        return string.Format(KEY_RECOMMENDID, ID);
    }

    #region 檢查機制

    private static T SettingCheck<T>(Enum iEnum, int iRecommendID, int iObjectID) where T : class, new()
    {
        // Looks up table T's row by primary key; when it is absent, reports the recommend and
        // target IDs and returns null. The generic argument of IEnumerable<T> is T itself, so the
        // message names T's type.
        T setting = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<T>(iEnum, iObjectID);
        if (setting == null)
        {
            Type[] enumTypeArg = typeof(IEnumerable<T>).GetGenericArguments();
            string className = enumTypeArg[0].ToString();
            PrintAndShowErrMsg(string.Format("{0} 找不到 RecommendData ID : {1} 的 condition欄位 所設定的 目標ID : {2}，請檢查 該目標ID 是否填錯或是 {3} 表格漏填",
                className, iRecommendID, iObjectID, className));
        }
        return setting;
    }

    private static void SettingCheck(int iRecommendID, int iObjectID, string iTip)
    {
        // Reports a bad scalar condition value unconditionally; callers test the value before
        // calling.
        PrintAndShowErrMsg(string.Format("RecommendData ID : {0} 的 condition欄位 所設定的{1}為 : {2}，請確認是否填錯",
                iRecommendID, iTip, iObjectID.ToString()));
    }

    private static void PrintAndShowErrMsg(string ierrorMsg)
    {
        // Logs the message and also shows it in a one-button dialog.
        Debug.LogError(ierrorMsg);
        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog("UNITY時期測試檢查", ierrorMsg, null);
    }

    #endregion 檢查機制

    #endregion -- 內部處理區 --
}
