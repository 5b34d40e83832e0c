/*
 * Tracks the offset between the local clock and the server clock, and turns server timestamps into
 * localized display strings. SetServerTime stores the gap each time a server timestamp arrives,
 * and ServerTime subtracts that gap from DateTime.Now. The formatting methods convert a server
 * long with Utility.ServerLongToDateTime and fill text templates from SettingsModule.
 * GetTimeString_Timespan measures age against ServerTime, so its result only follows the server
 * clock after SetServerTime has been called.
 */
using System;
using UnityEngine;

public class TimeModule : DataModuleBase
{
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
    public static new TimeModule Ins => Singleton<TimeModule>.Ins;
    /// <summary>
    /// Local time minus server time. It is positive when the device clock runs ahead of the server.
    /// </summary>
    private TimeSpan currentServerTimeGap;

    private TimeSpan lastServerTimeGap;

    public void SetServerTime(long iServerTimeLong)
    {
        DateTime dt = Utility.ServerLongToDateTime(iServerTimeLong);

        // When both gaps are zero, the module treats it as having no sample yet and seeds both
        // gaps with the same first measurement.
        if (lastServerTimeGap == TimeSpan.Zero && currentServerTimeGap == TimeSpan.Zero)
        {
            currentServerTimeGap = DateTime.Now - dt;
            lastServerTimeGap = currentServerTimeGap;
        }
        else
        {
            currentServerTimeGap = DateTime.Now - dt;

            // Drift between two samples, for example a previous gap of 5 s and a new gap of 17 s
            // gives 12 s. The new gap is adopted even when it logs the error.
            TimeSpan subtraction = currentServerTimeGap - lastServerTimeGap;
            if (subtraction < TimeSpan.Zero)
            {
                subtraction = -subtraction;
            }
            // The method only logs a drift of 10 s or more in either direction. It does not reject
            // the sample.
            if(subtraction.TotalSeconds >= 10){
                Debug.LogError("時間錯誤");
            }

            lastServerTimeGap = currentServerTimeGap;
        }
    }

    public DateTime ServerTime
    {
        get
        {
            // Example: local time 12:00:30 with a gap of 30 s gives 12:00:00. Before any sample
            // the gap is zero, so this returns plain local time.
            return DateTime.Now - currentServerTimeGap;
        }
    }

    public long LastEnergyRecoverTime
    {
        get;
        set;
    }

    /// <summary>
    /// 取得時間check wiki 1-2
    /// </summary>
    public string GetTimeString_Timespan(long iLongTimeFromServer)
    {
        DateTime time = Utility.ServerLongToDateTime(iLongTimeFromServer);
        // A past timestamp gives a positive span. A future one gives a negative span, which falls
        // into the first branch below.
        TimeSpan timeDifference = ServerTime - time;

        string TimeString = string.Empty;

		if (timeDifference.TotalMinutes < 1.0) {
			TimeString = Singleton<SettingsModule>.Ins.GetGameText (eGameText.UIPhrase.Global.online);
		} else if (timeDifference.TotalMinutes < 60) {
			// Minutes are rounded up while hours and days are rounded down. 5.2 minutes shows 6,
			// and 90 minutes is 1.5 hours, which shows 1. The number is put in front of the
			// localized suffix.
			TimeString = Math.Ceiling (timeDifference.TotalMinutes) + Singleton<SettingsModule>.Ins.GetGameText (eGameText.UIPhrase.Global.before_x_minutes);
		} else if (timeDifference.TotalHours < 24) {
			TimeString = Math.Floor (timeDifference.TotalHours) + Singleton<SettingsModule>.Ins.GetGameText (eGameText.UIPhrase.Global.before_x_hours);
		} else if (timeDifference.TotalDays < 30) {
			TimeString = Math.Floor (timeDifference.TotalDays) + Singleton<SettingsModule>.Ins.GetGameText (eGameText.UIPhrase.Global.before_x_days);
		} else {
			TimeString = Singleton<SettingsModule>.Ins.GetGameText (eGameText.UIPhrase.Global.before_one_month);
		}
        return TimeString;
    }

    public string GetTimeString_General(long iLongTimeFromServer)
    {
        return GetTimeString_General(Utility.ServerLongToDateTime(iLongTimeFromServer));
    }

	public string GetTimeString_General (System.DateTime iDateTime)
	{
		string _str = Singleton<SettingsModule>.Ins.GetGameText (eGameText.UIPhrase.Global.x_month_y_day);
		// The template receives month as {0} and day as {1}, with no year or time.
		return string.Format (_str, iDateTime.Month, iDateTime.Day);
	}

    /// <summary>
    /// 取得Server時間 含月 日 時 分
    /// EX:00月00日00時00分
    /// </summary>
    public string GetTimeString_Detail(long iLongTimeFromServer)
    {
        DateTime date = Utility.ServerLongToDateTime(iLongTimeFromServer);
        string _str = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.journal_time_format);
        // The template receives month, day, hour and minute as {0} to {3}.
        return string.Format(_str, date.Month, date.Day, date.Hour, date.Minute);
    }

    public string GetTimeString_Time(long iLongTimeFromServer)
    {
        return GetTimeString_Time(Utility.ServerLongToDateTime(iLongTimeFromServer));
    }

	public string GetTimeString_Time (System.DateTime iDateTime)
	{
		string _format = Singleton<SettingsModule>.Ins.GetGameText (eGameText.UIPhrase.Global.format_time_minus_sec);
		// Only hour and minute are passed to this template, as {0} and {1}.
		return string.Format (_format, iDateTime.Hour, iDateTime.Minute);
	}
}
