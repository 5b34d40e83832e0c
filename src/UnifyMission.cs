/*
 * Turns three kinds of mission setting rows (daily, main and active) into one read-only shape. The
 * list UI can then read ID, name, formatted description, points, rewards, VIP requirement, time
 * window and go-to target the same way for all three. Each constructor copies its source's fields.
 * The description is formatted with the mission's required count, and fields a source lacks keep
 * their defaults. A shared Empty instance gives a placeholder with ID -1, empty texts and an empty
 * reward list.
 */
using UnityEngine;  //using: 掛載 "Component" 類型的元件於 GameObject 上 
using System.Collections.Generic;
using System;   //using DateTime

public class UnifyMission
{
    public static UnifyMission Empty = new UnifyMission();

    List<OtherRewardData> m_list_RewardSetting;
    string m_misName;
    string m_misDescription;
    int m_misID;
    int m_count;
    int m_addPoint;
    int m_sort;
    int m_vip;
    bool m_isLively;
    DateTime m_startTime;
    DateTime m_endTime;
    SystemIDData m_goToSystem;      //把對應關係映射到靜態資源中
    /// <summary>
    /// The array is kept as given, not copied.
    /// </summary>
    int[] m_arr_goToParameter;     //這個int陣列是需要跳過去的系統要使用的情報，每個系統會使用不同的參數，【這邊是之後要加入其他系統時的設計】

    public UnifyMission(DailyMissionData iDailySetting)
    {
        this.m_misID = iDailySetting.dmID;
        this.m_count = iDailySetting.count;
        this.m_addPoint = iDailySetting.addPoint;
        this.m_misName = iDailySetting.misTitle;
        // m_count is set before this line, because Count reads it to fill {0} in the description.
        // For example, "Win {0} battles" with count 3 becomes "Win 3 battles".
        this.m_misDescription = string.Format(iDailySetting.misDescription, Count);     // Text_mission
        this.m_list_RewardSetting = iDailySetting.reward;
        this.m_sort = iDailySetting.misSubSorting;
        this.m_vip = iDailySetting.missionVIPRequie;
        // Only activeMissionType 1 counts as lively.
        this.m_isLively = (iDailySetting.activeMissionType == 1);
        // Daily missions have no time window, so both ends stay at default(DateTime).
        this.m_startTime = m_endTime = default(DateTime);
        this.m_goToSystem = iDailySetting.goTo;
        this.m_arr_goToParameter = iDailySetting.goToParameter;
    }

    public UnifyMission(MainMissionData iMainSetting)
    {
        // Main missions leave m_vip at 0 and m_isLively false, because their setting row supplies
        // neither.
        this.m_misID = iMainSetting.mainMisID;
        this.m_count = iMainSetting.count;
        this.m_addPoint = int.MaxValue; //給極限值，大到怎樣都會領到。
        this.m_misName = iMainSetting.misTitle;
        this.m_misDescription = string.Format(iMainSetting.misDescription, Count);       // Text_mission
        this.m_list_RewardSetting = iMainSetting.reward;
        this.m_sort = iMainSetting.mainMisSorting;
        this.m_startTime = m_endTime = default(DateTime);
        this.m_goToSystem = iMainSetting.goTo;
        this.m_arr_goToParameter = iMainSetting.goToParameter;
    }

    public UnifyMission(ActiveMissionData iActiveSetting)
    {
        this.m_misID = iActiveSetting.dmID;
        this.m_count = iActiveSetting.count;
        this.m_addPoint = iActiveSetting.addPoint;
        this.m_misName = iActiveSetting.misTitle;
        this.m_misDescription = string.Format(iActiveSetting.misDescription, Count);     // Text_mission
        this.m_list_RewardSetting = iActiveSetting.reward;
        this.m_sort = iActiveSetting.misSubSorting;
        this.m_vip = iActiveSetting.missionVIPRequie;
        this.m_isLively = (iActiveSetting.activeMissionType == 1);
        // Only active missions carry a real start and end time, taken from their time group.
        this.m_startTime = iActiveSetting.timeGroup.DateTime_Start;     //開始
        this.m_endTime = iActiveSetting.timeGroup.DateTime_End;     //結束
        this.m_goToSystem = iActiveSetting.goTo;
        this.m_arr_goToParameter = iActiveSetting.goToParameter;
    }

    /// <summary>
    /// Private, so the only placeholder is Empty. Its goto target and parameter array stay null,
    /// and its count, points, sort and VIP stay 0.
    /// </summary>
    UnifyMission()
    {
        this.m_misID = -1;
        this.m_misName = this.m_misDescription = string.Empty;
        this.m_list_RewardSetting = new List<OtherRewardData>(0);
        this.m_startTime = this.m_endTime = default(DateTime);
    }


    public int ID { get { return this.m_misID; } }

    public int Count { get { return this.m_count; } }

    public int AddPoint { get { return this.m_addPoint; } }

    public int VipReq { get { return this.m_vip; } }

    public int Sort { get { return this.m_sort; } }

    public string Name { get { return this.m_misName; } }

    public string Description { get { return this.m_misDescription; } }

    /// <summary>
    /// Returns the source row's list itself, so changing it changes the setting data.
    /// </summary>
    public List<OtherRewardData> List_RewardSetting { get { return this.m_list_RewardSetting; } }

    public bool IsLively { get { return this.m_isLively; } }

    public SystemIDData GoToOtherSys { get { return m_goToSystem; } }

    public int[] GoToParameter { get { return m_arr_goToParameter; } }

    public DateTime DateTime_Start { get { return this.m_startTime; } }

    public DateTime DateTime_End { get { return this.m_endTime; } }
}
