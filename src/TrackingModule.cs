/*
 * Sends the game's analytics events to several tracking services, choosing them by build flags in
 * RPS_ProjectSettings. Awake sets up the party-track controller (outside the JpOnlyJ and
 * SE_AsiaOnlyA builds), Firebase, the app activation event, TapDB and, for JpOnlyJ, AdjustManager.
 * Purchases flow through TrackPurchaseStarted, which builds the OrderID that TrackPurchase and
 * TrackPurchaseFailed later report to TapDB. Player events go to the party tracker, the Facebook
 * wrapper and, once the static isFirebaseInit flag is set, Firebase. The Jp* methods send
 * AdjustManager events only in the JpOnlyJ build.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Firebase;
using Firebase.Analytics;
using Firebase.Messaging;

public class TrackingModule : DataModuleBase
{
    #region FaceBook Track Name List

    /// <summary>
    /// Event kinds for TrackNormalFbEvent. The first fourteen map to Facebook event names.
    /// START_TUTORIAL, LOGIN and SHARE reach only Firebase, and END_TUTORIAL reaches neither.
    /// </summary>
    public enum EnumFacebookEvent
    {
        EVENT_NAME_ACHIEVED_LEVEL,
        EVENT_NAME_ACTIVATED_APP,
        EVENT_NAME_ADDED_PAYMENT_INFO,
        EVENT_NAME_ADDED_TO_CART,
        EVENT_NAME_ADDED_TO_WISHLIST,
        EVENT_NAME_COMPLETED_REGISTRATION,
        EVENT_NAME_COMPLETED_TUTORIAL,
        EVENT_NAME_INITIATED_CHECKOUT,
        EVENT_NAME_PURCHASED,
        EVENT_NAME_RATED,
        EVENT_NAME_SEARCHED,
        EVENT_NAME_SPENT_CREDITS,
        EVENT_NAME_UNLOCKED_ACHIEVEMENT,
        EVENT_NAME_VIEWED_CONTENT,
        EVENT_NAME_START_TUTORIAL,
        EVENT_NAME_END_TUTORIAL,
        EVENT_NAME_LOGIN,
        EVENT_NAME_SHARE
    }

    /// <summary>
    /// Sent to the Facebook wrapper by its enum name through ToString, so renaming a member changes
    /// the event name that is sent. None means no event.
    /// </summary>
    public enum EnumFacebookTrack {
        None,
        Before_Soft_Update,
    }

    /// <summary>
    /// Each value is the integer code that TrackNormalEvent passes to the party-track controller.
    /// None (0) is never sent.
    /// </summary>
    public enum EnumPartyTrack
    {
        None, // 預設無
        Before_Soft_Update = 67282, //開軟更前事件，並且代表舊玩家
        Soft_Update_done = 67283, // 開軟更頁面發送
        Login = 67284, //進入作圖畫面
        Combat_teaching_done = 67285, //第一場戰鬥教學完成
        Combat_teaching_1_1_done = 67711,  //第一場戰鬥教學完成1_1
        Nickname = 67286, //玩家自創暱稱
        purchase_t12k_00045 = 67287, //6 diamond虛擬寶石 45元 購買
        purchase_t12k_00135 = 67288, //18 diamond虛擬寶石 135元 購買
        purchase_t12k_00240 = 67289, //35 diamond虛擬寶石 240元 購買
        purchase_t12k_00480 = 67290, //80 diamond虛擬寶石 480元 購買
        purchase_t12k_00750 = 67291, //130 diamond虛擬寶石 750元 購買
        purchase_t12k_01500 = 67292, //300 diamond虛擬寶石 1500元 購買
        purchase_t12k_02700 = 67293, //600 diamond虛擬寶石 2700元 購買
        purchase_t12k_05900 = 67294, //1500 diamond虛擬寶石 5900元 購買
        purchase_t12k_pack01_30 = 69559, //+33 diamond
        purchase_t12k_pack02_90 = 69560, //+105 diamond
        purchase_t12k_pack03_150 = 69561, //+195 diamond
        purchase_t12k_pack04_300 = 69562, //+420 diamond
        purchase_t12k_pack05_450 = 69563, //+660 diamond
        purchase_t12k_pack06_890 = 69564, //+1330 diamond
        purchase_t12k_pack07_1490 = 69565, //+2280 diamond
        purchase_t12k_pack08_2990 = 69566, //+5000 diamond
        purchase_t12k_month_bronze = 69556, //+1400diamond
        purchase_t12k_automonth_silver = 69557, //+3000diamond
        purchase_t12k_automonth_gold = 69558, //+4500diamond
    }

    #endregion

    #region Firebase Parameter Name
    /// <summary>
    /// Firebase的param名稱
    /// </summary>
    public static class AppEventParameterName
    {
        /// <summary>
        /// These strings are the keys of the parameters dictionary given to TrackNormalFbEvent. The
        /// Firebase branch reads RegistrationMethod and ContentID directly from that dictionary.
        /// </summary>
        public const string ContentID = "fb_content_id";
        public const string ContentType = "fb_content_type";
        public const string Currency = "fb_currency";
        public const string Description = "fb_description";
        public const string Level = "fb_level";
        public const string MaxRatingValue = "fb_max_rating_value";
        public const string NumItems = "fb_num_items";
        public const string PaymentInfoAvailable = "fb_payment_info_available";
        public const string RegistrationMethod = "fb_registration_method";
        public const string SearchString = "fb_search_string";
        public const string Success = "fb_success";
    }
    #endregion

    /// <summary>
    /// Stays null in the JpOnlyJ and SE_AsiaOnlyA builds, because Awake creates it only for other
    /// builds. Purchase and event reporting test it before calling the party tracker.
    /// </summary>
    TeldatiaPartyTrackController partyController;    //打點工具
    /// <summary>
    /// Static, so it holds across instances and lets InitFirebase run its setup only once. It is
    /// set true only after dependencies are available and messaging handlers are attached.
    /// </summary>
    public static bool isFirebaseInit = false;  //firebase初始化
    /// <summary>
    /// Replaced by the token from each FCM TokenReceived event; until the first one arrives it
    /// keeps this default text.
    /// </summary>
    public static string firebaseCloudMessageToken = "default device Token";

    /// <summary>
    /// Order id of the purchase in progress. TrackPurchaseStarted builds it, and the success and
    /// failure reports reuse it. It is empty until the first start.
    /// </summary>
    private string OrderID = string.Empty;
    public TrackingModule()
    {
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
    }

    void Awake()
    {
        // Outside the JpOnlyJ and SE_AsiaOnlyA builds, the party-track controller prefab is loaded
        // from Resources and parented under this module's object. The order below matters:
        // InitFirebase runs before the activation event so that isFirebaseInit can already be true
        // when that event checks it.
        if (!RPS_ProjectSettings.isVersion_JpOnlyJ && 
            !RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
        {
            //非日本版需要去打點   根據臺灣的打法
            UnityEngine.Object _go = Resources.Load("TeldatiaPartyTrackController");
            GameObject ohd = Instantiate(_go, base.gameObject.transform) as GameObject;
            partyController = ohd.GetComponent<TeldatiaPartyTrackController>();
        }

        //Init Firebase
        InitFirebase();
        //開啟APP
        TrackNormalFbEvent(EnumFacebookEvent.EVENT_NAME_ACTIVATED_APP, null);

        //Init TapDB
        InitTapDB();

        //開啟JP adjust
        if (RPS_ProjectSettings.isVersion_JpOnlyJ && AdjustManager.IsAdjustExist)
        {
            AdjustManager.StartAdjust();
        }
    }

    #region 儲值紀錄
    /// <summary>
    /// Reports a completed purchase. JpOnlyJ and SE_AsiaOnlyA builds send it only to AdjustManager
    /// (when present) and TapDB. Other builds send it to the party tracker, the Facebook wrapper
    /// and TapDB. TapDB receives the OrderID from the last TrackPurchaseStarted, not the product
    /// name.
    /// </summary>
    public void TrackPurchase(string productName, string currency, double price) {
        //日本或新加坡的打法
        if (RPS_ProjectSettings.isVersion_JpOnlyJ || 
            RPS_ProjectSettings.isVersion_SE_AsiaOnlyA) {
            if (AdjustManager.IsAdjustExist)
            {
                // AdjustManager takes price before currency, unlike this method's own parameter
                // order.
                AdjustManager.TrackPurchase(productName, price, currency);
            }
            TapDB.onChargeSuccess(OrderID);
            return;
        }

        // 於付款成功包給後  呼叫此Method回報成交事件。
        if(partyController != null) {
            // The call is static, but it is gated on partyController so it runs only when Awake
            // created the controller.
            TeldatiaPartyTrackController.SendPurchaseEvent(productName, currency, price);
        }
        //Facebook
        TeldatiaFacebook_PORPG.instance.TrackPurchaseEvent(currency, price);
        Debug.Log("TrackPurchase Order:" + OrderID);
        TapDB.onChargeSuccess(OrderID);
    }
	/// <summary>
	/// Reports only the TapDB charge success for the current OrderID. None of its three parameters
	/// are read.
	/// </summary>
	public void TrackPurchaseTapDBTest(string productName, string currency, double price) {
        Debug.Log("TrackPurchase Order:" + OrderID);
        TapDB.onChargeSuccess(OrderID);
    }

    /// <summary>
    /// Sends TapDB a failure for the current OrderID with the given message. The id is left
    /// unchanged until the next TrackPurchaseStarted replaces it.
    /// </summary>
    public void TrackPurchaseFailed(string errorMessage)
    {
        Debug.Log("TrackPurchaseFailed Order:" + OrderID);
        TapDB.onChargeFail(OrderID, errorMessage);
    }
    /// <summary>
    /// Builds a new OrderID from the account string plus a random six-digit suffix. Range's upper
    /// bound is exclusive, so the suffix runs from 100000 to 999998; account "abc" could give
    /// "abc482913".
    /// </summary>
    public void TrackPurchaseStarted(string productName, int price, int getVirtualAmount)
    {
        OrderID = Singleton<AccountModule>.Ins.Account + UnityEngine.Random.Range(100000, 999999).ToString();
        Debug.Log("TrackPurchaseStarted Order:" + OrderID + ", productName:" + productName + ", Price:" + price + ", VirtualAmount:" + getVirtualAmount);

        // TapDB receives the price multiplied by 100, with the currency always TWD; a price of 45
        // is sent as 4500.
        TapDB.onChargeRequest(OrderID, productName, price * 100, "TWD", getVirtualAmount, string.Empty);
    }

    #endregion 儲值紀錄

    #region 玩家打點

    //玩家自訂事件 code int
    public void TrackNormalEvent(EnumPartyTrack eventTypePT = EnumPartyTrack.None, EnumFacebookTrack eventTypeFB = EnumFacebookTrack.None)
    {
        // Sends nothing in the JpOnlyJ and SE_AsiaOnlyA builds. Otherwise the party-track code
        // goes out only when the controller exists and the code is not None. The Facebook event
        // goes out only when it is not None, and one call can send both.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ ||
            RPS_ProjectSettings.isVersion_SE_AsiaOnlyA) return;

        if(partyController != null && eventTypePT != EnumPartyTrack.None)
            TeldatiaPartyTrackController.SendEvnet((int)eventTypePT);
        if(eventTypeFB != EnumFacebookTrack.None)
            TeldatiaFacebook_PORPG.instance.TrackEvent(eventTypeFB.ToString());
    }

    /// <summary>
    /// Same as the overload above with the argument order swapped, so callers can give the Facebook
    /// event first. It forwards after the same build check.
    /// </summary>
    public void TrackNormalEvent(EnumFacebookTrack eventTypeFB = EnumFacebookTrack.None, EnumPartyTrack eventTypePT = EnumPartyTrack.None)
    {
        if (RPS_ProjectSettings.isVersion_JpOnlyJ ||
            RPS_ProjectSettings.isVersion_SE_AsiaOnlyA) return;
        TrackNormalEvent(eventTypePT, eventTypeFB);
    }
    //FB 自訂事件
    public void TrackNormalFbEvent(EnumFacebookEvent eventEnum, Dictionary<string, object> parameters)
    {
        // Returns early in the JpOnlyJ and SE_AsiaOnlyA builds, so Firebase also gets no events
        // from this method there.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ ||
            RPS_ProjectSettings.isVersion_SE_AsiaOnlyA) return;
        //FaceBook
        string eventName = string.Empty;
        // Maps the enum to the Facebook SDK's standard event names. Kinds without a case get an
        // empty name and skip Facebook.
        switch(eventEnum)
        {
            case EnumFacebookEvent.EVENT_NAME_ACHIEVED_LEVEL:
                eventName = "fb_mobile_level_achieved";
                break;
            case EnumFacebookEvent.EVENT_NAME_ACTIVATED_APP:
                eventName = "fb_mobile_activate_app";
                break;
            case EnumFacebookEvent.EVENT_NAME_ADDED_PAYMENT_INFO:
                eventName = "fb_mobile_add_payment_info";
                break;
            case EnumFacebookEvent.EVENT_NAME_ADDED_TO_CART:
                eventName = "fb_mobile_add_to_cart";
                break;
            case EnumFacebookEvent.EVENT_NAME_ADDED_TO_WISHLIST:
                eventName = "fb_mobile_add_to_wishlist";
                break;
            case EnumFacebookEvent.EVENT_NAME_COMPLETED_REGISTRATION:
                eventName = "fb_mobile_complete_registration";
                break;
            case EnumFacebookEvent.EVENT_NAME_COMPLETED_TUTORIAL:
                eventName = "fb_mobile_tutorial_completion";
                break;
            case EnumFacebookEvent.EVENT_NAME_INITIATED_CHECKOUT:
                eventName = "fb_mobile_initiated_checkout";
                break;
            case EnumFacebookEvent.EVENT_NAME_PURCHASED:
                eventName = "fb_mobile_purchase";
                break;
            case EnumFacebookEvent.EVENT_NAME_RATED:
                eventName = "fb_mobile_rate";
                break;
            case EnumFacebookEvent.EVENT_NAME_SEARCHED:
                eventName = "fb_mobile_search";
                break;
            case EnumFacebookEvent.EVENT_NAME_SPENT_CREDITS:
                eventName = "fb_mobile_spent_credits";
                break;
            case EnumFacebookEvent.EVENT_NAME_UNLOCKED_ACHIEVEMENT:
                eventName = "fb_mobile_achievement_unlocked";
                break;
            case EnumFacebookEvent.EVENT_NAME_VIEWED_CONTENT:
                eventName = "fb_mobile_content_view";
                break;
            default:
                eventName = string.Empty;
                break;
        }
        if (eventName != string.Empty)
        {
            TeldatiaFacebook_PORPG.instance.TrackEventWithParameters(eventName, parameters);
        }
        // Firebase events are logged only after InitFirebase has finished. Events sent before that
        // are dropped, not queued.
        if(isFirebaseInit)
        {
            // Most kinds log their enum name with the dictionary converted by DictToString.
            // ADDED_TO_CART, ADDED_TO_WISHLIST, RATED, SEARCHED, SPENT_CREDITS, VIEWED_CONTENT and
            // END_TUTORIAL have no case and log nothing.
            switch(eventEnum) {
                // Firebase Log Event + 字典
                case EnumFacebookEvent.EVENT_NAME_ACHIEVED_LEVEL:
                    //到達等級
                    FirebaseAnalytics.LogEvent(eventEnum.ToString(), DictToString(parameters));                   
                    break;
                case EnumFacebookEvent.EVENT_NAME_ACTIVATED_APP:
                    //開啟遊戲
                    FirebaseAnalytics.LogEvent(eventEnum.ToString(), DictToString(parameters));                    
                    break;
                case EnumFacebookEvent.EVENT_NAME_ADDED_PAYMENT_INFO:
                    //付費資訊
                    FirebaseAnalytics.LogEvent(eventEnum.ToString(), DictToString(parameters));
                    break;
                // The dictionary must hold a string under RegistrationMethod, or the lookup or the
                // cast throws. That string becomes the Firebase sign-up method.
                case EnumFacebookEvent.EVENT_NAME_COMPLETED_REGISTRATION:
                    //註冊完成
                    FirebaseAnalytics.LogEvent(
                        FirebaseAnalytics.EventSignUp,
                        FirebaseAnalytics.ParameterSignUpMethod,
                        (string)parameters[AppEventParameterName.RegistrationMethod]);
                    break;
                case EnumFacebookEvent.EVENT_NAME_START_TUTORIAL:
                    //作圖畫面
                    FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialBegin);
                    break;
                // Requires a boxed int under ContentID. Only content id 890000012 logs the
                // Firebase tutorial-complete event; other ids log nothing.
                case EnumFacebookEvent.EVENT_NAME_COMPLETED_TUTORIAL:
                    //完成教學戰鬥
                    if ((int)parameters[AppEventParameterName.ContentID] == 890000012)
                        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialComplete);
                    break;
				case EnumFacebookEvent.EVENT_NAME_INITIATED_CHECKOUT:
                    //付費意願
                    FirebaseAnalytics.LogEvent(eventEnum.ToString(), DictToString(parameters));
                    break;
                case EnumFacebookEvent.EVENT_NAME_PURCHASED:
                    //成交
                    FirebaseAnalytics.LogEvent(eventEnum.ToString(), DictToString(parameters));
                    break;
                case EnumFacebookEvent.EVENT_NAME_UNLOCKED_ACHIEVEMENT:
                    //解鎖成就
                    FirebaseAnalytics.LogEvent(eventEnum.ToString(), DictToString(parameters));
                    break;
                // Logs the Firebase login event with an empty sign-up method parameter.
                case EnumFacebookEvent.EVENT_NAME_LOGIN:
                    //login
                    FirebaseAnalytics.LogEvent(
                        FirebaseAnalytics.EventLogin,
                        FirebaseAnalytics.ParameterSignUpMethod,
                        string.Empty);
                    break;
                // Uses the Firebase login event name, with the channel type's name as content type
                // and an empty item id.
                case EnumFacebookEvent.EVENT_NAME_SHARE:
                    FirebaseAnalytics.LogEvent(
                        FirebaseAnalytics.EventLogin,
                        new Parameter(FirebaseAnalytics.ParameterContentType, RPS_ProjectSettings.ChannelType().ToString()),
                        new Parameter(FirebaseAnalytics.ParameterItemId, string.Empty));
                    break;
            }
        }
    }

    /// <summary>
    /// Turns each entry into a Firebase Parameter holding the value's ToString text, so
    /// {"fb_level": 5} becomes ("fb_level", "5"). A null dictionary gives an empty array.
    /// </summary>
    public Parameter[] DictToString(Dictionary<string, object> dict)
    {
        List<Parameter> param = new List<Parameter>();
        if (dict != null)
        {
            foreach (KeyValuePair<string, object> kvp in dict)
            {
                param.Add(new Parameter(kvp.Key, kvp.Value.ToString()));
            }
        }
        return param.ToArray();
    }
    #endregion 玩家打點

    #region FireBase

    /// <summary>
    /// firebase初始化
    /// </summary>
    void InitFirebase()
    {
        //editor不用拉SDK
        if (RPS_ProjectSettings.ChannelType() == RPS_ProjectSettings.eChannelType.Unity_Editor) return;
        // The static flag turns any later call into a no-op once setup has succeeded.
        if (isFirebaseInit) return;
        Debug.Log("Firebase Init");
        try
        {
            // When dependencies are missing, setup waits for FixDependenciesAsync and checks again
            // in its continuation, so isFirebaseInit becomes true only after Awake has returned.
            // If they are still missing, the flag stays false and an error is logged.
            DependencyStatus dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
            if (dependencyStatus != DependencyStatus.Available)
            {
                Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
                    dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                    if (dependencyStatus == DependencyStatus.Available)
                    {
                        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

                        //Init Firebase Message
                        InitFirebaseMessage();

                        isFirebaseInit = true;
                    }
                    else
                    {
                        Debug.LogError(
                          "Could not resolve all Firebase dependencies: " + dependencyStatus);
                    }
                });
            }
            else
            {
                // If they are avalible, Initialize Firebase  
                FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

                //Init Firebase Message
                InitFirebaseMessage();

                isFirebaseInit = true;
            }

        }
        catch(Exception e)
        {
            // Exceptions thrown synchronously are logged as warnings, and isFirebaseInit stays
            // false so a later InitFirebase call can try again.
            Debug.LogWarning("Firebase Init Exception:" + e);
        }
    }

    #region FireBase Message

    /// <summary>
    /// FireBase FCM
    /// </summary>
    void InitFirebaseMessage()
    {
        // Both events are static, so each call adds another subscription. InitFirebase calls this
        // only on the paths that then set isFirebaseInit.
        FirebaseMessaging.MessageReceived += OnMessageReceived;
        FirebaseMessaging.TokenReceived += OnTokenReceived;

        Debug.Log("Firebase Messaging Initialized");
    }

    private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
    }

    // Display the token that gets received.
    private void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        // Stores the newest token in the static field, replacing the default text or an earlier
        // token.
        firebaseCloudMessageToken = token.Token;
    }

    #endregion FireBase Message

    #endregion FireBase

    #region TapDB
    void InitTapDB()
    {
        Debug.Log("InitTapDB");
        // The app id is chosen by build flag: JpOnlyJ first, then SE_AsiaOnlyA, else the default.
        // The channel argument is the name of PurchaseChannelType.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            TapDB.onStart("YOUR_TAPDB_APP_ID_JP", RPS_ProjectSettings.PurchaseChannelType.ToString(), string.Empty, false);
        }
        else if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
        {
            TapDB.onStart("YOUR_TAPDB_APP_ID_SE_ASIA", RPS_ProjectSettings.PurchaseChannelType.ToString(), string.Empty, false);
        }
        else
        {
            TapDB.onStart("YOUR_TAPDB_APP_ID_DEFAULT", RPS_ProjectSettings.PurchaseChannelType.ToString(), string.Empty, false);
        }
    }

    /// <summary>
    /// tapDB的setUser跟setServer設定 會影響tapDB紀錄
    /// </summary>
    public void TapDBLogin()
    {
        TGTUserType type = TGTUserType.TGTTypeAnonymous;
        // Accounts from FaceBook, TeldatiaAccount, Vse and Brabevel count as registered; every other
        // type counts as anonymous.
        switch (Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().AccountType)
        {
            case eAccountType.FaceBook:
            case eAccountType.TeldatiaAccount:
                type = TGTUserType.TGTTypeRegistered;
                break;
            case eAccountType.None:
            case eAccountType.Guest:
            case eAccountType.TestAccount:
                type = TGTUserType.TGTTypeAnonymous;
                break;
            case eAccountType.Vse:
                type = TGTUserType.TGTTypeRegistered;
                break;
            case eAccountType.Brabevel:
                type = TGTUserType.TGTTypeRegistered;
                break;
            default:
                type = TGTUserType.TGTTypeAnonymous;
                break;
        }

        Debug.Log("TapDBLogin Account:" + Singleton<AccountModule>.Ins.Account + ", userType:" + type + ", Name:" + Singleton<PlayerModule>.Ins.Name);
        // Sets the TapDB user from the account id, the chosen type, unknown sex, 0 and the player
        // name. Server and level follow, using the account type of the last successful login.
        TapDB.setUser(Singleton<AccountModule>.Ins.Account, type, TGTUserSex.TGTSexUnknown, 0, Singleton<PlayerModule>.Ins.Name);
        TapDB.setServer(Singleton<AccountModule>.Ins.MyServerName);
        TapDBSetUpLevel();
    }

    /// <summary>
    /// tapDB的lv要持續與遊戲內相同
    /// 因為tapDB的時間是取那一刻的lv
    /// </summary>
    public void TapDBSetUpLevel()
    {
        // TapDB gets lv + 1, so a stored lv of 0 is reported as level 1. JpTrackLv uses the same
        // offset.
        Debug.Log("TapDBSetUpLevel: " + (Singleton<PlayerModule>.Ins.lv + 1));
        TapDB.setLevel(Singleton<PlayerModule>.Ins.lv + 1);
    }
    #endregion TapDB

    #region JP Track
    ///<summary>
    /// 打adjust
    /// </summary>
    public void JpTrackNormal(string eventName)
    {
        // Every Jp* method ends here, so outside the JpOnlyJ build they send nothing.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            AdjustManager.TrackEvent(eventName);
        }
    }

    ///<summary>
    /// 日本打Lv用
    /// </summary>
    public void JpTrackLv()
    {
        // Levels 3 to 15 and selected milestones up to 100 send "reach_lv" plus the number. A
        // stored lv of 19 becomes 20 and sends reach_lv20, while 16 sends nothing.
        int lv = Singleton<PlayerModule>.Ins.lv + 1;
        switch (lv)
        {
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 20:
            case 25:
            case 30:
            case 35:
            case 40:
            case 45:
            case 50:
            case 60:
            case 70:
            case 80:
            case 90:
            case 100:
                JpTrackNormal("reach_lv" + lv);
                break;
        }
    }

    /// <summary>
    /// 日本打過關
    /// </summary>
    public void JpTrackStageClear(int sectionId)
    {
        // Each listed section id sends its chapter clear event on every call. Only chapter 07 is
        // sent once, guarded by a stored flag.
        switch (sectionId)
        {
            case 102000051:
                JpTrackNormal("clear_chapter01");
                break;
            case 102000105:
                JpTrackNormal("clear_chapter02");
                break;
            case 102000159:
                JpTrackNormal("clear_chapter03");
                break;
            case 102000213:
                JpTrackNormal("clear_chapter04");
                break;
            case 102000267:
                JpTrackNormal("clear_chapter05");
                break;
            case 102000321:
                JpTrackNormal("clear_chapter06");
                break;
            case 102000375:
                // The flag is saved before JpTrackNormal checks the build, so outside JpOnlyJ it
                // is still set and the event will not be sent later from this device.
                bool isRecord = Singleton<PlayerPrefsModule>.Ins.GetBool("clear_chapter07", false);
                if (!isRecord)
                {
                    Singleton<PlayerPrefsModule>.Ins.SetBool("clear_chapter07", true);
                    JpTrackNormal("clear_chapter07");
                }
                break;
        }
    }

    /// <summary>
    /// 日本打: 作圖
    /// </summary>
    public void JpTrackTeaching(int teachId)
    {
        // Only teach id 890000001 is tracked; any other id is just logged.
        switch (teachId)
        {
            case 890000001:
                JpTrackNormal("tutorial_01_name");
                break;
            default:               
                Debug.Log("其他還沒記到的:" + teachId);
                break;
        }
    }

    /// <summary>
    /// 日本打: btnId+teachingActionId
    /// </summary>
    public void JpTrackTeaching(string teachBtnId, int teachingActionId)
    {
        Debug.Log("JpTrackTeaching: " + teachBtnId + ", " + teachingActionId);
        // An event fires only when both the button id and the action id match. 01_06 maps two
        // action ids to two events, and 10_mugen ignores the action id.
        switch (teachBtnId)
        {
            case "24_01":
                if(teachingActionId == 892000010)
                {
                    JpTrackNormal("tutorial_02_1_1_1");
                }
                break;
            case "05_05":
                if(teachingActionId == 892000019)
                {
                    JpTrackNormal("tutorial_03_gacha");
                }
                break;
            case "05_07":
                if (teachingActionId == 892000021)
                {
                    JpTrackNormal("tutorial_04_getRita");
                }
                break;
            case "01_06":
                if (teachingActionId == 892000033)
                {
                    JpTrackNormal("tutorial_05_levelup");
                }
                else if (teachingActionId == 892000058)
                {
                    JpTrackNormal("tutorial_07_rank");
                }
                break;
            case "10_15":
                if (teachingActionId == 892000042)
                {
                    JpTrackNormal("tutorial_06_1_1_2");
                }
                break;
            case "32_01":
                if (teachingActionId == 892004002)
                {
                    JpTrackNormal("tutorial_08_mail");
                }
                break;
            case "28_03":
                if (teachingActionId == 892000157)
                {
                    JpTrackNormal("tutorial_09_seiten");
                }
                break;
            case "10_mugen":
                // Like chapter 07, this flag is saved in every build, so it marks the event as
                // sent even where JpTrackNormal sends nothing.
                bool isRecord = Singleton<PlayerPrefsModule>.Ins.GetBool("Jp_Infinity_Gacha", false);
                if (!isRecord)
                {
                    Singleton<PlayerPrefsModule>.Ins.SetBool("Jp_Infinity_Gacha", true);
                    JpTrackNormal("tutorial_10_mugen");
                }
                break;
            default:
                Debug.Log("其他還沒記到的: " + teachBtnId + ", " + teachingActionId);
                break;
        }
    }

    #endregion JP Track
}
