using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Local notifications. TeldatiaLocalNotification.Schdule (run at the game login and by the settings switch)
// cancels the alarms it saved, then schedules each NotificationData row through the game's Android notification
// plugin, whose device side (AndroidDevice) keeps them; the game saves the ids of the repeating alarms and the
// first-login alarms' dates. This edition keeps notifications switched off, so from the start none is scheduled.
[Collection("engine")]
public class NotificationTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    const string AlarmIds = "NotificationModule";
    const string FirstLoginAlarms = "NotificationModule_ForFirstLogin";

    // groupID|id|title|message|systemId|type|value|time|repeat; types: 1 weekday, 2 day of month, 3 every n days,
    // 4 n-th day after the first start, 7 energy full, 8 training over.
    const string Header = "groupID|id|title|message|systemId|type|value|time|repeat┤\n";

    static void LoadAndSchedule(string rows, bool switchedOn, int loginDays = 1)
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: new Dictionary<string, string> { ["NotificationData"] = Header + rows }));
        EngineHost.Run(2);
        Singleton<NotificationModule>.Ins.Notifcation_State = switchedOn;
        Singleton<PlayerModule>.Ins.loginDays = loginDays;
        TeldatiaLocalNotification.Schdule();
    }

    static int ScheduledRepeating()
    {
        string ids = PlayerPrefs.GetString(AlarmIds, string.Empty);
        return ids == string.Empty ? 0 : ids.Split(',').Length;
    }

    [Fact]
    public void Each_row_is_scheduled_once_per_repeat_up_to_seven_and_blank_badly_timed_or_past_alarms_are_skipped()
    {
        EngineHost.Reset();
        LoadAndSchedule(
            "1|1|t|週一|0|1|1|20:00|3┤\n" +     // 3
            "1|2|t|每天|0|3|1|12:30|20┤\n" +    // at most 7
            "1|3|t|五號|0|2|5|09:00|0┤\n" +     // at least 1
            "1|4|t|-1|0|1|2|20:00|2┤\n" +       // no message: none
            "1|5|t|壞|0|1|3|xx|2┤\n" +          // no valid time: none
            "1|6|t|體力|0|7|0|NULL|1┤\n" +      // energy already full: none
            "1|7|t|訓練|0|8|0|NULL|1┤\n",       // no training running: none
            switchedOn: true);

        Assert.Equal(11, ScheduledRepeating());
        Assert.Equal(string.Empty, PlayerPrefs.GetString(FirstLoginAlarms, string.Empty));
        // The device holds them, the weekly ones a week apart.
        Assert.Equal(new[] { 3, 7, 1 }, new[] { "週一", "每天", "五號" }.Select(m => AndroidDevice.Notifications.Count(n => n.text == m)));
        long[] monday = AndroidDevice.Notifications.Where(n => n.text == "週一").Select(n => n.secondsFromNow).ToArray();
        Assert.Equal(7 * 24 * 3600, monday[1] - monday[0]);
    }

    [Fact]
    public void An_energy_full_alarm_waits_until_the_server_time_of_full_energy_whatever_the_device_clock_says()
    {
        EngineHost.Reset();
        LoadAndSchedule("1|6|t|體力|0|7|0|NULL|1┤\n", switchedOn: true);
        // The server's clock is an hour ahead of the device's; energy starts recovering now.
        Singleton<TimeModule>.Ins.SetServerTime(Utility.DateTimeToServerLong(DateTime.Now.AddHours(1)));
        Singleton<AutoRecoverModule>.Ins.TriggerRecover();
        Singleton<PlayerModule>.Ins.OnSettingEnergyNotification();

        double wait = (Singleton<PlayerModule>.Ins.GetNotificationTime_Energy() - Singleton<TimeModule>.Ins.ServerTime).TotalSeconds;
        Assert.InRange(AndroidDevice.Notifications.Single(n => n.text == "體力").secondsFromNow, wait - 2, wait + 2);
    }

    [Fact]
    public void From_the_start_this_edition_keeps_notifications_off_so_the_login_schedules_none_and_settings_offer_no_switch()
    {
        Scene.Home();
        Assert.False(Singleton<NotificationModule>.Ins.Notifcation_State);
        Assert.Empty(AndroidDevice.Notifications);

        Player.Tap("BigHead");
        Player.Tap("Btn_world");
        Assert.False(Child(UnityEngine.Object.FindObjectOfType<AccountInfo_UIView>(), "Btn_Notification").activeInHierarchy);
    }

    [Fact]
    public void A_first_login_alarm_is_dated_the_days_left_until_its_login_day_and_kept_apart_from_the_repeating_ids()
    {
        EngineHost.Reset();
        LoadAndSchedule("2|41|t|第七天|0|4|7|20:00|1┤\n2|42|t|第二天|0|4|2|20:00|1┤\n", switchedOn: true, loginDays: 3);

        // Day 7 is four days after the third login day; day 2 has passed.
        DateTime expected = DateTime.Parse(Singleton<TimeModule>.Ins.ServerTime.AddDays(4).ToString("yyyy-MM-dd") + " 20:00:00");
        Assert.Equal("41," + expected.Ticks, PlayerPrefs.GetString(FirstLoginAlarms, string.Empty));
        Assert.Equal(0, ScheduledRepeating());
    }
}
