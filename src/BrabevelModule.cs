/*
 * Connects the game to an Android account SDK through Unity's Java wrappers. Start boots the SDK
 * with the current activity and passes a BrabevelCallback to it. That callback turns Java events
 * into calls on Singleton<BrabevelModule>.Ins. Almost every public method calls one Java method by
 * name on the SDK's static instance, and several first join their arguments into one
 * comma-separated string. The two sign-in and bind panel methods store a close callback, which the
 * first later success callback runs once. RegisterGuest is guarded by a flag until a register
 * result arrives, and OnActivityResult passes Android activity results to the core class for
 * Google or Facebook sign-in.
 */
using System;
using UnityEngine;


/// <summary>
/// Receives the SDK's Java callbacks. Each method name must match the Java interface method
/// exactly, because the proxy dispatches by name. Each call is logged and then forwarded to the
/// BrabevelModule singleton.
/// </summary>
public class BrabevelCallback : AndroidJavaProxy
{
    /// <summary>
    /// The string passed to base names the Java interface this proxy implements, so it must match
    /// the SDK's package and interface name exactly.
    /// </summary>
    public BrabevelCallback() : base("brabevel.android.sdk.com.mobikucore.BrabevelCallback")
    {
    }

    public void onRegisterSuccess(string registerMethod)
    {
        Debug.Log("Register as " + registerMethod + " success!");
        Singleton<BrabevelModule>.Ins.onRegisterSuccess(registerMethod);
    }

    public void onRegisterFailed(string registerMethod, string errorMessage)
    {
        Debug.Log("Register as " + registerMethod + " failed! " + errorMessage);
        Singleton<BrabevelModule>.Ins.onRegisterFailed(registerMethod, errorMessage);
    }

    public void onLoginSuccess(string loginMethod)
    {
        Debug.Log("Login as " + loginMethod + " success!");
        // Reads the user ID back from the SDK for the log before the success is forwarded.
        string currentBrabevelUserID = Singleton<BrabevelModule>.Ins.GetBrabevelUserId();
        Debug.Log(">>> Brabevel ID:: " + currentBrabevelUserID);
        Singleton<BrabevelModule>.Ins.onLoginSuccess(loginMethod);
    }

    public void onLoginFailed(string loginMethod, string errorMessage)
    {
        Debug.Log("Login as " + loginMethod + " failed! " + errorMessage);
        Singleton<BrabevelModule>.Ins.onLoginFailed(loginMethod, errorMessage);
    }

    public void onBindingSuccess(string bindingMethod)
    {
        Debug.Log("Binding using " + bindingMethod + " success!");
        Singleton<BrabevelModule>.Ins.onBindingSuccess(bindingMethod);
    }

    public void onBindingFailed(string bindingMethod, string errorMessage)
    {
        Debug.Log("Binding using " + bindingMethod + " failed! " + errorMessage);
        Singleton<BrabevelModule>.Ins.onBindingFailed(bindingMethod, errorMessage);
    }

    public void onSDKPanelClose()
    {
        Debug.Log("Brabevel Panel Closed.");
        Singleton<BrabevelModule>.Ins.onSDKPanelClose();
    }

    public void onFacebookShareSuccess()
    {
        Debug.Log("Facebook share success");
        Singleton<BrabevelModule>.Ins.onFacebookShareSuccess();
    }

    public void onFacebookShareFailed(string errorMessage)
    {
        Debug.Log("Facebook share failed with error:: " + errorMessage);
        Singleton<BrabevelModule>.Ins.onFacebookShareFailed(errorMessage);
    }
}

/// <summary>
/// Wraps the SDK's static instance. Every SDK call goes through brabevelSDKInstance, so none of them
/// may run before Start has assigned brabevelSDK.
/// </summary>
public class BrabevelModule : DataModuleBase {
    /// <summary>
    /// Set by OpenBrabevelBindOptionPanel and OpenBrabevelSignInOptionPanel and run at most once by
    /// ExecuteCloseCallback. A second open before any success replaces the earlier callback, which
    /// is then never run.
    /// </summary>
    private Action<bool> closePanelCallback;
    private AndroidJavaObject unityCurrentActivity;
    private AndroidJavaClass brabevelSDK;
    private AndroidJavaClass brabevelCore;
    private BrabevelCallback brabevelCallback;
    private AndroidJavaClass activityClass;

    /// <summary>
    /// Set by RegisterGuest and cleared only by onRegisterSuccess or onRegisterFailed, so at most
    /// one guest registration is in flight at a time.
    /// </summary>
    private bool m_isClick = false;
    private Action m_callBack_RegisterGuest;

    public override void OnDataModuleMessage(params object[] iObjects) {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack) {
    }
    /// <summary>
    /// Reads the Java static field on every access rather than caching it, so each call uses
    /// whatever object the Java class holds at that moment.
    /// </summary>
    private AndroidJavaObject brabevelSDKInstance
    {
        get { return brabevelSDK.GetStatic<AndroidJavaObject>("instance"); }
    }

    /// <summary>
    /// Unlike the SDK property, this calls a static method named instance. brabevelCore is assigned
    /// only at the end of Start.
    /// </summary>
    private AndroidJavaObject brabevelCoreInstance
    {
        get { return brabevelCore.CallStatic<AndroidJavaObject>("instance"); }
    }

    private static BrabevelModule instance = null;

    public static BrabevelModule Instance { get { return instance; } }

    void Awake()
    {
        // 인스턴스 초기화 작업
        if (instance)
        {
            // A second copy destroys its whole GameObject at once and returns before it can
            // overwrite instance, so the first copy stays the one that is used.
            DestroyImmediate(this.gameObject);
            return;
        }

        instance = this;

        // Keeps the surviving copy alive across scene loads, so the SDK setup done in Start
        // happens once.
        GameObject.DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Start SDK
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The current Android activity is what the SDK's start call receives.
        unityCurrentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        brabevelSDK = new AndroidJavaClass("brabevel.android.sdk.com.mobikucore.BrabevelSDKFragment");
        // The SDK's start call runs before InitializeAppsflyer, the callback registration and the
        // user data reads, all of which go through brabevelSDKInstance.
        brabevelSDK.CallStatic("start", unityCurrentActivity);

        // Initialize SDK
        InitializeAppsflyer("YOUR_APPSFLYER_DEV_KEY");
        // Registers a new proxy object, not the brabevelCallback field.
        InitializeBrabevelCallback();

        // Get User Data
        string userId = GetBrabevelUserId();
        string username = GetBrabevelUsername();
        string emailAddress = GetBrabevelUserEmail();

        Debug.Log("USER ID:: " + userId);
        Debug.Log("USER NAME:: " + username);
        Debug.Log("USER EMAIL:: " + emailAddress);

        activityClass = new AndroidJavaClass("plugin.teldatia.com.activitycallback.ActivityCallback");
        // Stores this GameObject's name in the Java class. OnActivityResult later reads
        // CallbackIntent and ResultCode from the same class.
        activityClass.SetStatic<string>("CallbackObj", gameObject.name);

        // OnActivityResult and brabevelCoreInstance both need this field, so they fail until Start
        // has run to this point.
        brabevelCore = new AndroidJavaClass("brabevel.android.sdk.com.mobikucore.BrabevelCore");

        // Check User Login Status
        Debug.Log("BrabevelModule Line: 73 at , checkUserLoginStatus : " + UserLoginStatus());
    }

    public void InitializeAppsflyer(string appsflyerKey)
    {
        brabevelSDKInstance.Call("initializeAppsflyer", appsflyerKey);
    }

    public void InitializeBrabevelCallback()
    {
        brabevelSDKInstance.Call("initializeBrabevelCallback", new BrabevelCallback());
    }

    public void OpenBrabevelBindOptionPanel(Action<bool> iCloseCallback)
    {
        // Overwrites any callback still pending from an earlier panel.
        closePanelCallback = iCloseCallback;
        brabevelSDKInstance.Call("openBrabevelBindOptionPanel");
    }

    public void OpenBrabevelSignInOptionPanel(Action<bool> iCloseCallback)
    {
        closePanelCallback = iCloseCallback;
        brabevelSDKInstance.Call("openBrabevelSignInOptionPanel");
    }

    public void OpenBrabevelEventPanel()
    {
        brabevelSDKInstance.Call("openBrabevelEvent");
    }

    public void OpenBrabevelEmailVerificationPanel()
    {
        brabevelSDKInstance.Call("openBrabevelEmailVerificationPanel");
    }
    
    public void OpenPopupNews()
    {
        brabevelSDKInstance.Call("openPopupNews");
    }

    public void OpenWebSupport()
    {
        brabevelSDKInstance.Call("openWebSupport");
    }

    public void CloseBrabevelPanel()
    {
        Debug.Log("CloseBrabevelPanel");
        brabevelSDKInstance.Call("hideBrabevelPanel");
    }

    public void Logout()
    {
        brabevelSDKInstance.Call("logout");
    }

    public bool UserLoginStatus()
    {
        bool toCheck = brabevelSDKInstance.Call<bool>("checkUserLoginStatus");
        Debug.Log("USER LOGIN STATUS:: " + toCheck);
        return (toCheck);
    }

    public void UserData()
    {
        string userId = GetBrabevelUserId();
        string username = GetBrabevelUsername();
        string emailAddress = GetBrabevelUserEmail();

        Debug.Log("USER DATA:: ID: " + userId + " - NAME: " + username + " - EMAIL: " + emailAddress);
    }

    public void SaveUserAccountId(string accountId)
    {

        Debug.Log("SaveUserAccountId : " + accountId);
        brabevelSDKInstance.Call("saveUserAccountId", accountId);
    }

    public void SaveUserNickname(string nickname)
    {

        Debug.Log("SaveUserNickname : " + nickname);
        brabevelSDKInstance.Call("saveUserNickname", nickname);
    }

    public void RegisterGuest(Action iCallBack)
    {
        // A repeated call while a registration is pending returns early, and its callback is
        // dropped rather than stored.
        if (m_isClick)
        {
            return;
        }

        m_isClick = true;
        m_callBack_RegisterGuest = iCallBack;
        brabevelSDKInstance.Call("registerGuest");
    }

    public void LoginBrabevel()
    {
        brabevelSDKInstance.Call("loginBrabevel");
    }

    public void LoginFacebook()
    {
        brabevelSDKInstance.Call("loginFacebook");
    }

    public void LoginGooglePlay()
    {
        brabevelSDKInstance.Call("loginGooglePlay");
    }

    public void BindBrabevel()
    {
        brabevelSDKInstance.Call("bindBrabevel");
    }

    public void BindFacebook()
    {
        brabevelSDKInstance.Call("bindFacebook");
    }

    public void BindGooglePlay()
    {
        brabevelSDKInstance.Call("bindGooglePlay");
    }

    public bool GetUserBindStatus(string bindName)
    {
        // bindName is passed to Java unchanged.
        bool toCheck = brabevelSDKInstance.Call<bool>("checkUserBindStatus", bindName);
        return (toCheck);
    }

    public void ChangeAccount()
    {
        brabevelSDKInstance.Call("changeAccount");
    }

    public void ChangePassword()
    {
        brabevelSDKInstance.Call("changePassword");
    }

    public void ResetPassword()
    {
        brabevelSDKInstance.Call("resetPassword");
    }

    public String GetBrabevelUserId()
    {
        String userId = brabevelSDKInstance.Call<String>("getBrabevelUserId");
        return userId;
    }

    public String GetBrabevelUsername()
    {
        String username = brabevelSDKInstance.Call<String>("getBrabevelUsername");
        return username;
    }

    public String GetBrabevelUserEmail()
    {
        String userEmail = brabevelSDKInstance.Call<String>("getBrabevelUserEmail");
        return userEmail;
    }

    public void ShareFacebookLink(string url)
    {
        brabevelSDKInstance.Call("doShareFacebookLink", url);
    }

    public void ShareFacebookImage(byte[] data)
    {
        brabevelSDKInstance.Call("doShareFacebookImage", data);
    }

    public void BrabevelSaveFacebookUserData(string facebookUserId, string facebookUsername)
    {
        // Packs both values into one string. For example, ids "u1" and "nick" become "u1,nick".
        // The same join is used for the Google Play data below.
        string userData = facebookUserId + "," + facebookUsername; 
        brabevelSDKInstance.Call("saveFacebookUserData", userData);
    }

    public void BrabevelSaveGooglePlayUserData(string googlePlayUserId, string googlePlayUsername)
    {
        string userData = googlePlayUserId + "," + googlePlayUsername;
        brabevelSDKInstance.Call("saveGooglePlayUserData", userData);
    }

    public void BrabevelRegisterEventTracking()
    {
        brabevelSDKInstance.Call("registerEventTracking");
    }

    public void BrabevelLoginEventTracking()
    {
        brabevelSDKInstance.Call("loginEventTracking");
    }

    public void BrabevelShareEventTracking()
    {
        brabevelSDKInstance.Call("shareEventTracking");
    }

    public void BrabevelLevelAchievedTracking(string levelName)
    {
        brabevelSDKInstance.Call("levelAchievedTracking", levelName);
    }

    public void BrabevelInAppPurchaseTracking(string itemPrice, string itemName, string itemId, string currency)
    {
        // Field order is price, name, id, currency; for example, "0.99", "gem", "g1", "USD" gives
        // "0.99,gem,g1,USD".
        string data = itemPrice + "," + itemName + "," + itemId + "," + currency; 
        brabevelSDKInstance.Call("inAppPurchaseTracking", data);
    }

    public void BrabevelInAppPurchaseTransactionLog(string gameId, string userId, string method, string platform, string sku, string iap_trx_id, string price, string currency, string value, string status)
    {
        Debug.Log("BrabevelInAppPurchaseTransactionLog : " + iap_trx_id);
        // Ten fields are joined in the parameter order, from gameId to status.
        string data = gameId + "," + userId + "," +  method + "," + platform + "," + sku + "," + iap_trx_id + "," + price + "," + currency + "," + value + "," + status;
        brabevelSDKInstance.Call("brabevelInAppPurchaseTransactionLog", data);
    }

    public void BrabevelPatchLog(string gameId, string userId, string method, string platform, string deviceId, string version, string status)
    {
        // The double comma puts an empty field between userId and method. For example, "g", "u",
        // "m", "p", "d", "v", "s" gives "g,u,,m,p,d,v,s", which is eight fields with the third one
        // empty.
        string data = gameId + "," + userId + ",," + method + "," + platform + "," + deviceId + "," + version + "," + status;
        brabevelSDKInstance.Call("brabevelPatchLog", data);
    }

    public void onRegisterSuccess(string registerMethod)
    {
        // Clearing the flag first lets RegisterGuest be called again, even if the callback that
        // follows throws.
        m_isClick = false;

        BrabevelRegisterEventTracking();

        // A guest registration runs the stored guest callback, which is kept and not cleared. Any
        // other register method goes through the panel close callback.
        if (registerMethod.Equals("registerGuest"))
        {
            if (m_callBack_RegisterGuest != null)
            {
                m_callBack_RegisterGuest();
            }
        }
        else
        {
            ExecuteSuccessCallback();
        }
    }

    public void onRegisterFailed(string registerMethod, string errorMessage)
    {
        Debug.Log("BrabevelModule, Register as " + registerMethod + " failed! " + errorMessage);
        // Failure also clears the guard, so the player can retry the guest registration.
        m_isClick = false;

        Singleton<LoadingViewModule>.Ins.Loading(false, false);
    }

    public void onLoginSuccess(string loginMethod)
    {
        Debug.Log("BrabevelModule, Login as " + loginMethod + " success!");

        ExecuteSuccessCallback();
        
    }

    public void onLoginFailed(string loginMethod, string errorMessage)
    {
        // A failed login only logs. closePanelCallback stays set and can still run on a later
        // success.
        Debug.Log("Login as " + loginMethod + " failed! " + errorMessage);
    }

    public void onBindingSuccess(string bindingMethod)
    {
        Debug.Log("BrabevelModule, Binding using " + bindingMethod + " success!");

        ExecuteSuccessCallback();
    }

    public void onBindingFailed(string bindingMethod, string errorMessage)
    {
        // A failed bind is only logged here, and any pending close callback is kept.
        Debug.Log("BrabevelModule, Binding using " + bindingMethod + " failed! " + errorMessage);
    }

    public void onSDKPanelClose()
    {
        Debug.Log("BrabevelModule, Brabevel Panel Closed.");
    }

    private void ExecuteSuccessCallback()
    {
        ExecuteCloseCallback(true);
    }

    private void ExecuteCloseCallback(bool iIsSuccess)
    {
        if (closePanelCallback != null)
        {
            // The callback is copied and the field cleared before it is called. A callback that
            // opens another panel therefore keeps its new callback instead of having it wiped.
            // When iIsSuccess is false, the stored callback is dropped without running.
            Action<bool> aCloseCallback = closePanelCallback;
            closePanelCallback = null;
            if (iIsSuccess == true)
            {
                aCloseCallback(iIsSuccess);
            }
        }
    }

    public void OnActivityResult(string requestCode)
    {

        Debug.Log("OnActivityResult call." + requestCode);
        // The request code arrives as a string and is parsed with int.Parse, which throws on text
        // that is not a whole number.
        int toReqeustCode = brabevelCore.GetStatic<int>("GOOGLE_SIGN_IN_ID");
        AndroidJavaObject receivedData = activityClass.GetStatic<AndroidJavaObject>("CallbackIntent");
        int toResultCode = activityClass.GetStatic<int>("ResultCode");

        // Only the Google sign-in code goes to the Google handler. Every other code is passed to
        // the Facebook handler, together with the result code and intent read from
        // ActivityCallback.
        if (int.Parse(requestCode) == toReqeustCode)
        {
            brabevelCoreInstance.Call("onGoogleActivityResult", receivedData);
        }
        else
        {
            brabevelCoreInstance.Call("onFacebookActivityResult", int.Parse(requestCode), toResultCode, receivedData);
        }
    }

    public void onFacebookShareSuccess()
    {
        Debug.Log("Facebook share success");
    }

    public void onFacebookShareFailed(string errorMessage)
    {
        // A share failure is only logged; no panel callback is touched.
        Debug.Log("Facebook share failed with error:: " + errorMessage);
    }
}
