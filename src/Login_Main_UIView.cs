/*
 * Drives the game's login screen. On Awake it loads saved sound, notification and display settings
 * from PlayerPrefs into static flags and modules, and labels the buttons. After a short delay it
 * checks the network, asks the scheduler server for version data and the real game host, and
 * handles the contract page. It then either shows an account chooser or logs in again with the
 * last successful account. Each chooser branch fills
 * AccountModule.UserCurrent_ManualWantToUse_AccountInfo, and Progress_AccountLogin_ToRPS_Server
 * compares that with the last successful login to choose between binding a guest and a plain
 * login. Web login supplies sid and token, RPS_SendAccountLogin sends the game login packet, and
 * OnAccountLoginRes saves the new record and opens the touch-to-start page; m_current_SendAcc
 * carries the chosen account across these asynchronous callbacks.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;
using System;
using com.teldatia.game.protobuf;


/// <summary>
/// The login flow is a chain of callbacks: most steps end either in a dialog that restarts the game
/// or by handing off to the next Progress_ method, so a step that returns without calling onward
/// leaves the screen waiting on the loading overlay.
/// </summary>
public class Login_Main_UIView : MainUIBase
{
    /// <summary>
    /// Assigned in Start, not Awake, so code reached from Awake must not use it; several methods
    /// below read Singleton&lt;AccountModule&gt;.Ins directly, which is where this field's value
    /// comes from.
    /// </summary>
    private AccountModule m_accountModule;

    /// <summary>
    /// Remembers the last account name typed on the account login or test account page; it is
    /// written when OK is pressed, before the input is validated, and prefills both name fields the
    /// next time either page opens.
    /// </summary>
    private string m_TeldatiaAccountString_playerPrefKey = "m_TeldatiaAccountString_playerPrefKey";
    /// <summary>
    /// Only deleted here, whenever the OK button on the account login or test account page is
    /// pressed.
    /// </summary>
    private string m_CBExchangeCodeString_PW_playerPrefKey = "m_CBExchangeCodeString_PW_playerPrefKey";

    /// <summary>
    /// Static, so the startup movie check in Awake fires once per application run even when this
    /// view is destroyed and built again.
    /// </summary>
    private static bool m_IsShowPV_Movie = false;

    /// <summary>
    /// Identifies which chooser button fired; OpenAccountChoosePage attaches each value to a button
    /// and OnChooseAccTypeBtn switches on it. Btn_BrabevelBind is attached to the object named
    /// Btn_Bind.
    /// </summary>
    public enum eClickBtn
    {
        Btn_Visitor,
        Btn_FB,
        Btn_TeldatiaAccount,
        Btn_TestAccount,
        Btn_BrabevelBind
    };


    /// <summary>
    /// Host of the most recent game-server connection attempt; it is set before connecting, so
    /// Progress_Open_ServerListPage can pass it on even when that attempt failed.
    /// </summary>
    private IP_PortClass m_lastConncetIP_PortClass = new IP_PortClass();

    //--------------------------
    private AccountRecordInfo m_current_SendAcc = new AccountRecordInfo();

    /// <summary>
    /// Sent as BindingAccountPacket.isForced by SendAccountCover_or_Copy; it starts false.
    /// </summary>
    private bool m_mustForceBinding = false;

    //--------------------------

    private string m_Social_Open_id_FB = string.Empty;



    //-----------------------------------------------------
    //----外界接口-----


    public  Login_Main_UIView()
    {

    }


    public override void OnCreateUISend(params object[] iObjects)
    {
      
    }

    /// <summary>
    /// Called when another UI closes. When the contract page closes, the flow resumes at account
    /// choice, which is how the contract branch of CheckIsNeedShowContractCallBack continues.
    /// Type.Name is the short name while Type.ToString() is the full name, so the two match only
    /// for a type declared outside any namespace.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
        if (iDestroyUIClassTyps.Name == typeof(Login_Contract_Page_UIView).ToString())
        {
            Progress_UserAccountTypeChoose();
        }
    }

    /// <summary>
    /// Escape is ignored on the login screen.
    /// </summary>
    public override void OnEscKeyCalled()
    {
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    /// <summary>
    /// Destroys the whole GameObject, taking every child page with it.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Applies saved player settings before the first frame. Each setting is a one-element bool
    /// array in PlayerPrefs whose index 0 holds the value, and it is pushed into static flags or
    /// singleton modules that later screens read. It then hides or relabels build-specific buttons,
    /// writes localized button texts, closes every page and may play the startup movie.
    /// </summary>
    private void Awake()
    {
        // Initialized before any of the web login calls that the later flow makes.
        WebLoginService.Initialize();

        //判斷BGM音效要不要開啟
        bool _isNeedPlayBGM = PlayerPrefsX.GetBoolArray(RPS_Const.PlayerBGM_Settings_Key, true)[0];
        Singleton<SoundModule>.Ins.Set_BGM_State(_isNeedPlayBGM);
        bool _isNeedPlaySE = PlayerPrefsX.GetBoolArray(RPS_Const.PlayerSE_AndVoice_Settings_Key, true)[0];
        Singleton<SoundModule>.Ins.Set_SE_and_Vioce_State(_isNeedPlaySE);
        // When the project setting disables notifications, the saved choice is ignored and the
        // module is forced off.
        if (RPS_ProjectSettings.isNotifcationState)
        {
            bool _isNeedgetNotification = PlayerPrefsX.GetBoolArray(RPS_Const.SDK_Notify_Settings_Key, true)[0];
            Singleton<NotificationModule>.Ins.Notifcation_State = _isNeedgetNotification;
        }
        else
        {
            Singleton<NotificationModule>.Ins.Notifcation_State = false;
        }

        bool _isShowSocialPic = PlayerPrefsX.GetBoolArray(RPS_Const.isShowSocialPic_Key, true)[0];
        PlayerIcon.isShowSocialPic = _isShowSocialPic;

        bool _isShowStory = PlayerPrefsX.GetBoolArray(RPS_Const.isShowStory_Key, true)[0];
        StoryPlayModule.IsReplayStory = _isShowStory;

        bool _isOpPlayState = PlayerPrefsX.GetBoolArray(RPS_Const.isOpPlayState_Key, true)[0];
        // Must be set before ShowPV_Movie below, which receives this flag to decide whether to
        // play.
        PlayerModule.isOpPlayState = _isOpPlayState;

        // The isVersion_TwOnlyR build hides Btn_OP; ShowPV_Movie also returns at once for that
        // build, so no movie plays there at all.
        if (RPS_ProjectSettings.isVersion_TwOnlyR == true)
        {
            GetGO("Btn_OP").SetActive(false);
        }

        // Btn_DataCited is visible only in the isVersion_JpOnlyJ build; its click handler is set
        // in Progress_OpenTouchToStartPage.
        GetGO("Btn_DataCited").SetActive(RPS_ProjectSettings.isVersion_JpOnlyJ);

        //siteID
        string siteIdStr = RPS_ProjectSettings.ChannelType().ToString() + "(" + ((int)RPS_ProjectSettings.ChannelType()).ToString() + ") , ";
        // Shows the channel enum name, its integer value and the game version: for a channel value
        // named Alpha with value 3 and version 1.0.2, the text reads Alpha(3) , Version：1.0.2.
        GetGO("VersionInfo_text").GetComponent<Text>().text = siteIdStr + string.Format ("Version：{0}", Utility_SDK.GetGameVersionName());
        ExtendFunction.SetText (GetGO(GetGO("Btn_ChangeAccount").transform, "Text"), GameText_BeforeLoadSettings.switch_account);
        ExtendFunction.SetText(GetGO(GetGO("Btn_ChangeLanguage").transform, "Text"), GameText_BeforeLoadSettings.switch_language);
        ExtendFunction.SetText(GetGO(GetGO("Btn_OP").transform, "Text"), GameText_BeforeLoadSettings.show_OP);
        ExtendFunction.SetText(GetGO(GetGO("Btn_DataCited").transform, "Text"), GameText_BeforeLoadSettings.join_do);
        ExtendFunction.SetText(GetGO(GetGO("Touch_to_Start_animation").transform, "Text"), GameText_BeforeLoadSettings.touch_to_start);
        ExtendFunction.SetText(GetGO(GetGO("Btn_Visitor").transform, "Text"), GameText_BeforeLoadSettings.guestLogin);

        if (RPS_ProjectSettings.isVersion_TwOnlyR == true)
        {
            // The isVersion_TwOnlyR build, the same one that hid Btn_OP above, shrinks the button
            // grid cells to 118 by 90.
            GetGO("Btn").GetComponent<GridLayoutGroup>().cellSize= new Vector2(118f, 90f);
        }
     
        // Every page starts hidden; the first page appears only after the network and version
        // checks decide where the flow goes.
        CloseAllUI();

        // The flag is set before playing, so the movie is attempted once per run; whether it
        // actually plays depends on the saved isOpPlayState.
        if (m_IsShowPV_Movie == false)
        {
            m_IsShowPV_Movie = true;
            ShowPV_Movie(PlayerModule.isOpPlayState);
        }

    }

    

    /// <summary>
    /// DelayStart is called by name through Invoke after 0.1 seconds, so renaming it would break
    /// the startup flow without any compile error.
    /// </summary>
    private void Start()
    {
        m_accountModule = Singleton<AccountModule>.Ins;
        Invoke("DelayStart", 0.1f);
    }

    /// <summary>
    /// Plays the startup movie fullscreen through Handheld.PlayFullScreenMovie, choosing the file
    /// by build flag, with CancelOnInput so that a tap skips it. It is called from Awake with the
    /// saved flag and from Btn_OP with true.
    /// </summary>
    private void ShowPV_Movie(bool iIsPlayOp)
    {
        if (RPS_ProjectSettings.isVersion_TwOnlyR == true)
            return;

        if (iIsPlayOp == true)
        {
                if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
                {
                    UnityEngine.Handheld.PlayFullScreenMovie("PV_AsiaOnlyA.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
                }
                else if (RPS_ProjectSettings.isVersion_JpOnlyJ)
                {
                    UnityEngine.Handheld.PlayFullScreenMovie("PV_JpOnly.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
                }
                else
                {
                    UnityEngine.Handheld.PlayFullScreenMovie("PV.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
                }

                // PlayerPrefs.GetInt returns 0 for a missing key, so this block runs after the
                // first play on a fresh install. It marks first_Play and saves isOpPlayState as
                // false, so Awake will not autoplay the movie on later launches; Btn_OP still
                // plays it.
                if (PlayerPrefs.GetInt("first_Play") == 0)
                {
                    PlayerPrefs.SetInt("first_Play", 1);

                    bool[] isOpPlayState_array = new bool[1] { false };
                    PlayerPrefsX.SetBoolArray(RPS_Const.isOpPlayState_Key, isOpPlayState_array);
                    PlayerModule.isOpPlayState = false;
                }
        }



    }

    /// <summary>
    /// Virtual entry point of the login flow, reached through Invoke from Start; a subclass can
    /// replace the startup sequence here.
    /// </summary>
    protected  virtual void DelayStart()
    {
        ShowUI();
    }

    /// <summary>
    /// UIInitEnd runs first, then the login music starts, then the asynchronous network check
    /// begins the chain of start events.
    /// </summary>
    private void ShowUI()
    {
        UIInitEnd();

        Singleton<SoundModule>.Ins.PlayBGM("Login");

        //啟始事件A-檢查網路
        Utility.GetNetworkReachability(Progress_OnTestNetWorkEnd);
    }

    /// <summary>
    /// No network shows the error dialog, whose only way out restarts the game; any reachable state
    /// continues with TestUSB.
    /// </summary>
    private void Progress_OnTestNetWorkEnd(NetworkReachability iNetworkReachability)
    { 
        if (iNetworkReachability == NetworkReachability.NotReachable)
        {
            ShowNetWorkErrorWindows();
        }
        else
        { 
            //啟始事件B-檢查USB
            TestUSB();
        }
    }

    /// <summary>
    /// Runs no check of its own; it only forwards to the scheduler server version check.
    /// </summary>
    private void TestUSB()
    {
        //啟始事件C-檢查伺服器
        Progress_VersionCheckServer_SetDefaultIP_Port();
    }

    /// <summary>
    /// Connects to the fixed scheduler server, sends AndroidSignCheckPacket, and compares the
    /// integer returned by the Android plugin's isGoodToEat with the server's keyStr in the reply.
    /// The callback gets true only when they are equal. On connection failure the network error
    /// dialog is shown and the callback is never invoked. The AndroidJavaClass calls work only on
    /// an Android device.
    /// </summary>
    private void TestNetB(Action<bool> iCallback)
    {

        
        // Any open socket is closed first so that Connect starts a fresh connection.
        Singleton<NetWorkModule>.Ins.CloseSocket();
        Singleton<NetWorkModule>.Ins.Connect(RPS_ProjectSettings.FirstConnect_SchedulerServer_IP, RPS_ProjectSettings.FirstConnect_SchedulerServer_PORT, false, (iConnectResult, iErrorMsg) =>
        {
            if (!iConnectResult)
            {

                ShowNetWorkErrorWindows();
            }
            else
            {

                
                AndroidSignCheckPacket  packet = new AndroidSignCheckPacket();
                Singleton<NetWorkModule>.Ins.SendPacket(packet, delegate(RootPacket _res)
                {
                    // The using block disposes the activity reference once the plugin call is
                    // done.
                    using (AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
                    {

                        AndroidJavaClass pluginClass = new AndroidJavaClass("com.teldatia.lgplugin.lite");
                        int _myKeyStoreNum = pluginClass.CallStatic<int>("isGoodToEat", activity);
                        Debug.Log("_myKeyStoreNum"+_myKeyStoreNum+" , Server KeyStore = "+_res.AndroidSignCheckRes.keyStr);

                        if (_myKeyStoreNum != _res.AndroidSignCheckRes.keyStr)
                        {
                            iCallback.Invoke(false); 
                        }                
                        else
                        {
                            iCallback.Invoke(true); 
                        }

                    } 
                
                }, false);
            }
        });
    }

    /// <summary>
    /// Overridable second half of the version check. Once the check allows play, it shows the
    /// loading overlay and asks the contract module whether agreement is needed;
    /// CheckIsNeedShowContractCallBack hides that overlay on either branch.
    /// </summary>
    protected virtual void Progress_VersionCheckServer_SetDefaultIP_Port()
    {
        Do_VersionCheckServer_SetDefaultIP_Port(() =>
        {
                Singleton<LoadingViewModule>.Ins.Loading(true, false);
                Singleton<Login_Contract_PageModule>.Ins.CheckIsNeedContractAgreement_ByCallBack(CheckIsNeedShowContractCallBack);
        });

    }

    /// <summary>
    /// Connects to the scheduler server and asks it for version control data. The reply's errorCode
    /// picks the path: 0 continues, 1 forces an update, 2 shows an announcement page, 3 asks for
    /// confirmation before continuing, and any other code is only logged. iEndCallBack runs only on
    /// the continuing paths, after DefaultHost has been replaced with the game host from the reply.
    /// A failed connection shows a dialog that quits the application.
    /// </summary>
    protected void Do_VersionCheckServer_SetDefaultIP_Port(Action iEndCallBack)
    {
        // The overlay is switched off and then on again before connecting.
        Singleton<LoadingViewModule>.Ins.Loading(false, true);

        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        Singleton<NetWorkModule>.Ins.CloseSocket();
        
        
        Singleton<NetWorkModule>.Ins.Connect(RPS_ProjectSettings.FirstConnect_SchedulerServer_IP, RPS_ProjectSettings.FirstConnect_SchedulerServer_PORT, false, (iConnectResult, iErrorString) =>
        {
            if (iConnectResult)
            {
                Singleton<LoginModule>.Ins.Require_VersionControl(delegate(RootPacket _res)
                {
                    
                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                    // errorCode 0: the reply names the real game host, which replaces
                    // RPS_ProjectSettings.DefaultHost for Procress_ServerChooseAndConnect to use
                    // later. The scheduler socket is closed here because the game connection is
                    // made separately.
                    if (_res.VersionControlServerRes.errorCode == 0)
                    {
                        string _newIP = _res.VersionControlServerRes.serverIP;
                        int _newPort = _res.VersionControlServerRes.serverPort;

                        bool iIsUseSSL = _res.VersionControlServerRes.isUseSSL;
                        string iHostName = ProjectSettings.IpPort_To_HostName(_newIP, _newPort, iIsUseSSL, false);
                        RPS_ProjectSettings.DefaultHost = new IP_PortClass { Name = iHostName, IP = _newIP, PORT = _newPort, isUseSSL = iIsUseSSL };
                        Singleton<NetWorkModule>.Ins.CloseSocket();

                        // Feature flags come from CheckFunctionStateRes in the same reply and are
                        // applied before the flow moves on.
                        this.SetFunctionState(_res.CheckFunctionStateRes.functionStateList);
                        Singleton<LoginModule>.Ins.SetServerAdditionalInfo_to_client(_res.VersionControlServerRes);

                        // With the new-version flag on, the flow continues only through the user's
                        // choice in ShowNewVersionDialog; otherwise it continues at once.
                        if (RPS_ProjectSettings.isNotifyNewVersion_FromServer)
                        {
                            ShowNewVersionDialog(iEndCallBack);
                        }
                        else
                        {
                            iEndCallBack.Invoke();
                        }
                    }
                    else if (_res.VersionControlServerRes.errorCode == 1)
                    {
                        // errorCode 1: the only action opens the download page and quits, so the
                        // user cannot get past this dialog. customMsg is converted by
                        // Utility.JsonConvert2Language and then used as a format string whose {0}
                        // receives the download site name.
                        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false
                            , GameText_BeforeLoadSettings.login_bindingTitle
                            , string.Format(Utility.JsonConvert2Language(_res.VersionControlServerRes.customMsg), RPS_ProjectSettings.GetDownloadSitName())
                            ,  () =>
                        {
                            Application.OpenURL(RPS_ProjectSettings.GetDownloadURL());
                            Application.Quit();
                        }
                        );
                    }
                    else if (_res.VersionControlServerRes.errorCode == 2)  //伺服器公告中
                    {
                        // errorCode 2: the loading overlay stays up until the announcement page is
                        // created, and the flow does not continue past this page from here.
                        Singleton<LoadingViewModule>.Ins.Loading(true, false);

                        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_WebAnnounce_UIView>("Login_WebAnnounce",
                        delegate (Login_Main_WebAnnounce_UIView cw0)
                        {
                            Singleton<LoadingViewModule>.Ins.Loading(false, false);
                        }, Utility.JsonConvert2Language( _res.VersionControlServerRes.customMsg));


                    }
                    else if (_res.VersionControlServerRes.errorCode == 3)  //伺服器只開給確定的人
                    {
                       
                        // errorCode 3: the flow continues only when the user confirms the fixed
                        // maintenance text; the dialog action then performs the same host switch
                        // as code 0.
                        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false
                            , GameText_BeforeLoadSettings.login_bindingTitle
                            , "System under maintenance, authorized only"
                            , () =>
                        {

                            IP_PortClass NewHost = new IP_PortClass { Name = "Default Server", IP = _res.VersionControlServerRes.serverIP, PORT = _res.VersionControlServerRes.serverPort, isUseSSL=_res.VersionControlServerRes.isUseSSL};
                            RPS_ProjectSettings.DefaultHost = NewHost;
                            Singleton<NetWorkModule>.Ins.CloseSocket();

                            Singleton<LoginModule>.Ins.SetServerAdditionalInfo_to_client(_res.VersionControlServerRes);

                            if (RPS_ProjectSettings.isNotifyNewVersion_FromServer)
                            {
                                ShowNewVersionDialog(iEndCallBack);
                            }
                            else
                            {
                                // Unlike code 0, feature flags are applied here only when no
                                // new-version dialog is shown.
                                SetFunctionState(_res.CheckFunctionStateRes.functionStateList);
                                iEndCallBack.Invoke();
                            }
                        }
                        );


                    }
                    else
                    {
                        // Unknown codes are only logged; the overlay was already hidden above and
                        // no dialog appears.
                        Debug.LogError("VersionControlServerRes Error code 尚未定義:" + _res.VersionControlServerRes.errorCode);
                    }
                });
            }
            else
            {
                // A failed connection hides the overlay and shows a dialog whose action quits the
                // application.
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false
                    , GameText_BeforeLoadSettings.login_bindingTitle
                    , GameText_BeforeLoadSettings.login_content_connectError
                    , () => { Application.Quit(); });
            }
        });
    }

    /// <summary>
    /// Shows the new-version dialog only when the server flag is on; with the flag off nothing
    /// happens and iCallBack is never called, so callers check the flag first. The first action
    /// passed continues the flow, and the second opens the download page and quits.
    /// </summary>
    private void ShowNewVersionDialog(Action iCallBack)
    {
        if (RPS_ProjectSettings.isNotifyNewVersion_FromServer)
        {

            Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false,
                GameText_BeforeLoadSettings.login_bindingTitle,
                GameText_BeforeLoadSettings.Find_new_version,
                () =>
                {
                    iCallBack.Invoke();
                },
                () =>
                {
                    Application.OpenURL(RPS_ProjectSettings.GetDownloadURL());
                    Application.Quit();
                });

        }
    }

    /// <summary>
    /// 检测游戏配置信息
    /// </summary>
    /// <param name="IfunctionStateList"></param>
    private void SetFunctionState(List<int> IfunctionStateList)
    {
        // Reads indices 1 to 8 without a count check, so the list must hold at least nine entries.
        // Index 0 is not read, and any nonzero value turns a flag on. Indices 9 to 11 are read
        // only when present: a list of ten entries sets isAskGiveFiveStar and leaves
        // isShowBahamutBtn and isAskGiveFiveStarByItemBox at whatever they already held.
        FunctionStatusForReview.isVipSystem = IfunctionStateList[1] == 0 ? false : true;
        FunctionStatusForReview.isStoreExchangeCode = IfunctionStateList[2] == 0 ? false : true;
        FunctionStatusForReview.isAssessment = IfunctionStateList[3] == 0 ? false : true;
        FunctionStatusForReview.isHomepageAnnouncement = IfunctionStateList[4] == 0 ? false : true;
        FunctionStatusForReview.isVisitCodeOpen = IfunctionStateList[5] == 0 ? false : true;
        FunctionStatusForReview.isFBShare_Open = IfunctionStateList[6] == 0 ? false : true;
        FunctionStatusForReview.isWebView_Switch = IfunctionStateList[7] == 0 ? false : true;
        FunctionStatusForReview.isAllWeb_Switch = IfunctionStateList[8] == 0 ? false : true;
        if (IfunctionStateList.Count >= 10)
        {
            FunctionStatusForReview.isAskGiveFiveStar = IfunctionStateList[9] == 0 ? false : true;
        }
        if (IfunctionStateList.Count >= 11)
        {
            FunctionStatusForReview.isShowBahamutBtn = IfunctionStateList[10] == 0 ? false : true;
        }
        if (IfunctionStateList.Count >= 12)
        {
            FunctionStatusForReview.isAskGiveFiveStarByItemBox = IfunctionStateList[11] == 0 ? false : true;
        }
    }






    /// <summary>
    /// When agreement is needed, the contract page is pushed and the overlay is hidden once that
    /// page exists; the flow resumes from OnUpdateUI when the page is destroyed. Otherwise the
    /// overlay is hidden and account choice starts right away.
    /// </summary>
    private void CheckIsNeedShowContractCallBack(bool iIsNeedShowContract)
    {
        if (iIsNeedShowContract)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Contract_Page_UIView>("Login_Contract_Page",
                                                    (Login_Contract_Page_UIView iGO) =>
                                                    {
                                                        Singleton<LoadingViewModule>.Ins.Loading(false, false);
                                                    }, eShowContractType.NeedAgree);
        }
        else
        {
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
            //啟始事件E-檢查選擇帳號
            Progress_UserAccountTypeChoose();
        }
    }




    /// <summary>
    /// 使用者的啟始程序0-帳號選擇頁
    /// </summary>
    protected void Progress_UserAccountTypeChoose()
    {
        // An AccountType of None means no login has ever succeeded, so the chooser opens; a stored
        // account logs in again through DefaultHost without asking. On that path
        // UserCurrent_ManualWantToUse_AccountInfo is left as AccountModule holds it, and
        // Progress_AccountLogin_ToRPS_Server resends the last record when its type is None.
        AccountRecordInfo iInfo = m_accountModule.GetLastSuccess_AccLogin_AccountInfo();
        if (iInfo.AccountType == eAccountType.None)
        {
            OpenAccountChoosePage();
        }
        else
        {
            Procress_ServerChooseAndConnect();
        }
    }
    /// <summary>
    /// Always connects to RPS_ProjectSettings.DefaultHost as set by the version check.
    /// </summary>
    private void Procress_ServerChooseAndConnect()
    {
            Progress_ConnectToDefaultServer_AndAccountLogin(RPS_ProjectSettings.DefaultHost);
    }



    /// <summary>
    /// 开发人员选服页面
    /// </summary>
    /// <param name="iCallBack"></param>
    private void Open_RD_HostChooseUI(Action<IP_PortClass> iCallBack)
    {
        Debug.Log("Login_main_UIView, line : 683");
        // Keeps the overlay up until the host-choose page is created, and hands iCallBack to that
        // page unchanged.
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_RD_HostChoose_UIView>("Login_Main_RD_HostChoose"
                                                             , delegate (Login_Main_RD_HostChoose_UIView _Login_Main_RD_HostChoose_UIView)
    {
        Debug.Log("Login_main_UIView, line : 687");
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
    }, iCallBack);
    }





    /// <summary>
    /// Handles every chooser button. Each successful branch fills
    /// UserCurrent_ManualWantToUse_AccountInfo with the wanted account, then either connects
    /// through Procress_ServerChooseAndConnect or binds directly through SendAccountCover_or_Copy.
    /// OpenAccountChoosePage also calls this to press a button automatically.
    /// </summary>
    private void OnChooseAccTypeBtn(bool istatus, eClickBtn ibtn)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

        switch (ibtn)
        {
            // Guest: gets the stored visitor account or creates one. The isVersion_SE_AsiaOnlyA
            // build keeps only the account name as AsiaLoginAccount and registers the guest with
            // BrabevelModule before connecting; other builds keep the sid and the account name.
            // Failure goes to ShowLoginError, which clears the last login and restarts.
            case eClickBtn.Btn_Visitor:
                Singleton<LoadingViewModule>.Ins.Loading(true, false);

                m_accountModule.GetLastUseVisitorAccount_OrCreateNew(delegate(bool iResult, string iTeldatiaLogin_Sid, string iTeldatiaLogin_Acc)
                {

                    Singleton<LoadingViewModule>.Ins.Loading(false, false);

                    if (iResult == true)
                    {
                        if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
                        {
                            Singleton<LoadingViewModule>.Ins.Loading(true, false);
                            m_accountModule.UserCurrent_ManualWantToUse_AccountInfo = ToAsiaAccountRecordInfo(eAccountType.Guest, iTeldatiaLogin_Acc, string.Empty);
                            Singleton<BrabevelModule>.Ins.RegisterGuest(() =>
                            {
                                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                                Procress_ServerChooseAndConnect();

                            });
                        }
                        else
                        {
                            m_accountModule.UserCurrent_ManualWantToUse_AccountInfo = ToAccountRecordInfo(eAccountType.Guest, iTeldatiaLogin_Sid, iTeldatiaLogin_Acc, string.Empty, string.Empty, string.Empty);
                            Procress_ServerChooseAndConnect();
                        }

                    }
                    else
                    {
                        Debug.LogError("Guest 創號失敗");
                        ShowLoginError();
                    }

                });

                

                break;
            // Facebook: logging out first makes the login prompt run again instead of reusing a
            // session. On success the ID and name are kept in UIPreferecneModule, and the name is
            // also saved in PlayerPrefs for the touch page label.
            case eClickBtn.Btn_FB:
                Singleton<LoadingViewModule>.Ins.Loading(true, false);
                Debug.Log("-----------------------FaceBook_Login_Start-----------------------------");
                TeldatiaFacebook_PORPG.instance.Logout();
                TeldatiaFacebook_PORPG.instance.LoginThenGetFB_ID(delegate (bool isSuccess, string iFBID, string iFBName)
                {
                    Debug.Log("FB_Result : " + isSuccess + ",FB_ID : " + iFBID + ",FB_Name : " + iFBName);

                    if (isSuccess == true)
                    {
                        Singleton<UIPreferecneModule>.Ins.FB_IsLogin = isSuccess;
                        Singleton<UIPreferecneModule>.Ins.FB_ID = iFBID;
                        PlayerPrefs.SetString("LastFbName_Key", iFBName);
                        Singleton<UIPreferecneModule>.Ins.FB_Name = iFBName;

                        // After a guest login only the Facebook ID is recorded, with no sid.
                        // Progress_AccountLogin_ToRPS_Server then sees guest to social and takes
                        // the binding path, where invoke_FbCreateAcc fills in the sid, account and
                        // token. Otherwise a web account is created or fetched for this ID before
                        // connecting.
                        if (m_accountModule.GetLastSuccess_AccLogin_AccountInfo().AccountType == eAccountType.Guest)
                        {
                            Singleton<LoadingViewModule>.Ins.Loading(false, false);
                            m_accountModule.UserCurrent_ManualWantToUse_AccountInfo = ToAccountRecordInfo(eAccountType.FaceBook, string.Empty, string.Empty, iFBID, string.Empty, string.Empty);
                            Procress_ServerChooseAndConnect();
                        }
                        else
                        {
                            m_accountModule.WebLoginServer_FbCreateAccount(iFBID , delegate (bool iResult, string iTeldatiaWebLogin_Sid, string iTeldatiaWebLogin_Account, string iTeldatiaWebLogin_token)
                            {
                                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                                if (iResult == true)
                                {
                                    m_accountModule.UserCurrent_ManualWantToUse_AccountInfo = ToAccountRecordInfo(eAccountType.FaceBook, iTeldatiaWebLogin_Sid, iTeldatiaWebLogin_Account, iFBID, iTeldatiaWebLogin_token, string.Empty);
                                    Procress_ServerChooseAndConnect();

                                }
                                else
                                {
                                    Debug.LogError("FB 創號失敗4");
                                    ShowLoginError();
                                }

                            });

                        }
                    }
                    else
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(false, false);
                        // A failed Facebook login uses the binding title as both title and body
                        // and has no action, so the user stays on the chooser.
                        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false, GameText_BeforeLoadSettings.login_bindingTitle, GameText_BeforeLoadSettings.login_bindingTitle, (Action)null);
                    }

                });


                break;
            // Brabevel button, covering the three labels set in OpenAccountChoosePage. After a
            // guest login it binds: the record keeps the existing AsiaLoginAccount plus the
            // Brabevel user ID and goes straight to SendAccountCover_or_Copy, which sends over the
            // current connection without a web login. When the user is already signed in, it logs
            // out, clears the last login and restarts. Otherwise it signs in, gets or creates the
            // matching game account, and connects.
            case eClickBtn.Btn_BrabevelBind:
               
                if (m_accountModule.IsGuestLoginLastTime() == true)
                {
                    Singleton<BrabevelModule>.Ins.OpenBrabevelBindOptionPanel((iIsSuccess) =>
                    {
                        if (iIsSuccess == true)
                        {
                            string useId = Singleton<BrabevelModule>.Ins.GetBrabevelUserId();
                            
                            Debug.Log("綁定遊戲帳號 透過東南亞MobikuID :" + useId);

                            string iLoginAccountName = m_accountModule.UserCurrent_ManualWantToUse_AccountInfo.AsiaLoginAccount;
                            m_accountModule.UserCurrent_ManualWantToUse_AccountInfo = ToAsiaAccountRecordInfo(eAccountType.Brabevel, iLoginAccountName, useId);

                            SendAccountCover_or_Copy();
                        }

                    });
                }
                else if (Singleton<BrabevelModule>.Ins.UserLoginStatus())
                {
                    Debug.Log("登出 帳號(BrabevelID) :" + Singleton<BrabevelModule>.Ins.GetBrabevelUserId());
                    Singleton<BrabevelModule>.Ins.Logout();
                    m_accountModule.ClearLastSuccess_AccLogin_AccountInfo();

                    Singleton<GameProgressModule>.Ins.ReStartGame();

                }
                else
                {
                    Singleton<BrabevelModule>.Ins.OpenBrabevelSignInOptionPanel((iIsSuccess) =>
                    {

                        if (iIsSuccess == true)
                        {
                            string mId = Singleton<BrabevelModule>.Ins.GetBrabevelUserId();
                            m_accountModule.GetAsiaAccount_OrCreateNew(mId, (bool iResult, string iLogin_Sid, string iLogin_Acc) =>
                            {
                                Debug.Log("登入遊戲帳號 透過東南亞MobikuID :" + mId);
                                // An empty Brabevel user ID counts as failure even when the
                                // account call reports success.
                                if (iResult == true && string.IsNullOrEmpty(mId) == false)
                                {
                                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                                    m_accountModule.UserCurrent_ManualWantToUse_AccountInfo = ToAsiaAccountRecordInfo(eAccountType.Brabevel, iLogin_Acc, mId);
                                    Procress_ServerChooseAndConnect();
                                }
                                else
                                {
                                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                                    ShowLoginError();
                                }
                            });
                        }

                    });
                }

                break;

            // Account login. After a guest login the registration page opens in its new-and-bind
            // form, with the titles and OK text swapped; its callback hides that page and
            // connects, and the guest-to-social check later binds. Otherwise the login page opens
            // with the remembered name and an empty password.
            case eClickBtn.Btn_TeldatiaAccount:



                if (m_accountModule.GetLastSuccess_AccLogin_AccountInfo().AccountType == eAccountType.Guest)
                {
                    GetGO("BtnNewAcc_and_Bind_Text_ok").SetActive(true);
                    GetGO("BtnNewAccText_ok").SetActive(false);
                    GetGO("Tittle_NewAndBind").SetActive(true);
                    GetGO("Tittle_CreateNew").SetActive(false);


                    Progress_OpenTeldatiaAccountRegistPage(() =>
                    {
                        GetGO("Regist_TeldatiaAccountPage").SetActive(false);
                        Procress_ServerChooseAndConnect();
                    });

                }
                else
                {
                    GetGO("BtnNewAcc_and_Bind_Text_ok").SetActive(false);
                    GetGO("BtnNewAccText_ok").SetActive(true);
                    GetGO("Tittle_NewAndBind").SetActive(false);
                    GetGO("Tittle_CreateNew").SetActive(true);

                    GetGO("TeldatiaAccountPage").SetActive(true);
                    ExtendFunction.SetText(GetGO("InputField_TeldatiaAccount"), PlayerPrefs.GetString(m_TeldatiaAccountString_playerPrefKey, string.Empty));
                    ExtendFunction.SetText(GetGO("InputField_TeldatiaAccount_PW"), string.Empty);



                    // Handlers are assigned with =, so reopening the page replaces the previous
                    // handlers instead of adding more.
                    ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Regist_Text")).OnBtnClickCall = () =>
                    {
                        Progress_OpenTeldatiaAccountRegistPage();
                    };

                    ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("ChangeAcc_Btn")).OnBtnClickCall = () =>
                    {
                        OpenChangePassWordPage();
                    };

                    ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Button_TeldatiaAccOK")).OnBtnClickCall = () =>
                    {
                        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

                        // The typed name is saved before validation, so even a rejected name is
                        // prefilled next time.
                        PlayerPrefs.SetString(m_TeldatiaAccountString_playerPrefKey, GetGO("InputField_TeldatiaAccount").GetComponent<InputField>().text);
                        PlayerPrefs.DeleteKey(m_CBExchangeCodeString_PW_playerPrefKey);


                        string _TakeStrForN = GetGO("InputField_TeldatiaAccount").GetComponent<InputField>().text;

                        if (_TakeStrForN != _TakeStrForN.Trim() || !_TakeStrForN.Contains("@"))
                        {
                            Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_Email_format_error);
                            return;
                        }





                        // A successful check stores the name and the plaintext password with an
                        // empty sid and token. DoTeldatiaWebLoginGetToken_SendAccountLogin logs in
                        // again with them later to get the sid and token that are actually sent,
                        // and the password is then kept in the last-login record.
                        m_accountModule.WebLoginServer_TeldatiaAcc_Login(GetGO("InputField_TeldatiaAccount").GetComponent<InputField>().text, GetGO("InputField_TeldatiaAccount_PW").GetComponent<InputField>().text, delegate (bool iResultTeldatiaLogin, string iTeldatiaLoginSid, string iTeldatiaLogin_Token)
                        {
                            if (iResultTeldatiaLogin == true)
                            {
                                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                                m_accountModule.UserCurrent_ManualWantToUse_AccountInfo = ToAccountRecordInfo(eAccountType.TeldatiaAccount, string.Empty, GetGO("InputField_TeldatiaAccount").GetComponent<InputField>().text, string.Empty, string.Empty, GetGO("InputField_TeldatiaAccount_PW").GetComponent<InputField>().text);
                                Procress_ServerChooseAndConnect();
                            }
                            else
                            {
                                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_NO_Acc_or_Pw_error);
                            }
                        });
                        // The page hides right after the request is sent, before any reply, so a
                        // failure dialog appears over the chooser.
                        GetGO("TeldatiaAccountPage").SetActive(false);
                    };

                    ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Button_TeldatiaAccCancel")).OnBtnClickCall = () =>
                    {
                        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                        GetGO("TeldatiaAccountPage").SetActive(false);
                    };
                }
                break;

            // Test account: no format check and no web call; the name and password go into a
            // TeldatiaAccount record and the flow connects at once. OpenAccountChoosePage hides
            // this button.
            case eClickBtn.Btn_TestAccount:

                GetGO("TestAccountPage").SetActive(true);
                GetGO("InputField_TestAccount").GetComponent<InputField>().text = PlayerPrefs.GetString(m_TeldatiaAccountString_playerPrefKey, string.Empty);
                GetGO("InputField_TestAccount_PW").GetComponent<InputField>().text = string.Empty;

                ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Button_TestAccOK")).OnBtnClickCall = () =>
                {
                    Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                    PlayerPrefs.SetString(m_TeldatiaAccountString_playerPrefKey, GetGO("InputField_TestAccount").GetComponent<InputField>().text);
                    PlayerPrefs.DeleteKey(m_CBExchangeCodeString_PW_playerPrefKey);

                    m_accountModule.UserCurrent_ManualWantToUse_AccountInfo = ToAccountRecordInfo(eAccountType.TeldatiaAccount, string.Empty, GetGO("InputField_TestAccount").GetComponent<InputField>().text, string.Empty, string.Empty, GetGO("InputField_TestAccount_PW").GetComponent<InputField>().text);
                    Procress_ServerChooseAndConnect();
                    GetGO("TestAccountPage").SetActive(false);
                };

                ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Button_TestAccCancel")).OnBtnClickCall = () =>
                {

                    Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                    GetGO("TestAccountPage").SetActive(false);

                };



                break;
        }
    }

    /// <summary>
    /// Builds a record from its arguments; AsiaLoginAccount is left at its default.
    /// </summary>
    protected AccountRecordInfo ToAccountRecordInfo(eAccountType iAccountType, string iTeldatiaWebLogin_sid, string iTeldatiaWebLoginAccountName, string iSocialOpenId, string iTeldatiaWebLogin_token, string iPassWord)
    {
        return new AccountRecordInfo { SocialOpenId = iSocialOpenId, TeldatiaWebLoginAccountName = iTeldatiaWebLoginAccountName, AccountType = iAccountType, TeldatiaWebLogin_sid = iTeldatiaWebLogin_sid, TeldatiaWebLogin_token = iTeldatiaWebLogin_token, PassWord = iPassWord };
    }

    /// <summary>
    /// Builds a record for the isVersion_SE_AsiaOnlyA build, leaving the sid, token, web account
    /// name and password at their defaults; in that build RPS_SendAccountLogin reads
    /// AsiaLoginAccount instead of the web account name.
    /// </summary>
    protected AccountRecordInfo ToAsiaAccountRecordInfo(eAccountType iAccountType,  string iLoginAccountName, string iSocialOpenId)
    {
        return new AccountRecordInfo { AccountType = iAccountType,SocialOpenId=iSocialOpenId, AsiaLoginAccount= iLoginAccountName};
    }
    

    /// <summary>
    /// Switches off every kind of loading overlay so that none remains over the dialog; the
    /// dialog's only action restarts the game.
    /// </summary>
    private void ShowNetWorkErrorWindows()
    {
        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading(false);
        Singleton<LoadingViewModule>.Ins.TipLoading(false, -1);

        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false, GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_Network_error, () => {

            Singleton<GameProgressModule>.Ins.ReStartGame();
        });
    }


    /// <summary>
    /// Hides the main pages but leaves the change-password page and the debug panel as they are.
    /// </summary>
    private void CloseAllUI()
    {
        GetGO("TouchToStartPage").SetActive(false);
        GetGO("ChooseAccountPage").SetActive(false);
        GetGO("TeldatiaAccountPage").SetActive(false);
        GetGO("TestAccountPage").SetActive(false);
        GetGO("Regist_TeldatiaAccountPage").SetActive(false);
    }

    /// <summary>
    /// Same as CloseAllUI except that the registration page is left as it is.
    /// </summary>
    private void OpenContractPage()
    {
        GetGO("TouchToStartPage").SetActive(false);
        GetGO("ChooseAccountPage").SetActive(false);
        GetGO("TeldatiaAccountPage").SetActive(false);
        GetGO("TestAccountPage").SetActive(false);
    }

    /// <summary>
    /// Text child of Btn_Bind, whose label OpenAccountChoosePage switches between Bind, Logout and
    /// SignIn.
    /// </summary>
    private Transform GetTxtGO_Bind()
    {
        return ExtendFunction.Find_Enhance(GetGO("Btn_Bind").transform, "Text");
    }

    /// <summary>
    /// Shows the account chooser and decides which buttons appear: reset-guest only after a guest
    /// login, back only after any login, and the test and teaching buttons never. Click handlers
    /// are reassigned on every call. When GameProgressModule.Last_ReLoginKind asks for an automatic
    /// account switch, the matching button is pressed in code and the request is cleared so that it
    /// happens once.
    /// </summary>
    private void OpenAccountChoosePage()
    {

        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

        GetGO("TouchToStartPage").SetActive(false);
        GetGO("ChooseAccountPage").SetActive(true);
        GetGO("TeldatiaAccountPage").SetActive(false);
        GetGO("TestAccountPage").SetActive(false);
        GetGO("DebugInfo").SetActive(false);

        ExtendFunction.SetText(GetGO("ChooseLoginType_animation").transform.Find("Text"), GameText_BeforeLoadSettings.plz_chooseAccountType);

        if (Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().AccountType == eAccountType.Guest)
        {
            GetGO("Btn_ReSet_GuestAcc").SetActive(true);
        }
        else
        {
            GetGO("Btn_ReSet_GuestAcc").SetActive(false);
        }

        if (Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().AccountType == eAccountType.None)
        {
            GetGO("Btn_back").SetActive(false);
        }
        else
        {
            GetGO("Btn_back").SetActive(true);
        }

        GetGO("Btn_Test_TeachingSwitch").SetActive(false);
        GetGO("Btn_TestAccount").SetActive(false);

        // The isVersion_SE_AsiaOnlyA build replaces the Facebook and account login buttons with
        // Btn_Bind. The visitor button shows only when nobody is signed in to Brabevel and the
        // last login was not Brabevel. Btn_Bind reads Bind after a guest login and otherwise
        // Logout or SignIn by sign-in state, the same three cases that OnChooseAccTypeBtn handles.
        if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA == true)
        {
            GetGO("Btn_Fb").SetActive(false);
            GetGO("Btn_TeldatiaAccount").SetActive(false);
            GetGO("Btn_Bind").SetActive(true);

            

            bool  isBrabevelUserLogin= Singleton<BrabevelModule>.Ins.UserLoginStatus();
            GetGO("Btn_Visitor").SetActive((isBrabevelUserLogin==false)&& (m_accountModule.IsBrabevelLoginLastTime()==false)  );

            if(m_accountModule.IsGuestLoginLastTime())
            {
                ExtendFunction.SetText(GetTxtGO_Bind(), "Bind");
            }
            else
            {             
                ExtendFunction.SetText(GetTxtGO_Bind(), isBrabevelUserLogin ? "Logout": "SignIn");
            }
        }
        

        

        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_Visitor")).SetBtnClick_CallWithCustomObj(eClickBtn.Btn_Visitor, OnChooseAccTypeBtn, "-1");
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_Fb")).SetBtnClick_CallWithCustomObj(eClickBtn.Btn_FB, OnChooseAccTypeBtn, "-1");
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_TeldatiaAccount")).SetBtnClick_CallWithCustomObj(eClickBtn.Btn_TeldatiaAccount, OnChooseAccTypeBtn, "-1");
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_TestAccount")).SetBtnClick_CallWithCustomObj(eClickBtn.Btn_TestAccount, OnChooseAccTypeBtn, "-1");
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_Bind")).SetBtnClick_CallWithCustomObj(eClickBtn.Btn_BrabevelBind, OnChooseAccTypeBtn, "-1");

        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_ReSet_GuestAcc")).OnBtnClickCall = () =>
        {
            // The first action does nothing. The second deletes the visitor account, also signs
            // out of Brabevel in the isVersion_SE_AsiaOnlyA build, and restarts.
            Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false, GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_DeleteGusetAccount, () =>
            {
            }, () =>
                {


                    if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
                    {
                        Singleton<BrabevelModule>.Ins.Logout();
                    }
                    m_accountModule.DeleteVisitorAccount();
                    Singleton<GameProgressModule>.Ins.ReStartGame();
                });
        };

        //創出 開啟關閉 教學按鈕
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_Test_TeachingSwitch")).OnBtnClickCall = () =>
        {
            // Flips the static teaching-mode flag and rewrites the button label to show it.
            TeldatiaDefineStatic.m_RunInTeachingMode = !TeldatiaDefineStatic.m_RunInTeachingMode;
            SetTeachingSwitch_Text();
        };

        //自動切換 帳號時的方案

        if (GameProgressModule.Last_ReLoginKind != eAccountType.None)
        {
            // Guest is not expected here and is only logged; None and CustomSelect do nothing.
            switch (GameProgressModule.Last_ReLoginKind)
            {
                case eAccountType.TeldatiaAccount:
                    OnChooseAccTypeBtn(true, eClickBtn.Btn_TeldatiaAccount);
                    break;
                case eAccountType.FaceBook:
                    OnChooseAccTypeBtn(true, eClickBtn.Btn_FB);
                    break;
                case eAccountType.Guest:
                    Debug.LogError("自動回首頁切換帳號的類型，不會有Guest的狀況");
                    break;
                case eAccountType.Brabevel:
                    OnChooseAccTypeBtn(true, eClickBtn.Btn_BrabevelBind);
                    break;
                case eAccountType.None:
                    break;
                case eAccountType.CustomSelect:
                    break;
                default:
                    Debug.LogError("自動回首頁切換帳號的類型，尚未定義");
                    break;
            }
            // Cleared after one use, so reopening the chooser does not press a button again.
            GameProgressModule.Last_ReLoginKind = eAccountType.None;
        }

    }

    private void SetTeachingSwitch_Text()
    {

        // The label shows the flag as True or False after a fixed prefix.
        GetGO("Btn_Test_TeachingSwitch").transform.Find("Text").GetComponent<Text>().text  ="進行教學：" + TeldatiaDefineStatic.m_RunInTeachingMode.ToString();
    }



    /// <summary>
    /// Swaps the account login page for the change-password page. OK requires the new password and
    /// its confirmation to match, then sends the original account, the original password and the
    /// new password. A result of 1 means success and returns to the login page after the dialog;
    /// any other value leaves the page open with an error.
    /// </summary>
    private void OpenChangePassWordPage()
    {
        GetGO("ChangePW_TeldatiaAccountPage").SetActive(true);
        GetGO("TeldatiaAccountPage").SetActive(false);

        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Button_ChangeTeldatiaPW_Cancel")).OnBtnClickCall = () =>
        {
            GetGO("ChangePW_TeldatiaAccountPage").SetActive(false);
            GetGO("TeldatiaAccountPage").SetActive(true);
        };

        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Button_ChangeTeldatiaPW_OK")).OnBtnClickCall = () =>
        {
            if (GetGO("InputField_confime_TeldatiaAccount_new_PW").GetComponent<InputField>().text != (GetGO("InputField_TeldatiaAccount_new_PW").GetComponent<InputField>().text))
            {
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_TeldatiaAccPw_diff_error);
                return;
            }

            Singleton<AccountModule>.Ins.WebLoginServer_ChangePassword_Coroutine
                (GetGO("InputField_OrgTeldatiaAccount").GetComponent<InputField>().text
                , GetGO("InputField_OrgTeldatiaAccount_PW").GetComponent<InputField>().text
                , GetGO("InputField_TeldatiaAccount_new_PW").GetComponent<InputField>().text
                , (int iResult) =>
                {


                    if (iResult == 1)
                    {
                        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.change_password_Success, () =>
                        {
                            GetGO("ChangePW_TeldatiaAccountPage").SetActive(false);
                            GetGO("TeldatiaAccountPage").SetActive(true);
                        });
                    }
                    else
                    {
                        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.change_password_error);
                    }

                }
                );
        };
    }



    /// <summary>
    /// Opens the registration page. A null iRegedit_CallBack means the page was opened from the
    /// login page link, and cancel then returns to that page; with a callback, as on the guest bind
    /// path, cancel only hides it.
    /// </summary>
    private void Progress_OpenTeldatiaAccountRegistPage(Action iRegedit_CallBack = null)
    {
        GetGO("Regist_TeldatiaAccountPage").SetActive(true);
        GetGO("TeldatiaAccountPage").SetActive(false);

        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Button_NewTeldatiaAccCancel")).OnBtnClickCall = () =>
        {
            GetGO("Regist_TeldatiaAccountPage").SetActive(false);

            if (iRegedit_CallBack == null)
            {
                GetGO("TeldatiaAccountPage").SetActive(true);
            }
        
        };

        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Button_NewTeldatiaAccOK")).OnBtnClickCall = () =>
        {

            string _TakeStrForN = GetGO("InputField_RegistNewTeldatiaAccount").GetComponent<InputField>().text;
            string _Takestring_PW = GetGO("InputField_NewTeldatiaAccount_PW").GetComponent<InputField>().text;
            string _Takestring_PW_confirm = GetGO("InputField_NewTeldatiaAccount_PW_confirm").GetComponent<InputField>().text;


            // Checks run in order and stop at the first failure: the name format as on the login
            // page, then a matching confirmation, then the length.
            if (_TakeStrForN != _TakeStrForN.Trim() || !_TakeStrForN.Contains("@"))
            {
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_Email_format_error);
                return;
            }

            if (_Takestring_PW != _Takestring_PW_confirm)
            {
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_TeldatiaAccPw_diff_error);
                return;
            }

            // Four characters or fewer fail, so "abcd" is rejected and "abcde" accepted.
            if (_Takestring_PW.Length <= 4)
            {
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_Pw_Length_error);
                return;
            }

            // After a guest login nothing is created on the server here. The name and password
            // become the target record and the callback continues, leaving the server work to the
            // binding path.
            if (Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().AccountType == eAccountType.Guest)
            {
               

                Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo  = ToAccountRecordInfo(eAccountType.TeldatiaAccount, string.Empty, GetGO("InputField_RegistNewTeldatiaAccount").GetComponent<InputField>().text, string.Empty, string.Empty, GetGO("InputField_NewTeldatiaAccount_PW").GetComponent<InputField>().text);

                if (iRegedit_CallBack != null)
                {
                    iRegedit_CallBack.Invoke();
                }


            }
            else
            {
                // Otherwise the account is created or fetched. On success the login name field
                // gets the returned account and the login page returns, where the user still has
                // to log in.
                Singleton<AccountModule>.Ins.WebLoginServer_TeldatiaAcc_CreateOrGetAccount(GetGO("InputField_RegistNewTeldatiaAccount").GetComponent<InputField>().text, GetGO("InputField_NewTeldatiaAccount_PW").GetComponent<InputField>().text, delegate (bool iBool_Result, string iTeldatiaLoginSid, string iResultTeldatiaAcc)
                {
                    if (iBool_Result == true)
                    {
                        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_createTeldatiaAcc_Success, () =>
                        {

                            GetGO("InputField_TeldatiaAccount").GetComponent<InputField>().text = iResultTeldatiaAcc;
                            GetGO("Regist_TeldatiaAccountPage").SetActive(false);
                            GetGO("TeldatiaAccountPage").SetActive(true);
                        });
                    }
                    else
                    {
                        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_createTeldatiaAcc_error);
                    }
                });

            }
        };
    }



    /// <summary>
    /// Shows the page reached after a successful login. Tapping the cover opens the server list,
    /// and the page offers account switch, language reset, movie replay and the data button. The
    /// login type label is built from the last sent login packet: a FaceBook login with saved name
    /// N reads FaceBook：N, an account login appends the web account name, and the Vse type shows a
    /// fixed text.
    /// </summary>
    private void Progress_OpenTouchToStartPage()
    {
        GetGO("TouchToStartPage").SetActive(true);
        GetGO("ChooseAccountPage").SetActive(false);
        GetGO("TeldatiaAccountPage").SetActive(false);
        GetGO("TestAccountPage").SetActive(false);

        Set_LoginDeBugInfo();

        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("AlphaCoverBG")).OnBtnClickCall = Progress_Open_ServerListPage;
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_ChangeAccount")).OnBtnClickCall = OpenAccountChoosePage;


        GetGO("Btn_ChangeLanguage").SetActive(true);
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_ChangeLanguage")).OnBtnClickCall = () =>
        {
            PlayerPrefs.DeleteKey(LanguageModule.systemLanguagePlayerPrefsKey);

            Singleton<GameProgressModule>.Ins.ReStartGame();
        };

        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_OP")).OnBtnClickCall = () =>
        {
            ShowPV_Movie(true);
        };

        // Btn_back returns to this page; it is hidden when no login has ever succeeded.
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_back")).OnBtnClickCall = Progress_OpenTouchToStartPage;

        if (Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().AccountType == eAccountType.None)
        {
            GetGO("Btn_back").SetActive(false);
        }
        else
        {
            GetGO("Btn_back").SetActive(true);
        }

        string _TypeStr = ((eAccountType)Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType).ToString();

        if (Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType == (int)eAccountType.FaceBook)
        {
            string Name = string.Empty;
            // The name suffix is added only when the Facebook login branch saved a name.
            if (PlayerPrefs.GetString("LastFbName_Key", string.Empty) != string.Empty)
            {
                Name = "：" + PlayerPrefs.GetString("LastFbName_Key", string.Empty);
            }

            _TypeStr = _TypeStr + Name;
        }
        else if (Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType == (int)eAccountType.TeldatiaAccount)
        {
            _TypeStr = _TypeStr + "：" + Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().TeldatiaWebLoginAccountName;
        }
        else if (Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType == (int)eAccountType.Vse)
        {
            _TypeStr = "ログイン";
        }

        GetGO("LoginType_Text").GetComponent<Text>().text = _TypeStr;

        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_DataCited")).OnBtnClickCall = () =>
        {
            Singleton<VseControllerModule>.Ins.ShowJoinDo((result) =>
            {
            });
        };

        //自動切換 帳號時的方案

        if (GameProgressModule.Last_ReLoginKind != eAccountType.None)
        {
             // A pending automatic account switch opens the chooser at once, which presses the
             // matching button.
             OpenAccountChoosePage();
        }
    }


    /// <summary>
    /// Fills the debug panel from the last successful login record and keeps the panel hidden;
    /// tapping the panel hides it again, and OpenAccountChoosePage hides it too.
    /// </summary>
    private void Set_LoginDeBugInfo()
    {
        GetGO("DebugInfo").SetActive(false);

        AccountRecordInfo _Record = Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo();
        ExtendFunction.SetText(GetGO("Text_AccType"), _Record.AccountType.ToString());
        ExtendFunction.SetText(GetGO("Text_AccountLogin_acc"), _Record.TeldatiaWebLoginAccountName.ToString());
        ExtendFunction.SetText(GetGO("Text_AccountLogin_SocialAcc"), _Record.SocialOpenId.ToString());
        ExtendFunction.SetText(GetGO("Text_WebLogin_Sid"), _Record.TeldatiaWebLogin_sid.ToString());
        ExtendFunction.SetText(GetGO("Text_WebLogin_Token"), _Record.TeldatiaWebLogin_token.ToString());
        ExtendFunction.SetText(GetGO("Text_pw"), _Record.PassWord.ToString());

        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("DebugInfo")).OnBtnClickCall = () =>
        {
            GetGO("DebugInfo").SetActive(false);
        };
    }



    /// <summary>
    /// Rejects an empty name or one with surrounding whitespace: "abc" passes, while "abc " and ""
    /// fail.
    /// </summary>
    private bool ClientCheckAccountValid(eAccountType iAccountType, string iAccountName)
    {
        if (iAccountName == string.Empty)
        {
            return false;
        }


        if (iAccountName != iAccountName.Trim())
        {
            return false;
        }

        return true;
    }
    


    /// <summary>
    /// Records the host first, so the server list can show it even if this attempt fails. Success
    /// continues with the account login; failure shows the restart dialog.
    /// </summary>
    private void Progress_ConnectToDefaultServer_AndAccountLogin(IP_PortClass iHost)
    {
        m_lastConncetIP_PortClass = iHost;
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        Singleton<NetWorkModule>.Ins.CloseSocket();
        

        
        Singleton<NetWorkModule>.Ins.Connect(iHost, (iConnectResult, iErrorMsg) =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
            if(iConnectResult == true)
            {
                Progress_AccountLogin_ToRPS_Server();
            }
            else
            {
                ShowNetWorkErrorWindows();
            }
        });
    }

    /// <summary>
    /// Decides what to send. In the isVersion_JpOnlyJ build outside SDK test mode, the last
    /// successful record is sent directly with no web login or binding. Otherwise the wanted
    /// account is compared with the last successful one: only a change from guest to another type
    /// binds, and every other case logs in with the chosen record.
    /// </summary>
    private void Progress_AccountLogin_ToRPS_Server()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
       
        if (RPS_ProjectSettings.isVersion_JpOnlyJ && !Singleton<VseControllerModule>.Ins.IsSdkTest)
        {
            RPS_SendAccountLogin(Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo());
        }
        else
        {
            bool isNeedForceBind = false;


            //==============再確認一次 帳號切換邏輯

            AccountRecordInfo _TargetAccount = Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo;//wed Server Recorded
            AccountRecordInfo _LastLogin_info = Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo(); //old

            // Worked cases: last None sends the target; last Guest with target FaceBook binds;
            // last FaceBook with target Guest logs in as guest; last FaceBook with target
            // TeldatiaAccount logs in with the target; last Guest with target Guest logs in with
            // the target; target None resends the last record. Branch order matters, because the
            // Guest-to-Guest test would also match guest to social if it came earlier.
            if (_LastLogin_info.AccountType == eAccountType.None)
            { 
                Debug.Log("從未 成功Account login過");
                m_current_SendAcc = _TargetAccount;
                isNeedForceBind = false;
            }
            else if (_TargetAccount.AccountType != eAccountType.None && _TargetAccount.AccountType != eAccountType.Guest  && _LastLogin_info.AccountType == eAccountType.Guest)
            { 
                Debug.Log("由guest帳號 轉 社群帳號  - 需要做榜定動作");
                isNeedForceBind = true;
                m_current_SendAcc = _TargetAccount;
            }



            else if (_TargetAccount.AccountType != eAccountType.None && _TargetAccount.AccountType == eAccountType.Guest && _LastLogin_info.AccountType != eAccountType.Guest)
            {
                Debug.LogError("社群帳號 轉 Guest帳號");
                m_current_SendAcc = _TargetAccount;
                isNeedForceBind = false;
                //發生在登入頁 直接用Visitor Login
            }
            else if (_TargetAccount.AccountType != eAccountType.None && _LastLogin_info.AccountType != eAccountType.Guest)
            {
                Debug.Log("社群帳號 轉 社群帳號");
                m_current_SendAcc = _TargetAccount;
                isNeedForceBind = false;
            }
            else if (_TargetAccount.AccountType != eAccountType.None && _LastLogin_info.AccountType == eAccountType.Guest)
            {
                Debug.Log("Guest轉Guest");
                m_current_SendAcc = _TargetAccount;
                isNeedForceBind = false;
            }
            else if (_TargetAccount.AccountType == eAccountType.None)
            {
                Debug.Log("沒有切換帳號，   可直接按畫面 開始遊戲");
                m_current_SendAcc = _LastLogin_info; //#為了維持User 標準 程序 以下都用 M_current Send
                isNeedForceBind = false;
            }
            else
            {
                Debug.LogError("錯誤的登入帳號轉換執行路徑");
            }
            //==============再確認一次 帳號切換邏輯


            if (isNeedForceBind)
            {

                // Binding goes through a confirmation dialog first; the login is sent only after
                // binding succeeds.
                Progress_BindingAcc();
            }
            else
            {
                DoTeldatiaWebLoginGetToken_SendAccountLogin(m_current_SendAcc);
            }
        }
    }

    /// <summary>
    /// Binding always uses the copy form of the dialog, since it passes false.
    /// </summary>
    private void Progress_BindingAcc()
    {
        ShowAccountExist_Dialog(false);
    }



    /// <summary>
    /// Names the target account type in the dialog text; types other than TeldatiaAccount and
    /// FaceBook log an error and format an empty name. With iMustForceBinding the dialog only
    /// informs and hides the overlay. Otherwise cancel hides the overlay and confirm starts
    /// TeldatiaWebLogin_SendAccountCover_or_Copy.
    /// </summary>
    private void ShowAccountExist_Dialog(bool iMustForceBinding)
    {
        string _confirmStr = string.Empty;
        string _cancelStr = string.Empty;
        string _content = string.Empty;


        eAccountType _targetAccType = Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo.AccountType;
        string _accTypeName = string.Empty;
        switch (_targetAccType)
        {
            case eAccountType.TeldatiaAccount: _accTypeName = "Teldatia"; break;
            case eAccountType.FaceBook: _accTypeName = "Facebook"; break;
            default:
                Debug.LogError("尚未定義的AccountType，無法指定AccountTypeNameStr");
                break;
        }

        if (iMustForceBinding)
        {
            _content = string.Format(GameText_BeforeLoadSettings.login_content_Cant_bindingCover, _accTypeName);
            Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false, GameText_BeforeLoadSettings.login_Title, _content, () =>
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            });
        }
        else
        {
            _cancelStr = GameText_BeforeLoadSettings.login_binding_btn_Cancel;
            _confirmStr = GameText_BeforeLoadSettings.login_binding_btn_Copy;
            _content = string.Format(GameText_BeforeLoadSettings.login_content_bindingCopy, _accTypeName);
            Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false, GameText_BeforeLoadSettings.login_bindingTitle, _content, _cancelStr, _confirmStr, () =>
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            }, TeldatiaWebLogin_SendAccountCover_or_Copy);
        }
    }
    




    /// <summary>
    /// Binds the Facebook ID to the current guest, using the guest's sid from the last successful
    /// login as authority. Result 0 is a binding error and 2 means the account already exists, and
    /// both end in a restart; any other value continues with invoke_FbCreateAcc.
    /// </summary>
    private void TeldatiaWebLogin_FacebookBinding_Send(string iSocial_Open_id_FB)
    {
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        string _authSid = Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().TeldatiaWebLogin_sid;

        Singleton<AccountModule>.Ins.WebLoginServer_BindingFB_SocialAccount(_authSid, iSocial_Open_id_FB, (int iResult) =>
        {

            if (iResult == 0)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_binding_error,() =>
                {
                    Singleton<GameProgressModule>.Ins.ReStartGame();
                });
            }
            else if (iResult == 2)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, "binding"+GameText_BeforeLoadSettings.login_message_binding_accountExist_error,() =>
                {
                    Singleton<GameProgressModule>.Ins.ReStartGame();
                });
            }
            else
            {
                // Invoke cannot pass arguments, so the ID waits in this field. The method is named
                // as a string, so renaming it would break the call silently.
                m_Social_Open_id_FB = iSocial_Open_id_FB;

                Invoke("invoke_FbCreateAcc", 0.1f);
            }


        });
    }
    
    /// <summary>
    /// Creates or fetches the web account for the stored Facebook ID and writes its sid, account
    /// name and token into the target record, which SendAccountCover_or_Copy then reads.
    /// </summary>
    private void invoke_FbCreateAcc()
    {
        Singleton<AccountModule>.Ins.WebLoginServer_FbCreateAccount(m_Social_Open_id_FB, delegate (bool i_Result, string iTeldatiaWebLogin_Sid, string iTeldatiaWebLogin_AccountName, string iTeldatiaWebLogin_token)
        {

            if (i_Result == true)
            {
                Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo.TeldatiaWebLogin_sid = iTeldatiaWebLogin_Sid;
                Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo.TeldatiaWebLoginAccountName = iTeldatiaWebLogin_AccountName;
                Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo.TeldatiaWebLogin_token = iTeldatiaWebLogin_token;

                SendAccountCover_or_Copy();

            }
            else
            {
                Debug.LogError("FB 創號失敗2");
                ShowLoginError();
            }

        });
    }
    /// <summary>
    /// 透過AuerWebLogin Server 於榜定目標社群帳號
    /// </summary>
    private void TeldatiaWebLogin_SendAccountCover_or_Copy()
    {


        // Only FaceBook and TeldatiaAccount targets bind through the web login server; any other
        // type is logged and the flow goes no further.
        eAccountType _targetAccType = Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo.AccountType;

        switch (_targetAccType)
        {
            case eAccountType.FaceBook:
                TeldatiaWebLogin_FacebookBinding_Send(Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo.SocialOpenId);//為了榜定臉書id的accID 所以留下id至登出前
                break;

            case eAccountType.TeldatiaAccount:
                TeldatiaWebLogin_TeldatiaAccBinding_Send(Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo);
                break;

            default: Debug.LogError("榜定時，目標社群帳號錯誤：" + _targetAccType); break;
        }
    }

    /// <summary>
    /// Binds an account-login identity to the current guest, with the guest sid as authority. Codes
    /// 0 and 2 restart as in the Facebook version. Otherwise it logs in with the target name and
    /// password to get a fresh sid and token, stores them with the name in the target record, and
    /// then sends the binding packet.
    /// </summary>
    private void TeldatiaWebLogin_TeldatiaAccBinding_Send(AccountRecordInfo iSocial_AccountRecordInfo)
    {

        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        string _authSid = Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().TeldatiaWebLogin_sid;

        Singleton<AccountModule>.Ins.WebLoginServer_BindingTeldatiaAcc_SocialAccount(_authSid, iSocial_AccountRecordInfo.TeldatiaWebLoginAccountName, iSocial_AccountRecordInfo.PassWord, (int iResult) =>
        {

            if (iResult == 0)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_binding_error, () =>
                {
                    Singleton<GameProgressModule>.Ins.ReStartGame();
                });
            }
            else if (iResult == 2)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, "binding" + GameText_BeforeLoadSettings.login_message_binding_accountExist_error, () =>
                {
                    Singleton<GameProgressModule>.Ins.ReStartGame();
                });
            }
            else
            {

                //Start   Re Login Sent 以taret Account


                Singleton<AccountModule>.Ins.WebLoginServer_TeldatiaAcc_Login(iSocial_AccountRecordInfo.TeldatiaWebLoginAccountName, iSocial_AccountRecordInfo.PassWord, (bool i_Result, string iTeldatiaWebLogin_Sid, string iTeldatiaWebLogin_token) =>
                {
                    if (i_Result == true)
                    {
                        Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo.TeldatiaWebLogin_sid = iTeldatiaWebLogin_Sid;
                        Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo.TeldatiaWebLoginAccountName = iSocial_AccountRecordInfo.TeldatiaWebLoginAccountName;
                        Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo.TeldatiaWebLogin_token = iTeldatiaWebLogin_token;

                        SendAccountCover_or_Copy();

                    }
                    else
                    {
                        Debug.LogError("Teldatia acc 創號失敗2");
                        ShowLoginError();
                    }

                });
                //End      Re Login Sent 以taret Account

            }
        });
    }

    /// <summary>
    /// 進行榜定發送   發送給Server 進行覆蓋動作  #WebLogin_SendAccountUpdate
    /// </summary>
    private void SendAccountCover_or_Copy()
    {
        // Builds the game-server binding request. The new type and account come from
        // AccountModule, the original account is the last successful (guest) login name, and the
        // open ID and sid come from the target record.
        BindingAccountPacket packet = new BindingAccountPacket();
        packet.isForced = m_mustForceBinding;
        packet.newSocialAccountType = (int)m_accountModule.GetAccountType();
        packet.newSocialAccountID = m_accountModule.GetSocialAccount();
        packet.orgCustomAccountID = m_accountModule.GetLastSuccess_AccLogin_AccountInfo().TeldatiaWebLoginAccountName;  //在 Guest唯一登入 過後，因為 此次 WebLogin 不會改變Acc值
        packet.newSocialOpenId = m_accountModule.UserCurrent_ManualWantToUse_AccountInfo.SocialOpenId;  //UserCurrent_ManualWantToUse_AccountInfo -為手動切換帳號的目標資訊 不同用途

        string _newSid_str = m_accountModule.UserCurrent_ManualWantToUse_AccountInfo.TeldatiaWebLogin_sid.Trim();
        // An empty or whitespace sid becomes 0; any other text must be a plain integer, or
        // int.Parse throws FormatException.
        packet.newTeldatiaWebLogin_sid = !string.IsNullOrEmpty(_newSid_str) ? int.Parse(_newSid_str) : default(int);




        // A non-guest last login is only logged; the packet is still sent.
        if (m_accountModule.GetLastSuccess_AccLogin_AccountInfo().AccountType != eAccountType.Guest)
        {
            Debug.LogError("原始帳號資訊應該是Guest 才可以綁定");
        }


        // Set before sending, so the reply handler logs in again with the target account.
        m_current_SendAcc = m_accountModule.UserCurrent_ManualWantToUse_AccountInfo;
        Singleton<NetWorkModule>.Ins.SendPacket(packet, (k) =>
        {
            // errorCode 0 logs in again with the target and fetches fresh tokens. -1, -3 and every
            // other code show the binding error with a distinct log code and restart.
            if (k.BindingAccountRes.errorCode == 0)
            {
                //榜定後，重新登入
                DoTeldatiaWebLoginGetToken_SendAccountLogin(m_current_SendAcc);
            }
            else if (k.BindingAccountRes.errorCode == -1)
            {
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_binding_error + "，LogCode-101", () =>
                {
                    Singleton<GameProgressModule>.Ins.ReStartGame();
                });
            }
            else if (k.BindingAccountRes.errorCode == -3)
            {
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_binding_error + "，LogCode-103", () =>
                {
                    Singleton<GameProgressModule>.Ins.ReStartGame();
                });
            }
            else
            {
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_binding_error + "，LogCode109", () =>
                {
                    Singleton<GameProgressModule>.Ins.ReStartGame();
                });
            }
        }, false);
    }

    /// <summary>
    /// 通知使用者，此次AuerWeb Login 錯誤，client 返回首頁後，清空LastLogin資料
    /// </summary>
    private void ShowLoginError()
    {
        // The last login is cleared only when the user confirms, just before the restart.
        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_login_error, () =>
        {
            Singleton<AccountModule>.Ins.ClearLastSuccess_AccLogin_AccountInfo();

            Singleton<GameProgressModule>.Ins.ReStartGame();
        });
    }

    /// <summary>
    /// Known Type 下，Get Token , and SendAccountLogin
    /// </summary>
    private void DoTeldatiaWebLoginGetToken_SendAccountLogin(AccountRecordInfo iCurrent_accountInfo)
    {
        // Gets a web login sid and token for the account type, writes them into the passed record
        // and sends the game login. Guest logs in by account name and FaceBook by account name and
        // open ID, and both clear the password. TeldatiaAccount uses name and password and keeps
        // the password, which OnAccountLoginRes copies into the saved record. TestAccount, Vse and
        // Brabevel skip web login. Any web login failure goes to ShowLoginError, and an unknown
        // type is only logged.
        switch (iCurrent_accountInfo.AccountType)
        {
            case eAccountType.Guest:
                Singleton<AccountModule>.Ins.WebLoginServer_GeustAccountLogin(iCurrent_accountInfo.TeldatiaWebLoginAccountName, delegate (bool iResult,string iSid,string iToken)
                {
                   if(iResult==true)
                   {
                       iCurrent_accountInfo.TeldatiaWebLogin_sid     = iSid;
                       iCurrent_accountInfo.TeldatiaWebLogin_token   = iToken;
                       iCurrent_accountInfo.PassWord = string.Empty;
                       RPS_SendAccountLogin(iCurrent_accountInfo);
                   }
                   else
                   {
                       ShowLoginError();
                   }
                });


                break;
            case eAccountType.FaceBook:
                Singleton<AccountModule>.Ins.WebLoginServer_FbLogin(iCurrent_accountInfo.TeldatiaWebLoginAccountName,iCurrent_accountInfo.SocialOpenId, (bool iResult,string iTeldatiaWebLogin_Sid,string iTeldatiaWebLogin_token,string iCheck) =>
                {
                    if (iResult == true)
                    {
                        iCurrent_accountInfo.TeldatiaWebLogin_sid = iTeldatiaWebLogin_Sid;
                        iCurrent_accountInfo.TeldatiaWebLogin_token = iTeldatiaWebLogin_token;
                        iCurrent_accountInfo.PassWord = string.Empty;
                        RPS_SendAccountLogin(iCurrent_accountInfo);
                    }
                    else
                    {
                        Debug.LogError("FB 創號失敗");
                        ShowLoginError();
                    }
                });


                break;
            case eAccountType.TeldatiaAccount:
                Singleton<AccountModule>.Ins.WebLoginServer_TeldatiaAcc_Login(iCurrent_accountInfo.TeldatiaWebLoginAccountName, iCurrent_accountInfo.PassWord, delegate (bool iResultTeldatiaLogin, string iTeldatiaLoginSid, string iTeldatiaLogin_Token)
                {
                    if (iResultTeldatiaLogin == true)
                    {
                        iCurrent_accountInfo.TeldatiaWebLogin_sid = iTeldatiaLoginSid;
                        iCurrent_accountInfo.TeldatiaWebLogin_token = iTeldatiaLogin_Token;
                        RPS_SendAccountLogin(iCurrent_accountInfo);
                    }
                    else
                    {
                        Debug.LogError("Teldatia Acc 登入失敗");
                        ShowLoginError();
                    }
                });
                break;

            case eAccountType.TestAccount:
                RPS_SendAccountLogin(iCurrent_accountInfo);
                break;
            case eAccountType.Vse:
                RPS_SendAccountLogin(iCurrent_accountInfo);
                break;

            case eAccountType.Brabevel:
                RPS_SendAccountLogin(iCurrent_accountInfo);
                break;
            default:
                Debug.LogError("TeldatiaWebLogin_SendAccountLogin 帳號類型尚未定義");
                break;
        }
    }

   
    

    /// <summary>
    /// Builds the game login packet from device info and the chosen record, then sends it; it is
    /// virtual, so a subclass can change what is sent.
    /// </summary>
    protected virtual void RPS_SendAccountLogin(AccountRecordInfo iCurrent_accountInfo)//as protobuf 名稱
    {


        AccountClientInfoLoginPacket _ACInfo = new AccountClientInfoLoginPacket();
        _ACInfo.deviceID = SystemInfo.deviceUniqueIdentifier;
        _ACInfo.deviceModel = SystemInfo.deviceModel;
        _ACInfo.osVersion = (string.IsNullOrEmpty(SystemInfo.operatingSystem)) ? "OS_Lost" : SystemInfo.operatingSystem;

        _ACInfo.clientVersion = Utility_SDK.GetGameVersionName ();
        _ACInfo.channelPlatformType = (int)RPS_ProjectSettings.ChannelType();

        _ACInfo.advertisementID = Utility_SDK.GetAdsID();
        _ACInfo.socialAccountType = (int)iCurrent_accountInfo.AccountType;
        // socialAccount and customAccount are exclusive: a guest fills only customAccount and any
        // other type only socialAccount. Each value comes from AsiaLoginAccount in the
        // isVersion_SE_AsiaOnlyA build and from the web account name elsewhere. For example, a
        // guest named g1 outside that build sends customAccount g1 and an empty socialAccount.
        _ACInfo.socialAccount = (iCurrent_accountInfo.AccountType != eAccountType.Guest) ? RPS_ProjectSettings.isVersion_SE_AsiaOnlyA ? iCurrent_accountInfo.AsiaLoginAccount : iCurrent_accountInfo.TeldatiaWebLoginAccountName : string.Empty;
        _ACInfo.customAccount = (iCurrent_accountInfo.AccountType == eAccountType.Guest) ? RPS_ProjectSettings.isVersion_SE_AsiaOnlyA ? iCurrent_accountInfo.AsiaLoginAccount : iCurrent_accountInfo.TeldatiaWebLoginAccountName : string.Empty;
        Debug.Log("Login_Main_UIView Line: 1897, iCurrent_accountInfo.AsiaLoginAccount: " + iCurrent_accountInfo.AsiaLoginAccount);
        Debug.Log("Login_Main_UIView Line: 1898, Login_Main_UIView, _ACInfo.customAccount: " + _ACInfo.customAccount + ", _ACInfo.socialAccount: "+ _ACInfo.socialAccount);
        _ACInfo.isRoot = false;

        int _num = -1;
        // int.TryParse sets _num to 0 when parsing fails, replacing the -1, so an empty or
        // non-numeric sid is sent as 0.
        int.TryParse(iCurrent_accountInfo.TeldatiaWebLogin_sid, out _num);

        _ACInfo.teldatiaWebLogin_sid = _num;
        _ACInfo.socialOpenId = iCurrent_accountInfo.SocialOpenId;
        _ACInfo.languageCode = LanguageModule.CurrentLanguageCodeEnum.ToString();
        // The password field is always sent empty; the password goes only to the web login server.
        _ACInfo.passWord = string.Empty;
        _ACInfo.createAccountType = 0;

        Debug.Log("Login_Main_UIView Line: 1921");
        // Stored before sending because OnAccountLoginRes and the touch page read it back as
        // LastSend_AccountClientInfoLoginPacket_ClientForm to rebuild the account type and name.
        Singleton<AccountModule>.Ins.Set_LastSend_AccountClientInfoLoginPacket(_ACInfo);


        Singleton<NetWorkModule>.Ins.SendPacket(_ACInfo, OnAccountLoginRes, false);
    }


    /// <summary>
    /// On errorCode 0 it saves a new last-login record and opens the touch page; any other code
    /// clears the record and shows a dialog that restarts.
    /// </summary>
    protected void OnAccountLoginRes(RootPacket iRootPacket)//as protobuf 名稱
    {
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
        if (iRootPacket.AccountClientInfoLoginRes.errorCode == 0)
        {

            AccountClientInfoLoginPacket_ClientForm _Last_ACIL_ClientForm = Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm;
            // The type and account name come from the last sent packet (customAccount for a guest,
            // socialAccount otherwise); the sid, token, open ID and password come from
            // m_current_SendAcc.
            AccountRecordInfo _LastSuccess_AccountRecord = new AccountRecordInfo
            {
                AccountType = (eAccountType)_Last_ACIL_ClientForm.socialAccountType,
                TeldatiaWebLoginAccountName = _Last_ACIL_ClientForm.socialAccountType == (int)eAccountType.Guest ? _Last_ACIL_ClientForm.customAccount : _Last_ACIL_ClientForm.socialAccount,
                TeldatiaWebLogin_sid = m_current_SendAcc.TeldatiaWebLogin_sid,
                TeldatiaWebLogin_token = m_current_SendAcc.TeldatiaWebLogin_token,
                SocialOpenId = m_current_SendAcc.SocialOpenId,
                PassWord = m_current_SendAcc.PassWord
            };


            if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
            {
                _LastSuccess_AccountRecord.AsiaLoginAccount = (_Last_ACIL_ClientForm.socialAccountType == (int)eAccountType.Guest) ? _Last_ACIL_ClientForm.customAccount : _Last_ACIL_ClientForm.socialAccount;
                int _accountIDFromServer = iRootPacket.AccountClientInfoLoginRes.accountID;
                // The server account ID is cached in PlayerPrefs with -1 as the default, and
                // BrabevelModule is told only when the ID differs from the cached value, so
                // repeated logins to the same account pass it on once.
                if (PlayerPrefs.GetInt("SavaBrabevelAccountID", -1).Equals(_accountIDFromServer) == false)
                {
                    PlayerPrefs.SetInt("SavaBrabevelAccountID", _accountIDFromServer);
                    Singleton<BrabevelModule>.Ins.SaveUserAccountId(_accountIDFromServer.ToString());
                }
            }

           


            // These checks only log when the field rule from RPS_SendAccountLogin is broken; they
            // never stop the login.
            if (_LastSuccess_AccountRecord.AccountType == eAccountType.Guest)
            {
                if (_Last_ACIL_ClientForm.socialAccount != string.Empty)
                { Debug.LogError("Guest帳號 ,socialAccount 欄位應該是空的"); }
                if (_Last_ACIL_ClientForm.customAccount == string.Empty)
                { Debug.LogError("Guest帳號 ,customAccount 欄位應該要有值"); }
            }
            else
            {
                if (_Last_ACIL_ClientForm.socialAccount == string.Empty)
                { Debug.LogError("社群帳號 ,socialAccount 欄位應該要有值"); }
                if (_Last_ACIL_ClientForm.customAccount != string.Empty)
                { Debug.LogError("社群帳號 ,customAccount 欄位應該是空的"); }
            }

            if (_LastSuccess_AccountRecord.AccountType != eAccountType.Guest)
            {
                // After a non-guest login the visitor button is hidden.
                GetGO("Btn_Visitor").SetActive(false);
            }

            //client 僅再此次登入成功後保留 Acc 記錄

            m_accountModule.SetLastSuccess_AccLogin_AccountInfo(_LastSuccess_AccountRecord);
            // The record and the reply are saved before the touch page opens, because that page
            // reads them back.
            m_accountModule.Set_LastRes_AccountClientInfoLoginRes(iRootPacket.AccountClientInfoLoginRes);

            Progress_OpenTouchToStartPage();
        }
        else
        {
            // The server's custom message replaces the generic login error text when the reply
            // carries one.
            m_accountModule.ClearLastSuccess_AccLogin_AccountInfo();
            Singleton<LoadingViewModule>.Ins.TipLoading(false, -1);
            string _Content = (iRootPacket.CustomErrorStringRes == null) ? GameText_BeforeLoadSettings.login_message_login_error : iRootPacket.CustomErrorStringRes.CustomErrorMsg;



            Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(GameText_BeforeLoadSettings.login_bindingTitle, _Content, () =>
            {
                Singleton<GameProgressModule>.Ins.ReStartGame();
            });
        }
    }


    /// <summary>
    /// Tapping to start opens the server list page with the host of the latest connection attempt.
    /// </summary>
    private void Progress_Open_ServerListPage()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_serverlist_UIView>("Login_Main_serverlist",
        delegate (Login_Main_serverlist_UIView cw0)
        {
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
        }, m_lastConncetIP_PortClass);
    }


    /// <summary>
    /// Empty hook for subclasses.
    /// </summary>
    protected virtual void SetJoinClick()
    {

    }

    /// <summary>
    /// 等這個frame結束後執行截圖
    /// </summary>
    /// <returns></returns>
    IEnumerator TakePictureToFB()
    {
        // Waiting for the end of the frame lets ReadPixels read the fully rendered screen; this
        // coroutine runs only when started with StartCoroutine.
        yield return new WaitForEndOfFrame();
        //init
        Texture2D tex2d = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        //set
        tex2d.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
        // The full-screen RGB24 capture is encoded as JPEG and handed to
        // BrabevelModule.ShareFacebookImage.
        Singleton<BrabevelModule>.Ins.ShareFacebookImage(tex2d.EncodeToJPG());
    }
}
