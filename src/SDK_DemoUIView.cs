/*
 * Draws an IMGUI test panel that lays out rows of buttons on every OnGUI pass and sends most
 * clicks to TeldatiaFacebook_PORPG, DataModuleManager with TeldatiaLocalNotification, IAPModule,
 * TeldatiaGCMManager or the clipboard. Start stores the instance in the static messageInstance,
 * which Globat_InitMessage later uses to hook Firebase Messaging events. Received messages and
 * tokens pass through DebugLog into a size-capped log buffer. The logMessage field is shared:
 * DebugLog and several button callbacks overwrite it, and the last part of OnGUI shows whatever it
 * holds. The serializable friend-list classes and ScreenPushInsideDetect's aspect-ratio checks sit
 * beside the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Firebase;
using Firebase.Messaging;


/// <summary>
/// Serializable shape for a friend list: a data array whose entries carry an id, a name and a
/// nested Picture holding a silhouette flag and a url.
/// </summary>
[System.Serializable]
public class OtherFriendList
{
    public OtherFriendClass[] data;
}
[System.Serializable]
public class OtherFriendClass
{
    public string id;
    public string name;
    public Picture picture;
}
[System.Serializable]
public class Picture
{
    public pictureData data { get; set; }
}
[System.Serializable]
public class pictureData
{
    public bool is_silhouette;
    public string url;
}

public class ScreenPushInsideDetect
{

    /// <summary>
    /// Returns true when the long side divided by the short side exceeds 1.85, in either
    /// orientation; e.g. 2436x1125 gives about 2.17 (true), while 1920x1080 gives about 1.78
    /// (false).
    /// </summary>
    public static bool Is_iPhoneX_ModeDetect()
    {
        // Taking the larger and smaller side makes the ratio the same in portrait and landscape,
        // and storing them as floats keeps the division from being integer division.
        float bigMode = Screen.width > Screen.height ? Screen.width : Screen.height;
        float smallMode = Screen.width < Screen.height ? Screen.width : Screen.height;
        if (bigMode / smallMode > 1.85f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns true for screens squarer than 1.4:1, e.g. 2048x1536 gives about 1.33 (true) and
    /// 1920x1080 about 1.78 (false); ratios from 1.4 up to 1.85 make both detectors return false.
    /// </summary>
    public static bool Is_iPad_ModeDetect()
    {
        float bigMode = Screen.width > Screen.height ? Screen.width : Screen.height;
        float smallMode = Screen.width < Screen.height ? Screen.width : Screen.height;
        if (bigMode / smallMode < 1.4f)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

}

public class SDK_DemoUIView : MonoBehaviour
{

    /// <summary>
    /// Filled by the login button's callback and later passed to CreateFBPictureToGobj; it stays
    /// empty until that callback has run.
    /// </summary>
    private string FB_ID = string.Empty;
    private int _fiveSecondNotificationId;
    private int _tenSecondNotificationId;

    /// <summary>
    /// Text shown at the bottom of the panel; DebugLog and several button callbacks assign it, so
    /// the label shows only the most recent writer.
    /// </summary>
    string logMessage;
	/// <summary>
	/// Newline-terminated entries, kept by DebugLog at or below kMaxLogSize characters.
	/// </summary>
	string logText = string.Empty;
    const int kMaxLogSize = 16382;
    GUIStyle fontStyle;

    string uuid;
    string device_token;
    /// <summary>
    /// Makes the UUID button two-step: the first press registers, later presses read the values.
    /// </summary>
    bool isGCM_Register;

    /// <summary>
    /// Set in Start; Globat_InitMessage reads it, so that method works only after Start has run on
    /// an instance, otherwise it hits a null reference.
    /// </summary>
    public static SDK_DemoUIView messageInstance;

	// Use this for initialization
	void Start ()
    {
        fontStyle = new GUIStyle();
        fontStyle.fontSize = 18;
        fontStyle.normal.textColor = Color.black;

        messageInstance = this;
	}

    public static void Globat_InitMessage()
    {
        // Goes through the static instance so code without a reference to the panel can start
        // messaging.
        messageInstance.InitializeFirebase();
    }

    void InitializeFirebase()
    {

        // The handlers are attached with +=, so each extra call of InitializeFirebase adds another
        // subscription and every message is then logged once per call.
        Firebase.Messaging.FirebaseMessaging.MessageReceived += OnMessageReceived;
        Firebase.Messaging.FirebaseMessaging.TokenReceived += OnTokenReceived;
        Firebase.Messaging.FirebaseMessaging.Subscribe(string.Empty);
        DebugLog("Firebase Messaging Initialized");
    }

    /// <summary>
    /// Appends the entry plus a newline, removes whole leading lines until the buffer fits in
    /// kMaxLogSize, copies it to logMessage for display and prints the entire buffer to the Unity
    /// console.
    /// </summary>
    private void DebugLog(string log)
    {
        logText += log+"\n";

        // Each pass drops the oldest line; because every entry ends in a newline, a line is always
        // found. E.g. 16,390 characters with a 20-character first line become 16,370 after one
        // pass, which is under 16,382.
        while (logText.Length > kMaxLogSize)
        {
            int index = logText.IndexOf("\n");
            logText = logText.Substring(index + 1);
        }

        logMessage = logText;

        UnityEngine.Debug.Log(logMessage);
    }

    /// <summary>
    /// Logs the notification title and body when present, the sender, the link if set, then each
    /// data pair on its own indented line; every piece goes through DebugLog, so a large payload
    /// can push older lines out of the buffer.
    /// </summary>
    public virtual void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        DebugLog("Received a new message");
        var notification = e.Message.Notification;
        if (notification != null)
        {
            DebugLog("title: " + notification.Title);
            DebugLog("body: " + notification.Body);
        }
        if (e.Message.From.Length > 0)
            DebugLog("from: " + e.Message.From);
        if (e.Message.Link != null)
        {
            DebugLog("link: " + e.Message.Link.ToString());
        }
        if (e.Message.Data.Count > 0)
        {
            DebugLog("data:");
            foreach (KeyValuePair<string, string> iter in e.Message.Data)
            {
                DebugLog("  " + iter.Key + ": " + iter.Value);
            }
        }
    }

    public virtual void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        DebugLog("Received Registration Token: " + token.Token);
    }

    /// <summary>
    /// Unity calls this for each GUI event, possibly several times per frame, and a button's block
    /// runs only on the event where the click registers; every BeginHorizontal needs its matching
    /// EndHorizontal.
    /// </summary>
    void OnGUI()
    {
        GUILayout.BeginHorizontal();

        if (GUILayout.Button("1.Init_FB", GUILayout.Width(150), GUILayout.Height(80)))
        {
            Debug.Log("Init_FB");
        }

        if (GUILayout.Button("2.FB_Login", GUILayout.Width(150), GUILayout.Height(80)))
        {
            Debug.Log("FB_Login");

            // When the callback runs it only logs the result and stores the returned ID for the
            // ChangeFBIcon button.
            TeldatiaFacebook_PORPG.instance.LoginThenGetFB_ID((iErrorCode,FBID,FBName) =>
            {
                
                Debug.Log("FBLoginStatic : " + iErrorCode + ",FB_ID : " + FBID + ",FB_Name : " + FBName);

                FB_ID = FBID;

            });

        }
        if (GUILayout.Button("3.Get_FB_Friend", GUILayout.Width(150), GUILayout.Height(80)))
        {
            Debug.Log("Get_FB_Friend");

            TeldatiaFacebook_PORPG.instance.GetFriendList((iErrorCode,iFB_FriendList) =>
            {
                Debug.Log("Get_FB_FriendStatic : " + iErrorCode + ",FriendList : " + iFB_FriendList);
            });

        }

        if (GUILayout.Button("4.showGameRequestDialog", GUILayout.Width(150), GUILayout.Height(80)))
        {
            Debug.Log("showGameRequestDialog");
            
        }

        if (GUILayout.Button("5.ChangeFBIcon", GUILayout.Width(150), GUILayout.Height(80)))
        {
            Debug.Log("ChangeFBIcon");
            // Uses whatever FB_ID holds, which is empty if the login callback has not run yet.
            TeldatiaFacebook_PORPG.instance.CreateFBPictureToGobj(FB_ID, (iGO) =>
            {
                Debug.Log("iGO : " + iGO.name);

            });

        }
        


        if (GUILayout.Button("6.Show Share Dialog", GUILayout.Width(150), GUILayout.Height(80)))
        {

            Debug.Log("Show Share Dialog");

            // The callback only logs the returned code.
            TeldatiaFacebook_PORPG.instance.Feed("http://www.google.com", "Title_Text", "The Is Description", "http://prime31.com/assets/images/prime31logo.png",(ierrorCode) =>
            {
                Debug.Log("發文成功或失敗 : " + ierrorCode);

            });
        }

        if (GUILayout.Button("7.LoginOut", GUILayout.Width(150), GUILayout.Height(80)))
        {
            Debug.Log("LoginOut");
            TeldatiaFacebook_PORPG.instance.Logout();

        }

        GUILayout.EndHorizontal();

        //==================================================================================================================================

        GUILayout.BeginHorizontal();

        if (GUILayout.Button("1.Init_Notification", GUILayout.Width(100), GUILayout.Height(80)))
        {
            Debug.Log("Init_Notification");
            // Notifications are scheduled only inside the callback, after the settings module has
            // loaded; the callback's argument is ignored.
            Singleton<DataModuleManager>.Ins.CreateSettingsModule_and_LoadSettings((noNeed) =>
            {
                TeldatiaLocalNotification.Schdule();
            });

        }

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        GUILayout.Space(20);
        if (GUILayout.Button("1.IAPLogin", GUILayout.Width(200), GUILayout.Height(80)))
        {
            Debug.Log("IAPLogin");

            // The result also replaces logMessage so it appears in the on-screen label.
            Singleton<IAPModule>.Ins.Initialize((iLogin) =>
            {
                Debug.Log("IAPLogin : " + iLogin);

                logMessage = "IAPLogin : " + iLogin;
            });
        }

        GUILayout.Space(20);

        if (GUILayout.Button("2.GetAllProductList", GUILayout.Width(200), GUILayout.Height(80)))
        {
            Debug.Log("GetAllProductList");

            // Requests one fixed product key, the same key that the Buy_Google button purchases.
            string[] iIAPKeyID = new string[] { "elestgp9000120" };


            Singleton<IAPModule>.Ins.GetAllProductList(iIAPKeyID, (iProduct) =>
            {
                Debug.Log("iProduct : " + iProduct);

                logMessage = "get list result: " + iProduct;

            });

        }

        GUILayout.Space(20);

        if (GUILayout.Button("3.Buy_Google", GUILayout.Width(200), GUILayout.Height(80)))
        {
            Debug.Log("Buy_Google");

            Singleton<IAPModule>.Ins.BuyProduct("elestgp9000120",120,120, (iIapProductData) =>
            {
                Debug.Log("iErrorCode : " + iIapProductData.IsSuccess + ",iSignature : " + iIapProductData.Signature+",iOriginalJson : "+ iIapProductData.OriginalJson);

                logMessage = "iErrorCode : " + iIapProductData.IsSuccess + ",iSignature : " + iIapProductData.Signature + ",iOriginalJson : " + iIapProductData.OriginalJson;

            });
        }
        GUILayout.EndHorizontal();

        //==================================================================================================================================

        GUILayout.BeginHorizontal();

        if (GUILayout.Button("1.Open_WebView", GUILayout.Width(100), GUILayout.Height(80)))
        {
            Debug.Log("Open_WebView");

            logMessage = "Open_WebView";

            // The search includes inactive scene objects, so Placard_MainUI is found while it is
            // hidden. Deactivating this object also stops its OnGUI, which hides
            // every button here.
            GameObject placardMain = System.Array.Find(Resources.FindObjectsOfTypeAll<GameObject>(), g => g.name == "Placard_MainUI" && g.scene.IsValid());

            if (placardMain != null)
            {
                placardMain.SetActive(true);
                gameObject.SetActive(false);
            }

        }

        if (GUILayout.Button("2.Close_WebView", GUILayout.Width(100), GUILayout.Height(80)))
        {
            Debug.Log("Close_WebView");

            logMessage = "Close_WebView";
        }

        if (GUILayout.Button("3.OpenDialogViewForAndroid", GUILayout.Width(100), GUILayout.Height(80)))
        {
            Debug.Log("OpenDialogViewForAndroid");


        }

        GUILayout.EndHorizontal();

        GUILayout.Space(20);

        //==================================================================================================================================

        GUILayout.BeginHorizontal();

        // Both scheduling buttons build an AlarmInfo due a fixed number of seconds after
        // DateTime.Now and pass the current time as the second argument.
        if (GUILayout.Button("Schedule Notification in 5s", GUILayout.Width(150), GUILayout.Height(80)))
        {
            TeldatiaLocalNotification.AlarmInfo iAlarmInfo = new TeldatiaLocalNotification.AlarmInfo();
            iAlarmInfo.alarmDate = System.DateTime.Now.AddSeconds(5);
            iAlarmInfo.alarmMsg = "Schedule Notification in 5s";
            iAlarmInfo.firstLogin = false;           

            TeldatiaLocalNotification.PushNotification(iAlarmInfo, System.DateTime.Now);
        }

        GUILayout.Space(20);

        if (GUILayout.Button("Schedule Notification in 10s", GUILayout.Width(150), GUILayout.Height(80)))
        {
            TeldatiaLocalNotification.AlarmInfo iAlarmInfo = new TeldatiaLocalNotification.AlarmInfo();
            iAlarmInfo.alarmDate = System.DateTime.Now.AddSeconds(10);
            iAlarmInfo.alarmMsg = "Schedule Notification in 10s";
            iAlarmInfo.firstLogin = false;           

            TeldatiaLocalNotification.PushNotification(iAlarmInfo, System.DateTime.Now);

        }

        GUILayout.Space(20);

        if (GUILayout.Button("Cancel Local Notification", GUILayout.Width(150), GUILayout.Height(80)))
        {
            TeldatiaLocalNotification.CancelAllLocalNotifications();
        }

        GUILayout.Space(20);

        if (GUILayout.Button("Get UUID and DeviceToken", GUILayout.Width(150), GUILayout.Height(80)))
        {
            // The first press only calls Register and sets the flag; udid and deviceToken are read
            // on a later press, so the label below appears only after a second press that finds a
            // non-empty udid.
            if (!isGCM_Register)
            {
                TeldatiaGCMManager.Inst.Register();
                isGCM_Register = true;
            }
            else
            {
                uuid = TeldatiaGCMManager.Inst.udid;
                device_token = TeldatiaGCMManager.Inst.deviceToken;

                Debug.Log("推播用訊息");
                Debug.Log("UUID:" + uuid + ", Device Token:" + device_token);
            }
        }
        GUILayout.EndHorizontal();

        // Redrawn on every GUI pass once uuid has a value.
        if (!string.IsNullOrEmpty(uuid))
        {
            GUILayout.Label("UUID:" + uuid + ", DeviceToken:" + device_token, fontStyle);
        }

        GUILayout.Space(20);

        if (GUILayout.Button("Facebook Take Picture And Post", GUILayout.Width(150), GUILayout.Height(80)))
        {
            // Passes a no-argument callback followed by one that receives a bool result; here both
            // only write to the console.
            TeldatiaFacebook_PORPG.instance.TakeScreenShotAndPost("Take Picture Here", () =>
            {
                Debug.Log("可以開Loading了");


            }, (result) =>
            {

                if (result)
                {
                    Debug.Log("發佈上去了");
                }
                else
                {
                    Debug.Log("發佈失敗了");
                }
            });
        }

        GUILayout.Space(20);

        if (GUILayout.Button("複製推播ID"))
        {
            // Shows the token stored in TrackingModule in the label and also puts it on the
            // clipboard.
            logMessage = TrackingModule.firebaseCloudMessageToken;

            UniClipboard.value = TrackingModule.firebaseCloudMessageToken;

        }

        GUILayout.Space(20);
        if (!string.IsNullOrEmpty(logMessage))
        {
            GUILayout.Label("訊息:" + logMessage, fontStyle);
        }
    }
}
