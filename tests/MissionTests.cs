/*
 * Checks the daily, main and limited-time missions and the achievements against the fake server,
 * in two ways. BootOnFakeServer loads s_Tables and syncs the mission data directly, so a test can
 * read the module's lists. The home-screen tests open the views from their buttons inside a
 * FromTheHome.Start scope instead. They follow claims by counting active Btn_Receive buttons and
 * by reading Coins before and after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// Daily missions and achievements: the mission lists and their order; from the home's task and achievement
// buttons, the missions' pages, claiming their rewards, the achievements and an achievement's broadcast; on the
// project's fake server VirtualPacket.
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

    /// <summary>
    /// Loads the tables, asks the server for the mission data and runs engine frames until the
    /// reply's callback fires or FrameLimit is reached. The assert makes a missing reply fail here
    /// rather than later as an empty or unsorted list.
    /// </summary>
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

        // Claimable first, by sort column: ...08 (2/2, sort 1) then ...01 (1/1, sort 2). Next
        // comes the nearest to done: ...03 at 3/5 = 0.6 before ...02 at 1/3 ≈ 0.33. The claimed
        // ...07 comes last.
        Assert.Equal(new[] { 249000008, 249000001, 249000003, 249000002, 249000007 }, missions.List_DailyMission.Select(m => m.ID));
        // Mission ...07 is done but already claimed, so only the first two are claimable.
        Assert.Equal(new[] { true, true, false, false, false }, missions.List_DailyMission.Select(m => m.IsCanReceive()));
        // The last mission counts as completed, not as claimable, which is what puts it at the
        // end.
        Assert.True(missions.List_DailyMission.Last().IsCompleted());
        // One entry for each of the five MainMissionData rows.
        Assert.Equal(5, missions.List_MainMission.Count);
        // All three ActiveMissionData rows link to time group 1, whose window covers the run.
        Assert.Equal(3, missions.List_RestrictMission.Count);
    }

    /// <summary>
    /// Read fresh on each access, so a value taken before a claim can be compared with one taken
    /// after.
    /// </summary>
    static int Coins { get { return Singleton<ItemModule>.Ins.GetItem(200000050).amount; } }

    /// <summary>
    /// Inactive children are excluded, so a mission whose claim button has been hidden no longer
    /// counts.
    /// </summary>
    static int Claimable(Component view)
    {
        return view.GetComponentsInChildren<Transform>(false).Count(t => t.name == "Btn_Receive");
    }

    [Fact]
    public void The_task_button_lists_the_missions_and_a_claim_gives_the_reward_and_leaves_the_mission_taken()
    {
        // Each home-screen test runs inside this scope, which is disposed when the block ends.
        using (FromTheHome.Start())
        {
            DailyMission_UIView missions = FromTheHome.Open<DailyMission_UIView>("Task_Btn");
            List<string> texts = FromTheHome.Texts(missions);
            Assert.Contains("每日登入", texts);
            Assert.Contains("登入遊戲1次", texts);
            Assert.Contains("3/5", texts);
            // Two of the fake server's daily missions are done and not yet claimed.
            Assert.Equal(2, Claimable(missions));

            int coins = Coins;
            Player.Tap("Btn_Receive");
            // Waits for the reward frame to appear before its texts and the coin total are
            // checked.
            Global_CongratulationGet_UIView got = FromTheHome.Until<Global_CongratulationGet_UIView>();
            Assert.Contains("x5000", FromTheHome.Texts(got));
            Assert.Equal(coins + 5000, Coins);
            // Closing the reward asks the server for the missions again: the claimed one is taken.
            Player.Tap("black");
            // Both conditions are needed: the frame must be gone, and the server's fresh mission
            // list must have arrived to drop the count to 1.
            EngineHost.Run(FrameLimit, () => Paced(FromTheHome.Find<Global_CongratulationGet_UIView>() == null && Claimable(missions) == 1));
            Assert.Equal(1, Claimable(missions));

            // Claim all takes the rest.
            Player.Tap("Btn_Allreceive");
            Player.Tap("black");
            EngineHost.Run(FrameLimit, () => Paced(FromTheHome.Find<Global_CongratulationGet_UIView>() == null && Claimable(missions) == 0));
            Assert.Equal(0, Claimable(missions));
            // Two claims of 5000 each: the single claim, then the remaining mission through claim
            // all.
            Assert.Equal(coins + 10000, Coins);
        }
    }

    [Fact]
    public void The_main_and_limited_time_tabs_show_their_missions()
    {
        using (FromTheHome.Start())
        {
            DailyMission_UIView missions = FromTheHome.Open<DailyMission_UIView>("Task_Btn");
            Player.Tap("Btn_Main");
            Assert.Contains("初出茅廬", FromTheHome.Texts(missions));
            Assert.DoesNotContain("每日登入", FromTheHome.Texts(missions));
            // The main tab's list has its own claimable missions, two of them, independent of the
            // daily list.
            Assert.Equal(2, Claimable(missions));

            Player.Tap("Btn_Limmit");
            Assert.Contains("限時登入", FromTheHome.Texts(missions));
            Assert.Contains("活動期間冒險5次", FromTheHome.Texts(missions));
            // No limited-time mission is done, so none shows a claim button.
            Assert.Equal(0, Claimable(missions));
        }
    }

    [Fact]
    public void The_achievement_button_shows_each_groups_progress_and_a_groups_detail_its_achievements()
    {
        using (FromTheHome.Start())
        {
            Achievment_UIView achievements = FromTheHome.Open<Achievment_UIView>("Achievement_Btn");
            List<string> texts = FromTheHome.Texts(achievements);
            Assert.Contains("冒險", texts);
            Assert.Contains("冒險新手", texts);
            // A group's progress is shown as done achievements over the group's total.
            Assert.Contains("1/2", texts);
            Assert.Contains("連戰連勝", texts);
            Assert.DoesNotContain("贏得5場戰鬥", texts);

            // The topmost group's detail (the later of the two): its one achievement, done.
            Player.Tap("Btn_detail");
            texts = FromTheHome.Texts(achievements);
            Assert.Contains("贏得5場戰鬥", texts);
            Assert.Contains("5/5", texts);
            Assert.DoesNotContain("通過10個關卡", texts);
        }
    }

    [Fact]
    public void An_achievement_done_broadcast_shows_the_achievement_on_the_congratulation_frame()
    {
        using (FromTheHome.Start())
        {
            // Turned on before the packet is injected, so the broadcast module is in its showing
            // state when the broadcast arrives.
            Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = true;
            // The packet is fed to the network module as if it had come from the server. Its subID
            // picks the achievement that the frame should name.
            Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket
            {
                packetID = (int)ePacketFormat_RPS.Broadcast_AchievementSysDoneBC,
                AchievementSysDoneBC = new AchievementSysDoneBC { subID = 245000002 },
            });
            // (Not waiting for the loading view: the home does not hide it yet.)
            Global_Congratulation_UIView frame = FromTheHome.Until<Global_Congratulation_UIView>(
                f => FromTheHome.Texts(f).Contains("通過10個關卡"));
            Assert.Contains("通過10個關卡", FromTheHome.Texts(frame));
        }
    }
}
