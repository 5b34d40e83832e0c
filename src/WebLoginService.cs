/*
 * Builds form posts for guest, social and account login flows, sends each to a page on one login
 * server, and parses the reply into a shared JSON object. Each public Http method fills a WWWForm
 * and yields the private HttpPost coroutine until the reply arrives. It then reads fields through
 * the GetResponse_ helpers and passes them to an optional callback. The instance made by
 * Initialize holds the state: the last parsed response and isDone. Requests must run one at a
 * time, since a second request overwrites the response that a first callback may still read.
 */
using UnityEngine;
using System;
using System.Collections;
using Newtonsoft.Json.Linq;

public class WebLoginService
{

    /// <summary>
    /// Null until Initialize runs and null again after Destroy. Calling Initialize again replaces
    /// the instance and drops its stored response.
    /// </summary>
    public static WebLoginService Inst { get; protected set; }

    public static void Initialize()
    {
        Inst = new WebLoginService();
    }

    public static void Destroy()
    {
        Inst = null;
    }

    /// <summary>
    /// Set false when HttpPost starts and true once the reply or error is in, just before the body
    /// is parsed.
    /// </summary>
    public bool isDone { get; private set; }//判斷 http協定的 Response是否成功，false為尚未成功，true為接收完成

    public const string game = "2"; //開發五


    private const string ACCOUNT = "account";
    private const string PASSWORD = "password";

    private const string GAME = "game";
    private const string DEVICE_ID = "device_identifier";
    private const string IP = "ip";
    private const string BIND_INFO = "bind_info";
    private const string BIND_TYPE = "bind_type";
    private const string DEVICE_INFO = "device_info";
    private const string DEVICE_OS = "device_os";
    private const string OLD_PASSWORD = "old_password";
    private const string NEW_PASSWORD = "new_password";
    private const string ADVERTISING_ID = "ad_id";
    private const string SID = "sid";
    private const string TOKEN = "token";
    private const string CHECK = "check";
    private const string NOT_CHECK = "not_check";

    /// <summary>
    /// Filled only by HttpPost and read by the GetResponse_ helpers. It is null before the first
    /// request, and only GetResponse_Check tests for that.
    /// </summary>
    private JObject response;

    /// <summary>
    /// 回應試玩註冊
    /// </summary>
    public IEnumerator HttpAddTryAccount(Action<bool, string, string> iCallBack)
    {
        WWWForm form = new WWWForm();
        AddField_Game(form);

        AddField_DeviceInfo(form);
        AddField_DeviceOS(form);
        AddField_DeviceID(form);

        // Yielding the inner enumerator lets Unity run HttpPost to its end before the callback
        // below reads the response.
        yield return HttpPost(form, "try_account.jsp");
        if (iCallBack != null)
            iCallBack(GetResponse_Success(), GetResponse_Sid(), GetResponse_Account());
    }

    /// <summary>
    /// 試玩帳號登入
    /// </summary>
    /// <param name="account">DataRAW_TryAccount 裡的 => account</param>
    public IEnumerator HttpTryLogin(string account, Action<bool, string, string> iCallBack)
    {
        WWWForm form = new WWWForm();
        AddField_Game(form);
        form.AddField(ACCOUNT, account);

        AddField_DeviceInfo(form);
        AddField_DeviceOS(form);
        AddField_DeviceID(form);
        AddField_IP(form);
        Add_AdvertisingID(form);

        yield return HttpPost(form, "try_login.jsp");

        if (iCallBack != null)
            iCallBack(GetResponse_Success(), GetResponse_Sid(), GetResponse_Token());
    }

    /// <summary>
    /// // 2016/3/2 新增一個快速流程的邏輯，可以透過社群的方式直接登入

    /// 不需要接到 http的回應，直接call下面的判斷登入假設有成功。
    /// </summary>
    /// <returns>The fast account.</returns>
    /// <param name="bind_type">Bind_type.</param>
    /// <param name="iSDK_SocialID">I SD k_ social I.</param>
    public IEnumerator HttpAddFastAccount(string bind_type, string iSDK_SocialID, System.Action<bool, string, string, string> iCallBack)
    {
        WWWForm form = new WWWForm();

        AddField_Game(form);
        form.AddField(BIND_TYPE, bind_type);
        form.AddField(BIND_INFO, iSDK_SocialID);

        AddField_DeviceInfo(form);
        AddField_DeviceOS(form);
        AddField_DeviceID(form);

        yield return HttpPost(form, "add_fast_account.jsp");
        // Passes true as the first argument whatever the reply says. The sid, account and token
        // still come from the response and are null when absent.
        if (iCallBack != null)
            iCallBack(true, GetResponse_Sid(), GetResponse_Account(), GetResponse_Token());
    }

    /// <summary>
    /// 快速登入
    /// </summary>
    /// <param name="iTeldatiaAcc">DataRAW_TryAccount 裡的 => account</param>
    /// <param name="iSDK_SocialID">I SD k_ social I.</param>
    public IEnumerator HttpFBFastLogin(string iTeldatiaAcc, string iSDK_SocialID, Action<bool, string, string, string> iCallBack)
    {
        WWWForm form = new WWWForm();

        form.AddField(ACCOUNT, iTeldatiaAcc);
        AddField_Game(form);
        AddField_DeviceInfo(form);
        AddField_DeviceOS(form);
        AddField_DeviceID(form);
        form.AddField(BIND_INFO, iSDK_SocialID);
        AddField_IP(form);
        Add_AdvertisingID(form);

        yield return HttpPost(form, "fast_login.jsp");
        if (iCallBack != null)
            iCallBack(GetResponse_Success(), GetResponse_Sid(), GetResponse_Token(), GetResponse_Check());
    }

    /// <summary>
    /// 透過社群(FB or google)ID 去綁定
    /// </summary>
    /// <returns>The openid binding.</returns>
    /// <param name="iOrg_Sid">I org_ sid.</param>
    /// <param name="bind_type">Bind_type.</param>
    /// <param name="iNewSocialBind_info">I new social bind_info.</param>
    public IEnumerator HttpOpenidBinding(string iOrg_Sid, string bind_type, string iNewSocialBind_info, System.Action<int> iCallBack)
    {
        WWWForm form = new WWWForm();

        form.AddField(SID, iOrg_Sid);
        AddField_Game(form);
        form.AddField(BIND_TYPE, bind_type);
        form.AddField(BIND_INFO, iNewSocialBind_info);

        yield return HttpPost(form, "openid_binding.jsp");
        if (iCallBack != null)
        {
            // Starts at -1, so a missing check field reports -1. int.TryParse writes 0 on failure,
            // so a present but non-numeric value such as "ok" reports 0. The error reply built in
            // HttpPost, with check "0", also gives 0.
            int result = -1;
            JToken chk = response[CHECK];
            if (chk != null)
                int.TryParse(chk.ToString(), out result);
            iCallBack(result);
        }
    }

    /// <summary>
    /// 透過Original帳密去綁定
    /// </summary>
    /// <param name="sid"></param>
    /// <param name="account"></param>
    /// <param name="password"></param>
    /// <param name="bind_type"></param>
    /// <param name="bind_info"></param>
    /// <param name="iCallBack">-9，發生錯誤，1為成功，2為 account重複 -1為資料有誤</param>
    /// <returns></returns>
    public IEnumerator HttpAccountBinding(string sid, string account, string password, string bind_type, string bind_info, System.Action<int> iCallBack)
    {
        WWWForm form = new WWWForm();
        form.AddField(SID, sid);
        form.AddField("account_id", account);
        form.AddField(PASSWORD, password);
        AddField_Game(form);
        form.AddField(BIND_TYPE, bind_type);
        form.AddField(BIND_INFO, bind_info);

        yield return HttpPost(form, "account_binding.jsp");
        if (iCallBack != null)
        {
            int result = -1;
            JToken chk = response[CHECK];
            if (chk != null)
                int.TryParse(chk.ToString(), out result);
            iCallBack(result);
        }
    }

    /// <summary>
    /// 一般Original註冊
    /// </summary>
    public IEnumerator HttpAddAccount(string account, string password, string bind_type, string bind_info, System.Action<bool, string, string> iCallBack)
    {
        WWWForm form = new WWWForm();
        form.AddField(ACCOUNT, account);
        form.AddField(PASSWORD, password);

        AddField_Game(form);
        form.AddField(BIND_TYPE, bind_type);
        form.AddField(BIND_INFO, bind_info);

        AddField_DeviceInfo(form);
        AddField_DeviceOS(form);
        AddField_DeviceID(form);

        yield return HttpPost(form, "add_account.jsp");
        if (iCallBack != null)
        {
            string str = GetResponse_Check();
            // Only the exact text "1" counts as success; "2" or any other value gives false. The
            // sid and account are passed either way.
            bool result = (str == "1" ? true : false);
            iCallBack(result, GetResponse_Sid(), GetResponse_Account());
        }
    }

    /// <summary>
    /// 一般Original登入
    /// </summary>
    public IEnumerator HttpLogin(string iAccount, string iPassword, System.Action<bool, string, string> iCallBack)
    {
        WWWForm form = new WWWForm();

        form.AddField(ACCOUNT, iAccount);
        form.AddField(PASSWORD, iPassword);
        AddField_Game(form);
        AddField_DeviceInfo(form);
        AddField_DeviceOS(form);
        AddField_DeviceID(form);
        AddField_IP(form);
        Add_AdvertisingID(form);

        yield return HttpPost(form, "login.jsp");
        if (iCallBack != null)
        {
            string str = GetResponse_Check();
            bool result = (str == "1" ? true : false);
            iCallBack(result, GetResponse_Sid(), GetResponse_Token());
        }
    }

    /// <summary>
    /// 快速登入
    /// </summary>
    public IEnumerator HttpFastLogin(string account, string bind_info)
    {
        WWWForm form = new WWWForm();
        form.AddField(ACCOUNT, account);
        AddField_Game(form);
        AddField_DeviceInfo(form);
        AddField_DeviceOS(form);
        AddField_DeviceID(form);
        AddField_IP(form);
        form.AddField(BIND_INFO, bind_info);
        Add_AdvertisingID(form);

        // Returns HttpPost's enumerator without a callback. The caller must run it as a coroutine
        // and read the GetResponse_ helpers after it finishes.
        return HttpPost(form, "fast_login.jsp");
    }

    /// <summary>
    /// 忘記密碼
    /// </summary>
    public IEnumerator HttpForgetPassword(string account)
    {
        WWWForm form = new WWWForm();
        form.AddField(ACCOUNT, account);

        // Sends only the account, without the game or device fields that the other requests add.
        return HttpPost(form, "check_mail.jsp");
    }

    /// <summary>
    /// 改變密碼
    /// </summary>
    public IEnumerator HttpChangePassword(string account, string old_password, string new_password, System.Action<int> iCallBack)
    {
        WWWForm form = new WWWForm();
        form.AddField(ACCOUNT, account);
        AddField_Game(form);
        form.AddField(OLD_PASSWORD, old_password);
        form.AddField(NEW_PASSWORD, new_password);

        yield return HttpPost(form, "change_password.jsp");
        if (iCallBack != null)
        {
            int result = -1;
            JToken chk = response[CHECK];
            if (chk != null)
                int.TryParse(chk.ToString(), out result);
            iCallBack(result);
        }
    }

    /// <summary>
    /// Common transport for every request: it posts the form to the login host plus pageName, waits
    /// on the WWW object, then stores the parsed reply in response.
    /// </summary>
    private IEnumerator HttpPost(WWWForm form, string pageName)
    {
        Debug.Log("https://login.example/" + pageName);
        isDone = false;
        WWW www = new WWW("https://login.example/" + pageName, form);
        yield return www;
        Debug.Log("response:" + (www.error ?? "ok"));

        isDone = true;
        // On a transport error, a fixed reply with empty sid and token and check "0" is parsed
        // instead, so GetResponse_Success gives false and the int callbacks get 0. A body that is
        // not JSON makes JObject.Parse throw. The previous response then stays in place while
        // isDone is already true.
        string returnValue = (www.error == null) ? www.text : "{\"sid\": \"\",\"token\": \"\",\"check\": \"0\"}";
        this.response = JObject.Parse(returnValue);
    }
    #region 讀取http request回應時取值
    /// <summary>
    /// Returns the field as text, or null when the reply lacks it. Like every reader except
    /// GetResponse_Check, it assumes response has been set.
    /// </summary>
    public string GetResponse_Sid()
    {
        JToken token = response[SID];
        return (token == null) ? null : token.ToString();
    }

    public string GetResponse_Account()
    {
        JToken token = response[ACCOUNT];
        return (token == null) ? null : token.ToString();
    }

    public string GetResponse_Token()
    {
        JToken token = response[TOKEN];
        return (token == null) ? null : token.ToString();
    }

    /// <summary>
    /// The only reader that returns null instead of indexing a missing response, which lets
    /// GetResponse_Success answer false before any request.
    /// </summary>
    public string GetResponse_Check()
    {
        if (response == null)
            return null;
        JToken token = response[CHECK];
        return (token == null) ? null : token.ToString();
    }

    /// <summary>
    /// True only for the exact text "1"; a missing field gives false.
    /// </summary>
    public bool GetResponse_NotCheck()
    {
        JToken token = response[NOT_CHECK];
        return (token == null) ? false : token.ToString().Equals("1");
    }

    #region 判斷封裝 no check
    /// <returns>The response success.</returns>
    public bool GetResponse_Success()
    {
        // Compares strings, so a numeric 1 in the JSON still matches because ToString yields "1".
        // A null from a missing field gives false.
        return (GetResponse_Check() == "1");
    }
    /// <summary>
    /// 判斷註冊是否重複
    /// </summary>
    /// <returns><c>true</c>, 有註冊過了, <c>false</c> otherwise.</returns>
    public bool IsResponse_failed_already()
    {
        // Reads the same check field as GetResponse_Success; only the text "2" gives true.
        return (GetResponse_Check() == "2");
    }
    #endregion
    #endregion

    // === 每個Http Request 的共用屬性值

    /// <summary>
    /// 開發五專案的id
    /// </summary>
    private void AddField_Game(WWWForm form)
    {
        // Every request except HttpForgetPassword adds this fixed game value.
        form.AddField(GAME, WebLoginService.game);
    }

    private void AddField_DeviceID(WWWForm form)
    {
        // Sent by the registration and login requests. The ad ID and IP fields are added
        // separately, and only on the login requests.
        form.AddField(DEVICE_ID, SystemInfo.deviceUniqueIdentifier);
    }

    private void AddField_IP(WWWForm form)
    {
        // Sends the address reported by Unity's Network.player for this device.
        form.AddField(IP, Network.player.ipAddress);
    }

    private void AddField_DeviceInfo(WWWForm form)
    {
        form.AddField(DEVICE_INFO, SystemInfo.deviceModel);
    }

    private void AddField_DeviceOS(WWWForm form)
    {
        form.AddField(DEVICE_OS, SystemInfo.operatingSystem);
    }

    // 2017/11/15 洩漏device_identifier 修改設備id提高生成難度 
    private void Add_AdvertisingID(WWWForm from)
    {
        from.AddField(ADVERTISING_ID, Utility_SDK.GetAdsID());
    }
}
