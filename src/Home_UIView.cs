/*
 * Drives the game's home screen, which shows player info, the 3D team models, the left and right
 * button pages, activity banners and countdown labels. Awake caches child objects by name and the
 * module singletons. Start creates the global non-stack UI, and its callback sends the initial
 * home packet. That packet's callback wires every button, loads the home background scene, spawns
 * the team models and then refreshes red dots and the right-side icon list. OnUpdateUI repeats
 * most of that refresh whenever the player returns here from another UI. Update redraws the
 * countdown labels every frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms ;
using UnityEngine.UI;
using com.teldatia.game.protobuf;

#region Home system btn data

/// <summary>
/// Home view built on MainUIBase. It overrides the base hooks for messages, returning to the view
/// and the Esc key, and reaches every other system through Singleton&lt;...&gt;.Ins.
/// </summary>
public sealed class Home_UIView : MainUIBase
{
    #region Enum

    /// <summary>
    /// Values index m_homeGroup, which Awake fills from str_homeGroup in the same order:
    /// Role_InfoRoot=0 is "Home_Role", Home_Top_Btn=1 is "Top", and so on through
    /// Home_Bottom_Right_Btn=4, which is "Bottom_2". None and MAX are never used as indices here.
    /// </summary>
    private enum eHomeGroup
    {
        None = -1,
        Role_InfoRoot,
        Home_Top_Btn,
        Home_Right_Btn,
        Home_Left_Btn,
        Home_Bottom_Right_Btn,
        MAX
    }

    #endregion

    #region Sender

    public static string TestUse_SceneName = string.Empty;

    /// <summary>
    /// OnUIMessage casts the first element of its params array to this enum; any further elements
    /// are ignored.
    /// </summary>
    public enum eHomeUIMessage
    {
        OpenHomeInfo,
        CloseHomeInfoObjs,
        SetRedDot,
        OnRefreshRightBtn,
        OnCloseHomeBGSceneCamera,
    }

    /// <summary>
    /// Set to true only by SetHomePageEntrance, inside the initial packet callback; nothing in this
    /// class clears it again.
    /// </summary>
    private bool m_isHomePageEntrance = false;

    #endregion

    #region Defind

    /// <summary>
    /// Must stay in the same order as eHomeGroup, because SetActiveBtnGroup indexes the resulting
    /// array with (int)eHomeGroup values.
    /// </summary>
    string[] str_homeGroup = { "Home_Role", "Top", "Right", "Left", "Bottom_2" };
    /// <summary>
    /// Role info slots. Slot i shows team member i in SetAllRole and is paired with hero root i.
    /// </summary>
    string[] str_roleInfos = { "Role1", "Role2", "Role3", "Role4", "Role5" };
    /// <summary>
    /// The position of each name is its button id. SetAllBtn casts the index i to eHomeSystemBtn,
    /// and other code indexes m_allBtn with (int)eHomeSystemBtn, so this order must match the enum.
    /// Raw indices are also used elsewhere: 3 is Activity_Btn, 18 NewbieCarnival_Btn, 19
    /// Carnival_Btn, 21 Dragon_Btn, 25 GiftPackageNew_Btn, 26 GoddessWish_Btn_Switch and 29
    /// Astrolabe_Btn.
    /// </summary>
    string[] str_allBtn = {
      "Goddess_Btn","Gift_Btn","Honor_Btn","Activity_Btn","Ranking_Btn",
      "Mail_Btn","Friend_Btn","FB_Btn","Role_Btn","Egg_Btn",
      "Store_Btn","Fashion_Btn","Task_Btn", "Achievement_Btn", "backpack_Btn",
      "Alliance_Btn","Fight_Btn","Adventure_Btn","NewbieCarnival_Btn","Carnival_Btn",
      "Train_Btn","Dragon_Btn","GiftPackage_Btn","HeroBook_Btn","Baha_Btn",
      "GiftPackageNew_Btn","GoddessWish_Btn_Switch","Combine_Btn","Food_Btn","Astrolabe_Btn",
      "Entrance5_Btn"
    };

    #endregion 

    #region Object

    /// <summary>
    /// Parallel to str_homeGroup, str_roleInfos and str_allBtn respectively, and filled by GetGOs
    /// in Awake.
    /// </summary>
    private GameObject[] m_homeGroup;
    private GameObject[] m_roleInfos;
    private GameObject[] m_allBtn;
    /// <summary>
    /// Stays null until AfterLoadScene collects hero_01..hero_05; SetActiveBtnGroup checks for null
    /// because it can run before the scene has loaded.
    /// </summary>
    private GameObject[] m_role3DModleRoots;

    private RoleMainModule m_roleMainModule;
    private TeamModule m_teamMoule;
    private StageModule m_stageModule;
    private HomeModule m_homeModule;
    private DragonModule m_dragonModule;
    private ActivityModule m_activityModule;

    /// <summary>
    /// Assigned in the CreateSimplePrefab callback inside SetAllBtn. AfterLoadScene and
    /// SetRole3DModel read it, so the prefab must exist before the scene finishes loading.
    /// </summary>
    private GameObject m_homeHeroRoot;

    #endregion 

    #region LeftBtn

    /// <summary>
    /// Three slot images, one found under each BgRoot's ImgRoot. The page switches re-pair them
    /// with m_BgRoot01 and m_BgRoot02.
    /// </summary>
    private GameObject[] m_LeftImgRoot = new GameObject[3];
    private GameObject m_LeftGroupBtn = null;
    private Animator m_LeftAnimator = null;
    /// <summary>
    /// One-based left page. It wraps after 3 pages in the CoBattle-only build and after 2
    /// otherwise.
    /// </summary>
    private int LeftPageNumber = 1;

    #endregion 

    #region BG

    private GameObject m_BgRoot01 = null;
    private GameObject m_BgRoot02 = null;

    #endregion 

    #region RightBtn

    /// <summary>
    /// Names of the four icon slots looked up under each right-side page root.
    /// </summary>
    private string[] m_RightLocationText = new string[] { "IconRoot1", "IconRoot2", "IconRoot3", "IconRoot4" };
    private GameObject m_RightGroupBtn = null;
    private Animator m_RightAnimator = null;

    /// <summary>
    /// Two page roots the Turn animation works on: the one under BtnTurnGo and the one under
    /// BtnTurnCome. OnRightChangeBtnLogic pairs page groups 01..04 with them.
    /// </summary>
    private GameObject m_RightRootGO01 = null;
    private GameObject m_RightRootGO02 = null;
    private GameObject m_RightBtnGroup01 = null;
    private GameObject m_RightBtnGroup02 = null;
    private GameObject m_RightBtnGroup03 = null;
    private GameObject m_RightBtnGroup04 = null;
    /// <summary>
    /// Four icon slots per page. Items 0-3 of m_RightBtnList go to GO02, 4-7 to GO01, 8-11 to GO03
    /// and 12-15 to GO04.
    /// </summary>
    private GameObject[] m_RightLocationGO01 = null;
    private GameObject[] m_RightLocationGO02 = null;
    private GameObject[] m_RightLocationGO03 = null;
    private GameObject[] m_RightLocationGO04 = null;

    /// <summary>
    /// Rebuilt by SetRightAllBtnStatic in the order HomeModule sorts it. Item i belongs to page i /
    /// 4 (zero-based) and slot i % 4.
    /// </summary>
    private List<HomeRightIconGroup> m_RightBtnList = new List<HomeRightIconGroup>();

    /// <summary>
    /// One-based page that OnRightChangeBtnLogic treats as the page currently showing.
    /// </summary>
    private int RightPageNumber = 1;
    /// <summary>
    /// Zero-based page indices (i / OnePageCount) of the draw-card and newbie-ceremony icons, saved
    /// so the teaching flow can turn to them.
    /// </summary>
    private int RightTeachingPageNumber_DrawCard = 0;
    private int RightTeachingPageNumber_NewbieCeremony = 0;
    /// <summary>
    /// Icons per right page. The page-toggle button is hidden when the list fits in one page (4 or
    /// fewer items).
    /// </summary>
    private const int OnePageCount = 4;

    #endregion 

    #region Specific time

    /// <summary>
    /// Countdown and "receive" labels found under specific buttons in Awake. SetTimeText checks
    /// each one for null and active state before touching it.
    /// </summary>
    private GameObject m_NewIap_TimeText = null;
    private GameObject m_FirstIAPBtn = null;

    private GameObject m_Dragon_TimeText = null;
    private GameObject m_Dragon_ReceiveText = null;

    private GameObject m_Ceremony_TimeText = null;
    private GameObject m_Ceremony_ReceiveText = null;

    private GameObject m_NewCeremony_TimeText = null;
    private GameObject m_NewCeremony_ReceiveText = null;

    private GameObject m_GoddessWish_FinishedText = null;
    private GameObject m_GoddessWish_Btn = null;

    private GameObject m_Gift_TimeText = null;

    #endregion 

    #endregion 

    #region Private

    /// <summary>
    /// Map asset id of the last stage section, loaded as the home background scene on the first
    /// entry.
    /// </summary>
    private string m_Last_SceneName = string.Empty;

    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    public override void OnDirectlyCloseThisUI()
    {
        // Destroys the whole view object rather than only disabling it.
        Destroy(this.gameObject);
    }

    /// <summary> 內部要 改變某個Btn顯示的狀態 </summary>
    /// <param name="iObject"></param>
    public override void OnUIMessage(params object[] iObject)
    {
        // Throws if the first argument is not an eHomeUIMessage; callers must always pass the
        // message first.
        switch((eHomeUIMessage)iObject[0])
        {
            case eHomeUIMessage.CloseHomeInfoObjs: CloseHomeInfoObjs(); break;
            case eHomeUIMessage.OpenHomeInfo:

                // OpenHomeInfo restores the background scene and applies lighting by its object
                // name. It then pushes the three currencies and refreshed player info, opens the
                // marquee, and shows only the role-info group with the models, hiding player info
                // and every button group.
                Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                Singleton<SceneModule>.Ins.ChangeLighttingSettings(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
                Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency,eCurrencyType.Coin,eCurrencyType.Diamond,eCurrencyType.Energy);
                Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.ResetPlayerInfo);
                Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Global_Marquee_UIView>(Global_Marquee_UIView.eMarqueeType.Open);
                SetActiveBtnGroup(false, true, false);
                break;
            case eHomeUIMessage.SetRedDot: SetRedDot(); break;
            // Rebuilds the right icon list, for example after an activity appears or ends.
            case eHomeUIMessage.OnRefreshRightBtn: SetRightAllBtnStatic(); break;

            case eHomeUIMessage.OnCloseHomeBGSceneCamera:
                // Turns off only camera_root under home_hero; the scene object itself stays
                // active.
                GameObject scene = GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "home_hero");
                GetGO(scene.transform, "camera_root").SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Called with the type of the UI that just closed. Returning early for the text dialog keeps
    /// the home from reloading when a dialogue closes.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        //說話 中被打斷不做動作
        if (iDestroyUIClassType == typeof(Global_TextDialog_UIView)) {
            return;
        }

        Singleton<SoundModule>.Ins.PlayBGM("HomeBGM");
        // The order below matters: RedDotModule is refreshed before SetRedDot reads its list, and
        // the left page is reset before SetHomeScene re-registers the teaching flow callbacks.
        // SetHomeScene is given no callback, so LoadSence closes the loading view itself.
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this,iDestroyUIClassType);

        //檢查家一些紅點
        Singleton<RedDotModule>.Ins.SetHomePageRedDot();

        //先強制把按鈕調一次到和伺服器一樣
        SetLeftChangeBtnPageOne();

        //更新Scene
        SetHomeScene();

        //檢查紅點更新畫面
        SetRedDot();
        SetRightAllBtnStatic();
        // OpenHomeInfoObjs dereferences CurrentHomeBGScene, so it only runs once a background
        // scene exists.
        if(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
            OpenHomeInfoObjs();
    }

    private void SetHomePageEntrance()
    {
        // Called only from the initial packet callback, before any buttons are wired.
        m_isHomePageEntrance = true;
    }
    /// <summary> 一切都更新完才能處理這邊請在發封包回來之後在呼叫 </summary>
    public bool IsHomePageEntrance()
    {
        // False until the initial home packet has returned. After that it stays true for this
        // view's lifetime.
        return m_isHomePageEntrance;
    }

    /// <summary>放在 UI Init Finish 的地方，在Recharge之前的 </summary>
    private void ReceivePacketCallBack()
    {
        // Registered through SetAfterTeachingFlow in LoadSence. It hides the NewIAP timer first
        // and shows it again only when close id 41 is not recorded for the player.
        m_NewIap_TimeText.SetActive(false);

        NewIAPModule NewIAPMod = Singleton<NewIAPModule>.Ins;
        var abc = Singleton<PlayerModule>.Ins.CheckNewPlayerActivityHomePageBtnCloseIDExist(41);
        if (!abc)
        {
            // The deposit list is fetched only when it exists but is empty. A null list takes the
            // else branch and shows the timer without a fetch. Every branch ends in
            // SetHomeBannerOrOther.
            if (NewIAPMod.NewIAPDepositDataList != null && NewIAPMod.NewIAPDepositDataList.Count <= 0)
            {
                StartCoroutine(NewIAPMod.GetNewIAPDepositDataList(() =>
                {
                    m_NewIap_TimeText.SetActive(true);
                    SetHomeBannerOrOther();
                }));
            }
            else
            {
                m_NewIap_TimeText.SetActive(true);
                SetHomeBannerOrOther();
            }
        }
        else
        {
            SetHomeBannerOrOther();
        }

    }

    void SetHomeBannerOrOther()
    {
        // Runs as a coroutine so the banner setup starts one frame later.
        StartCoroutine(SetHomeBannerOrOtherDelay());
    }

    IEnumerator SetHomeBannerOrOtherDelay()
    {
        // Waits one frame so the banner is set up after the current frame's UI changes.
        yield return null;

        // Chain order: the banner refreshes, then the goddess wish pool syncs, then the pending
        // IAP callback runs. Only after that do the broadcast, VIP level-up and warning dialogue
        // appear.
        SetupActivityBanner(() =>
        {
            /// 一定要在最後打 show 不然Gift_tag 會在開住 
            /// logiload 沒有顯示 vip 升級 bug
            Singleton<IAPModule>.Ins.ExecuteIapCallback(() =>
            {
                Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
                Singleton<VipModule>.Ins.ShowVipLevelUp();
                Singleton<HomeModule>.Ins.CheckWarningDialogue();
            });
        });

    }
    public override void OnEscKeyCalled()
    {
        // Shows the quit confirmation only when no full dialog is already open, so repeated Esc
        // presses do not stack dialogs. OK quits the application; cancel passes null.
        if (!Singleton<SystemDialogModule>.Ins.isShowDialogTextUIViewFull_exist())
        {
            Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false,
                GetGameText(eGameText.DialogSentence.title_system),
                GetGameText(eGameText.DialogSentence.message_close_game),
                GetGameText(eGameText.DialogSentence.btn_ok),
                GetGameText(eGameText.DialogSentence.btn_cancel),
                () => Application.Quit(), null);
        }
    }

    void Awake()
    {
        {
            // Every lookup below is by child name. A renamed prefab object makes the later uses of
            // the result fail.
            m_homeGroup = GetGOs(str_homeGroup);
            m_roleInfos = GetGOs(str_roleInfos);
            m_allBtn = GetGOs(str_allBtn);
            m_FirstIAPBtn = GetGO("NewIAP_Btn");
            ExtendFunction.SetText(GetGO(m_FirstIAPBtn.transform, "SysText"), eGameText.UIPhrase.Iap.firstIAPName);

            // Index 3 is Activity_Btn and index 25 is GiftPackageNew_Btn in str_allBtn; their
            // labels are reused as the NewIAP and gift countdowns.
            m_NewIap_TimeText = GetGO(m_allBtn[3].transform, "Title_Text");
            m_Gift_TimeText = GetGO(m_allBtn[25].transform, "TimeText");

            // Renders the canvas with the shared 2D camera; SetRole3DModel uses the same camera
            // for UIFollowTarget.uiCamera.
            GetComponent<Canvas>().worldCamera = Singleton<CameraModule>.Ins.Camera2D;
            m_roleMainModule = Singleton<RoleMainModule>.Ins;
            m_teamMoule = Singleton<TeamModule>.Ins;
            m_stageModule = Singleton<StageModule>.Ins;
            m_homeModule = Singleton<HomeModule>.Ins;
            m_dragonModule = Singleton<DragonModule>.Ins;
            m_activityModule = Singleton<ActivityModule>.Ins;
            RoleMain iRole;

            // The clicked role defaults to the first member of the PVE team in use, or of the PVE1
            // team when none is in use. Index [0] assumes the team has at least one member.
            if (m_teamMoule.GetPVE_InUseTeam() == null)
            {
                iRole = m_roleMainModule.GetRoleBySerialID(m_teamMoule.GetTeam(TeamType.PVE1).GetAllMemberID()[0]);
            }
            else
            {
                iRole = m_roleMainModule.GetRoleBySerialID(m_teamMoule.GetPVE_InUseTeam().GetAllMemberID()[0]);
            }
            Singleton<UIPreferecneModule>.Ins.setClickRoleMainData(iRole);


            #region LeftBigBtn
            {
                // The left group holds three BgRoots, each with an ImgRoot. Slot 0 is Img1 under
                // BgRoot1, and slots 1 and 2 are the Img2 objects under BgRoot2 and BgRoot3. Only
                // the ImgRoots of BgRoot1 and BgRoot2 are kept for re-pairing.
                GameObject LeftBtnGroup = GetGO("Left");
                m_LeftGroupBtn = GetGO(LeftBtnGroup.transform, "BtnChange");
                m_LeftAnimator = LeftBtnGroup.GetComponent<Animator>();
                GameObject BgRoot01 = GetGO(LeftBtnGroup.transform, "BgRoot1");
                GameObject BgRoot02 = GetGO(LeftBtnGroup.transform, "BgRoot2");
                GameObject BgRoot03 = GetGO(LeftBtnGroup.transform, "BgRoot3");
                m_BgRoot01 = GetGO(BgRoot01.transform, "ImgRoot");
                m_BgRoot02 = GetGO(BgRoot02.transform, "ImgRoot");
                GameObject BgRoot03_Img = GetGO(BgRoot03.transform, "ImgRoot");
                m_LeftImgRoot[0] = GetGO(m_BgRoot01.transform, "Img1");
                m_LeftImgRoot[1] = GetGO(m_BgRoot02.transform, "Img2");
                m_LeftImgRoot[2] = GetGO(BgRoot03_Img.transform, "Img2");
            }
            #endregion 

            #region RightBigBtn
            {
                GameObject RightBtnGroup = GetGO("Right");
                m_RightGroupBtn = GetGO(RightBtnGroup.transform, "ButtonChange");
                m_RightAnimator = RightBtnGroup.GetComponent<Animator>();
                // Root1 (under BtnTurnGo) and Root2 (under BtnTurnCome) are the two animated
                // roots. Roots 3 and 4 only supply the page groups and slots for the third and
                // fourth pages.
                m_RightRootGO01 = GetGO("BtnTurnGo").transform.Find("Root1/Turn1Root").gameObject;
                m_RightRootGO02 = GetGO("BtnTurnCome").transform.Find("Root2/Turn1Root").gameObject;
                m_RightBtnGroup01 = GetGO(m_RightRootGO01.transform, "Turn1");
                m_RightBtnGroup02 = GetGO(m_RightRootGO02.transform, "Turn1");
                m_RightBtnGroup03 = GetGO(GetGO("BtnTurnCome2").transform.Find("Root3/Turn1Root").transform, "Turn1");
                m_RightBtnGroup04 = GetGO(GetGO("BtnTurnCome3").transform.Find("Root4/Turn1Root").transform, "Turn1");

                m_RightLocationGO01 = GetGOs(m_RightRootGO01.transform, m_RightLocationText);
                m_RightLocationGO02 = GetGOs(m_RightRootGO02.transform, m_RightLocationText);
                m_RightLocationGO03 = GetGOs(GetGO("BtnTurnCome2").transform.Find("Root3/Turn1Root").transform, m_RightLocationText);
                m_RightLocationGO04 = GetGOs(GetGO("BtnTurnCome3").transform.Find("Root4/Turn1Root").transform, m_RightLocationText);
            }
            #endregion 

            // The left toggle passes the int 0 and "-1" to the shared click helper;
            // OnLeftChangeBtnLogic ignores the int.
            m_LeftGroupBtn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, OnLeftChangeBtnLogic, "-1");
            m_RightGroupBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = OnRightChangeBtnLogic;

            //順藤摸瓜獲得 索引 ＝＝ 動態顯示Lock時間資訊用
            {
                // GetHashCode on the enum yields its numeric value here, so it indexes m_allBtn
                // the same way the (int) casts elsewhere do. SetRightAllBtnStatic repeats these
                // calls so lock times stay current.
                m_allBtn[eHomeSystemBtn.Btn_DragonTreasure.GetHashCode()].GetComponent<LockSprite>().SetLockStatus(eSystemIDData.Treasure);
                m_allBtn[eHomeSystemBtn.Btn_Alliance.GetHashCode()].GetComponent<LockSprite>().SetLockStatus(eSystemIDData.Alliance);
                m_allBtn[eHomeSystemBtn.Btn_ActivitySection.GetHashCode()].GetComponent<LockSprite>().SetLockStatus(eSystemIDData.ActivitySection);
            }


            #region Specific time
            {
                // Indices 21, 19 and 18 are Dragon_Btn, Carnival_Btn and NewbieCarnival_Btn. Each
                // one gets a countdown label and a receive label that share the reward_get text.
                m_Dragon_TimeText = GetGO(m_allBtn[21].transform, "Time_Text");
                m_Dragon_ReceiveText = GetGO(m_allBtn[21].transform, "Receive_Text");
                ExtendFunction.SetText(m_Dragon_ReceiveText, GetGameText(eGameText.UIPhrase.DragonTreasure.reward_get));

                m_Ceremony_TimeText = GetGO(m_allBtn[19].transform, "Time_Text");
                m_Ceremony_ReceiveText = GetGO(m_allBtn[19].transform, "Receive_Text");
                ExtendFunction.SetText(m_Ceremony_ReceiveText, GetGameText(eGameText.UIPhrase.DragonTreasure.reward_get));

                m_NewCeremony_TimeText = GetGO(m_allBtn[18].transform, "Time_Text");
                m_NewCeremony_ReceiveText = GetGO(m_allBtn[18].transform, "Receive_Text");
                ExtendFunction.SetText(m_NewCeremony_ReceiveText, GetGameText(eGameText.UIPhrase.DragonTreasure.reward_get));

                // Index 26 is the GoddessWish switch container. Its inner GoddessWish_Btn is what
                // SetAllBtn wires for clicks.
                m_GoddessWish_FinishedText = GetGO(m_allBtn[26].transform, "Time_Text");
                m_GoddessWish_Btn = GetGO(m_allBtn[26].transform, "GoddessWish_Btn");
            }
            #endregion

            var BannerRoot = GetGO("Scroller");

            // Adds the banner controller only when the prefab lacks one; SetupActivityBanner
            // repeats the same check before refreshing it.
            ActivityArea_Banner_AutoController banner = BannerRoot.GetComponent<ActivityArea_Banner_AutoController>();
            if (banner == null)
            {
                banner = BannerRoot.AddComponent<ActivityArea_Banner_AutoController>();
            }

            // On the iPhoneX layout the top banner shrinks to 80%, and every button's sizeDelta
            // becomes 85% of its current rect. For example, a 200x100 button becomes 170x85.
            if (TeldatiaDefineStatic.IsiPhoneXMode)
            {
                var bg = GetGO("BannerTop");
                if (bg != null)
                {
                    bg.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                }
                float iip = 0.85f;
                float iip_height = 0.85f;

                for (int i = 0; i < m_allBtn.Length; i++)
                {
                    float _width = m_allBtn[i].GetComponent<RectTransform>().rect.width * iip;
                    float _height = m_allBtn[i].GetComponent<RectTransform>().rect.height * iip_height;
                    m_allBtn[i].GetComponent<RectTransform>().sizeDelta = new Vector2(_width, _height);
                }

            }

            // Astrolabe_Btn (index 29) is hidden. Because it was just deactivated, the block below
            // runs on every Awake.
            m_allBtn[29].SetActive(false);
            if (!m_allBtn[29].activeSelf)
            {
                // Clones the Home_AchievementBtn template into the IconOffset4 slot of the first
                // left page. It then wires the inner button, found by the Achievement button's
                // name, to OnBtnClick with Btn_Achievement, and labels it from the SystemIDData
                // row of that system.
                var _g = Instantiate(GetGO("Home_AchievementBtn"));
                var _node = GetGO(m_LeftImgRoot[0].transform, "IconOffset4");
                _g.AddChild(_node, false);
                _g.SetActive(true);

                var btn = GetGO(_g.transform, m_allBtn[(int)eHomeSystemBtn.Btn_Achievement].name);
                btn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eHomeSystemBtn>(eHomeSystemBtn.Btn_Achievement, OnBtnClick, "-1");

                var esystemIDData = m_homeModule.GetESystemIDData(eHomeSystemBtn.Btn_Achievement);
                var data = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SystemIDData>(ExcelEnum.SystemIDData.systemID, (int)esystemIDData);
                ExtendFunction.SetText(GetGO(btn.transform, "SysText"), data.systemName);
            }
        }
    }

    /// <summary>
    /// SetHomeSendPacket waits until the global non-stack UI exists. SetActiveBtnGroup and the
    /// currency messages all go through that singleton.
    /// </summary>
    void Start()
    {
        //Start 用 產生 UIRoot底下的物件方法
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_NoneStackUI_All_UIView>("Global_NoneStackUI_All",

                ( roleGlobal ) => {

                ///玩家相關 插入singleton， 解析記得要
                //玩家資訊，貨幣值資訊 可能 不需要 softreset 
                Singleton<Global_NoneStackUI_All_UIView>.InsertSingletonFromHierarchy<Global_NoneStackUI_All_UIView>();

                //回到Home頁時 避免有多個自己
                Singleton<Home_UIView>.InsertSingletonFromHierarchy<Home_UIView>();

                //顯示ui元件
                Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency,
                    eCurrencyType.Coin,
                    eCurrencyType.Diamond,
                    eCurrencyType.Energy);


                SetHomeSendPacket();

            });

        }

    }

    void Update()
    {

        // Every countdown label is redrawn each frame from server time.
        SetTimeText();
    }

    void SetTimeText()
    {
        #region NewIap
        {
            // The NewIAP timer hides itself once the remaining time reaches exactly TimeSpan.Zero.
            // After that this block is skipped until the label is shown again.
            if (m_NewIap_TimeText != null && m_NewIap_TimeText.activeSelf)
            {
                var time = Singleton<NewIAPModule>.Ins.GetTime_NewIAPOver();
                ExtendFunction.SetText(m_NewIap_TimeText, Singleton<NewIAPModule>.Ins.GetStr_CountdownTime_Home(time));

                if(time == TimeSpan.Zero)
                {
                    m_NewIap_TimeText.SetActive(false);
                }
            }
        }
        #endregion 

        /// Ceremony 活動離開時間
        if (m_Ceremony_TimeText != null && m_Ceremony_TimeText.activeSelf)
        {
            // Carnival end time, converted from the server's long format. Only Hours, Minutes and
            // Seconds are formatted, so a remaining time of 1 day 2:03:04 would read 2, 3, 4.
            // SetShowTimeText shows this label only when less than one day remains.
            int _id = 24;
            long _time = m_activityModule.GetActivityEndTime(eActivityType.Carnival,_id);
            System.DateTime systemShowTime = Utility.ServerLongToDateTime( _time);
            TimeSpan timeSpan = systemShowTime - Singleton<TimeModule>.Ins.ServerTime;
            string _str = GetGameText(eGameText.UIPhrase.Global.formt_countdown_time);
            if (systemShowTime >= Singleton<TimeModule>.Ins.ServerTime)
            {
                ExtendFunction.SetText(m_Ceremony_TimeText, String.Format(_str, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds));
            }
            else
            {
                // Once the end time has passed, the receive label replaces the countdown. Because
                // the countdown is now inactive, this block stops running.
                m_Ceremony_ReceiveText.SetActive(true);
                m_Ceremony_TimeText.SetActive(false);
            }
        }

        /// NewCeremony 活動離開時間
        if (m_NewCeremony_TimeText != null && m_NewCeremony_TimeText.activeSelf)
        {
            int _id = 24;
            // Same handling as the Carnival block but for NewCarnival, with the same id 24 and the
            // same formatting.
            long _time = m_activityModule.GetActivityEndTime(eActivityType.NewCarnival,_id);
            System.DateTime systemShowTime = Utility.ServerLongToDateTime(_time);
            TimeSpan timeSpan = systemShowTime - Singleton<TimeModule>.Ins.ServerTime;
            string _str = GetGameText(eGameText.UIPhrase.Global.formt_countdown_time);
            if (systemShowTime >= Singleton<TimeModule>.Ins.ServerTime)
            {
                ExtendFunction.SetText(m_NewCeremony_TimeText, String.Format(_str, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds));
            }
            else
            {
                m_NewCeremony_ReceiveText.SetActive(true);
                m_NewCeremony_TimeText.SetActive(false);
            }
        }

        /// Dragon 活動離開時間
        if (m_Dragon_TimeText != null && m_Dragon_TimeText.activeSelf)
        {
            var _time = m_dragonModule.GetDragonActivityEndTime();
            System.DateTime systemShowTime = Utility.ServerLongToDateTime(_time);
            var timeSpan = systemShowTime - Singleton<TimeModule>.Ins.ServerTime;
            string _str = GetGameText(eGameText.UIPhrase.Global.formt_countdown_time);
            if (systemShowTime >= Singleton<TimeModule>.Ins.ServerTime)
            {
                ExtendFunction.SetText(m_Dragon_TimeText, String.Format(_str, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds));
            }
            else
            {
                // On expiry the dragon activity is also marked as extended, which SetShowTimeText
                // later reads through isExtendedState.
                m_dragonModule.SetExtendedState(true);
                m_Dragon_ReceiveText.SetActive(true);
                m_Dragon_TimeText.SetActive(false);
            }
        }

        #region MakeGift Timer

        // Gated on the gift button being active rather than on the label itself. The
        // second-promote countdown takes precedence over the normal countdown, and when neither
        // applies the label shows the "close" text.
        if (m_Gift_TimeText != null && m_allBtn[25].activeSelf)
        {
            if (Singleton<RecommendModule>.Ins.IsSecondPromoteState())
            {
                m_Gift_TimeText.SetActive(true);
                string _str = GetGameText(eGameText.UIPhrase.Global.formt_countdown_time);

                TimeSpan _timer = Singleton<RecommendModule>.Ins.IsSecondPromoteTimeSpan();
                string _caption = String.Format(_str, _timer.Hours, _timer.Minutes, _timer.Seconds);
                ExtendFunction.SetText(m_Gift_TimeText, _caption);
            }
            else if (Singleton<RecommendModule>.Ins.IsNormalCountDownState())
            { //常規的才使用
                m_Gift_TimeText.SetActive(true);
                string _str = GetGameText(eGameText.UIPhrase.Global.formt_countdown_time);

                TimeSpan _timer = Singleton<RecommendModule>.Ins.IsNormalCountDownTimeSpan();
                string _caption = String.Format(_str, _timer.Hours, _timer.Minutes, _timer.Seconds);
                ExtendFunction.SetText(m_Gift_TimeText, _caption);
            }
            else
            {
                ExtendFunction.SetText(m_Gift_TimeText, GetGameText(eGameText.UIPhrase.GiftPackageUI.close));
            }
        }

        #endregion

        // 女神許願自然結束倒數(實際可以許願的倒數是在awaken of wish的end time，這邊的倒數是指整個系統結束的時間)
        if (Singleton<GoddessWishPoolModule>.isSingletonExist() && m_GoddessWish_FinishedText != null && m_allBtn[26].activeInHierarchy)
        {
            DateTime ActivityEndTime = Singleton<GoddessWishPoolModule>.Ins.endTime;
            TimeSpan TimeLeft = ActivityEndTime - Singleton<TimeModule>.Ins.ServerTime;
            if (TimeLeft.TotalSeconds > 0)
            {
                // With a day or more left, only the day count is shown; for example, 2 days 5
                // hours shows the day-only text with 2. Under a day, hours, minutes and seconds
                // are shown.
                if (TimeLeft.Days >= 1)
                {
                    ExtendFunction.SetText(m_GoddessWish_FinishedText, GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_last_day_only, TimeLeft.Days));
                }
                else
                {
                    ExtendFunction.SetText(m_GoddessWish_FinishedText, GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_last_time, TimeLeft.Hours, TimeLeft.Minutes, TimeLeft.Seconds));
                }
            }
            else
            {
                // After expiry this rebuilds the right icon list on every frame for as long as
                // button 26 stays active in the hierarchy.
                SetRightAllBtnStatic();  //直接結束的話重新讓所有按鈕隱藏起來
            }
        }
    }

    /// <summary> 第一次進入初始化按鈕 後續有系統動態增加在 </summary>
    void SetRightAllBtnStatic()
    {
        #region Clear
        if (m_RightBtnList.Count > 0)
        {
            m_RightBtnList.Clear();
        }
        #endregion
        List<HomeRightIconGroup> data = new List<HomeRightIconGroup>();
        //生命時間資訊
        {
            // Refreshes the lock/unlock status of three buttons each time the list is rebuilt, not
            // only in Awake.
            m_allBtn[eHomeSystemBtn.Btn_DragonTreasure.GetHashCode()].GetComponent<LockSprite>().SetLockStatus(eSystemIDData.Treasure);
            m_allBtn[eHomeSystemBtn.Btn_Alliance.GetHashCode()].GetComponent<LockSprite>().SetLockStatus(eSystemIDData.Alliance);
            m_allBtn[eHomeSystemBtn.Btn_ActivitySection.GetHashCode()].GetComponent<LockSprite>().SetLockStatus(eSystemIDData.ActivitySection);
        }


        data.Add(m_homeModule.GetIconGroupData(eHomeSystemBtn.Btn_Store, m_allBtn[(int)(eHomeSystemBtn.Btn_Store)]));
        data.Add(m_homeModule.GetIconGroupData(eHomeSystemBtn.Btn_Ranking, m_allBtn[(int)(eHomeSystemBtn.Btn_Ranking)]));
        data.Add(m_homeModule.GetIconGroupData(eHomeSystemBtn.Btn_DrawCard, m_allBtn[(int)(eHomeSystemBtn.Btn_DrawCard)]));
        data.Add(m_homeModule.GetIconGroupData(eHomeSystemBtn.Btn_Eat, m_allBtn[(int)(eHomeSystemBtn.Btn_Eat)]));

        // VIP visibility comes straight from the project setting, and the icon is listed only when
        // visible.
        m_allBtn[(int)eHomeSystemBtn.Btn_Vip].SetActive(RPS_ProjectSettings.Get_VipState);
        if (m_allBtn[(int)eHomeSystemBtn.Btn_Vip].activeSelf)
        {
            data.Add(m_homeModule.GetIconGroupData(eHomeSystemBtn.Btn_Vip, m_allBtn[(int)(eHomeSystemBtn.Btn_Vip)]));
        }

        // Indices 22 and 24 are always hidden here and never enter the right list.
        m_allBtn[22].SetActive(false);
        m_allBtn[24].SetActive(false);

        if (RPS_ProjectSettings.Get_IAPState)
        {
            // The three IAP entries are mutually exclusive and all use the Btn_IAPStore key. In a
            // promote or countdown state the SecondPromoteGift object is listed. Otherwise the
            // first-IAP button is listed while PlayerPrefs "isFirstIAP" is 0, and the normal IAP
            // store button after that.
            if (Singleton<RecommendModule>.Ins.IsSecondPromoteState() || Singleton<RecommendModule>.Ins.IsNormalCountDownState())
            {
                data.Add(m_homeModule.GetIconGroupData(eHomeSystemBtn.Btn_IAPStore, m_allBtn[(int)eHomeSystemBtn.Btn_SecondPromoteGift]));
                m_allBtn[(int)eHomeSystemBtn.Btn_SecondPromoteGift].SetActive(true);
                m_FirstIAPBtn.SetActive(false);
                m_allBtn[(int)eHomeSystemBtn.Btn_IAPStore].SetActive(false);

                // The label defaults to the gift homeBtnName text and switches to
                // push_gift_package in the normal countdown state.
                string _name = GetGameText(eGameText.UIPhrase.GiftPackageUI.homeBtnName);
                if (Singleton<RecommendModule>.Ins.IsNormalCountDownState())
                {
                    _name = GetGameText(eGameText.UIPhrase.GiftPackageUI.push_gift_package);
                }
                ExtendFunction.SetText(GetGO(m_allBtn[(int)eHomeSystemBtn.Btn_SecondPromoteGift].transform, "SysText"), _name);
            }
            else
            {
                LoginReWardModule loginReward = Singleton<LoginReWardModule>.Ins;
                if (Singleton<PlayerPrefsModule>.Ins.GetInt("isFirstIAP", 0) == 0)
                {
                    data.Add(m_homeModule.GetIconGroupData(eHomeSystemBtn.Btn_IAPStore, m_FirstIAPBtn));
                    m_FirstIAPBtn.SetActive(true);
                    m_allBtn[(int)eHomeSystemBtn.Btn_IAPStore].SetActive(false);
                    m_allBtn[(int)eHomeSystemBtn.Btn_SecondPromoteGift].SetActive(false);
                }
                else
                {
                    data.Add(m_homeModule.GetIconGroupData(eHomeSystemBtn.Btn_IAPStore, m_allBtn[(int)(eHomeSystemBtn.Btn_IAPStore)]));
                    m_allBtn[(int)eHomeSystemBtn.Btn_IAPStore].SetActive(true);
                    m_FirstIAPBtn.SetActive(false);
                    m_allBtn[(int)eHomeSystemBtn.Btn_SecondPromoteGift].SetActive(false);
                }
            }
        }
        else
        {
            m_allBtn[(int)eHomeSystemBtn.Btn_SecondPromoteGift].SetActive(false);
            m_FirstIAPBtn.SetActive(false);
            m_allBtn[(int)eHomeSystemBtn.Btn_IAPStore].SetActive(false);
        }


        // Passing false checks whether the system is open, presumably without showing a lock
        // message (OnBtnClick passes true for clicks).
        if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.Activity, false))
        {
            m_allBtn[(int)eHomeSystemBtn.Btn_Activity].SetActive(true);
            data.Add(m_homeModule.GetIconGroupData(eHomeSystemBtn.Btn_Activity, m_allBtn[(int)(eHomeSystemBtn.Btn_Activity)]));
        }
        else
        {
            m_allBtn[(int)eHomeSystemBtn.Btn_Activity].SetActive(false);
        }

        if (Singleton<GoddessWishPoolModule>.Ins.HasWishActivity())
        {
            m_allBtn[(int)eHomeSystemBtn.Btn_GoddessWishPool].SetActive(true);
            data.Add(m_homeModule.GetIconGroupData(eHomeSystemBtn.Btn_GoddessWishPool, m_allBtn[(int)(eHomeSystemBtn.Btn_GoddessWishPool)]));
        }
        else
        {
            m_allBtn[(int)eHomeSystemBtn.Btn_GoddessWishPool].SetActive(false);
        }

        // HomeModule decides whether each activity button is shown and listed, using the shared
        // data list and m_allBtn.
        m_homeModule.CheckShowInHomeBtn(data, eActivityType.NewCarnival, eHomeSystemBtn.Btn_NewbieCeremony, m_allBtn);
        m_homeModule.CheckShowInHomeBtn(data, eActivityType.Carnival, eHomeSystemBtn.Btn_Ceremony, m_allBtn);
        m_homeModule.CheckShowInHomeBtn(data, eActivityType.DragonTreasure, eHomeSystemBtn.Btn_DragonTreasure, m_allBtn);

        if (m_allBtn[19].activeSelf)
        {
            // The Carnival button's title comes from CeremonyData, keyed by the number of system
            // activity type 102.
            int _id = m_activityModule.getSystemActivitiesTypeData(102).number;
            var datas = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<CeremonyData>(ExcelEnum.CeremonyData.ceremonyID, _id);
            ExtendFunction.SetText(GetGO(m_allBtn[19].transform, "SysText"), datas.ceremonyTitle);
        }

        // Label visibility is set before sorting; it only depends on which activity buttons are
        // active.
        SetShowTimeText();
        // Icons are placed in the order the module returns.
        m_RightBtnList.AddRange(m_homeModule.GetOnSortIconGroup(data));

        if (m_RightBtnList.Count <= OnePageCount)
        {
            m_RightGroupBtn.SetActive(false);
        }
        else
        {
            m_RightGroupBtn.SetActive(true);
        }

        if (m_RightBtnList.Count > 0)
        {
            bool iRedDot = false;
            for (int i = 0; i < m_RightBtnList.Count; i++)
            {
                // Item i goes to page i / 4 and slot i % 4. For example, i = 5 lands in slot 1 of
                // GO01, the second page. Items at index 16 or later are not placed.
                int iAdd = i % 4;
                if (i < 4) m_RightBtnList[i].IconGO.AddChild(m_RightLocationGO02[iAdd], false);
                if (i >= 4 && i < 8) m_RightBtnList[i].IconGO.AddChild(m_RightLocationGO01[iAdd], false);
                if (i >= 8 && i < 12) m_RightBtnList[i].IconGO.AddChild(m_RightLocationGO03[iAdd], false);
                if (i >= 12 && i < 16) m_RightBtnList[i].IconGO.AddChild(m_RightLocationGO04[iAdd], false);

                // Any active icon with an active NewTip marks the page toggle's red dot.
                if (m_RightBtnList[i].IconGO.activeSelf && GetGO(m_RightBtnList[i].IconGO.transform, "NewTip").activeSelf)
                {
                    iRedDot = true;
                }

                //Teaching input id 抓取 home 的 page
                if (m_RightBtnList[i].IconGO.name == str_allBtn[(int)eHomeSystemBtn.Btn_DrawCard])
                {
                    // Stores the zero-based page of the draw-card icon; an icon at i = 6 gives
                    // page 1.
                    RightTeachingPageNumber_DrawCard = i / OnePageCount;
                }

                if (m_RightBtnList[i].IconGO.name == str_allBtn[(int)eHomeSystemBtn.Btn_NewbieCeremony])
                {
                    RightTeachingPageNumber_NewbieCeremony = i / OnePageCount;
                }
            }

            // The toggle's dot is only updated when there is more than one page, since the toggle
            // is hidden otherwise.
            if (m_RightBtnList.Count > OnePageCount)
            {
                if (!iRedDot)
                {
                    GameObject refreshTip = GetGO(m_homeModule.GetSystemEntrance(eSystemIDData.Store, m_allBtn).transform, "RefreshTip");
                    GameObject refreshDragonTip = GetGO(m_homeModule.GetSystemEntrance(eSystemIDData.Treasure, m_allBtn).transform, "RefreshTip");
                    GameObject refreshDragonNewTip = GetGO(m_homeModule.GetSystemEntrance(eSystemIDData.Treasure, m_allBtn).transform, "NewText");

                    bool bRefreshExchangeTip = Singleton<ActivityModule>.Ins.getActivityOpenOrClose(7);

                    // && binds tighter than ||. The dot lights if the store refresh tip is on, or,
                    // while activity 7 is open, if the dragon entry's refresh tip or new text is
                    // on.
                    if (refreshTip.activeSelf || bRefreshExchangeTip && refreshDragonTip.activeSelf || bRefreshExchangeTip && refreshDragonNewTip.activeSelf)
                        iRedDot = true;
                }

                GetGO(m_RightGroupBtn.transform, "NewTip").SetActive(iRedDot);
            }
        }
    }

    /// <summary> 第一次進入初始化按鈕 後續有系統動態增加在 </summary>
    void SetShowTimeText()
    {

        ///設定活動大禮包 時間 是否顯示  %
        if (m_allBtn[19].activeSelf)
        {
            int _id = 24;
            long time = m_activityModule.GetActivityEndTime(eActivityType.Carnival, _id);

            // The ceremony's extended state is derived from its end time, and it alone decides
            // whether the receive label is visible.
            bool bRe = m_activityModule.GetCeremonyExtendedState(time);
            m_Ceremony_ReceiveText.SetActive(bRe);

            bool iTimerTextVisible = false;

            System.DateTime systemShowTime = Utility.ServerLongToDateTime(time);
            TimeSpan timeSpan = systemShowTime - Singleton<TimeModule>.Ins.ServerTime;


            if (!bRe && systemShowTime >= Singleton<TimeModule>.Ins.ServerTime && timeSpan.Days < 1)
            {
                iTimerTextVisible = true;
            }
            m_Ceremony_TimeText.SetActive(iTimerTextVisible);
        }

        if (m_allBtn[18].activeSelf)//new Ceremony
        {
            int _id = 24;
            long time = m_activityModule.GetActivityEndTime(eActivityType.NewCarnival, _id);

            bool bRe = m_activityModule.GetCeremonyExtendedState(time);
            m_NewCeremony_ReceiveText.SetActive(bRe);

            bool iTimerTextVisible = false;

            System.DateTime systemShowTime = Utility.ServerLongToDateTime(time);
            TimeSpan timeSpan = systemShowTime - Singleton<TimeModule>.Ins.ServerTime;


            if (!bRe && systemShowTime >= Singleton<TimeModule>.Ins.ServerTime && timeSpan.Days < 1)
            {
                iTimerTextVisible = true;
            }
            m_NewCeremony_TimeText.SetActive(iTimerTextVisible);
        }

        ///設定活動大禮包 時間 是否顯示  %
        if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.Treasure, false) && m_allBtn[21].activeSelf)
        {
            // Recomputes the dragon's extended state before reading it. This only happens while
            // the Treasure system is open and the dragon button is active.
            m_dragonModule.SetExtendedState(m_dragonModule.checkExtendedState());
            m_Dragon_ReceiveText.SetActive(m_dragonModule.isExtendedState);
            bool iTimerTextVisible = false;

            System.DateTime systemShowTime = Utility.ServerLongToDateTime(m_dragonModule.GetDragonActivityEndTime());
            TimeSpan timeSpan = systemShowTime - Singleton<TimeModule>.Ins.ServerTime;

            if (m_dragonModule.isExtendedState == false && systemShowTime >= Singleton<TimeModule>.Ins.ServerTime && timeSpan.Days < 1)
            {
                iTimerTextVisible = true;
            }
            m_Dragon_TimeText.SetActive(iTimerTextVisible);
        }
    }

    /// <summary> This is Use First Time Enter Home Scene Or Return Home Scene Function </summary>
    void SetHomeScene(System.Action iUIInitEnd = null)
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);

        if (m_stageModule.IsGetLastSection)
        {
            LoadSence(iUIInitEnd);
        }
        else
        { //第一次進入時
            // On the first call the section is requested, and scene loading waits for the reply.
            m_stageModule.SyncGetLastSection(() =>
            {
                LoadSence(iUIInitEnd);
            });
        }
    }

    /// <summary>
    /// Without a callback, the teaching-flow steps are registered immediately. With a callback they
    /// are registered only after the callback runs inside AfterLoadScene.
    /// </summary>
    void LoadSence(System.Action iUIInitEnd)
    {///第一次進入有請求東西不用重複發封包

        if (iUIInitEnd == null)
        {
            Singleton<HomeModule>.Ins.SetAfterTeachingFlow(this.ReceivePacketCallBack, this.SetLeftChangeBtnPageAlliance,
    this.SetDrawCardBtnPage, this.SetNewbieCeremonyBtnPage);
        }

        // After the background scene is available: activate home_hero and its camera, collect the
        // five hero roots from the hero prefab, and spawn the team models. Only then is loading
        // closed or iUIInitEnd run, and the 2D camera enabled.
        Action AfterLoadScene = () => {

            GameObject scene = GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "home_hero");
            scene.SetActive(true);
            GetGO(scene.transform, "camera_root").SetActive(true);
            // m_homeHeroRoot must already have been created by SetAllBtn at this point.
            m_role3DModleRoots = GetGOs(m_homeHeroRoot.transform, "hero_01", "hero_02", "hero_03", "hero_04", "hero_05");
            SetAllRole(() =>
            {
                Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);

                if (iUIInitEnd == null)
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                }
                else
                {//回傳封包 回到home scene 時起作用
                    iUIInitEnd();
                    Singleton<HomeModule>.Ins.SetAfterTeachingFlow(this.ReceivePacketCallBack, this.SetLeftChangeBtnPageAlliance,
                        this.SetDrawCardBtnPage, this.SetNewbieCeremonyBtnPage);
                }

                Singleton<CameraModule>.Ins.Camera2D.enabled = true;
            });
        };

        ///這塊是 第一次進來的地方
        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene == null)
        {
            // The home background is the map of the last stage section.
            m_Last_SceneName = m_stageModule.lastSection.mapAssetID;
            // Teaching step 890000101 decides the path. When it can no longer trigger, the
            // background scene is loaded. When it can trigger, no scene is loaded and this call
            // only finishes the flow.
            if(!Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000101))
            {
                Action<GameObject> _OnSceneObjCreated = (_go) => {
                    // The loaded scene object becomes the shared home background, so later entries
                    // skip loading and go straight to AfterLoadScene.
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene = _go;
                    Singleton<UIPreferecneModule>.Ins.FirstTimeEnterHome_HomeScene = false;
                    AfterLoadScene();
                };

                //Normal
                {
                    /// 第一次進入地圖音樂
                    Singleton<SoundModule>.Ins.PlayBGM("HomeBGM");

                    Singleton<SceneModule>.Ins.LoadLevel(m_Last_SceneName, _OnSceneObjCreated);
                }

            }
            else
            {/// 血量為 0載入Stage_Forest 第一次打遊戲進來的狀態
                
                if (iUIInitEnd == null)
                {
                    // The tutorial PVE flag is consumed here; while it is set, the loading view is
                    // left open.
                    if(Login_Main_serverlist_UIView.isClickPVE_ForTutorialBtn)
                    {
                        Login_Main_serverlist_UIView.isClickPVE_ForTutorialBtn = false;
                    }else
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                    }
            }
                else
                {
                    iUIInitEnd();
                }
            }

            return;
        }

        // The scene already exists, so models are rebuilt directly, or the call only finishes when
        // teaching step 890000101 can still trigger.
        if (!Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000101))
        {
            AfterLoadScene();
        }
        else
        {
            if (iUIInitEnd == null)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }

            else
            {
                iUIInitEnd();
            }
        }
    }

    public void OpenHomeInfoObjs()
    {
        // Requires CurrentHomeBGScene to be non-null. It turns on the scene camera and shows
        // player info, models and every button group.
        GameObject scene = GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "home_hero");

        GetGO(scene.transform, "camera_root").SetActive(true);

        SetActiveBtnGroup(true, true, true);
    }

    public void OpenHomeCamera()
    {
        // Activates the home_hero object only; camera_root is left as it is.
        GameObject scene = GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "home_hero");
        scene.SetActive(true);
    }

    /// <summary> 關閉 家的UI介面 Payment的時候會用 </summary>
    public void CloseHomeInfoObjs()
    {
        // Hides player info, models and every button group.
        SetActiveBtnGroup(false, false, false);
    }

    /// <summary> 給 icon btn 啟動時 用的 判斷狀態給他 bool </summary>
    public void CloseHome3D_FunObjs()
    {
        // Keeps player info but hides the models and every button group.
        SetActiveBtnGroup(true, false, false);
    }

    /// <summary> 只顯示 上面的資訊及 模型 功能 故意多打一個多一個可讀性 </summary>
    public void CloseInfo_ExceptModel()
    {
        // Keeps the models and role info but hides player info and the buttons.
        SetActiveBtnGroup(false, true, false);
    }

    /// <summary>
    /// Shared click handler; the bool argument is ignored. Stage, Store, IAPStore, Vip and
    /// ActivitySection open the loading view with its second flag set. The view is closed either
    /// when the system is locked or in the callback that opens the target UI.
    /// </summary>
    void OnBtnClick(bool iBtnStatus, eHomeSystemBtn iEnumOnClick)
    {
        if (iEnumOnClick == eHomeSystemBtn.Btn_Stage || iEnumOnClick == eHomeSystemBtn.Btn_Store || iEnumOnClick == eHomeSystemBtn.Btn_IAPStore || iEnumOnClick == eHomeSystemBtn.Btn_Vip || iEnumOnClick == eHomeSystemBtn.Btn_ActivitySection)
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, true);
        }
        else
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
        }

        // The true argument makes this an interactive check. A locked system closes the loading
        // view and does nothing else.
        if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(m_homeModule.GetESystemIDData(iEnumOnClick), true) == false)
        {
            Singleton<LoadingViewModule>.Ins.Loading(false);
            return;
        }

        // Close chat
        {
            // Chat is closed before any system UI opens.
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseChat);
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);
        }

        switch(iEnumOnClick)
        {
            case eHomeSystemBtn.Btn_Goddess:
                Singleton<SoundModule>.Ins.PlaySE("28_EnterRightSide",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Goddess,(iMain) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_IAPStore:
                Singleton<SoundModule>.Ins.PlaySE("28_EnterRightSide",string.Empty);
                // The IAP store is told whether the first-IAP variant of the button is the one
                // currently shown.
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.IAPStore,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); }, m_FirstIAPBtn.activeSelf);
                break;
            case eHomeSystemBtn.Btn_Vip:
                Singleton<SoundModule>.Ins.PlaySE("28_EnterRightSide",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Vip,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_Activity:
                Singleton<SoundModule>.Ins.PlaySE("33_Benefits",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Activity,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_Ranking:
                Singleton<SoundModule>.Ins.PlaySE("35_Ranking",string.Empty);
                // This callback does not close the loading view.
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Ranking,(iMainUI) => { });
                break;
            case eHomeSystemBtn.Btn_GoddessWishPool:
                Singleton<SoundModule>.Ins.PlaySE("28_EnterRightSide", string.Empty);
                Singleton<GoddessWishPoolModule>.Ins.OpenGoddessWishPoolWindow(() => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_Mail:
                Singleton<SoundModule>.Ins.PlaySE("38_Mailbox",string.Empty);
                // Mail opens without closing the loading view here and hides every home group
                // itself.
                Singleton<MailNetWorkModule>.Ins.OpenMailUI();
                SetActiveBtnGroup(false, false, false);
                break;
            case eHomeSystemBtn.Btn_Friend:
                Singleton<SoundModule>.Ins.PlaySE("39_Friends",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Friend,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_FB:
                Singleton<SoundModule>.Ins.PlaySE("40_Notice",string.Empty);
                //WebPlacard_MainUI FB
                if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                    Singleton<BrabevelModule>.Ins.OpenBrabevelEventPanel();
                }
                else
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<WebPlacard_MainUI>("Placard_MainUI",
                        (iWebPlacard) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                }


                break;
            case eHomeSystemBtn.Btn_Role:
                Singleton<SoundModule>.Ins.PlaySE("21_EnterRole",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.RoleMain,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_DrawCard:
                Singleton<SoundModule>.Ins.PlaySE("24_EnterGacha",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.DrawCard,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_Store:
                Singleton<SoundModule>.Ins.PlaySE("34_Store",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Store,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_Mission:
                Singleton<SoundModule>.Ins.PlaySE("23_EnterQuest",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.DailyMission,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_Achievement:
                Singleton<SoundModule>.Ins.PlaySE("30_achievement",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Achievement,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_Backpack:
                Singleton<SoundModule>.Ins.PlaySE("22_EnterBag",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Backpack,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_Alliance:
                Singleton<SoundModule>.Ins.PlaySE("29_Alliance",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Alliance,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_Coliseum:
                Singleton<SoundModule>.Ins.PlaySE("37_Combat",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Coliseum,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_Stage:
                Singleton<SoundModule>.Ins.PlaySE("36_Adventure",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Adventure,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_NewbieCeremony:
                Singleton<SoundModule>.Ins.PlaySE("32_Ceremony",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.NewbieCeremony,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_Ceremony:
                Singleton<SoundModule>.Ins.PlaySE("32_Ceremony",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Ceremony,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_Training:
                Singleton<SoundModule>.Ins.PlaySE("25_EnterTraining",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Traning,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false);});
                break;
            case eHomeSystemBtn.Btn_DragonTreasure:
                Singleton<SoundModule>.Ins.PlaySE("28_EnterRightSide",string.Empty);
                // Three steps in sequence: request the server-wide CP list, then exchange list 1,
                // then create the dragon UI. The Treasure button is marked as opened and loading
                // closes only once the UI exists.
                Singleton<DragonNetWorkModule>.Ins.RequestWholeServerCPList(()=>  {
                    Singleton<DragonNetWorkModule>.Ins.RequestGetExchangeList(1, () => {
                        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<DragonMain_UIView>("ActivityDragon",(iDragon) =>
                        {
                            Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.Treasure, eHaveState.HaveOpen);
                            Singleton<LoadingViewModule>.Ins.Loading(false);
                        });
                    });
                });
                break;
            case eHomeSystemBtn.Btn_RoleLibrary:
                Singleton<SoundModule>.Ins.PlaySE("26_EnterRoleLibrary",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.RoleLibrary,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;
            case eHomeSystemBtn.Btn_BaHaWeb:
                Singleton<SoundModule>.Ins.PlaySE("28_EnterRightSide",string.Empty);
                string _url = "https://m.gamer.com.tw/forum/B.php?bsn=31030";
                // Opens the page with the platform's default URL handler. No UI is created, so
                // loading closes immediately.
                Application.OpenURL(_url);
                Singleton<LoadingViewModule>.Ins.Loading(false);
                break;
            case eHomeSystemBtn.Btn_SecondPromoteGift:
                Singleton<SoundModule>.Ins.PlaySE("28_EnterRightSide",string.Empty);

                // Runs only while a promote or countdown state is active; otherwise a time-up
                // dialog appears, and its OK button rebuilds the right icon list.
                if(Singleton<RecommendModule>.Ins.IsSecondPromoteState()  || 
                   Singleton<RecommendModule>.Ins.IsNormalCountDownState()  ){


                    ///--------尋找全域設定檔--------
                    var dicRecommendData = Singleton<SettingsModule>.Ins.GetSettingsData<RecommendData>().ToList();
                    RecommendData recommendData = null;

                    ///--------尋找recommendData--------

                    if (Singleton<RecommendModule>.Ins.IsSecondPromoteState())
                    {
                        // The second-promote state uses the RecommendData row whose enumName is
                        // "ReceiveFirstIAPGift". The normal countdown uses the row whose id
                        // matches PlayerPrefs "isRecommendID", which defaults to 0.
                        recommendData = dicRecommendData.FirstOrDefault(_iData => _iData.enumName == "ReceiveFirstIAPGift");
                    }
                    else
                    {
                        recommendData = dicRecommendData.FirstOrDefault(_iData => _iData.recommendID == Singleton<PlayerPrefsModule>.Ins.GetInt("isRecommendID", 0));
                    }

                    if (recommendData == null){
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                        return;
                    }

                    var _recommendProgram = RecommendProgram.CreateBy(recommendData);
                    // Fetches the gift list and keeps only the packages in this program that can
                    // still be bought. With at least one package the Recommend window opens.
                    Singleton<GiftPackageNetModule>.Ins.Request_GetGiftListPacket(() => {

                        var _listGiftPackage = Singleton<GiftPackageNetModule>.Ins.GetList_CanBuyGiftPackageBy(_recommendProgram.GiftPackageIDs);
                        if (_listGiftPackage.Count > 0){
                            _recommendProgram.List_GiftPackage = _listGiftPackage;
                            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Recommend_UIView>("Activity_Gift_window", (iUIView) => {
                                Singleton<LoadingViewModule>.Ins.Loading(false);
                            }, _recommendProgram);
                        }
                        else{//有購買到需要清空指定的時間才是

                            // Nothing left to buy ends the promotion: either the second-promote
                            // end time is set to -1 or the countdown is reset. The right icon list
                            // is then rebuilt so the button disappears.
                            if (Singleton<RecommendModule>.Ins.IsSecondPromoteState()){
                                Singleton<RecommendModule>.Ins.IsSecondPromoteEndTime = -1;  //這裡要直接結束掉國王禮包
                            }else{
                                Singleton<RecommendModule>.Ins.ReSetCountDownEndTime();//這邊不能按照 CurrentBuy ——ID是因為 買不到東西才會到這邊要停下計數器
                            }

                            SetRightAllBtnStatic();
                            Singleton<LoadingViewModule>.Ins.Loading(false);
                        }
                        
                    });

                }else{
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                                      Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.GiftPackageUI.timeup),
                                                      SetRightAllBtnStatic);
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                }

                break;

            case eHomeSystemBtn.Btn_Compose:
                Singleton<SoundModule>.Ins.PlaySE("31_Compose",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Compose,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;

            case eHomeSystemBtn.Btn_Eat:
                Singleton<SoundModule>.Ins.PlaySE("28_EnterRightSide",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.ExtraEnergy,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;

            case eHomeSystemBtn.Btn_Astrolabe:
                Singleton<SoundModule>.Ins.PlaySE("28_EnterRightSide",string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Astrolabe,(iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;

            case eHomeSystemBtn.Btn_ActivitySection:
                Singleton<SoundModule>.Ins.PlaySE("53_EenterEvent", string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.ActivitySection, (iMainUI) => { Singleton<LoadingViewModule>.Ins.Loading(false); });
                break;

            default:
                // Buttons without a case only close the loading view opened above.
                Singleton<LoadingViewModule>.Ins.Loading(false);
                break;
        }
        
    }

    /// <summary> 第一次進入時 只打開 Top 呼叫 </summary>
    void SetActiveBtnGroup(bool iPlayerInfo, bool iRole3DModle, bool iAllBtn)
    {
        //------------角色大頭------------
        if (iPlayerInfo)
        {//------------玩家資訊--------------
            // Player info lives in the global non-stack UI, so it is toggled by message rather
            // than directly.
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetPlayerInfoActiveTrue);
        }
        else
        {
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetPlayerInfoActiveFalse);
        }

        m_homeGroup[(int)eHomeGroup.Role_InfoRoot].SetActive(iRole3DModle);

        // Hero roots exist only after the scene has loaded; before that, only the role-info group
        // is toggled.
        if (m_role3DModleRoots != null)
        {
            for (int i = 0; i < m_role3DModleRoots.Length; i++)
            {
                m_role3DModleRoots[i].SetActive(iRole3DModle);
            }
        }
        m_homeGroup[(int)eHomeGroup.Home_Top_Btn].SetActive(iAllBtn);
        m_homeGroup[(int)eHomeGroup.Home_Right_Btn].SetActive(iAllBtn);
        m_homeGroup[(int)eHomeGroup.Home_Left_Btn].SetActive(iAllBtn);
        m_homeGroup[(int)eHomeGroup.Home_Bottom_Right_Btn].SetActive(iAllBtn);
        // BannerTop follows the button groups; it is the same object scaled down in Awake on the
        // iPhoneX layout.
        GetGO("BannerTop").SetActive(iAllBtn);
    }

    #region Set Title All Role

    /// <summary> 紀錄 角色目前遍歷到的數量 </summary>
    int m_HomeViewRoleCurrentLeftCount
    {
        // Count of model loads still pending in SetAllRole.
        get { return m_HomeViewRoleCurrentLeftCount_GetSetValue; }
        // The setter runs the stored callback once, then clears it, whenever the value becomes 0.
        // Increments from 0 never hit this, so the callback fires when the last pending load
        // decrements the count. For example, three members count 1, 2, 3 and the third decrement
        // triggers it.
        set
        {
            m_HomeViewRoleCurrentLeftCount_GetSetValue = value;

            /// 算完角色數量之後，執行callback
            if (value == 0)
            {
                if (mSetAllRoleFinishCallBack != null)
                {
                    mSetAllRoleFinishCallBack();
                    mSetAllRoleFinishCallBack = null;
                }
            }
        }
    }

    /// <summary>
    /// Held between SetAllRole and the last model load; cleared after it runs so it fires at most
    /// once.
    /// </summary>
    System.Action mSetAllRoleFinishCallBack;//<<角色真的設置完畢之後，執行這個callback
    private int m_HomeViewRoleCurrentLeftCount_GetSetValue; // 紀錄 角色目前遍歷到的數量

    /// <summary>
    /// Rebuilds the home team display: clears old models, updates each role-info slot and requests
    /// a model for each valid member. iFinishCallBack runs once all requested models have loaded,
    /// at once when none were requested, and is invoked directly when there is no team.
    /// </summary>
    void SetAllRole(System.Action iFinishCallBack = null)
    {

        // Resets through the backing field so the reset itself does not fire the callback.
        m_HomeViewRoleCurrentLeftCount_GetSetValue = 0;
        mSetAllRoleFinishCallBack = iFinishCallBack;

        for (int i = 0; i < m_role3DModleRoots.Length; i++)
        {
            for (int j = 0; j < m_role3DModleRoots[i].transform.childCount; j++)
            {
                // Unity's Destroy is deferred to the end of the frame, so childCount and
                // GetChild(j) stay stable while this loop runs.
                Destroy(m_role3DModleRoots[i].transform.GetChild(j).gameObject);
            }
        }

        var iTeam = m_teamMoule.GetPVE_InUseTeam();
        int[] iSidIDs = iTeam != null ? iTeam.GetAllMemberID() : null;
        RoleMain[] roleMainTeam = iTeam != null ? iTeam.GetAllMember() : null;

        for (int i = 0; i < m_roleInfos.Length; i++)
        {
            var iRole = m_roleInfos[i].GetComponent<Home_Role>();
            // With no team in use, every slot is masked.
            if (iTeam == null)
            {
                iRole.SetAllGameObjectMask();
            }
            else
            {

                // Slots past the team size are left unchanged.
                if (i>= iSidIDs.Length)
                {
                    continue;
                }

                // A member id of -1 marks an empty team position, and its slot is masked.
                if(iSidIDs[i] == -1)
                {
                    iRole.SetAllGameObjectMask();
                }else
                {
                    var Role_Main = roleMainTeam[i];
                    // A member id with no owned RoleMain is logged and skipped without counting,
                    // so the finish callback does not wait for it.
                    if(Role_Main == null)
                    {
                        Debug.LogError("Home Hero要顯示非擁有的角色 sid："+ iSidIDs[i]);
                        continue;
                    }
                    // Counted before the request is made, so the count reflects every outstanding
                    // load.
                    m_HomeViewRoleCurrentLeftCount++;

                    iRole.OnSettingInfo(Role_Main);
                    
                    SetRole3DModel(m_role3DModleRoots[i], m_roleInfos[i], Role_Main, () =>
                    {
                        m_HomeViewRoleCurrentLeftCount--;
                    });


                }

            }

        }

        if (iTeam == null)
        {
            iFinishCallBack();
            return;
        }

        // When no model was requested, the counter never changes, so the callback runs here.
        if (m_HomeViewRoleCurrentLeftCount == 0 && mSetAllRoleFinishCallBack != null)
        {
            mSetAllRoleFinishCallBack();
            mSetAllRoleFinishCallBack = null;
        }

    }

    /// <summary>
    /// Creates the role's model at its star level, places it under the hero root and hands it to
    /// Home_Role. It then points the slot's UIFollowTarget at the model, so the UI tracks the model
    /// from the hero camera into the 2D camera, before signalling completion.
    /// </summary>
    void SetRole3DModel(GameObject iModelRoot, GameObject iRoleInfo, RoleMain iRole, System.Action iFinishCallBack)
    {
        Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(iRole.RoleModelID, iRole.StarLv, (iRole3DModel) =>
        {
            Utility.AddChild(iRole3DModel, iModelRoot, false);
            iRoleInfo.GetComponent<Home_Role>().SetModel(iRole3DModel);

            //追蹤腳色位置
            var followTarget = iRoleInfo.GetComponent<UIFollowTarget>();
            followTarget.gameCamera = GetGO(m_homeHeroRoot.transform, "camera_root/main_Camera").GetComponent<Camera>();
            followTarget.uiCamera = Singleton<CameraModule>.Ins.Camera2D;

            // The follow target is the model's UI_Root when one is set, otherwise its Head_Root.
            if (iRole3DModel.GetComponent<ActorRoots>().UI_Root != null)
            {
                followTarget.target = iRole3DModel.GetComponent<ActorRoots>().UI_Root;
            }
            else
            {
                followTarget.target = iRole3DModel.GetComponent<ActorRoots>().Head_Root;
            }

            followTarget.enabled = true;


            if (iFinishCallBack != null)
            {
                iFinishCallBack();
            }


        }, false);
    }

    #endregion 

    #region Right & Left (switch btn logic)

    /// <summary>
    /// Turns the right icon area to the next page. Page contents live in groups: page 1 in Group02,
    /// page 2 in Group01, page 3 in Group03 and page 4 in Group04, matching the slots
    /// SetRightAllBtnStatic fills. Each case pairs the current page's group with m_RightRootGO01
    /// and the next page's group with m_RightRootGO02, then the page number wraps.
    /// </summary>
    void OnRightChangeBtnLogic()
    {
        Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage",string.Empty);
        m_RightAnimator.Play("Turn", -1, 0f);
        // Number of pages, rounded up. For example, 9 icons give ceil(9 / 4.0) = 3. With 1 page or
        // more than 4, no case below applies and only the animation and page counter change.
        int RightMAXPage = Convert.ToInt16(Math.Ceiling(m_RightBtnList.Count / (OnePageCount * 1d)));
        if (RightMAXPage == 2)
        {
            switch (RightPageNumber)
            {
                case 1:
                    m_RightBtnGroup02.AddChild(m_RightRootGO01, false);
                    m_RightBtnGroup01.AddChild(m_RightRootGO02, false);
                    break;
                case 2:
                    m_RightBtnGroup01.AddChild(m_RightRootGO01, false);
                    m_RightBtnGroup02.AddChild(m_RightRootGO02, false);
                    break;
            }
        }
        else if (RightMAXPage == 3)
        {
            switch (RightPageNumber)
            {
                case 1:
                    m_RightBtnGroup02.AddChild(m_RightRootGO01, false);
                    m_RightBtnGroup01.AddChild(m_RightRootGO02, false);
                    break;
                case 2:
                    m_RightBtnGroup01.AddChild(m_RightRootGO01, false);
                    m_RightBtnGroup03.AddChild(m_RightRootGO02, false);
                    break;
                case 3:
                    m_RightBtnGroup03.AddChild(m_RightRootGO01, false);
                    m_RightBtnGroup02.AddChild(m_RightRootGO02, false);
                    break;
            }
        }
        else if (RightMAXPage == 4)
        {
            switch (RightPageNumber)
            {
                case 1:
                    m_RightBtnGroup02.AddChild(m_RightRootGO01, false);
                    m_RightBtnGroup01.AddChild(m_RightRootGO02, false);
                    break;
                case 2:
                    m_RightBtnGroup01.AddChild(m_RightRootGO01, false);
                    m_RightBtnGroup03.AddChild(m_RightRootGO02, false);
                    break;
                case 3:
                    m_RightBtnGroup03.AddChild(m_RightRootGO01, false);
                    m_RightBtnGroup04.AddChild(m_RightRootGO02, false);
                    break;
                case 4:
                    m_RightBtnGroup04.AddChild(m_RightRootGO01, false);
                    m_RightBtnGroup02.AddChild(m_RightRootGO02, false);
                    break;
            }
        }

        // Wraps to page 1 after the last page; with 3 pages the counter goes 1, 2, 3, 1.
        RightPageNumber = RightPageNumber == RightMAXPage ? 1 : RightPageNumber + 1;
    }

    /// <summary>
    /// Switches the left button page. The int argument is unused. Each case re-pairs slot images
    /// with the two ImgRoots according to the current page.
    /// </summary>
    void OnLeftChangeBtnLogic(bool ibool, int iID)
    {
        Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage",string.Empty);
        m_LeftAnimator.Play("ButtonChange2Anim", -1, 0f);

        if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
        {
            switch (LeftPageNumber)
            {
                case 1:
                    m_LeftImgRoot[1].AddChild_Stretch( m_BgRoot01 , true, false);
                    m_LeftImgRoot[0].AddChild_Stretch( m_BgRoot02 , true, false);
                    break;
                case 2:
                    m_LeftImgRoot[0].AddChild_Stretch( m_BgRoot01 , true, false);
                    m_LeftImgRoot[2].AddChild_Stretch( m_BgRoot02 , true, false);
                    break;
                case 3:
                    m_LeftImgRoot[2].AddChild_Stretch( m_BgRoot01 , true, false);
                    m_LeftImgRoot[1].AddChild_Stretch( m_BgRoot02 , true, false);
                    break;
            }
            // The CoBattle-only build cycles through all three slots (1, 2, 3, 1).
            LeftPageNumber = LeftPageNumber == m_LeftImgRoot.Length ? 1 : LeftPageNumber + 1;
        }
        else
        {
            switch (LeftPageNumber)
            {
                case 1:
                    m_LeftImgRoot[1].AddChild_Stretch(m_BgRoot01, true, false);
                    m_LeftImgRoot[0].AddChild_Stretch(m_BgRoot02, true, false);
                    break;
                case 2:
                    m_LeftImgRoot[0].AddChild_Stretch(m_BgRoot01, true, false);
                    m_LeftImgRoot[1].AddChild_Stretch(m_BgRoot02, true, false);
                    break;
            }
            // Other builds cycle through two pages (1, 2, 1).
            LeftPageNumber = LeftPageNumber == m_LeftImgRoot.Length - 1 ? 1 : LeftPageNumber + 1;
        }
    }

    /// <summary> 強制把版面設為第一版 </summary>
    void SetLeftChangeBtnPageOne()
    {
        LeftPageNumber = 1;
        m_LeftImgRoot[0].AddChild_Stretch( m_BgRoot01 , true, false);
        m_LeftImgRoot[1].AddChild_Stretch( m_BgRoot02 , true, false);
        m_LeftImgRoot[2].AddChild_Stretch( m_BgRoot01 , true, false);
    }

    /// <summary>
    /// Registered as a teaching-flow step. It applies the same pairing as the page-1 turn and
    /// records page 2 as current.
    /// </summary>
    void SetLeftChangeBtnPageAlliance()
    {
        LeftPageNumber = 2;
        m_LeftImgRoot[1].AddChild_Stretch( m_BgRoot01 , true, false); 
        m_LeftImgRoot[0].AddChild_Stretch( m_BgRoot02 , true, false);
        m_LeftImgRoot[2].AddChild_Stretch( m_BgRoot01 , true, false);
    }

    /// <summary>
    /// Acts only while the teaching input "25_03", the id SetAllBtn gives the draw-card button, is
    /// enabled. The zero-based page index is stored as the current page so the turn ends on it. For
    /// example, index 1 runs case 1 (showing page 2) and leaves RightPageNumber at 2.
    /// </summary>
    void SetDrawCardBtnPage()
    {
        if(Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID()== "25_03")
        {
            RightPageNumber = RightTeachingPageNumber_DrawCard;
            OnRightChangeBtnLogic();
        }

    }

    /// <summary>
    /// Same page turn for the newbie-ceremony icon, without checking the teaching input.
    /// </summary>
    void SetNewbieCeremonyBtnPage()
    {
        RightPageNumber = RightTeachingPageNumber_NewbieCeremony;
        OnRightChangeBtnLogic();
    }

    /// <summary>
    /// Runs once after the global UI exists. When the initial home packet returns, it marks the
    /// entrance, wires the buttons and starts the scene load with UIInitEnd. It then initialises
    /// the saved button states before computing red dots and the right list, and finally starts the
    /// cycle send.
    /// </summary>
    void SetHomeSendPacket()
    {
        Singleton<HomeModule>.Ins.RequestInitialPacket(() => {
           SetHomePageEntrance();
            SetAllBtn();
            SetHomeScene(UIInitEnd);
            m_homeModule.SetHomeSysBtnNewInit();   //初始化玩家手機上次紀錄
            SetRedDot();
            SetRightAllBtnStatic();
            Singleton<HamiPassModule>.Ins.SetHamiCycleSend();
        });
    }
    #endregion 

    #region Ohter Private

    /// <summary>
    /// Wires every home button to OnBtnClick with its index as eHomeSystemBtn and labels it from
    /// SystemIDData. It also assigns teaching input ids, adds the role-slot components, opens the
    /// marquee and creates the 3D hero root.
    /// </summary>
    void SetAllBtn()
    {
        int iID_Btn = 26;  //Btn_GoddessWishPool
        for (int i = 0; i < m_allBtn.Length; i++)
        {
            // Index 26 is a container; clicks go to its inner GoddessWish_Btn, while the label is
            // still read from the container.
            if (i == iID_Btn)
            {
                m_GoddessWish_Btn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eHomeSystemBtn>((eHomeSystemBtn)i, OnBtnClick, "-1");
            }
            else
            {
                m_allBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eHomeSystemBtn>((eHomeSystemBtn)i, OnBtnClick, "-1");
            }


            eSystemIDData _esystemIDData = m_homeModule.GetESystemIDData((eHomeSystemBtn)i);
            SystemIDData _data = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SystemIDData>(ExcelEnum.SystemIDData.systemID, (int)_esystemIDData);
            // A button whose mapped system has no SystemIDData row keeps its label and logs an
            // error.
            if (_data != null)
            {
                GameObject sysTextGO = GetGO(m_allBtn[i].transform, "SysText");
                if (sysTextGO != null) sysTextGO.GetComponent<Text>().text = _data.systemName;
            }
            else
            {
                Debug.LogError("該系統不存在請檢察 : " + _esystemIDData);
            }
        }

        /// InputID
        {
            // Teaching steps find buttons by these input ids. "25_03" must stay on the draw-card
            // button because SetDrawCardBtnPage checks it.
            m_allBtn[17].GetComponent<BtnClickEvent>().InputID = "25_01";
            m_allBtn[12].GetComponent<BtnClickEvent>().InputID = "25_02";
            // 抽卡
            m_allBtn[(int)eHomeSystemBtn.Btn_DrawCard].GetComponent<BtnClickEvent>().InputID = "25_03";
            m_allBtn[8].GetComponent<BtnClickEvent>().InputID = "25_04";
            m_allBtn[14].GetComponent<BtnClickEvent>().InputID = "25_05";
            m_allBtn[15].GetComponent<BtnClickEvent>().InputID = "25_06";
            m_allBtn[3].GetComponent<BtnClickEvent>().InputID = "25_07";
            m_allBtn[16].GetComponent<BtnClickEvent>().InputID = "25_08";
            // 新手祭典
            m_allBtn[(int)eHomeSystemBtn.Btn_NewbieCeremony].GetComponent<BtnClickEvent>().InputID = "25_09";

            m_allBtn[20].GetComponent<BtnClickEvent>().InputID = "15_01";
            m_allBtn[21].GetComponent<BtnClickEvent>().InputID = "15_03";
            // 郵件
            m_allBtn[(int)eHomeSystemBtn.Btn_Mail].GetComponent<BtnClickEvent>().InputID = "32_01";
            m_LeftGroupBtn.GetComponent<BtnClickEvent>().InputID = "25_10";
        }



        for (int i = 0; i < m_roleInfos.Length; i++)
        {
            // SetAllRole and SetRole3DModel rely on these components, so they must be added before
            // the models are built.
            m_roleInfos[i].AddComponent<Home_Role>();
            m_roleInfos[i].AddComponent<UIFollowTarget>();
        }

        // The first-IAP button opens the same IAP store system as the normal store button.
        m_FirstIAPBtn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eHomeSystemBtn>(eHomeSystemBtn.Btn_IAPStore, OnBtnClick, "-1");

        /// 顯示 Marquee
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_Marquee_UIView>("Global_Marquee", delegate (Global_Marquee_UIView iNewMarquee)
        {
            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Global_Marquee_UIView>(Global_Marquee_UIView.eMarqueeType.Open);
        });

        /// 顯示3d人物
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("home_hero_root", (_go) =>
        {
                    // Registers the hero prefab with the render-texture camera root;
                    // AfterLoadScene and SetRole3DModel look up its children.
                    m_homeHeroRoot = _go;
                    Singleton<UIViewRTCameraModule>.Ins.AddUIToRTCameraRoot(m_homeHeroRoot);
        }, false);
    }

    /// <summary>
    /// Recomputes every home red dot. It first refreshes the "new" labels and clears all NewTips
    /// and the store/dragon refresh tips. It then turns NewTip on for each server entry whose
    /// system has an entrance and is open. A visible NewText suppresses the NewTip, and the store
    /// entry has its own expiry rules.
    /// </summary>
    void SetRedDot()
    {
        ///先重新排過紅點的按鈕在來調整紅點
        ///這個獨立來份單純是為 重新排序紅點下
        SetSystemBtnNew();

        List<SystemIDData> _SystemIDData= Singleton<SettingsModule>.Ins.GetSettingsData<SystemIDData>();

        for (int i=0; i<_SystemIDData.Count; i++)
        {
            //遊戲沒有的系統 或是 早就開啟的系統可以不用看
            if (m_homeModule.GetSystemEntrance((eSystemIDData)_SystemIDData[i].systemID, m_allBtn) == null)
                continue;

            GameObject _newTip = GetGO(m_homeModule.GetSystemEntrance((eSystemIDData)_SystemIDData[i].systemID, m_allBtn).transform, "NewTip");
            if(_newTip != null)
            {
                _newTip.SetActive(false);
            }

            if(_SystemIDData[i].systemID == 7 || _SystemIDData[i].systemID == 35)  //7 道具和35 DragonTreasure 要多取 家上面系的 Refresh Tip
            {
                GameObject _RefreshTip = GetGO(m_homeModule.GetSystemEntrance((eSystemIDData)_SystemIDData[i].systemID, m_allBtn).transform, "RefreshTip");
                if (_RefreshTip != null)
                {
                    _RefreshTip.SetActive(false);
                }
            }
        }

        bool iRedDot44_LeftCanClick = false;
        // Also accumulates whether the left page toggle needs a dot; ids 33, 46, 6 and 8 light it.
        foreach (com.teldatia.game.protobuf.RedDotHomePageClass homePageRD in Singleton<RedDotModule>.Ins.homePageRedDotList)
        {

            if (m_homeModule.GetSystemEntrance((eSystemIDData)homePageRD.systemId, m_allBtn) == null || Singleton<SystemOpenModule>.Ins.IsSystemOpen((eSystemIDData)homePageRD.systemId, false) == false)
                continue;
            GameObject _btnNewTip = GetGO(m_homeModule.GetSystemEntrance((eSystemIDData)homePageRD.systemId, m_allBtn).transform, "NewTip");
            if (_btnNewTip != null)
            {
                _btnNewTip.SetActive(true);
                // Indexes the settings list by systemId - 1, so its rows must be ordered by id
                // starting at 1. For systems with an unlock level, and for id 9, an active NewText
                // replaces the NewTip.
                if (_SystemIDData[homePageRD.systemId - 1].systemUnlockPlayerLv > 0 || homePageRD.systemId == 9)
                {
                    GameObject _btnNewUnlockTip = GetGO(m_homeModule.GetSystemEntrance((eSystemIDData)homePageRD.systemId, m_allBtn).transform, "NewText");
                    if (_btnNewUnlockTip.activeSelf)
                    {
                        _btnNewTip.SetActive(false);
                        if (homePageRD.systemId == 33 || homePageRD.systemId == 46 || homePageRD.systemId == 8)
                            iRedDot44_LeftCanClick = true;
                    }

                }

                if (homePageRD.systemId == 33 || homePageRD.systemId == 46 || homePageRD.systemId == 6 || homePageRD.systemId == 8)
                    iRedDot44_LeftCanClick = true;

                //活動紅點設一下
                ActivityModule _activityModule = Singleton<ActivityModule>.Ins;
                eActivityType _eActivityType = _activityModule.GetActivityType((eSystemIDData)homePageRD.systemId);
                // Each home red-dot entry also turns on the matching activity's red dot.
                _activityModule.SetActivityRedDot(_eActivityType, eRedDotState.On);

                //活動特例
                if (homePageRD.systemId == 7)
                {
                    StoreModule _sm = Singleton<StoreModule>.Ins;
                    // Copies the server's trigger and expire counts into StoreModule for use
                    // elsewhere.
                    _sm.IsHomeRedDotTriggerTimes = homePageRD.triggerTimes;
                    _sm.IsHomeRedDotExpireTimes = homePageRD.expireTimes;

					//expireTime == 0 不顯示 ; expireTime == 1  or > 1 SC 買道具花藥水後cd瓶不減少紅點也不會顯示因為減紅點是在開啟道具商店
					if(homePageRD.expireTimes == 0 || (homePageRD.expireTimes == 1 && _sm.IsAdCdTimeOn() == true))
                    {
                        _btnNewTip.SetActive(false);
                    }

                    // A hidden store dot with a trigger count of 1 queues a refresh tip instead; a
                    // visible dot removes it. The loop below applies the queue.
                    if (homePageRD.triggerTimes == 1 && _btnNewTip.activeSelf == false)
                    {
                        Singleton<RedDotModule>.Ins.AddHomePageShowRefreshTip(eSystemIDData.Store);
                    }

                    if (_btnNewTip.activeSelf)
                    {
                        Singleton<RedDotModule>.Ins.RemoveHomePageShowRefreshTip(eSystemIDData.Store);
                    }
                        
                    
                }
            }
        }


        GetGO(m_LeftGroupBtn.transform, "NewTip").SetActive(iRedDot44_LeftCanClick);


        List<eSystemIDData> refreshTips = Singleton<RedDotModule>.Ins.homePageShowRefreshTipList;
        // Shows the queued refresh tips, but only for systems that are open.
        for (int i = 0; i < refreshTips.Count; i++)
        {
            GameObject refreshGO = GetGO(m_homeModule.GetSystemEntrance(refreshTips[i], m_allBtn).transform, "RefreshTip");
            if (refreshGO != null && Singleton<SystemOpenModule>.Ins.IsSystemOpen(refreshTips[i], false))
            {
                refreshGO.SetActive(true);
            }
        }

        // The gift package dot state is stored in PlayerPrefs as an int and cast straight to
        // eRedDotState; it defaults to 0.
        Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.GiftPackage,(eRedDotState)Singleton<PlayerPrefsModule>.Ins.GetInt("isGiftShowNewState", 0));
        GetGO(m_allBtn[26].transform, "NewTip").SetActive(Singleton<GoddessWishPoolModule>.Ins.ShouldShowRedPointInHomepage);

        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.OnDiamondRedDot);
    }

    /// <summary>
    /// Updates the module's "new" states, then refreshes the NewText label for every home system
    /// with an unlock level. Ids 9 and 10 are always refreshed, and the listed ids are excluded.
    /// </summary>
    void SetSystemBtnNew()
    {
        m_homeModule.UpdateHomeSysBtnNew();

        List<SystemIDData> _SystemIDData = Singleton<SettingsModule>.Ins.GetSettingsData<SystemIDData>();

        for (int i = 0; i < _SystemIDData.Count; i++)
        {

            if (_SystemIDData[i].systemID == 9 || _SystemIDData[i].systemID == 10)
            {
                SetNewUI((eSystemIDData)_SystemIDData[i].systemID);
            }


            if (m_homeModule.GetSystemEntrance((eSystemIDData)_SystemIDData[i].systemID, m_allBtn) == null
                || _SystemIDData[i].systemUnlockPlayerLv <= 0
                 // 暫時上線不需要做的
                 || _SystemIDData[i].systemID == 36
                ||  _SystemIDData[i].systemID == 31
                || _SystemIDData[i].systemID == 21
                || _SystemIDData[i].systemID == 22
                || _SystemIDData[i].systemID == 48   //平台商活動
                )
                continue;

            SetNewUI((eSystemIDData)_SystemIDData[i].systemID);
        }
    }

    /// <summary>
    /// The entrance must exist for iType; the label text is set and its visibility follows
    /// RedDotModule's saved state.
    /// </summary>
    void SetNewUI(eSystemIDData iType)
    {
        GameObject _btnNew = GetGO(m_homeModule.GetSystemEntrance(iType, m_allBtn).transform, "NewText");
        if (_btnNew != null)
        {
            ExtendFunction.SetText(_btnNew, eGameText.UIPhrase.Stage.tip_new);
            _btnNew.SetActive(Singleton<RedDotModule>.Ins.GetSystemBtnNewState(iType));
        }
    }

    #endregion

    #region Sender

    /// <summary>
    /// Ensures the banner controller exists and refreshes it. The goddess wish pool is synced
    /// afterwards, and that sync is what finally invokes the callback.
    /// </summary>
    private void SetupActivityBanner(System.Action callback)
    {
        Debug.Log("=====設定活動關卡的Banner======");

        GameObject BannerRoot = GetGO("Scroller");
        ActivityArea_Banner_AutoController banner = BannerRoot.GetComponent<ActivityArea_Banner_AutoController>();
        if (banner == null)
        {
            banner = BannerRoot.AddComponent<ActivityArea_Banner_AutoController>();
        }

        banner.Refresh(() => {
            Singleton<GoddessWishPoolModule>.Ins.SyncGoddessWishPool(callback);
        });   
    }

    #endregion 

    #region callBack
    /// <summary>
    /// Same chat closing as OnBtnClick, followed by hiding player info, models and every button
    /// group before another view takes over.
    /// </summary>
    public void ChangeViewThenCloseChatAndBtnGroup()
    {
        // Close chat
        {
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseChat);
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);
        }
        SetActiveBtnGroup(false, false, false);
    }
    #endregion 

    #endregion
}
