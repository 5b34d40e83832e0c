using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J45: daily missions: the mission lists and their order, and claiming a reward; on the project's fake server
// VirtualPacket.
[Collection("engine")]
public class MissionTests
{
    // The missions the fake server reports. Daily (done/needed): ...01 1/1, ...02 1/3, ...03 3/5, ...07 1/1 claimed,
    // ...08 2/2; the sort column puts ...08 before ...01. The limited-time missions link to time group 1.
    // Settings 86: the tables' "no data" mark. Two VIP levels (a mission's VIP limit is checked against the player's).
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n21|360|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n"
            + "86|-1|NULL|NULL|NULL┤\n99|60|NULL|NULL|NULL┤\n",
        ["VipData"] = "vipLV|vipName|depiction|vipGiftReward|price|sellPrice|vipExp┤\n0|V0|d|NULL|0|0|100┤\n1|V1|d|NULL|0|0|1000┤\n",
        ["DailyMissionData"] = "dmID|misTitle|misDescription|misSubSorting|nextMisSub|icon|actionID|actionTarget|count|addPoint┤\n"
            + "249000001|登入|登入{0}次|2|NULL|i|a|t|1|10┤\n249000002|戰鬥|戰鬥{0}次|3|NULL|i|a|t|3|10┤\n"
            + "249000003|強化|強化{0}次|4|NULL|i|a|t|5|10┤\n249000007|抽卡|抽卡{0}次|5|NULL|i|a|t|1|10┤\n"
            + "249000008|掃蕩|掃蕩{0}次|1|NULL|i|a|t|2|10┤\n",
        ["MainMissionData"] = "mainMisID|misTitle|misDescription|mainMisSorting|nextMainMis|actionID|actionTarget|count┤\n"
            + "243000001|m|d|1|NULL|a|t|1┤\n243000008|m|d|2|NULL|a|t|1┤\n243000010|m|d|3|NULL|a|t|1┤\n"
            + "243000012|m|d|4|NULL|a|t|1┤\n243000014|m|d|5|NULL|a|t|1┤\n",
        ["ActiveMissionData"] = "dmID|timeGroup|misTitle|misDescription|misSubSorting|nextMisSub|icon|actionID|actionTarget|count|addPoint┤\n"
            + "255000001|1|r|d|1|NULL|i|a|t|1|0┤\n255000002|1|r|d|2|NULL|i|a|t|1|0┤\n255000007|1|r|d|3|NULL|i|a|t|1|0┤\n",
        ["ActivityMissionTimeData"] = "timeGroupID|startDate|endDate|startTime|endTime┤\n1|2020-01-01|2099-12-31|00:00:00|23:59:59┤\n",
        ["DataRelative"] = "ActiveMissionData|timeGroup|ActivityMissionTimeData|timeGroupID\n1|1|1\n",
    };

    static DailyMis_AchieveNetWorkModule BootOnFakeServer()
    {
        SettingsTables.LoadOnFakeServer(s_Tables);
        DailyMis_AchieveNetWorkModule missions = Singleton<DailyMis_AchieveNetWorkModule>.Ins;
        bool synced = false;
        missions.RequestDailyDataFormServer(() => synced = true);
        EngineHost.Run(FrameLimit, () => synced);
        Assert.True(synced);
        return missions;
    }

    [Fact]
    public void The_daily_list_puts_claimable_missions_first_then_the_nearest_to_done_then_the_claimed()
    {
        DailyMis_AchieveNetWorkModule missions = BootOnFakeServer();

        Assert.Equal(new[] { 249000008, 249000001, 249000003, 249000002, 249000007 }, missions.Lanrerel_DailyMission.Select(m => m.ID));
        Assert.Equal(new[] { true, true, false, false, false }, missions.Lanrerel_DailyMission.Select(m => m.IsCanReceive()));
        Assert.True(missions.Lanrerel_DailyMission.Last().IsCompleted());
        Assert.Equal(5, missions.Lanrerel_MainMission.Count);
        Assert.Equal(3, missions.Lanrerel_RestrictMission.Count);
    }

    [Fact]
    public void Claiming_a_mission_reward_puts_the_reward_in_the_bag_and_calls_back()
    {
        DailyMis_AchieveNetWorkModule missions = BootOnFakeServer();
        bool claimed = false;
        missions.RequestDailyReward(missions.Lanrerel_DailyMission[0], () => claimed = true);
        EngineHost.Run(FrameLimit, () => claimed);
        Assert.True(claimed);
        Assert.Equal(5000, Singleton<ItemModule>.Ins.GetItem(200000050).amount);
    }
}
