/*
 * Holds UI preferences and some transient UI state. Most settings are stored as ints in Unity
 * PlayerPrefs. Getters that find no key write a default back, so the first read also creates the
 * key. Auto-fight and battle speed keys are prefixed with the current BattleCenter battle type, so
 * each battle type keeps its own value. World boss skill keys are prefixed with the player id. The
 * clicked role, home background object, section id and FB fields live only in memory on this
 * instance.
 */
using UnityEngine;

public class UIPreferecneModule : DataModuleBase
{
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
    /// <summary>
    /// Stored by setClickRoleMainData and handed back unchanged by getClickRoleMainData, so one
    /// screen can pass the chosen role to another.
    /// </summary>
    private RoleMain m_RoleMainData;
    public void setClickRoleMainData(RoleMain _iRoleMainData)
    {
        m_RoleMainData = _iRoleMainData;
    }

    public RoleMain getClickRoleMainData()
    {
        return m_RoleMainData;
    }

    /// <summary>
    /// These two suffixes go after the battle type name to form per-type keys. The third string is
    /// used on its own as a full key.
    /// </summary>
    const string mAutoFightingStr = "AutoFighting";
    const string mBattleSpeedStr = "BattleSpeed";
    const string mShowAutoSkillTipKey = "AutoSkillTip";

    private GameObject mCurrentHomeBGScene;
    public int StageToFight_SectionID = 0;

    /// <summary>
    /// This is the PlayerPrefs key for the camera angle. Unlike the camera setting it is held in a
    /// field rather than written inline.
    /// </summary>
    private string mBattle_CameraAngleSettingStr = "CameraAngleSetting";
    public bool FirstTimeEnterHome_HomeScene = true;

    #region Function
    /// <summary>
    /// 取得世界首領事件所設定的技能
    /// </summary>
    /// <param name="iBossID">Boss ID</param>
    /// <returns></returns>
    public int GetWorldBossEevetSkill(int iBossID)
    {
        // The key joins the player id, a literal and the boss id, so player 123 and boss 7 give
        // "123WorldBossEventSkill7". Each player and boss has its own entry.
        string _keyName = Singleton<PlayerModule>.Ins.playerID.ToString() + "WorldBossEventSkill" + iBossID.ToString();
        if (PlayerPrefs.HasKey(_keyName))
        {
            return PlayerPrefs.GetInt(_keyName);
        }

        // On a first read the getter persists -1 and returns it, so callers get -1 when no skill
        // has been set.
        PlayerPrefs.SetInt(_keyName, -1);
        return -1;
    }

    /// <summary>
    /// 儲存世界首領事件所設定的技能
    /// </summary>
    /// <param name="iBossID">世界首領的ID</param>
    /// <param name="iSkillID">所設定的技能</param>
    public void SetWorldBossEventSkill(int iBossID, int iSkillID)
    {
        string _keyName = Singleton<PlayerModule>.Ins.playerID.ToString() + "WorldBossEventSkill" + iBossID.ToString();
        PlayerPrefs.SetInt(_keyName, iSkillID);
    }

    public int Battle_CameraSetting
    {
        get
        {
            // Uses the literal key "CameraSetting" and persists 0 on the first read.
            if (PlayerPrefs.HasKey("CameraSetting"))
            {
                int _setting = PlayerPrefs.GetInt("CameraSetting");
                return _setting;
            }
            else
            {
                PlayerPrefs.SetInt("CameraSetting", 0);
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetInt("CameraSetting", value);
        }
    }

    public int Battle_CameraAngleSetting
    {
        get
        {
            if (PlayerPrefs.HasKey(mBattle_CameraAngleSettingStr))
            {
                int _setting = PlayerPrefs.GetInt(mBattle_CameraAngleSettingStr);
                return _setting;
            }
            else
            {
                PlayerPrefs.SetInt(mBattle_CameraAngleSettingStr, 0);
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetInt(mBattle_CameraAngleSettingStr, value);
        }
    }

    public bool AutoFighting
    {
        get
        {
            // The key depends on the battle type at the moment of the call. If thisBattleType
            // prints as X, the key is "XAutoFighting".
            string iThisDataKey = Singleton<BattleCenter>.Ins.thisBattleType.ToString();
            string _keyName = iThisDataKey + mAutoFightingStr;
            if (PlayerPrefs.HasKey(_keyName))
            {
                // Any stored value other than 1 reads as false.
                bool _isAutoFight = PlayerPrefs.GetInt(_keyName) == 1 ? true : false; ;
                return _isAutoFight;
            }
            else
            {
                PlayerPrefs.SetInt(_keyName, 0);
                return false;
            }
        }
        set
        {
            string iThisDataKey = Singleton<BattleCenter>.Ins.thisBattleType.ToString();
            string _keyName = iThisDataKey + mAutoFightingStr;
            if (value)
            {
                PlayerPrefs.SetInt(_keyName, 1);
            }
            else
            {
                PlayerPrefs.SetInt(_keyName, 0);
            }
        }
    }

    public Battle_BaseUIView.eBattleSpeed BattleSpeed
    {
        get
        {
            string iThisDataKey = Singleton<BattleCenter>.Ins.thisBattleType.ToString();
            string _keyName = iThisDataKey + mBattleSpeedStr;
            if (PlayerPrefs.HasKey(_keyName))
            {
                int _battleSpeed = PlayerPrefs.GetInt(_keyName);
                return (Battle_BaseUIView.eBattleSpeed)_battleSpeed;
            }
            else
            {
                // On the first read this persists the int 4 but returns eBattleSpeed.X1. Later
                // reads cast whatever int is stored back to the enum.
                PlayerPrefs.SetInt(_keyName, 4);
                return Battle_BaseUIView.eBattleSpeed.X1;
            }
        }
        set
        {
            string iThisDataKey = Singleton<BattleCenter>.Ins.thisBattleType.ToString();
            string _keyName = iThisDataKey + mBattleSpeedStr;
            // Stores the enum's int value under the same per-battle-type key that the getter
            // reads.
            PlayerPrefs.SetInt(_keyName, (int)value);
        }
    }

    public bool ShowAutoSkillTip
    {
        get
        {
            if (PlayerPrefs.HasKey(mShowAutoSkillTipKey))
            {
                bool _isShow = PlayerPrefs.GetInt(mShowAutoSkillTipKey) == 1 ? true : false; ;
                return _isShow;
            }
            else
            {
                // This tip defaults to shown (1), unlike auto-fight and red dots, which default to
                // 0.
                PlayerPrefs.SetInt(mShowAutoSkillTipKey, 1);
                return true;
            }
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt(mShowAutoSkillTipKey, 1);
            }
            else
            {
                PlayerPrefs.SetInt(mShowAutoSkillTipKey, 0);
            }
        }
    }

    public GameObject CurrentHomeBGScene
    {
        get { return mCurrentHomeBGScene; }
        set { mCurrentHomeBGScene = value; }
    }

    /// <summary>
    /// The FB login fields are not persisted and hold their defaults until something sets them.
    /// </summary>
    public bool FB_IsLogin
    {
        get;
        set;
    }

    public string FB_ID
    {
        get;
        set;
    }

    public string FB_Name
    {
        get;
        set;
    }

    #region Red Dot

    /// <summary>
    /// The region id itself is the PlayerPrefs key, so it shares one key space with the other
    /// preferences. A missing key is stored as 0 and read as false.
    /// </summary>
    public bool GetRegionRedDot(string iRegionID)
    {
        if (PlayerPrefs.HasKey(iRegionID))
        {
            bool _isShow = PlayerPrefs.GetInt(iRegionID) == 1 ? true : false; ;
            return _isShow;
        }
        else
        {
            PlayerPrefs.SetInt(iRegionID, 0);
            return false;
        }
    }

    public void SetRegionRedDot(string iRegionID, bool iStatus)
    {
        // Writes 1 for true and 0 for false, which matches how GetRegionRedDot reads the key.
        PlayerPrefs.SetInt(iRegionID, iStatus ? 1 : 0);
    }

    #endregion
    #endregion
}
