/*
 * Keeps a countdown end time and checks it against the time module's server time: whether any end
 * time is set, whether it has passed, and resetting it to the current server time so that it
 * counts as passed at once.
 */
using System;

public class CountdownRedDot
{

    protected DateTime m_overTime;
    private TimeModule m_timeModule;

    public CountdownRedDot(DateTime iOverTime)
    {
        m_timeModule = Singleton<TimeModule>.Ins;
        OnSetOverTime(iOverTime);
    }

    /// <summary>
    /// 取得時間
    /// </summary>
    public DateTime OverTime
    {
        get
        {
            return m_overTime;
        }
    }

    /// <summary>
    /// 存在時間
    /// </summary>
    /// <returns></returns>
    public bool IsExistTime()
    {
        // A default DateTime has zero ticks, so an unset end time never counts as existing.
        return this.OverTime.Ticks > 0;
    }

    /// <summary>
    /// 時間小於伺服器時間
    /// </summary>
    /// <returns></returns>
    public bool IsTimeLessThanServerTime()
    {
        // An end time equal to server time already counts as passed.
        return this.OverTime.CompareTo(m_timeModule.ServerTime) <= 0;
    }

    /// <summary>
    /// 時間重置到現在的伺服器時間
    /// </summary>
    public void OnResetOverTime()
    {
        m_overTime = m_timeModule.ServerTime;
    }

    protected void OnSetOverTime(DateTime iNewOverTime)
    {
        m_overTime = iNewOverTime;
    }

}
