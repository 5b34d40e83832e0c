using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J48: login rewards (daily check-in): the login day from the server and the queue of check-in pop-ups built after
// the activity, banner, gift and pop-up settings requests; on the project's fake server VirtualPacket.
[Collection("engine")]
public class LoginRewardTests
{
    // A 7-day new-player check-in; one in-game banner, for the fake server's activity group 501000002 (the activity
    // relation names the banner table's type). Settings 86: the tables' "no data" mark.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n21|360|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n"
            + "86|-1|NULL|NULL|NULL┤\n99|60|NULL|NULL|NULL┤\n",
        ["LoginReWardNewPlayerData"] = "dayID┤\n1┤\n2┤\n3┤\n4┤\n5┤\n6┤\n7┤\n",
        ["GrowthCeremonyData"] = "count┤\n",
        ["ActivityIntervalRelationData"] = "activityDataID|excelFile|dataNummber┤\n1|InGameBannerData|3┤\n",
        ["InGameBannerData"] = "activityIntervalID┤\n501000002┤\n",
    };

    static LoginReWardModule BootOnFakeServer()
    {
        SettingsTables.LoadOnFakeServer(s_Tables);
        return Singleton<LoginReWardModule>.Ins;
    }

    static int QueueAfterLoginDay(LoginReWardModule rewards)
    {
        bool counted = false;
        rewards.RequestGetLoginRewardPacket(() => counted = true);
        EngineHost.Run(FrameLimit, () => counted);
        Assert.True(counted);
        rewards.AddLoginReWardPopUpView(null);
        return rewards.m_LoginReWardPopUpViewList.Count;
    }

    [Fact]
    public void The_server_counts_the_login_day_and_the_new_player_check_in_is_queued_only_within_its_days()
    {
        LoginReWardModule rewards = BootOnFakeServer();
        int queued = QueueAfterLoginDay(rewards);
        Assert.Equal(1, Singleton<PlayerModule>.Ins.loginDays);
        Assert.True(rewards.m_LoginReWardPopUpViewList.All(p => p.showState));

        // Day 8 of a 7-day check-in: only the new-player one drops out.
        Singleton<PlayerModule>.Ins.loginDays = 7;
        Assert.Equal(queued - 1, QueueAfterLoginDay(rewards));
        Assert.Equal(8, Singleton<PlayerModule>.Ins.loginDays);
    }
}
