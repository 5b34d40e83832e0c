using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Login rewards (daily check-in): after the home, the check-in views the code queues (an event's login reward, the
// new player's 7 days, the 15-day loop, the in-game banners), each marking today; the login day from the server and
// the queue built after the activity, banner, gift and pop-up settings requests; on the project's fake server
// VirtualPacket.
[Collection("engine")]
public class LoginRewardTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    // The check-in now open, once its claim's animation has played and its reward frame shows.
    static T Shown<T>() where T : MainUIBase
    {
        Player.Wait(90);
        T view = UnityEngine.Object.FindObjectOfType<T>();
        Assert.NotNull(view);
        return view;
    }

    // Closes the reward frame and the check-in: the home shows the next one the code queued.
    static void Close()
    {
        if (UnityEngine.Object.FindObjectOfType<Global_CongratulationGet_UIView>() != null) Player.Tap("black");
        Player.Tap("Close_Btn");
    }

    [Fact]
    public void After_the_home_each_check_in_the_code_queues_opens_in_turn_and_marks_today()
    {
        Home();
        Assert.Equal(1, Singleton<PlayerModule>.Ins.loginDays);

        // The fake server's two events' login rewards, claimed today: day 1 marked, its reward shown.
        LoginReWardActivity_Main_UIView login = Shown<LoginReWardActivity_Main_UIView>();
        Assert.Contains("Title_Text: 測試活動登入禮1", Player.Screen());
        Assert.Contains("message_content_Text: 恭喜獲得", Player.Screen());
        Assert.Single(login.GetComponentsInChildren<Transform>().Where(t => t.name == "select"));
        Close();
        Shown<LoginReWardActivity_Main_UIView>();
        Assert.Contains("Title_Text: 測試活動登入禮2", Player.Screen());
        Close();

        LoginReWardNewPlayer_Main_UIview newPlayer = Shown<LoginReWardNewPlayer_Main_UIview>();
        Assert.True(Child(Child(newPlayer, "Item_1").transform, "select").activeSelf);
        Assert.False(Child(Child(newPlayer, "Item_2").transform, "select").activeSelf);
        Close();

        LoginReWardLoop_Main_UIview loop = Shown<LoginReWardLoop_Main_UIview>();
        Assert.True(Child(Child(loop, "Item_1").transform, "select").activeSelf);
        Close();

        // The in-game banners of the open activity windows: their backend pictures can't be downloaded, so the
        // background stays blank.
        Global_MainUI_InGame_Banner banner = Shown<Global_MainUI_InGame_Banner>();
        Assert.Null(Child(banner, "Bg_root").GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Contains("Text: 前往召喚", Player.Screen());
    }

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
