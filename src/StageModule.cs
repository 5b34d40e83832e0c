/*
 * Keeps the client's stage progress and syncs it with the server. Region, area, section and
 * special-area rows are loaded once from SettingsModule, and each sync method writes server state
 * such as section state, stars and chest states onto those cached rows, so every reader sees it.
 * Selection fields, above all m_nowStageDifficulty and the furthest section m_lastSection, decide
 * whether a call uses the normal tables or the Daily and Activity tables. SyncGetLastSection must
 * run before code that reads m_lastSection. SyncFightingRequest starts Battle.PVE and, in its
 * callback, records the win, stars and chest states. Several caches stop repeat requests.
 */
using UnityEngine;
using System.Collections;
using ExcelEnum;
using static RPSUtility;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using com.teldatia.game.protobuf;
using System.Linq;

/// <summary>
/// Several members read Singleton&lt;StageModule&gt;.Ins instead of this, such as LastDailyCount,
/// SyncTargetSectionContent and the Destroy calls on SectionGO and EdetorGO. They agree with the
/// instance fields only when this object is that singleton instance.
/// </summary>
public class StageModule : DataModuleBase
{
    /// <summary>
    /// The values run from 0 to 2, the same range as the three receiveStarReward indexes that the
    /// sync methods and the battle callback write.
    /// </summary>
    public enum eStarChestLv
    {
        One,
        Two,
        Three,
    }

    public enum eStageUIMessageType
    {
        /// <summary>
        /// 銷毀 UI
        /// </summary>
        DesrtoyUIView,
        SweepAgain,
    }

    /// <summary>
    /// These are the states stored per chest in an area's receiveStarReward list: Lock is -1,
    /// CanReceive is 0 and EndReceive is 1. A chest set to EndReceive is never recomputed from star
    /// totals afterwards.
    /// </summary>
    public enum eStarRewardType
    {
        Lock = -1,
        CanReceive,
        EndReceive,
    }

    /// <summary>
    /// This holds the areaState values an area row carries. Lock is -1 and becomes NewOpen (0) once
    /// the player level reaches the area's unlockLV, in NeedCheckLastSectionAreaStatus and in the
    /// battle callback. Finish (2) is also borrowed as the third chest index.
    /// </summary>
    public enum eAreaStateType
    {
        Lock = -1,
        NewOpen = 0,
        Open = 1,
        Finish = 2,
        NoSection = 3,
    }

    /// <summary>
    /// Open and Pass are aliases of NewOpen (0) and BattleFail (1), so they compare equal to those
    /// values. CanNotPlay (3) is written when the player level is below the section's LVRequire in
    /// SetLastSectionBySectionID.
    /// </summary>
    public enum eSectionStateType
    {
        Lock = -1,
        NewOpen = 0,
        BattleFail = 1,
        Finish = 2,
        CanNotPlay = 3,
        Open = NewOpen, Pass = BattleFail,
    }

    /// <summary>
    /// Each value equals its run count, One is 1 and Ten is 10, so casting a value to int gives the
    /// number of sweeps. The selected type defaults to One through m_sweepType.
    /// </summary>
    public enum eSweepType
    { 
        One = 1,
        Ten = 10,
    }

    /// <summary>
    /// GetShoweSpActTimeType returns these values. JustTime is an alias of JustActTime, so both are
    /// 0 and cannot be told apart after a cast.
    /// </summary>
    public enum eSpActTimeType
    {
        None = -1,
        JustActTime, 
        JustTime = JustActTime,
        JustWeeks,
        ShowAll,
        Max,
    }

    /// <summary>
    /// The areaType column of special areas is compared with these values through GetHashCode. For
    /// an int-backed enum that returns the underlying number, so Teach matches 0 and Daily matches
    /// 1.
    /// </summary>
    public enum eSpAreaType
    {
        None = -1,
        Teach = 0,
        Daily,
        ClubMaterial,
        ClubStory,
        Max,
    }

    /// <summary>
    /// The values are stored in a section's mapBonusState. SyncReceiveMapBonus writes None (-2)
    /// when the chest is gone or the data is bad, and EndReceive (1) once it is opened.
    /// </summary>
    public enum eMapRewardType
    { 
        None = -2,
        Lock,
        CanReceive,
        EndReceive,
    }

    /// <summary>
    /// 進度寶箱回傳值
    /// </summary>
    public enum eMapBonusErrorCode
    {
        /// <summary>
        /// 查無此關卡資料
        /// </summary>
        DataError = -3,
        /// <summary>
        /// 寶箱已被領取
        /// </summary>
        ChestHasOpen = -2,
        /// <summary>
        /// 寶箱尚不能被領取
        /// </summary>
        NoChest = -1,
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0
    };

    /// <summary>
    /// SyncReceiveStarReward casts ReceiveStarRewardRes.errorCode to this type. Any code outside
    /// these four goes to Logic.UniversalErrorCode in the default branch.
    /// </summary>
    public enum eStarRewardErrorCode
    { 
        /// <summary>
        /// 未達條件
        /// </summary>
        NoStars = -3,
        /// <summary>
        /// 寶箱已被領取
        /// </summary>
        ChestHasOpen = -2,
        /// <summary>
        /// 寶箱尚不能被領取
        /// </summary>
        NoChest = -1,
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0
    }

    /// <summary>
    /// SyncSweepSectionPacket casts SweepSectionRes.errorCode to this type. Codes -5 and -4 have no
    /// name here, so they reach the default branch and Logic.UniversalErrorCode.
    /// </summary>
    public enum eSweepErrorCode
    {
        DailyClose  = -8,
        /// <summary>
        /// 次數已滿
        /// </summary>
        TimesIsFull = -7,
        /// <summary>
        /// 關卡資料錯誤
        /// </summary>
        DataError = -6,
        /// <summary>
        /// 沒有掃蕩券
        /// </summary>
        NoTicket = -3,
        /// <summary>
        /// 體力不足
        /// </summary>
        NoEnergy = -2,
        /// <summary>
        /// 未開放
        /// </summary>
        NoClearance = -1,
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0
    }

    /// <summary>
    /// StageUI 時 SubUI 的類型
    /// </summary>
    public enum eSubUIType
    {
        None = -1,
        Battle = 0,
        Sweep,
        SupportPlayer,
    }

    /// <summary>
    /// SyncFightingRequest switches on these codes. Only Success starts a battle. Every other
    /// listed code shows a dialog or a buy window, and unlisted codes go to
    /// Logic.UniversalErrorCode.
    /// </summary>
    public enum eFightingResponseErrorCode
    { 
        RequestItemNoEnough = -9,
        /// <summary>
        /// 活動區域已結束
        /// </summary>
        ActivityAreaFinished = -8,
        LvNotEnough = -7,
        DailyClose = -6,
        /// <summary>
        /// 今日進入戰鬥次數已達上限
        /// </summary>
        TimesIsFull = -5,
        TeamError = -4,
        Fighting = -3,
        DataError = -2,
        /// <summary>
        /// 體力不足
        /// </summary>
        NoEnergy = -1,
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0
    }

    /// <summary>
    /// SyncExtraRefreshLimitItem switches on these codes without a default branch. An unlisted code
    /// shows no dialog, yet iCallBack still receives it.
    /// </summary>
    public enum eResetItemErrorCode
    { 
        DataError = -4,
        NoAdd = -3, 
        NoTimes = -2, 
        NoDiamond = -1, 
        Success = 0, 
    }

    /// <summary>
    /// These codes are read only in SyncTargetSectionContent, from
    /// GetSectionLimitItemAmountRes.errorCode. Any other value shows the undefined-code dialog.
    /// </summary>
    enum eSectionItemLimit
    {
        Success = 0,
        NotExist = -1,
    }

    /// <summary>
    /// 特殊區域類型
    /// </summary>
    public class ActivityAreaMember 
    {
        /// <summary>
        /// 客戶端區域資料
        /// </summary>
        public SpecialAreaData ClientAreaData;
        /// <summary>
        /// 伺服器端區域資料
        /// </summary>
        public com.teldatia.game.protobuf.ActivityAreaStateClass ServerAreaData;

        /// <summary>
        /// This reads ClientAreaData without a null check, so it needs a member that
        /// SyncActivityArea built, which always sets ClientAreaData before adding it.
        /// </summary>
        public int AreaID { get {return ClientAreaData.areaID;} }

        public bool IsExistNewProgress()
        {
            // A sectionState of 1 from the server is treated as new progress. getProgress returns
            // the raw value.
            return ServerAreaData.sectionState == 1;
        }

        public int getProgress()
        {
            return ServerAreaData.sectionState;
        }

        //參加次數
        public int GetRemainCount
        {
            get
            {
                if (ClientAreaData != null && ServerAreaData != null)
                {
                    // Remaining entries never go below zero. For example, arealimit 3 with
                    // passedCount 4 gives 0, not -1.
                    return Mathf.Max(0, ClientAreaData.arealimit - ServerAreaData.passedCount);
                }
                else
                {
                    // When either the table half or the server half is missing, this reports zero
                    // remaining entries rather than throwing.
                    return 0;
                }
            }
        }

        //活動時間
        public string ActivityTime
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 是否為活動時間
        /// </summary>
        public bool IsActivityTime()
        {
            // Every rule compares against the server clock from TimeModule, not the device clock.
            // activityScheduleType picks one of four rules, 1 to 4, and any other type returns
            // false at the end of the method.
            DateTime _nowTime = Singleton<TimeModule>.Ins.ServerTime;
            // 限定時間區間
            if (this.ClientAreaData.activityScheduleType.Equals(1))
            {
                // Type 1 uses absolute server timestamps, where -1 on either bound means that side
                // is open. Start is inclusive and end is exclusive. For example, with start 10:00
                // and end 12:00, the result is true at 10:00 and false at 12:00.
                if (this.ServerAreaData.startTime != -1 && this.ServerAreaData.endTime != -1
                    && this.ServerAreaData.startTime.ServerLongToDateTime() <= _nowTime
                    && this.ServerAreaData.endTime.ServerLongToDateTime() > _nowTime)
                {
                    return true;
                }
                else if (this.ServerAreaData.startTime != -1 && this.ServerAreaData.endTime == -1
                    && this.ServerAreaData.startTime.ServerLongToDateTime() <= _nowTime)
                {
                    return true;
                }
                else if (this.ServerAreaData.startTime == -1 && this.ServerAreaData.endTime != -1
                    && this.ServerAreaData.endTime.ServerLongToDateTime() > _nowTime)
                {
                    return true;
                }
                else if (this.ServerAreaData.startTime == -1 && this.ServerAreaData.endTime == -1)
                {
                    // With both bounds at -1, the area is active at all times.
                    return true;
                }
                return false;

            }
            // 每日活動
            else if (this.ClientAreaData.activityScheduleType.Equals(2))
            {
                // Type 2 keeps its hours as strings, so the "-1" marker is compared as text and
                // the real hours are read with int.TryParse against the whole hour of server time.
                if (this.ClientAreaData.activityScheduleStartHour.Equals("-1") && this.ClientAreaData.activityScheduleEndHour.Equals("-1"))
                {
                    return true;
                }
                else
                {
                    int _hour = 0;
                    // With only a start hour, the window runs to the end of the day. A start of
                    // "18" gives true from 18:00 through 23:59, and false before that.
                    if (this.ClientAreaData.activityScheduleStartHour != "-1" && this.ClientAreaData.activityScheduleEndHour == "-1"
                        && int.TryParse(this.ClientAreaData.activityScheduleStartHour, out _hour))
                    {
                        if (_hour <= _nowTime.Hour)
                        {
                            return true;
                        }
                        return false;
                    }
                    else if (this.ClientAreaData.activityScheduleStartHour == "-1" && this.ClientAreaData.activityScheduleEndHour != "-1"
                        && int.TryParse(this.ClientAreaData.activityScheduleEndHour, out _hour))
                    {
                        // With only an end hour, the end is inclusive for its whole hour. An end
                        // of "20" stays true until 20:59, because the hour is still 20.
                        if (_hour >= _nowTime.Hour)
                        {
                            return true;
                        }
                        return false;
                    }
                    else if (this.ClientAreaData.activityScheduleStartHour != "-1" && this.ClientAreaData.activityScheduleEndHour != "-1")
                    {
                        int _start, _end;
                        // With both hours, the range is inclusive at both ends. "10" to "12" is
                        // true from 10:00 to 12:59. A start later than the end, such as "22" to
                        // "2", cannot satisfy both checks, so it is false all day.
                        if (int.TryParse(this.ClientAreaData.activityScheduleStartHour, out _start)
                            && int.TryParse(this.ClientAreaData.activityScheduleEndHour, out _end))
                        {
                            if (_start <= _nowTime.Hour && _end >= _nowTime.Hour)
                            {
                                return true;
                            }
                            return false;
                        }
                        // A value that is not "-1" but fails to parse as an integer makes the
                        // whole check false.
                        return false;
                    }
                    return false;
                }
            }
            // 每周活動
            else if (this.ClientAreaData.activityScheduleType.Equals(3))
            {
                // Type 3 compares weeks with DayOfWeek, where Sunday is 0 and Saturday is 6. A
                // weeks value of -1 means every day.
                if (this.ServerAreaData.weeks == -1)
                {
                    return true;
                }
                else if (this.ServerAreaData.weeks == (int)_nowTime.DayOfWeek)
                { 
                    return true;
                }
                else if (_nowTime.DayOfWeek == DayOfWeek.Sunday && ServerAreaData.weeks == 7)
                {
                    // Sunday matches either weeks 0, through the check above, or weeks 7 here, so
                    // both encodings open the area on Sunday.
                    return true;
                }
                return false;
            }
            // 每月活動
            else if (this.ClientAreaData.activityScheduleType.Equals(4))
            {
                // Type 4 compares activityScheduleStartMonth and activityScheduleEndMonth with the
                // day of the month, not the month. With 5 and 20, the area is active on days 5 to
                // 20 inclusive, and -1 leaves that side open.
                if (this.ClientAreaData.activityScheduleStartMonth == -1 && this.ClientAreaData.activityScheduleEndMonth == -1)
                {
                    return true;
                }
                else if (this.ClientAreaData.activityScheduleStartMonth != -1 && this.ClientAreaData.activityScheduleEndMonth == -1)
                {
                    if (this.ClientAreaData.activityScheduleStartMonth <= _nowTime.Day)
                    {
                        return true;
                    }
                    return false;
                }
                else if (this.ClientAreaData.activityScheduleStartMonth == -1 && this.ClientAreaData.activityScheduleEndMonth != -1)
                {
                    if (this.ClientAreaData.activityScheduleEndMonth >= _nowTime.Day)
                    {
                        return true;
                    }
                    return false;
                }
                else if (this.ClientAreaData.activityScheduleStartMonth != -1 && this.ClientAreaData.activityScheduleEndMonth != -1)
                {
                    if (this.ClientAreaData.activityScheduleStartMonth <= _nowTime.Day && this.ClientAreaData.activityScheduleEndMonth >= _nowTime.Day)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            // A schedule type other than 1 to 4 is never active.
            return false;
        }
    }

    /// <summary>
    /// 目前玩家進度是否超過最新值判斷
    /// </summary>
    public bool IsGetLastSection { get { return m_isGetLastSection; } }
    /// <summary>
    /// 換帳號或者開啟關卡進度時 使用
    /// </summary>
    public void ReSetIsGetLastSection()
    {
        // Clearing the flag makes the next SyncGetLastSection and SyncSectionIsFinish call go back
        // to the server and reapply the furthest section.
        m_isGetLastSection = false;
    }
    /// <summary>
    /// This is set to true only at the end of SyncGetLastSection's non-empty path, after its
    /// callback has run. An empty server list leaves it false.
    /// </summary>
    bool m_isGetLastSection = false;

    /// <summary>
    /// 目前玩家是否超過最新值判斷
    /// </summary>
    public bool IsGetLastDialySection { get { return m_isGetLastDialySection; } }
    /// <summary>
    /// 換帳號或者開啟關卡進度時 使用
    /// </summary>
    public void ReSetIsGetLastDialySection()
    {
        // The battle callback calls this together with ReSetIsGetLastSection whenever a new area
        // has opened.
        m_isGetLastDialySection = false;
    }
    /// <summary>
    /// GetAllDailyData sets this to true on both its empty-list and filled-list paths, always after
    /// its callback returns.
    /// </summary>
    bool m_isGetLastDialySection = false;

    /// <summary>
    /// 每天購買次數(現在的次數) 
    /// </summary>
    public int DailyCount
    {
        // SyncAreaByDifficulty(Action) writes this from the first area's clearCount, and
        // LastDailyCount subtracts it from the area limit.
        get { return mDailyCount; }
        set { mDailyCount = value; }
    }
    int mDailyCount;

    /// <summary>
    /// 剩餘次數
    /// </summary>
    public int LastDailyCount
    {
        get
        {
            // This reads through the singleton, not this instance, and needs nowDailyArea to be
            // set, which SyncAreaByDifficulty(Action) does. Example: arealimit 5 with DailyCount 7
            // clamps to 0.
            int _lastCount = Singleton<StageModule>.Ins.nowDailyArea.arealimit - Singleton<StageModule>.Ins.DailyCount;
            _lastCount = Mathf.Max(0, _lastCount);
            return _lastCount;
        }
    }

    /// <summary>
    /// 目前選擇的關卡(進入該關卡時所選定的難度)，用於判斷是否已打到頭
    /// </summary>
    public eStageDifficulty nowStageDifficulty 
    {
        get 
        { 
            return m_nowStageDifficulty;
        }
        set
        {
            m_nowStageDifficulty = value;
        }
    }
    /// <summary>
    /// This defaults to Normal. Most sync branches test it for Daily or Activity to choose the
    /// special tables. SyncGetLastSection, GetAllDailyData and SyncAreaByDifficulty also overwrite
    /// it, so a response can change which tables later calls use.
    /// </summary>
    eStageDifficulty m_nowStageDifficulty = eStageDifficulty.Normal;

    /// <summary>
    /// 關卡配置(暫存關卡上的難度，與選擇難度做區分)
    /// </summary>
    public eStageDifficulty stageDifficulty
    {
        get
        {
            return m_StageDifficulty;
        }
        set
        {
            m_StageDifficulty = value;
        }
    }
    eStageDifficulty m_StageDifficulty = eStageDifficulty.Normal;

    /// <summary>
    /// 地區資料
    /// </summary>
    public StageRegionData nowRegion
    {
        get
        {
            return m_nowRegion;
        }
        set
        {
            m_nowRegion = value;
        }
    }

    /// <summary>
    /// The sync methods reassign this after a response or a cache hit, through a lookup that gives
    /// null for a region ID that is not in the table.
    /// </summary>
    StageRegionData m_nowRegion = null;            // 目前選定的地區

    public GameObject EdetorGO
    {
        get
        {
            return mEdetorGO;
        }
        set
        {
            mEdetorGO = value;
        }
    }
    /// <summary>
    /// This is only assigned through EdetorGO. The battle callback destroys it on BackToMap and
    /// GoNext.
    /// </summary>
    GameObject mEdetorGO;

    public GameObject SectionGO
    {
        get
        {
            return mSectionGO;
        }
        set
        {
            mSectionGO = value;
        }
    }
    /// <summary>
    /// SyncFightingRequest destroys this on Success before the battle starts, and the BackToMap
    /// branch destroys it again afterwards.
    /// </summary>
    GameObject mSectionGO;

    /// <summary>
    /// 區域資料
    /// </summary>
    public StageAreaData nowArea
    {
        get
        {
            return m_nowArea;
        }
        set
        {
            m_nowArea = value;
        }
    }
    /// <summary>
    /// SyncGetLastSection sets this to the furthest section's area. SetLastSectionBySectionID sets
    /// it to the previous furthest area when progress crosses into a new area.
    /// </summary>
    StageAreaData m_nowArea = null;                     // 目前選定的區域

    /// <summary>
    /// 指定找區域資料
    /// </summary>
    /// <param name="iAreaID"></param>
    /// <returns></returns>
    public StageAreaData GetStageAreaDataByAreaID(int iAreaID)
    {
        // This is a linear scan over the cached area rows. It returns the shared row itself, so
        // changes made through it persist for every reader, and it returns null when no row has
        // the ID.
        return GetAllAreaList().FirstOrDefault(area => area.areaID.Equals(iAreaID));
    }

    /// <summary>
    /// 關卡關係
    /// </summary>
    /// <param name="iSectionID"></param>
    /// <returns></returns>
    public StageSectionData GetSectionBySectionID (int iSectionID)
    {
        // This is a linear scan over all cached section rows. Sync loops call it once per response
        // entry, so their cost grows with entry count times table size. It returns null for an
        // unknown ID.
        return GetAllSectionList().FirstOrDefault(section => section.sectionID.Equals(iSectionID) );
    }

    public void ResetNowSectionExtraDrops(int iSectionId)
    {
        // This zeroes the limited-drop count on the shared row. An ID that is not in the table
        // makes the lookup return null and the assignment throw.
        GetSectionBySectionID(iSectionId).limitItemCount = 0;
    }

    /// <summary>
    /// 關卡資料
    /// </summary>
    public StageSectionData StageSection
    {
        // StageSection reads and writes m_nowStageSection directly, skipping the Daily and
        // Activity switch that nowSection applies.
        get
        {
            return m_nowStageSection;
        }
        set
        {
            m_nowStageSection = value;
        }
    }

    /// <summary>
    /// The backing field is chosen from m_nowStageDifficulty at the moment of each access. A value
    /// set under one difficulty is therefore not returned after the difficulty changes to the other
    /// kind.
    /// </summary>
    public StageSectionData nowSection
    {
        get 
        {
            // In Daily or Activity mode every get builds a new StageSectionData from the special
            // section. Writes to the returned object do not reach m_nowDailySection.
            if (m_nowStageDifficulty == eStageDifficulty.Daily || m_nowStageDifficulty == eStageDifficulty.Activity)
            {
                return new StageSectionData(m_nowDailySection, true);
            }
            else
            {
                return m_nowStageSection;
            }
        }
        set
        {
            // In Daily or Activity mode the setter stores a converted copy and silently ignores
            // null, so nowSection cannot be cleared in those modes.
            if (m_nowStageDifficulty == eStageDifficulty.Daily || m_nowStageDifficulty == eStageDifficulty.Activity)
            {
                if (value != null)
                {
                    m_nowDailySection = new SpecialSectionData(value, true);
                }
            }
            else
            {
                m_nowStageSection = value;
            }
        }
    }

    /// <summary>
    /// SetLastSectionBySectionID, the nowSection setter in normal modes and the DoAgain branch all
    /// write this. SyncFightingRequest compares its ID with m_lastSection to detect a frontier
    /// battle.
    /// </summary>
    StageSectionData m_nowStageSection = null;      // 目前選定的關卡 

    /// <summary>
    /// 目前的特殊活動區
    /// </summary>
    public SpecialAreaData nowDailyArea 
    {
        get
        {
            return m_nowDailyArea;
        }
        set
        {
            m_nowDailyArea = value;
        }
    }
    /// <summary>
    /// SyncAreaByDifficulty(Action) sets this. LastDailyCount reads its arealimit, so that property
    /// needs this to be non-null first.
    /// </summary>
    SpecialAreaData m_nowDailyArea = null;

    /// <summary>
    /// 目前的特殊關卡
    /// </summary>
    public SpecialSectionData nowDailySection 
    {
        get 
        {
            return m_nowDailySection; 
        } 
        set
        {
            m_nowDailySection = value;
        }
    }
    /// <summary>
    /// This backs nowSection in Daily and Activity modes. The DoAgain branch re-points it at the
    /// table row after a frontier replay.
    /// </summary>
    SpecialSectionData m_nowDailySection = null;

    public void ResetNewSectionID()
    {
        // A value of -1 means no section is flagged as newly opened. Awake calls this so the state
        // starts clear.
        mNeedShowNewID = -1;
    }

    /// <summary>
    /// 需要顯示出新開關卡表示的關卡 ID
    /// </summary>
    public int NeedShowNewID
    {
        get 
        {
            return mNeedShowNewID; 
        }
    }    
    /// <summary>
    /// SetLastSectionBySectionID writes the furthest section's ID here, and ResetNewSectionID
    /// returns it to -1.
    /// </summary>
    int mNeedShowNewID = -1;

    /// <summary>
    /// 關卡資料
    /// </summary>
    public StageSectionData lastSection
    {
        get
        {
            return m_lastSection;
        }
    }

    /// <summary>
    /// This is the furthest reached normal section, and it is null until the first successful
    /// last-section sync. It moves only forward, because SetLastSectionBySectionID ignores IDs at
    /// or below it.
    /// </summary>
    StageSectionData m_lastSection = null;          // 目前最後一關

    /// <summary>
    /// 開啟新關卡
    /// </summary>
    public bool IsOpenNewArea
    {
        get 
        { 
            return mIsOpenNewArea; 
        }
    }
    /// <summary>
    /// SetLastSectionBySectionID sets this to true when the new furthest section lies in a
    /// different area than the old one. The battle callback reads it to open the area and to reset
    /// the sync flags.
    /// </summary>
    bool mIsOpenNewArea = false;                    // 是否開啟新地區

    public void ResetOpenNewAreaTip()
    {
        // This only clears the flag. m_nowArea, set at the same moment, stays as it is.
        mIsOpenNewArea = false;
    }

    /// <summary>
    /// 檢視動畫？
    /// </summary>
    public bool IsShowOpenAreaAnima = false;              // 是否開啟新地區的動畫用

    /// <summary>
    /// 掃蕩次數
    /// </summary>
    public int sweepTimes
    {
        get 
        { 
            return m_sweepTimes; 
        }
    }
    /// <summary>
    /// SyncSweepSectionPacket stores the requested run count here before sending.
    /// </summary>
    int m_sweepTimes = 0;

    /// <summary>
    /// 掃蕩類型
    /// </summary>
    public eSweepType sweepType
    {
        get
        {
            return m_sweepType;
        }

        set
        {
            m_sweepType = value;
        }
    }
    /// <summary>
    /// This defaults to a single sweep. The setter stores any value without checking it against the
    /// enum.
    /// </summary>
    eSweepType m_sweepType = eSweepType.One;

    /// <summary>
    /// 戰鬥憑證
    /// </summary>
    int m_fightToken;

    /// <summary>
    /// 上回掃蕩獲得物品
    /// </summary>
    public List<GetObjClass> sweepSectionResList
    {
        // This exposes the live list. A successful sweep clears and refills it, and
        // ResetSweepSectionResList empties it.
        get { return m_sweepSectionResList; }
    }
    /// <summary>
    /// Each entry is the diff that Logic.SetToDataModule_ReturnDiff returned for one reward of the
    /// last successful sweep.
    /// </summary>
    List<GetObjClass> m_sweepSectionResList = new List<GetObjClass>();

    /// <summary>
    /// 掃蕩轉卡牌能力物品
    /// </summary>
    /// <param name="iIdx"></param>
    /// <returns></returns>
    public GetObjClass GetObj_TransferToItem(int iIdx)
    {
        // Indexes follow the order of the last sweep's rewardList, one entry per reward. An index
        // at or past Count gives null and a negative index throws. Before the first sweep the list
        // is null, so any call throws.
        if( iIdx < m_list_Role_FullStar.Count )
        {
            return m_list_Role_FullStar[iIdx];
        }
        return null;
    }

    /// <summary>
    /// 掃蕩集合經驗
    /// </summary>
    public List<int> sweepSectionGroupExp
    {
        get { return m_sweepSectionGroupExp; }
    }
    List<int> m_sweepSectionGroupExp = new List<int>();

    /// <summary>
    /// 戰鬥前倒數5秒是否繼續
    /// </summary>
    public bool IsNeedAutoFight
    {
        get { return mIsNeedAutoFight; }
    }
    /// <summary>
    /// This gates the AutoCountDown loop. Awake sets it to false, and SetAutoFightStatus is the
    /// only other writer.
    /// </summary>
    bool mIsNeedAutoFight = false;

    /// <summary>
    /// 設定自動戰鬥標記
    /// </summary>
    /// <param name="iStatus"></param>
    public void SetAutoFightStatus(bool iStatus)
    {
        // Passing false during a countdown stops the loop at its next check and shows the idle
        // text instead of running the callback.
        mIsNeedAutoFight = iStatus;
    }

    /// <summary>
    /// 顯示自動戰鬥倒數資訊
    /// </summary>
    /// <param name="iText"></param>
    public void StartAutoCountDown(Text iText, Action iCallBack)
    {
        // The coroutine runs on this component, so it stops if the object is disabled or
        // destroyed. Calling this twice runs two countdowns side by side, and each one can invoke
        // its callback.
        StartCoroutine(AutoCountDown(iText, iCallBack));
    }

    /// <summary>
    /// 自動戰鬥倒數資訊
    /// </summary>
    /// <param name="iText"></param>
    IEnumerator AutoCountDown(Text iText, Action iCallBack)
    {
        // The setting is stored in milliseconds. For example, 5000 becomes 5.0 seconds. The
        // default of 8 seconds applies only if this coroutine never runs.
        mAutoCountDownGapTime = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.prepareAutoBattleWaitTime).value;
        mAutoCountDownGapTime = mAutoCountDownGapTime / 1000.0f;
        // The text is used as a format string with the whole seconds left as its first argument.
        mAutoCountDownStr = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.prepareAutoBattleTime);
        // This yields one frame before the deadline is fixed, so the countdown starts from the
        // frame after the call.
        yield return null;

        float _countDownTime = Time.time + mAutoCountDownGapTime;                    // 設定結等時間
        // Starting at -1 makes the first computed value always differ, so the label is written on
        // the first sample.
        int _nowCountDownTime = -1;                                 // 當前倒數時間
        // Calling SetAutoFightStatus(false) ends the loop on its next check and shows the idle
        // text instead of running the callback.
        while (Time.time < _countDownTime && mIsNeedAutoFight)
        {
            // The remaining time is sampled only every third frame, so the label can lag the real
            // countdown by up to two frames.
            yield return null;
            yield return null;
            yield return null;

            // The ceiling makes the label show 3 throughout the span from 2.01 to 3.00 seconds
            // left. Zero is never shown, because the loop ends at the deadline.
            int _nowTimeGap = Mathf.CeilToInt(_countDownTime - Time.time);

            // The label is rewritten only when the whole-second value changes. For example, with 5
            // seconds it shows 5, 4, 3, 2 and 1 once each.
            if (_nowTimeGap != _nowCountDownTime && _nowTimeGap > 0)
            {
                _nowCountDownTime = _nowTimeGap;

                if (iText != null)
                {
                    iText.text = string.Format(mAutoCountDownStr, _nowCountDownTime);
                }
            }
        }

        // 倒數完後
        if (mIsNeedAutoFight == true)
        {
            if (iCallBack != null)
            {
                // The callback runs only when the countdown reached its deadline while auto fight
                // was still requested.
                iCallBack.Invoke();
            }
        }
        else
        {
            if (iText != null)
            {
                // After a cancel, the label goes back to the plain auto-battle prompt instead of
                // showing a number.
                iText.text = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.prepareAutoBattle);
            }
        }

        StopCoroutine("AutoCountDown");
    }

    /// <summary>
    /// 戰鬥前倒數時間
    /// </summary>
    float mAutoCountDownGapTime = 8f;
    /// <summary>
    /// 戰鬥前倒數顯示文字
    /// </summary>
    string mAutoCountDownStr = string.Empty;

    /// <summary>
    /// Each of these five lists is filled on first use by its GetAll method and then kept. The sync
    /// methods write server state onto the rows in these lists.
    /// </summary>
    List<StageRegionData> m_regionDataList;
    List<StageAreaData> m_areaDataList;
    List<StageSectionData> m_sectionDataList;
    List<SpecialAreaData> m_specialAreaDataList;
    List<SpecialSectionData> m_specialSectionDataList;

    /// <summary>
    /// These are regions fully loaded by SyncAllStageSectionByArea. SyncTargetSectionContent also
    /// skips sections whose region is listed here.
    /// </summary>
    List<int> mHasLoadRegionIDs = new List<int>();
    /// <summary>
    /// This maps a section ID to the amount from GetSectionLimitItemAmount. Its keys stop
    /// SyncTargetSectionContent from requesting a section twice, and Add throws on a repeated key.
    /// </summary>
    Dictionary<int, int> mHasLoadTargetSection = new Dictionary<int, int>();
    /// <summary>
    /// For each normal difficulty, this lists the region IDs whose area states SyncAreaByDifficulty
    /// has already loaded.
    /// </summary>
    Dictionary<eStageDifficulty, List<int>> mHasLoadDiffAndRegionID = new Dictionary<eStageDifficulty, List<int>>();

    /// <summary>
    /// This holds weekDay from the GetAllSpecialStage response, and it is -1 until GetAllDailyData
    /// has had a response.
    /// </summary>
    int mNowOpenSpecialArea = -1;

    /// <summary>
    /// Awake clears static flags on the area views, the new-section marker and the load caches, so
    /// a new instance starts with nothing marked as loaded.
    /// </summary>
    void Awake()
    {
        Area_UIView_OB.IsNeedUpdate = false;
        Area_UIView_OB.IsNeedAutoOpenSection = false;
        DailyMissionArea_OB.IsNeedAutoOpenSection = false;
        ResetNewSectionID();

        // These assignments replace the collections created by the field initializers with fresh
        // empty ones.
        mHasLoadRegionIDs = new List<int>();
        mHasLoadDiffAndRegionID = new Dictionary<eStageDifficulty, List<int>>();
        mHasLoadTargetSection = new Dictionary<int, int>();

        SetAutoFightStatus(false);
    }

    /// <summary>
    /// Messages sent to this module are ignored.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects)
    {

    }

    /// <summary>
    /// Nothing is reset here, and iPrepareForDestroyEndCallBack is not invoked.
    /// </summary>
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    public List<StageRegionData> GetAllRegionList()
    {
        if (m_regionDataList == null)
        {
            // The rows come from the settings tables. All region filters below read this cached
            // list.
            m_regionDataList = Singleton<SettingsModule>.Ins.GetSettingsData<StageRegionData>();
        }
            
        return m_regionDataList;
    }

    public List<StageRegionData> GetRegionListByDifficulty(eStageDifficulty iType)
    {
        // FindAll returns a new list on each call, but the rows in it are the shared cached rows.
        return GetAllRegionList().FindAll(x => x.difficultyType == (sbyte)iType);
    }

    public List<StageRegionData> GetOpenRegionListByDifficulty(eStageDifficulty iType)
    {
        // A RegionState of -1 is left out, the same value the area and section enums use for Lock.
        return GetAllRegionList().FindAll(x => x.difficultyType == (sbyte)iType && x.RegionState != -1);
    }

    public List<StageAreaData> GetAllAreaList()
    {
        if (m_areaDataList == null)
        {
            m_areaDataList = Singleton<SettingsModule>.Ins.GetSettingsData<StageAreaData>();
        }

        return m_areaDataList;
    }

    public List<StageAreaData> GetAreaListByRegionID(int iRegionID)
    {
        // Each area links to its region through the regionID object, whose own regionID field
        // holds the number compared here.
        return GetAllAreaList().FindAll(x => x.regionID.regionID == iRegionID);
    }

    public List<StageAreaData> GetOpenAreaListByRegionID(int iRegionID)
    {
        // Areas with an areaState of -1 are left out, so only areas past Lock are returned.
        return GetAllAreaList().FindAll(x => x.regionID.regionID == iRegionID && x.areaState != -1);
    }

    public List<StageSectionData> GetAllSectionList()
    {
        if (m_sectionDataList == null)
        {
            m_sectionDataList = Singleton<SettingsModule>.Ins.GetSettingsData<StageSectionData>();
        }

        return m_sectionDataList;
    }

    public List<StageSectionData> GetSectionListByAreaID(int iAreaID)
    {
        // Sections without an area link are skipped before any ID comparison.
        return GetAllSectionList().FindAll(x => x.areaID != null && x.areaID.areaID == iAreaID);
    }

    public List<StageSectionData> GetOpenSectionListByRegionID(int iRegionID)
    {
        // This follows each section to its area and then to the region, keeping only sections
        // whose state is not -1.
        return GetAllSectionList().FindAll(x => x.areaID != null && x.areaID.regionID.regionID == iRegionID && x.sectionState != -1);
    }

    public List<StageSectionData> GetOpenSectionListByAreaID(int iAreaID)
    {
        return GetAllSectionList().FindAll(x => x.areaID != null && x.areaID.areaID == iAreaID && x.sectionState != -1);
    }

    public bool IsNeedUpdateDaily { get; set; }
    
    /// <summary>
    /// 取得所有特殊區
    /// </summary>
    /// <param name="iSpType">特殊區類別</param>
    /// <returns></returns>
    public List<SpecialAreaData> GetAllSpecialAreaList(eSpAreaType iSpType = eSpAreaType.None)
    {
        if (m_specialAreaDataList == null)
        {
            // Teach areas are dropped once, when the cache is filled, so no filter argument can
            // ever return them.
            List<SpecialAreaData> _lst_withSideID = Singleton<SettingsModule>.Ins.GetSettingsData<SpecialAreaData>().FindAll(idata => idata.areaType != eSpAreaType.Teach.GetHashCode());//不要教學
            m_specialAreaDataList = _lst_withSideID;
        }

        if (iSpType == eSpAreaType.None)
        {
            // With no filter, the cached list itself is returned, so callers share it and see any
            // writes to its rows.
            return m_specialAreaDataList; 
        }
        // A filter returns a new list of the same shared rows, matched on areaType as an integer.
        return m_specialAreaDataList.FindAll(idata => idata.areaType == iSpType.GetHashCode());
    }

    /// <summary>
    /// 現在開啟中的特殊區
    /// </summary>
    public int GetNowOpenSpecialArea
    {
        get
        {
            return mNowOpenSpecialArea;
        }
    }

    public SpecialSectionData GetSpecialSectionBySectionID(int iSectionID)
    {
        // This returns null when no special section has the ID.
        return GetAllSpecialSectionList().Find(x => x.sectionID == iSectionID);
    }

    public List<SpecialSectionData> GetAllSpecialSectionList()
    {
        if (m_specialSectionDataList == null)
        {
            // The special section rows are cached once, and every special lookup here scans this
            // list.
            m_specialSectionDataList = Singleton<SettingsModule>.Ins.GetSettingsData<SpecialSectionData>();
        }

        return m_specialSectionDataList;
    }

    /// <summary>
    /// 取得某個活動副本關卡列表
    /// </summary>
    /// <param name="iAreaID">副本區域ID</param>
    /// <returns></returns>
    public List<SpecialSectionData> GetSpecialSectionListByAreaID(int iAreaID)
    {
        List<SpecialSectionData> _lst_shpwSectionData = new List<SpecialSectionData>();

        // The list is built by following next links from the first table entry of the area, not by
        // filtering on areaID. If the area has no sections, Find returns null and the recursion
        // throws.
        SetLst_ConnectNextSection(GetAllSpecialSectionList().Find(x => x.areaID != null && x.areaID.areaID == iAreaID), _lst_shpwSectionData);
      
        return _lst_shpwSectionData;
    }


    /// <summary>
    /// 呈現按照會跟著關聯series來 1款1款收集  設定table 呈現
    /// </summary>
    /// <param name="iSectionSetting"></param>
    /// <param name="iLst_ShowSection"></param>
    void SetLst_ConnectNextSection(SpecialSectionData iSectionSetting, List<SpecialSectionData> iLst_ShowSection)
    {
        // This recursion assumes the next chain ends. A cycle in the table data would recurse
        // until the stack overflows.
        iLst_ShowSection.Add(iSectionSetting);
        if (iSectionSetting.next != null)
        {
            SetLst_ConnectNextSection(iSectionSetting.next, iLst_ShowSection);
        }
    }

    /// <summary>
    /// 取得某個活動副本已開啟的關卡列表
    /// </summary>
    /// <param name="iAreaID"></param>
    /// <returns></returns>
    public List<SpecialSectionData> GetOpenSpecialSectionListByAreaID(int iAreaID)
    {
        // This filters the table in table order and drops sections with state -1, unlike
        // GetSpecialSectionListByAreaID, which follows the next links.
        return GetAllSpecialSectionList().FindAll(x => x.areaID != null &&  x.areaID.areaID == iAreaID && x.sectionState != -1);
    }


    /// <summary>
    /// 清除掃蕩結果
    /// </summary>
    public void ResetSweepSectionResList()
    {
        // The sweep result list is emptied, but m_list_Role_FullStar, which GetObj_TransferToItem
        // reads, is not.
        m_sweepSectionResList.Clear();
    }

    bool IsSectionFinish(int iSectionID)
    {
        // Any section before the last reached one counts as finished without a lookup. At or after
        // it, only a sectionState of Finish counts. This requires m_lastSection to
        // be set, so call it only after SyncGetLastSection.
        if (m_lastSection == null)
        {
            return false;
        }
        // For example, with a furthest section of 1005, ID 1003 counts as finished without a
        // lookup. ID 1005 counts only if its row's state is Finish (2).
        if (iSectionID < m_lastSection.sectionID)
        {
            return true;
        }
        else if (iSectionID >= m_lastSection.sectionID)
        {
            StageSectionData _data = GetAllSectionList().FirstOrDefault(section => section.sectionID.Equals(iSectionID));
            return _data.sectionState == (int)eSectionStateType.Finish;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 紀錄最新活動關卡(紀錄關卡IC，設定陣容後會跳到該關卡上)
    /// </summary>
    /// <param name="iActivitySetting"></param>
    void SetLastActivitySection(SpecialSectionData iActivitySetting)
    {
        // The dictionary is created on the first record, so GetActivityNewSection needs at least
        // one earlier call to this method.
        if (m_dic_NewActivitySection == null)
        {
            m_dic_NewActivitySection = new Dictionary<int, SpecialSectionData>();
        }

        // This is keyed by area ID, and the newest call wins. In SyncSectionByArea the last listed
        // section of each area is the one kept.
        if (m_dic_NewActivitySection.ContainsKey(iActivitySetting.areaID.areaID))
        {
            m_dic_NewActivitySection[iActivitySetting.areaID.areaID] = iActivitySetting;
        }
        else
        {
            m_dic_NewActivitySection.Add(iActivitySetting.areaID.areaID, iActivitySetting);
        }
    }

    /// <summary>
    /// This maps a special area ID to the section recorded for it by SetLastActivitySection.
    /// </summary>
    Dictionary<int, SpecialSectionData> m_dic_NewActivitySection;

    /// <summary>
    /// 安區域回傳現在最新關卡
    /// </summary>
    /// <param name="iAreaID"></param>
    /// <returns></returns>
    public SpecialSectionData GetActivityNewSection(int iAreaID)
    {
        SpecialSectionData _newData;
        // This throws if no activity section has been recorded yet, because the dictionary is
        // created lazily by SetLastActivitySection. For an unknown area it returns an empty
        // SpecialSectionData rather than null.
        if (m_dic_NewActivitySection.TryGetValue(iAreaID, out _newData))
        {
            return _newData;
        }

        return new SpecialSectionData();
    }

    /// <summary>
    /// 配置 Module 中的 Last 與 m_nowStageSection 的資料
    /// </summary>
    /// <param name="iSectionID"></param>
    public void SetLastSectionBySectionID(int iSectionID)
    {
        // Progress only moves forward: an ID at or below the current last section is ignored. This
        // keeps a stale response from rolling progress back.
        if (m_lastSection != null && m_lastSection.sectionID >= iSectionID)
        {
            return;
        }

        // Daily and Activity sections come from the special table and are wrapped in a
        // StageSectionData copy. m_lastSection is left untouched here, so the final line still
        // reports the normal-stage last section.
        if (m_nowStageDifficulty == eStageDifficulty.Daily || m_nowStageDifficulty == eStageDifficulty.Activity)
        {
            SpecialSectionData _data = GetAllSpecialSectionList().FirstOrDefault(section => section.sectionID.Equals(iSectionID));
            if (_data == null)
            {
                return;
            }

            SetLastActivitySection(_data);
            // The selection becomes a converted copy, so state written on it does not reach the
            // special table row.
            m_nowStageSection = new StageSectionData(_data, true);
            // For example, LVRequire 20 with player level 19 gives CanNotPlay (3), and with level
            // 20 it gives NewOpen (0).
            if (Singleton<PlayerModule>.Ins.lv >= m_nowStageSection.LVRequire)
            {
                m_nowStageSection.sectionState = (int)eSectionStateType.NewOpen;
            }
            else
            {
                m_nowStageSection.sectionState = (int)eSectionStateType.CanNotPlay;
            }
        }
        else
        {
            StageSectionData _data = GetAllSectionList().FirstOrDefault(section => section.sectionID.Equals(iSectionID));
            // When m_lastSection is still null on the first call, mIsOpenNewArea keeps its
            // previous value. This check dereferences _data before the null check below runs.
            if (m_lastSection != null)
            { 
                // 檢查是否開啟下個地區
                if (_data.areaID.areaID != m_lastSection.areaID.areaID)
                {
                    // This runs before m_lastSection is replaced, so m_nowArea becomes the area
                    // just left behind, not the newly reached one.
                    m_nowArea = GetStageAreaDataByAreaID(m_lastSection.areaID.areaID);
                    mIsOpenNewArea = true;
                }
                else
                {
                    mIsOpenNewArea = false;
                }
            }

            m_lastSection = _data;

            // 檢查資料是否存在
            if (m_lastSection == null)
            {
                return;
            }

            // m_nowStageSection and m_lastSection now refer to the same table row, so the state
            // written below changes that shared row.
            m_nowStageSection = m_lastSection;
            // 檢查可不可以開啟
            if (Singleton<PlayerModule>.Ins.lv >= m_nowStageSection.LVRequire)
            {
                m_nowStageSection.sectionState = (int)eSectionStateType.NewOpen;
            }
            else
            {
                m_nowStageSection.sectionState = (int)eSectionStateType.CanNotPlay;
            }

        }

        // mNeedShowNewID is the ID the UI marks as newly opened. ResetNewSectionID clears it back
        // to -1.
        mNeedShowNewID = m_lastSection.sectionID;
    }

    /// <summary>
    /// 檢查解鎖狀態
    /// </summary>
    public void NeedCheckLastSectionAreaStatus()
    {
        if (m_lastSection == null)
        {
            return;
        }

        // The predicate tests m_lastSection.areaID for each row. When it is null the result is
        // empty, and the method returns without change.
        StageAreaData _data = GetAllAreaList().FindAll(x => m_lastSection.areaID != null && x.areaID == m_lastSection.areaID.areaID).FirstOrDefault();

        if (_data == null)
        {
            return;
        }

        // Only a Lock area is promoted. For example, with unlockLV 15, a player at level 15 gets
        // NewOpen, and one at level 14 leaves it locked.
        if (_data.areaState == (int)eAreaStateType.Lock && Singleton<PlayerModule>.Ins.lv >= _data.unlockLV)
        {
            _data.areaState = (int)eAreaStateType.NewOpen;
        }
    }

    /// <summary>
    /// 是否已經通過本地區
    /// </summary>
    /// <param name="iAreaID"></param>
    /// <returns></returns>
    public bool IsOpenThisArea(int iAreaID)
    {
        if (iAreaID < 0)
        {
            return false;
        }

        if (m_lastSection == null)
        {
            return false;
        }

        // Area IDs are compared as numbers, so areas are ordered by ID. With the furthest section
        // in area 1003, area 1002 gives true, while 1003 itself gives false.
        return iAreaID < m_lastSection.areaID.areaID;
    }

    public void SyncSectionIsFinish(int iSectionID, Action<bool> iCallback)
    {
        if (m_isGetLastSection)
        {
            // The cached answer is used only once the last-section sync has completed. Otherwise
            // the loading screen covers the round trip.
            iCallback(IsSectionFinish(iSectionID));
        }
        else
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            SyncGetLastSection(delegate 
            {
                iCallback(IsSectionFinish(iSectionID));
                // If SyncGetLastSection got an empty list, m_lastSection can still be null here,
                // and IsSectionFinish then reports false.
                Singleton<LoadingViewModule>.Ins.Loading(false);
            });
        }
    }

    public void CheckSectionIsFinish(int iSectionID, Action<bool> iCallback)
    {
        // This uses the current local state with no sync, so the answer is only as fresh as the
        // last SyncGetLastSection.
        iCallback(IsSectionFinish(iSectionID));
    }

    /// <summary>
    /// 取得特殊區域次數
    /// </summary>
    /// <param name="iAreaID"></param>
    /// <returns></returns>
    public int GetDailyFinishTimes(int iAreaID)
    {
        // Teach areas are not in the special area cache, so their IDs, like unknown ones, give 0.
        SpecialAreaData _areaData = GetAllSpecialAreaList().FirstOrDefault(area => area.areaID.Equals(iAreaID));
        int _needTime = _areaData == null ? 0 : _areaData.clearCount;
        return _needTime;
    }

    /// <summary>
    /// 增加特殊區域次數
    /// </summary>
    public void AddDailyFinishTimes(int iAreaID, int times)
    {
        SpecialAreaData _areaData = GetAllSpecialAreaList().FirstOrDefault(area => area.areaID.Equals(iAreaID));
        if (_areaData != null)
        {
            // This raises the local count only. The server keeps its own count, and
            // SyncSweepSectionPacket calls this after a successful special sweep.
            _areaData.clearCount += times;
        }
    }

    /// <summary>
    /// This overload has an empty body, so iCallBack is not invoked.
    /// </summary>
    public void SyncAreaByDifficulty(eStageDifficulty iType, Action iCallBack)
    {
    }

    // 取得目前某區域(iRegionID)及某難度(iType)的所有關卡，在向server同步
    // 若已同步過目前該區域及該難度的所有關卡，就不再向server同步
    public void SyncAreaByDifficulty(eStageDifficulty iType, int iRegionID, Action iCallBack)
    {
        // The cache covers only normal difficulties. Daily and Activity always hit the server
        // because their state changes by schedule.
        if (iType != eStageDifficulty.Daily &&
            iType != eStageDifficulty.Activity &&
            mHasLoadDiffAndRegionID.ContainsKey(iType) &&
            mHasLoadDiffAndRegionID[iType].Contains(iRegionID))
        {
            m_nowRegion = GetAllRegionList().FirstOrDefault(region => region.regionID.Equals(iRegionID));
            m_nowStageDifficulty = iType;
            if (iCallBack != null)
            {
                iCallBack();
            }
        }
        else
        {
            GetAreaByDifficultyPacket _packet = new GetAreaByDifficultyPacket();
            _packet.difficultyType = (int)iType;
            // The request names both the difficulty and the region. The response lists area
            // states, which are then written onto the cached area rows.
            _packet.regionID = iRegionID;
            // The region is marked as loaded only when the response arrives. Two calls before that
            // both send a request and add the ID twice, which is harmless for Contains.
            Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate(RootPacket res)
                {
                    m_nowRegion = GetAllRegionList().FirstOrDefault(region => region.regionID.Equals(iRegionID));
                    m_nowStageDifficulty = iType;
                    if (mHasLoadDiffAndRegionID.ContainsKey(iType))
                    {
                        mHasLoadDiffAndRegionID[iType].Add(iRegionID);
                    }
                    else
                    {
                        mHasLoadDiffAndRegionID.Add(iType, new List<int> { iRegionID });
                    }
                    List<AreaStateClass> _areaStates = res.GetAreaByDifficultyRes.areaStateList;
                    for (int i = 0; i < _areaStates.Count; i++)
                    {
                        // Areas the server lists but the table lacks are skipped without any
                        // error.
                        StageAreaData _area = GetStageAreaDataByAreaID(_areaStates[i].areaID);
                        if (_area == null)
                        {
                            continue;
                        }

                        _area.isSync = true;
                        _area.areaState = _areaStates[i].areaState;
                        // allStar takes the server's area total directly, and the chest states
                        // below are recomputed from it.
                        _area.allStar = _areaStates[i].areaStars;
                        _area.receiveStarReward = _areaStates[i].receiveStarReward;

                        // receiveStarReward is indexed by chest tier, not by enum meaning:
                        // eStarRewardType.CanReceive is 0 and EndReceive is 1, so these two lines
                        // address the first and second star chests. A chest already marked
                        // EndReceive is never recomputed, so a claimed chest stays claimed even if
                        // the star total later drops.
                        if (_area.receiveStarReward[(int)eStarRewardType.CanReceive] != (int)eStarRewardType.EndReceive)
                        {
                            // Tier one opens once allStar reaches starCount1. For example, with
                            // starCount1 = 9, an area with 9 or more stars gets CanReceive (0),
                            // and one with 8 gets Lock (-1).
                            _area.receiveStarReward[(int)eStarRewardType.CanReceive] = _area.allStar >= _area.starCount1 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                        }

                        if (_area.receiveStarReward[(int)eStarRewardType.EndReceive] != (int)eStarRewardType.EndReceive)
                        {
                            _area.receiveStarReward[(int)eStarRewardType.EndReceive] = _area.allStar >= _area.starCount2 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                        }

                        // eAreaStateType.Finish equals 2 and is used only as the index of the
                        // third star chest. The list must hold at least three entries or this
                        // indexing throws.
                        if (_area.receiveStarReward[(int)eAreaStateType.Finish] != (int)eStarRewardType.EndReceive)
                        {
                            _area.receiveStarReward[(int)eAreaStateType.Finish] = _area.allStar >= _area.starCount3 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                        }
                    }
                    // This callback is called without a null check, unlike the cached branch
                    // above.
                    iCallBack();
                }, false);
        }
    }

    public void SyncSectionByArea(int iAreaID, Action iCallBack)
    {
        // Any open loading screen is closed first, and the counter then guards this request.
        // LoadingCount_Sub must pair with Add, and it is reached only if the response arrives.
        Singleton<LoadingViewModule>.Ins.Loading(false);

        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
        GetSectionByAreaPacket _packet = new GetSectionByAreaPacket();
        _packet.areaID = iAreaID;
        Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate(RootPacket res)
        {
            // Each section state is applied by ID. Entries with no matching row are skipped in
            // both branches.
            List<SectionStateClass> _sectionStateList = res.GetSectionByAreaRes.sectionStateList;
            for (int i = 0; i < _sectionStateList.Count; i++)
            {
                // The tutorial section is skipped so its server state never overwrites the table
                // entry.
                if (_sectionStateList[i].sectionID == Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.TorturialSectionID))
                {
                    continue;
                }

                // The table choice follows m_nowStageDifficulty when the response arrives, not
                // when the request was sent.
                if (m_nowStageDifficulty == eStageDifficulty.Daily || m_nowStageDifficulty == eStageDifficulty.Activity)
                { 
                    SpecialSectionData _section = GetAllSpecialSectionList().FirstOrDefault(section => section.sectionID.Equals(_sectionStateList[i].sectionID));
                    if (_section == null)
                    {
                        continue;
                    }

                    _section.isSync = true;
                    _section.sectionState = _sectionStateList[i].sectionState;
                    _section.starCount = _sectionStateList[i].starCount;
                    _section.limitItemCount = _sectionStateList[i].limitItemCount;
                    _section.mapBonusState = _sectionStateList[i].mapBonusState;
                    _section.colorEgg = _sectionStateList[i].colorEgg;
                    // 關卡增加兩個欄位
                    _section.extraRefreshCount = _sectionStateList[i].extraRefreshCount;
                    // An itemID of 0 or less means there is no paid refresh. extraRefreshCoin is
                    // set to -1 as the marker for that.
                    if (_sectionStateList[i].extraRefreshCoin.itemID > 0)
                    {
                        _section.extraRefreshItem = new Item(_sectionStateList[i].extraRefreshCoin.itemID, _sectionStateList[i].extraRefreshCoin.itemAmount);
                        _section.extraRefreshCoin = _section.extraRefreshItem.amount;
                    }
                    else
                    {
                        _section.extraRefreshItem = null;
                        _section.extraRefreshCoin = -1;
                    }
                    // Each synced special section is recorded in turn, so the area keeps the last
                    // one listed in the response.
                    SetLastActivitySection(_section);
                }
                else
                {
                    StageSectionData _section = GetSectionBySectionID(_sectionStateList[i].sectionID);
                    if (_section == null)
                    {
                        continue;
                    }

                    _section.isSync = true;
                    _section.sectionState = _sectionStateList[i].sectionState;
                    _section.starCount = _sectionStateList[i].starCount;
                    _section.limitItemCount = _sectionStateList[i].limitItemCount;
                    _section.mapBonusState = _sectionStateList[i].mapBonusState;
                    _section.colorEgg = _sectionStateList[i].colorEgg;
                    // 關卡增加兩個欄位
                    _section.extraRefreshCount = _sectionStateList[i].extraRefreshCount;
                    if (_sectionStateList[i].extraRefreshCoin.itemID > 0)
                    {
                        _section.extraRefreshItem = new Item(_sectionStateList[i].extraRefreshCoin.itemID, _sectionStateList[i].extraRefreshCoin.itemAmount);
                        _section.extraRefreshCoin = _section.extraRefreshItem.amount;
                    }
                    else
                    {
                        _section.extraRefreshItem = null;
                        _section.extraRefreshCoin = -1;
                    }
                }
            }

            // The counter is released just before the callback, so the callback runs with this
            // request's loading hold already gone.
            Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
            iCallBack();

        }, false);
    }
    public void SyncReceiveMapBonus(int iSectionID, bool iNeedShowBox, Action<ReceiveMapBonusRes> iCallBack)
    {
        ReceiveMapBonusPacket _packet = new ReceiveMapBonusPacket();
        _packet.sectionID = iSectionID;
        Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate(RootPacket res)
        {
            // The row is looked up in the normal section table only. A special section gets the
            // dialog but no local state change.
            StageSectionData _section = GetSectionBySectionID(iSectionID);
            switch ((eMapBonusErrorCode)res.ReceiveMapBonusRes.errorCode)
            {
                case eMapBonusErrorCode.DataError:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);

                    if (_section != null)
                    {
                        // On these failures the chest state is reset to None (-2) so the UI hides
                        // it. ChestHasOpen and Success both mark it EndReceive so it cannot be
                        // claimed twice.
                        _section.mapBonusState = (int)eMapRewardType.None;
                    }
                    break;

                case eMapBonusErrorCode.ChestHasOpen:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_box_receive), null);

                    if (_section != null)
                    {
                        _section.mapBonusState = (int)eMapRewardType.EndReceive;
                    }
                    break;

                case eMapBonusErrorCode.NoChest:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_this_box), null);
                    if (_section != null)
                    {
                        _section.mapBonusState = (int)eMapRewardType.None;
                    }
                    break;

                case eMapBonusErrorCode.Success:
                    Debug.Log("正常開啟寶箱");
                    if (iNeedShowBox)
                    {
                        // rewardList is merged into one object to show a single congratulation
                        // frame, and only when iNeedShowBox is true.
                        Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(res.ReceiveMapBonusRes.rewardList), true, null, null, GlobalUIModule.eCongratutualType.StageBox, false, string.Empty, false);
                    }

                    // 代表寶箱領取過
                    if (_section != null)
                    {
                        _section.mapBonusState = (int)eMapRewardType.EndReceive;
                    }
                    break;

                default:
                    // Unlisted codes leave mapBonusState unchanged.
                    Logic.UniversalErrorCode((eErrorCodeType)res.ReceiveMapBonusRes.errorCode);
                    break;
            }

            // The callback runs for every error code, including the generic ones handled in
            // default.
            iCallBack(res.ReceiveMapBonusRes);
        }, false);
    }

    /// <summary>
    /// 進行領取星級寶箱的行為
    /// </summary>
    /// <param name="iAreaID"></param>
    /// <param name="iStarRewardType">到時候轉製資料用的 1.all 2.perfect 3.ultimate</param>
    public void SyncReceiveStarReward(int iAreaID, int iStarRewardType, bool iNeedShowChest, Action<ReceiveStarRewardRes> iCallBack)
    {
        ReceiveStarRewardPacket _packet = new ReceiveStarRewardPacket();
        _packet.areaID = iAreaID;
        // The server counts tier 0 as the clear chest, so star tiers shift by one. UI index 0 is
        // sent as 1. The unshifted index is still used below to update the local list.
        _packet.type = iStarRewardType + 1;//不包含通關寶箱，0為通關寶箱
        Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate(RootPacket res)
            {
                // The area row is read when the response arrives, so a missing area still shows
                // the dialog and skips the local update.
                StageAreaData _area = GetStageAreaDataByAreaID(iAreaID);
                switch ((eStarRewardErrorCode)res.ReceiveStarRewardRes.errorCode)
                {
                    // With too few stars, the dialog names the missing resource and the chest
                    // state stays as it was.
                    case eStarRewardErrorCode.NoStars:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.HintTip.tip_sth_failure), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.star)), null);
                        break;

                    case eStarRewardErrorCode.ChestHasOpen:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_box_receive), null);
                        if (_area != null)
                        {
                            if (_area.receiveStarReward == null)
                            {
                                // A missing list is filled with three Lock entries so the tier
                                // index below can be written.
                                _area.receiveStarReward = new List<int> { (int)eStarRewardType.Lock, (int)eStarRewardType.Lock, (int)eStarRewardType.Lock };
                            }
                            // For example, iStarRewardType 1 is sent as type 2, and local index 1
                            // is set to EndReceive (1).
                            _area.receiveStarReward[iStarRewardType] = (int)eStarRewardType.EndReceive;
                        }
                        break;

                    case eStarRewardErrorCode.NoChest:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_this_box), null);
                        if (_area != null)
                        {
                            if (_area.receiveStarReward == null)
                            {
                                _area.receiveStarReward = new List<int> { (int)eStarRewardType.Lock, (int)eStarRewardType.Lock, (int)eStarRewardType.Lock };
                            }
                            // The server said the chest is not available, so the local tier goes
                            // back to Lock (-1).
                            _area.receiveStarReward[iStarRewardType] = (int)eStarRewardType.Lock;
                        }
                        break;

                    case eStarRewardErrorCode.Success:
                        {
                            Debug.Log("正常開啟寶箱");
                            if (iNeedShowChest)
                            {
                                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(res.ReceiveStarRewardRes.rewardList), true, null, null, GlobalUIModule.eCongratutualType.CongratutualGet, false, string.Empty, false);
                            }

                            if (_area != null)
                            {
                                if (_area.receiveStarReward == null)
                                {
                                    _area.receiveStarReward = new List<int> { (int)eStarRewardType.Lock, (int)eStarRewardType.Lock, (int)eStarRewardType.Lock };
                                }
                                _area.receiveStarReward[iStarRewardType] = (int)eStarRewardType.EndReceive;
                            }
                        }
                        break;
                    default:
                        Logic.UniversalErrorCode((eErrorCodeType)res.ReceiveStarRewardRes.errorCode);
                        break;
                }
                // The callback gets the whole response for every code, including the generic ones.
                iCallBack(res.ReceiveStarRewardRes);
            }, false);
    }

    /// <summary>
    /// 掃蕩結果
    /// </summary>
    List<GetObjClass> m_list_Role_FullStar;

    public void SyncSweepSectionPacket(int iSectionID, int iTimes, Action<int> iCallBack)
    {
        // The list is reused across sweeps. GetObj_TransferToItem reads it by index after the
        // callback.
        if(m_list_Role_FullStar != null)
        {
            m_list_Role_FullStar.Clear();
        }
        else
        {
            m_list_Role_FullStar = new List<GetObjClass>();
        }

        // This is recorded before the request, so it holds the requested count even if the sweep
        // fails.
        m_sweepTimes = iTimes;
        SweepSectionPacket _packet = new SweepSectionPacket();
        _packet.sectionID = iSectionID;
        _packet.times = iTimes;
        Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate (RootPacket res)
        {
            // Only Success changes any game data. Each error code shows its own dialog or buy
            // window.
            switch ((eSweepErrorCode)res.SweepSectionRes.errorCode)
            {
                case eSweepErrorCode.DailyClose:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.daily_close), null);
                    break;
                case eSweepErrorCode.TimesIsFull:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.times_is_full), null);
                    break;
                case eSweepErrorCode.DataError:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);
                    break;
                case eSweepErrorCode.NoTicket:
                    // The ticket name comes from a fixed item ID. ItemModule must know that item
                    // or this lookup fails.
                    string _tiketItemName = Singleton<ItemModule>.Ins.GetItem(200000016).ItemDataSetting.name;
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_sweep_recipe_not_enough_title), _tiketItemName), string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_sweep_recipe_not_enough_text), _tiketItemName), delegate ()
                    {
                    });
                    break;
                case eSweepErrorCode.NoEnergy:
                    // A lack of energy opens the energy purchase window instead of a dialog.
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Energy);
                    break;
                case eSweepErrorCode.NoClearance:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_pass_no_sweep), null);
                    break;
                case eSweepErrorCode.Success:
                    if (m_nowStageDifficulty == eStageDifficulty.Daily || m_nowStageDifficulty == eStageDifficulty.Activity)
                    {
                        SpecialSectionData _section = GetAllSpecialSectionList().FirstOrDefault(_section1 => _section1.sectionID == iSectionID);
                        if (_section != null)
                        {
                            // Daily and Activity sweeps raise the table clear count of the
                            // section's area by the number of runs.
                            AddDailyFinishTimes(_section.areaID.areaID, iTimes);
                        }
                    }

                    // Activity sweeps update both the table clear count above and passedCount
                    // here. NowActiviyArea must be set before an Activity sweep.
                    if (m_nowStageDifficulty == eStageDifficulty.Activity)
                    {
                        NowActiviyArea.ServerAreaData.passedCount += iTimes;
                        ActivityArea_UIVIew_New.IsNeedUpdate = true;
                    }
                    RoleMainModule _roleMainModule = Singleton<RoleMainModule>.Ins;
                    // The result list is cleared only on Success, so a failed sweep leaves the
                    // previous results readable.
                    m_sweepSectionResList.Clear();
                    foreach (var item in res.SweepSectionRes.rewardList)
                    {
                        // One entry is added per reward even when it has no roles, which keeps the
                        // indexes of m_list_Role_FullStar aligned with rewardList.
                        GetObjClass _fullStar = new GetObjClass();
                        m_list_Role_FullStar.Add(_fullStar);

                        if (item.roleList.Count > 0)
                        {
                            // _nowRole holds working clones so each repeat of a role in one reward
                            // raises its star level once without touching the owned role. A role
                            // not yet owned is added as new and is not counted toward full star on
                            // its first copy.
                            List<RoleMain> _nowRole = new List<RoleMain>(item.roleList.Count);
                            foreach (var _roleClz in item.roleList)
                            {
                                // A role repeated in the same reward reuses the clone made for its
                                // first copy, so the star raises add up within the reward.
                                RoleMain _nowRoleM = _nowRole.Find((iRole) =>
                                {
                                    return iRole.serialID == _roleClz.roleSid;
                                });

                                if(_nowRoleM == null)
                                {
                                    if(_roleMainModule.IsOwnedRolebySID(_roleClz.roleSid))
                                    {
                                        _nowRoleM = _roleMainModule.GetRoleBySerialID(_roleClz.roleSid).Clone();
                                        _nowRole.Add(_nowRoleM);
                                    }
                                    else
                                    {
                                        _nowRole.Add(new RoleMain(_roleClz));
                                        continue;
                                    }
                                }

                                // Copies that arrive after a role is already at full star are
                                // collected to become material instead of a role.
                                if(_nowRoleM.IsFullStar())
                                {
                                    _fullStar.roleList.Add(_roleClz);
                                }
                                else
                                {
                                    // For example, an owned role one star below full that gets two
                                    // copies: the first copy raises the clone to full, and the
                                    // second lands in _fullStar.
                                    _nowRoleM.StarLv++;
                                }
                            }

                            //處理餘下的role all star 轉素材
                            if (m_list_Role_FullStar.Count > 0)
                            {
                                GetObjClass _fullRolesToMaterial = new GetObjClass();
                                foreach (RoleClass _roleClassData in _fullStar.roleList)
                                {
                                    // The full-star copy is taken out of the reward's roleList so
                                    // it is not granted as a role when the reward is applied.
                                    if (item.roleList.Remove(_roleClassData))
                                    {
                                        // The role's item form gives the item ID and amount used
                                        // to find its material entry in itemList.
                                        Item _item = new RoleMain(_roleClassData).ToItem();
                                        ItemClass _iRoleClassData = item.itemList.Find((iItemClz) => 
                                        {
                                            // A converted role is matched to its material entry by
                                            // item ID and amount, and the first match is moved
                                            // out. This keeps the material from being counted
                                            // twice when the rest of the reward is applied below.
                                            return iItemClz.itemID == _item.itemID && iItemClz.itemAmount == _item.amount;
                                        });
                                        if (_iRoleClassData != null)
                                        {
                                            if (item.itemList.Remove(_iRoleClassData))
                                            {
                                                _fullRolesToMaterial.itemList.Add(_iRoleClassData);
                                            }
                                        }
                                    }
                                }

                                // The converted materials are applied on their own here. The diff
                                // this call returns is not kept.
                                Logic.SetToDataModule_ReturnDiff(_fullRolesToMaterial);
                            }
                        }

                        // m_sweepSectionResList keeps the diff that SetToDataModule_ReturnDiff
                        // returns, so the result UI shows what actually changed in the player's
                        // data.
                        m_sweepSectionResList.Add(Logic.SetToDataModule_ReturnDiff(item));
                    }

                    // Costs are applied after the rewards, and only on Success.
                    foreach (GetObjClass _item in res.SweepSectionRes.costList)
                    {
                        Logic.SetToDataModule_ReturnDiff(_item);
                    }
                    break;
                default:
                    Logic.UniversalErrorCode((eErrorCodeType)res.SweepSectionRes.errorCode);
                    break;
            }

            // The caller gets the raw error code for every outcome.
            iCallBack(res.SweepSectionRes.errorCode);
        }, false);
    }

    public void SyncGetLastSection(Action iCallBack)
    {
        // Once a sync has completed, the callback runs at once with the cached state.
        if (m_isGetLastSection)
        {
            if (iCallBack != null)
            {
                iCallBack();
            }
        }
        else
        {
            GetLastSectionPacket _packet = new GetLastSectionPacket();
            Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate(RootPacket res)
            {
                List<SectionStateClass> _sectionStateList = res.GetLastSectionRes.sectionStateList;
                if (_sectionStateList == null || _sectionStateList.Count <= 0)
                {
                    // On an empty or missing list the callback runs with no progress applied and
                    // the flag stays false.
                    if (iCallBack != null)
                    {
                        iCallBack();
                    }
                    return;
                }

                // The last entry of the list is taken as the newest reached section. This must run
                // before the loop below, because the loop and the m_nowArea lookup after it read
                // m_lastSection.
                SetLastSectionBySectionID(_sectionStateList[_sectionStateList.Count - 1].sectionID);

                // This sums the stars of every listed section whatever its area, and the total
                // becomes m_nowArea.allStar below.
                int _nowStar = 0;
                for (int i = 0; i < _sectionStateList.Count; i++)
                {
                    StageSectionData _section = GetSectionBySectionID(_sectionStateList[i].sectionID);
                    if (_section == null)
                    {
                        continue;
                    }

                    _section.isSync = true;
                    _section.sectionState = _sectionStateList[i].sectionState;
                    _section.starCount = _sectionStateList[i].starCount;
                    _section.limitItemCount = _sectionStateList[i].limitItemCount;
                    _section.mapBonusState = _sectionStateList[i].mapBonusState;
                    _section.colorEgg = _sectionStateList[i].colorEgg;
                    // 關卡增加兩個欄位
                    _section.extraRefreshCount = _sectionStateList[i].extraRefreshCount;
                    // Unlike the other sync paths, this one always builds an Item, even when the
                    // coin itemID is 0 or less, so extraRefreshCoin is never -1 here.
                    _section.extraRefreshItem = new Item(_sectionStateList[i].extraRefreshCoin.itemID, _sectionStateList[i].extraRefreshCoin.itemAmount);
                    _section.extraRefreshCoin = _section.extraRefreshItem.amount;
                    
                    foreach (int star in _section.starCount)
                    {
                        _nowStar += star;
                    }
                }

                // m_lastSection is set by SetLastSectionBySectionID above. If that section ID is
                // not in the table, this dereference throws.
                m_nowArea = GetStageAreaDataByAreaID(m_lastSection.areaID.areaID);
                if (m_nowArea != null)
                {
                    // The region and difficulty are taken from the furthest section's area, so
                    // after this sync m_nowStageDifficulty names that region's difficulty.
                    m_nowRegion = GetAllRegionList().FirstOrDefault(region => region.regionID.Equals(m_nowArea.regionID.regionID));
                    m_nowStageDifficulty = (eStageDifficulty)m_nowArea.regionID.difficultyType;
                    // The server's chest list replaces the local one before the tiers are
                    // recomputed from _nowStar.
                    m_nowArea.receiveStarReward = res.GetLastSectionRes.receiveStarReward;
                    m_nowArea.allStar = _nowStar;
                    // This is the same three-tier recompute as in SyncAreaByDifficulty, but it
                    // uses the star total summed from this response's sections rather than a
                    // server area total. It assumes the server sent a receiveStarReward list with
                    // at least three entries.
                    if (m_nowArea.receiveStarReward[(int)eStarRewardType.CanReceive] != (int)eStarRewardType.EndReceive)
                    {
                        m_nowArea.receiveStarReward[(int)eStarRewardType.CanReceive] = _nowStar >= m_nowArea.starCount1 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                    }

                    if (m_nowArea.receiveStarReward[(int)eStarRewardType.EndReceive] != (int)eStarRewardType.EndReceive)
                    {
                        m_nowArea.receiveStarReward[(int)eStarRewardType.EndReceive] = _nowStar >= m_nowArea.starCount2 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                    }

                    if (m_nowArea.receiveStarReward[(int)eAreaStateType.Finish] != (int)eStarRewardType.EndReceive)
                    {
                        m_nowArea.receiveStarReward[(int)eAreaStateType.Finish] = _nowStar >= m_nowArea.starCount3 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                    }
                }

                // The flag is set only after the callback returns. A callback that calls
                // SyncGetLastSection again will send a second request.
                iCallBack();
                m_isGetLastSection = true;
            }, false);
        }
    }

    public void GetAllDailyData(Action iCallBack)
    {
        GetAllSpecialStage _packet = new GetAllSpecialStage();
        Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate (RootPacket res)
        {
            // weekDay is stored even when the section list is empty, and GetNowOpenSpecialArea
            // exposes it.
            mNowOpenSpecialArea = res.GetAllSpecialStageRes.weekDay;
            List<SectionStateClass> _sectionStateList = res.GetAllSpecialStageRes.sectionStateList;
            if (_sectionStateList == null || _sectionStateList.Count <= 0)
            {
                if (iCallBack != null)
                {
                    iCallBack();
                }
                m_isGetLastDialySection = true;
                return;
            }

            // The difficulty is forced to Daily only when sections were returned. The empty path
            // leaves it unchanged.
            m_nowStageDifficulty = eStageDifficulty.Daily;
            for (int i = 0; i < _sectionStateList.Count; i++)
            {
                if (_sectionStateList[i].sectionID == Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.TorturialSectionID))
                {
                    continue;
                }

                SpecialSectionData _section = GetAllSpecialSectionList().FirstOrDefault(section1 => section1.sectionID.Equals(_sectionStateList[i].sectionID));
                if (_section == null)
                {
                    continue;
                }

                _section.isSync = true;
                _section.sectionState = _sectionStateList[i].sectionState;
                _section.starCount = _sectionStateList[i].starCount;
                _section.limitItemCount = _sectionStateList[i].limitItemCount;
                _section.mapBonusState = _sectionStateList[i].mapBonusState;
                _section.colorEgg = _sectionStateList[i].colorEgg;
                _section.extraRefreshCount = _sectionStateList[i].extraRefreshCount;
                // An itemID of 0 or less clears the refresh item and sets extraRefreshCoin to -1,
                // as in SyncSectionByArea.
                if (_sectionStateList[i].extraRefreshCoin.itemID > 0)
                {
                    _section.extraRefreshItem = new Item(_sectionStateList[i].extraRefreshCoin.itemID, _sectionStateList[i].extraRefreshCoin.itemAmount);
                    _section.extraRefreshCoin = _section.extraRefreshItem.amount;
                }
                else
                {
                    _section.extraRefreshItem = null;
                    _section.extraRefreshCoin = -1;
                }
            }

            iCallBack();
            m_isGetLastDialySection = true;
        }, false);
    }

    /// <summary>
    /// 進入副本前-6.4關卡重置掉落物品
    /// </summary>
    public void SyncExtraRefreshLimitItem(int iSectionID, Action<int> iCallBack)
    {
        ExtraRefreshLimitItemPacket _packet = new ExtraRefreshLimitItemPacket();
        _packet.sectionID = iSectionID;
        Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate(RootPacket res)
        {
            // Only the normal section table is searched, so a special section gets the dialogs but
            // no local change.
            StageSectionData _section = GetSectionBySectionID(iSectionID);
            switch ((StageModule.eResetItemErrorCode)res.ExtraRefreshLimitItemRes.errorCode)
            {
                case StageModule.eResetItemErrorCode.DataError:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);
                    break;

                case StageModule.eResetItemErrorCode.NoAdd:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_can_not_reset), null);
                    break;

                case StageModule.eResetItemErrorCode.NoTimes:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_reset_full), null);
                    break;

                case StageModule.eResetItemErrorCode.NoDiamond:
                    // A lack of diamonds opens the diamond purchase window.
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                    break;

                case StageModule.eResetItemErrorCode.Success:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_reset_success), null);
                    if (_section != null)
                    {
                        foreach (var _item in res.ExtraRefreshLimitItemRes.costList)
                        {
                            // Costs are applied before the section fields are updated, and only
                            // when the section row exists.
                            Logic.SetToDataModule_ReturnDiff(_item);
                        }

                        _section.extraRefreshCount = res.ExtraRefreshLimitItemRes.extraRefreshCount;
                        _section.extraRefreshItem = new Item(res.ExtraRefreshLimitItemRes.extraRefreshCoin.itemID, res.ExtraRefreshLimitItemRes.extraRefreshCoin.itemAmount);
                        _section.extraRefreshCoin = _section.extraRefreshItem.amount;
                        // A successful reset clears the limited-drop count and takes the next
                        // reset price from the response. The cost is applied only when the section
                        // exists locally.
                        _section.limitItemCount = 0;
                    }
                    break;
            }
            // The caller gets the raw error code after any dialog has been opened.
            iCallBack(res.ExtraRefreshLimitItemRes.errorCode);
        }, false);
    }

    public void SyncFightingRequest(int iSectionID, Action<int> iCallBack)
    {
        FightingRequestPacket _packet = new FightingRequestPacket();
        _packet.sectionID = iSectionID;
        Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate (RootPacket res)
        {
            switch ((StageModule.eFightingResponseErrorCode)res.FightingResponseRes.errorCode)
            {
                case StageModule.eFightingResponseErrorCode.RequestItemNoEnough:
                    // This reads nowSection, not iSectionID, so the current selection must match
                    // the requested section. Item IDs map to the matching buy window, and other
                    // items show a not-enough dialog.
                    SpecialSectionData _specialData = GetSpecialSectionBySectionID(nowSection.sectionID);
                    // An energyItemRequir of -1 means the section needs no item, and in that case
                    // nothing is shown for this error.
                    if (_specialData != null && _specialData.energyItemRequir != -1)
                    {
                        Item _item = Singleton<ItemModule>.Ins.GetItem(_specialData.energyItemRequir);
                        // If the player holds enough of that item, the energy purchase window
                        // opens instead.
                        if (_item.amount < _specialData.energyCost)
                        {
                            // Three fixed item IDs open the coin, diamond and energy purchase
                            // windows. Any other item gets a dialog with its name.
                            switch (_specialData.energyItemRequir)
                            {
                                case 200000050:
                                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                                    break;

                                case 200000001:
                                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                                    break;

                                case 200000002:
                                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Energy);
                                    break;

                                default:
                                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                        string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_something_not_enought), _item.Name),
                                        null);
                                    break;
                            }
                        }
                        else
                        {
                            Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Energy);
                        }
                    }

                    break;

                case eFightingResponseErrorCode.ActivityAreaFinished:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), 
                                                       Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_activity_close), 
                                                       delegate()
                                                       {
                                                            // The activity view is marked for update from the
                                                            // dialog's callback, not at the moment the error
                                                            // arrives.
                                                            ActivityArea_UIVIew_New.IsNeedUpdate = true;
                                                       });
                    break;

                case eFightingResponseErrorCode.LvNotEnough:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_lv_not_enough), null);
                    break;

                case eFightingResponseErrorCode.DailyClose:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.daily_close), null);
                    break;

                case eFightingResponseErrorCode.TimesIsFull:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.times_is_full), null);
                    break;

                case eFightingResponseErrorCode.TeamError:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.team_error), null);
                    break;

                case eFightingResponseErrorCode.Fighting:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_already_in_battle), null);
                    break;

                case eFightingResponseErrorCode.DataError:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);
                    break;

                case eFightingResponseErrorCode.NoEnergy:
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Energy);
                    break;

                case eFightingResponseErrorCode.Success:
                    Debug.Log("可正常進入戰鬥");
                    // 存 Token
                    m_fightToken = res.FightingResponseRes.fightToken;
                    // The section of the battle is recorded on UIPreferecneModule before the scene
                    // changes.
                    Singleton<UIPreferecneModule>.Ins.StageToFight_SectionID = iSectionID;

                    // When no home scene object exists, an empty name is passed to the scene
                    // checks.
                    string _sceneName = string.Empty;
                    if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
                    {
                        _sceneName = Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name;
                    }

                    // The home scene is either deleted or hidden before battle. This is decided
                    // per section so the asset can be reused when the battle allows it.
                    if (Singleton<SceneModule>.Ins.isDeleteHomeSceneAsset_HomeToBattle(SceneModule.eBattleSectionType.Stage, iSectionID, _sceneName))
                    {
                        Singleton<SceneModule>.Ins.DeleteSceneObj(_sceneName); //刪除使用過的地圖
                    }
                    else
                    {
                        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
                        {
                            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
                        }
                    }                    

                    // This compares against m_lastSection, so it throws if last-section data was
                    // never synced.
                    bool _isLastSection = m_nowStageSection.sectionID == m_lastSection.sectionID;

                    List<RoleMain> _roleMainList = new List<RoleMain>();

                    // The battle team is built from the response, one RoleMain per battleClass
                    // entry, with its equipment.
                    for (int i = 0; i < res.FightingResponseRes.battleClass.Count; i++)
                    {
                        RoleMain _roleMain = res.FightingResponseRes.battleClass[i].roleClassData.ToRoleMainForBattle(res.FightingResponseRes.battleClass[i].equipClassDataList);

                        // Only a costume ID above 0 is set as the role's backup costume.
                        if (res.FightingResponseRes.battleClass[i].roleCostumeID > 0)
                        {
                            _roleMain.SetNowBackupCostume(res.FightingResponseRes.battleClass[i].roleCostumeID);
                        }

                        // The costume list is rebuilt from costumeClass for each role, so every
                        // role gets the same full set.
                        List<int> _costumeIDs = new List<int>();
                        if (res.FightingResponseRes.costumeClass != null)
                        {
                            foreach (CostumeClass _costumeClass in res.FightingResponseRes.costumeClass)
                            {
                                if (_costumeClass != null)
                                {
                                    _costumeIDs.Add(_costumeClass.costumeID);
                                }
                            }

                            if (_costumeIDs.Count > 0)
                            {
                                _roleMain.SetBackupAllCostumes(_costumeIDs);
                            }
                        }

                        //新增code: (for Prog.Destiny) 
                        List<int> activityDestinyList = new List<int>();
                        // Role and equipment destiny lists are joined into one list, and an empty
                        // list is still passed when both are missing.
                        if (res.FightingResponseRes.battleClass[i].roleDestiny != null && res.FightingResponseRes.battleClass[i].roleDestiny.Count > 0)
                        {
                            activityDestinyList.AddRange(res.FightingResponseRes.battleClass[i].roleDestiny);
                        }
                        if (res.FightingResponseRes.battleClass[i].equipDestiny != null && res.FightingResponseRes.battleClass[i].equipDestiny.Count > 0)
                        {
                            activityDestinyList.AddRange(res.FightingResponseRes.battleClass[i].equipDestiny);
                        }
                        _roleMain.SetActivityDestiny(activityDestinyList);                        

                        _roleMainList.Add(_roleMain);
                    }

                     // The team is reordered by RoleMainModule before being handed to the battle.
                     _roleMainList = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(_roleMainList);

                    // The ready screen is torn down before the battle starts so it is not left on
                    // the UI stack.
                    Destroy(Singleton<StageModule>.Ins.SectionGO);
                    Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>() { typeof(SectionReady_OB) });

                    // The last section ID is captured before battle. If a win moves m_lastSection,
                    // it differs from the value read in the callback, and that difference is how a
                    // newly unlocked section is detected.
                    int _tempLastSectionID = -1;
                    if (lastSection != null)
                    {
                        _tempLastSectionID = lastSection.sectionID;
                    }

                    // Both auto-open flags are cleared before the battle. The GoNext branch sets
                    // them again afterwards if needed.
                    Area_UIView_OB.IsNeedAutoOpenSection = false;
                    DailyMissionArea_OB.IsNeedAutoOpenSection = false;

                    Singleton<Battle>.Ins.PVE(iSectionID, m_fightToken, res.FightingResponseRes.rewardList, _roleMainList.ToArray(), delegate (GameObject iGameObject, bool iWinOrLose, BattleResult_UIView.eBattleResultBackType iType)
                        {
                            // The object the battle returns becomes the new home scene object.
                            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene = iGameObject;
                            // The furthest section is read again after the battle. A value that
                            // differs from _tempLastSectionID means the win advanced progress.
                            int _lastSectionID = -1;
                            if (lastSection != null)
                            {
                                _lastSectionID = lastSection.sectionID;
                            }

                            if (m_nowStageDifficulty != eStageDifficulty.Daily && m_nowStageDifficulty != eStageDifficulty.Activity)
                            {
                                // The area view refreshes only when the player wins the frontier
                                // section, that win advances progress, and a new area opened.
                                Area_UIView_OB.IsNeedUpdate = (iWinOrLose && iSectionID == _tempLastSectionID && _tempLastSectionID != _lastSectionID) && mIsOpenNewArea;
                                if (iWinOrLose)
                                {
                                    // The table row is changed directly, so every view of this
                                    // section sees Finish after a win.
                                    StageSectionData _section = GetSectionBySectionID(iSectionID);
                                    // On a first clear the refresh price is seeded from the first
                                    // StepTollSystemData row for the section's limitRefresh. A
                                    // missing row throws.
                                    if (_section.sectionState != (int)eSectionStateType.Finish)
                                    {
                                        StepTollSystemData _setting = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<StepTollSystemData>>(
                                                                        ExcelEnum.StepTollSystemData.storeID, _section.limitRefresh, true)[0];
                                        Item _extraItem = new Item(_setting.itemID.itemID, _setting.itemCost);
                                        _section.extraRefreshItem = _extraItem;
                                        _section.extraRefreshCount = 0;
                                        _section.extraRefreshCoin = _setting.itemCost;
                                    }
                                    _section.sectionState = (int)eSectionStateType.Finish;
                                    // The area row of the battle section receives the new stars
                                    // and chest states below.
                                    StageAreaData _areaData = GetStageAreaDataByAreaID(_section.areaID.areaID);

                                    if (mIsOpenNewArea)
                                    {
                                        // The area of the furthest section is promoted to NewOpen
                                        // if the player level meets its unlockLV.
                                        StageAreaData _data = GetStageAreaDataByAreaID(m_lastSection.areaID.areaID);
                                        if (_data.unlockLV <= Singleton<PlayerModule>.Ins.lv)
                                        {
                                            _data.areaState = (int)eAreaStateType.NewOpen;
                                        }
                                    }

                                    // The loop covers the section's star slots, and
                                    // BattleResultModule.Stars is indexed by the same slot number.
                                    for (int i = 0; i < _section.starCount.Count; i++)
                                    {
                                        // A star counts once per slot. A slot already earned is
                                        // never counted again, so allStar rises by at most one per
                                        // slot per battle.
                                        if (_section.starCount[i] <= 0 && Singleton<BattleResultModule>.Ins.Stars[i] > 0)
                                        {
                                            // For example, starCount [1,0,0] with battle stars
                                            // [1,1,0] sets slot 1 and raises allStar by one.
                                            _section.starCount[i] = 1;
                                            if (_areaData != null)
                                            {
                                                ++_areaData.allStar;
                                            }
                                        }
                                    }

                                    // Thresholds and counts are both read from _areaData, the area
                                    // of the battle section.
                                    if (_areaData.receiveStarReward[(int)eStarRewardType.CanReceive] != (int)eStarRewardType.EndReceive)
                                    {
                                        _areaData.receiveStarReward[(int)eStarRewardType.CanReceive] = _areaData.allStar >= _areaData.starCount1 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                                    }

                                    if (_areaData.receiveStarReward[(int)eStarRewardType.EndReceive] != (int)eStarRewardType.EndReceive)
                                    {
                                        _areaData.receiveStarReward[(int)eStarRewardType.EndReceive] = _areaData.allStar >= _areaData.starCount2 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                                    }

                                    if (_areaData.receiveStarReward[(int)eAreaStateType.Finish] != (int)eStarRewardType.EndReceive)
                                    {
                                        _areaData.receiveStarReward[(int)eAreaStateType.Finish] = _areaData.allStar >= _areaData.starCount3 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                                    }
                                }
                            }
                            else
                            {
                                if (iWinOrLose)
                                {
                                    //累加通過次數
                                    if (m_nowStageDifficulty == eStageDifficulty.Activity)
                                    {
                                        // Each Activity win raises passedCount on the selected
                                        // activity area, which lowers GetRemainCount.
                                        NowActiviyArea.ServerAreaData.passedCount++;
                                        ActivityArea_UIVIew_New.IsNeedUpdate = true;
                                    }

                                    SpecialSectionData _data = GetSpecialSectionBySectionID(iSectionID);
                                    // The special section row is marked Finish on a win, whatever
                                    // its earlier state.
                                    _data.sectionState = (int)eSectionStateType.Finish;

                                    StageAreaData _activityAreaData = null;
                                    // This reads m_areaDataList directly, which needs
                                    // GetAllAreaList to have run first.
                                    foreach (StageAreaData _areaData in m_areaDataList)
                                    {
                                        if (_areaData.areaID == _data.areaID.areaID)
                                        {
                                            _activityAreaData = _areaData;
                                            break;
                                        }
                                    }
                                    // 紀錄星星數
                                    for (int i = 0; i < _data.starCount.Count; i++)
                                    {
                                        // This uses the same one-star-per-slot rule as normal
                                        // sections, and it adds to the matching area row when one
                                        // exists.
                                        if (_data.starCount[i] <= 0 && Singleton<BattleResultModule>.Ins.Stars[i] > 0)
                                        {
                                            _data.starCount[i] = 1;
                                            if (_activityAreaData != null)
                                            {
                                                ++_activityAreaData.allStar;
                                            }
                                        }
                                    }
                                }
                            }

                            // The result screen's choice decides which views are destroyed and
                            // which flags are set before returning.
                            switch (iType)
                            {
                                case BattleResult_UIView.eBattleResultBackType.BackToMap:
                                    {
                                        Destroy(Singleton<StageModule>.Ins.EdetorGO);
                                        Destroy(Singleton<StageModule>.Ins.SectionGO);
                                        // Which team growth view is closed depends on
                                        // RPS_ProjectSettings.isVersion_OnlyCoBattle.
                                        if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
                                        {
                                            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>() { typeof(RoleGrowth_Team) });
                                        }
                                        else
                                        {
                                            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>() { typeof(CharacterGrowth_Steam_UIView) });
                                        }

                                        // Daily and Activity battles also close their own entry
                                        // views when returning to the map.
                                        if (m_nowStageDifficulty == eStageDifficulty.Daily)
                                        {
                                            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>() { typeof(DailyMissionArea_OB) });
                                        }
                                        // 特殊關卡特會專用
                                        else if (m_nowStageDifficulty == eStageDifficulty.Activity)
                                        {
                                            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>() { typeof(ActivityMain_UIView) });
                                        }
                                        // Loading is closed and auto-open is cleared, so the area
                                        // view opens without jumping to a section.
                                        Singleton<LoadingViewModule>.Ins.Loading(false);
                                        Area_UIView_OB.IsNeedAutoOpenSection = false;
                                        // After a new area opens, both sync flags are reset so the
                                        // next screen fetches fresh progress.
                                        if (mIsOpenNewArea)
                                        {
                                            ReSetIsGetLastSection();
                                            ReSetIsGetLastDialySection();
                                        }
                                        break;
                                    }

                                case BattleResult_UIView.eBattleResultBackType.DoAgain:
                                    // When replaying the frontier section, the selection is
                                    // re-pointed at the table entry. The selected section may have
                                    // been a converted copy.
                                    if (_isLastSection)
                                    {
                                        if (m_nowStageDifficulty == eStageDifficulty.Daily || m_nowStageDifficulty == eStageDifficulty.Activity)
                                        {
                                            m_nowDailySection = GetSpecialSectionBySectionID(iSectionID);
                                        }
                                        else
                                        {
                                            m_nowStageSection = GetSectionBySectionID(iSectionID);
                                        }
                                    }

                                    // After a new area opens, the sync flags are reset even on a
                                    // replay, so the next screen refetches progress.
                                    if(mIsOpenNewArea)
                                    {
                                        ReSetIsGetLastSection();
                                        ReSetIsGetLastDialySection();
                                    }
                                    break;

                                case BattleResult_UIView.eBattleResultBackType.GoNext:

                                    if (m_nowStageDifficulty == eStageDifficulty.Daily || m_nowStageDifficulty == eStageDifficulty.Activity)
                                    {
                                        // Daily stays put after GoNext, while Activity asks its
                                        // view to open the next section.
                                        if (m_nowStageDifficulty == eStageDifficulty.Daily)
                                        {
                                            DailyMissionArea_OB.IsNeedAutoOpenSection = false;
                                        }
                                        else
                                        { 
                                            // 特殊關卡完成後，選關時要自動向下一關卡前進
                                            ActivityArea_UIVIew_New.IsNeedAutoOpenSection = true;
                                        }

                                        Destroy(Singleton<StageModule>.Ins.EdetorGO);
                                        if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
                                        {
                                            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>() { typeof(RoleGrowth_Team) });
                                        }
                                        else
                                        {
                                            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>() { typeof(CharacterGrowth_Steam_UIView) });
                                        }
                                    
                                    }
                                    // 如果有開啟新關卡　則重讀解鎖的地區
                                    else
                                    { 
                                        // For normal stages, GoNext opens the next section only if
                                        // the win advanced progress.
                                        if (_tempLastSectionID != _lastSectionID)
                                        {
                                            Area_UIView_OB.IsNeedAutoOpenSection = true;
                                        }
                                        else
                                        {
                                            Area_UIView_OB.IsNeedAutoOpenSection = false;
                                        }
                                        Destroy(Singleton<StageModule>.Ins.EdetorGO);
                                        if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
                                        {
                                            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>() { typeof(RoleGrowth_Team) });
                                        }
                                        else
                                        {
                                            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>() { typeof(CharacterGrowth_Steam_UIView) });
                                        }

                                        if (mIsOpenNewArea)
                                        {
                                            ReSetIsGetLastSection();
                                            ReSetIsGetLastDialySection();
                                        }
                                    }
                                    // Every GoNext path ends by closing the loading screen.
                                    Singleton<LoadingViewModule>.Ins.Loading(false);
                                    break;

                                default:
                                    // Other result choices only close the loading screen.
                                    Singleton<LoadingViewModule>.Ins.Loading(false);
                                    break;
                            }
                        }, false);
                    break;

                default:
                    Logic.UniversalErrorCode((eErrorCodeType)res.FightingResponseRes.errorCode);
                    break;
            }
            // This runs once the switch ends for every code. On Success that is after Battle.PVE
            // returns, with no link to the battle result delegate.
            iCallBack(res.FightingResponseRes.errorCode);
        }, false);
    }

    public void SyncAllStageSectionByArea(int iRegionID, Action iCallBack)
    {
        // A region loaded once is never fetched again. Only the region reference is updated, and
        // nowStageDifficulty is not checked against the cache.
        if (mHasLoadRegionIDs.Contains(iRegionID))
        {
            m_nowRegion = GetAllRegionList().FirstOrDefault(region => region.regionID.Equals(iRegionID));
            if (iCallBack != null)
            {
                iCallBack();
            }
        }
        else
        {
            GetAllStageByDifficultyPacket _packet = new GetAllStageByDifficultyPacket();
            // The request uses the current difficulty, so set nowStageDifficulty before calling.
            _packet.difficultyType = (int)nowStageDifficulty;
            _packet.regionID = iRegionID;
            Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate(RootPacket res)
            {
                m_nowRegion = GetAllRegionList().FirstOrDefault(region => region.regionID.Equals(iRegionID));
                // The region is marked as loaded only when the response arrives, so two early
                // calls both send a request.
                mHasLoadRegionIDs.Add(iRegionID);
                List<SectionStateClass> _stateList = res.GetAllStageByDifficultyRes.sectionStateList;
                // Stars are summed per area from this response only. An area whose sections are
                // only partly listed gets a partial total.
                Dictionary<int, int> _nowAreaStar = new Dictionary<int, int>();

                for (int i = 0; i < _stateList.Count; i++)
                {
                    if (_stateList[i].sectionID == Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.TorturialSectionID))
                    {
                        continue;
                    }
                    StageSectionData _section = GetSectionBySectionID(_stateList[i].sectionID);
                    if (_section == null)
                    {
                        continue;
                    }
                    // For example, a starCount of [1,1,0] adds 2 to its area's total.
                    int _sumStar = 0;
                    foreach (int iStar in _stateList[i].starCount)
                    {
                        _sumStar += iStar;
                    }

                    if (!_nowAreaStar.ContainsKey(_section.areaID.areaID))
                    {
                        _nowAreaStar.Add(_section.areaID.areaID, _sumStar);
                    }
                    else
                    {
                        _nowAreaStar[_section.areaID.areaID] += _sumStar;
                    }

                    // These are the same section fields the other sync paths write. Here the
                    // refresh item is always built, even for an itemID of 0 or less.
                    _section.isSync = true;
                    _section.sectionState = _stateList[i].sectionState;
                    _section.starCount = _stateList[i].starCount;
                    _section.limitItemCount = _stateList[i].limitItemCount;
                    _section.mapBonusState = _stateList[i].mapBonusState;
                    _section.colorEgg = _stateList[i].colorEgg;
                    _section.extraRefreshCount = _stateList[i].extraRefreshCount;
                    _section.extraRefreshItem = new Item(_stateList[i].extraRefreshCoin.itemID, _stateList[i].extraRefreshCoin.itemAmount);
                    _section.extraRefreshCoin = _section.extraRefreshItem.amount;
                }

                foreach (var item in _nowAreaStar)
                {
                    StageAreaData _areaData = GetStageAreaDataByAreaID(item.Key);
                    int _star = item.Value;

                    if (_areaData != null)
                    {
                        // allStar is overwritten with the total from this response, not added to
                        // the old value.
                        _areaData.allStar = _star;

                        if (_areaData.receiveStarReward[(int)eStarRewardType.CanReceive] != (int)eStarRewardType.EndReceive)
                        {
                            _areaData.receiveStarReward[(int)eStarRewardType.CanReceive] = _star >= _areaData.starCount1 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                        }

                        if (_areaData.receiveStarReward[(int)eStarRewardType.EndReceive] != (int)eStarRewardType.EndReceive)
                        {
                            _areaData.receiveStarReward[(int)eStarRewardType.EndReceive] = _star >= _areaData.starCount2 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                        }

                        if (_areaData.receiveStarReward[(int)eAreaStateType.Finish] != (int)eStarRewardType.EndReceive)
                        {
                            _areaData.receiveStarReward[(int)eAreaStateType.Finish] = _star >= _areaData.starCount3 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                        }
                    }
                }

                // The callback is invoked without a null check in this path, unlike the cached
                // path above.
                iCallBack();
            }, false);
        }
    }

    /// <summary>
    /// 透過關卡編號取得該關卡的資料
    /// </summary>
    /// <param name="iSectionIDs"></param>
    /// <param name="iCallBack"></param>
    public void SyncTargetSectionContent(List<int> iSectionIDs, Action iCallBack)
    {
        // A null list ends at once with the callback and no request.
        if (iSectionIDs == null)
        {
            if (iCallBack != null)
            {
                iCallBack.Invoke();
            }
            return;
        }

        bool _needUpdate = false;
        List<int> _needGetSectionIDs = new List<int>();

        foreach (int _sectionID in iSectionIDs)
        {
            StageSectionData _stageSectionData = Singleton<StageModule>.Ins.GetSectionBySectionID(_sectionID);
            if (_stageSectionData == null)
            {
                // IDs missing from the table are dropped before the request is built.
                continue;
            }
            // Sections whose region was fully synced, or that were fetched before, are skipped.
            // Each ID is requested at most once per session.
            if (mHasLoadRegionIDs.Contains(_stageSectionData.areaID.regionID.regionID))
            {
                continue;
            }
            if (mHasLoadTargetSection.ContainsKey(_sectionID))
            {
                continue;
            }

            _needUpdate = true;
            _needGetSectionIDs.Add(_sectionID);
        }

        if (_needUpdate == false)
        {
            if (iCallBack != null)
            {
                iCallBack.Invoke();
            }
            return;
        }

        GetSectionLimitItemAmount _packet = new GetSectionLimitItemAmount();

        // Only sections that are not in a loaded region and not fetched before are sent, in one
        // request.
        _packet.sectionIDs.AddRange(_needGetSectionIDs);

        Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate (RootPacket iResPackt)
        {
            int _errorCode = iResPackt.GetSectionLimitItemAmountRes.errorCode;

            if (_errorCode == (int)eSectionItemLimit.Success)
            {
                foreach (SectionLimitItemAmountClass _amount in iResPackt.GetSectionLimitItemAmountRes.sectionLimitItemAmountClass)
                {
                    if (_amount != null)
                    {
                        // Add throws if the server returns a duplicate ID. Dictionary.Add rejects
                        // repeated keys.
                        mHasLoadTargetSection.Add(_amount.sectionID, _amount.amount);

                        StageSectionData _stageSectionData = Singleton<StageModule>.Ins.GetSectionBySectionID(_amount.sectionID);
                        // The server count is clamped to the table maximum. For example, an amount
                        // of 12 with limitItemMax 10 stores 10.
                        if (_amount.amount > _stageSectionData.limitItemMax)
                        {
                            // The limited-drop count is written on the table row itself, so
                            // screens showing this section read the clamped value.
                            _stageSectionData.limitItemCount = _stageSectionData.limitItemMax;
                        }
                        else
                        {
                            _stageSectionData.limitItemCount = _amount.amount;
                        }
                    }
                }

                // The callback runs only on success.
                if (iCallBack != null)
                {
                    iCallBack.Invoke();
                }
            }
            else if (_errorCode == (int)eSectionItemLimit.NotExist)
            {
                // On this and the next branch only a dialog is shown, and iCallBack is not
                // invoked.
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                   Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_cant_find_data),
                                   null);
            }
            else
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                   Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_undefine_code),
                                   null);
            }

        }, false);
    }

    /// <summary>
    /// 取得目前每日特殊區域及其挑戰次數
    /// </summary>
    /// <param name="iCallback"></param>
    public void SyncAreaByDifficulty(Action iCallback)
    {
        // Difficulty -1 with the special region asks for the daily special area. Only the first
        // returned area is used.
        GetAreaByDifficultyPacket _packet = new GetAreaByDifficultyPacket { difficultyType = -1, regionID = RPS_Const.SpecialRegionID };
        Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate (RootPacket _res)
        {
            // An empty area list leaves nowDailyArea and DailyCount as they were, and the callback
            // still runs.
            if (_res.GetAreaByDifficultyRes.areaStateList.Count > 0)
            {
                SpecialAreaData _data = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialAreaData>(ExcelEnum.SpecialAreaData.areaID, _res.GetAreaByDifficultyRes.areaStateList[0].areaID);
                Singleton<StageModule>.Ins.nowDailyArea = _data;
                // The daily count comes from the first listed area's clearCount, and
                // LastDailyCount subtracts it from arealimit.
                Singleton<StageModule>.Ins.DailyCount = _res.GetAreaByDifficultyRes.areaStateList[0].clearCount;
            }

            iCallback();
        }, false);
    }

    /// <summary>
    /// Examples: endTime -1 with weeks 0 gives None, endTime -1 with weeks 3 gives JustWeeks, a set
    /// endTime with weeks 0 gives JustActTime, and both set gives ShowAll.
    /// </summary>
    public eSpActTimeType GetShoweSpActTimeType(long _endTime, int _weeks)
    {
        //開啟時間、每周開啟時間都為不限制
        if (_endTime == -1 && _weeks <= 0)
        {
            return eSpActTimeType.None;
        }
        //每周開啟時間不限制
        else if (_endTime == -1 && _weeks > 0)
        {
            return eSpActTimeType.JustWeeks;
        }
        //開啟時間不限制
        else if (_endTime != -1 && _weeks <= 0)
        {
            return eSpActTimeType.JustActTime;
        }
        //開啟時間、每周開啟時間都限制
        else if (_endTime != -1 && _weeks > 0)
        {
            return eSpActTimeType.ShowAll;
        }
        else
        {
            return eSpActTimeType.None;
        }
    }

    /// <summary>
    /// Each day maps to its localized label. None and any value outside the listed days both give
    /// the special_None text.
    /// </summary>
    public string TargetWeekString(eWeekType iDay)
    {
        string _show = string.Empty;
        switch (iDay)
        {
            case eWeekType.None:
                _show = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.special_None);
                break;
            case eWeekType.Mon:
                _show = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.special_Mon);
                break;
            case eWeekType.Tue:
                _show = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.special_Tue);
                break;
            case eWeekType.Wed:
                _show = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.special_Wed);
                break;
            case eWeekType.Thu:
                _show = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.special_Thu);
                break;
            case eWeekType.Fri:
                _show = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.special_Fri);
                break;
            case eWeekType.Sat:
                _show = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.special_Sat);
                break;
            case eWeekType.Sun:
                _show = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.special_Sun);
                break;
            default:
                _show = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.special_None);
                break;
        }
        return _show;
    }

    /// <summary>
    /// This maps a special area ID to its member. SyncActivityArea rebuilds it, and
    /// GetDefActivityArea picks from it.
    /// </summary>
    Dictionary<int, ActivityAreaMember> mActivityAreaList = new Dictionary<int, ActivityAreaMember>();
    /// <summary>
    /// 全部特會副本
    /// </summary>
    public Dictionary<int, ActivityAreaMember> ActivityAreaList
    {
        get
        {
            return mActivityAreaList;
        }
    }

    public void SyncActivityArea(Action iCallBack)
    {
        GetAllActivityStage _packet = new GetAllActivityStage();
        Singleton<NetWorkModule>.Ins.SendPacket(_packet, delegate(RootPacket iResPackt)
            {
                if (mActivityAreaList == null)
                {
                    mActivityAreaList = new Dictionary<int, ActivityAreaMember>();
                }
                else
                {
                    // Clearing first drops areas that are missing from the newest response.
                    mActivityAreaList.Clear();
                }

                GetAllActivityStageRes _iResPackt = iResPackt.GetAllActivityStageRes;
                for (int i = 0; i < _iResPackt.areaStateList.Count; i++)
                {
                    // The list was just cleared, so this branch is hit only if the server repeats
                    // an area ID. Areas with no table entry are dropped.
                    if (mActivityAreaList.ContainsKey(_iResPackt.areaStateList[i].areaID))
                    {                        
                        mActivityAreaList[_iResPackt.areaStateList[i].areaID].ServerAreaData = _iResPackt.areaStateList[i];
                    }
                    else
                    {
                        ActivityAreaMember _ActivityArea = new ActivityAreaMember();

                        // A server area with no table row is skipped and never added.
                        SpecialAreaData _settings = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialAreaData>(ExcelEnum.SpecialAreaData.areaID, _iResPackt.areaStateList[i].areaID);
                        if (_settings != null)
                        {
                            _ActivityArea.ClientAreaData = _settings;
                            _ActivityArea.ServerAreaData = _iResPackt.areaStateList[i];

                            // The server's stars and chest list are written onto the shared table
                            // row, so other readers of that SpecialAreaData see them.
                            _ActivityArea.ClientAreaData.allStar = _iResPackt.areaStateList[i].areaStars;
                            _ActivityArea.ClientAreaData.receiveStarReward = _iResPackt.areaStateList[i].receiveStarReward;

                            if (_ActivityArea.ClientAreaData.receiveStarReward != null)
                            {
                                // Each tier is recomputed only if the server list is long enough.
                                // This path tolerates a short list where the other sync paths
                                // would throw.
                                if (_ActivityArea.ClientAreaData.receiveStarReward.Count > (int)eStarRewardType.CanReceive)
                                {
                                    if (_ActivityArea.ClientAreaData.receiveStarReward[(int)eStarRewardType.CanReceive] != (int)eStarRewardType.EndReceive)
                                    {
                                        _ActivityArea.ClientAreaData.receiveStarReward[(int)eStarRewardType.CanReceive] = _ActivityArea.ClientAreaData.allStar >= _ActivityArea.ClientAreaData.starCount1 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                                    }
                                }

                                if (_ActivityArea.ClientAreaData.receiveStarReward.Count > (int)eStarRewardType.EndReceive)
                                {
                                    if (_ActivityArea.ClientAreaData.receiveStarReward[(int)eStarRewardType.EndReceive] != (int)eStarRewardType.EndReceive)
                                    {
                                        _ActivityArea.ClientAreaData.receiveStarReward[(int)eStarRewardType.EndReceive] = _ActivityArea.ClientAreaData.allStar >= _ActivityArea.ClientAreaData.starCount2 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                                    }
                                }

                                if (_ActivityArea.ClientAreaData.receiveStarReward.Count > (int)eAreaStateType.Finish)
                                {
                                    if (_ActivityArea.ClientAreaData.receiveStarReward[(int)eAreaStateType.Finish] != (int)eStarRewardType.EndReceive)
                                    {
                                        _ActivityArea.ClientAreaData.receiveStarReward[(int)eAreaStateType.Finish] = _ActivityArea.ClientAreaData.allStar >= _ActivityArea.ClientAreaData.starCount3 ? (int)eStarRewardType.CanReceive : (int)eStarRewardType.Lock;
                                    }
                                }
                            }

                            // Members are keyed by the table row's areaID, which equals the server
                            // areaID used in the lookup.
                            mActivityAreaList.Add(_settings.areaID, _ActivityArea);
                        }
                    }
                }

                // Unlike SyncAreaByDifficulty, the callback here is checked for null.
                if (iCallBack != null)
                {
                    iCallBack();
                }

            }, false);
    }

    /// <summary>
    /// 取得預設要顯示的特會副本(在此設定開啟規則)
    /// </summary>
    /// <returns></returns>
    public ActivityAreaMember GetDefActivityArea()
    {
        // A null or empty list gives null, and callers must handle it.
        if (mActivityAreaList == null)
        { 
            return null;
        }

        if (mActivityAreaList.Count == 0)
        { 
            return null;
        }

        // A remembered selection is kept if it still exists after a resync. Otherwise the
        // highest-priority area wins, and ties go to dictionary order.
        if (NowActiviyArea != null && mActivityAreaList.ContainsKey(NowActiviyArea.ClientAreaData.areaID))
        {
            return NowActiviyArea;
        }

        // For example, priorities 3, 5 and 5 select the first of the two 5s in dictionary
        // enumeration order.
        int firstSelect = mActivityAreaList.Max(x => x.Value.ClientAreaData.priority);

        return mActivityAreaList.FirstOrDefault(x => x.Value.ClientAreaData.priority == firstSelect).Value;
    }

    //目前選擇好的特會副本(新介面DEMO)
    public ActivityAreaMember NowActiviyArea;
    // 已同步過的 關卡region list
    List<int> alreadySyncSectionList;
    /// <summary>
    /// 取得目前指定副本關卡
    /// </summary>
    /// <param name="iAreaID">指定活動副本</param>
    /// <param name="iCallBack"></param>
    public void GetActivitySectionByArea(int iAreaID, Action iCallBack)
    {
        // The list of synced areas is created on first use.
        if (alreadySyncSectionList == null)
        { 
            alreadySyncSectionList = new List<int>();
        }

        // A dirty flag forces a refetch and clears the whole cache once the response arrives, so
        // other areas refetch too.
        if (!IsActivitySectionDirty && alreadySyncSectionList.Contains(iAreaID))
        {
            if (iCallBack != null)
            {
                iCallBack();
            }
        }
        else
        {
            // SyncSectionByArea picks tables by m_nowStageDifficulty at response time, so Activity
            // must be current for this to fill the special rows.
            SyncSectionByArea(iAreaID, delegate()
                {
                    if (IsActivitySectionDirty)
                    {
                        alreadySyncSectionList.Clear();
                        IsActivitySectionDirty = false;
                    }
                    
                    // An area is added once, and a later dirty refetch clears the list before
                    // adding it again.
                    if (!alreadySyncSectionList.Contains(iAreaID))
                    {
                        alreadySyncSectionList.Add(iAreaID);
                    }
                    iCallBack();
                });
        }
    }

    /// <summary>
    /// 紀錄監控特會是否有資料髒掉所設置
    /// </summary>
    public bool IsActivitySectionDirty = true;

    /// <summary>
    /// 初始化已讀取過的特會關卡
    /// </summary>
    public void ClearActivitySectionTemp()
    {
        // This empties the synced-area cache but does not set IsActivitySectionDirty.
        if (alreadySyncSectionList == null)
        {
            alreadySyncSectionList = new List<int>();
        }
        else
        {
            alreadySyncSectionList.Clear();
        }
    }


    /// <summary>
    /// This keeps the ready UI instance. OpenSectionReadyUI creates it once and then reuses it.
    /// </summary>
    SectionReady_OB mSectionReady_OB_UI;

    /// <summary>
    /// 開啟準備出陣 UI，如果有就直接傳資料顯示
    /// </summary>
    /// <param name="iSectionData"></param>
    /// <param name="iObjects"></param>
    public void OpenSectionReadyUI(StageSectionData iSectionData, params object[] iObjects)
    {
        // Loading is turned on here and turned off in both branches below, once the section info
        // is shown.
        Singleton<LoadingViewModule>.Ins.Loading(true);

        // The ready UI is created once and reused. Its reference is kept after destruction only as
        // a Unity null, and the == null check still triggers re-creation.
        if (mSectionReady_OB_UI == null)
        {
            // Creation finishes through the callback, so the instance is stored only after the
            // prefab is ready.
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<SectionReady_OB>("Level_LevelClass_close", (iSectionReady) =>
            {
                mSectionReady_OB_UI = iSectionReady;
                mSectionReady_OB_UI.ShowSectionInfo(iSectionData, -1);

                // Tutorial triggers fire only on first creation and only for open sections.
                if (iSectionData.IsOpen)
                {
                    if (iSectionData.sectionID == 102000061)
                    {
                        Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000021, null, false);
                    }
                    else if (iSectionData.sectionID == 102000004)
                    {
                        Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000022, null, false);
                    }
                }
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }, iObjects);
        }
        else
        {
            // On reuse, iObjects is passed again through OnCreateUISend before the new section
            // info is shown.
            mSectionReady_OB_UI.OnCreateUISend(iObjects);
            mSectionReady_OB_UI.ShowSectionInfo(iSectionData, -1);
            Singleton<LoadingViewModule>.Ins.Loading(false);
        }
    }

    public void OpenSectionReadyUI(SpecialSectionData iSectionData, params object[] iObjects)
    {
        // A special section is converted to StageSectionData so that both overloads share one
        // display path.
        StageSectionData _data = new StageSectionData(iSectionData, true);
        OpenSectionReadyUI(_data, iObjects);
    }
}
