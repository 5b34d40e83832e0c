/*
 * Runs the main screen of the WuDou PvP mode: Awake caches the layout objects, attaches the stage
 * and rank-down sub views and wires the buttons, and Start fills texts, builds the last-week rank
 * rows and creates the render-texture camera, whose callback stores the camera and its "hero_root"
 * and then calls UIInitEnd. Entering the stage requests the player list, hides the homepage, shows
 * the leader's 3D model and activates the stage view, which then triggers the rank-down check.
 * Back either closes the screen or returns from the stage to the homepage. OnUpdateUI refreshes
 * team icons and fight power when a growth screen closes. The public members pass network module
 * data to the sub views, which reach this screen through SetUnderWhichMainUI. OnActiveCamera and
 * OnActiveBehalfRole dereference the camera fields, so they need the camera callback to have run.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using VALMEMEXUtility = RPSUtility;
using static RPSUtility;

public class WuDouPvP_MainUI : MainUIBase
{
    /// <summary>
    /// Filled in Awake from a list of names, and Layout indexes it by the eMain value, so the enum
    /// and the name list must keep the same order and length; for example Root_ScrollContent is 6
    /// and maps to "content_copy".
    /// </summary>
    private GameObject[] m_layout_GOs;
    private enum eMain
    {
        Click_IntoStore,
        Click_IntoRewardRank,
        Click_IntoWuDouStage,
        Group_MyTeamRoleIcon,
        Group_Server,
        Root_RankIcon,
        Root_ScrollContent,
        View_Homepage,
        View_WuDouStage,
        View_RankDownstairs,
        Txt_Server,
        Txt_Server_Value,
        Txt_ComposeTeam,
        Txt_FightingPower,
        Txt_FightingPower_Value,
        Txt_No_LastWeek_WuDou_Data,
        Group_Last_week_rank,
    }

    private UnityEngine.UI.LoopVerticalScrollRect m_loop_ChallengeList;
    private WuDouStage_SubUI m_stageUI;
    private WuDouRankDown_SubUI m_rankDownstairUI;
    private WuDouPvPNetWorkModule m_net_WuDou;
    /// <summary>
    /// The "hero_root" child of the camera, set in the camera callback; OnActiveBehalfRole loads a
    /// model into it only while it has no children, so the model is created once and later only
    /// reactivated.
    /// </summary>
    private GameObject m_root_behalfRole;
    /// <summary>
    /// Created inactive in Start and turned on by OnActiveCamera; OnDestroy destroys it explicitly
    /// along with this screen.
    /// </summary>
    private GameObject m_group_RTCamera;

    #region UIBaseVirtual
    public override void OnCreateUISend(params object[] iObject)
    {
    }

    /// <summary>
    /// Both close paths call this before destroying, passing the OnDestroy state and the main UI
    /// that GetMainUI_FrontOf returns for this screen.
    /// </summary>
    private void OnCloseSetting()
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnDestroy, VALMEMEXUtility.Logic.GetMainUI_FrontOf(this));
    }

    /// <summary>
    /// Destroys the GameObject immediately, while the Esc path goes through DesrtoyUIView_MySelf
    /// instead.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        GameObject.Destroy(this.gameObject);
    }

    public override void OnEscKeyCalled()
    {
        OnCloseSetting();
        DesrtoyUIView_MySelf();
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    /// <summary>
    /// iDestroyUIClassType is the type of the screen that was closed; the two growth screens can
    /// change the team, so both refresh icons, fight power and the network module's team power, and
    /// the stage view is refreshed only while active.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);

        // 刷新UI
        if (iDestroyUIClassType == typeof(RoleGrowth_Team))
        {
            OnActiveCamera();
            OnUpdate_TeamRoleIcon_FightPower();
            m_net_WuDou.OnUpdateTeamPower();
            if (m_stageUI.IsActive())
                m_stageUI.OnUpdate_FightPower();
        }
        else if (iDestroyUIClassType == typeof(CharacterGrowth_Steam_UIView))
        {
            OnActiveCamera();
            OnUpdate_TeamRoleIcon_FightPower();
            m_net_WuDou.OnUpdateTeamPower();
            if (m_stageUI.IsActive())
                m_stageUI.OnUpdate_FightPower();
        }
        else if(iDestroyUIClassType == typeof(Global_MainUI_BattleReport))
        {
            // Closing the battle report only affects the report red dot on the stage view.
            m_stageUI.OnUpdate_RedDot_Report();
        }
    }
    #endregion

    #region UITool
    GameObject Layout(eMain ieMain)
    {
        return m_layout_GOs[(int)ieMain];
    }
    /// <summary>
    /// Looks up a named descendant of a cached layout object, e.g. "Global_RedPoint" under the
    /// stage button.
    /// </summary>
    GameObject Child(eMain ieMain, string iChildGO)
    {
        return GetGO(Layout(ieMain).transform, iChildGO);
    }
    #endregion

    #region UnityFunc
    private void Awake()
    {
        // Layout
        {
            // The order of these names must match eMain exactly; adding an entry to one without
            // the other shifts every later lookup.
            m_layout_GOs = GetGOs(
                new string[]{
                    "Btn_Store",
                    "Btn_Rank",
                    "Btn_PVP",
                    "Group_HeroIcon",
                    "Group_Server",
                    "Root_RankIcon",
                    "content_copy",
                    "RankMode",
                    "PVP_SubUI_Home",
                    "Rank_down",
                    "Text_MyServer",
                    "Text_MyServer_Num",
                    "Text_MyName",
                    "Text_Battle",
                    "Text_Battle_Num",
                    "Text_Tip",
                    "Title",
                }
            );
        }

        // Sub views are attached in Awake so they exist before Start and before any click handler
        // uses them.
        m_stageUI = AddSubUIView<WuDouStage_SubUI>(eMain.View_WuDouStage);
        m_rankDownstairUI = AddSubUIView<WuDouRankDown_SubUI>(eMain.View_RankDownstairs);
        m_net_WuDou = Singleton<WuDouPvPNetWorkModule>.Ins;

        // 返回鈕
        {
            GameObject lReturnBtn = CreateReturnButton_AndAutoAddParent();
            ReturnBtnScript lReturnbtnScript = lReturnBtn.AddComponent<ReturnBtnScript>();

            lReturnbtnScript.AddReturnBtnCloseEvent(OnClick_Back);
            lReturnbtnScript.SetReturnBtnTitleName(eSystemIDData.WuDouPVP);
            // "-1" is the same default input id that SetClickComponent uses.
            lReturnbtnScript.AddInfoBtnEvent(OnClick_IntoSystemTutorial, "-1");

            // 返回首頁鈕
            CreateHomeButton_AndAutoAddParent();
        }

        // 進入獎勵排名
        SetClickComponent(eMain.Click_IntoRewardRank, OnClick_IntoRewardPage);

        // 進入商店
        SetClickComponent(eMain.Click_IntoStore, OnClick_IntoWuDouStore);

        // 進入戰鬥
        SetClickComponent(eMain.Click_IntoWuDouStage, OnClick_IntoWuDouStage);
        // Replaces the default "-1" input id with "35_02" on the stage button's BtnClickEvent.
        Layout(eMain.Click_IntoWuDouStage).GetComponent<BtnClickEvent>().InputID = "35_02";

        // The rank icon root stays hidden on this screen.
        Layout(eMain.Root_RankIcon).SetActive(false);
        // The server group is shown only when Logic reports more than one server.
        Layout(eMain.Group_Server).SetActive(Logic.IsMultipleServer());
    }

    private void Start()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_ComposeTeam), eGameText.UIPhrase.WuDouPvPUI.compose_team);
        ExtendFunction.SetText(Layout(eMain.Txt_Server), eGameText.UIPhrase.WuDouPvPUI.server);
        ExtendFunction.SetText(Layout(eMain.Txt_Server_Value), MyServerName);

        ExtendFunction.SetText(Layout(eMain.Txt_FightingPower), eGameText.UIPhrase.WuDouPvPUI.defence_fight_power);
        ExtendFunction.SetText(Layout(eMain.Click_IntoStore).transform.Find("Text"), eGameText.UIPhrase.WuDouPvPUI.wu_dou_store);
        ExtendFunction.SetText(Layout(eMain.Click_IntoRewardRank).transform.Find("Text"), eGameText.UIPhrase.WuDouPvPUI.reward_rank);

        // 上周排名
        {
            
            ExtendFunction.SetText(Child(eMain.Group_Last_week_rank, "Text_Title"), eGameText.UIPhrase.WuDouPvPUI.last_week_rank);

            // An empty list leads to the no-data branch below.
            List<WuDouPvPNetWorkModule.LastWeekRank> lList_LastWeekRank_data = m_net_WuDou.GetList_LastWeekRank();

            // The tip is visible exactly when there is no last-week data.
            Layout(eMain.Txt_No_LastWeek_WuDou_Data).SetActive(lList_LastWeekRank_data.Count <= 0);
            if (lList_LastWeekRank_data.Count > 0)
            {
                // The rows are children placed in advance: a row shows data only if its sibling
                // index is below the entry count. With 10 rows and 3 entries, rows 0–2 are filled
                // and rows 3–9 are hidden; entries beyond the number of rows are not shown.
                foreach (Transform lElement in Layout(eMain.Root_ScrollContent).transform)
                {
                    GameObject lScrollComponent_GO = lElement.gameObject;
                    lScrollComponent_GO.SetActive(lElement.GetSiblingIndex() < lList_LastWeekRank_data.Count);

                    // Start runs once per component, so each active row gets exactly one element
                    // added here.
                    if (lScrollComponent_GO.activeSelf)
                        lScrollComponent_GO.AddComponent<LastWeekRankPlayerElement>().SetServerData(lList_LastWeekRank_data[lElement.GetSiblingIndex()]);
                }
            }
            else
            {
                Layout(eMain.Root_ScrollContent).SetActive(false);
                ExtendFunction.SetText(Layout(eMain.Txt_No_LastWeek_WuDou_Data), eGameText.UIPhrase.WuDouPvPUI.tip_no_wu_dou_data);
            }
        }

        OnUpdate_RedDot();
        OnUpdate_TeamRoleIcon_FightPower();

        // The callback keeps the camera hidden until OnActiveCamera, stores it and its hero root,
        // and only then calls UIInitEnd, so initialisation finishes after the camera exists.
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_WuDouPVP", delegate(GameObject iCamera)
            {
                iCamera.SetActive(false);
                m_group_RTCamera = iCamera;
                //-----------------------
                m_root_behalfRole = GetGO(m_group_RTCamera.transform, "hero_root");
                //----
                UIInitEnd();
            });
    }

    private void OnDestroy()
    {
        GameObject.Destroy(m_group_RTCamera);
    }
    #endregion

    #region FuncSubUI
    /// <summary>
    /// Adds the view as a component on its layout object and links it back to this screen, so the
    /// view can read the public properties, as WuDouRankDown_SubUI does through its MainUI cast.
    /// </summary>
    T AddSubUIView<T>(eMain ieMain) where T : SubUIBase
    {
        T lView = Layout(ieMain).AddComponent<T>();
        lView.SetUnderWhichMainUI(this);

        return lView;
    }

    void SetClickComponent(eMain ieMain, Action iClickAction, string iInputId = "-1")
    {
        SetClickComponent(Layout(ieMain), iClickAction, iInputId);
    }
    #endregion

    #region Click
    /// <summary>
    /// Has two states: outside the stage view it closes the whole screen like Esc; inside it, it
    /// shows the homepage, deactivates the stage view and hides the role model.
    /// </summary>
    void OnClick_Back()
    {
        PlaySE("02_ClickBack");

        // Status(Default)
        if (!m_stageUI.IsActive())
        {
            OnEscKeyCalled();
        }
        // Status(WuDouStage)
        else
        {
            Layout(eMain.View_Homepage).SetActive(true);
            m_stageUI.OffActive();
            OffActiveBehalfRole();
        }
    }

    void OnClick_IntoSystemTutorial()
    {
        PlaySE("01_ClickInto");

        // The loading view stays up until the rule screen's creation callback has filled in the
        // text.
        Singleton<LoadingViewModule>.Ins.Loading(true);

        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Rule>("Global_MainUI_rule",
              delegate(Global_MainUI_Rule iUIView)
              {
                  iUIView.ShowRuleView(GetGameText(eGameText.GuideSentence.wudou_Title), GetGameText(eGameText.GuideSentence.wudou_Content));
                  Singleton<LoadingViewModule>.Ins.Loading(false);
              }
        );
    }

    void OnClick_IntoWuDouStore()
    {
        PlaySE("01_ClickInto");

        Singleton<LoadingViewModule>.Ins.Loading(true, true);

        // The store opens with the WuDou store setting as its creation argument, and the loading
        // view closes in the creation callback.
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Store_UIView>("Store_Main", delegate(Store_UIView iSW)
        {
            Singleton<LoadingViewModule>.Ins.Loading(false);
        }
        , new object[] { eStoreSettingsData.WuDouStore });
    }

    void OnClick_IntoRewardPage()
    {
        PlaySE("01_ClickInto");

        Singleton<LoadingViewModule>.Ins.Loading(true);

        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<WuDouPVP_MainUI_RankBonus>("WuDouPVP_MainUI_Rank",
            delegate(WuDouPVP_MainUI_RankBonus iRankBounsUI)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
                // The rank screen gets the current top-player list from the network module.
                iRankBounsUI.OnSettingRankBoard(List_TopPlayer);
            }
        );
    }

    void OnClick_IntoWuDouStage()
    {
        PlaySE("01_ClickInto");

        Singleton<LoadingViewModule>.Ins.Loading(true);

        // The homepage is hidden only after the player list request completes, and the loading
        // view stays up until the stage view's own OnActive callback has run the rank-down check.
        m_net_WuDou.Request_WuDouPlayerList(() =>
            {
                Layout(eMain.View_Homepage).SetActive(false);
                OnActiveBehalfRole();

                m_stageUI.OnActive(() =>
                {
                    // 判斷是否需要顯示掉階層鈕
                    OnCheckIsRankDown();

                    Singleton<LoadingViewModule>.Ins.Loading(false);
                });
            });
    }
    #endregion

    #region
    public void OnActiveCamera()
    {
        m_group_RTCamera.SetActive(true);
    }

    /// <summary>
    /// Shows the rank-down popup only when the network module reports that the player's rank
    /// dropped; otherwise the popup keeps its hidden state.
    /// </summary>
    public void OnCheckIsRankDown()
    {
        if (m_net_WuDou.IsRankDown())
        {
            m_rankDownstairUI.OnActive();
        }
    }

    /// <summary>(字) 自己的區服名稱</summary>
    public string MyServerName { get { return Singleton<AccountModule>.Ins.MyServerName; } }

    /// <summary>(表演結構) 挑戰者排名列表</summary>
    public List<WuDouPvPNetWorkModule.ChallengePlayer> List_ChallengePlayer { get { return m_net_WuDou.GetList_ChallengePlayer(); } }

    /// <summary>(表演結構) 最高紀錄者排名列表</summary>
    public List<WuDouPvPNetWorkModule.ChallengePlayer> List_TopPlayer { get { return m_net_WuDou.GetList_TopPlayer(); } }

    /// <summary>(字) 進入戰鬥前的世界排名</summary>
    public int Rank_Preivously { get { return m_net_WuDou.MyLastEnterRank; } }

    /// <summary>(字) 目前戰鬥後的世界排名</summary>
    public int Rank_Current { get { return m_net_WuDou.MyCurrentRank; } }

    /// <summary>(Num) 已購買挑戰次數</summary>
    public int GetCount_HaveBoughtChallenge() { return m_net_WuDou.GetCount_HaveBoughtChallenge(); }

    /// <summary> (值) 我的鬥戰力(統合,以防萬一)</summary>
    public string FightPower { get { return Singleton<TeamModule>.Ins.GetFightPowerBy(TeamType.WuDouPVP).ToString(); } }
    #endregion

    #region RedDot
    /// <summary>
    /// Reads the red point's current visibility, which OnUpdate_RedDot sets from the red dot
    /// module.
    /// </summary>
    public bool IsMainUIRedDot() { return Child(eMain.Click_IntoWuDouStage, "Global_RedPoint").activeSelf; }
    public void AddMainUIRedDot() { Singleton<RedDotModule>.Ins.AddColiseumPageRedDot(eSystemIDData.WuDouPVP); }
    public void RemoveMainUIRedDot() { Singleton<RedDotModule>.Ins.RemoveColiseumPageRedDot(eSystemIDData.WuDouPVP); }
    /// <summary>
    /// Refreshes both the stage button's red point and the stage view's report red dot.
    /// </summary>
    public void OnCheckRedDot() { OnUpdate_RedDot(); m_stageUI.OnUpdate_RedDot_Report(); }
    #endregion

    #region BeHalfRole
    void OnActiveBehalfRole()
    {
        // 創建
        if (m_root_behalfRole.transform.childCount == 0)
        {
            // The model is requested asynchronously and attached under the hero root without
            // keeping the world position.
            RoleMain lRole = GetRole();
            Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(lRole.RoleModelID, lRole.StarLv, delegate(GameObject iRoleModel)
                {
                    Utility.AddChild(iRoleModel, m_root_behalfRole, false);
                }
                );
        }

        m_root_behalfRole.SetActive(true);
    }

    void OffActiveBehalfRole()
    {
        m_root_behalfRole.SetActive(false);
    }

    /// <summary>
    /// Uses the leader's serial id, and if no owned role matches, builds a temporary RoleMain from
    /// the leader's role id so a model can still be shown.
    /// </summary>
    RoleMain GetRole()
    {
        int lSid = Singleton<PlayerModule>.Ins.iconClass.leaderRole.roleSid;
        RoleMain lRole = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(lSid);
        return lRole != null ? lRole : new RoleMain(Singleton<PlayerModule>.Ins.iconClass.leaderRole.roleID);
    }
    #endregion

    #region UpdateUI
    /// <summary>
    /// The stage button's red point follows the red dot module's state for this system.
    /// </summary>
    public void OnUpdate_RedDot() { Child(eMain.Click_IntoWuDouStage, "Global_RedPoint").SetActive(Singleton<RedDotModule>.Ins.GetIsNeedRedDot(eSystemIDData.WuDouPVP)); }

    // 更新 "我的上陣人物頭像" & "鬥戰力"
    void OnUpdate_TeamRoleIcon_FightPower()
    {
        // 取出我的上陣資料
        RoleMain[] lMyAllMember = Singleton<TeamModule>.Ins.GetWuDouPvPTeam().GetAllMember();

        // 上陣人物-更新
        foreach (Transform lChild in Layout(eMain.Group_MyTeamRoleIcon).transform)
        {
            // Icon slot i shows team member i, so GetAllMember must return at least as many
            // entries as there are icon slots. GetorAddComponent reuses the icon component on
            // repeated refreshes from Start and OnUpdateUI.
            lChild.gameObject.GetorAddComponent<CacheRoleIcon_SubUI>().SetRole(lMyAllMember[lChild.GetSiblingIndex()],
                (RoleMainIcon iRoleIcon) =>
                {
                    iRoleIcon.SetIconType_Role(false);
                    iRoleIcon.LongPressEnterLibary();
                }
            );
        }

        // 鬥戰力-更新
        ExtendFunction.SetText(Layout(eMain.Txt_FightingPower_Value), FightPower);
    }
    #endregion

    #region LastWeekRankPlayerElement
    /// <summary>
    /// Fills one last-week rank row; its eMain and Layout shadow the outer screen's and index only
    /// this row's name list.
    /// </summary>
    class LastWeekRankPlayerElement : SubUIBase
    {
        private GameObject[] m_layout_GOs;
        private enum eMain
        {
            Root_RankIcon,
            Group_RoleIcon,
            Txt_Name_Player,
            Txt_Name_Server,
            Txt_FightPower,
            Txt_FightPower_Value,
            Group_Server,
        }
        GameObject Layout(eMain ieMain)
        {
            return m_layout_GOs[(int)ieMain];
        }
        private void Awake()
        {
            // As in the outer screen, the order of these names must match this class's eMain.
            m_layout_GOs = GetGOs(
                new string[]{
                    "Rank_lv_Root",
                    "Iconlist",
                    "PlayerName_Text",
                    "ServerName_Text",
                    "Text_Title",
                    "Text_FightPower",
                    "ServerName",
                }
            );
            // The server name is shown only on multi-server setups.
            Layout(eMain.Group_Server).SetActive(VALMEMEXUtility.Logic.IsMultipleServer());
        }

        public void SetServerData(WuDouPvPNetWorkModule.LastWeekRank iLastWeekRank)
        {
            ExtendFunction.SetText(Layout(eMain.Txt_Name_Player), iLastWeekRank.Name);
            ExtendFunction.SetText(Layout(eMain.Txt_Name_Server), iLastWeekRank.Server);
            ExtendFunction.SetText(Layout(eMain.Txt_FightPower), eGameText.UIPhrase.Global.fighting_power);
            ExtendFunction.SetText(Layout(eMain.Txt_FightPower_Value), iLastWeekRank.FightingPower.ToString());

            // Turns the entry's rank number into an icon on the rank icon root.
            Layout(eMain.Root_RankIcon).AddComponent<SimpleIcon>().SetRankIcon(iLastWeekRank.Rank);

            // -----
            foreach (Transform lRoleIcon in Layout(eMain.Group_RoleIcon).transform)
            {
                int lIndex = lRoleIcon.GetSiblingIndex();
                // Slots beyond the team's length get a null role; with a team of 3 and 5 slots,
                // slots 3 and 4 receive null.
                RoleMain lRole = (lIndex < iLastWeekRank.Team.Length) ? iLastWeekRank.Team[lIndex] : null;

                lRoleIcon.gameObject.AddComponent<CacheRoleIcon_SubUI>().SetRole(lRole,
                    (RoleMainIcon iRoleIcon) =>
                        {
                            iRoleIcon.SetIconType_Role(false);
                            iRoleIcon.LongPressEnterLibary();
                        }
                    );
            }
        }
    }
    #endregion
}
