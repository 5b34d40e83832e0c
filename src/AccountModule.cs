/*
 * Keeps the player's login identity on the client. It holds an in-memory account the user chose, a
 * JSON record of the last successful login in PlayerPrefs, a stored visitor account and sid, and
 * the last login request and server-list response converted to client forms. Visitor login reuses
 * the stored visitor keys or creates them, through a VSE SDK login, a locally generated random
 * name or a web login server call, depending on project flags. Each web-login method starts a
 * coroutine that runs a WebLoginService request and passes its callback through unchanged. Server
 * names and counts are read from the stored response, so Set_LastRes_AccountClientInfoLoginRes
 * must run before them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using static RPSUtility;

// UserCloud,  Sign=Account,  UserAccount

public sealed class AccountModule : DataModuleBase
{
    #region -- Field --
    /// <summary>
    /// Held only in memory and never written to PlayerPrefs; GetAccountType and GetSocialAccount
    /// read it, while the persisted last-success record is a separate object. AsiaLoginAccount and
    /// PassWord are not set here but start empty from the class's own initializers.
    /// </summary>
    [System.NonSerialized]
    public AccountRecordInfo UserCurrent_ManualWantToUse_AccountInfo = new AccountRecordInfo()
    {
        AccountType = eAccountType.None,
        TeldatiaWebLoginAccountName = string.Empty,
        SocialOpenId = string.Empty,
        TeldatiaWebLogin_sid = string.Empty,
        TeldatiaWebLogin_token = string.Empty
    };

    /// <summary>
    /// Both are null until their Set_ methods run; each Set_ call replaces the previous value with
    /// a freshly converted copy.
    /// </summary>
    private AccountClientInfoLoginPacket_ClientForm m_LastSend_AccountClientInfoLoginPacket_ClientForm;
    private AccountClientInfoLoginRes_ClientForm m_LastRes_AccountClientInfoLoginRes;

    /// <summary>
    /// PlayerPrefs keys for the stored visitor account name and sid; GetOrCreateNew and
    /// GetOrCreateNew_Asia write them together, IsExistAccount_VisitorOrOtherType reads them and
    /// DeleteVisitorAccount removes them.
    /// </summary>
    private string m_PrefVisitorAccountKey = "PlayerPrefsGetVisitorAccountKey";
    private string m_PrefVisitorSidKey = "PlayerPrefsGetVisitorSidKey";

    // 當前帳號(含綁定)
    public string Account
    {
        // Reads and deserializes the PlayerPrefs record on every access, so it reflects the last
        // saved login rather than UserCurrent_ManualWantToUse_AccountInfo, and it is empty when
        // nothing has been saved.
        get
        {
            AccountRecordInfo _sucessInfo = GetLastSuccess_AccLogin_AccountInfo();
            return _sucessInfo.TeldatiaWebLoginAccountName;
        }
    }
    public int ServerID
    {  
		get
        {
            // Returns -1 when nothing is stored under this key; nothing in this class writes the
            // key.
            return PlayerPrefs.GetInt("LasetLodgin_Serveid_key",-1);
        }
    }

    public string MyServerName
    {
        get
        {
            // With ServerID -1 and no server carrying that id, this yields "S_-1".
            return GetServerName(ServerID);
        }
    }

    public string GetServerName(int iServerID)
    {
        // Reads LastRes_AccountClientInfoLoginRes, which is null until
        // Set_LastRes_AccountClientInfoLoginRes has run.
        foreach (ServerListClass_ClientForm ServerInfo in LastRes_AccountClientInfoLoginRes.allServerList)
        {
            if (ServerInfo.serverID == iServerID)
            {
                // Only the text before the first space is kept, so a name "East 12:00" returns
                // "East"; an empty serverName splits into one empty element and returns "".
                string[] test = ServerInfo.serverName.Split(' '); // 測試前面有加時間字串
                return test[0];
            }
        }
        // Fallback when no listed server has the id, for example id 7 gives "S_7".
        return "S_" + iServerID;
    }

    public bool IsMultipleSever()
    {
        // True only for two or more servers; an empty list gives false.
        return LastRes_AccountClientInfoLoginRes.allServerList.Count > 1;
    }

    // 現在會想用的社群帳號
    public string GetSocialAccount()
    {
        // The project flag picks which field of the in-memory account counts as the social
        // account; no PlayerPrefs are read.
        if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
        {
            return UserCurrent_ManualWantToUse_AccountInfo.AsiaLoginAccount;
        }
        return UserCurrent_ManualWantToUse_AccountInfo.TeldatiaWebLoginAccountName;
    }

    /// <summary>
    /// PlayerPrefs key for the JSON of the last successful login record; an empty string stored
    /// here means no record.
    /// </summary>
    const string m_lastSuccessAccLogin_AccountInfoKey = "m_lastSuccessAccLogin_AccountTypeKey";

    #endregion

    #region -- Property --
    // 登入相關
    public AccountClientInfoLoginPacket_ClientForm LastSend_AccountClientInfoLoginPacket_ClientForm
    {
        get
        {
            return m_LastSend_AccountClientInfoLoginPacket_ClientForm;
        }
    }
    public void Set_LastSend_AccountClientInfoLoginPacket(AccountClientInfoLoginPacket iAccountClientInfoLoginPacket)
    {
        // Stores a converted client-form copy; the cast to eAccountType in the log only affects
        // how the type is displayed.
        m_LastSend_AccountClientInfoLoginPacket_ClientForm = RPSUtility.Convert.AccountClientInfoLoginPacket_To_ClientForm(iAccountClientInfoLoginPacket);
        Debug.Log("AccLogin帳號類型：" + (eAccountType)iAccountClientInfoLoginPacket.socialAccountType
            + " , AccLogin custom帳號欄位：" + iAccountClientInfoLoginPacket.customAccount
            + " , AccLogin 社群帳號欄位：" + iAccountClientInfoLoginPacket.socialAccount);
    }

    public AccountClientInfoLoginRes_ClientForm LastRes_AccountClientInfoLoginRes
    {
        get
        {
            return m_LastRes_AccountClientInfoLoginRes;
        }
    }

    /// <summary>
    /// Converts the response the same way as the request; its server lists feed GetServerName and
    /// IsMultipleSever.
    /// </summary>
    public void Set_LastRes_AccountClientInfoLoginRes(AccountClientInfoLoginRes iAccountClientInfoLoginRes)
    {
        m_LastRes_AccountClientInfoLoginRes = RPSUtility.Convert.AccountClientInfoLoginRes_To_ClientForm(iAccountClientInfoLoginRes);
    }

    /// <summary>
    /// Returns a new object on each call, so edits to it persist only if passed to
    /// SetLastSuccess_AccLogin_AccountInfo.
    /// </summary>
    public AccountRecordInfo GetLastSuccess_AccLogin_AccountInfo()
    {
        AccountRecordInfo _accInfo = null;
        {
            _accInfo = new AccountRecordInfo();
            _accInfo.AccountType = eAccountType.None;
            _accInfo.TeldatiaWebLoginAccountName = string.Empty;
            _accInfo.SocialOpenId = string.Empty;
            _accInfo.TeldatiaWebLogin_sid = string.Empty;
            _accInfo.TeldatiaWebLogin_token = string.Empty;
        };


        // A missing key and a cleared record both give the empty string, so the default with
        // AccountType None is kept.
        string _AccountInfoJson = PlayerPrefs.GetString(m_lastSuccessAccLogin_AccountInfoKey, string.Empty);
        try
        {
            if (_AccountInfoJson != string.Empty)
            {
                _accInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<AccountRecordInfo>(_AccountInfoJson);
            }
        }
        catch
        {
            // 需求： default 為 eAccountType.None
            _accInfo = new AccountRecordInfo();
            // Unreadable JSON makes the deserializer throw, and the record falls back to the same
            // None default as when nothing is stored.
            _accInfo.AccountType = eAccountType.None;
            _accInfo.TeldatiaWebLoginAccountName = string.Empty;
            _accInfo.SocialOpenId = string.Empty;
            _accInfo.TeldatiaWebLogin_sid = string.Empty;
            _accInfo.TeldatiaWebLogin_token = string.Empty;
        }

        // JSON saved with no PassWord value, or with null, still yields a non-null PassWord for
        // callers.
        if (_accInfo.PassWord == null)
        {
            _accInfo.PassWord = string.Empty;
        }
        return _accInfo;
    }

    public bool IsGuestLoginLastTime()
    {
        AccountRecordInfo _sucessInfo = GetLastSuccess_AccLogin_AccountInfo();
        // The guest check uses the JSON record, while IsBrabevelLoginLastTime reads the separate
        // type-name key.
        return _sucessInfo.AccountType == eAccountType.Guest;
    }

    /// <summary>
    /// Key holding only the enum name of the last login type, such as "Brabevel", written beside
    /// the JSON record.
    /// </summary>
    const string m_stc_lastSuccessAccLogin_AccountType = "LastSuccessAccLogin_AccountType";

    public bool IsBrabevelLoginLastTime()
    {
        string _lastAccountTypeStr = PlayerPrefs.GetString(m_stc_lastSuccessAccLogin_AccountType, string.Empty);

        // Compares enum names as text, so an unset key ("") gives false.
        return _lastAccountTypeStr.Equals(eAccountType.Brabevel.ToString());
    }

    /// <summary>
    /// Writes both the JSON record and the plain account-type name; both keys must stay in step for
    /// IsBrabevelLoginLastTime to agree with the record.
    /// </summary>
    public void SetLastSuccess_AccLogin_AccountInfo(AccountRecordInfo iAccountInfo)
    {
        string _AccountInfoJson = Newtonsoft.Json.JsonConvert.SerializeObject(iAccountInfo);
        PlayerPrefs.SetString(m_lastSuccessAccLogin_AccountInfoKey, _AccountInfoJson);

        // Written right after the JSON so that both keys describe the same login.
        PlayerPrefs.SetString(m_stc_lastSuccessAccLogin_AccountType, iAccountInfo.AccountType.ToString());

        Debug.Log("AccountMoudule Line 180, AccountType : " + iAccountInfo.AccountType);
    }

    public void ClearLastSuccess_AccLogin_AccountInfo()
    {
        // Only the JSON key is emptied, so the next read returns the None default; the
        // account-type key keeps whatever it held.
        PlayerPrefs.SetString(m_lastSuccessAccLogin_AccountInfoKey, string.Empty);
    }

    public eAccountType GetAccountType()
    {
        // Reads the in-memory choice, not the last successful login saved in PlayerPrefs.
        return UserCurrent_ManualWantToUse_AccountInfo.AccountType;
    }
    #endregion

    #region -- Function --

    void Start()
    {
        // Invokes the init-complete callback once when Start runs, if one has been assigned.
        if (InitComplete_OutCallBack != null)
            InitComplete_OutCallBack();
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }


    /// <summary>
    /// Visitor path for builds without the Asia flag. A stored visitor account is reused, and
    /// IsExistVisitorAccount calls iCallBack itself in that case. Otherwise the web login server is
    /// asked for a trial account, and its name and sid are saved before calling back.
    /// </summary>
    private void GetOrCreateNew(Action<bool, string, string> iCallBack)
    {
        if (IsExistVisitorAccount(iCallBack) == false)
        {
            CreateRandomAccount_FromWebLoginServer((iResult, iSid, iTeldatiaAcc) =>
            {
                if (iResult)
                {
                    string _accKey = iTeldatiaAcc;
                    string _sidKey = iSid;

                    // Both keys are saved before calling back, so the next call finds this account
                    // instead of creating another.
                    PlayerPrefs.SetString(m_PrefVisitorAccountKey, _accKey);
                    PlayerPrefs.SetString(m_PrefVisitorSidKey, _sidKey);

                    if (iCallBack != null)
                    {
                        iCallBack(true, _sidKey, _accKey);
                    }
                }
                else
                {
                    if (iCallBack != null)
                    {
                        // On failure nothing is stored, and the callback gets false with an empty
                        // sid and account.
                        iCallBack(false, string.Empty, string.Empty);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Asia variant with no server call: if the stored account is not iType_Acount, that name is
    /// saved with an empty sid and reported as a success.
    /// </summary>
    private void GetOrCreateNew_Asia(string iType_Acount, Action<bool, string, string> iCallBack)
    {
        // Create 跟 create google推 視同login
        if (IsExistAccount_VisitorOrOtherType(iType_Acount, iCallBack) == false)
        {
            string _accKey = iType_Acount;
            string _sidKey = string.Empty;

            PlayerPrefs.SetString(m_PrefVisitorAccountKey, _accKey);
            PlayerPrefs.SetString(m_PrefVisitorSidKey, _sidKey);

            if (iCallBack != null)
            {
                iCallBack(true, _sidKey, _accKey);
            }
        }
    }

    // 前提是guest會先login google
    private bool IsExistVisitorAccount(Action<bool, string, string> iCallBack)
    {
        // An empty type means any non-empty stored account counts as existing.
        return IsExistAccount_VisitorOrOtherType(string.Empty, iCallBack);
    }

    private bool IsExistAccount_VisitorOrOtherType(string iType_Acount, Action<bool, string, string> iCallBack)
    {
        // Both values default to "" when the keys are missing.
        string _accountKey = PlayerPrefs.GetString(m_PrefVisitorAccountKey, string.Empty);
        string _sidKey = PlayerPrefs.GetString(m_PrefVisitorSidKey, string.Empty);

        // 有檢查iType_Acount一定要存在，否則會被以前的訪客帳號所影響
        if (string.IsNullOrEmpty(iType_Acount) == false)
        {
            // With a type given, only an exact match of the stored account counts, and true is
            // returned for it only when iCallBack is non-null; otherwise control falls through to
            // false.
            if (_accountKey.Equals(iType_Acount))
            {
                if (iCallBack != null)
                {
                    iCallBack(true, _sidKey, _accountKey);

                    return true;
                }
            }
        }
        else
        {
            // Without a type, any stored account counts, and true is returned even when iCallBack
            // is null.
            if (string.IsNullOrEmpty(_accountKey) == false)
            {
                if (iCallBack != null)
                    iCallBack(true, _sidKey, _accountKey);

                return true;
            }
        }

        return false;
    }


    public void GetLastUseVisitorAccount_OrCreateNew(Action<bool, string, string> iCallBack)
    {
        // Builds with the JP flag and the Vector SDK log in through VseControllerModule, passing
        // ACTID as the sid and "VSE" plus ACTID as the account, so ACTID "123" gives "VSE123".
        // Nothing is stored in PlayerPrefs on this path.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ && VseControllerModule.HasVectorSdk)
        {
            Singleton<VseControllerModule>.Ins.VseStartLogin((result) =>
            {
                if (iCallBack != null)
                {
                    if (result)
                        iCallBack(true, Singleton<VseControllerModule>.Ins.ACTID, "VSE" + Singleton<VseControllerModule>.Ins.ACTID);
                    else
                        iCallBack(false, string.Empty, string.Empty);
                }
            });
        }
        else
        {
            if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
            {
                // A fresh name is generated on each call; see CreateRandomAccount.
                string _acc = CreateRandomAccount("Guest");      // 隨機亂數

                GetOrCreateNew_Asia(_acc, iCallBack);
            }
            else
            {
                GetOrCreateNew(iCallBack);
            }
        }
    }

    private void CreateRandomAccount_FromWebLoginServer(Action<bool, string, string> iCallBack)
    {
        // The service coroutine reports result, sid and account name, and they are passed on in
        // that order.
        StartCoroutine(WebLoginService.Inst.HttpAddTryAccount((iResult, iSid, iTeldatiaAcc) =>
        {
            if (iCallBack != null)
            {
                iCallBack(iResult, iSid, iTeldatiaAcc);
            }
        }));
    }

    public void GetAsiaAccount_OrCreateNew(string iBrabevelID, Action<bool, string, string> iCallBack)
    {
        // The account name is the Brabevel id with "Brabevel_" in front, so the same id always maps to
        // the same stored account.
        GetOrCreateNew_Asia("Brabevel_" + iBrabevelID, iCallBack);
    }

    public void WebLoginServer_GeustAccountLogin(string iAccountName,
                                                Action<bool, // 成功與否
                                                        string, // 回應登入request參數
                                                        string> // 回應登入request參數
                                                        iCallBack)
    {
        // Asia builds skip the web login server and report success with empty values at once.
        if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
        {
            if (iCallBack != null)
            {
                iCallBack(true, string.Empty, string.Empty);
            }
        }
        else
        {
            StartCoroutine(WebLoginServer_GeustAccountLogin_Coroutine(iAccountName, iCallBack));
        }
    }
    System.Collections.IEnumerator WebLoginServer_GeustAccountLogin_Coroutine(string iAccountName,
                                                                               Action<bool, // 成功與否
                                                                                string, // 回應登入request參數
                                                                                string> // 回應登入request參數
                                                                                 iCallBack)
    {
        // Yielding on the nested coroutine makes this one end only after the service request has
        // finished and called iCallBack.
        yield return StartCoroutine(WebLoginService.Inst.HttpTryLogin(iAccountName, iCallBack));
    }

    public void WebLoginServer_FbCreateAccount(string iFB_id,
                                               Action<bool, //成功與否
                                                string, // 回應HttpAddFastAccount request參數
                                                string, // 回應HttpAddFastAccount request參數
                                                string> // 回應HttpAddFastAccount request參數 
                                                 iCallBack)
    {
        StartCoroutine(WebLoginServer_FbCreateAccount_Coroutine(iFB_id, iCallBack));
    }
    System.Collections.IEnumerator WebLoginServer_FbCreateAccount_Coroutine(string iFB_id,
                                                                            Action<bool, //成功與否
                                                                             string, // 回應HttpAddFastAccount request參數
                                                                             string, // 回應HttpAddFastAccount request參數
                                                                             string> // 回應HttpAddFastAccount request參數 
                                                                              iCallBack)
    {
        // The fixed "1" is also passed to HttpOpenidBinding for the Facebook binding, while the
        // e-mail account calls pass "3".
        yield return StartCoroutine(WebLoginService.Inst.HttpAddFastAccount("1", iFB_id, iCallBack));
    }

    public void WebLoginServer_FbLogin(string iTeldatiaAcc, string iFB_id, Action<bool, // 成功與否
                                                                               string, // 回應HttpFBFastLogin request參數
                                                                               string, // 回應HttpFBFastLogin request參數
                                                                               string> // 回應HttpFBFastLogin request參數
                                                                                                  iCallBack)
    {
        StartCoroutine(WebLoginServer_FbLogin_Coroutine(iTeldatiaAcc, iFB_id, iCallBack));
    }

    System.Collections.IEnumerator WebLoginServer_FbLogin_Coroutine(string iTeldatiaAcc, string iFB_id, Action<bool, // 成功與否
                                                                                                      string, // 回應HttpFBFastLogin request參數
                                                                                                      string, // 回應HttpFBFastLogin request參數
                                                                                                      string> // 回應HttpFBFastLogin request參數
                                                                                                 iCallBack)
    {
        yield return StartCoroutine(WebLoginService.Inst.HttpFBFastLogin(iTeldatiaAcc, iFB_id, iCallBack));
    }

    public void WebLoginServer_TeldatiaAcc_CreateOrGetAccount(string iEmail, string iPassWord, Action<bool, //成功與否
                                                                                                 string, // 回應HttpAddAccount request參數
                                                                                                 string> // 回應HttpAddAccount request參數
                                                                                                 iCallBack)
    {
        StartCoroutine(WebLoginServer_TeldatiaAcc_CreateOrGetAccount_Coroutine(iEmail, iPassWord, iCallBack));
    }
    System.Collections.IEnumerator WebLoginServer_TeldatiaAcc_CreateOrGetAccount_Coroutine(string iEmail, string iPassWord, Action<bool, //成功與否
                                                                                                                                string, // 回應HttpAddAccount request參數
                                                                                                                                string> // 回應HttpAddAccount request參數
                                                                                                                                  iCallBack)
    {
        // HttpAddAccount gets "3" and an empty fourth argument, the same pair that
        // HttpAccountBinding receives below.
        yield return StartCoroutine(WebLoginService.Inst.HttpAddAccount(iEmail, iPassWord, "3", string.Empty, iCallBack));
    }

    public void WebLoginServer_TeldatiaAcc_Login(string iEmail, string iPassWord, Action<bool, string, string> iCallBack)
    {
        StartCoroutine(WebLoginServer_TeldatiaAcc_Login_Coroutine(iEmail, iPassWord, iCallBack));
    }
    System.Collections.IEnumerator WebLoginServer_TeldatiaAcc_Login_Coroutine(string iEmail, string iPassWord, Action<bool, string, string> iCallBack)
    {
        yield return StartCoroutine(WebLoginService.Inst.HttpLogin(iEmail, iPassWord, iCallBack));
    }

    public void WebLoginServer_BindingFB_SocialAccount(string iLastKeyInAccount_Sid, string iFB_id, Action<int> iCallBack)
    {
        StartCoroutine(WebLoginServer_BindingFB_SocialAccount_Coroutine(iLastKeyInAccount_Sid, iFB_id, iCallBack));
    }
    System.Collections.IEnumerator WebLoginServer_BindingFB_SocialAccount_Coroutine(string iLastKeyInAccount_Sid, string iFB_id, Action<int> iCallBack)
    {
        // Binding reports an int code rather than a bool, and the code reaches iCallBack
        // unchanged.
        yield return StartCoroutine(WebLoginService.Inst.HttpOpenidBinding(iLastKeyInAccount_Sid, "1", iFB_id, iCallBack));
    }

    public void WebLoginServer_BindingTeldatiaAcc_SocialAccount(string iLastKeyInAccount_Sid, string iEmail, string iPw, Action<int> iCallBack)
    {
        StartCoroutine(WebLoginServer_BindingTeldatiaAcc_SocialAccount_Coroutine(iLastKeyInAccount_Sid, iEmail, iPw, iCallBack));
    }
    System.Collections.IEnumerator WebLoginServer_BindingTeldatiaAcc_SocialAccount_Coroutine(string iLastKeyInAccount_Sid, string iEmail, string iPw, Action<int> iCallBack)
    {
        yield return StartCoroutine(WebLoginService.Inst.HttpAccountBinding(iLastKeyInAccount_Sid, iEmail, iPw, "3", string.Empty, iCallBack));
    }

    public void WebLoginServer_ChangePassword_Coroutine(string account, string old_password, string new_password, Action<int> iCallBack)
    {
        // Despite its name this is not a coroutine; it starts the service coroutine directly.
        StartCoroutine(WebLoginService.Inst.HttpChangePassword(account, old_password, new_password, iCallBack));
    }

    private string CreateRandomAccount(string iType_Acount)
    {
        // The device part is the first 5 characters of the MD5 string of the device identifier, so
        // it stays the same on one device while the GUID changes on every call.
        string _deviceKey = Utility.GetMD5String(SystemInfo.deviceUniqueIdentifier).Substring(0, 5);    // 給server辨識用、限制 (例如限制 max 1038次)
        string _uniqueKey = Guid.NewGuid().ToString();         // 【主鍵】產生返回型別 GUID 的新實例。

        // The result has the form type_device_guid, for example "Guest_ab12c_" followed by a
        // 36-character GUID.
        return String.Format("{0}_{1}_{2}", iType_Acount, _deviceKey, _uniqueKey);
    }

    public void DeleteVisitorAccount()
    {
        // A missing or unreadable record also reads as None, so this writes an empty record, which
        // also sets the type key to "None".
        if (GetLastSuccess_AccLogin_AccountInfo().AccountType == eAccountType.None)
        {
            this.SetLastSuccess_AccLogin_AccountInfo(new AccountRecordInfo());               // 防止data裡面沒有 資料先 new一個空的
        }

        // Removing the visitor keys makes the next GetOrCreateNew request a new trial account from
        // the server.
        PlayerPrefs.DeleteKey(m_PrefVisitorAccountKey);
        PlayerPrefs.DeleteKey(m_PrefVisitorSidKey);
    }

    public string GetURL_LineAtOrFb
    {
        get
        {
            // The Facebook join URL is returned whenever Logic.IsFieldNull reports the group-join
            // setting as not null; otherwise GetURL_LineAt is returned.
            bool _isAct = !(Logic.IsFieldNull(RPS_ProjectSettings.Get_FBGroupJoin));

            if (_isAct)
                return RPS_ProjectSettings.isFBJoinUrl;
            else
                return RPS_ProjectSettings.GetURL_LineAt;
        }
    }
   

    #endregion
}

#region -- Data Define --

/// <summary>
/// Saved as JSON by Newtonsoft under its field names, so renaming a field makes older saved records
/// lose that value on load. Every string starts empty, so new AccountRecordInfo() matches the
/// default record built in GetLastSuccess_AccLogin_AccountInfo.
/// </summary>
public class AccountRecordInfo
{
    public eAccountType AccountType = eAccountType.None;
    public string TeldatiaWebLoginAccountName = string.Empty;
    public string AsiaLoginAccount = string.Empty;
    public string SocialOpenId = string.Empty;
    public string TeldatiaWebLogin_sid = string.Empty;
    public string TeldatiaWebLogin_token = string.Empty;
    public string PassWord = string.Empty;
};

public class AccountClientInfoLoginPacket_ClientForm
{
    public string deviceID;
    public int socialAccountType;
    public string passWord;
    public string customAccount;
    public string socialAccount;
    public string deviceModel;
    public string osVersion;
    public string clientVersion;
    public int channelPlatformType;
    public string advertisementID;
    public int createAccountType;	// 1:web(預設) 2:遊戲自建
};

/// <summary>
/// allServerList must be set before GetServerName and IsMultipleSever, which iterate and count it.
/// </summary>
public class AccountClientInfoLoginRes_ClientForm
{
    public int errorCode;
    public int accountID;
    public List<ServerListClass_ClientForm> allServerList;
    public ServerListClass_ClientForm suggestedServer;
    public List<ServerListClass_ClientForm> lastLoginedServerList;
    public int backendDevelopMode;
};

public class ServerListClass_ClientForm
{
    public int serverID;
    /// <summary>
    /// Starts empty, so GetServerName's Split never sees null unless a caller assigns null.
    /// </summary>
    private string m_serverName = string.Empty;

    public string serverName
    {
        get { return m_serverName; }
        set { m_serverName = value; }
    }
    public int serverState;
    public string serverNote;
};
#endregion
