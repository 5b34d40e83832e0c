/*
 * Drives the login screen's flow from patch download to game entry. Awake hides every page and
 * starts DownloadSettings, which checks two soft-update nodes and offers a download when either
 * needs one. After any download, asset rows and then settings are loaded; once settings reach full
 * progress, the announcement is fetched and ServerListInitEnd shows the enter-game page with a
 * default server. The selected server (m_WantToUseServer) is shared by the server picker and
 * DoRealLogin, which sends the login packet. A successful reply leads to the Home UI and the
 * tutorial prompts.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.teldatia.game.protobuf;

public class Login_Main_serverlist_UIView : MainUIBase {

    /// <summary>
    /// Taken from the first argument of OnCreateUISend and only used to fill the IP, port and
    /// server-name labels; the labels keep their prefab text when it is null.
    /// </summary>
    private IP_PortClass m_IP_PortClass;
    private Text m_DownloadingText;
    /// <summary>
    /// Unscaled seconds gathered since the last unzip text refresh; it is reset each time it
    /// reaches 0.2.
    /// </summary>
    private float m_ShowAllDeltaTime = 0f;
    /// <summary>
    /// Countdown whose value mod 4 sets how many trailing characters are cut from the unzip text;
    /// it starts huge so it is not reset on the first frame.
    /// </summary>
    private int UnZipTempCount = 999999999;

    /// <summary>
    /// Server chosen for login, shared by SetDefaultLoginServer, the server picker and DoRealLogin;
    /// each new choice replaces it.
    /// </summary>
    private ServerListClass_ClientForm m_WantToUseServer;
    /// <summary>
    /// Holds the server note for DelayShowServerMsgDialog, because Invoke calls a method by name
    /// and cannot pass it arguments.
    /// </summary>
    private string m_current_serverNote = string.Empty;

    //下載
    private List<int> m_NeedDownLoadNodeList = new List<int>();

    /// <summary>
    /// Public static flag that is set true once the player picks the tutorial battle from the skip
    /// prompt; this class never resets it.
    /// </summary>
    public static bool isClickPVE_ForTutorialBtn = false;

    public override void OnCreateUISend(params object[] iObjects) {
        if (iObjects.Length > 0 && iObjects[0] != null) {
            m_IP_PortClass = (IP_PortClass)iObjects[0];
        }
        UIInitEnd();
    }
    public override void OnUpdateUI (Type iDestroyUIClassTyps, params object[] iObject) { }
    public override void OnEscKeyCalled() { }
    public override void OnUIMessage (params object[] iObject) { }
    public override void OnDirectlyCloseThisUI() {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Looked up again through GetGO on each access, so it is checked for existence before every
    /// use.
    /// </summary>
    GameObject Txt_PrepareWaiting{
        get{
            return GetGO("Text_PrepareWaiting");
        }
    }


    /// <summary>
    /// Sets the fixed pre-settings texts, hides all pages, then starts the download check that
    /// begins the whole login flow.
    /// </summary>
    private void Awake() {
        GetGO("ChooseLoginType_Text").SetText(GameText_BeforeLoadSettings.prepare_data_please_wait);
		GetGO("contract_title").SetText(GameText_BeforeLoadSettings.login_message_title);
        GetGO(GetGO("Btn_EnterGame").transform, "Text").SetText(GameText_BeforeLoadSettings.login_enter_game);
        GetGO(GetGO("Btn_Return").transform, "Text").SetText(GameText_BeforeLoadSettings.login_back);
        if(Txt_PrepareWaiting){
            Txt_PrepareWaiting.SetText(GameText_BeforeLoadSettings.prepare_connect);
            Txt_PrepareWaiting.SetActive(true);
        }
        // CloseAll must run before DownloadSettings, so that only the page chosen by the download
        // flow ends up visible.
        CloseAll();
        DownloadSettings();
    }

    private void CloseAll() {
        GetGO("SoftUpdatePage").SetActive(false);
        GetGO("LoadSettings").SetActive(false);
        GetGO("EnterGamePage").SetActive(false);
        GetGO("RD_ChangeAccountID").SetActive(false);
        GetGO("Btn_Return").SetActive(false);
    }

    private void Start() {
    }

    /// <summary>
    /// Only animates the unzip text while SoftUpdateModule reports unzipping; otherwise it does
    /// nothing.
    /// </summary>
    private void Update() {
        if (Singleton<SoftUpdateModule>.Ins.isUnZiping) {
            if (this.m_DownloadingText == null) {
                // The Text component is looked up on the first unzip frame and then kept.
                this.m_DownloadingText = GetGO("SoftUpdateProgress_Text").GetComponent<Text>();
            }

            //每隔0.2秒 顯示數量
            m_ShowAllDeltaTime += Time.unscaledDeltaTime;
            if (m_ShowAllDeltaTime >= 0.2f) {
                m_ShowAllDeltaTime = 0f;
            } else {
                return;
            }

            // Trace: from 999999999 the first refresh gives 999999998 % 4 = 2, then 1, then 0; the
            // next drops to -1, is reset to 999999999 and gives 3, so the cut repeats 3, 2, 1, 0.
            UnZipTempCount--;
            if (UnZipTempCount <= 0) { UnZipTempCount = 999999999; }
            UnZipTempCount %= 4;

            // Remove(Length - n) drops the last n characters, so the shown text grows back one
            // character per refresh until the cut starts over.
            this.m_DownloadingText.text = GameText_BeforeLoadSettings.softUpdate_UnZipping.Remove(GameText_BeforeLoadSettings.softUpdate_UnZipping.Length - UnZipTempCount);
        }
    }

    /// <summary>
    /// Adds to the loading count here; OpenEnterGamePage takes it back once settings reach full
    /// progress, so the two calls must stay paired.
    /// </summary>
    private void OpenLoadingSettingsPage() {
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();

        GetGO("LoadSettings").SetActive(false);
        GetGO("EnterGamePage").SetActive(false);
        GetGO("RD_ChangeAccountID").SetActive(false);
        GetGO("Btn_Return").SetActive(false);
        GetGO("SoftUpdatePage").SetActive(false);
        if(Txt_PrepareWaiting){
            Txt_PrepareWaiting.SetActive(false);
        }

        DataModuleManager dataModuleManager = Singleton<DataModuleManager>.Ins;
        // The callback fires with a progress value between 0 and 1; every call is routed to
        // OpenEnterGamePage, which only moves on at exactly 1.
        dataModuleManager.CreateSettingsModule_and_LoadSettings((iLoadSettingsProgress) => { OpenEnterGamePage(iLoadSettingsProgress); });
    }

    private void OpenEnterGamePage(float iLoadSettingsProgress) {
        // Any value other than 1 only updates the bar; for example 0.456 fills 0.456 of the image
        // and shows 45%, because FloorToInt truncates 45.6.
        if (iLoadSettingsProgress != 1f) {
            GetGO("SoulShard_Exp").GetComponent<Image>().fillAmount = iLoadSettingsProgress;
            GetGO("SoulShardNum_Text").GetComponent<Text>().text = Mathf.FloorToInt(iLoadSettingsProgress * 100f).ToString() + "%";

            return;
        }
        // The announcement coroutine leads to ServerListInitEnd, so the enter-game page appears
        // only after the announcement has loaded or failed.
        StartCoroutine(DL_LoadAnnouncement());
        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
    }

    /// <summary>
    /// Downloads the announcement JSON array; every outcome, whether a download error, a parse
    /// failure or success, ends in ServerListInitEnd, so the login page always opens.
    /// </summary>
    private IEnumerator DL_LoadAnnouncement() {
        string _announcement_Url = RPS_ProjectSettings.announcement_Url;
        using (WWW _www = new WWW(_announcement_Url)) {
            yield return _www;
            if (_www.error != null) {
                Debug.LogError("_announcement_Url 檔案下載錯誤");
                ServerListInitEnd();
                yield break;
            }

            try {
                string _jsonString = _www.text;

                JObject[] _jObjects = JsonConvert.DeserializeObject<JObject[]>(_jsonString.Trim());

                string _announcementContent = string.Empty;
                foreach (var item in _jObjects) {
                    // Only entries with platform "0" and type "0" count, and a later match
                    // replaces an earlier one, so the last match in the array is shown; with no
                    // match the text stays empty.
                    if (item["platform"].ToString() == "0" && item["type"].ToString() == "0") {
                        _announcementContent = Utility.JsonConvert2Language(item["content"].ToString());
                    }
                }

                GetGO("announcementText").GetComponent<Text>().text = _announcementContent;
            } catch {
                GetGO("announcementText").GetComponent<Text>().text = "Error";
            }

            ServerListInitEnd();

        }
    }

    /// <summary>
    /// Picks the server saved by DoRealLogin under the PlayerPrefs key; when no ID is saved (-1) or
    /// the saved ID is not in allServerList, the suggested server stays selected.
    /// </summary>
    private void SetDefaultLoginServer() {
        int _lastLoginServerID = PlayerPrefs.GetInt("LasetLodgin_Serveid_key", -1);//記錄上次登入的Server ID
        m_WantToUseServer = Singleton<AccountModule>.Ins.LastRes_AccountClientInfoLoginRes.suggestedServer;
        if (_lastLoginServerID == -1) {
            m_WantToUseServer = Singleton<AccountModule>.Ins.LastRes_AccountClientInfoLoginRes.suggestedServer;
        } else {
            for (int i = 0; i < Singleton<AccountModule>.Ins.LastRes_AccountClientInfoLoginRes.allServerList.Count; ++i) {
                if (Singleton<AccountModule>.Ins.LastRes_AccountClientInfoLoginRes.allServerList[i].serverID == _lastLoginServerID) {
                    m_WantToUseServer = Singleton<AccountModule>.Ins.LastRes_AccountClientInfoLoginRes.allServerList[i];
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs once settings and the announcement are done; it selects the default server, shows the
    /// enter-game page and wires its buttons.
    /// </summary>
    private void ServerListInitEnd() {
        SetDefaultLoginServer();

        // Uses the same handler as a picker click, so the server name and state tip for the
        // default server are filled the same way.
        OnChooseNewServerClick(true, m_WantToUseServer);

        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        GetGO("EnterGamePage").SetActive(true);
        GetGO("LoadSettings").SetActive(false);

        GetGO("Btn_EnterGame").GetorAddComponent<BtnClickEvent>().OnBtnClickCall = EnterGame;
        GetGO("Btn_ChangeServer").GetorAddComponent<BtnClickEvent>().OnBtnClickCall = OpenChooseServerList;
        // The account ID field is filled from the last account login reply; DoRealLogin later
        // parses this field, so an edit here changes the account sent.
        GetGO("InputField_AccountID").GetComponent<InputField>().text = Singleton<AccountModule>.Ins.LastRes_AccountClientInfoLoginRes.accountID.ToString();

        GetGO("Btn_Return").SetActive(true);
        // Return does not go back a page; it restarts the whole game.
        GetGO("Btn_Return").GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () => {
            Singleton<GameProgressModule>.Ins.ReStartGame();
        };

        if(m_IP_PortClass != null){
            GetGO("Text_Label_IP").GetComponent<Text>().text = "IP：" + m_IP_PortClass.IP;
            GetGO("Text_Label_Port").GetComponent<Text>().text = "Port：" + m_IP_PortClass.PORT.ToString();
            GetGO("Text_Label_ServerName").GetComponent<Text>().text = m_IP_PortClass.Name;
        }

        GetGO("RD_ChangeAccountID").SetActive(false);
    }

    private void Progress_ConnectToUDP_LogServer() {
        // The result callback is empty, so a failed connection to the UDP log server does not stop
        // the login.
        Singleton<NetWorkUdpModule>.Ins.Connect(
        RPS_ProjectSettings.UDP_LogServer_ip,
        RPS_ProjectSettings.UDP_LogServer_PORT,
        (bool a, string b) => { }
        );
    }

    /// <summary>
    /// DoRealLogin runs only inside the SetXmlSubNo callback, after that step has finished, and it
    /// later copies m_HamiSubNoList into the login packet.
    /// </summary>
    private void EnterGame() {
        Singleton<HamiPassModule>.Ins.SetXmlSubNo(() => {
            if (FunctionStatusForReview.isUDP_log_PVE_enable || FunctionStatusForReview.isUDP_log_notPVE_enable) {
                Progress_ConnectToUDP_LogServer();
            }
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            DoRealLogin();
        });
    }

    //ChooseServer相關:開始
    private void OpenChooseServerList() {
        GetGO("ServerList").SetActive(true);

        //清容器
        Transform _showListParent = GetGO("ServerList").transform.Find("Mask/content").transform;
        foreach (Transform item in _showListParent) {
            Destroy(item.gameObject);
        }

        //實例化
        GameObject _reference_ = GetGO("List").gameObject;
        GameObject _parentObj_ = GetGO("ServerList").transform.Find("Mask/content").gameObject;

        for (int i = 0; i < Singleton<AccountModule>.Ins.LastRes_AccountClientInfoLoginRes.allServerList.Count; i++) {
            ServerListClass_ClientForm _serverListClass_ClientForm = Singleton<AccountModule>.Ins.LastRes_AccountClientInfoLoginRes.allServerList[i];
            // Closed servers get no row at all, while other states, including maintenance, are
            // listed.
            if (_serverListClass_ClientForm.serverState == (int)AbstractS2C_Login.eServerState.Close) {
                continue;
            }
            GameObject _newObj_ = GameObject.Instantiate(_reference_);
            Utility.AddChild(_newObj_, _parentObj_);
            _newObj_.SetActive(true);

            GetGO(_newObj_.transform, "ServerName").GetComponent<Text>().text = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(_serverListClass_ClientForm.serverName);

            // The first switch only turns on the state badge of the row; unknown states are logged
            // but still listed.
            switch (_serverListClass_ClientForm.serverState) {
            case 0:
                //No message
                break;
            case 1:
                GetGO(_newObj_.transform, "FixingText").SetActive(true);
                break;
            case 2:
                GetGO(_newObj_.transform, "SpecialText").SetActive(true);
                break;
            case 3:
                GetGO(_newObj_.transform, "HotText").SetActive(true);
                break;
            case 4:
                GetGO(_newObj_.transform, "NewText").SetActive(true);
                break;
            case 5:
                //管理者有設定help訊息則不顯示els任何文字。
                break;
            case 6:
                GetGO(_newObj_.transform, "GoodText ").SetActive(true);
                break;
            default:
                Debug.LogError("server 狀態尚未定義：" + _serverListClass_ClientForm.serverState);
                break;
            }

            // Only states 0, 3, 4, 5 and 6 get a click handler, so rows in state 1 or 2 are shown
            // with their badge but cannot be picked.
            switch (_serverListClass_ClientForm.serverState) {
            case 0:
            case 3:
            case 4:
            case 5:
            case 6:
                ExtendFunction.GetorAddComponent<BtnClickEvent>(_newObj_.transform.Find("Btn_ChangeServer_copy").gameObject).SetBtnClick_CallWithCustomObj(_serverListClass_ClientForm, OnChooseNewServerClick);
                break;
            default:
                break;
            }



        }
    }

    /// <summary>
    /// Shared by picker rows and ServerListInitEnd; the bool argument is not read, only the server.
    /// </summary>
    private void OnChooseNewServerClick(bool iBtnState, ServerListClass_ClientForm iServerListClass_ClientForm) {
        GetGO("ServerList").SetActive(false);
        m_WantToUseServer = iServerListClass_ClientForm;
        GetGO("ServerText").GetComponent<Text>().text = m_WantToUseServer.serverName;

        //CurrentSelect
        Transform _parentOfCurrentTips = GetGO("CurrentTips").transform;
        // Every tip under CurrentTips is hidden first, so at most one state tip is visible after
        // the switch below.
        foreach (Transform item in _parentOfCurrentTips) {
            item.gameObject.SetActive(false);
        }

        switch (m_WantToUseServer.serverState) {
        case 0:
            //No message
            break;
        case 1:
            GetGO("CurrentFixingText").SetActive(true);
            break;
        case 2:
            GetGO("CurrentSpecialText").SetActive(true);
            break;
        case 3:
            GetGO("CurrentHotText").SetActive(true);
            break;
        case 4:
            GetGO("CurrentNewText").SetActive(true);
            break;
        case 5:
            //管理者有設定help訊息則不顯示els任何文字。
            break;
        case 6:
            GetGO("CurrentGoodText").SetActive(true);
            break;
        default:
            Debug.LogError("server 狀態尚未定義：" + m_WantToUseServer.serverState);
            break;
        }


        GetGO("ServerText").GetComponent<Text>().text = m_WantToUseServer.serverName;
    }
    //ChooseServer相關:結束

    //登入去:開始
    private void DoRealLogin() {
        if (m_WantToUseServer.serverState == (int)AbstractS2C_Login.eServerState.Fixing || m_WantToUseServer.serverState == (int)AbstractS2C_Login.eServerState.Close) {
            //不能進入存取 維護的伺服器
            return;
        }

        if (m_WantToUseServer.serverState == (int)AbstractS2C_Login.eServerState.HelpMessage) {
            // A note in the form "text;3" shows the loading view, then shows "text" after 3
            // seconds; int.Parse reads the part after the first ';' as whole seconds. Without ';'
            // the whole note is shown at once.
            if (m_WantToUseServer.serverNote.Contains(';')) {
                Singleton<LoadingViewModule>.Ins.Loading(true);
                string[] _serverNoteArray = m_WantToUseServer.serverNote.Split(';');
                m_current_serverNote = _serverNoteArray[0];
                // Invoke looks the method up by its name string, so renaming
                // DelayShowServerMsgDialog also requires changing this string.
                Invoke("DelayShowServerMsgDialog", int.Parse(_serverNoteArray[1]));
            } else {
                m_current_serverNote = m_WantToUseServer.serverNote;
                Invoke("DelayShowServerMsgDialog", 0);
            }

            // A help-message server never gets a login packet; the player only sees the note.
            return;
        }

        Singleton<LoadingViewModule>.Ins.TipLoading(true, 1);

        LoginPacket _lp = new LoginPacket();
        _lp.accountID = int.Parse(GetGO("InputField_AccountID").GetComponent<InputField>().text);
        _lp.serverID = m_WantToUseServer.serverID;
        // The server ID is saved before the reply arrives, so SetDefaultLoginServer picks it next
        // time even if this login fails.
        PlayerPrefs.SetInt("LasetLodgin_Serveid_key", m_WantToUseServer.serverID); //記錄上次登入的Server ID
        int _lastTeldatiaWebLogin_sid = -1;
        // If the stored sid is not a number, TryParse sets the out value to 0, so 0 is sent, not
        // the -1 set above.
        int.TryParse(Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().TeldatiaWebLogin_sid, out _lastTeldatiaWebLogin_sid);
        _lp.teldatiaWebLogin_sid = _lastTeldatiaWebLogin_sid;
        _lp.teldatiaWebLogin_token = "-1";
        _lp.channelPlatformType = (int)RPS_ProjectSettings.ChannelType();
        _lp.clientVersion = string.Empty;
        _lp.hamiSubNoList.AddRange(Singleton<HamiPassModule>.Ins.m_HamiSubNoList);

        // The packet is sent only after the UI cache preload coroutine calls back;
        // OnReceiveLoginRes handles the reply.
        StartCoroutine(

            Singleton<AssetCacheModule>.Ins.PreLoad_UI_CacheList(() => {
                Singleton<NetWorkModule>.Ins.SendPacket(_lp, OnReceiveLoginRes);
            })
        );
    }

    /// <summary>
    /// Hides the loading view that DoRealLogin shows before a delayed note; with no delay it hides
    /// a view that was never shown.
    /// </summary>
    private void DelayShowServerMsgDialog() {
        Singleton<LoadingViewModule>.Ins.Loading(false);
        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
            (Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system)),
            m_current_serverNote,
            () => { }
        );
    }

    /// <summary>
    /// An error string in the reply shows a dialog and clears loading, and the player stays on this
    /// page; otherwise the player data is set up and the login UIs are destroyed.
    /// </summary>
    private void OnReceiveLoginRes(RootPacket iRootPacket) {

        if (iRootPacket.CustomErrorStringRes != null) {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                (Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system)),
                iRootPacket.CustomErrorStringRes.CustomErrorMsg,
                null
            );
            Singleton<LoadingViewModule>.Ins.Loading(false, true);

        } else {

            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.Login);
            Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_LOGIN, null);

            Singleton<GameProgressModule>.Ins.LastLoginGameServerID = m_WantToUseServer.serverID;

            // Player properties are set up from this reply before the teaching record is
            // requested; OnReceiveTeachingRecord opens Home when that request completes.
            Singleton<LoginModule>.Ins.InitPlayerProperty(iRootPacket);

            TeldatiaLocalNotification.Schdule();

            Singleton<TeachingNetWorkModule>.Ins.RequestTeachingRecordPacket(OnReceiveTeachingRecord);

            // Destroys the two login UI types listed here by type; this view is not in the list.
            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(
                    new List<Type>{
                        typeof(Login_Main_BG_UIView),
                        typeof(Login_Main_UIView)
                    }
                );

            Singleton<TrackingModule>.Ins.TapDBLogin();
        }
    }

    /// <summary>
    /// Opens the Home UI on the stack and runs the tutorial checks in its creation callback, so the
    /// dialogs below appear over Home.
    /// </summary>
    private void OnReceiveTeachingRecord() {
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);

        WebPlacard_MainUI.IsOpenThisDay = true;
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Home_UIView>(
                    "Home",
                    (Home_UIView cw0) => {
                        Singleton<RoleMainModule>.Ins.SendAllRoleFightingForce_AndSetDataStruct();
                        Singleton<NetWorkModule>.Ins.StartClient_RoleBattleForce = true;
                        //首次指引點此跳過
                        var teaching = Singleton<TeachingModule>.Ins;
                        // When teaching ID 890000101 can trigger, a skip prompt is shown: the
                        // first callback marks it complete and the second stops the BGM and starts
                        // the tutorial battle. Both open the naming window only while the current
                        // teaching action ID is below 892000001.
                        if (teaching.isTeachingID_CanBeTrigger(890000101)) {
                            Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false,
                                GetGameText(eGameText.DialogSentence.message_t_skip_battleTurtial),
                                GetGameText(eGameText.DialogSentence.message_c_skip_battleTurtial),
                                GetGameText(eGameText.DialogSentence.message_lb_skip_battleTurtial),
                                 GetGameText(eGameText.DialogSentence.message_rb_skip_battleTurtial),
                                 () => {
                                     Singleton<TeachingModule>.Ins.AllRepeatableEqualOne_SendComplete(890000101);
                                     if (teaching.GetNowTeachingActionID() < 892000001) {
                                         Global_MainUI_ChangeName.OpenMySelf();
                                     }
                                 },
                                 () => {
                                     Singleton<SoundModule>.Ins.StopBGM();
                                     isClickPVE_ForTutorialBtn = true;
                                     Singleton<Battle>.Ins.PVE_ForTutorial((go, iWinOrLose, etype) => {
                                         if (teaching.GetNowTeachingActionID() < 892000001) {
                                             Global_MainUI_ChangeName.OpenMySelf();
                                         }
                                     });
                                 }
                                 );
                        } else {
                            Debug.Log("=====GetNowTeachingActionID======" + teaching.GetNowTeachingActionID());
                            // With no skip prompt, the naming window opens only when the action ID
                            // is below 892000001 and teaching ID 890000001 can trigger; every
                            // branch hides the tip loading that DoRealLogin showed.
                            if (teaching.GetNowTeachingActionID() < 892000001) {
                                if (Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000001)) {
                                    Debug.Log("=====首次命名======");
                                    Global_MainUI_ChangeName.OpenMySelf();
                                    Singleton<LoadingViewModule>.Ins.TipLoading(false);
                                } else {
                                    Singleton<LoadingViewModule>.Ins.TipLoading(false);
                                }
                            } else {
                                Singleton<LoadingViewModule>.Ins.TipLoading(false);
                            }
                        }
                    }
                );
    }
    //登入去:結束

    //下載:開始
    private void DownloadSettings() {
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
        Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.Before_Soft_Update);

        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);


        //取得Http狀態
        string _downloadDialogContentStr = string.Empty;
        // The check below reads the string right after this call, so it relies on the callback
        // having run before GetNetworkReachability returns; otherwise the empty string leads to
        // the network error window.
        Utility.GetNetworkReachability(iNetworkReachability => {
            if (iNetworkReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
                _downloadDialogContentStr = GameText_BeforeLoadSettings.softUpdate_content_Wifi;
            } else if (iNetworkReachability == NetworkReachability.ReachableViaCarrierDataNetwork) {
                _downloadDialogContentStr = GameText_BeforeLoadSettings.softUpdate_content_3G;
            } else {
                _downloadDialogContentStr = string.Empty;
            }
        });

        // Wi-Fi and carrier data pick different dialog texts; no network leaves the string empty
        // and goes to the error window.
        if (_downloadDialogContentStr != string.Empty) {
            StartCoroutine(SoftUpdateProcress(_downloadDialogContentStr));
        } else {
            ShowNetWorkErrorWindows();
        }
    }

    /// <summary>
    /// Checks the settings node and then the art asset node one after the other, sums what they
    /// need, and asks before downloading; with nothing to download it moves straight on to loading
    /// asset rows.
    /// </summary>
    private IEnumerator SoftUpdateProcress(string iDownloadDialogContentStr) {

        int _settings_SoftUpdateNodeID = RPS_ProjectSettings.GetSettings_SoftUpdateNodeID();
        int _artAsset_SoftUpdateNodeID = RPS_ProjectSettings.GetArtAsset_SoftUpdateNodeID();
        // The list is recreated here and is read later by StartDownload_AllSoftUpdateRightNow when
        // the player accepts.
        m_NeedDownLoadNodeList = new List<int>();
        bool _finalIsNeedDownLoad = false;
        long _finalTotalDownLoadSize = 0;

        //先找出資料
        Action<int, bool, long> _GetDownLoadInfoAction = (iSoftUpdateNodeID, iResult, iSize) => {
            // Once any node reports true the flag stays true. For example, settings needing 1200
            // bytes and art needing none gives the list [settings node ID] and a total of 1200.
            if (_finalIsNeedDownLoad == false) { _finalIsNeedDownLoad = iResult; }
            if (iResult) {
                m_NeedDownLoadNodeList.Add(iSoftUpdateNodeID);
                _finalTotalDownLoadSize += iSize;
            }
        };
        yield return StartCoroutine(GetOneNodeDownLoadInfo(_settings_SoftUpdateNodeID, _GetDownLoadInfoAction));
        yield return StartCoroutine(GetOneNodeDownLoadInfo(_artAsset_SoftUpdateNodeID, _GetDownLoadInfoAction));

        //額外的SoftUpdate下載
        if (_finalIsNeedDownLoad == true) {
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false,
                GameText_BeforeLoadSettings.softUpdate_Title,
                string.Format(Utility.GetTextByNewLineSymbol(iDownloadDialogContentStr), Utility.BytesNumberToShowStr((uint)_finalTotalDownLoadSize)),
                GameText_BeforeLoadSettings.softUpdate_btn_wait,
                GameText_BeforeLoadSettings.softUpdate_btn_okRightNow,
                () => { OnDirectlyCloseThisUI(); },
                () => { StartDownload_AllSoftUpdateRightNow(); }
            );

        } else {
            //直接過
            OpenLoadAssetRowPage();
        }
        yield return null;
    }

    private void StartDownload_AllSoftUpdateRightNow() {
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
        StartCoroutine(IEnumerator_StartDownload_AllSoftUpdateRightNow(m_NeedDownLoadNodeList));
    }

    /// <summary>
    /// Nodes are downloaded one at a time in list order, and asset rows load only after the last
    /// one finishes.
    /// </summary>
    private IEnumerator IEnumerator_StartDownload_AllSoftUpdateRightNow(List<int> iNeedDownLoadNodeList) {
        OpenSoftUpdatePage();
        for (int i = 0; i < iNeedDownLoadNodeList.Count; ++i) {
            yield return StartCoroutine(Download_OneNode(iNeedDownLoadNodeList[i]));
        }
        OpenLoadAssetRowPage();
    }

    private IEnumerator Download_OneNode(int iSoftUpdateNodeID) {
        //啟動下載方式
        bool _downLoadThisNode_ok = false;
        bool _downLoadThisNode_failed = false;
        // The size and result are ignored here; the callback only starts DownloadAll once
        // IsNeedUpdate has answered for this node.
        Action<int, bool, long> _GetDownLoadInfoAction = (iActSoftUpdateNodeID, iResult, iSize) => {

            Singleton<SoftUpdateModule>.Ins.DownloadAll(
            (bool iIsCompleted) => {
                if (iIsCompleted == true) {
                    _downLoadThisNode_ok = true;
                } else {
                    Debug.LogError("下載錯誤  重開處理，ID:" + iActSoftUpdateNodeID);
                    _downLoadThisNode_ok = false;
                    // The failed flag makes sure the error window opens once per node even when
                    // both the completion and error callbacks report a failure.
                    if (!_downLoadThisNode_failed) { _downLoadThisNode_failed = true; ShowNetWorkErrorWindows(); }
                }
            },
            (string str) => {
                Debug.LogError("SoftUpdateError = " + str);
                if (!_downLoadThisNode_failed) { _downLoadThisNode_failed = true; ShowNetWorkErrorWindows(); }
            },
            OnUpdateSoftUpatePercentageProgress
        );
        };
        yield return StartCoroutine(GetOneNodeDownLoadInfo(iSoftUpdateNodeID, _GetDownLoadInfoAction));

        //等待下載結束
        while (_downLoadThisNode_ok == false) {
            yield return null;
        }
    }

    /// <summary>
    /// Example: 3,500,000 of 10,000,000 bytes gives 0.35, a 0.35 fill and "35%"; negative
    /// percentages are shown as 0, and both byte counts are cast to uint for the size text.
    /// </summary>
    private void OnUpdateSoftUpatePercentageProgress(SoftUpdateProgressInfo iProgress) {
        float _progress = (float)iProgress.currentAlreadyDownLoadedBytes / (float)iProgress.totalNeedDownLoadBytes;
        int _showProgress = Mathf.FloorToInt(_progress * 100f);
        if (_showProgress < 0) { _showProgress = 0; }
        GetGO("CurrentProgress_percent").GetComponent<Image>().fillAmount = _progress;
        GetGO("CurrentProgress_Text").GetComponent<Text>().text = _showProgress + "%";
        GetGO("SoftUpdateProgress_Text").GetComponent<Text>().text = string.Format(GameText_BeforeLoadSettings.softUpdate_content_DownLoading, Utility.BytesNumberToShowStr((uint)iProgress.currentAlreadyDownLoadedBytes), Utility.BytesNumberToShowStr((uint)iProgress.totalNeedDownLoadBytes));
    }

    private void OpenLoadAssetRowPage() {
        Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.Soft_Update_done);
        DataModuleManager dataModuleManager = Singleton<DataModuleManager>.Ins;
        dataModuleManager.LoadAssetRowAfterSoftUpdate(OpenLoadingSettingsPage);
    }


    /// <summary>
    /// Waits frame by frame for IsNeedUpdate's callback and then passes the node ID, the need flag
    /// and the byte size to iAction; if the callback runs at once, the loop does not yield at all.
    /// </summary>
    private IEnumerator GetOneNodeDownLoadInfo(int iSoftUpdateNodeID, Action<int, bool, long> iAction) {
        bool _isFinish = false;
        bool _iIsNeedUpdate = false;
        long _iByteSize = 0;
        Singleton<SoftUpdateModule>.Ins.IsNeedUpdate(
    iSoftUpdateNodeID,
    (bool iIsNeedUpdate, long iByteSize) => {
        _isFinish = true;
        _iIsNeedUpdate = iIsNeedUpdate;
        Debug.Log("" + iSoftUpdateNodeID + " " + iIsNeedUpdate);
        _iByteSize = iByteSize;
    }
);
        while (_isFinish == false) {
            yield return null;
        }

		iAction.Invoke(iSoftUpdateNodeID, _iIsNeedUpdate, _iByteSize);
    }

    /// <summary>
    /// Shows only the download page and resets the bar by reporting a fresh, empty progress info.
    /// </summary>
    private void OpenSoftUpdatePage() {
        GetGO("SoftUpdatePage").SetActive(true);

        GetGO("LoadSettings").SetActive(false);
        GetGO("EnterGamePage").SetActive(false);
        GetGO("RD_ChangeAccountID").SetActive(false);
        GetGO("Btn_Return").SetActive(false);

        if(Txt_PrepareWaiting){
            Txt_PrepareWaiting.SetActive(false);
        }

        OnUpdateSoftUpatePercentageProgress(new SoftUpdateProgressInfo());
    }

    /// <summary>
    /// Clears every loading overlay first so the dialog is not covered; its only action restarts
    /// the game.
    /// </summary>
    private void ShowNetWorkErrorWindows() {
        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        Singleton<LoadingViewModule>.Ins.Loading(false);
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading(false);
        Singleton<LoadingViewModule>.Ins.TipLoading(false);
        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false, GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.login_message_Network_error,
            () => {
                Singleton<GameProgressModule>.Ins.ReStartGame();
            }
        );
    }
}
