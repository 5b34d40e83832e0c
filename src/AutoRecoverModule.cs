/*
 * Counts down and applies automatic regeneration of energy and skill points on every frame. Energy
 * uses a single next-recovery value in server-long units: TriggerRecover or the server's last
 * recovery time starts it, Update adds one energy through ItemModule each time the value passes,
 * and zero means stopped. Skill points use a DateTime aligned to 10-minute marks, started by
 * TriggerSkillRecover and advanced in OnAutoRecoverSkillPoint while PlayerModule says recovery
 * should continue. Both also give the estimated time when the whole bar is refilled.
 */
using UnityEngine;
using System;

public class AutoRecoverModule : DataModuleBase
{
  #region  EnergyRecover
  /// <summary>
  /// 下一次恢復的時間點
  /// </summary>
  private long NextEnergyRecoverTime = 0;
  /// <summary>
  /// 恢復的間隔，單位：毫秒
  /// </summary>
  private long m_EnergyRecoverGap = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 21).value * 1000;
  #endregion

  #region SkillPoint
  /// <summary>
  /// 檢查是否已經開始技能點恢復
  /// </summary>
  private bool m_isTriggerSkillRecover;
  /// <summary>
  /// 自動增加技能點的 間隔分鐘
  /// </summary>
  private const int m_const_AutoAddSkillPointInterval = 010;
  /// <summary>
  /// 下一次恢復技能點的時間
  /// </summary>
  private DateTime m_nextTime_RecoverSkillPoint;
  #endregion

  public override void OnDataModuleMessage(params object[] iObjects)
  { }
  public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
  { }

  private void Awake()
  {
  }

  void test()
  {
    Debug.Log("下一次)恢復時間：" + Utility.ServerLongToDateTime(NextEnergyRecoverTime) + ",現在server時間：" + TimeModule.ServerTime);
  }

  private TimeModule TimeModule
  {
    get
    {
      return Singleton<TimeModule>.Ins;
    }
  }

  /// <summary>
  /// 到下一次恢復點的剩餘時間
  /// </summary>
  public TimeSpan EnergyRecoverCountDown
  {
    get
    {
      // Zero means no energy countdown is running; otherwise the span can be negative once the
      // recovery point has passed.
      if (NextEnergyRecoverTime == 0)
      {
        return TimeSpan.Zero;
      }

      return Utility.ServerLongToDateTime(NextEnergyRecoverTime) - TimeModule.ServerTime;
    }
  }
  /// <summary>
  /// 技能到下一次恢復點的剩餘時間
  /// </summary>
  public TimeSpan SkillCountDownTime()
  {
    // Goes negative once the recovery point has passed and before the next frame advances it.
    return m_nextTime_RecoverSkillPoint - TimeModule.ServerTime;
  }

  private DateTime GetTime_RecoverAllSkillPoint()
  {
    var _skillPoint = Singleton<ItemModule>.Ins.GetItem(200000014);
    // The next point arrives at m_nextTime_RecoverSkillPoint and each later one takes another 10
    // minutes, so with three points missing the bar is full 20 minutes after the next point.
    int _diff = RPS_Const.MAX_SKILLPOINT - _skillPoint.amount - 1;
    DateTime _result_Time = m_nextTime_RecoverSkillPoint.AddMinutes(_diff * m_const_AutoAddSkillPointInterval);
    return _result_Time;
  }

  private DateTime GetTime_RecoverAllEnergy()
  {
    // With one energy missing the gap-count is 0 and the answer is the next recovery time; with
    // none missing the current server time is returned.
    int _diff = Singleton<PlayerModule>.Ins.GetDiff_EnergyLimitAndCurrent() - 1;
    if (_diff > -1)
    {
      // The gap is added straight to the server-long value, so both are in the same unit.
      return Utility.ServerLongToDateTime(NextEnergyRecoverTime + _diff * m_EnergyRecoverGap);
    }
    return TimeModule.ServerTime;
  }

  public bool IsExistEnergyRecoverTime()
  {
    // False when the countdown is stopped or already past.
    return EnergyRecoverCountDown.Ticks > 0;
  }

  public DateTime GetTime_RecoverAllBy(eType ieType)
  {
    switch (ieType)
    {
      case eType.SkillPoint:
        return GetTime_RecoverAllSkillPoint();
      case eType.Energy:
        return GetTime_RecoverAllEnergy();
    }
    // Fallback for values outside the two handled types.
    return default(DateTime);
  }

  /// <summary>
  /// 體力使用時呼叫，以此為最近一次的條件判斷體力是否需要開始恢復
  /// </summary>
  public void TriggerRecover()
  {
    // Restarts the countdown a full gap from now, even if one was already running.
    NextEnergyRecoverTime = Utility.DateTimeToServerLong(TimeModule.ServerTime) + m_EnergyRecoverGap;
  }

  /// <summary>
  /// 開始計算技能點恢復的時間
  /// </summary>
  public void TriggerSkillRecover()
  {
    if (!m_isTriggerSkillRecover)
    {
      m_isTriggerSkillRecover = true;
      DateTime _ServerTime = TimeModule.ServerTime;
      // Rounds up to the next 10-minute mark: at 14:37, 37/10 is 3, plus 1 gives 40, so 14:40; at
      // exactly 14:40 the result is 14:50.
      int _diff = (_ServerTime.Minute / m_const_AutoAddSkillPointInterval)+1;
      m_nextTime_RecoverSkillPoint = _ServerTime.Date.AddHours(_ServerTime.Hour).AddMinutes(_diff * m_const_AutoAddSkillPointInterval);
    }
  }

  /// <summary>
  /// login或是app重新從背景切回前景時，由PlayerModule觸發的事件
  /// </summary>
  public void SetLastServerEnergyRecoverTime()
  {
    Debug.Log("Server傳下來的最後(最近一次)恢復時間：" + Utility.ServerLongToDateTime(TimeModule.LastEnergyRecoverTime));
    // The server sends the last recovery time, so the next one is one gap after it.
    NextEnergyRecoverTime = TimeModule.LastEnergyRecoverTime;
    AddNextEnergyRecoverTime();
  }

  /// <summary>
  /// 無條件調撥下一次體力的時間點到下一次恢復點
  /// </summary>
  private void AddNextEnergyRecoverTime()
  {
    NextEnergyRecoverTime += m_EnergyRecoverGap;
  }

  private void Update()
  {
    // Skill points are checked every frame, before the energy checks can return early.
    OnAutoRecoverSkillPoint();
    //NEW 自動回體
    if (NextEnergyRecoverTime == 0)
    {
      return;
    }

    // Full energy stops the countdown so TriggerRecover or the server time must start it again.
    if (Singleton<PlayerModule>.Ins.IsFullEnergy())
    {
      NextEnergyRecoverTime = 0;
      return;
    }

    if (TimeModule.ServerTime > Utility.ServerLongToDateTime(NextEnergyRecoverTime))
    {
      // IsFullEnergy with 1 decides whether the countdown stops or moves on by one gap before the
      // energy is raised.
      if (Singleton<PlayerModule>.Ins.IsFullEnergy(1))
      {
        NextEnergyRecoverTime = 0;
      }
      else
      {
        AddNextEnergyRecoverTime();
      }

      // Writes the energy amount plus one through ItemModule rather than changing the energy
      // object directly.
      var _energy = Singleton<PlayerModule>.Ins.energy;
      Singleton<ItemModule>.Ins.SetItemAmmount(new com.teldatia.game.protobuf.ItemClass()
      {
        itemID = _energy.itemID,
        itemSid = _energy.serialID,
        itemAmount = _energy.amount + 1
      });
    }
  }

  /// <summary>
  /// 檢查技能點是否可以回復(恢復下一個技能點)
  /// </summary>
  private void OnAutoRecoverSkillPoint()
  {
    if (m_isTriggerSkillRecover)
    {
      // At most one point is added per frame; the next time is moved from the scheduled mark, not
      // from now, so missed marks are caught up one per frame.
      if (TimeModule.ServerTime.CompareTo(m_nextTime_RecoverSkillPoint) >= 0)
      {
        Singleton<PlayerModule>.Ins.skillPoint.AddAmount(0, 1);

        if (Singleton<PlayerModule>.Ins.IsRecoverSkillPoint())
        {
          // Recovery stays on while PlayerModule reports that more points can be recovered;
          // otherwise it stops until TriggerSkillRecover runs again.
          m_nextTime_RecoverSkillPoint = m_nextTime_RecoverSkillPoint.AddMinutes(m_const_AutoAddSkillPointInterval);
        }
        else
        {
          m_isTriggerSkillRecover = false;
        }

      }
    }
  }

  public enum eType
  {
    SkillPoint,
    Energy
  }
}
