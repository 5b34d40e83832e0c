/*
 * Turns the notification rows from the settings module into scheduled device notifications.
 * RefreshLocalNotification cancels everything already scheduled. If notifications are switched on,
 * ScheduleLocalNotification works out dates per row type on server time and collects AlarmInfo
 * entries. PushNotification converts each date into seconds from that same time, schedules it
 * through the Android bridge defined in this project, and saves the returned ids to PlayerPrefs
 * for the next cancel. Start-next rows are kept apart as id and ticks pairs and are left out of
 * that id list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

using Teldatia;
/// <summary>
/// 使用u3d本地通知功能
/// </summary>
public static class TeldatiaLocalNotification
{
    #region define

    //定義推播型態
    public enum NotificationType
    {
        /// <summary>
        /// data.type is compared with these values cast to int, so their order fixes which stored
        /// number means which type.
        /// </summary>
        none,
        week_day,
        month_day,
        today_next,
        start_next,
        skill_full,
        month_card,
        Energy_full,
        TrainingOver
    }
    public class AlarmInfo
    {
        public DateTime alarmDate;
        public string alarmMsg = string.Empty;
        /// <summary>
        /// Marks start-next alarms, whose ids are kept out of the list saved under KEY.
        /// </summary>
        public bool firstLogin;
    }
    /// <summary>
    /// PlayerPrefs key for the comma-separated ids from the last scheduling run.
    /// </summary>
    private const string KEY = "NotificationModule";
    /// <summary>
    /// PlayerPrefs key for start-next entries, each written as "id,ticks".
    /// </summary>
    private const string KEY_FIRSTLOGIN = "NotificationModule_ForFirstLogin";

    #endregion

    #region function

    /// <summary>
    /// 刷新所有推播
    /// </summary>
    public static void Schdule()
    {
        //stage 1 : 取消所有推播
        //stage 2 : 讀取最新推播表
        //stage 3 : 推播
        RefreshLocalNotification();
    }

    /// <summary>
    /// 取消所有local push
    /// </summary>
    public static void CancelAllLocalNotifications()
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        //清除舊版推播
        string[] notificationId = GetNotificationIdForAndroid();

        if (notificationId != null)
        {
            for (int i = 0; i < notificationId.Length; i++)
            {
                // Cancels each id saved by the last PushNotification. The cancel-all that follows
                // also clears start-next alarms, whose ids were never saved.
                Teldatia.EtceteraAndroid.cancelNotification(int.Parse(notificationId[i]));
            }
        }

        //清除新版推播
        Prime31.EtceteraAndroid.cancelAllNotifications();
    }

    /// <summary>
    /// 取消所有local push
    /// </summary>
    public static void CancelAllLocalNotificationsForReset()
    {
        // Same steps as CancelAllLocalNotifications, except the final cancel-all goes through the
        // bridge class in this project rather than the other EtceteraAndroid class.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        //清除舊版推播
        string[] notificationId = GetNotificationIdForAndroid();

        if (notificationId != null)
        {
            for (int i = 0; i < notificationId.Length; i++)
            {
                Teldatia.EtceteraAndroid.cancelNotification(int.Parse(notificationId[i]));
            }
        }

        //清除新版推播
        Teldatia.EtceteraAndroid.cancelAllNotifications();
    }

    /// <summary>
    /// 刷新本地端推播
    /// </summary>
    public static void RefreshLocalNotification()
    {
        // When notifications are switched off, existing ones are cancelled and nothing new is
        // scheduled.
        if (!Singleton<NotificationModule>.Ins.Notifcation_State)
        {
            CancelAllLocalNotifications();
            return;
        }

        // Cancelling first keeps each refresh from adding a second copy of every alarm.
        CancelAllLocalNotifications();

        var notificationList = Singleton<SettingsModule>.Ins.GetSettingsData<NotificationData>();

        ScheduleLocalNotification(notificationList.ToArray());
    }

    /// <summary>
    /// 排程推播
    /// </summary>
    /// <param name="notificationData"></param>
    static void ScheduleLocalNotification(NotificationData[] notificationData)
    {
        List<AlarmInfo> alarmInfoList = new List<AlarmInfo>();
        // Every date is computed from this one server time, and the same value is later subtracted
        // to get the delays.
        DateTime now = Singleton<TimeModule>.Ins.ServerTime;
        List<string> firstLoginMessageList = new List<string>();

        foreach (var data in notificationData)
        {
            //驗證時間格式
            if (IsDataTimeStringType(data))
            {
                // Only types that carry a clock time in data.time are checked; rows that fail the
                // check are skipped.
                if (!IsValidTime(data.time))
                {
                    continue;
                }
            }

            DateTime startDateTime = now;
            string startDateTimeStr = string.Empty;
            DateTime tempStartDateTime = now;

            if (IsDataTimeStringType(data))
            {
                // Example: a week_day row with value 3 on a Monday gives Wednesday's date, and
                // time "20:30" makes "yyyy-MM-dd 20:30:00", which is parsed back into a DateTime.
                startDateTimeStr = string.Format("{0} {1}:00", GetStartDateTime(startDateTime, data).ToString("yyyy-MM-dd"), data.time);
                tempStartDateTime = DateTime.Parse(startDateTimeStr);
            }
            else
            {
                // Skill, energy and training rows take the module's ready time directly, or
                // DateTime.MinValue when that time is not after now.
                tempStartDateTime = GetStartDateTime(startDateTime, data);
            }

            if (data.type == (int)NotificationType.start_next)
            {
                bool useLocal = true;
                // useLocal is always true, so this block always runs.
                if (useLocal)
                {
                    //登入排程通知
                    int loginDay = Singleton<PlayerModule>.Ins.loginDays;
                    // Rows whose day has already been reached add nothing. Example: loginDays 2
                    // and value 5 give a date three days from now at data.time.
                    if (loginDay < data.value)
                    {
                        //設定倒數天數
                        startDateTimeStr = string.Format("{0} {1}:00", startDateTime.AddDays(data.value - loginDay).ToString("yyyy-MM-dd"), data.time);
                        tempStartDateTime = DateTime.Parse(startDateTimeStr);

                        alarmInfoList.Add(new AlarmInfo { alarmDate = tempStartDateTime, alarmMsg = data.message, firstLogin = true });
                        // Recorded for SaveFirstLoginNotification; the firstLogin flag keeps this
                        // alarm's id out of the saved id list.
                        firstLoginMessageList.Add(data.id.ToString() + "," + tempStartDateTime.Ticks.ToString());
                    }
                }
            }
            else if (data.type == (int)NotificationType.skill_full ||
                data.type == (int)NotificationType.Energy_full ||
                data.type == (int)NotificationType.TrainingOver)
            {
                // MinValue means the ready time has already passed, so no alarm is added.
                if (tempStartDateTime != DateTime.MinValue)
                {
                    if (tempStartDateTime > startDateTime)
                    {
                        // The date stays on server time, the same base the delay is counted from,
                        // so a skew between the two clocks does not move the alert.
                        alarmInfoList.Add(new AlarmInfo { alarmDate = tempStartDateTime, alarmMsg = data.message });
                    }
                }
            }
            else if (data.type == (int)NotificationType.month_card)
            {
                // With no claimable days left, the row schedules no month-card alarms at all.
                int canReceiveMaxDay = Singleton<MonthCardModule>.Ins.GetCanReceiveMaxDay();
                if (canReceiveMaxDay <= 0)
                {
                    continue;
                }

                // The month-card start is today at data.time; if that time has passed, it moves
                // forward data.value days.
                if (tempStartDateTime <= Singleton<TimeModule>.Ins.ServerTime)
                {
                    //如果在現在時間之前，則往後排一個時間單位後推播
                    tempStartDateTime = FindNextDateTime(tempStartDateTime, data);
                }

                // If the date is still today but today's reward state is Off, it moves one more
                // step.
                if (tempStartDateTime.Day == Singleton<TimeModule>.Ins.ServerTime.Day)
                {
                    //與當天相同時
                    if (Singleton<MonthCardModule>.Ins.IsCanReceiveStauts() == eRedDotState.Off)
                    {
                        //如果已經領過當天，則往後排一個時間單位後推播
                        tempStartDateTime = FindNextDateTime(tempStartDateTime, data);
                    }
                }
                else
                {
                    //與當天不相同時
                    if (Singleton<MonthCardModule>.Ins.IsCanReceiveStauts() == eRedDotState.On)
                    {
                        // The first alarm falls on a later day while today's reward is still On,
                        // so one fewer alarm is scheduled. Example: 5 days left gives 4.
                        canReceiveMaxDay--;
                    }
                }

                if (canReceiveMaxDay > 0)
                {
                    // At most seven alarms, spaced data.value days apart. Example: 10 days left
                    // with value 1 gives seven daily alarms.
                    var count = Math.Min(7, canReceiveMaxDay);
                    for (int i = count; i > 0; i--)
                    {
                        alarmInfoList.Add(new AlarmInfo { alarmDate = tempStartDateTime, alarmMsg = data.message });

                        tempStartDateTime = FindNextDateTime(tempStartDateTime, data);
                    }
                }
            }
            else
            {
                // week_day, month_day, today_next and any unlisted type land here, and a start
                // that has passed moves one step forward.
                if (tempStartDateTime <= Singleton<TimeModule>.Ins.ServerTime)
                {
                    //如果在現在時間之前，則往後排一個時間單位後推播
                    tempStartDateTime = FindNextDateTime(tempStartDateTime, data);
                }

                // repeat is clamped to 1..7: repeat 0 gives one alarm, and repeat 10 gives seven.
                var count = Math.Max(1, Math.Min(7, data.repeat));
                for (int i = count; i > 0; i--)
                {
                    alarmInfoList.Add(new AlarmInfo { alarmDate = tempStartDateTime, alarmMsg = data.message });

                    tempStartDateTime = FindNextDateTime(tempStartDateTime, data);
                }
            }
        }

        //save first login inot prefab
        SaveFirstLoginNotification(firstLoginMessageList);

        PushNotification(alarmInfoList, now);
    }

    /// <summary>
    /// 推送訊息
    /// </summary>
    public static void PushNotification(AlarmInfo alarmInfo, DateTime nowTime)
    {
        // Entry point for a single alarm, and it checks the on/off setting, which the list version
        // does not.
        if (!Singleton<NotificationModule>.Ins.Notifcation_State)
        {
            return;
        }

        // The list version overwrites KEY, so this call replaces the stored id list with just this
        // one id.
        PushNotification(new List<AlarmInfo> { alarmInfo }, nowTime);
    }

    static void PushNotification(List<AlarmInfo> alarmInfoList, DateTime nowTime)
    {
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        string notificationId = string.Empty;

        for (int i = 0; i < alarmInfoList.Count; i++)
        {
            string title = Application.productName;
            string message = alarmInfoList[i].alarmMsg;
            // Empty messages and "-1" schedule nothing.
            if (message == string.Empty || message == "-1")
            {
                continue;
            }

            // Seconds until the alarm; the (long) cast drops any fraction, so 90.7 s becomes 90.
            TimeSpan ts = alarmInfoList[i].alarmDate - nowTime;

            var alarm = new Teldatia.EtceteraAndroid.AndroidNotificationConfiguration((long)ts.TotalSeconds, message);

            //使用舊版auerDll
            int id = Teldatia.EtceteraAndroid.scheduleNotification(alarm);
            if (!alarmInfoList[i].firstLogin)
            {
                // Builds "id1,id2,..." with no leading comma.
                notificationId += notificationId == string.Empty ? id.ToString() : "," + id.ToString();
            }
        }
        Debug.Log("推播項目:" + notificationId);
        // The value is written even when empty, which clears the stored ids.
        SaveNotificationIdForAndroid(notificationId);
    }

    static void SaveNotificationIdForAndroid(string value)
    {
        PlayerPrefs.SetString(KEY, value);
    }

    static string[] GetNotificationIdForAndroid()
    {
        var datas = PlayerPrefs.GetString(KEY, string.Empty);
        // Returns null for a missing or empty value, so callers skip their loops.
        return string.IsNullOrEmpty(datas) ? null : datas.Split(',');
    }

    /// <summary>
    /// Steps to the next occurrence: seven days, one calendar month, or data.value days. Other
    /// types return DateTime.MinValue.
    /// </summary>
    static DateTime FindNextDateTime(DateTime dt, NotificationData data)
    {
        switch (data.type)
        {
            case (int)NotificationType.week_day: //每週幾
                return dt.AddDays(7);
            case (int)NotificationType.month_day: //每月幾號
                return dt.AddMonths(1);
            case (int)NotificationType.today_next: //幾天後的事情
            case (int)NotificationType.month_card: //幾天後的事情
                return dt.AddDays(data.value);
        }

        return DateTime.MinValue;
    }

    static DateTime GetStartDateTime(DateTime dt, NotificationData data)
    {
        switch (data.type)
        {
            case (int)NotificationType.week_day: //每週幾
                {
                    // Gives 0 to 6 days until the weekday numbered like DayOfWeek (0 is Sunday).
                    // Example: value 1 on a Friday (5) gives (1-5+7)%7 = 3.
                    int thevalue = (data.value - (int)dt.DayOfWeek + 7) % 7;
                    return dt.AddDays(thevalue);
                }
            case (int)NotificationType.month_day: //每月幾號
                {
                    if (dt.Day > data.value)
                    {
                        // Goes to the first of the month, then the next month, then day
                        // data.value. Example: 20 January with value 15 gives 15 February; a value
                        // past the month's length runs into the following month.
                        return dt.AddDays(1 - dt.Day).AddMonths(1).AddDays(data.value - 1);
                    }
                    else
                    {
                        // The target day has not passed yet, so the date stays in this month.
                        // Example: 10 January with value 15 gives 15 January.
                        return dt.AddDays(1 - dt.Day).AddDays(data.value - 1);
                    }
                }
            case (int)NotificationType.today_next: //今日幾點後
            case (int)NotificationType.month_card: //今日幾點後
                {
                    return dt;
                }
            case (int)NotificationType.start_next: //啟動後第幾天
                {
                    // The start-next branch replaces this with a date based on login days whenever
                    // it schedules anything.
                    return dt.AddDays(data.value - 1);
                }
            case (int)NotificationType.skill_full:
                {
                    DateTime skillDateTime = Singleton<PlayerModule>.Ins.GetNotificationTime_SkillPoint();
                    // A ready time at or before now returns DateTime.MinValue, which the caller
                    // reads as nothing to schedule.
                    if (dt >= skillDateTime) return DateTime.MinValue;
                    return skillDateTime;
                }
            case (int)NotificationType.Energy_full:
                {
                    DateTime skillDateTime = Singleton<PlayerModule>.Ins.GetNotificationTime_Energy();
                    if (dt >= skillDateTime) return DateTime.MinValue;
                    return skillDateTime;
                }
            case (int)NotificationType.TrainingOver:
                {
                    DateTime tempDateTime = Singleton<TrainingModule>.Ins.GetNotificationTime();
                    if (dt >= tempDateTime) return DateTime.MinValue;
                    return tempDateTime;
                }
        }

        return DateTime.MinValue;
    }

    /// <summary>
    /// 判斷時間格式是否正確
    /// </summary>
    /// <param name="thetime"></param>
    /// <returns></returns>
    static bool IsValidTime(string thetime)
    {
        // The pattern is not anchored, so it passes whenever an H:MM or HH:MM time such as "9:05"
        // or "23:59" appears anywhere in the string.
        Regex r = new Regex(@"(([0-1]?[0-9])|([2][0-3])):([0-5][0-9])");
        bool result = r.IsMatch(thetime);
        if (result == false)
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// 儲存第一次登入訊息
    /// </summary>
    /// <param name="firstLoginMessageList"></param>
    static void SaveFirstLoginNotification(List<string> firstLoginMessageList)
    {
        // An empty list returns without writing, so any previously stored value stays.
        if (firstLoginMessageList.Count == 0) return;

        string firstLoginMessage = string.Empty;
        foreach (var message in firstLoginMessageList)
        {
            // Each entry already holds a comma, so the joined string alternates id and ticks.
            firstLoginMessage += firstLoginMessage == string.Empty ? message + "" : "," + message + "";
        }
        PlayerPrefs.SetString(KEY_FIRSTLOGIN, firstLoginMessage);
    }

    /// <summary>
    /// 獲取第一次登入訊息
    /// </summary>
    /// <returns></returns>
    static string[] GetFirstTimeNotification()
    {
        var datas = PlayerPrefs.GetString(KEY_FIRSTLOGIN, string.Empty);
        // Splitting yields one flat array alternating id and ticks, not one element per entry, and
        // null when nothing is stored.
        var result = string.IsNullOrEmpty(datas) ? null : datas.Split(',');
        return result;
    }

    /// <summary>
    /// Returns true for types whose row holds a clock time; skill, energy, training and unlisted
    /// types return false.
    /// </summary>
    static bool IsDataTimeStringType(NotificationData data)
    {
        switch (data.type)
        {
            case (int)NotificationType.week_day:
            case (int)NotificationType.month_day:
            case (int)NotificationType.today_next:
            case (int)NotificationType.start_next:
            case (int)NotificationType.month_card:
                return true;
            case (int)NotificationType.skill_full:
            case (int)NotificationType.Energy_full:
            case (int)NotificationType.TrainingOver:
                return false;
        }
        return false;
    }

    #endregion
}
