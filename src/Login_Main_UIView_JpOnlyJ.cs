/*
 * Runs the Japan-only login screen, from the start-up movie and language choice through the
 * version check, visitor account login and server contract to the touch-to-start page, and defines
 * the host record it connects to. Awake hides every page and localizes labels, then Start opens
 * the language chooser with StartProcess as its close callback. StartProcess restores saved
 * settings and, after a 0.1 second Invoke, the chain runs ShowUI, the reachability check, the
 * scheduler-server version check, VseLogin, the connection to RPS_ProjectSettings.DefaultHost and
 * the account login. Each step starts the next from inside an async callback, so the order is
 * fixed by those callbacks rather than by call order. State is shared through the AccountModule
 * singleton, RPS_ProjectSettings.DefaultHost and m_lastConncetIP_PortClass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Describes one game server endpoint. DefaultHost is built from the version-control reply, and the
/// login screen keeps the last one it connected to; empty strings and PORT -1 mark a record that
/// was never filled in.
/// </summary>
public class IP_PortClass
{
    /// <summary>
    /// Passed with IP and PORT to ProjectSettings.IpPort_To_HostName when the host name is built
    /// from the version-control reply.
    /// </summary>
    public bool isUseSSL;
    public bool isOfficel;
    public String Name = String.Empty;
    public string IP = String.Empty;
    public int PORT = -1;
}

/// <summary>
/// Login screen for the JpOnlyJ build. The MainUIBase message hooks are empty, so the screen is
/// driven only by its own Unity callbacks and the async callbacks chained below.
/// </summary>
public class Login_Main_UIView_JpOnlyJ : MainUIBase
{
    override public void OnCreateUISend( params System.Object[] iObject )
    {
    }

    /// <summary>
    /// Destroys the whole GameObject instead of hiding it, so any pending Invoke("DelayStart") or
    /// callback that calls GetGO later would find no screen.
    /// </summary>
    override public void OnDirectlyCloseThisUI()
    {
        Destroy( gameObject );
    }

    override public void OnEscKeyCalled()
    {

    }

  

    override public void OnUIMessage( params System.Object[] iObject )
    {
       

    }

    override public void OnUpdateUI( System.Type iDestroyUIClassTyps , params System.Object[] iObject )
    {

    }

    /// <summary>
    /// Unity calls Awake before Start, so labels are localized and every page is hidden before the
    /// language chooser opens.
    /// </summary>
    void Awake()
    {
        // Reads the first element of the stored bool array with a default of false, so the opening
        // movie only auto-plays after the preference has been saved as true.
        bool PlayerState = PlayerPrefsX.GetBoolArray( RPS_Const.isOpPlayState_Key, false)[0];
        PlayerModule.isOpPlayState = PlayerState;

        // Stays hidden; Progress_OpenTouchToStartPage later writes the login-type text into it but
        // does not switch it back on.
        GetGO( "LoginType_Text" ).SetActive( false );

        // GetGO(transform, "Text") looks up the child named Text under each button, so every
        // button prefab needs a child with that exact name.
        GetGO( GetGO( "Btn_ChangeAccount" ).transform , "Text" ).SetText( GameText_BeforeLoadSettings.switch_account );
        GetGO( GetGO( "Btn_ChangeLanguage" ).transform , "Text" ).SetText( GameText_BeforeLoadSettings.switch_language );

        GetGO( GetGO( "Btn_OP" ).transform , "Text" ).SetText( GameText_BeforeLoadSettings.show_OP );
        GetGO( GetGO( "Btn_DataCited" ).transform , "Text" ).SetText( GameText_BeforeLoadSettings.join_do );

        GetGO( GetGO( "Touch_to_Start_animation" ).transform , "Text" ).SetText( GameText_BeforeLoadSettings.touch_to_start );
        // Every page starts inactive, and later steps switch on only the pages they need.
        CloseAllUI();
        AutoPlayOP();
    }

    void Start()
    {
        // The creation callback below turns this loading overlay off once the chooser prefab has
        // loaded. Do_VersionCheckServer_SetDefaultIP_Port later calls Loading(false, true) with
        // the same second argument.
        Singleton<LoadingViewModule>.Ins.Loading( true , true );
        // StartProcess is the chooser's close callback, so none of the login chain runs until the
        // player has closed the language chooser.
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_LanguageChoose_UIView>(
          "Login_Main_LanguageChoose"
          , ( Login_Main_LanguageChoose_UIView cw0 ) =>
          {
              Singleton<LoadingViewModule>.Ins.Loading( false , true );
          }
          , new System.Action( StartProcess ) );
    }

    /// <summary>
    /// Hides every login page, the info texts, the debug nodes and the change-account button.
    /// AlphaCoverBG and Btn_back are not touched here.
    /// </summary>
    private void CloseAllUI()
    {
        GetGO( "VersionInfo_text" ).SetActive( false );
        GetGO( "LastedAssetInfo_text" ).SetActive( false );
        GetGO( "AssetInfo_text" ).SetActive( false );
        GetGO( "SoftUpdatePage" ).SetActive( false );
        GetGO( "TouchToStartPage" ).SetActive( false );
        GetGO( "ChooseAccountPage" ).SetActive( false );
        GetGO( "TeldatiaAccountPage" ).SetActive( false );
        GetGO( "Regist_TeldatiaAccountPage" ).SetActive( false );
        GetGO( "Forgot_TeldatiaAccountPage" ).SetActive( false );
        GetGO( "ChangePW_TeldatiaAccountPage" ).SetActive( false );
        GetGO( "TestAccountPage" ).SetActive( false );
        GetGO( "DebugInfo" ).SetActive( false );
        GetGO( "Debug_SoftUpdateNode" ).SetActive( false );
        GetGO( "Btn_ChangeAccount" ).SetActive( false );
    }

    /// <summary>
    /// Checks build flags in priority order: the AsiaOnlyA movie first, then JpOnly, then the
    /// generic PV. CancelOnInput lets a tap end playback.
    /// </summary>
    private void AutoPlayOP()
    {
        if( PlayerModule.isOpPlayState )
        {
            if( RPS_ProjectSettings.isVersion_SE_AsiaOnlyA )
            {
                Handheld.PlayFullScreenMovie( "PV_AsiaOnlyA.mp4" , Color.black , FullScreenMovieControlMode.CancelOnInput );
            }
            else if( RPS_ProjectSettings.isVersion_JpOnlyJ )
            {
                Handheld.PlayFullScreenMovie( "PV_JpOnly.mp4" , Color.black , FullScreenMovieControlMode.CancelOnInput );
            }
            else
            {
                Handheld.PlayFullScreenMovie( "PV.mp4" , Color.black , FullScreenMovieControlMode.CancelOnInput );
            }
        }
    }

    /// <summary>
    /// Bound to Btn_OP on the touch-to-start page. Unlike AutoPlayOP it ignores the saved
    /// preference, and it plays nothing on TwOnlyR builds.
    /// </summary>
    private void ShowPV_Movie()
    {
        if( RPS_ProjectSettings.isVersion_TwOnlyR )
        {
            return;
        }

        if( RPS_ProjectSettings.isVersion_SE_AsiaOnlyA )
        {
            Handheld.PlayFullScreenMovie( "PV_AsiaOnlyA.mp4" , Color.black , FullScreenMovieControlMode.CancelOnInput );
        }
        else if( RPS_ProjectSettings.isVersion_JpOnlyJ )
        {
            Handheld.PlayFullScreenMovie( "PV_JpOnly.mp4" , Color.black , FullScreenMovieControlMode.CancelOnInput );
        }
        else
        {
            Handheld.PlayFullScreenMovie( "PV.mp4" , Color.black , FullScreenMovieControlMode.CancelOnInput );
        }
    }

    /// <summary>
    /// Restores saved player settings and sets up the version label. Every preference here defaults
    /// to true, so on a first launch BGM, SE and voice, social pictures and story replay are all
    /// on.
    /// </summary>
    void StartProcess()
    {
        WebLoginService.Initialize();

        var isSoundSettingOn = PlayerPrefsX.GetBoolArray( RPS_Const.PlayerBGM_Settings_Key , true )[0];
        Singleton<SoundModule>.Ins.Set_BGM_State( isSoundSettingOn );


        var isSESettingOn = PlayerPrefsX.GetBoolArray( RPS_Const.PlayerSE_AndVoice_Settings_Key , true )[0];
        Singleton<SoundModule>.Ins.Set_SE_and_Vioce_State( isSESettingOn );

        // When the project setting turns notifications off, they are forced off regardless of the
        // stored preference.
        if( RPS_ProjectSettings.isNotifcationState )
        {
            bool _noti_state = PlayerPrefsX.GetBoolArray( RPS_Const.SDK_Notify_Settings_Key , true )[0];
            Singleton<NotificationModule>.Ins.Notifcation_State = _noti_state;
        }
        else
        {
            Singleton<NotificationModule>.Ins.Notifcation_State = false;
        }

        bool isSocialPicState = PlayerPrefsX.GetBoolArray( RPS_Const.isShowSocialPic_Key , true )[0];
        PlayerIcon.isShowSocialPic = isSocialPicState;

        bool isReplayStory = PlayerPrefsX.GetBoolArray( RPS_Const.isShowStory_Key , true )[0];
        StoryPlayModule.IsReplayStory = isReplayStory;

        // The data-citation button exists only on JpOnlyJ builds; its click handler is set in
        // Progress_OpenTouchToStartPage.
        this.GetGO( "Btn_DataCited" ).SetActive( RPS_ProjectSettings.isVersion_JpOnlyJ );

        // Builds the enum name followed by its numeric value. For example, a channel enum member X
        // with value 3 gives "X(3),  Version：" followed by the game version name.
        string txt = RPS_ProjectSettings.ChannelType().ToString()+"("+((int)RPS_ProjectSettings.ChannelType()).ToString()+")";
        this.GetGO( "VersionInfo_text" ).GetComponent<UnityEngine.UI.Text>().text = txt+string.Format( ",  Version：{0}" , Utility_SDK.GetGameVersionName() );
        // Invoke looks the method up by its name string, so renaming DelayStart breaks this call
        // without a compile error.
        Invoke( "DelayStart" , 0.1f );
    }

    /// <summary>
    /// Virtual so a derived screen can replace what happens after the 0.1 second delay; here it
    /// only calls ShowUI.
    /// </summary>
    protected virtual void DelayStart()
    {
        ShowUI();
    }


    /// <summary>
    /// Ends UI initialisation, starts the Login BGM and then asks for network reachability
    /// asynchronously. The login chain continues in Progress_OnTestNetWorkEnd.
    /// </summary>
    void ShowUI()
    {
        UIInitEnd();
        Singleton<SoundModule>.Ins.PlayBGM( "Login" );
        Utility.GetNetworkReachability( Progress_OnTestNetWorkEnd );
    }

    /// <summary>
    /// Only NotReachable counts as offline; carrier data and local network both continue to the
    /// version check.
    /// </summary>
    void Progress_OnTestNetWorkEnd( NetworkReachability iNetworkReachability )
    {
        if( iNetworkReachability == NetworkReachability.NotReachable )
        {
            ShowNetWorkErrorWindows();
        }
        else
        {
            TestUSB();
        }
    }


    /// <summary>
    /// Builds the account login packet from device information and the given account record, then
    /// sends it to the server that is already connected.
    /// </summary>
    protected virtual void RPS_SendAccountLogin( AccountRecordInfo iCurrent_accountInfo )
    {
        Singleton<LoadingViewModule>.Ins.Loading( true , false );
        com.teldatia.game.protobuf.AccountClientInfoLoginPacket _packet = new com.teldatia.game.protobuf.AccountClientInfoLoginPacket();
        _packet.deviceID = SystemInfo.deviceUniqueIdentifier;
        _packet.deviceModel = SystemInfo.deviceModel;
        _packet.osVersion = SystemInfo.deviceType.ToString();
        _packet.clientVersion = Singleton<VseControllerModule>.Ins.GetGameVersionName();
        _packet.channelPlatformType = (int)RPS_ProjectSettings.ChannelType();
        _packet.advertisementID = Utility_SDK.GetAdsID();

        _packet.socialAccountType = (int)iCurrent_accountInfo.AccountType;
        _packet.socialAccount = iCurrent_accountInfo.TeldatiaWebLogin_sid;
        _packet.customAccount = iCurrent_accountInfo.TeldatiaWebLoginAccountName;
        _packet.isRoot = false;
        _packet.passWord = iCurrent_accountInfo.PassWord;
        int result = -1;
        // int.TryParse sets result to 0 when it fails, so a non-numeric or empty sid is sent as 0,
        // not -1.
        int.TryParse( iCurrent_accountInfo.TeldatiaWebLogin_sid , out result );
        _packet.teldatiaWebLogin_sid = result;
        _packet.socialOpenId = iCurrent_accountInfo.SocialOpenId;
        _packet.languageCode = LanguageModule.CurrentLanguageCodeEnum.ToString();

        _packet.createAccountType = 0;

        Debug.Log( "Line: 244 at scrpit: Login_Main_UIView_JpOnlyJ" );

        // Must be stored before sending, because OnAccountLoginRes and
        // Progress_OpenTouchToStartPage read back the last sent packet through
        // LastSend_AccountClientInfoLoginPacket_ClientForm.
        Singleton<AccountModule>.Ins.Set_LastSend_AccountClientInfoLoginPacket( _packet );

        Singleton<NetWorkModule>.Ins.SendPacket( _packet , OnAccountLoginRes , false );
    }

    /// <summary>
    /// Handles the login reply. errorCode 0 is success and any other value is failure. The success
    /// path rebuilds the account record from the packet that was sent, because the reply itself is
    /// not read for account data.
    /// </summary>
    protected void OnAccountLoginRes( com.teldatia.game.protobuf.RootPacket iRootPacket )
    {
        Singleton<LoadingViewModule>.Ins.Loading( false , false );
        if( iRootPacket.AccountClientInfoLoginRes.errorCode == 0 )
        {
            AccountClientInfoLoginPacket_ClientForm _AccountClientInfoLoginPacket_ClientForm =
            Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm;
            AccountRecordInfo _AccountRecordInfo = new AccountRecordInfo();
            _AccountRecordInfo.AccountType = (eAccountType)_AccountClientInfoLoginPacket_ClientForm.socialAccountType;
            // Type 0 takes customAccount and every other type takes socialAccount. For example,
            // type 0 with customAccount "abc" gives the name "abc".
            _AccountRecordInfo.TeldatiaWebLoginAccountName =
                _AccountClientInfoLoginPacket_ClientForm.socialAccountType == 0 ?
                _AccountClientInfoLoginPacket_ClientForm.customAccount :
                _AccountClientInfoLoginPacket_ClientForm.socialAccount;

            // These checks only log errors; the login continues whatever they find.
            if( VseControllerModule.HasVectorSdk && RPS_ProjectSettings.isVersion_JpOnlyJ )
            {
                if( _AccountRecordInfo.AccountType == eAccountType.Guest )
                {
                    Debug.LogError( "Vector帳號 ,AccountType 不能是 Guest" );
                }
            }
            else
            {
                if( _AccountRecordInfo.AccountType == eAccountType.Guest )
                {
                    //Guest 帳號 ,socialAccount 的欄位應該是空的
                    if( _AccountClientInfoLoginPacket_ClientForm.socialAccount != String.Empty )
                    {
                        Debug.LogError( "Guest帳號 ,socialAccount 欄位應該是空的" );
                    }

                    //Guest 帳號 ,customAccount 的欄位應該要有值
                    if( _AccountClientInfoLoginPacket_ClientForm.customAccount == String.Empty )
                    {
                        Debug.LogError( "Guest帳號 ,customAccount 欄位應該要有值" );
                    }
                }
                else
                {
                    //社群帳號 ,socialAccount 的欄位應該要有值
                    if( _AccountClientInfoLoginPacket_ClientForm.socialAccount == String.Empty )
                    {
                        Debug.LogError( "社群帳號 ,socialAccount 欄位應該要有值" );
                    }

                    //社群帳號 ,customAccount 的欄位應該是空的
                    if( _AccountClientInfoLoginPacket_ClientForm.customAccount != String.Empty )
                    {
                        Debug.LogError( "社群帳號 ,customAccount 欄位應該是空的" );
                    }
                }
            }




            // Saves the successful account and the reply before SetupVseAuth and the contract
            // check read or use them.
            Singleton<AccountModule>.Ins.SetLastSuccess_AccLogin_AccountInfo( _AccountRecordInfo );
            Singleton<AccountModule>.Ins.Set_LastRes_AccountClientInfoLoginRes( iRootPacket.AccountClientInfoLoginRes );

            VseControllerModule iVseControllerModule = Singleton<VseControllerModule>.Ins;
            iVseControllerModule.SetupVseAuth( iRootPacket.AccountClientInfoLoginRes.bbsid );
            // If the contract is accepted, the touch-to-start page opens; otherwise the
            // application quits.
            iVseControllerModule.CheckAndShowContract( ( result ) =>
              {
                if( result )
                {
                    Progress_OpenTouchToStartPage();
                }
                else
                {
                    UnityEngine.Application.Quit();
                }
            } );

        }
        else
        {
            // On failure the stored success record is cleared and the server's custom error text
            // is shown when the reply has one, with a generic login error otherwise. Confirming
            // the dialog restarts the game.
            Singleton<AccountModule>.Ins.ClearLastSuccess_AccLogin_AccountInfo();
            Singleton<LoadingViewModule>.Ins.TipLoading( false );
            string _content = iRootPacket.CustomErrorStringRes == null ? GameText_BeforeLoadSettings.login_message_login_error : iRootPacket.CustomErrorStringRes.CustomErrorMsg;
            Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(
            GameText_BeforeLoadSettings.login_bindingTitle ,
            _content , ()=> { Singleton<GameProgressModule>.Ins.ReStartGame(); } 
            );
        }
    }

    /// <summary>
    /// Clears every loading overlay so none stays over the dialog. The dialog's only action
    /// restarts the game.
    /// </summary>
    void ShowNetWorkErrorWindows()
    {
        Singleton<LoadingViewModule>.Ins.AlphaLoading( false );
        Singleton<LoadingViewModule>.Ins.Loading( false , false );
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading( false );
        Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading( false );
        Singleton<LoadingViewModule>.Ins.TipLoading( false );
        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView( false , GameText_BeforeLoadSettings.login_Title , GameText_BeforeLoadSettings.login_message_Network_error , ()=> { Singleton<GameProgressModule>.Ins.ReStartGame(); } );
    }

    /// <summary>
    /// Passes straight to the version-check step.
    /// </summary>
    void TestUSB()
    {
        Progress_VersionCheckServer_SetDefaultIP_Port();
    }

    /// <summary>
    /// Virtual so a derived screen can change what follows the version check; here it continues
    /// with VseLogin.
    /// </summary>
    protected virtual void Progress_VersionCheckServer_SetDefaultIP_Port()
    {
        Do_VersionCheckServer_SetDefaultIP_Port( () =>
        {
            VseLogin();
        } );
    }

    /// <summary>
    /// If a contract must be shown, opens the Japanese contract page, and closing it leads to the
    /// touch-to-start page. Otherwise it goes on to Progress_UserAccountTypeChoose.
    /// </summary>
    void CheckIsNeedShowContractCallBack( bool iIsNeedShowContract )
    {
        System.Action CloseCallBack = Progress_OpenTouchToStartPage;
        if( iIsNeedShowContract )
        {
            Singleton<LoadingViewModule>.Ins.Loading( true , false );
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Contract_Page_UIView_JP>( "Login_Contract_Page_jp" , ( Login_Contract_Page_UIView_JP iGO ) =>
            {
                Singleton<LoadingViewModule>.Ins.Loading( false , false );

            } , CloseCallBack );
        }
        else
        {
            Singleton<LoadingViewModule>.Ins.Loading( false , false );
            Progress_UserAccountTypeChoose();
        }
    }

    /// <summary>
    /// Connects to the fixed scheduler server, requests version control and branches on the reply's
    /// errorCode. Only codes 0 and 3 go on to call iEndCallBack.
    /// </summary>
    protected void Do_VersionCheckServer_SetDefaultIP_Port( System.Action iEndCallBack )
    {
        // Turns off the loading overlay shown with second argument true (set in Start) and shows
        // the false variant, which the version-control response handler turns off.
        Singleton<LoadingViewModule>.Ins.Loading( false , true );
        Singleton<LoadingViewModule>.Ins.Loading( true , false );
        // Closes any existing socket before Connect, so only the new connection is open.
        Singleton<NetWorkModule>.Ins.CloseSocket();
        Singleton<NetWorkModule>.Ins.Connect( RPS_ProjectSettings.FirstConnect_SchedulerServer_IP , RPS_ProjectSettings.FirstConnect_SchedulerServer_PORT , false , ( bool iConnectResult , string iErrorString ) =>
        {
            if( iConnectResult )
            {
                Singleton<LoginModule>.Ins.Require_VersionControl( ( com.teldatia.game.protobuf.RootPacket _res ) =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading( false , false );
                    if( _res.VersionControlServerRes.errorCode == 0 )
                    {
                        // Code 0: the game server address in the reply becomes DefaultHost. The
                        // scheduler socket is closed because VseLogin later connects to that host
                        // instead.
                        string _ip = _res.VersionControlServerRes.serverIP;
                        int _port = _res.VersionControlServerRes.serverPort;
                        bool _isUseSSL = _res.VersionControlServerRes.isUseSSL;
                        string _hostName = ProjectSettings.IpPort_To_HostName( _ip , _port , _isUseSSL , false );
                        RPS_ProjectSettings.DefaultHost = new IP_PortClass()
                        {
                            Name = _hostName ,
                            IP = _ip ,
                            PORT = _port ,
                            isUseSSL = _isUseSSL
                        };
                        Singleton<NetWorkModule>.Ins.CloseSocket();
                        // SetFunctionState reads indices 1 to 8 without a length check, so the
                        // reply's list needs at least nine entries.
                        SetFunctionState( _res.CheckFunctionStateRes.functionStateList );
                        Singleton<LoginModule>.Ins.SetServerAdditionalInfo_to_client( _res.VersionControlServerRes );
                        // When the server-notify flag is set, the new-version dialog runs first
                        // and iEndCallBack is only reached through its continue button.
                        if( RPS_ProjectSettings.isNotifyNewVersion_FromServer )
                        {
                            ShowNewVersionDialog( iEndCallBack );
                        }
                        else
                        {
                            iEndCallBack.Invoke();
                        }
                    }
                    else if( _res.VersionControlServerRes.errorCode == 1 )
                    {
                        // Code 1: customMsg is converted to the current language and formatted
                        // with the download site name as {0}. Confirming opens the download URL
                        // and quits.
                        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView( false , GameText_BeforeLoadSettings.login_bindingTitle ,
                        string.Format( Utility.JsonConvert2Language( _res.VersionControlServerRes.customMsg ) , RPS_ProjectSettings.GetDownloadSitName() ) , () =>
                        {
                            UnityEngine.Application.OpenURL( RPS_ProjectSettings.GetDownloadURL() );
                            UnityEngine.Application.Quit();
                        } );
                    }
                    else if( _res.VersionControlServerRes.errorCode == 2 )
                    {
                        // Code 2: opens the web announcement page with the localized message.
                        // iEndCallBack is not invoked on this path.
                        Singleton<LoadingViewModule>.Ins.Loading( true , false );
                        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_WebAnnounce_UIView>(
                          "Login_WebAnnounce"
                          , ( Login_Main_WebAnnounce_UIView cw0 ) =>
                          {
                              Singleton<LoadingViewModule>.Ins.Loading( false , false );
                          }
                          , Utility.JsonConvert2Language( _res.VersionControlServerRes.customMsg ) );
                    }
                    else if( _res.VersionControlServerRes.errorCode == 3 )
                    {
                        // Code 3: a maintenance dialog. Confirming continues like code 0 but with
                        // the fixed host name "Default Server", and function states are applied
                        // after iEndCallBack runs.
                        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView( false , GameText_BeforeLoadSettings.login_bindingTitle , "System under maintenance, authorized only" , () =>
                        {
                            IP_PortClass _defaultHost = new IP_PortClass()
                            {
                                Name = "Default Server" ,
                                IP = _res.VersionControlServerRes.serverIP ,
                                PORT = _res.VersionControlServerRes.serverPort ,
                                isUseSSL = _res.VersionControlServerRes.isUseSSL
                            };
                            RPS_ProjectSettings.DefaultHost = _defaultHost;
                            Singleton<NetWorkModule>.Ins.CloseSocket();
                            Singleton<LoginModule>.Ins.SetServerAdditionalInfo_to_client( _res.VersionControlServerRes );
                            if( RPS_ProjectSettings.isNotifyNewVersion_FromServer )
                            {
                                ShowNewVersionDialog( iEndCallBack );
                            }
                            else
                            {
                                iEndCallBack.Invoke();
                            }
                            SetFunctionState( _res.CheckFunctionStateRes.functionStateList );
                        } );
                    }
                    else
                    {
                        // Any other code is only logged. The loading overlay is already hidden,
                        // and the chain does not continue.
                        Debug.LogError( "VersionControlServerRes Error code 尚未定義:" + _res.VersionControlServerRes.errorCode );
                    }
                } );
            }
            else
            {
                Singleton<LoadingViewModule>.Ins.Loading( false , false );
                // If the scheduler server cannot be reached, confirming the dialog quits the
                // application.
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView( false , GameText_BeforeLoadSettings.login_bindingTitle , GameText_BeforeLoadSettings.login_content_connectError , () =>
                {
                    UnityEngine.Application.Quit();
                } );
            }
        } );
    }

    /// <summary>
    /// The first callback continues the login chain, and the second opens the download URL and
    /// quits. If the flag is false nothing happens, including iCallBack; the callers shown only
    /// call this when the flag is set.
    /// </summary>
    void ShowNewVersionDialog( System.Action iCallBack )
    {
        if( RPS_ProjectSettings.isNotifyNewVersion_FromServer )
        {
            Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView( false , GameText_BeforeLoadSettings.login_bindingTitle , GameText_BeforeLoadSettings.Find_new_version , () =>
            {
                iCallBack.Invoke();
            } , () =>
            {
                UnityEngine.Application.OpenURL( RPS_ProjectSettings.GetDownloadURL() );
                UnityEngine.Application.Quit();
            } );
        }
    }


    /// <summary>
    /// Maps server function switches to static flags, where any nonzero value is true. Indices 1 to
    /// 8 are required and 9 to 11 are optional. For example, a 10-entry list sets isAskGiveFiveStar
    /// from index 9 and leaves the last two flags at their previous values.
    /// </summary>
    void SetFunctionState( System.Collections.Generic.List<int> IfunctionStateList )
    {
        FunctionStatusForReview.isVipSystem = IfunctionStateList[1] == 0 ? false : true;
        FunctionStatusForReview.isStoreExchangeCode = IfunctionStateList[2] == 0 ? false : true;
        FunctionStatusForReview.isAssessment = IfunctionStateList[3] == 0 ? false : true;
        FunctionStatusForReview.isHomepageAnnouncement = IfunctionStateList[4] == 0 ? false : true;
        FunctionStatusForReview.isVisitCodeOpen = IfunctionStateList[5] == 0 ? false : true;
        FunctionStatusForReview.isFBShare_Open = IfunctionStateList[6] == 0 ? false : true;
        FunctionStatusForReview.isWebView_Switch = IfunctionStateList[7] == 0 ? false : true;
        FunctionStatusForReview.isAllWeb_Switch = IfunctionStateList[8] == 0 ? false : true;

        if( IfunctionStateList.Count >= 10 )
        {
            FunctionStatusForReview.isAskGiveFiveStar = IfunctionStateList[9] == 0 ? false : true;
        }

        if( IfunctionStateList.Count >= 11 )
        {
            FunctionStatusForReview.isShowBahamutBtn = IfunctionStateList[10] == 0 ? false : true;
        }

        if( IfunctionStateList.Count >= 12 )
        {
            FunctionStatusForReview.isAskGiveFiveStarByItemBox = IfunctionStateList[11] == 0 ? false : true;
        }
    }

    protected void Progress_UserAccountTypeChoose()
    {
        AccountRecordInfo _AccountRecordInfo = Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo();
    }

    /// <summary>
    /// Gets the last visitor account or creates one. With the Vector SDK the record is type Vse and
    /// carries ACODE as its password; without it the record is a Guest with an empty password.
    /// Either way the login then connects to DefaultHost, which the version check must already have
    /// set.
    /// </summary>
    void VseLogin()
    {
        Singleton<AccountModule>.Ins.GetLastUseVisitorAccount_OrCreateNew( ( bool iResult , string iTeldatiaWebLogin_Sid , string iTeldatiaWebLogin_Acc ) =>
        {
            Singleton<LoadingViewModule>.Ins.Loading( false , false );
            if( iResult )
            {
                if( VseControllerModule.HasVectorSdk )
                {
                    Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo =
                    ToAccountRecordInfo( eAccountType.Vse , iTeldatiaWebLogin_Sid , iTeldatiaWebLogin_Acc , String.Empty , String.Empty , Singleton<VseControllerModule>.Ins.ACODE );
                }
                else
                {
                    Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo =
                    ToAccountRecordInfo( eAccountType.Guest , iTeldatiaWebLogin_Sid , iTeldatiaWebLogin_Acc , String.Empty , String.Empty , String.Empty );
                }
                
                Progress_ConnectToDefaultServer_AndAccountLogin( RPS_ProjectSettings.DefaultHost );
              }
            else
            {
                // If account creation fails, the error dialog clears the stored login and
                // restarts.
                Debug.LogError( "Guest 創號失敗" );
                ShowLoginError();
            }
        } );
    }

    /// <summary>
    /// Copies the arguments into a new record. Callers must keep the argument order: the sid comes
    /// before the account name, and the last argument becomes PassWord.
    /// </summary>
    protected AccountRecordInfo ToAccountRecordInfo( eAccountType iAccountType , string iTeldatiaWebLogin_sid , string iTeldatiaWebLoginAccountName , string iSocialOpenId , string iTeldatiaWebLogin_token , string iPassWord )
    {
        return new AccountRecordInfo()
        {
            SocialOpenId = iSocialOpenId ,
            TeldatiaWebLoginAccountName = iTeldatiaWebLoginAccountName ,
            AccountType = iAccountType ,
            TeldatiaWebLogin_sid = iTeldatiaWebLogin_sid ,
            TeldatiaWebLogin_token = iTeldatiaWebLogin_token ,
            PassWord = iPassWord
        };
    }


    /// <summary>
    /// Clears the stored successful login before restarting, so the next run does not reuse it.
    /// </summary>
    void ShowLoginError()
    {
        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView( GameText_BeforeLoadSettings.login_Title , GameText_BeforeLoadSettings.login_message_login_error , () =>
        {
            Singleton<AccountModule>.Ins.ClearLastSuccess_AccLogin_AccountInfo();
            Singleton<GameProgressModule>.Ins.ReStartGame();
        } );
    }

    /// <summary>
    /// Tapping AlphaCoverBG opens the server list. The last connected host is passed so the list
    /// has the current host.
    /// </summary>
    void Progress_Open_ServerListPage()
    {
        Singleton<LoadingViewModule>.Ins.Loading( true , false );
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_serverlist_UIView>(
          "Login_Main_serverlist"
          , ( Login_Main_serverlist_UIView cw0 ) =>
          {
              Singleton<LoadingViewModule>.Ins.Loading( false , false );
          }
          , m_lastConncetIP_PortClass );
    }

    /// <summary>
    /// Shows the touch-to-start page, fills in the login-type label and binds the page's button
    /// handlers. It runs after the contract check succeeds or after the contract page closes.
    /// </summary>
    void Progress_OpenTouchToStartPage()
    {
        // The background view is optional; when it exists, its first child is switched on.
        if( DataModuleManager.login_Main_BG_UIView != null )
        {
            DataModuleManager.login_Main_BG_UIView.transform.GetChild( 0 ).gameObject.SetActive( true );
        }

        GetGO( "VersionInfo_text" ).SetActive( true );
        GetGO( "LastedAssetInfo_text" ).SetActive( true );
        GetGO( "AssetInfo_text" ).SetActive( true );
        GetGO( "TouchToStartPage" ).SetActive( true );
        GetGO( "ChooseAccountPage" ).SetActive( false );
        GetGO( "TeldatiaAccountPage" ).SetActive( false );
        GetGO( "TestAccountPage" ).SetActive( false );
        GetGO( "AlphaCoverBG" ).GetorAddComponent<BtnClickEvent>().OnBtnClickCall =
        Progress_Open_ServerListPage;
        GetGO( "Btn_ChangeLanguage" ).SetActive( true );
        // Deletes the stored language and restarts, so the next launch starts with no stored
        // language choice.
        GetGO( "Btn_ChangeLanguage" ).GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ()=> {
            PlayerPrefs.DeleteKey( LanguageModule.systemLanguagePlayerPrefsKey );
            Singleton<GameProgressModule>.Ins.ReStartGame();
        };

        GetGO( "Btn_OP" ).GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ShowPV_Movie;

        // Btn_back is shown only when the last successful login has an account type other than
        // None.
        if( Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().AccountType == eAccountType.None )
        {
            GetGO( "Btn_back" ).SetActive( false );
        }
        else
        {
            GetGO( "Btn_back" ).SetActive( true );
        }

        // The label starts as the enum name of the sent account type. Type 1 appends the stored
        // LastFbName_Key after "：" when that key is non-empty, type 2 appends the account name,
        // and UseEmail replaces the label with fixed text.
        string _loginType = ( ( eAccountType )Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType ).ToString();
        if( Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType == 1 )
        {
            string _Fb_name = String.Empty;
            if( PlayerPrefs.GetString( "LastFbName_Key" , String.Empty ) != String.Empty )
            {
                _Fb_name = "：" + PlayerPrefs.GetString( "LastFbName_Key" , String.Empty );
            }
            _loginType = _loginType + _Fb_name;
        }
        else if( Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType == 2 )
        {
            _loginType = _loginType + "：" + Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().TeldatiaWebLoginAccountName;
        }
        else if( Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType == (int)eAccountType.UseEmail )
        {
            _loginType = "ログイン";
        }
        this.GetGO( "LoginType_Text" ).GetComponent<Text>().text = _loginType;

        // Opens the ShowJoinDo view; its result callback does nothing.
        GetGO( "Btn_DataCited" ).GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<VseControllerModule>.Ins.ShowJoinDo( ( result ) =>
            {

            } );
        };
    }



    /// <summary>
    /// Starts as a blank IP_PortClass (PORT -1) until
    /// Progress_ConnectToDefaultServer_AndAccountLogin stores a host.
    /// </summary>
    IP_PortClass m_lastConncetIP_PortClass = new IP_PortClass();

    void Progress_ConnectToDefaultServer_AndAccountLogin( IP_PortClass iHost )
    {
        // The host is stored before connecting, so the server list still shows it even when the
        // connection fails.
        m_lastConncetIP_PortClass = iHost;

        Singleton<LoadingViewModule>.Ins.Loading( true , false );
        Singleton<NetWorkModule>.Ins.CloseSocket();
        Singleton<NetWorkModule>.Ins.Connect( iHost , ( iConnectResult , iErrorMsg ) =>
        {
            Singleton<LoadingViewModule>.Ins.Loading( false , false );
            if( iConnectResult )
            {
                // Sends the record that VseLogin stored as
                // UserCurrent_ManualWantToUse_AccountInfo.
                RPS_SendAccountLogin(
                Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo
                );
            }
            else
            {
                ShowNetWorkErrorWindows();
            }
        } );
    }


    /// <summary>
    /// Opens the host chooser and passes iCallBack to it, so the chooser can hand back the picked
    /// IP_PortClass.
    /// </summary>
    void Open_RD_HostChooseUI( System.Action<IP_PortClass> iCallBack )
    {
        Singleton<LoadingViewModule>.Ins.Loading( true , false );
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_RD_HostChoose_UIView>(
          "Login_Main_RD_HostChoose"
          , ( Login_Main_RD_HostChoose_UIView _Login_Main_RD_HostChoose_UIView ) =>
          {
              Singleton<LoadingViewModule>.Ins.Loading( false , false );
          }
          , iCallBack );
    }


    /// <summary>
    /// Connects to the scheduler server and sends a sign-check packet. The int returned by the
    /// Android plugin is compared with the server's keyStr, and the callback gets true only when
    /// they match. If the connection fails, the network error dialog is shown and iCallback is
    /// never invoked.
    /// </summary>
    void TestNetB( System.Action<bool> iCallback )
    {
        Singleton<NetWorkModule>.Ins.CloseSocket();
        Singleton<NetWorkModule>.Ins.Connect( RPS_ProjectSettings.FirstConnect_SchedulerServer_IP , RPS_ProjectSettings.FirstConnect_SchedulerServer_PORT , false , ( iConnectResult , iErrorMsg ) =>
        {
            if( !iConnectResult )
            {
                ShowNetWorkErrorWindows();
            }
            else
            {
                com.teldatia.game.protobuf.AndroidSignCheckPacket _packet = new com.teldatia.game.protobuf.AndroidSignCheckPacket();
                Singleton<NetWorkModule>.Ins.SendPacket( _packet , ( com.teldatia.game.protobuf.RootPacket _res ) =>
                 {
                     // The using block disposes the AndroidJavaObject for the current activity
                     // after the plugin call.
                     using( var currentActivity = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ).GetStatic<AndroidJavaObject>( "currentActivity" ) )
                     {
                         int _myKeyStoreNum = new AndroidJavaClass( "com.teldatia.lgplugin.lite" ).CallStatic<int>( "isGoodToEat" , currentActivity );
                         Debug.Log( "_myKeyStoreNum" + _myKeyStoreNum + " , Server KeyStore = " + _res.AndroidSignCheckRes.keyStr );
                         if( _myKeyStoreNum != _res.AndroidSignCheckRes.keyStr )
                         {
                             iCallback.Invoke( false );
                         }
                         else
                         {
                             iCallback.Invoke( true );
                         }
                     }
                 } , false );
            }
        }
        );
    }

}
