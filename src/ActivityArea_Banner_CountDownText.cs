/*
 * Rewrites a Text every frame with an activity's remaining time, its start-to-end range, a weekday
 * label, or nothing, depending on m_SpActTimeType. SetupStartAndEndTime stores the server times,
 * converts the end into EndTime and builds the weekday string. Update compares EndTime with
 * TimeModule's server time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ActivityArea_Banner_CountDownText : MonoBehaviour
{
    public Text TimeText;
	public long StartTimeLong;
    public long EndTimeLong;
    public DateTime EndTime;
    public string m_WeeksStr = string.Empty;
    public StageModule.eSpActTimeType m_SpActTimeType = StageModule.eSpActTimeType.None;

    void Start()
    {
     
    }

    void Update()
    {
        if (TimeText == null)
        {
            return;
        }

        DateTime nowTime = Singleton<TimeModule>.Ins.ServerTime;
        // With a day or more left and a positive start time, the text is the start~end range.
        // Otherwise, while time remains, it is hours, minutes and seconds in the countdown format;
        // for example, 5h 3m 7s fills it with 5, 3 and 7. After the end it is empty.
        TimeSpan ts = EndTime - nowTime;
        string timeStr = string.Empty;
        if (ts.TotalDays >= 1 && StartTimeLong > 0)
        {
            timeStr = Singleton<TimeModule>.Ins.GetTimeString_General(StartTimeLong) + "~" + Singleton<TimeModule>.Ins.GetTimeString_General(EndTimeLong);
        }
        else if (ts.TotalSeconds > 0)
        {
            timeStr = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.formt_countdown_time),
    ts.Hours, ts.Minutes, ts.Seconds);
        }
        else
        {
            timeStr = string.Empty;
        }
        //顯示時間
        if (m_SpActTimeType == StageModule.eSpActTimeType.None)
        {
            TimeText.text = string.Empty;
        }
        else if (m_SpActTimeType == StageModule.eSpActTimeType.JustTime)
        {
            TimeText.text = timeStr;
        }
        else if (m_SpActTimeType == StageModule.eSpActTimeType.JustWeeks)
        {
            TimeText.text = m_WeeksStr;
        }
        else if (m_SpActTimeType == StageModule.eSpActTimeType.ShowAll)
        {
            TimeText.text = timeStr + m_WeeksStr;
        }
    }

    public void SetupStartAndEndTime(long _startTime, long _endTime, int _weeks, StageModule.eSpActTimeType _type)
	{
		StartTimeLong = _startTime;
        EndTimeLong = _endTime;
        EndTime = Utility.ServerLongToDateTime(_endTime);
        m_WeeksStr = string.Empty;

        // -1 means no weekday text. Any other value is cast to eWeekType and wrapped in the
        // bracket format.
        if (_weeks != -1)
        {
            m_WeeksStr = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.format_bracket), Singleton<StageModule>.Ins.TargetWeekString((eWeekType)_weeks));
        }

        m_SpActTimeType = _type;
    }
}
