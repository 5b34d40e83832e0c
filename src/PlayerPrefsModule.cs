/*
 * Keeps local save values in Unity PlayerPrefs under one key space per account, turning each
 * simple key into "key_server_player" from the last logged-in game server ID and the player ID.
 * For example, "Volume" on server 3 for player 1001 becomes "Volume_3_1001". The int, bool, int
 * array, float, float array and string setters also add the composed key to a per-player list,
 * itself stored under "RecordAccountAllKeys_server_player". The string array and Vector3 setters
 * don't add to that list. Getters only compose the key, so nothing is written on reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerPrefsModule : DataModuleBase 
{
    const string m_const_RecordAccountAllKeys_rootKey = "RecordAccountAllKeys";

    public PlayerPrefsModule()
    {

    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {

    }

    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {

    }

    #region flag

    /// <summary>
    /// Composes the per-account key. An empty key, or a game that is not logged in to a game
    /// server, logs an error and returns an empty string instead of a composed key.
    /// </summary>
    string SimpleKeyTo_PlayerKey(string iSimpleKey)
    {
        if (iSimpleKey == string.Empty)
        {
            Debug.LogError("存取本地存檔的Key，不可為空字串");
            return string.Empty;
        }

        if (GameProgressModule.IsLogin() == false)
        {
            Debug.LogError("遊戲必須處於登入狀態(登入GameServer)");
            return string.Empty;
        }


        return string.Format("{0}_{1}_{2}", iSimpleKey, Singleton<GameProgressModule>.Ins.LastLoginGameServerID, Singleton<PlayerModule>.Ins.playerID);
    }

    /// <summary>
    /// Builds the key of the per-player list of recorded keys, in the same "key_server_player" form
    /// as SimpleKeyTo_PlayerKey.
    /// </summary>
    string SimpleKeyTo_PlayerKeyRoot(string iSimpleKey)
    {
        if (iSimpleKey == string.Empty)
        {
            Debug.LogError("存取本地存檔的Key，不可為空字串");
            return string.Empty;
        }

        if (GameProgressModule.IsLogin() == false)
        {
            Debug.LogError("遊戲必須處於登入狀態(登入GameServer)");
            return string.Empty;
        }


        return string.Format("{0}_{1}_{2}", iSimpleKey, Singleton<GameProgressModule>.Ins.LastLoginGameServerID, Singleton<PlayerModule>.Ins.playerID);
    }

    /// <summary>
    /// Reads the per-player list of recorded keys, which holds composed keys rather than the simple
    /// keys callers pass.
    /// </summary>
    List<string> GetAllKeysRecordByPlayer()
    {
        string key = SimpleKeyTo_PlayerKeyRoot(m_const_RecordAccountAllKeys_rootKey);
        return new List<string>(PlayerPrefsX.GetStringArray(key));
    }

    /// <summary>
    /// Read-modify-write of the recorded-key list: the whole array is loaded, the composed key is
    /// added only if absent, and the array is written back. Repeated saves of one key therefore
    /// leave a single entry.
    /// </summary>
    void SetKeysRecordByPlayer(string iKey)
    {
        List<string> keys = GetAllKeysRecordByPlayer();

        string newKey = SimpleKeyTo_PlayerKey(iKey);
        if (keys.Contains(newKey) == false)
        {
            keys.Add(newKey);
        }


        string recordKey = SimpleKeyTo_PlayerKeyRoot(m_const_RecordAccountAllKeys_rootKey);
        PlayerPrefsX.SetStringArray(recordKey, keys.ToArray());
    }

    #endregion



    #region PlayerPrefs api
    //---------------------------------------------
    public void SetInt(string iKey, int iInt)
    {
        // Records the key before writing the value, so the key appears in the per-player list even
        // though the value is written afterwards.
        SetKeysRecordByPlayer(iKey);


        PlayerPrefs.SetInt(SimpleKeyTo_PlayerKey(iKey), iInt);
    }

    public int GetInt(string iKey, int iDefaultValue = 0)
    {
        return PlayerPrefs.GetInt(SimpleKeyTo_PlayerKey(iKey), iDefaultValue);
    }

    //bool 存檔必須轉int
    //---------------------------------------------
    public void SetBool(string iKey, bool iBool)
    {
        // Stored as an int, so SetBool and SetInt on the same simple key share one PlayerPrefs
        // entry.
        SetKeysRecordByPlayer(iKey);

        int intValue = iBool ? 1 : 0;
        PlayerPrefs.SetInt(SimpleKeyTo_PlayerKey(iKey), intValue);
    }

    /// <summary>
    /// A missing key returns iDefaultBoolValue. A stored value returns what was stored.
    /// </summary>
    public bool GetBool(string iKey, bool iDefaultBoolValue = false)
    {
        // The default is turned into 1 or 0 so a missing entry yields iDefaultBoolValue. Any
        // nonzero stored int, such as 5 from SetInt on the same key, reads as true.
        int intValue = PlayerPrefs.GetInt(SimpleKeyTo_PlayerKey(iKey), iDefaultBoolValue ? 1 : 0);

        return intValue != 0;//Inter 轉bool
    }

    //-----
    public bool SetIntArray(string iKey, params int[] iIntArray)
    {
        SetKeysRecordByPlayer(iKey);


        return PlayerPrefsX.SetIntArray(SimpleKeyTo_PlayerKey(iKey), iIntArray);
    }

    public int[] GetIntArray(string iKey, int iDefaultValue = 0, int iDefaultSize = 0)
    {
        // A size of 0 selects the PlayerPrefsX overload without defaults; any other size also
        // passes iDefaultValue and iDefaultSize.
        if (iDefaultSize == 0)
        {
            return PlayerPrefsX.GetIntArray(SimpleKeyTo_PlayerKey(iKey));
        }
        else
        {
            return PlayerPrefsX.GetIntArray(SimpleKeyTo_PlayerKey(iKey), iDefaultValue, iDefaultSize);
        }
    }

    //-----
    public void SetFloat(string iKey, float iFloat)
    {
        SetKeysRecordByPlayer(iKey);


        PlayerPrefs.SetFloat(SimpleKeyTo_PlayerKey(iKey), iFloat);
    }

    public float GetFloat(string iKey, float iDefaultValue = 0)
    {
        return PlayerPrefs.GetFloat(SimpleKeyTo_PlayerKey(iKey), iDefaultValue);
    }

    //-----


    public bool SetFloatArray(string iKey, params float[] iFloatArray)
    {
        SetKeysRecordByPlayer(iKey);


        return PlayerPrefsX.SetFloatArray(SimpleKeyTo_PlayerKey(iKey), iFloatArray);
    }

    public float[] GetFloatArray(string iKey, float iDefaultValue = 0, int iDefaultSize = 0)
    {
        // Same split as GetIntArray: only a nonzero iDefaultSize forwards the default value and
        // size.
        if (iDefaultSize == 0)
        {
            return PlayerPrefsX.GetFloatArray(SimpleKeyTo_PlayerKey(iKey));
        }
        else
        {
            return PlayerPrefsX.GetFloatArray(SimpleKeyTo_PlayerKey(iKey), iDefaultValue, iDefaultSize);
        }
    }

    //-----
    public void SetString(string iKey, string iString, bool iIsBindAccount = true)
    {
        SetKeysRecordByPlayer(iKey);


        PlayerPrefs.SetString(SimpleKeyTo_PlayerKey(iKey), iString);
    }

    public string GetString(string iKey, string iDefaultValue = null)
    {
        return PlayerPrefs.GetString(SimpleKeyTo_PlayerKey(iKey), iDefaultValue);
    }

    //-----


    public void SetStringArray(string iKey, params string[] iStringArray)
    {
        // Unlike the other array setters, this writes without adding the key to the per-player
        // recorded-key list.
        PlayerPrefsX.SetStringArray(SimpleKeyTo_PlayerKey(iKey), iStringArray);
    }

    public string[] GetStringArray(string iKey)
    {
        return PlayerPrefsX.GetStringArray(SimpleKeyTo_PlayerKey(iKey));
    }

    //-----
    public bool SetVector3(string iKey, Vector3 iVector)
    {
        // The key is not added to the recorded-key list here either.
        return PlayerPrefsX.SetVector3(SimpleKeyTo_PlayerKey(iKey), iVector);
    }

    public Vector3 GetVector3(string iKey)
    {
        return PlayerPrefsX.GetVector3(SimpleKeyTo_PlayerKey(iKey));
    }


    #endregion
}
