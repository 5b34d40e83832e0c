/*
 * Holds one activity's server times and display data. InitDate must run after StartTime and
 * EndTime are set: it converts them to DateTimes and sets IsOpen. GetCountDownTime refreshes
 * IsOpen before returning the time left.
 */
using com.teldatia.game.protobuf;
using System.Collections.Generic;
using System;

public class YimoActivityMember
{
    public long StartTime;
    public long EndTime;

    public string BannerStr = string.Empty;
    public int Sex;
    public int AttributeType;
    public int EnemyTypeID;
    //克制
    public string RestrainDesc = string.Empty;
    public List<int> RestrainRoleIDs = new List<int>();

    public List<int> Element = new List<int>();
    public bool IsOpen;
    public DateTime StartDate = new DateTime();
    public DateTime EndDate = new DateTime();
    public void InitDate()
    {
        StartDate = Utility.ServerLongToDateTime(StartTime);
        EndDate = Utility.ServerLongToDateTime(EndTime);
        CheckIsOnActiviy();
    }
    void CheckIsOnActiviy()
    {
        // Both bounds are strict, so at exactly StartDate or EndDate the activity counts as
        // closed.
        if (StartDate < Singleton<TimeModule>.Ins.ServerTime
            && EndDate > Singleton<TimeModule>.Ins.ServerTime)
        {
            IsOpen = true;
        }
        else
        {
            IsOpen = false;
        }
    }
    public TimeSpan GetCountDownTime()
    {
        CheckIsOnActiviy();
        // Goes negative once server time passes EndDate, since nothing clamps it.
        return EndDate - Singleton<TimeModule>.Ins.ServerTime;
    }
}
