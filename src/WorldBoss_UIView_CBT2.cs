/*
 * Runs the world boss home screen. Start looks up child widgets by enum name and picks or loads
 * the boss background scene. InitPacket then chains two server syncs before it fills the boss
 * info, the player's rank card, the buttons and the banner, and sets mIsInit. Update does nothing
 * until mIsInit is true; after that it refreshes the recovery countdown, rotates the two featured
 * rank cards and shows or hides the activity banner. Button clicks go through OnBtnClick, which
 * pushes child screens and hides 3D roots cached on WorldBossModule; OnUpdateUI restores them when
 * this screen returns and resyncs after a fight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using System;
using UnityEngine.UI;
public class WorldBoss_UIView_CBT2 : MainUIBase
{
    #region 隱藏用Enum
    /// <summary>
    /// Member names double as child object names: EnumToStringArray drops None and MAX, and GetGOs
    /// looks up the rest. Each value's integer is therefore its index into mWB_Home_Btn. InitBtn
    /// casts the array index back to this enum so the click handler knows which button fired, and
    /// Mode1_Btn and Mode2_Btn (0 and 1) also index WorldBoss_DataDef.
    /// </summary>
    private enum eWorldBossHome_BtnGroup : int
    {
        None = -1,

        Mode1_Btn = 0,
        Mode2_Btn = 1,
        Rule_Btn = 2,
        Ranking_Btn = 3,
        Store_Btn = 4,
        AddImageON = 5,
        AddImageOff = 6,
        Btn_change = 7,

        MAX,
    }
    /// <summary>
    /// Same naming scheme as the button enum; the values index mBanner, which is looked up across
    /// the whole screen rather than under one parent.
    /// </summary>
    private enum eBanner : int
    {
        None = -1,

        BannerRoot = 0,
        ActivityTime_Text = 1,

        Max,
    }

    /// <summary>
    /// Values index mWB_BossInfo. ItemRoot_1 to ItemRoot_3 are consecutive, so SetBossInfo reaches
    /// a drop slot by adding the drop index to ItemRoot_1.
    /// </summary>
    private enum eWorldBoss_BossInfo : int
    {
        None = -1,

        BossName_Text = 0,
        Info1Text = 1,
        DownItemText = 2,
        Info2Text = 3,
        BattleCountTitle_Text = 4,
        BattleCount_Text = 5,
        ItemRoot_1 = 6,
        ItemRoot_2 = 7,
        ItemRoot_3 = 8,
        CD_Text = 9,

        MAX,
    }

    /// <summary>
    /// Looked up under the "Rank" child. RankList_Connet_Mode1 and RankList_Connet_Mode2 are also
    /// the keys of mSpecialRankInfo, one per featured card.
    /// </summary>
    private enum ePlayerInfo : int
    {
        None = -1,

        M_FBIcon_root = 0,
        M_Rank_lv_Root = 1,
        TitleName_Text = 2,
        AttNum_Text = 3,
        RankExp_Img = 4,
        RankExp_Text = 5,
        TotaNuml_Text = 6,
        SingleNum_Text = 7,
        RankList_Connet_Mode1 = 8,
        RankList_Connet_Mode2 = 9,
        Total_Mode1_Img = 10,
        Total_Mode2_Img = 11,
        Top_Mode1_Img = 12,
        Top_Mode2_Img = 13,

        Max,
    }
    /// <summary>
    /// Looked up separately under each RankList_Connet_Mode object, so both featured cards can use
    /// the same child names and each gets its own array.
    /// </summary>
    private enum eSpecialRankInfo : int
    {
        None = -1,

        Rank_lv_Root = 0,
        FBIcon_root = 1,
        NameText = 2,
        NowScoreText = 3,
        Mode1_Img = 4,
        Mode2_Img = 5,
        Tip_Text = 6,
        RankInfos = 7,

        Max,
    }
    #endregion
    #region 內部class
    /// <summary>
    /// Per featured card: InfoGos is indexed by eSpecialRankInfo, and SwitchAnima is the Animator
    /// on the card root that plays on each rotation. RoleMainIcon is cached after its first async
    /// creation so later rotations reuse it through InitRoleMainIcon.
    /// </summary>
    public class SpecialRankInfoMember
    {
        public GameObject[] InfoGos;
        public Animator SwitchAnima;
        public RoleMainIcon RoleMainIcon;
    }
    #endregion
    /// <summary>
    /// State name handed to Animator.CrossFade with a 0.2 s blend each time Update rotates the
    /// featured cards.
    /// </summary>
    private const string SWITCH_START = "RankListStartAnim";

    /// <summary>
    /// Each array is filled in Start in enum order, so indexing with the matching enum's int value
    /// returns that widget.
    /// </summary>
    GameObject[] mWB_Home_Btn;
    GameObject[] mWB_BossInfo;
    GameObject[] mBanner;
    GameObject[] mplayerInfo;
    GameObject[] mSubUI;

    //系統活動
    private SystemActivitiesClass m_systemActivitiesClass;

    /// <summary>
    /// Set through SetReturnBtnCommand and invoked by ClostThisUI right after ExitWorldBoss; when
    /// it is null, nothing extra runs on close.
    /// </summary>
    System.Action m_ReturnBtnCommand;

    /// <summary>
    /// Assigned at the start of InitPacket. Update, SetSpecialInfoData and the click handlers all
    /// read it afterwards.
    /// </summary>
    WorldBossModule m_worldBossModule;

    /// <summary>
    /// m_3DModleRoot is the BossRoot under the scene camera; m_3DModle is the boss model, created
    /// once by SetBossInfo and destroyed in ClostThisUI.
    /// </summary>
    GameObject m_3DModleRoot;
    GameObject m_3DModle;
    /// <summary>
    /// Holds the banner countdown; Update toggles it every frame from the activity window.
    /// </summary>
    GameObject mActivityGo;

    /// <summary>
    /// Index into both TankRanks and DpsRanks for the next featured pair; SetSpecialInfoData
    /// advances it and wraps it to 0.
    /// </summary>
    int mNowShowRank;
    /// <summary>
    /// Alternates between 0 and 1 to pick the player's own tank record or own DPS record on
    /// successive rotations.
    /// </summary>
    int mNowMyRank;
    const float mRefreshTime = 3; // 每3秒改變一次顯示的玩家
    /// <summary>
    /// Stays -1 until InitPacket sets it, and Update rotates only when it is positive, so no
    /// rotation runs before data arrives.
    /// </summary>
    float mNexRefreshTime = -1; // 下個更換時間

    /// <summary>
    /// -1 means the countdown has not started. The first tick anchors it to Time.time plus the gap,
    /// and later ticks add the gap to the previous target. For a first tick at 10.0 the next comes
    /// at 10.5, then 11.0.
    /// </summary>
    float mUITimer = -1;
    float mUIGapTime = 0.5f;

    #region 場景
    /// <summary>
    /// Carries the ReturnBtnScript whose title and info button the chest panel swaps and
    /// OnEscKeyCalled restores.
    /// </summary>
    GameObject m_ReturnBtnGO;
    /// <summary>
    /// Root of the boss scene. Start sets it on one of three paths, and OnUpdateUI, Init3DModel and
    /// the Ranking button search under it.
    /// </summary>
    GameObject m_WBScene;
    /// <summary>
    /// Compared by name with the shared home background scene to tell whether that scene is already
    /// the boss scene, and passed to LoadLevel otherwise.
    /// </summary>
    const string m_WBSceneName = "s010_01";
    #endregion
    //寶箱資訊
    WorldBoss_ChestSubUIView mChestSubUIView;
    //特殊的玩家資訊
    Dictionary<ePlayerInfo, SpecialRankInfoMember> mSpecialRankInfo = new Dictionary<ePlayerInfo, SpecialRankInfoMember>();
    //做完Init 
    bool mIsInit;
    #region Implement
    public override void OnCreateUISend(params object[] iObjects)
    {
    }

    /// <summary>
    /// Passes false so ClostThisUI skips OnUIDismiss, then destroys the object directly.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        ClostThisUI(false);
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] _Object)
    {

    }

    /// <summary>
    /// Runs whenever this screen is brought back to the front. It first undoes visibility changes
    /// made by the chest, team and ranking screens: the home camera and model roots go back on, the
    /// team roots go off, and scene_root is shown again. Data is resynced only when a fight
    /// happened since the last init.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);
        //因Home寶箱 又設定回來可能會無法點選 因為 3DRoot被關閉
        if (Singleton<WorldBossModule>.Ins.WorldFight_Home_3DRoot != null)
        {
            Singleton<WorldBossModule>.Ins.WorldFight_Home_3DRoot.SetActive(true);
        }
        //因寶箱關閉被關起來
        if (Singleton<WorldBossModule>.Ins.WorldFight_Home_3DModelRoot != null)
        {
            Singleton<WorldBossModule>.Ins.WorldFight_Home_3DModelRoot.SetActive(true);
        }
        if (Singleton<WorldBossModule>.Ins.WorldFight_EditTeam_3DRoot != null)
        {
            Singleton<WorldBossModule>.Ins.WorldFight_EditTeam_3DRoot.SetActive(false);
        }
        //因小隊被開啟
        if (Singleton<WorldBossModule>.Ins.WorldFight_HomeTeam_3DRoot != null)
        {
            Singleton<WorldBossModule>.Ins.WorldFight_HomeTeam_3DRoot.SetActive(false);
        }
        //有時候會被關閉 看不到場景
        GameObject mSceneRootGo = GetGO(m_WBScene.transform, "scene_root");
        if (mSceneRootGo != null)
        {
            mSceneRootGo.SetActive(true);
        }

        // Already initialised: the visibility reset above is all that is needed.
        if (mIsInit)
        {
            return;
        }
        //從戰鬥回來 刷新頁面重請伺服器
        if (Singleton<WorldBossModule>.Ins.IsHasFight)
        {
            // Cleared before the resync so a later OnUpdateUI does not start another one;
            // InitPacket's callback clears it again.
            Singleton<WorldBossModule>.Ins.IsHasFight = false;
            // Uses the default false, so completion hides the loading view instead of calling
            // UIInitEnd, and mIsInit turns true inside the callback.
            InitPacket();

        }
        else
        {
            // Returning without a fight, for example backing out of the team screen that Fight
            // opened, resumes Update without asking the server again.
            mIsInit = true;
        }

        if (m_WBScene != null)
        {
            GameObject _camera = GetGO(m_WBScene.transform, "WorldFightCamera");
            _camera.SetActive(true);
        }
    }
    #endregion


    #region Unity Callback

    /// <summary>
    /// Also wired to the return button's close event in Awake. When the chest panel is open it
    /// closes only the panel and undoes what the Rule_Btn case changed: the model root and the
    /// return button's info button and title. Otherwise it closes the whole screen with UI
    /// dismissal.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        if (mChestSubUIView.IsOpenChestUI())
        {
            mChestSubUIView.CloseChectInfo();
            if (m_worldBossModule.WorldFight_Home_3DModelRoot != null)
            {
                m_worldBossModule.WorldFight_Home_3DModelRoot.SetActive(true);
            }

            m_ReturnBtnGO.GetComponent<ReturnBtnScript>().SetInfoBtnStatus(true);
            m_ReturnBtnGO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.WorldBoss);
        }
        else
        {
            ClostThisUI(true);
        }
    }

    /// <summary>
    /// Once None and Max are dropped, the remaining members of each enum here run 0, 1, 2 and so
    /// on. The position in the returned array therefore equals the enum's int value. For eBanner
    /// the result is BannerRoot then ActivityTime_Text, at indexes 0 and 1.
    /// </summary>
    private string[] EnumToStringArray<T>()
    {
        List<string> returnValueProperty = new List<string>();

        string[] tempTypes = System.Enum.GetNames(typeof(T));

        foreach (string item in tempTypes)
        {
            if (item == null)
            {
                continue;
            }

            // The lower-case comparison filters "MAX" and "Max" alike, so both spellings used by
            // these enums are removed.
            string tempLows = item.ToString().ToLower();

            if (tempLows != "none" && tempLows != "max")
            {
                returnValueProperty.Add(item.ToString());
            }
        }

        return returnValueProperty.ToArray();
    }

    /// <summary>
    /// Builds the return button before Start runs. Its close event goes to OnEscKeyCalled, and its
    /// info button opens the rule screen. The home button and two fixed labels are set here as
    /// well.
    /// </summary>
    void Awake()
    {
        #region 全域設定
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);
        #endregion
        mIsInit = false;

        #region 創回首頁按鈕
        m_ReturnBtnGO = CreateReturnButton_AndAutoAddParent();

        m_ReturnBtnGO.AddComponent<ReturnBtnScript>();
        m_ReturnBtnGO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.WorldBoss);
        m_ReturnBtnGO.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled, "21_01");
        m_ReturnBtnGO.GetComponent<ReturnBtnScript>().AddInfoBtnEvent(() =>
        {
            #region 創建規則說明
            // The loading view stays up until the rule screen's creation callback has filled in
            // its title and body text.
            Singleton<LoadingViewModule>.Ins.Loading(true);

            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Rule>("Global_MainUI_Rule", (iUIView) =>
            {
                iUIView.ShowRuleView(GetGameText(eGameText.UIPhrase.PvPUI.rule_introduction), GetGameText(eGameText.GuideSentence.rule_WB));
                Singleton<LoadingViewModule>.Ins.Loading(false);
            });
            #endregion
        },"-1");

        #endregion

        #region [需求編號A0078][連結道首頁按鈕]

        CreateHomeButton_AndAutoAddParent();

        #endregion

        #region 語言處理
        ExtendFunction.SetText(GetGO("ActivtyTitle_Text"), eGameText.UIPhrase.WorldBoss.nowActivity);
        ExtendFunction.SetText(GetGO(GetGO("Activty").transform, "Text"), eGameText.UIPhrase.WorldBoss.activityTimeCount);
        #endregion
    }


    /// <summary>
    /// The order matters: the widget arrays must exist before mSpecialRankInfo is built from
    /// mplayerInfo and before any InitPacket callback writes into them. The scene is resolved last,
    /// because every scene path ends in InitPacket.
    /// </summary>
    void Start()
    {
        mNowShowRank = 0;
        mNowMyRank = 0;

        mWB_Home_Btn = GetGOs(EnumToStringArray<eWorldBossHome_BtnGroup>());
        mWB_BossInfo = GetGOs(EnumToStringArray<eWorldBoss_BossInfo>());

        mBanner = GetGOs(EnumToStringArray<eBanner>());

        mActivityGo = GetGO(gameObject.transform, "Activty");

        GameObject mPlayerInfoGo = GetGO(gameObject.transform, "Rank");
        // Player info widgets are searched only under the "Rank" child, so names elsewhere on the
        // screen do not collide.
        mplayerInfo = GetGOs(mPlayerInfoGo.transform, EnumToStringArray<ePlayerInfo>());


        //寶箱資訊
        GameObject mChestGo = GetGO(gameObject.transform, "ChestInfo");
        // The chest panel is optional; without a ChestInfo child mChestSubUIView stays null, and
        // the Rule_Btn case skips opening it.
        if (mChestGo != null)
        {
            mChestSubUIView = mChestGo.AddComponent<WorldBoss_ChestSubUIView>();
            mChestSubUIView.SetUnderWhichMainUI(this);
        }

        //固定兩種玩家資訊
        #region 特殊玩家
        ////////////////
        // 模式1
        ////////////////
        SpecialRankInfoMember mRankinfo1 = new SpecialRankInfoMember();
        // Looked up under this card's own root, so the Mode2 card below can use identical child
        // names.
        mRankinfo1.InfoGos = GetGOs(mplayerInfo[(int)ePlayerInfo.RankList_Connet_Mode1].transform, EnumToStringArray<eSpecialRankInfo>());
        mRankinfo1.SwitchAnima = mplayerInfo[(int)ePlayerInfo.RankList_Connet_Mode1].GetComponent<Animator>();
        // Dictionary.Add throws on a repeated key; Unity calls Start once per component, so each
        // card is added once.
        mSpecialRankInfo.Add(ePlayerInfo.RankList_Connet_Mode1, mRankinfo1);

        ////////////////
        // 模式2
        ////////////////
        SpecialRankInfoMember mRankinfo2 = new SpecialRankInfoMember();
        mRankinfo2.InfoGos = GetGOs(mplayerInfo[(int)ePlayerInfo.RankList_Connet_Mode2].transform, EnumToStringArray<eSpecialRankInfo>());
        mRankinfo2.SwitchAnima = mplayerInfo[(int)ePlayerInfo.RankList_Connet_Mode2].GetComponent<Animator>();
        mSpecialRankInfo.Add(ePlayerInfo.RankList_Connet_Mode2, mRankinfo2);
        #endregion

        //系統活動
        m_systemActivitiesClass = Singleton<ActivityModule>.Ins.getSystemActivitiesTypeData(100);

        if (mActivityGo != null)
        {
            mActivityGo.SetActive(true);
        }
        // A fresh open clears any leftover fight flag so OnUpdateUI does not trigger a second
        // resync.
        Singleton<WorldBossModule>.Ins.IsHasFight = false;

        #region 先刪除主介面場景
        //已經創建過了 也不是 WorldScene
        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null && Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name != m_WBSceneName)
        {
            // A different home background scene is deleted before the boss scene takes its place.
            Singleton<SceneModule>.Ins.DeleteSceneObj(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
        }
        #endregion
        #region 創建場景
        // Three paths: reuse the cached boss scene, adopt the current background when it is
        // already the boss scene, or load it. Each path calls InitPacket once m_WBScene is set.
        if (Singleton<WorldBossModule>.Ins.WorldFight_Scene == null)
        {
            // The current background is already the boss scene, so it is adopted and recorded on
            // the module instead of loading it again.
            if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null && Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name == m_WBSceneName)
            {
                Singleton<WorldBossModule>.Ins.WorldFight_Scene = Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene;
                m_WBScene = Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene;
                m_WBScene.SetActive(true);
                InitPacket(true);
            }
            else
            {
                // Async load. The callback records the scene as both the current background and
                // the module's cached scene, so later opens take the cached branch.
                Singleton<SceneModule>.Ins.LoadLevel(m_WBSceneName, (iWBScene) =>
                {
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene = iWBScene;
                    Singleton<WorldBossModule>.Ins.WorldFight_Scene = iWBScene;

                    m_WBScene = iWBScene;
                    m_WBScene.SetActive(true);
                    InitPacket(true);
                });
            }
        }
        else
        {
            if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null && Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != Singleton<WorldBossModule>.Ins.WorldFight_Scene)
            {
                Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene = Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene; // 無用obj
            }

            // The cached boss scene is reused as is; InitPacket(true) still refreshes all data.
            m_WBScene = Singleton<WorldBossModule>.Ins.WorldFight_Scene;
            InitPacket(true);
        }
        #endregion

        #region 語言分開
        // Static labels are localised here; the dynamic values are written later by the InitPacket
        // callback.
        ExtendFunction.SetText(GetGO("Title_Rank_Text"), eGameText.UIPhrase.WorldBoss.rankNow);
        ExtendFunction.SetText(GetGO("Title_Text"), eGameText.UIPhrase.WorldBoss.rankLv);
        ExtendFunction.SetText(GetGO("Att_Text"), eGameText.UIPhrase.WorldBoss.rankDouble);
        ExtendFunction.SetText(GetGO("Singol_Text"), eGameText.UIPhrase.WorldBoss.singleHighest);
        ExtendFunction.SetText(GetGO("Total_Text"), eGameText.UIPhrase.WorldBoss.WRank_TotalSocre);
        ExtendFunction.SetText(GetGO(GetGO("RankList_Connet_Mode1").transform, "ScoreText"), eGameText.UIPhrase.WorldBoss.WRank_C_Score);
        ExtendFunction.SetText(GetGO(GetGO("RankList_Connet_Mode1").transform, "Tip_Text"), eGameText.UIPhrase.WorldBoss.noPlayerInfo);
        ExtendFunction.SetText(GetGO(GetGO("RankList_Connet_Mode2").transform, "ScoreText"), eGameText.UIPhrase.WorldBoss.WRank_C_Score);
        ExtendFunction.SetText(GetGO(GetGO("RankList_Connet_Mode2").transform, "Tip_Text"), eGameText.UIPhrase.WorldBoss.noPlayerInfo);
        ExtendFunction.SetText(GetGO(GetGO("Store_Btn").transform, "StoreText"), Singleton<StoreModule>.Ins.GetStoreTypeName(eStoreSettingsData.WorldBossStore));
        ExtendFunction.SetText(GetGO(GetGO("Rule_Btn").transform, "Info_Text"), eGameText.UIPhrase.WorldBoss.reward);
        ExtendFunction.SetText(GetGO(GetGO("Ranking_Btn").transform, "RankingText"), eGameText.UIPhrase.SpecialWord.pvp_ranking);
        #endregion
    }

    /// <summary>
    /// Does nothing until mIsInit is true, which InitPacket's callback sets and Fight clears while
    /// the team screen is open.
    /// </summary>
    void Update()
    {
        if (!mIsInit)
        {
            return;
        }
        #region 倒數計時
        // Runs the countdown refresh about twice a second rather than every frame.
        if (Time.time >= mUITimer)
        {
            if (mUITimer <= 0)
            {
                mUITimer = Time.time + mUIGapTime;
            }
            else
            {
                mUITimer += mUIGapTime;
            }
            //下一次復原戰鬥次數倒數計時
            if (mWB_BossInfo[(int)eWorldBoss_BossInfo.CD_Text] != null)
            {
                // The text comes preformatted from the module; the null check allows a screen
                // without a CD_Text child.
                mWB_BossInfo[(int)eWorldBoss_BossInfo.CD_Text].GetComponent<Text>().text = m_worldBossModule.NextRecoverTimeStr;
            }
        }
        #endregion
        #region 更換彈性排名資訊
        // For an InitPacket finishing at Time.time 20, the first rotation runs after 23 with the
        // switch animation. The next target is counted from the current time, so one late frame
        // pushes every later rotation back.
        if (mNexRefreshTime > 0 && Time.time > mNexRefreshTime)
        {
            mNexRefreshTime = Time.time + mRefreshTime;
            SetSpecialInfoData(true);
        }
        #endregion

        #region 檢查活動有沒有結束
        // With no open activity the banner is hidden whatever the dates say.
        if (m_worldBossModule.IsOpenActivity)
        {
            // The banner countdown shows only while server time is strictly between start and end;
            // otherwise the banner is hidden. For 1 day 2 h 3 m 4 s left, TotalHours is about
            // 26.05 and is truncated to 26 whole hours.
            if (m_worldBossModule.WB_Activity.StartDateTime < Singleton<TimeModule>.Ins.ServerTime && m_worldBossModule.WB_Activity.EndDateTime > Singleton<TimeModule>.Ins.ServerTime)
            {
                mActivityGo.SetActive(true);
                TimeSpan deta = m_worldBossModule.WB_Activity.EndDateTime - Singleton<TimeModule>.Ins.ServerTime;
                mBanner[(int)eBanner.ActivityTime_Text].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.TrainingUI.form_countdown_time), (int)deta.TotalHours, deta.Minutes, deta.Seconds);
            }
            else
            {
                mActivityGo.SetActive(false);
            }
        }
        else
        {
            mActivityGo.SetActive(false);
        }
        #endregion
    }
    #endregion

    #region Function
    /// <summary>
    /// Only Rule_Btn is handled; any other value does nothing. GetHashCode on an enum returns its
    /// underlying int, the same index as a cast. DefChestRed forces the dot on; otherwise the
    /// module decides.
    /// </summary>
    private void SetRedDotForBtn(eWorldBossHome_BtnGroup iBtnType)
    {

        if (iBtnType == eWorldBossHome_BtnGroup.Rule_Btn)
        {

            GameObject red = GetGO(mWB_Home_Btn[iBtnType.GetHashCode()].transform, "NewTip");

            if (Singleton<WorldBossModule>.Ins.DefChestRed)
            {
                red.SetActive(true);
                return;
            }
            red.SetActive(Singleton<WorldBossModule>.Ins.GetIsNeedChestRed());
        }

    }
    /// <summary>
    /// Registers the scene camera as WorldFight_Home_3DRoot so other handlers can toggle it. On the
    /// first visit the camera's BossRoot is cached on the module; later visits reuse the cached
    /// root. Both paths fill the boss panel from boss1_Info.
    /// </summary>
    void Init3DModel()
    {
        if (m_WBScene != null)
        {
            GameObject _camera = GetGO(m_WBScene.transform, "WorldFightCamera");
            if (_camera != null)
            {
                Singleton<WorldBossModule>.Ins.WorldFight_Home_3DRoot = _camera;
                _camera.SetActive(true);
                #region Camera Child人物
                if (Singleton<WorldBossModule>.Ins.WorldFight_Home_3DModelRoot == null)
                {
                    m_3DModleRoot = GetGO(_camera.transform, "BossRoot");
                    Singleton<WorldBossModule>.Ins.WorldFight_Home_3DModelRoot = m_3DModleRoot;
                    m_3DModleRoot.SetActive(true);
                    if (m_3DModleRoot != null)
                    {
                        SetBossInfo(m_worldBossModule.WorldBossData, m_worldBossModule.WorldBossData.boss1_Info);
                    }
                }
                else
                {
                    m_3DModleRoot = Singleton<WorldBossModule>.Ins.WorldFight_Home_3DModelRoot;

                    m_3DModleRoot.SetActive(true);
                    if (m_3DModleRoot != null)
                    {
                        SetBossInfo(m_worldBossModule.WorldBossData, m_worldBossModule.WorldBossData.boss1_Info);
                    }
                }
                #endregion
            }

            #region Home隊伍
            // The home team root is registered on the module and kept hidden; OnUpdateUI hides it
            // again whenever this screen returns.
            Singleton<WorldBossModule>.Ins.WorldFight_HomeTeam_3DRoot = GetGO(m_WBScene.transform, "home_hero");
            Singleton<WorldBossModule>.Ins.WorldFight_HomeTeam_3DRoot.SetActive(false);
            #endregion
        }
    }
    /// <summary>
    /// Chains SyncWorldBossState, then SyncWorldBossActivityTime, then fills the whole screen. With
    /// iNeedInit true (from Start) it finishes through UIInitEnd; with false (after a fight) it
    /// only hides the loading view. mIsInit turns true last, so Update waits for the data.
    /// </summary>
    private void InitPacket(bool iNeedInit = false)
    {
        // Assigned before anything else because both callbacks and every fill method below read
        // this field.
        m_worldBossModule = Singleton<WorldBossModule>.Ins;

        Singleton<LoadingViewModule>.Ins.Loading(true);

        //先抓取當前世界Boss 資訊夾

        Action Callback = () =>
        {
            m_worldBossModule.SyncWorldBossActivityTime(() =>
            {
                Init3DModel();

                Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Global_Marquee_UIView>(Global_Marquee_UIView.eMarqueeType.OpenWorldBoss);

                // Cleared inside the callback too, so a resync started from Start also wipes a
                // leftover fight flag.
                Singleton<WorldBossModule>.Ins.IsHasFight = false; //從戰鬥回來 把戰鬥清掉

                //設定結束時間
                SetEndTime();

                SetRedDotForBtn(eWorldBossHome_BtnGroup.Rule_Btn);

                SetMyHeroIcon();
                mplayerInfo[(int)ePlayerInfo.TitleName_Text].GetComponent<Text>().text = Singleton<PlayerModule>.Ins.RankData.worldBossRankName;
                mplayerInfo[(int)ePlayerInfo.TitleName_Text].SetActive(true);
                mplayerInfo[(int)ePlayerInfo.AttNum_Text].GetComponent<Text>().text = Singleton<PlayerModule>.Ins.RankData.rankBuffDesc;
                mplayerInfo[(int)ePlayerInfo.AttNum_Text].SetActive(true);
                float nowRankExp = Singleton<PlayerModule>.Ins.RankExpDiff;
                float nextRankExp = Singleton<PlayerModule>.Ins.RankExpDiffMAx;

                // A maximum of 0 or below fills the bar completely. Otherwise it is the ratio, for
                // example 30 of 120 gives 0.25.
                float finalvalue = nextRankExp <= 0 ? 1 : nowRankExp / nextRankExp;

                string _wordShow = string.Empty;

                // The max label appears only for a strictly negative maximum. At exactly 0 the bar
                // is full, but the fraction text is still shown.
                if (nextRankExp < 0)
                {
                    _wordShow = GetGameText(eGameText.UIPhrase.Global.max_text);
                }
                else
                {
                    _wordShow = string.Format(GetGameText(eGameText.UIPhrase.Global.fraction), nowRankExp, nextRankExp);
                }

                SetImageFillment(mplayerInfo[(int)ePlayerInfo.RankExp_Img].GetComponent<Image>(), finalvalue);
                mplayerInfo[(int)ePlayerInfo.RankExp_Img].SetActive(true);
                mplayerInfo[(int)ePlayerInfo.RankExp_Text].GetComponent<Text>().text = _wordShow;
                mplayerInfo[(int)ePlayerInfo.RankExp_Text].SetActive(true);

                //bossInfo
                mBanner[(int)eBanner.ActivityTime_Text].GetComponent<Text>().text = m_worldBossModule.WorldBossGroupData.restrainDesc;
                // Started as a coroutine so the banner image download does not hold up the rest of
                // this callback.
                TeldatiaThread.Start(DelayLoadBanner(GetGO("FightBanner")));
                InitBtn();
                SetFightBtn();

                //塞玩家資訊
                SetSpecialInfoData();

                // Starts the rotation timer; the first automatic switch comes three seconds after
                // data arrives.
                mNexRefreshTime = Time.time + mRefreshTime; // 下次刷新時間

                if (iNeedInit)
                {
                    UIInitEnd();
                }
                else
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                }

                mIsInit = true;
            });
        };
        m_worldBossModule.SyncWorldBossState(Callback);
    }

    /// <summary>
    /// Also called after the Btn_change flow confirms a new representative. With no leader role
    /// nothing changes; a null icon from the async callback is ignored.
    /// </summary>
    void SetMyHeroIcon()
    {
        // 顯示自己
        RoleClass mLeaderRole = Singleton<PlayerModule>.Ins.iconClass.leaderRole;

        if (mLeaderRole != null)
        {
            RoleMain mRoleMain = mLeaderRole.ToRoleLvCstrct();

            Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(mRoleMain, (iRoleMain, iRoleMainIcon) =>
            {
                if (iRoleMainIcon == null)
                    return;
                iRoleMainIcon.SetIconType_Role();
                Utility.AddChild_OnlyMe(iRoleMainIcon.gameObject, mplayerInfo[(int)ePlayerInfo.M_FBIcon_root]);
                mplayerInfo[(int)ePlayerInfo.M_FBIcon_root].SetActive(true);
            });
        }
    }

    /// <summary>
    /// With no WB_Activity the coroutine yields once and ends, leaving the banner as it was.
    /// Otherwise it requests the sprite from WB_Activity.Url and yields once, without waiting for
    /// the download. The callback fills the first child named "Image" and activates the banner even
    /// when the sprite is null, logging an error instead.
    /// </summary>
    IEnumerator DelayLoadBanner(GameObject iGo)
    {
        if (m_worldBossModule.WB_Activity == null)
        {
            yield return null;
        }
        else if (iGo != null)
        {
            Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(m_worldBossModule.WB_Activity.Url, (iSpri) =>
                    {
                        for (int i = 0; i < iGo.transform.childCount; i++)
                        {
                            if (iGo.transform.GetChild(i).name == "Image")
                            {
                                Image mImg = iGo.transform.GetChild(i).GetComponent<Image>();
                                if (mImg != null)
                                {
                                    if (iSpri != null)
                                    {
                                        mImg.sprite = iSpri;
                                    }
                                    else
                                    {
                                        Debug.LogError("檔案下載錯誤~!!請檢察");
                                    }
                                    iGo.SetActive(true);
                                }
                                break;
                            }
                        }
                    });
            yield return null;
        }
    }

    /// <summary>
    /// Fills both featured cards with entry mNowShowRank of the tank and DPS lists, then the
    /// player's own card from one of their two records. The crossfade plays only on timed
    /// rotations, not on the first fill from InitPacket. An early return also skips the own-record
    /// update, so when either list is null or empty the player's card stays as it was.
    /// </summary>
    private void SetSpecialInfoData(bool iNeedSwitch = false)
    {
        #region 轉換動畫
        if (iNeedSwitch)
        {
            if (mSpecialRankInfo[ePlayerInfo.RankList_Connet_Mode1] != null)
            {
                mSpecialRankInfo[ePlayerInfo.RankList_Connet_Mode1].SwitchAnima.CrossFade(SWITCH_START, 0.2f);
            }
            if (mSpecialRankInfo[ePlayerInfo.RankList_Connet_Mode2] != null)
            {
                mSpecialRankInfo[ePlayerInfo.RankList_Connet_Mode2].SwitchAnima.CrossFade(SWITCH_START, 0.2f);
            }
        }
        #endregion


        if (m_worldBossModule.TankRanks == null || m_worldBossModule.DpsRanks == null)
        {
            return;
        }
        // Both lists are indexed with the same counter, so it must be in range for each of them.
        if (mNowShowRank >= m_worldBossModule.TankRanks.Count)
        {
            return;
        }
        if (mNowShowRank >= m_worldBossModule.DpsRanks.Count)
        {
            return;
        }

        WorldBossRankClass mTankRank = m_worldBossModule.TankRanks[mNowShowRank];
        WorldBossRankClass mDpsRank = m_worldBossModule.DpsRanks[mNowShowRank];

        // 轉換顯示的玩家
        SetSpecialRankInfo(mTankRank, ePlayerInfo.RankList_Connet_Mode1);
        SetSpecialRankInfo(mDpsRank, ePlayerInfo.RankList_Connet_Mode2);
        // With 5 tank entries and 3 DPS entries, the pairs shown are 0, 1, 2, and then the counter
        // wraps back to 0.
        mNowShowRank++;
        // Wraps at the end of the shorter list, so the checks above pass while both lists have
        // entries.
        if (mNowShowRank >= m_worldBossModule.TankRanks.Count || mNowShowRank >= m_worldBossModule.DpsRanks.Count)
        {
            mNowShowRank = 0;
        }

        // 0 picks the tank record and 1 the DPS record, matching the Top_Mode1_Img and
        // Top_Mode2_Img toggles below.
        WorldBossPersonalScoreClass mMyRankInfo = mNowMyRank == 0 ? m_worldBossModule.MyTankRank : m_worldBossModule.MyDpsRank; // 自己玩家資訊

        if (mMyRankInfo != null)
        {
            #region [需求編號A0099] 將活動資訊畫面中小獎盃換成金銀銅牌
            AddRankIcon(mplayerInfo[(int)ePlayerInfo.M_Rank_lv_Root], mMyRankInfo.nowRanking);
            //圖片
            mplayerInfo[(int)ePlayerInfo.Total_Mode1_Img].SetActive(false);
            mplayerInfo[(int)ePlayerInfo.Total_Mode2_Img].SetActive(false);

            mplayerInfo[(int)ePlayerInfo.Top_Mode1_Img].SetActive(mNowMyRank == 0);
            mplayerInfo[(int)ePlayerInfo.Top_Mode2_Img].SetActive(mNowMyRank == 1);
            #endregion
            // A negative score shows the no-ranking text instead of a number; the same rule
            // applies to the total.
            mplayerInfo[(int)ePlayerInfo.SingleNum_Text].GetComponent<Text>().text = mMyRankInfo.topScore < 0 ? GetGameText(eGameText.UIPhrase.Global.no_ranking) : mMyRankInfo.topScore.ToString();
            mplayerInfo[(int)ePlayerInfo.SingleNum_Text].SetActive(true);
            mplayerInfo[(int)ePlayerInfo.TotaNuml_Text].GetComponent<Text>().text = mMyRankInfo.sumScore < 0 ? GetGameText(eGameText.UIPhrase.Global.no_ranking) : mMyRankInfo.sumScore.ToString();
            mplayerInfo[(int)ePlayerInfo.TotaNuml_Text].SetActive(true);
        }
        // Cycles 0, 1, 0, so successive rotations alternate between the player's two records.
        mNowMyRank++;
        if (mNowMyRank > 1)
        {
            mNowMyRank = 0;
        }
    }
    /// <summary>
    /// 設定特殊玩家資訊
    /// </summary>
    /// <param name="RankInfo"></param>
    /// <param name="iType"></param>
    private void SetSpecialRankInfo(WorldBossRankClass RankInfo, ePlayerInfo iType)
    {
        if (RankInfo != null)
        {
            if (RankInfo.ranking > 0)
            {
                mSpecialRankInfo[iType].InfoGos[(int)eSpecialRankInfo.RankInfos].SetActive(true);
                mSpecialRankInfo[iType].InfoGos[(int)eSpecialRankInfo.Tip_Text].SetActive(false);
                // Only the mode image that matches this card's slot is shown.
                mSpecialRankInfo[iType].InfoGos[(int)eSpecialRankInfo.Mode1_Img].SetActive(iType == ePlayerInfo.RankList_Connet_Mode1);
                mSpecialRankInfo[iType].InfoGos[(int)eSpecialRankInfo.Mode2_Img].SetActive(iType == ePlayerInfo.RankList_Connet_Mode2);

                mSpecialRankInfo[iType].InfoGos[(int)eSpecialRankInfo.NowScoreText].GetComponent<Text>().text = RankInfo.integral.ToString();
                AddRankIcon(mSpecialRankInfo[iType].InfoGos[(int)eSpecialRankInfo.Rank_lv_Root], RankInfo.ranking);
                if (RankInfo.icon != null && RankInfo.icon.Count > 0)
                {
                    mSpecialRankInfo[iType].InfoGos[(int)eSpecialRankInfo.NameText].GetComponent<Text>().text = RankInfo.icon[0].accNickName;
                    RoleMain mRoleMain = RankInfo.icon[0].leaderRole.ToRoleLvCstrct();

                    // A cached icon is re-initialised with the new role rather than creating
                    // another child.
                    if (mSpecialRankInfo[iType].RoleMainIcon != null)
                    {
                        mSpecialRankInfo[iType].RoleMainIcon.InitRoleMainIcon(mRoleMain, null);
                    }
                    else
                    {
                        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(mRoleMain, (iRoleMain, iRoleMainIcon) =>
                        {
                            if (iRoleMainIcon == null)
                                return;

                            mSpecialRankInfo[iType].RoleMainIcon = iRoleMainIcon;

                            iRoleMainIcon.SetIconType_Role();
                            Utility.AddChild(iRoleMainIcon.gameObject, mSpecialRankInfo[iType].InfoGos[(int)eSpecialRankInfo.FBIcon_root]);
                        });
                    }
                }
            }
            else
            {
                mSpecialRankInfo[iType].InfoGos[(int)eSpecialRankInfo.RankInfos].SetActive(false);
                mSpecialRankInfo[iType].InfoGos[(int)eSpecialRankInfo.Tip_Text].SetActive(true);
            }
        }
    }
    /// <summary>
    /// 排名小圖片 金銀銅牌 和一個 文字動態創建 已省去資料夾 How!!
    /// </summary>
    /// <param name="iFatherGo"></param>
    /// <param name="iRank"></param>
    private void AddRankIcon(GameObject iFatherGo, int iRank)
    {
        if (iFatherGo == null)
        {
            return;
        }
        if (iRank <= 0 || iRank > 3)
        {
            Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("Rank4", iGo =>
            {
                if (iGo != null)
                {
                    // Only the Rank4 prefab has its position and scale reset before it is
                    // attached.
                    iGo.transform.localPosition = Vector3.zero;
                    iGo.transform.localScale = Vector3.one;
                    Utility.AddChild_OnlyMe(iGo, iFatherGo);
                    GameObject _TextGo = GetGO(iGo.transform, "Text");
                    if (_TextGo != null && _TextGo.GetComponent<Text>() != null)
                    {
                        _TextGo.GetComponent<Text>().text = iRank <= 0 ? GetGameText(eGameText.UIPhrase.Global.no_ranking) : iRank.ToString();
                    }
                }
            });

            return;
        }

        string mName = string.Empty;
        if (iRank == 1)
        {
            mName = "Rank1";
        }
        else if (iRank == 2)
        {
            mName = "Rank2";
        }
        else if (iRank == 3)
        {
            mName = "Rank3";
        }

        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(mName, iGo =>
        {
            if (iGo != null)
            {
                Utility.AddChild_OnlyMe(iGo, iFatherGo);
            }
        });
        return;
    }

    /// <summary>
    /// 設定結束時間
    /// </summary>
    private void SetEndTime()
    {
        if (m_systemActivitiesClass == null)
        {
            m_worldBossModule.IsWorldBossOpen = false;
        }
        else
        {
            //系統活動
            m_worldBossModule.IsWorldBossOpen = Singleton<ActivityModule>.Ins.getActivityOpenOrClose(100);
            m_worldBossModule.EndTime = m_systemActivitiesClass.endDateTime;
        }
    }

    /// <summary>
    /// 設定首頁Boss資訊
    /// </summary>
    /// <param name="iBossData"></param>
    private void SetBossInfo(WorldBossData iBossData, RoleMainData iRoleData)
    {
        if (m_3DModle == null)
        {
            Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(iRoleData.roleModelID, (_3DModel) => 
            {
                m_3DModle = _3DModel;
                Utility.AddChild(m_3DModle, m_3DModleRoot);
            });
        }

        mWB_BossInfo[(int)eWorldBoss_BossInfo.BossName_Text].GetComponent<Text>().text = iRoleData.info.name;

        mWB_BossInfo[(int)eWorldBoss_BossInfo.DownItemText].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.SpecialWord.world_get);
        mWB_BossInfo[(int)eWorldBoss_BossInfo.Info1Text].GetComponent<Text>().text = iRoleData.info.qualityState;

        mWB_BossInfo[(int)eWorldBoss_BossInfo.Info2Text].GetComponent<Text>().text = iRoleData.info.roleTip;

        #region [需求編號A0066][BOSS掉落畫面]
        // Each drop item is shown in the slot ItemRoot_1 plus its index in dropItems.
        if (m_worldBossModule.WorldBossGroupData.dropItems != null)
        {
            for (int itemCount = 0; itemCount < m_worldBossModule.WorldBossGroupData.dropItems.Length; itemCount++)
            {
                // A missing slot object skips that drop instead of failing.
                if (mWB_BossInfo[(int)(eWorldBoss_BossInfo.ItemRoot_1 + itemCount)] == null) continue;
                // A per-iteration copy, so each async icon callback attaches to its own slot
                // rather than to the loop's final index.
                int _dropIndex = itemCount;
                Item mItem = new Item(m_worldBossModule.WorldBossGroupData.dropItems[_dropIndex], 1);// 只顯示 1個 所以數量塞 1個
                Singleton<GlobalIconModule>.Ins.GetItemIcon(mItem, (iItem, iItemIcon) =>
                {
                    if (iItemIcon == null)
                        return;

                    if (iItem == null)
                        return;

                    iItemIcon.SetNum(iItem.amount);

                    Utility.AddChild(iItemIcon.gameObject, mWB_BossInfo[(int)(eWorldBoss_BossInfo.ItemRoot_1 + _dropIndex)]);
                });
            }
        }
        #endregion
    }
    /// <summary>
    /// 初始化按鈕
    /// </summary>
    private void InitBtn()
    {
        #region 語言UI處理
        ExtendFunction.SetText(GetGO(mWB_Home_Btn[(int)eWorldBossHome_BtnGroup.Btn_change].transform, "Text"), GetGameText(eGameText.UIPhrase.WorldBoss.leaderChange));
        #endregion

        for (int i = 0; i < mWB_Home_Btn.Length; i++)
        {
            if (mWB_Home_Btn[i].GetComponent<BtnClickEvent>() == null)
            {
                mWB_Home_Btn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eWorldBossHome_BtnGroup>((eWorldBossHome_BtnGroup)i, OnBtnClick);
            }
            if (i == (int)eWorldBossHome_BtnGroup.Mode1_Btn || i == (int)eWorldBossHome_BtnGroup.Mode2_Btn)
            {
                GameObject mLvTextGo = GetGO(mWB_Home_Btn[i].transform, "Text");
                if (mLvTextGo == null)
                {
                    continue;
                }
                Text mText = mLvTextGo.GetComponent<Text>();
                if (mText != null)
                {
                    #region 語言化
                    string _langText = GetGameText(eGameText.UIPhrase.WorldBoss.LvLimit);
                    mText.text = string.Format(_langText, m_worldBossModule.WorldBoss_DataDef[i].boss1_LimitLv);

                    #endregion
                }
                GameObject mLockToggle = GetGO(mWB_Home_Btn[i].transform, "LockImg");
                if (mLockToggle != null)
                {
                    // For a limit of 30 and a player level of 25, the lock is shown; at level 30
                    // or above it is hidden.
                    mLockToggle.SetActive(Singleton<PlayerModule>.Ins.lv < m_worldBossModule.WorldBoss_DataDef[i].boss1_LimitLv);
                }
            }
        }

        // Rule_Btn is found again by name here; its click component exists because the loop above
        // added it.
        if (GetGO("Rule_Btn").GetComponent<BtnClickEvent>() != null)
        {
            ////////////////////////////
            /// BtnID [21_06] 寶箱按鈕
            ///////////////////////////
            GetGO("Rule_Btn").GetComponent<BtnClickEvent>().InputID = "21_06";
        }
    }

    /// <summary>
    /// 初始化開始戰鬥按鈕
    /// </summary>
    private void SetFightBtn()
    {
        mWB_Home_Btn[(int)eWorldBossHome_BtnGroup.Mode1_Btn].SetActive(true);
        mWB_Home_Btn[(int)eWorldBossHome_BtnGroup.Mode2_Btn].SetActive(true);

        //////////////////////////////////
        /// BtnID [21_03]Normal 模式1
        /// BtnID [21_02]Hard   模式2
        /////////////////////////////////
        mWB_Home_Btn[(int)eWorldBossHome_BtnGroup.Mode1_Btn].GetComponent<BtnClickEvent>().InputID = "21_03";
        mWB_Home_Btn[(int)eWorldBossHome_BtnGroup.Mode2_Btn].GetComponent<BtnClickEvent>().InputID = "21_02";


        mWB_BossInfo[(int)eWorldBoss_BossInfo.BattleCountTitle_Text].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.WorldBoss.CanBattleCount);
        string mValue = string.Format(GetGameText(eGameText.UIPhrase.Global.fraction), m_worldBossModule.nowTimes, m_worldBossModule.maxTimes);
        mWB_BossInfo[(int)eWorldBoss_BossInfo.BattleCount_Text].GetComponent<Text>().text = mValue;

        // A required amount of 0 shows the disabled add image, whose click reports that the count
        // is full. In every other case, including a null item, the active image is shown and its
        // click starts the purchase flow.
        if (m_worldBossModule.ExtraBuyNeedItem != null && m_worldBossModule.ExtraBuyNeedItem.amount == 0)
        {
            mWB_Home_Btn[(int)eWorldBossHome_BtnGroup.AddImageON].SetActive(false);
            mWB_Home_Btn[(int)eWorldBossHome_BtnGroup.AddImageOff].SetActive(true);
        }
        else
        {
            mWB_Home_Btn[(int)eWorldBossHome_BtnGroup.AddImageON].SetActive(true);
            mWB_Home_Btn[(int)eWorldBossHome_BtnGroup.AddImageOff].SetActive(false);
        }
    }
    /// <summary>
    /// 開始戰鬥
    /// </summary>
    private void Fight()
    {
        if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
        {
            #region 2D版本 組隊
            Debug.LogError("實作2D版本組隊未完成");
            #endregion
        }
        else
        {
            //3D集火
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<WorldBossModule>.Ins.SendInvitedListPacket(() =>
            {
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<WorldBoss_EditTeamUIView_CBT2>("Role0_team_Fight", (iUIView) =>
                {
                    mIsInit = false;
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                });
            });
        }
    }
    #endregion

    /// <summary>
    /// 按鈕事件集中管理
    /// </summary>
    /// <param name="iBtnStatus"></param>
    /// <param name="iEnumOnBtnClick"></param> 
    private void OnBtnClick(bool iBtnStatus, eWorldBossHome_BtnGroup iEnumOnBtnClick)
    {
        switch (iEnumOnBtnClick)
        {
            //模式一 模式二
            case eWorldBossHome_BtnGroup.Mode1_Btn:
            case eWorldBossHome_BtnGroup.Mode2_Btn:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                // For a mode limit of 40 and a player level of 35, a hint is shown and the method
                // returns before thisBossMode is changed.
                if (Singleton<PlayerModule>.Ins.lv < m_worldBossModule.WorldBoss_DataDef[(int)iEnumOnBtnClick].boss1_LimitLv)
                {
                    string mValue = string.Empty;
                    #region 語言化
                    mValue = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.msg_lv_not_enought_open), m_worldBossModule.WorldBoss_DataDef[(int)iEnumOnBtnClick].boss1_LimitLv.ToString());
                    #endregion

                    Singleton<HintViewModule>.Ins.ShowText(mValue);
                    return;
                }
                // The mode index is stored on the module before the remaining checks, so a later
                // failed check still leaves the mode set.
                if (iEnumOnBtnClick == eWorldBossHome_BtnGroup.Mode1_Btn)
                    m_worldBossModule.thisBossMode = 0;
                else
                    m_worldBossModule.thisBossMode = 1;

                if (m_worldBossModule.IsWorldBossOpen == false)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.WorldBoss.WB_ActivityError), null);
                    return;
                }

                if (Singleton<PlayerModule>.Ins.lv < m_worldBossModule.WorldBossData.boss1_LimitLv)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText((eGameText.UIPhrase.Global.level_not_enough)), null);
                    return;
                }
                Singleton<LoadingViewModule>.Ins.Loading(true);
                Fight();
                break;

            // The camera root is hidden so the scene does not show behind the store; OnUpdateUI
            // turns it back on when this screen returns.
            case eWorldBossHome_BtnGroup.Store_Btn:

                //關閉用 MainUIBase的功能
                if (m_worldBossModule.WorldFight_Home_3DRoot != null)
                {
                    m_worldBossModule.WorldFight_Home_3DRoot.SetActive(false);
                }

                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                Singleton<LoadingViewModule>.Ins.Loading(true, true);
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Store_UIView>("Store_Main", (sw) =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                }, eStoreSettingsData.WorldBossStore);

                break;
            // Hides the boss model and scene_root under the ranking screen; OnUpdateUI restores
            // both.
            case eWorldBossHome_BtnGroup.Ranking_Btn:
                if (m_worldBossModule.WorldFight_Home_3DModelRoot != null)
                {
                    m_worldBossModule.WorldFight_Home_3DModelRoot.SetActive(false);
                }

                //場景上多餘的東西一併收起來
                GameObject mSceneRootGo = GetGO(m_WBScene.transform, "scene_root");
                if (mSceneRootGo != null)
                {
                    mSceneRootGo.SetActive(false);
                }

                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

                Singleton<LoadingViewModule>.Ins.Loading(true);

                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<WorldBoss_Rank_CBT2>("WorldFightRank_main", (iUIView) =>
                {
                    iUIView.OpenRankByPreUI(WorldBoss_Rank_CBT2.eWorldRankType.Btn_Tank, WorldBoss_Rank_CBT2.eWorldRankScoreType.Btn_TopScore);
                });
                break;

            // Hides the model, opens the chest panel and switches the return button to the chest
            // title without its info button. OnEscKeyCalled reverses these changes. The panel's
            // callback refreshes the red dot after its state may have changed.
            case eWorldBossHome_BtnGroup.Rule_Btn:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                if (m_worldBossModule.WorldFight_Home_3DModelRoot != null)
                {
                    m_worldBossModule.WorldFight_Home_3DModelRoot.SetActive(false);
                }
                if (mChestSubUIView != null)
                {
                    mChestSubUIView.ShowChestInfo(() =>
                    {
                        #region 關預設 Bool 在執行關紅點
                        SetRedDotForBtn(eWorldBossHome_BtnGroup.Rule_Btn);
                        #endregion
                    });//寶箱資訊
                    m_ReturnBtnGO.GetComponent<ReturnBtnScript>().SetInfoBtnStatus(false);
                    m_ReturnBtnGO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.WorldBoss_Chest);
                }

                break;

            case eWorldBossHome_BtnGroup.AddImageON:
                if (m_worldBossModule.ExtraBuyNeedItem != null)
                {
                    // A shortfall of the required item opens a purchase window for two specific
                    // item IDs, or a not-enough message for any other item, and stops there.
                    if (Singleton<ItemModule>.Ins.GetItem(m_worldBossModule.ExtraBuyNeedItem.itemID).amount < m_worldBossModule.ExtraBuyNeedItem.amount)
                    {
                        #region 不足時開啟購買視窗
                        if (m_worldBossModule.ExtraBuyNeedItem.itemID == 200000001)
                        {
                            Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                        }
                        else if (m_worldBossModule.ExtraBuyNeedItem.itemID == 200000050)
                        {
                            Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                        }
                        else
                        {
                            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(String.Empty, String.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_something_not_enought), m_worldBossModule.ExtraBuyNeedItem.Name), null);
                        }

                        #endregion
                        return;
                    }
                    string mValue = string.Empty;
                    #region 語言化
                    mValue = string.Format(GetGameText(eGameText.DialogSentence.message_content_resetWBCount), m_worldBossModule.ExtraBuyNeedItem.Name, m_worldBossModule.ExtraBuyNeedItem.amount.ToString());

                    #endregion
                    // Confirming sends the purchase packet, and SetFightBtn then redraws the
                    // counts and add-button state; declining does nothing.
                    Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_MessageWithDiamond_TextDialog(GetGameText(eGameText.DialogSentence.message_title_resetWBCount), mValue, m_worldBossModule.ExtraBuyNeedItem.amount, () =>
                    {
                        #region 購買額外次數封包
                        m_worldBossModule.SyncBuyExtraCountPacket(() =>
                        {
                            SetFightBtn();
                        });
                        #endregion
                    }, () =>
                    {
                    }, null);
                }
                else
                {
                    Debug.LogError("消耗道具為空 請找 阿傑~!!");
                }
                break;

            case eWorldBossHome_BtnGroup.AddImageOff:
                string _message = string.Empty;
                #region 語言化
                _message = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_reset_full);// "挑戰次數已滿";
                #endregion

                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, _message, null);
                break;

            // Choosing the current representative again does nothing. Otherwise the server is
            // updated first, and only its callback changes iconID locally and rebuilds the icon.
            case eWorldBossHome_BtnGroup.Btn_change:
                Singleton<LoadingViewModule>.Ins.Loading(true);
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_SelectBadge>("Global_MainUI_SelectBadge", (iUIView) =>
                {
                    iUIView.ShowSelectHeroView((_role) =>
                    {
                        #region 跳過
                        if (Singleton<PlayerModule>.Ins.iconID == _role.serialID)
                            return;
                        #endregion
                        Singleton<AccountNetworkModule>.Ins.SetRepresentative(_role.serialID, () =>
                        {
                            Singleton<PlayerModule>.Ins.iconID = _role.serialID;
                            SetMyHeroIcon();
                        });
                    });
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                });

                break;

            default:
                break;
        }
    }
    /// <summary>
    /// iNeedUICall false is the OnDirectlyCloseThisUI path, which destroys the object itself
    /// instead of going through OnUIDismiss. Before that, the shared home background scene gets its
    /// lighting settings back and is made active.
    /// </summary>
    private void ClostThisUI(bool iNeedUICall = true)
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        // This runs before the module's 3D root is hidden below.
        Singleton<WorldBossModule>.Ins.ExitWorldBoss();
        if (m_ReturnBtnCommand != null)
        {
            m_ReturnBtnCommand();
        }

        if (Singleton<WorldBossModule>.Ins.WorldFight_Home_3DRoot != null)
        {
            Singleton<WorldBossModule>.Ins.WorldFight_Home_3DRoot.SetActive(false);
        }

        // The boss model is destroyed here so the next open creates a fresh one in SetBossInfo.
        if (m_3DModle != null)
        {
            Destroy(m_3DModle);
        }
        //切換原SceneBG 場景
        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
        {
            Singleton<SceneModule>.Ins.ChangeLighttingSettings(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
        }

        if (iNeedUICall)
        {
            OnUIDismiss(() =>
            {
                DesrtoyUIView_MySelf();
            });
        }
    }

    /// <summary>
    /// Stores the action ClostThisUI runs on close; a later call replaces the earlier one.
    /// </summary>
    public void SetReturnBtnCommand(System.Action iCommand)
    {
        m_ReturnBtnCommand = iCommand;
    }
}
