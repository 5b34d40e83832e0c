using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// The activities hub from the home's Food_Btn (CallSystem(ExtraEnergy)): its tabs and the energy feast (BBQ), a meal
// answered by the project's fake server VirtualPacket; the feast broadcast with its meal mode, time windows and red
// dots; the home banners from the fake server, cached for ten minutes.
[Collection("engine")]
public class ActivityTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    static int Energy { get { return Singleton<ItemModule>.Ins.GetItem(200000002).amount; } }

    [Fact]
    public void The_feast_tab_opens_from_the_home_and_a_meal_alone_grants_its_energy()
    {
        Home();
        Player.Tap("Food_Btn");
        // The hub with the feast's tab and sub view: a free meal alone, and the fake server's friends listed.
        string hub = Player.Screen();
        foreach (string shown in new[] { "ActivityMain_UIView (Activity_Main(Clone))", "BBQSystemMain_UIView (ActivityEat(Clone))",
            "Text: 體力補給", "Free_Eat_Text: 免費開動", "Get_Text: 獲得30體力", "name_Text: 好友10" })
            Assert.Contains(shown, hub);
        int energy = Energy;

        Player.Tap("Btn_Eat");
        Assert.Equal(energy + 30, Energy);
        Assert.Contains("chip_Text_NormalNum: x30", Player.Screen());
    }

    [Fact]
    public void A_meal_with_friends_grants_the_menus_energy_and_each_friends_share_for_its_price()
    {
        Home();
        Player.Tap("Food_Btn");
        Singleton<ItemModule>.Ins.SetItemAmmount(-1, 200000002, 1000);
        int diamonds = Singleton<ItemModule>.Ins.GetItem(200000001).amount;

        // A friend's row takes a seat: the two diners' menu; invite-all fills the four seats: the five diners' menu.
        Player.Tap("bg");
        Assert.Contains("Eat_NumText: 10\n  Eat_Text: 開動\n  Get_Text: 獲得40體力", Player.Screen());
        Player.Tap("Btn_invitation_on");
        Assert.Contains("Eat_NumText: 40\n  Eat_Text: 開動\n  Get_Text: 獲得70體力", Player.Screen());

        // The menu's 70 and 10 for each of the four friends, for 40 diamonds.
        Player.Tap("Btn_Eat");
        Assert.Equal(1000 + 110, Energy);
        Assert.Equal(diamonds - 40, Singleton<ItemModule>.Ins.GetItem(200000001).amount);
        Assert.Contains("chip_Text_NormalNum: x110", Player.Screen());
    }

    [Fact]
    public void At_the_energy_cap_a_meal_is_refused_with_the_codes_message()
    {
        Home();
        Player.Tap("Food_Btn");
        Singleton<ItemModule>.Ins.SetItemAmmount(-1, 200000002, RPS_Const.ENERGYMAXVALUE);
        Player.Tap("Btn_Eat");
        Assert.Equal("體力已達上限100000，無法再獲得體力。", DialogText());
        Assert.Equal(RPS_Const.ENERGYMAXVALUE, Energy);
    }
    static NetWorkModule BootOnFakeServer()
    {
        SettingsTables.LoadOnFakeServer();
        return Singleton<NetWorkModule>.Ins;
    }

    static RootPacket FeastBroadcast(int eventDeadlineID)
    {
        BBQGetEventListBC feast = new BBQGetEventListBC { eventDeadlineID = eventDeadlineID };
        feast.activityIntervalDataList.Add(new ActivityIntervalDataClass { groupID = 501000001, startDateTime = 10, endDateTime = 20 });
        feast.activityIntervalDataList.Add(new ActivityIntervalDataClass { groupID = 501000002, startDateTime = 30, endDateTime = 40 });
        return new RootPacket { packetID = (int)ePacketFormat_RPS.Broadcast_BBQGetEventListBC, BBQGetEventListBC = feast };
    }

    [Fact]
    public void The_feast_broadcast_sets_the_meal_mode_its_time_window_and_the_energy_red_dots()
    {
        NetWorkModule net = BootOnFakeServer();
        ActivityModule activities = Singleton<ActivityModule>.Ins;
        RedDotModule redDots = Singleton<RedDotModule>.Ins;
        Singleton<BroadcastResNetWorkModule>.Ins.isEnableBroadcast = true;

        // Deadline id 0: a meal by the clock, in the first window; the feast and the activities hub show a dot.
        net.OnReceive_Virtual_RootPacket(FeastBroadcast(0));
        EngineHost.Run(30, () => redDots.IsNeedRedDot_HomePage(eSystemIDData.ExtraEnergy));
        Assert.True(activities.GetEatBBQStatic());
        Assert.Equal(501000001, activities.GetBBQTimeData().groupID);
        Assert.True(redDots.IsNeedRedDot_HomePage(eSystemIDData.ExtraEnergy));
        Assert.True(redDots.IsNeedRedDot_HomePage(eSystemIDData.Activity));
        Assert.Equal((int)eRedDotState.On, activities.GetActivityRedDotValue((int)eActivityType.Eat, 1));

        // Deadline id 1: a meal for energy, in the second window; the dots go.
        net.OnReceive_Virtual_RootPacket(FeastBroadcast(1));
        EngineHost.Run(30, () => !redDots.IsNeedRedDot_HomePage(eSystemIDData.ExtraEnergy));
        Assert.False(activities.GetEatBBQStatic());
        Assert.Equal(501000002, activities.GetBBQTimeData().groupID);
        Assert.False(redDots.IsNeedRedDot_HomePage(eSystemIDData.ExtraEnergy));
        Assert.False(redDots.IsNeedRedDot_HomePage(eSystemIDData.Activity));
    }

    // A broadcast for an activity that runs under another deadline id adds its record and leaves the other one as it was.
    [Fact]
    public void An_activity_broadcast_with_a_new_deadline_id_keeps_the_record_of_the_other_one()
    {
        NetWorkModule net = BootOnFakeServer();
        ActivityModule activities = Singleton<ActivityModule>.Ins;
        Singleton<BroadcastResNetWorkModule>.Ins.isEnableBroadcast = true;
        SystemActivitiesClass first = new SystemActivitiesClass { activityID = (int)eActivityType.GrownUp, event_deadline_id = 1, startDateTime = 10, endDateTime = 20 };
        activities.setSystemActivitiesList(new List<SystemActivitiesClass> { first });

        SystemActivitiesClass second = new SystemActivitiesClass { activityID = (int)eActivityType.GrownUp, event_deadline_id = 2, startDateTime = 30, endDateTime = 40 };
        net.OnReceive_Virtual_RootPacket(new RootPacket { packetID = (int)ePacketFormat_RPS.Broadcast_SystemActivitiesBC, SystemActivitiesBC = new SystemActivitiesBC { sysActClass = second } });
        EngineHost.Run(30, () => activities.m_systemActivitiesList.Count == 2);

        Assert.Equal(new[] { 1, 2 }, activities.m_systemActivitiesList.Select(a => a.event_deadline_id));
        Assert.Equal(20L, first.endDateTime);
    }

    [Fact]
    public void Home_banners_come_from_the_server_are_kept_ten_minutes_then_fetched_again()
    {
        BootOnFakeServer();
        // The home asks for the player's settings first (the banners leave out the LINE@ one once it is set).
        bool settings = false;
        Singleton<PlayerModule>.Ins.RequestPlayerSettings(() => settings = true);
        EngineHost.Run(FrameLimit, () => settings);
        BannerModule banners = Singleton<BannerModule>.Ins;
        List<HomeBannerClass> first = null;
        banners.GetHomeBannerList(list => first = list);
        EngineHost.Run(FrameLimit, () => first != null);
        Assert.Equal(Enumerable.Range(1, 9), first.Select(b => b.id));

        // Within ten minutes the kept list answers at once.
        List<HomeBannerClass> again = null;
        EngineHost.Run(60, () => false, 5f);
        banners.GetHomeBannerList(list => again = list);
        Assert.Same(first, again);

        // After them the server is asked again.
        EngineHost.Run(200, () => false, 5f);
        List<HomeBannerClass> refreshed = null;
        banners.GetHomeBannerList(list => refreshed = list);
        Assert.Null(refreshed);
        EngineHost.Run(FrameLimit, () => refreshed != null);
        Assert.NotSame(first, refreshed);
        Assert.Equal(9, refreshed.Count);
    }

    [Fact]
    public void A_banner_shows_between_its_dates_and_a_date_that_is_no_date_leaves_that_side_open()
    {
        BootOnFakeServer();
        BannerModule banners = Singleton<BannerModule>.Ins;
        DateTime now = Singleton<TimeModule>.Ins.ServerTime;
        Func<DateTime, string> text = d => d.ToString("yyyy-MM-dd HH:mm:ss");

        Assert.True(banners.IsBannerOpenTime(new HomeBannerClass { bannerStartDate = text(now.AddDays(-1)), bannerEndDate = text(now.AddDays(1)) }));
        Assert.False(banners.IsBannerOpenTime(new HomeBannerClass { bannerStartDate = text(now.AddDays(1)), bannerEndDate = text(now.AddDays(2)) }));
        Assert.False(banners.IsBannerOpenTime(new HomeBannerClass { bannerStartDate = text(now.AddDays(-2)), bannerEndDate = text(now.AddDays(-1)) }));
        Assert.True(banners.IsBannerOpenTime(new HomeBannerClass { bannerStartDate = "-1", bannerEndDate = "-1" }));
        Assert.False(banners.IsBannerOpenTime(new HomeBannerClass { bannerStartDate = "-1", bannerEndDate = text(now.AddDays(-1)) }));
    }
}
