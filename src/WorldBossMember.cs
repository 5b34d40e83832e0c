using System;
using System.Collections.Generic;

/// <summary>
/// Data for one world boss entry: level, its description, role data, star rank, enemy type and
/// reward.
/// </summary>
public class WorldBossMember
{
    //Boss等級
    public int boss_Lv;
    //Boss等級敘述
    public string boss_LvDesc;
    public RoleMainData boss_Info;
    //真Boss人物屬性配置檔,依據資料決定Boss人物屬性
    public int boss_StarRank;
    //Boss怪物型態
    public EnemyTypeData boss_EnemyType;
    //獎勵
    public OtherRewardData boss_Reward;

    public WorldBossMember() { }
}

/// <summary>
/// Buff event sent out to others during a world boss fight, naming the player and the buff group.
/// </summary>
public class WorldBossBuffBroadcast
{
    //戰鬥玩家ID
    public int battlePlayerID;
    //玩家名稱
    public string battlePlayerName;
    //BUFF類型
    public int buffGroup;
    //token
    public int token;

    public WorldBossBuffBroadcast() { }
}

/// <summary>
/// Time window and restraint data for one world boss event. The raw server values and the converted
/// DateTime values are set together through StartTime and EndTime.
/// </summary>
public class WorldBossActivityTimeMember
{
    /// <summary>
    /// Boss怪物型態
    /// </summary>
    public EnemyTypeData EnemyType;
    /// <summary>
    /// 開始時間
    /// </summary>
    private long mStartTime;
    /// <summary>
    /// 結束時間
    /// </summary>
    private long mEndTime;
    /// <summary>
    /// 開始DB獲得的時間資訊
    /// </summary>
    private DateTime mStartDateTime;
    /// <summary>
    /// 結束DB獲得的時間資訊
    /// </summary>
    private DateTime mEndDateTime;
    /// <summary>
    /// URL
    /// </summary>
    public string Url = string.Empty;
    /// <summary>
    /// 剋屬性敘述
    /// </summary>
    public string RestrainDesc = string.Empty;
    /// <summary>
    /// 剋制屬性 Role Info ID List
    /// </summary>
    public List<int> RoleInfo_Restrain = new List<int>();
    /// <summary>
    /// 性別類型
    /// </summary>
    public int SexType = -1;
    /// <summary>
    /// 屬性類型
    /// </summary>
    public int AttributeType = -1;

    /// <summary>
    /// 開始時間
    /// </summary>
    public long StartTime
    {
        get { return mStartTime; }
        set
        {
            // The raw value and its DateTime are stored together, so the two never disagree.
            mStartTime = value;
            mStartDateTime = Utility.ServerLongToDateTime(mStartTime);
        }
    }
    /// <summary>
    /// 結束時間
    /// </summary>
    public long EndTime
    {
        get { return mEndTime; }
        set
        {
            // Same pairing as StartTime; EndDateTime stays default until this is set.
            mEndTime = value;
            mEndDateTime = Utility.ServerLongToDateTime(mEndTime);
        }
    }

    /// <summary>
    /// 開始DB獲得的時間資訊
    /// </summary>
    public DateTime StartDateTime { get { return mStartDateTime; } }
    /// <summary>
    /// 結束DB獲得的時間資訊
    /// </summary>
    public DateTime EndDateTime { get { return mEndDateTime; } }
}
