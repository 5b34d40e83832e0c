/*
 * Builds and runs the account screen, which has an info page, a system-settings page and a
 * subscription page, plus buttons for login rewards, activities, social joins, screen quality,
 * language and account binding. Awake does nearly all the work: it resolves child objects by name,
 * attaches click handlers and sets labels, then fills the info page once the account data request
 * calls back. OnPageBtnClick switches between the three pages and records the choice in
 * m_selectPage; OnUpdateUI reads that value to rebuild the subscription list. Settings toggles all
 * go through ChangeSettingBtn_UIState and save their state to PlayerPrefs. InitInfoPage finishes
 * two asynchronous steps and calls UIInitEnd only when both are done.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.teldatia.game.protobuf;
using System.Linq;

public class AccountInfo_UIView : MainUIBase
{
    #region parameter
    /// <summary>
    /// Filled in Awake from sAccount and indexed with eAccounts, so each enum member is read by
    /// position against the matching name in sAccount.
    /// </summary>
    private GameObject[] Account = null;
    /// <summary>
    /// Filled from sInfos under the info page and indexed with eInfos. The AllianceIcon slot is
    /// overwritten with the created badge prefab once the alliance data arrives.
    /// </summary>
    private GameObject[] Infos = null;
    /// <summary>
    /// Filled from sSysPage under the system page and indexed with eSysPage.
    /// </summary>
    private GameObject[] SysPage = null;
    /// <summary>
    /// Order matters: the position of each name here must match its eAccounts member, because names
    /// and members are paired only by index.
    /// </summary>
    private string[] sAccount = new string[] { "Btn_return", "Bg_Information", "Bg_Setup", "Bg_Gif", "Btn_system", "Btn_world", "Btn_gif", "QandA_parent", "Btn_Copy_Invite" };
    /// <summary>
    /// Paired by position with eInfos, 13 names to 13 members.
    /// </summary>
    private string[] sInfos = new string[] { "Icon_Player_root", "Btn_Changehero", "Text_PlayerName", "Btn_ChangeName", "LV_Update_Text", "Image_Bar", "Text_Number", "Text_Title_InviteNumber", "Text_InviteNumber", "Text_GuildName", "Image_Badge_root", "Alliance_Badge_02", "Text_VersionNumber" };
    /// <summary>
    /// Paired by position with eSysPage, 8 names to 8 members. For example, "Btn_Movie" sits at the
    /// index of OpPlayBtn.
    /// </summary>
    private string[] sSysPage = new string[] { "Btn_GameMusic", "Btn_GameSound", "Btn_Exchange", "Btn_Copy_Email", "Btn_Story", "Btn_Movie", "Btn_Notification", "Btn_SocialPic" };

    /// <summary>
    /// Full authored width of the Image_Bar exp bar, captured in Awake. InitInfoPage scales the
    /// bar's width down from this value.
    /// </summary>
    private float m_progressBar_MaxPix = 1f;

    /// <summary>
    /// Cached player data used by the info page, the invite-code copy and the hero icon.
    /// </summary>
    private PlayerModule m_player = null;
    /// <summary>
    /// Parent that holds the generated subscription rows. Its child count decides whether the list
    /// still needs to be built.
    /// </summary>
    private GameObject m_subscriptionMain;
    /// <summary>
    /// Template row, deactivated in Awake and cloned once per subscription entry.
    /// </summary>
    private GameObject m_subscriptionSample;
    private GameObject m_subscriptionRuleBtn;
    /// <summary>
    /// Last page chosen, stored as an ePage cast to int. OnUpdateUI uses it to decide whether to
    /// rebuild the subscription rows. Its default of 0 equals ePage.Info.
    /// </summary>
    private int m_selectPage;
    private string m_socialPicBtnName = "Btn_SocialPic";
    private string const_pageBtn_OldPlayerName = "Btn_OldPlayerExchange";
    /// <summary>
    /// Set when the alliance request has answered. It is reset at the start of InitInfoPage.
    /// </summary>
    private bool isAlliancePacketInitEnd = false;
    /// <summary>
    /// Set when the binding reward icon has been attached. UIInitEnd waits for this flag and the
    /// alliance flag together.
    /// </summary>
    private bool isBindingRewardIconInitEnd = false;
    /// <summary>
    /// True while a SwitchShowMySocialIconPacket is waiting for its reply. While it is set, further
    /// sends are skipped.
    /// </summary>
    private bool m_isSendingPacket = false;

    /// <summary>
    /// Names the views and buttons in Account. The members are read by position against sAccount.
    /// </summary>
    private enum eAccounts
    {
        closeBtn,
        InfoPage,
        SystemPage,
        SubscriptionPage,
        InfoPageBtn,
        SystemPageBtn,
        SubscriptionPageBtn,
        QandAroot,
        CopyBtn,
    }

    /// <summary>
    /// Names the info-page objects in Infos. The members are read by position against sInfos.
    /// </summary>
    private enum eInfos
    {
        PlayerIcon,
        changeHeroBtn,
        PlayerName,

        NameEditorBtn,
        LvText,
        ExpBar,
        ExpBarText,
        InviteTitle,
        InviteCode,
        AllianceName,
        AllianceIconRoot,
        AllianceIcon,
        VersionNumText,
    }

    /// <summary>
    /// Page identifiers passed to OnPageBtnClick. Only Info, System and Subscription are handled
    /// there.
    /// </summary>
    private enum ePage
    {
        Info,
        System,
        Subscription,
        oldPlayer,
    }

    /// <summary>
    /// Names the system-page toggles and buttons in SysPage. The members are read by position
    /// against sSysPage.
    /// </summary>
    private enum eSysPage
    {
        GameMusic,
        GameSound,
        InviteCodeBtn,
        ServicesBtn,
        StoryBtn,
        OpPlayBtn,
        NotificationBtn,
        SocialPicBtn,
    }
    #endregion

    #region override

    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    /// <summary>
    /// Destroys this view's GameObject at once, with no dismiss step.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    /// <summary>
    /// Runs when another UI reports a change. The subscription rows are rebuilt only while the
    /// subscription page is the selected one. On any other page nothing happens here, and the list
    /// is rebuilt lazily the next time that page is opened.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        if (m_selectPage == (int)ePage.Subscription)
        {
            // Unity's Destroy is deferred to the end of the frame, so childCount stays the same
            // during this loop. The old rows are still present while SetSubscriptionDetailUI
            // appends the new ones.
            for (int i = 0; i < m_subscriptionMain.transform.childCount; i++)
            {
                var childGameObject = m_subscriptionMain.transform.GetChild(i).gameObject;
                Destroy(childGameObject);
            }
            SetSubscriptionDetailUI();
        }
    }

    /// <summary>
    /// Used both by the back key and by the close button, which is wired to this method in Awake.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");

        // While either account-link dialog is showing, the back action only concerns that dialog.
        // In the JpOnlyJ version the dialog is closed. In every case the method returns and the
        // view stays open.
        if (GetGO("AccountLink_Setting").activeInHierarchy || GetGO("AccountLink_SettingOk").activeInHierarchy)
        {
            if (RPS_ProjectSettings.isVersion_JpOnlyJ)
            {
                Singleton<VseControllerModule>.Ins.CloseJoinSetDialog();
            }
            return;
        }

        // Plays the dismiss transition first and destroys the view in its completion callback.
        this.OnUIDismiss(delegate
        {
            DesrtoyUIView_MySelf();
        });

    }

    #endregion

    #region MonoBehaviour

    /// <summary>
    /// Wires the whole screen. The order matters in places: Account must be resolved before Infos
    /// and SysPage, and InitSysPage must run before the toggles' initial states are set further
    /// down.
    /// </summary>
    private void Awake()
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);

        // InitInfoPage runs from this callback and reads Infos and m_player, which are assigned
        // further down in this method.
        Singleton<AccountNetworkModule>.Ins.GetAccountData(() =>
        {
            InitInfoPage();
        });

        // A level of 0 is only logged; setup continues anyway.
        if (Singleton<PlayerModule>.Ins.lv == 0)
        {
            Debug.LogError("PlayerLevel 0 Error：" + Singleton<PlayerModule>.Ins.lv);
        }


        m_player = Singleton<PlayerModule>.Ins;

        // The login type is read once here and captured by the rule-button, Teldatia and Facebook
        // handlers, so those handlers keep the type that was current when the view opened.
        var accountType = (eAccountType)Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType;
        // Resolves the top-level objects first, because the info and system pages are searched
        // under Account[InfoPage] and Account[SystemPage].
        Account = GetGOs(this.transform, sAccount);
        Infos = GetGOs(Account[(int)eAccounts.InfoPage].transform, sInfos);
        SysPage = GetGOs(Account[(int)eAccounts.SystemPage].transform, sSysPage);

        // The page buttons pass their ePage value to OnPageBtnClick. AccountInfo_Btn is added so
        // that OnPageBtnClick can call UpdateBtnState on each button.
        Account[(int)eAccounts.SubscriptionPageBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<ePage>(ePage.Subscription, OnPageBtnClick);
        Account[(int)eAccounts.SubscriptionPageBtn].AddComponent<AccountInfo_Btn>();
        GetGO(Account[(int)eAccounts.SubscriptionPageBtn].transform, "Bg_Text").SetText((eGameText.UIPhrase.AccountUI.subscriptionInfo));
        // The subscription tab is shown only when IAPModule reports subscriptions as open.
        Account[(int)eAccounts.SubscriptionPageBtn].SetActive(Singleton<IAPModule>.Ins.isSubscriptionOpenState());
        m_subscriptionMain = GetGO(Account[(int)eAccounts.SubscriptionPage].transform, "contentCopy");
        m_subscriptionSample = GetGO(Account[(int)eAccounts.SubscriptionPage].transform, "ListCopy");
        // The template row stays hidden; only its clones are activated in SetSubscriptionDetailUI.
        m_subscriptionSample.SetActive(false);
        m_subscriptionRuleBtn = GetGO(Account[(int)eAccounts.SubscriptionPage].transform, "Btn");
        GetGO(m_subscriptionRuleBtn.transform, "Text").SetText(GetGameText(eGameText.UIPhrase.AccountUI.rule_teaching));
        // Opens the rule view, then builds its text by inserting the login name into the
        // subscription content phrase with string.Format.
        m_subscriptionRuleBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Rule>("Global_MainUI_Rule", (iUIView) =>
            {
                // The name shown in the rule text falls back to the "none" phrase for any login
                // type other than a Teldatia or Facebook account.
                var name = GetGameText(eGameText.UIPhrase.Global.none); if (accountType == eAccountType.TeldatiaAccount)
                    name = Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccount;
                else if (accountType == eAccountType.FaceBook)
                    name = PlayerPrefs.GetString("LastFbName_Key", string.Empty);

                // The phrase is used as a format string, and {0} receives the name chosen above.
                var contentFormat = GetGameText(eGameText.GuideSentence.subscription_content_android);
                var content = string.Format(contentFormat, name);

                iUIView.ShowRuleView(GetGameText(eGameText.UIPhrase.Iap.contract_title), content);

                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            });
        };

        // The close button shares the back-key path, including the account-link dialog check.
        Account[(int)eAccounts.closeBtn].AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;

        Account[(int)eAccounts.InfoPageBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<ePage>(ePage.Info, OnPageBtnClick);
        Account[(int)eAccounts.InfoPageBtn].AddComponent<AccountInfo_Btn>();
        GetGO(Account[(int)eAccounts.InfoPageBtn].transform, "Bg_Text").SetText((eGameText.UIPhrase.AccountUI.player_info));
        Account[(int)eAccounts.SystemPageBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<ePage>(ePage.System, OnPageBtnClick);
        Account[(int)eAccounts.SystemPageBtn].AddComponent<AccountInfo_Btn>();
        GetGO(Account[(int)eAccounts.SystemPageBtn].transform, "Bg_Text").SetText((eGameText.UIPhrase.AccountUI.system_settings));

        Infos[(int)eInfos.changeHeroBtn].AddComponent<BtnClickEvent>().OnBtnClickCall = OnSelectHeroClick;
        GetGO(Infos[(int)eInfos.changeHeroBtn].transform, "Text").SetText((eGameText.UIPhrase.AccountUI.set_teamleader));
        // The same OnChangeClick handler serves both renaming and code exchange; the
        // eChangeNameType value selects the branch.
        Infos[(int)eInfos.NameEditorBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eChangeNameType>(eChangeNameType.changeName, OnChangeClick);
        Infos[(int)eInfos.InviteTitle].SetText((eGameText.UIPhrase.AccountUI.invite_code));

        // Shows the game_version phrase followed by the version name, plus "+" and the soft-update
        // version when there is one. For example, "1.2.0" with CurrentVersion "7" shows
        // "…1.2.0+7", while an empty CurrentVersion shows just "…1.2.0".
        Infos[(int)eInfos.VersionNumText].GetComponent<UnityEngine.UI.Text>().text = GetGameText(eGameText.UIPhrase.AccountUI.game_version) + Utility_SDK.GetGameVersionName() + (Singleton<SoftUpdateModule>.Ins.CurrentVersion == string.Empty ? string.Empty : "+" + Singleton<SoftUpdateModule>.Ins.CurrentVersion);

        // Btn_Exchange and the Input_Detect object both open the code-exchange dialog.
        SysPage[(int)eSysPage.InviteCodeBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eChangeNameType>(eChangeNameType.inviteCode, OnChangeClick);
        GetGO("Input_Detect").AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eChangeNameType>(eChangeNameType.inviteCode, OnChangeClick);
        GetGO(SysPage[(int)eSysPage.InviteCodeBtn].transform, "Text").SetText(eGameText.UIPhrase.Global.Confirm_text);
        SysPage[(int)eSysPage.ServicesBtn].AddComponent<BtnClickEvent>().OnBtnClickCall = OnCopyEmail;
        GetGO(SysPage[(int)eSysPage.ServicesBtn].transform, "Text").SetText((eGameText.UIPhrase.AccountUI.services));
        // The services button gets a handler and a label but is hidden here.
        SysPage[(int)eSysPage.ServicesBtn].SetActive(false);

        GetGO(Account[(int)eAccounts.SystemPage].transform, "Text_Title_InviteNumber").SetText((eGameText.UIPhrase.AccountUI.game_music));
        GetGO(Account[(int)eAccounts.SystemPage].transform, "Text_Title_TeamFire").SetText((eGameText.UIPhrase.AccountUI.game_sound));
        // The notification row is shown only when notifications are enabled in the project
        // settings. Later in Awake, this row's activeSelf decides whether the notification toggle
        // is initialised.
        GetGO(Account[(int)eAccounts.SystemPage].transform, "Text_Title_Notification").SetActive(RPS_ProjectSettings.isNotifcationState);
        GetGO(Account[(int)eAccounts.SystemPage].transform, "Text_Title_Notification").SetText((eGameText.UIPhrase.AccountUI.bc));
        GetGO(Account[(int)eAccounts.SystemPage].transform, "Text_Title_Quality").SetText((eGameText.UIPhrase.AccountUI.quality));
        GetGO(Account[(int)eAccounts.SystemPage].transform, "Text_Title_SocialPic").SetText((eGameText.UIPhrase.AccountUI.show_social_Icon));
        GetGO(Account[(int)eAccounts.SystemPage].transform, "Text_Title_SocialPic_self").SetText((eGameText.UIPhrase.AccountUI.show_my_social_Icon));
        GetGO(Account[(int)eAccounts.SystemPage].transform, "Text_Title_Story").SetText((eGameText.UIPhrase.AccountUI.replay));

        Account[(int)eAccounts.CopyBtn].AddComponent<BtnClickEvent>().OnBtnClickCall = OnCopyInviteCode;
        GetGO(Account[(int)eAccounts.CopyBtn].transform, "Text").SetText((eGameText.UIPhrase.AccountUI.copy));
        // InitSysPage must run before the ChangeSettingBtn_UIState calls below, because those
        // calls use the AccountInfo_Btn components that it adds.
        InitSysPage();

        GetGO("Bind_First_Text").SetText((eGameText.UIPhrase.AccountUI.bind_first));
        GetGO("Btn_Language").SetActive(true);


        // In the TwOnlyR version the opening-animation title is hidden; otherwise it is shown and
        // labelled.
        if (RPS_ProjectSettings.isVersion_TwOnlyR)
        {
            GetGO("Text_Title_Movie").SetActive(false);
        }
        else
        {
            var movieTitle = GetGO("Text_Title_Movie");
            movieTitle.SetActive(true);
            movieTitle.SetText(eGameText.UIPhrase.AccountUI.op_animation);
        }

        GetGO(GetGO("Btn_Language").transform, "Text").SetText((eGameText.UIPhrase.AccountUI.language));
        GetGO("Btn_Language").GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {

            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");


            // On confirm, the saved language key is deleted and the game restarts. The cancel
            // callback does nothing.
            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.login_language_select), () =>
            {
                PlayerPrefs.DeleteKey(LanguageModule.systemLanguagePlayerPrefsKey);
                Singleton<GameProgressModule>.Ins.ReStartGame();
            }, () =>
            {
                return;
            });

        };


        GetGO(GetGO("ExchangeCode_InputField").transform, "Placeholder").SetText(eGameText.UIPhrase.AccountUI.tip_exchangeCode);
        // The enter-code button is hidden in the JpOnlyJ version, but it still receives its label.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
            GetGO("Btn_EnterCode").SetActive(false);

        GetGO("Btn_EnterCode").SetText((eGameText.UIPhrase.AccountUI.exchangeCode));

        GetGO("Btn_CB_IAP_restore").SetActive(false);
        GetGO("Hv_Text").SetText(GetGameText(eGameText.UIPhrase.VipHonor.honorvip));
        GetGO("Hv_Text").SetActive(RPS_ProjectSettings.Get_VipState);


        initLineAtFeatures();

        GameObject Instagram = GetGO("Instagram");
        // The Instagram block is optional in the prefab, so it is skipped when the lookup returns
        // null.
        if (Instagram != null)
        {
            // noIg is true when the Instagram join setting is not null. The block is shown only in
            // that case, and only while the player has not yet joined.
            bool noIg = !RPSUtility.Logic.IsFieldNull(RPS_ProjectSettings.Get_IsOpenJoinIg);
            if (noIg && !Singleton<PlayerModule>.Ins.IsHasBeenJoinIG())
            {
                Instagram.SetActive(true);

                GetGO("IgJoinText").SetText((eGameText.UIPhrase.AccountUI.join_ig_text));
                GameObject goBtn_Ig = GetGO("Btn_Join_Ig");

                GetGO(goBtn_Ig.transform, "Text").SetText((eGameText.UIPhrase.AccountUI.join_right_now));
                goBtn_Ig.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
                {
                    Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                    Application.OpenURL(RPS_ProjectSettings.GetURL_Instagram);
                    Singleton<LoadingViewModule>.Ins.Loading(true, false);
                    // After the reward request answers, the block hides itself if the player now
                    // counts as joined.
                    Singleton<AccountNetworkModule>.Ins.RequireIgReward(delegate
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(false, false);
                        Instagram.SetActive(!Singleton<PlayerModule>.Ins.IsHasBeenJoinIG());
                    });
                };
            }
            else
            {
                Instagram.SetActive(false);
            }
        }

        // Sets each toggle's initial look from the state stored elsewhere. Because
        // ChangeSettingBtn_UIState plays a click sound, these calls play one sound per toggle as
        // well.
        ChangeSettingBtn_UIState(SysPage[(int)eSysPage.GameMusic], Singleton<SoundModule>.Ins.BGM_State);
        ChangeSettingBtn_UIState(SysPage[(int)eSysPage.GameSound], Singleton<SoundModule>.Ins.SE_State);
        // The notification toggle is initialised only when its title row was activated above.
        if (GetGO(Account[(int)eAccounts.SystemPage].transform, "Text_Title_Notification").activeSelf)
            ChangeSettingBtn_UIState(SysPage[(int)eSysPage.NotificationBtn], Singleton<NotificationModule>.Ins.Notifcation_State);
        ChangeSettingBtn_UIState(SysPage[(int)eSysPage.SocialPicBtn], PlayerIcon.isShowSocialPic);
        ChangeSettingBtn_UIState(SysPage[(int)eSysPage.StoryBtn], StoryPlayModule.IsReplayStory);
        ChangeSettingBtn_UIState(SysPage[(int)eSysPage.OpPlayBtn], PlayerModule.isOpPlayState);
        GetGO("Title_SocialPic").SetActive(!RPS_ProjectSettings.isVersion_JpOnlyJ);
        // The game-protocol link opens the contract page in show-only mode. It is visible only in
        // the TwOnlyR and TwOnly versions.
        var accountLink = GetGO(Account[(int)eAccounts.InfoPage].transform, "Btn_GameRule");
        accountLink.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Contract_Page_UIView>("Login_Contract_Page", delegate (Login_Contract_Page_UIView iGO)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            }, eShowContractType.JustShow);
        };


        accountLink.SetText(GetGameText(eGameText.UIPhrase.AccountUI.game_protocal));
        if (RPS_ProjectSettings.isVersion_TwOnlyR || RPS_ProjectSettings.isVersion_TwOnly)
        {
            accountLink.SetActive(true);
        }
        else
            accountLink.SetActive(false);

        // When this setting is enabled, the current login is shown as the eAccountType name, for
        // example "Guest".
        if (RPS_ProjectSettings.IsShow_AccountInfo_NowLogin)
        {
            GetGO("loadingText").SetActive(true);

            var strName = ((eAccountType)Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType).ToString();
            GetGO("loadingText").SetText(GetGameText(eGameText.UIPhrase.AccountUI.now_login));
            GetGO(GetGO("loadingText").transform, "Text").SetText(strName);
        }
        else
            GetGO("loadingText").SetActive(false);


        GetGO("AccoutnText").SetText(GetGameText(eGameText.UIPhrase.AccountUI.bind));
        GetGO("AccoutnText").SetActive(RPS_ProjectSettings.Get_BindingUIState);
        // Marks which login type is active on the binding icons.
        SetLoginTypeRefObj();

        GetGO("GameCenterIcon").SetActive(false);
        GetGO("AndroildIcon").SetActive(false);

        var reRogInBtn = GetGO("Btn_Title");
        var checkInBtn = GetGO("Btn_15Day");
        var newPlayerBtn = GetGO("Btn_7Day");
        var activityBtn = GetGO("Btn_Activity");

        GetGO(reRogInBtn.transform, "Text").SetText(eGameText.UIPhrase.AccountUI.re_login);
        // Re-login asks for confirmation first and restarts the game only on OK.
        reRogInBtn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {

            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.AccountUI.is_re_login_text),
                () =>
                {
                    Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                    Singleton<GameProgressModule>.Ins.ReStartGame();
                }, null);
        };

        // Opening the 15-day check-in view also sets the isLoginReWardLoopFristOpen preference to
        // 1.
        checkInBtn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            Singleton<LoadingViewModule>.Ins.Loading(true, true);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<LoginReWardLoop_Main_UIview>("CheckIn_15day_Main", (iActivityMainView) =>
            {

                Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginReWardLoopFristOpen", 1);
                Singleton<LoadingViewModule>.Ins.Loading(false, false);

            }, 1);
        };

        GetGO(checkInBtn.transform, "Text").SetText(GetGameText(eGameText.UIPhrase.AccountUI.tip_day));

        // Hides the 7-day newbie button once loginDays is greater than the number of
        // LoginReWardNewPlayerData rows. For example, with 7 rows, day 7 still shows it and day 8
        // hides it.
        if (Singleton<PlayerModule>.Ins.loginDays > Singleton<SettingsModule>.Ins.GetSettingsData<LoginReWardNewPlayerData>().Count)
        {
            GetGO("Btn_7Day_G").SetActive(false);
            newPlayerBtn.SetActive(false);
        }

        // After the 7-day view is created, the home background, home info objects, render camera,
        // info and chat are closed through the global UI messages.
        newPlayerBtn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            Singleton<LoadingViewModule>.Ins.Loading(true, true);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<LoginReWardNewPlayer_Main_UIview>("CheckIn_7day_Main", (iActivityMainView) =>
            {
                // The home background scene may be absent, so it is deactivated only when set.
                if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
                {
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
                }
                Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);
                EditTeamUIView_Base.CloseRTCamera();
                Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);
                Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);

                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            }, 1);
        };

        GetGO(newPlayerBtn.transform, "Text").SetText(Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.Newbie7DaysLogin));


        // The activity button starts hidden and is shown only when there is at least one activity
        // login reward entry.
        activityBtn.SetActive(false);
        List<ActivityLoginRewardsData> mActivityLoginRewardsDataList = Singleton<LoginReWardModule>.Ins.m_ActivityLoginRewardsDataList;
        if (mActivityLoginRewardsDataList.Count > 0)
        {

            activityBtn.SetActive(true);

            // SortingList holds the tab list, and the button toggles its visibility. The child
            // "copy" is the template cloned once for each entry.
            var m_tab_Main = GetGO(activityBtn.transform, "SortingList");
            var m_tabComponent = GetGO(activityBtn.transform, "copy");
            var ActiveButton_Text = GetGO(activityBtn.transform, "Text");
            ActiveButton_Text.SetText(eGameText.UIPhrase.AccountUI.activity_btn);
            activityBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                m_tab_Main.SetActive(!m_tab_Main.activeSelf);

            };



            // These arrays are captured by every tab's click handler, so each tab can clear the
            // highlight of all the others.
            GameObject[] m_tabBtn = new GameObject[mActivityLoginRewardsDataList.Count];
            GameObject[] m_tabOnBg = new GameObject[mActivityLoginRewardsDataList.Count];

            for (int m_tabBtn_Index = 0; m_tabBtn_Index < mActivityLoginRewardsDataList.Count; m_tabBtn_Index++)
            {
                m_tabBtn[m_tabBtn_Index] = UnityEngine.Object.Instantiate(m_tabComponent);
                Utility.AddChild(m_tabBtn[m_tabBtn_Index], m_tab_Main, false);
                GetGO(m_tabBtn[m_tabBtn_Index].transform, "Type_Text").SetText(mActivityLoginRewardsDataList[m_tabBtn_Index].buttonTitle);
                m_tabBtn[m_tabBtn_Index].SetActive(true);
                m_tabOnBg[m_tabBtn_Index] = GetGO(m_tabBtn[m_tabBtn_Index].transform, "Chosen_Image");
                m_tabOnBg[m_tabBtn_Index].SetActive(false);

                // Each tab passes its own index. A click highlights only that tab's Chosen_Image
                // and opens the activity view for the matching data entry. A null entry is
                // ignored.
                m_tabBtn[m_tabBtn_Index].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(m_tabBtn_Index, (iBool, iInt) =>
                {
                    if (mActivityLoginRewardsDataList[iInt] == null)
                        return;
                    for (int temp = 0; temp < m_tabBtn.Length; temp++)
                    {
                        bool showFrameBOO = temp == iInt ? true : false;
                        m_tabOnBg[temp].SetActive(showFrameBOO);
                    }
                    Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                    Singleton<LoadingViewModule>.Ins.Loading(true, true);

                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<LoginReWardActivity_Main_UIView>("ActivityLogin_Main", (iActivityMainView) =>
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(false, false);
                    }, mActivityLoginRewardsDataList[iInt]);

                });

            }//for each

        }//if (mActivityLoginRewardsDataList.Count > 0)




        // Clicking the icon of the login type already in use only plays the sound. Any other type
        // asks for confirmation, stores Teldatia as Last_ReLoginKind and restarts.
        GetGO("TeldatiaIcon").GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            if (accountType != eAccountType.TeldatiaAccount)
            {
                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.DialogSentence.login_bind_facebook), () =>
                {
                    GameProgressModule.Last_ReLoginKind = eAccountType.TeldatiaAccount;
                    Singleton<GameProgressModule>.Ins.ReStartGame();
                }, () =>
                {
                    return;
                });
            }//if (accountType != eAccountType.TeldatiaAccount)
        };

        // Same flow as the Teldatia icon, but for the FaceBook login type.
        GetGO("FbIcon").GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            if (accountType != eAccountType.FaceBook)
            {
                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.DialogSentence.login_bind_facebook), () =>
                {
                    GameProgressModule.Last_ReLoginKind = eAccountType.FaceBook;
                    Singleton<GameProgressModule>.Ins.ReStartGame();
                }, () =>
                {
                    return;
                });
            }//if (accountType != eAccountType.FaceBook)

        };

        // Quality modes are 0 high, 1 medium and 2 low. Each button applies its mode and saves it
        // under the same PlayerPrefs key.
        GetGO("Btn_QualityHigh").GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            SetScreenQuality(0);
            PlayerPrefs.SetInt("ScreenQuality_PlayerPrefsKeyss", 0);
        };
        GetGO(GetGO("Btn_QualityHigh").transform, "OffText").SetText(eGameText.UIPhrase.AccountUI.high);

        GetGO("Btn_QualityMidium").GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            SetScreenQuality(1);
            PlayerPrefs.SetInt("ScreenQuality_PlayerPrefsKeyss", 1);
        };
        GetGO(GetGO("Btn_QualityMidium").transform, "OffText").SetText(eGameText.UIPhrase.AccountUI.middle);

        GetGO("Btn_QualityLow").GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            SetScreenQuality(2);
            PlayerPrefs.SetInt("ScreenQuality_PlayerPrefsKeyss", 2);
        };
        GetGO(GetGO("Btn_QualityLow").transform, "OffText").SetText(eGameText.UIPhrase.AccountUI.low);

        // Restores the saved mode, or high (0) when nothing has been saved yet.
        SetScreenQuality(PlayerPrefs.GetInt("ScreenQuality_PlayerPrefsKeyss", 0));

        // Reads the bar's full width here; InitInfoPage later sets the bar width as a fraction of
        // this value.
        m_progressBar_MaxPix = GetGO("Image_Bar").GetComponent<RectTransform>().sizeDelta.x;

        // Btn_OldPlayerExchange
        GetGO(const_pageBtn_OldPlayerName).SetActive(false);

        // The Other button group is shown and wired only in the JpOnlyJ version. It opens a web
        // page from the rule URL.
        GetGO("Btn_Other_G").SetActive(RPS_ProjectSettings.isVersion_JpOnlyJ);
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            var btn_Other = GetGO("Btn_Other");
            var text_Other = GetGO(btn_Other.transform, "Text");
            text_Other.SetText(GetGameText(eGameText.UIPhrase.AccountUI.btn_other));
            btn_Other.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<WebPlacard_MainUI>("Other", (iWebPlacard) =>
                {
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                }, Singleton<PlayerModule>.Ins.Get_RuleUrl(RPS_ProjectSettings.Get_JP_RuleUrl()), string.Empty);
            };
        }

        // The account-link button is wired only when account linking is enabled. Its handler shows
        // the dialog only in the JpOnlyJ version, and the result callback does nothing.
        GetGO("Btn_AccountLink_G").SetActive(RPS_ProjectSettings.Get_AccountLinkState);
        if (RPS_ProjectSettings.Get_AccountLinkState)
        {
            var btn_accountLink = GetGO("Btn_AccountLink");
            var text_accountLink = GetGO(btn_accountLink.transform, "Text");
            text_accountLink.SetText(GetGameText(eGameText.UIPhrase.AccountUI.btn_accountLink));
            var setDialog = GetGO("AccountLink_Setting");
            btn_accountLink.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                if (RPS_ProjectSettings.isVersion_JpOnlyJ)
                {
                    Singleton<VseControllerModule>.Ins.ShowSetJoin(setDialog, (result) =>
                    {
                    });
                }
            };
        }


        var btn_DiamondInfo = GetGO("Btn_DiamondInfo");
        var text_DiamondInfo = GetGO(btn_DiamondInfo.transform, "Text");

        text_DiamondInfo.SetText(eGameText.UIPhrase.AccountUI.diamondInfo);
        // The diamond-check group is visible only in the JpOnlyJ and TwOnlyR versions. The button
        // handler is attached in every version.
        GetGO("Btn_DiamondCkeck").SetActive(RPS_ProjectSettings.isVersion_JpOnlyJ || RPS_ProjectSettings.isVersion_TwOnlyR);
        btn_DiamondInfo.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            // The view opens only after the diamond amount reply arrives, and it shows the paid
            // and free counts from that reply.
            Singleton<IAPStoreNetWorkModule>.Ins.RequestGetDiamodAmount((iRes) =>
            {
                Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_DiamondInfo_UIView>("AccountInfo_DiamondCkeck", (iUIView) =>
                {
                    iUIView.SetContentText(iRes.GetDiamodAmountRes.padDiamod, iRes.GetDiamodAmountRes.freeDiamod);
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                });
            });
        };
    }

    /// <summary>
    /// Clears all three checkmarks, then shows only the one for iMode. A value outside 0 to 2
    /// leaves no checkmark shown but is still passed to Utility.SetScreenQuality with the original
    /// screen size.
    /// </summary>
    private void SetScreenQuality(int iMode)
    {
        GetGO(Account[(int)eAccounts.SystemPage].transform, "CheckmarkHigh").SetActive(false);
        GetGO(Account[(int)eAccounts.SystemPage].transform, "CheckmarkMidium").SetActive(false);
        GetGO(Account[(int)eAccounts.SystemPage].transform, "CheckmarkLow").SetActive(false);
        switch (iMode)
        {
            case 0:
                GetGO(Account[(int)eAccounts.SystemPage].transform, "CheckmarkHigh").SetActive(true);
                break;
            case 1:
                GetGO(Account[(int)eAccounts.SystemPage].transform, "CheckmarkMidium").SetActive(true);
                break;
            case 2:
                GetGO(Account[(int)eAccounts.SystemPage].transform, "CheckmarkLow").SetActive(true);
                break;
        }
        Utility.SetScreenQuality(DataModuleManager.Org_ScreenW, DataModuleManager.Org_ScreenH, iMode);
    }

    /// <summary>
    /// Sets up the single join block that serves either Line or the Facebook group, depending on
    /// which setting is present.
    /// </summary>
    private void initLineAtFeatures()
    {
        var _LineObj = GetGO("Line");


        bool isLine = !RPSUtility.Logic.IsFieldNull(RPS_ProjectSettings.Get_LineState);
        bool isFb = !RPSUtility.Logic.IsFieldNull(RPS_ProjectSettings.Get_FBGroupJoin);
        // The block is shown only when exactly one of the two settings is non-null. With both
        // present or both absent it is hidden and nothing else is wired.
        if ((!isLine && !isFb) || (isLine && isFb))
        {
            _LineObj.SetActive(false);
            return;
        }
        else
            _LineObj.SetActive(true);

        GetGO(_LineObj.transform, "Line_icon").SetActive(isLine);
        GetGO(_LineObj.transform, "Fb_icon").SetActive(isFb);

        var goBtn = GetGO(_LineObj.transform, "Btn_Join");
        GetGO(goBtn.transform, "Text").SetText(eGameText.UIPhrase.AccountUI.join_right_now);

        // The component is added only if missing, so that SetAlreadyGetLineAtReward can always
        // fetch it and replace the click call.
        if (goBtn.GetComponent<BtnClickEvent>() == null)
            goBtn.AddComponent<BtnClickEvent>();

        // Once the reward has been claimed, the button only reopens the link.
        if (Singleton<PlayerModule>.Ins.IsHasBeenLineAt())
        {
            SetAlreadyGetLineAtReward(_LineObj);
            return;
        }

        GetGO(_LineObj.transform, "JoinText").SetText(eGameText.UIPhrase.AccountUI.join_line_at);

        // The first click opens the link and claims the reward. After the reply, the block
        // switches to the claimed state, so later clicks no longer request the reward.
        goBtn.GetComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            Application.OpenURL(Singleton<AccountModule>.Ins.GetURL_LineAtOrFb);
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
            Singleton<AccountNetworkModule>.Ins.RequireLineAtReward(delegate
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                SetAlreadyGetLineAtReward(_LineObj);
            });
        };
    }

    /// <summary>
    /// Hides the join text and reward icon, then replaces the button's click call with one that
    /// only opens the link. Expects the BtnClickEvent to exist already.
    /// </summary>
    private void SetAlreadyGetLineAtReward(GameObject _LineObj)
    {
        GetGO(_LineObj.transform, "JoinText").SetActive(false);
        GetGO(_LineObj.transform, "Icon").SetActive(false);

        var goBtn = GetGO(_LineObj.transform, "Btn_Join");

        // Assigning OnBtnClickCall replaces the reward-claiming handler instead of adding a second
        // one.
        goBtn.GetComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            Application.OpenURL(Singleton<AccountModule>.Ins.GetURL_LineAtOrFb);
        };
    }

    /// <summary>
    /// Reads the login type from the last login packet and updates the linked markers. The
    /// completed animation shows for every type except None and Guest, and each icon's status
    /// marker shows only when its own type is current.
    /// </summary>
    private void SetLoginTypeRefObj()
    {
        var accountType = (eAccountType)Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType;


        if (accountType == eAccountType.None || accountType == eAccountType.Guest)
        {
            GetGO("complete_animation (1)").SetActive(false);
        }
        else
        {
            GetGO("complete_animation (1)").SetActive(true);

        }

        if (accountType == eAccountType.FaceBook)
        {
            GetGO(GetGO("FbIcon").transform, "status").SetActive(true);
        }
        else
        {
            GetGO(GetGO("FbIcon").transform, "status").SetActive(false);
        }

        if (accountType == eAccountType.TeldatiaAccount)
        {
            GetGO(GetGO("TeldatiaIcon").transform, "status").SetActive(true);
        }
        else
        {
            GetGO(GetGO("TeldatiaIcon").transform, "status").SetActive(false);

        }
    }

    private void Start()
    {
    }
    #endregion

    #region Info
    /// <summary>
    /// Fills the info page. Name, level and invite code are set at once. The alliance name and
    /// badge, and the binding reward icon, come back asynchronously, and each callback calls
    /// CheckendAnd.
    /// </summary>
    private void InitInfoPage()
    {
        Infos[(int)eInfos.PlayerName].SetText(m_player.Name);
        Infos[(int)eInfos.LvText].SetText(eGameText.UIPhrase.Global.lv_text, m_player.lv);
        Infos[(int)eInfos.InviteCode].SetText(m_player.invitationCode);
        // Only the alliance flag is reset here; the reward-icon flag is set only in its callback
        // below.
        isAlliancePacketInitEnd = false;
        Singleton<AllianceNetWorkModule>.Ins.RequestAllianceDataToOtherSysPacket(delegate
        {
            if (Singleton<AllianceModule>.Ins.IsJoinAlliance)
            {
                Infos[(int)eInfos.AllianceName].SetText(eGameText.UIPhrase.TextColor.White, Singleton<AllianceModule>.Ins.AllianceName);
                string resName = Singleton<AllianceModule>.Ins.Badge.Resource;
                // Builds the badge in place of the current AllianceIcon object under
                // AllianceIconRoot. The new object is stored back into Infos.
                Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(resName, delegate (GameObject iObj)
                {
                    Infos[(int)eInfos.AllianceIcon] = iObj;
                }, Infos[(int)eInfos.AllianceIcon], Infos[(int)eInfos.AllianceIconRoot], false, false);
            }
            else
            {
                Infos[(int)eInfos.AllianceName].SetText(eGameText.UIPhrase.TextColor.YellowOrange, eGameText.UIPhrase.AccountUI.no_alliance);
            }
            isAlliancePacketInitEnd = true;
            CheckendAnd();
        });

        GetGO("Text_VIP_Lv").SetText(m_player.vip.ToString());
        GetGO("Text_VIP_Lv").SetActive((RPS_ProjectSettings.Get_VipState));
        UpdateHeroIcon();
        // firstPlayerLVExp is the running exp total at the end of the previous level, or 0 at
        // level 1.
        int firstPlayerLVExp = m_player.lv > 1 ? Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PlayerLevelData>(ExcelEnum.PlayerLevelData.playerLV, (m_player.lv - 1)).playerEXPSum : 0;
        // When lv reaches the value of the OtherSettingsData row keyed 99, the current exp is
        // pinned to firstPlayerLVExp, so the bar shows 0 progress.
        int myCurrentExp = m_player.lv >= Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 99).value ? firstPlayerLVExp : m_player.exp.amount;
        int myExp = myCurrentExp - firstPlayerLVExp;
        // Progress within the level is exp minus the previous level's total. For example, with lv
        // 5, a level-4 total of 1000, exp 1300 and expRequire 600, myExp is 300 and the fill is
        // 0.5.
        Infos[(int)eInfos.ExpBar].GetComponent<UnityEngine.UI.Image>().fillAmount = (float)myExp / (float)Singleton<PlayerModule>.Ins.expRequire;


        // The same ratio also sets the bar width. With a full width of 400 and the numbers above,
        // the width becomes 200. The multiplication is done in float first, so the result is not
        // truncated.
        float finalPix = m_progressBar_MaxPix * myExp / Singleton<PlayerModule>.Ins.expRequire;
        Vector2 size = GetGO("Image_Bar").GetComponent<RectTransform>().sizeDelta;
        var newSize = new Vector2(finalPix, size.y);
        GetGO("Image_Bar").GetComponent<RectTransform>().sizeDelta = newSize;


        // Shows the same progress as a fraction, for example 300/600.
        Infos[(int)eInfos.ExpBarText].SetText(GetGameText(eGameText.UIPhrase.Global.fraction, myExp, Singleton<PlayerModule>.Ins.expRequire));

        // The binding reward is shown as an item whose count comes from the Binding_Reward
        // setting.
        Item rewardItem = new Item(200000001, GetOtherSettingValue(eOtherSettings.Binding_Reward));

        Singleton<GlobalIconModule>.Ins.GetItemIcon(rewardItem, (iItem, iItemIcon) =>
        {
            Utility.AddChild(iItemIcon.gameObject, GetGO("ItemRoot"), false);
            // The flag is set and CheckendAnd is called before the count is written onto the icon.
            isBindingRewardIconInitEnd = true;
            CheckendAnd();
            iItemIcon.SetNum(GetOtherSettingValue(eOtherSettings.Binding_Reward));
        });

    }//InitInfoPage()

    /// <summary>
    /// Calls UIInitEnd only when both the alliance reply and the reward icon are done, whichever
    /// finishes last.
    /// </summary>
    private void CheckendAnd()
    {
        if (isAlliancePacketInitEnd && isBindingRewardIconInitEnd)
        {
            UIInitEnd();
        }
    }

    #endregion

    #region SystemSetting
    /// <summary>
    /// Attaches click handlers and AccountInfo_Btn to each system toggle and sets the on and off
    /// labels.
    /// </summary>
    private void InitSysPage()
    {
        // The system page is switched on while wiring and switched off at the end, so the view
        // opens with that page hidden.
        Account[(int)eAccounts.SystemPage].SetActive(true);
        SysPage[(int)eSysPage.GameMusic].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<GameObject>(SysPage[(int)eSysPage.GameMusic], OnBGM_BtnClick);
        SysPage[(int)eSysPage.GameMusic].AddComponent<AccountInfo_Btn>();

        SysPage[(int)eSysPage.GameSound].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<GameObject>(SysPage[(int)eSysPage.GameSound], OnSound_AndVoiceBtnClick);
        SysPage[(int)eSysPage.GameSound].AddComponent<AccountInfo_Btn>();

        SysPage[(int)eSysPage.NotificationBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, OnBtn_NotificationBtnClick);
        SysPage[(int)eSysPage.NotificationBtn].AddComponent<AccountInfo_Btn>();

        // The social picture toggle is looked up by name rather than through SysPage. The initial
        // state and the click handler use SysPage[SocialPicBtn], whose name is the same
        // "Btn_SocialPic".
        GetGO(m_socialPicBtnName).AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, OnBtn_SocialPicBtnClick);
        GetGO(m_socialPicBtnName).AddComponent<AccountInfo_Btn>();

        SysPage[(int)eSysPage.StoryBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, OnBtn_StoryBtnClick);
        SysPage[(int)eSysPage.StoryBtn].AddComponent<AccountInfo_Btn>();

        SysPage[(int)eSysPage.OpPlayBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, OnBtn_OpPlayBtnClick);
        SysPage[(int)eSysPage.OpPlayBtn].AddComponent<AccountInfo_Btn>();

        GetGO(SysPage[(int)eSysPage.GameMusic].transform, "OnText").SetText(eGameText.UIPhrase.AccountUI.on);
        GetGO(SysPage[(int)eSysPage.GameMusic].transform, "OffText").SetText(eGameText.UIPhrase.AccountUI.off);

        GetGO(SysPage[(int)eSysPage.GameSound].transform, "OnText").SetText(eGameText.UIPhrase.AccountUI.on);
        GetGO(SysPage[(int)eSysPage.GameSound].transform, "OffText").SetText(eGameText.UIPhrase.AccountUI.off);

        GetGO(SysPage[(int)eSysPage.NotificationBtn].transform, "OnText").SetText(eGameText.UIPhrase.AccountUI.on);
        GetGO(SysPage[(int)eSysPage.NotificationBtn].transform, "OffText").SetText(eGameText.UIPhrase.AccountUI.off);

        GetGO(GetGO(m_socialPicBtnName).transform, "OnText").SetText(eGameText.UIPhrase.AccountUI.on);
        GetGO(GetGO(m_socialPicBtnName).transform, "OffText").SetText(eGameText.UIPhrase.AccountUI.off);

        GetGO(SysPage[(int)eSysPage.StoryBtn].transform, "OnText").SetText(eGameText.UIPhrase.AccountUI.on);
        GetGO(SysPage[(int)eSysPage.StoryBtn].transform, "OffText").SetText(eGameText.UIPhrase.AccountUI.off);


        // Label setup covers music, sound, notification, social picture and story. The
        // opening-animation toggle gets a handler but no labels here.
        Account[(int)eAccounts.SystemPage].SetActive(false);
    }

    /// <summary>
    /// Replaces the leader icon: the existing children are destroyed, and the new icon for
    /// m_player.iconClass is added once it is ready. The level badge on the icon is hidden.
    /// </summary>
    private void UpdateHeroIcon()
    {
        if (Infos[(int)eInfos.PlayerIcon].transform.childCount > 0)
        {
            // Indexing by i works because Destroy is deferred to the end of the frame, so
            // childCount does not shrink during the loop.
            for (var i = 0; i < Infos[(int)eInfos.PlayerIcon].transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(Infos[(int)eInfos.PlayerIcon].transform.GetChild(i).gameObject);
            }
        }
        Singleton<GlobalIconModule>.Ins.GetPlayerIcon(m_player.iconClass, PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, delegate (IconClass iIconClass, PlayerIcon iPlayerIcon)
        {
            GetGO(iPlayerIcon.transform, "AccountLv").SetActive(false);
            Utility.AddChild(iPlayerIcon.gameObject, Infos[(int)eInfos.PlayerIcon], false);
        });



    }

    /// <summary>
    /// Each toggle handler follows the same pattern: click sound, update the toggle's look, apply
    /// the state, then save it to PlayerPrefs as a one-element bool array.
    /// </summary>
    private void OnBGM_BtnClick(bool ibtnState, GameObject iObj)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        ChangeSettingBtn_UIState(SysPage[(int)eSysPage.GameMusic], ibtnState);
        Singleton<SoundModule>.Ins.Set_BGM_State(ibtnState);
        // Saved as a one-element array under the BGM settings key.
        PlayerPrefsX.SetBoolArray(RPS_Const.PlayerBGM_Settings_Key, new bool[] { ibtnState });
    }

    private void OnSound_AndVoiceBtnClick(bool ibtnState, GameObject iObj)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        ChangeSettingBtn_UIState(SysPage[(int)eSysPage.GameSound], ibtnState);
        Singleton<SoundModule>.Ins.Set_SE_and_Vioce_State(ibtnState);
        PlayerPrefsX.SetBoolArray(RPS_Const.PlayerSE_AndVoice_Settings_Key, new bool[] { ibtnState });
    }

    /// <summary>
    /// Turning notifications off cancels all local notifications; turning them on schedules them
    /// again.
    /// </summary>
    private void OnBtn_NotificationBtnClick(bool ibtnState, int iTemp)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        ChangeSettingBtn_UIState(SysPage[(int)eSysPage.NotificationBtn], ibtnState);
        Singleton<NotificationModule>.Ins.Notifcation_State = ibtnState;
        PlayerPrefsX.SetBoolArray(RPS_Const.SDK_Notify_Settings_Key, new bool[] { ibtnState });
        if (ibtnState == false)
        {
            TeldatiaLocalNotification.CancelAllLocalNotifications();
        }
        else
        {
            TeldatiaLocalNotification.Schdule();
        }
    }

    /// <summary>
    /// Saves the global social picture preference, then sends the player's own show-icon choice to
    /// the server with the same value.
    /// </summary>
    private void OnBtn_SocialPicBtnClick(bool ibtnState, int iTemp)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        ChangeSettingBtn_UIState(SysPage[(int)eSysPage.SocialPicBtn], ibtnState);
        PlayerPrefsX.SetBoolArray(RPS_Const.isShowSocialPic_Key, new bool[] { ibtnState });
        PlayerIcon.isShowSocialPic = ibtnState;
        // This call may skip the server send when one is already in flight. The local preference
        // and static flag above are changed either way.
        OnBtn_SocialPicBtnClick_Self(ibtnState, iTemp);
    }

    /// <summary>
    /// Sends the show-my-social-icon choice. iconClass.isShowMySocialIcon is updated only in the
    /// reply callback, and m_isSendingPacket is cleared there.
    /// </summary>
    private void OnBtn_SocialPicBtnClick_Self(bool ibtnState, int iTemp)
    {
        // Ignores clicks while a previous packet is waiting for its reply.
        if (m_isSendingPacket)
            return;
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        m_isSendingPacket = true;
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
        var packet = new SwitchShowMySocialIconPacket();
        packet.isShowMySocialIcon = ibtnState;
        Singleton<NetWorkModule>.Ins.SendPacket(packet, delegate (RootPacket res)
        {
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            Singleton<PlayerModule>.Ins.iconClass.isShowMySocialIcon = ibtnState;
            m_isSendingPacket = false;
        }, false);
    }

    /// <summary>
    /// Saves the story replay choice and sets the static StoryPlayModule flag.
    /// </summary>
    private void OnBtn_StoryBtnClick(bool ibtnState, int iTemp)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        ChangeSettingBtn_UIState(SysPage[(int)eSysPage.StoryBtn], ibtnState);
        PlayerPrefsX.SetBoolArray(RPS_Const.isShowStory_Key, new bool[] { ibtnState });
        StoryPlayModule.IsReplayStory = ibtnState;
    }

    /// <summary>
    /// Updates the toggle's look and saves the opening-animation choice to PlayerPrefs only.
    /// </summary>
    private void OnBtn_OpPlayBtnClick(bool ibtnState, int iTemp)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        ChangeSettingBtn_UIState(SysPage[(int)eSysPage.OpPlayBtn], ibtnState);
        PlayerPrefsX.SetBoolArray(RPS_Const.isOpPlayState_Key, new bool[] { ibtnState });
    }


    /// <summary>
    /// Sets the Toggle value, then shows either the on or the off set of child objects. It ends
    /// with UpdateBtnState, so the object must carry an AccountInfo_Btn component.
    /// </summary>
    private void ChangeSettingBtn_UIState(GameObject iBtnObj, bool iState)
    {
        iBtnObj.GetComponent<UnityEngine.UI.Toggle>().isOn = iState;

        // On plays the click-into sound and shows the checkmark, its background and the on text.
        // Off plays the click-back sound and shows the off text and the plain background.
        if (iState)
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            GetGO(iBtnObj.transform, "CheckmarkBg").SetActive(true);
            GetGO(iBtnObj.transform, "Checkmark").SetActive(true);
            GetGO(iBtnObj.transform, "OnText").SetActive(true);
            GetGO(iBtnObj.transform, "OffText").SetActive(false);
            GetGO(iBtnObj.transform, "Background").SetActive(false);
        }
        else
        {
            Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
            GetGO(iBtnObj.transform, "CheckmarkBg").SetActive(false);
            GetGO(iBtnObj.transform, "Checkmark").SetActive(false);
            GetGO(iBtnObj.transform, "OnText").SetActive(false);
            GetGO(iBtnObj.transform, "OffText").SetActive(true);
            GetGO(iBtnObj.transform, "Background").SetActive(true);
        }

        iBtnObj.GetComponent<AccountInfo_Btn>().UpdateBtnState();
    }

    #endregion

    #region RightPage
    /// <summary>
    /// Shows only the chosen page and hides the other two, then refreshes all three tab buttons so
    /// their look follows the new page.
    /// </summary>
    private void OnPageBtnClick(bool iBtnState, ePage ipage)
    {
        // Recorded before the page switch so that OnUpdateUI knows which page is current.
        m_selectPage = (int)ipage;
        Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage");
        if (ipage == ePage.Info)
        {
            Account[(int)eAccounts.InfoPage].SetActive(true);
            Account[(int)eAccounts.SystemPage].SetActive(false);
            Account[(int)eAccounts.SubscriptionPage].SetActive(false);
            Account[(int)eAccounts.InfoPageBtn].GetComponent<AccountInfo_Btn>().UpdateBtnState();
            Account[(int)eAccounts.SystemPageBtn].GetComponent<AccountInfo_Btn>().UpdateBtnState();
            Account[(int)eAccounts.SubscriptionPageBtn].GetComponent<AccountInfo_Btn>().UpdateBtnState();
        }
        else if (ipage == ePage.System)
        {
            Account[(int)eAccounts.InfoPage].SetActive(false);
            Account[(int)eAccounts.SystemPage].SetActive(true);
            Account[(int)eAccounts.SubscriptionPage].SetActive(false);
            Account[(int)eAccounts.InfoPageBtn].GetComponent<AccountInfo_Btn>().UpdateBtnState();
            Account[(int)eAccounts.SystemPageBtn].GetComponent<AccountInfo_Btn>().UpdateBtnState();
            Account[(int)eAccounts.SubscriptionPageBtn].GetComponent<AccountInfo_Btn>().UpdateBtnState();
        }
        else if (ipage == ePage.Subscription)
        {
            Account[(int)eAccounts.InfoPage].SetActive(false);
            Account[(int)eAccounts.SystemPage].SetActive(false);
            Account[(int)eAccounts.SubscriptionPage].SetActive(true);
            Account[(int)eAccounts.InfoPageBtn].GetComponent<AccountInfo_Btn>().UpdateBtnState();
            Account[(int)eAccounts.SystemPageBtn].GetComponent<AccountInfo_Btn>().UpdateBtnState();
            Account[(int)eAccounts.SubscriptionPageBtn].GetComponent<AccountInfo_Btn>().UpdateBtnState();
            // The subscription rows are built only on the first visit, while the container is
            // empty. Later changes go through OnUpdateUI.
            if (m_subscriptionMain.transform.childCount <= 0)
            {
                SetSubscriptionDetailUI();
            }
        }
    }

    /// <summary>
    /// Appends one row per entry in IAPModule's subscription list, with title, picture, description
    /// and a state text. The go-subscribe button opens the store.
    /// </summary>
    private void SetSubscriptionDetailUI()
    {
        var subscriptionClassList = Singleton<IAPModule>.Ins.m_subscriptionClassList;
        for (int i = 0; i < subscriptionClassList.Count; i++)
        {
            var subscriptionClass = Singleton<IAPModule>.Ins.m_subscriptionClassList[i];
            // Settings are looked up by subscription ID, so each row shows the configured title,
            // picture, description and level.
            var setting = Singleton<IAPModule>.Ins.GetSubscribeSettingsDataBySubscribeID(subscriptionClass.subscriptionID);

            GameObject listui = null;
            // Rows are clones of the hidden template, parented under the content object and then
            // activated.
            listui = UnityEngine.Object.Instantiate(m_subscriptionSample);
            Utility.AddChild(listui, m_subscriptionMain, false);
            listui.SetActive(true);

            //	title
            GetGO(listui.transform, "Title_Text").SetText(setting.subscribeTitle);

            //	pic
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(setting.pic, delegate (GameObject iCreatePrefabGObj)
            {
                Utility.AddChild(iCreatePrefabGObj, GetGO(listui.transform, "IconRoot"), false);
            }, false);

            //	depiction

            var depiction = Utility.GetTextByNewLineSymbol(setting.depiction);

            // The InfoText child acts as a template: a clone receives the description text and is
            // added under content.
            var component = GetGO(listui.transform, "InfoText");
            var contentTrans = GetGO(listui.transform, "content");
            var text = GameObject.Instantiate(component);
            Utility.AddChild(text, contentTrans, false);
            text.SetText(depiction);

            text.SetActive(true);

            // subscription exist state
            string btnText = GetGameText(eGameText.UIPhrase.Iap.not_subscription);
            var goBtnText = GetGO(listui.transform, "btn_Text");

            // The text child of btn_on is hidden on every row.
            var btn_off = GetGO(listui.transform, "btn_on");
            var text_off = GetGO(btn_off.transform, "Text");

            var goBtn = GetGO(listui.transform, "gotoBtn");
            GetGO(goBtn.transform, "Text").SetText(GetGameText(eGameText.UIPhrase.Iap.go_subscription));
            // The click handler is added only if missing and then assigned, so it is replaced
            // rather than duplicated.
            if (goBtn.GetComponent<BtnClickEvent>() == null)
                goBtn.AddComponent<BtnClickEvent>();
            goBtn.GetComponent<BtnClickEvent>().OnBtnClickCall = delegate
            {
                Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
                Singleton<LoadingViewModule>.Ins.Loading(true, true);
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<IAPStore_UIView>("Gift_Main", (iap) =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                });
            };
            goBtn.SetActive(true);
            text_off.SetActive(false);


            // Only the first owned subscription ID is compared. With none owned, every row keeps
            // the not-subscribed text and a visible button.
            if (Singleton<IAPModule>.Ins.m_haveSubscriptionIDList.Count > 0)
            {
                // For example, if the owned subscription has level 2, a level-1 row shows no text
                // and no button, the owned row shows the have-subscription text without a button,
                // and a level-3 row shows the not-subscribed text with the button.
                var haveSubscriptionsettings = Singleton<IAPModule>.Ins.GetSubscribeSettingsDataBySubscribeID(Singleton<IAPModule>.Ins.m_haveSubscriptionIDList[0]);

                // The owned row and a row with the same level but a different ID both fail the two
                // level checks below. The owned row is caught here; the other keeps the default
                // text and its button.
                if (setting.subscribeID == haveSubscriptionsettings.subscribeID)
                {
                    btnText = GetGameText(eGameText.UIPhrase.Iap.have_subscription);
                    goBtn.SetActive(false);
                }
                if (setting.subscribeLV < haveSubscriptionsettings.subscribeLV)
                {
                    btnText = string.Empty;
                    goBtn.SetActive(false);
                }
                if (setting.subscribeLV > haveSubscriptionsettings.subscribeLV)
                {
                    btnText = GetGameText(eGameText.UIPhrase.Iap.not_subscription);
                }
            }



            // Writes whichever text the comparisons left: the default, have, empty or
            // not-subscribed text.
            goBtnText.SetText(btnText);
        }
    }



    #endregion

    #region NotClickEven
    /// <summary>
    /// Shows the social warning message as a hint.
    /// </summary>
    private void OnShowOffClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_social_warning));
    }

    /// <summary>
    /// Opens the shared name-input dialog in one of two modes: renaming the player, or exchanging a
    /// code.
    /// </summary>
    private void OnChangeClick(bool bi, eChangeNameType itype)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        if (itype == eChangeNameType.changeName)
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_ChangeName>("Global_MainUI_ChangeName", (iUIView) =>
            {
                iUIView.ShowChangeNameView(GetGameText(eGameText.UIPhrase.AccountUI.change_player_name), GetGameText(eGameText.UIPhrase.Global.Confirm_text), string.Empty, eChangeNameType.changeName, (iContentText) =>
                {
                    // A player who already has a name pays the AccountReName cost through the
                    // diamond check before the rename request. A first naming is sent directly.
                    if (Singleton<PlayerModule>.Ins.isNamed)
                    {
                        var renameCost = GetOtherSettingValue(eOtherSettings.AccountReName);
                        Singleton<VipModule>.Ins.CheckUseDiamondWindow(200000001, renameCost, () =>
                        {
                            Singleton<AccountNetworkModule>.Ins.SetNickname(iContentText, () =>
                            {
                                Singleton<PlayerModule>.Ins.Name = iContentText;
                                Infos[(int)eInfos.PlayerName].GetComponent<UnityEngine.UI.Text>().text = iContentText;
                                if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
                                    Singleton<BrabevelModule>.Ins.SaveUserNickname(iContentText);
                            });
                        });
                    }
                    else
                    {
                        // The free first-naming path makes the same update as the paid one once
                        // the server confirms.
                        Singleton<AccountNetworkModule>.Ins.SetNickname(iContentText, () =>
                        {
                            Singleton<PlayerModule>.Ins.Name = iContentText;
                            Infos[(int)eInfos.PlayerName].GetComponent<UnityEngine.UI.Text>().text = iContentText;
                            if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
                                Singleton<BrabevelModule>.Ins.SaveUserNickname(iContentText);
                        });
                    }
                });
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            });
        }
        else if (itype == eChangeNameType.inviteCode)
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_ChangeName>("Global_MainUI_ChangeName", (iUIView) =>
            {
                iUIView.ShowChangeNameView(GetGameText(eGameText.UIPhrase.AccountUI.tip_exchangeCode), GetGameText(eGameText.UIPhrase.Global.Confirm_text), string.Empty, eChangeNameType.inviteCode, (iExchangeCode) =>
                {

                    // Codes that pass isHamiCode are not sent to the server; instead an external
                    // page opens with the account, server ID and code inserted into
                    // HAMI_ExchangeURL.
                    if (isHamiCode(iExchangeCode))
                    {
                        string account = Singleton<AccountModule>.Ins.Account;
                        string serverid = Singleton<AccountModule>.Ins.ServerID.ToString();
                        string coupon = iExchangeCode;
                        string url = string.Format(RPS_ProjectSettings.HAMI_ExchangeURL, account, serverid, coupon);

                        Debug.Log("Hami:" + url);
                        Application.OpenURL(url);

                    }
                    else
                    {
                        // Any other code goes to the gift-code request, and the rewards it returns
                        // are shown in the congratulation frame.
                        Singleton<AccountNetworkModule>.Ins.GiftCode(iExchangeCode, (iGetObj) =>
                        {
                            Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(iGetObj, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_loginreward), true);
                        });
                    }

                });
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            });
        }
    }

    /// <summary>
    /// Matches when the code starts with "hami" in any letter case. For example, "HAMI123" and
    /// "hami-x" both match, while "xhami" does not.
    /// </summary>
    private bool isHamiCode(string iExchangeCode)
    {
        return iExchangeCode.ToLower().StartsWith("hami");
    }

    /// <summary>
    /// Opens the role selector with all roles. Choosing the current icon role does nothing and
    /// leaves the selector open.
    /// </summary>
    private void OnSelectHeroClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_SelectRole>("Global_MainUI_SelectBadge", delegate (Global_MainUI_SelectRole iUIView)
        {
            Singleton<LoadingViewModule>.Ins.Loading(false, false);

            iUIView.OnSettingSelectRole(Singleton<RoleMainModule>.Ins.GetAllRole(), (iRole) =>
            {
                // Returns before any request is sent, so the selector stays open.
                if (Singleton<PlayerModule>.Ins.iconID == iRole.serialID)
                {
                    return;
                }
                Singleton<AccountNetworkModule>.Ins.SetRepresentative(iRole.serialID, delegate ()
                {
                    Singleton<PlayerModule>.Ins.iconID = iRole.serialID;
                    UpdateHeroIcon();
                });
                // The selector closes right after the request is sent. The icon is updated only in
                // the reply callback.
                iUIView.OnDirectlyCloseThisUI();
            });
        }, this);
    }

    /// <summary>
    /// Opens the support FAQ page in the browser.
    /// </summary>
    private void OnCopyEmail()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        UnityEngine.Application.OpenURL("https://support-portal.example/faq/");
    }

    /// <summary>
    /// If the Q&amp;A root already has a child, the first child is hidden. Otherwise the Q&amp;A
    /// sub view is created under the root.
    /// </summary>
    private void OnQandAClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        if (Account[(int)eAccounts.QandAroot].transform.childCount > 0)
            Account[(int)eAccounts.QandAroot].transform.GetChild(0).gameObject.SetActive(false);
        else
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
            this.CreateSubUI<AccountInfo_QandA_SubUIView>("AccountInfo_SubUI_QandA", (_Go) =>
            {
                Utility.AddChild(_Go.gameObject, Account[(int)eAccounts.QandAroot], false);
            });
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
        }

    }

    /// <summary>
    /// Puts the player's invitation code on the system clipboard.
    /// </summary>
    private void OnCopyInviteCode()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        UniClipboard.value = m_player.invitationCode;
    }
    #endregion
}
