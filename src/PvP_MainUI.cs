/*
 * Runs the PvP home screen and routes its buttons, network requests and red dots. Awake caches the
 * time and PvP modules, works out the next ranking settlement time, adds the home sub view and
 * builds the return and home buttons. Start then loads the render camera and the leader's 3D model
 * in nested callbacks. The sub view hands in data through SetHomeInfoData and reads it back
 * through the getters. Each request handler adds its ResponseAction before sending, and most show
 * the loading overlay until a stacked UI is built. A second component watches a LoopScrollRect and
 * reports the last child once per drag after the scroll passes a computed point.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PvP_MainUI : MainUIBase
{
    #region Data.
    private TimeModule m_timeModule;
    private PvPNetWorkModule m_PvP_NetWork;
    private PvP_SubUI_Home m_PvP_HomeView;
    /// <summary>
    /// Computed once in Awake. Update counts down to it, so a screen left open past the settlement
    /// keeps the old target and the remaining span goes negative.
    /// </summary>
    private DateTime m_time_PvP_SettlementTime;
    #endregion

    #region 公開給 設定用 自己 PvP Sub UI 的變數.
    /// <summary>
    /// Stays null until the camera callback in Start runs. OnActivityRTCamera and OnCloseSetting
    /// both use it.
    /// </summary>
    private GameObject m_group_RTCamera;
    /// <summary>
    /// Set only by SetHomeInfoData. Every rank, score and power getter, and IsCanChallenge,
    /// dereference it, so SetHomeInfoData must run before any of them.
    /// </summary>
    private PvPNetWorkModule.PvP_HomeInfo m_homeInfo;
    /// <summary>
    /// Stored here and exposed through InitailUICreateOverCallBack; this class does not invoke it
    /// itself.
    /// </summary>
    private Action m_initialUICreateOverCallBack;
    #endregion

    #region Callback func.

    public override void OnCreateUISend(params object[] iObject) { }

    /// <summary>
    /// Runs when a UI stacked above this one is destroyed, with that UI's type. Global settings and
    /// the scroll rect are refreshed every time, and then only the refresh that matches the closed
    /// screen is done.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);
        m_PvP_HomeView.ResetScrollRectActive();

        // Both growth screens can change the team, so both lead to the same team power refresh in
        // the data and then in the view.
        if (iDestroyUIClassType == typeof(RoleGrowth_Team))
        {
            m_homeInfo.OnUpdateTeamPower();
            m_PvP_HomeView.OnUpdateTeamPower();
        }
        else if (iDestroyUIClassType == typeof(CharacterGrowth_Steam_UIView))
        {
            m_homeInfo.OnUpdateTeamPower();
            m_PvP_HomeView.OnUpdateTeamPower();
        }
        else if (iDestroyUIClassType == typeof(Global_MainUI_BattleReport))
        {
            // The module's report state is cleared before the view's dot is hidden, so a later
            // IsRedDot_Report check during close also reads false.
            m_PvP_NetWork.CloseReportRedDotState();
            m_PvP_HomeView.OnReportRedDot(false);
        }

    }

    #region Data (RankAndBonus).

    private PVP_MainUI_RankAndBonus m_pvp_MainUI_RankAndBonus;
    /// <summary>
    /// Gates rank board paging. It is true once a rank board response has arrived and false while a
    /// paging request is in flight. It starts false, so no paging happens before the first
    /// Request_RankBoardInfo answers.
    /// </summary>
    private bool m_isReceiveRespone;

    #endregion

    #region Data (OnClickGetReward).

    private PvP_MainUI_Reward m_pvp_MainUI_Reward;

    #endregion

    /// <summary>嘎一下，是否要重新打開個人的PVP大頭紅點.</summary>
    private void OnCloseSetting()
    {
        // The page red dot is removed only when all three sources are off: challenge right, reward
        // dot and report dot. Otherwise it is re-added with two flags. For example, being able to
        // challenge with no reward gives redId 1 and expireTimes 0, and a report dot alone still
        // adds the dot with 0 and 0.
        if (IsCanChallenge() == false && m_PvP_HomeView.GetRewardRedDot() == false && m_PvP_NetWork.IsRedDot_Report() == false)
        {
            Singleton<RedDotModule>.Ins.RemoveColiseumPageRedDot(eSystemIDData.PVP);
        }
        else
        {
            long redId = (IsCanChallenge()) ? 1 : 0;//挑戰權
            long expireTimes = (m_PvP_HomeView.GetRewardRedDot()) ? 1 : 0;//現在的等級PVP獎勵權
            Singleton<RedDotModule>.Ins.AddColiseumPageRedDot(eSystemIDData.PVP, redId, expireTimes);
        }

        // The camera made in Start is destroyed on both close paths, because both run this method.
        GameObject.Destroy(m_group_RTCamera);
    }

    public override void OnEscKeyCalled()
    {
        OnCloseSetting();

        // The Esc path closes through the base class helper, while OnDirectlyCloseThisUI destroys
        // the GameObject directly.
        DesrtoyUIView_MySelf();
    }

    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();

        GameObject.Destroy(this.gameObject);
    }

    public override void OnUIMessage(params object[] iObject) { }
    #endregion

    #region Get&Set function.
    private void OnLoading()
    {
        // Shows the loading overlay. Every handler below pairs it with OffLoading, usually inside
        // the callback that finishes building the UI.
        Singleton<LoadingViewModule>.Ins.Loading(true);
    }

    private void OffLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false);
    }
    #endregion

    #region Unity life cycle.
    private void Awake()
    {
        // The singletons are cached before GetTime_PvPRankSettlement runs, and the home view is
        // created and linked before OnSettingSystemLeave.
        m_timeModule = Singleton<TimeModule>.Ins;
        m_PvP_NetWork = Singleton<PvPNetWorkModule>.Ins;
        m_time_PvP_SettlementTime = GetTime_PvPRankSettlement();

        // Adds the sub view to the child named "PVP_SubUI_Home" and gives it a reference back to
        // this screen. The same reference is also passed to ReportElementHandler_UIComp through a
        // call on the type.
        m_PvP_HomeView = GetGO("PVP_SubUI_Home").AddComponent<PvP_SubUI_Home>();
        m_PvP_HomeView.OnSetPvPSubUIMain(this);
        ReportElementHandler_UIComp.Set_PvP_SubUI_Main(this);

        OnSettingSystemLeave();
    }

    private void Start()
    {
        // Runs in two nested steps. The camera is created and kept hidden, then the leader's model
        // is built with its model ID and star level and placed under the camera's "hero_root", and
        // only then is UIInitEnd called. The camera stays inactive until OnActivityRTCamera.
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_PVP_hero_root", (iCamera) =>
        {
            iCamera.SetActive(false);
            m_group_RTCamera = iCamera;

            RoleMain iMyMainRole = GetRole();
            Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(iMyMainRole.RoleModelID, iMyMainRole.StarLv, (iRoleModel) =>
            {
                iRoleModel.AddChild(GetGO(m_group_RTCamera.transform, "hero_root"));
                UIInitEnd();
            });
        });
    }

    private void Update()
    {
        // Each frame passes the remaining TimeSpan until settlement, measured against server time,
        // to the view.
        m_PvP_HomeView.OnUpdatePvPSettlementTime(m_time_PvP_SettlementTime - m_timeModule.ServerTime);
    }

    #endregion

    #region Private function.

    private RoleMain GetRole()
    {
        int roleSid = Singleton<PlayerModule>.Ins.iconClass.leaderRole.roleSid;
        // If no role matches the leader's serial ID, a new RoleMain is built from the leader's
        // roleID so the model call in Start still gets a model ID and star level.
        RoleMain role = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(roleSid);

        return role != null ? role : new RoleMain(Singleton<PlayerModule>.Ins.iconClass.leaderRole.roleID);
    }

    /// <summary>
    /// Returns the next Monday at 05:00 server time. Sunday: 1 - 0 = 1 day, so the next day at
    /// 05:00. Monday before 05:00: today at 05:00. Tuesday: the difference is -1, so the final line
    /// adds 7 - 2 + 1 = 6 days. Monday at or after 05:00: 7 - 1 + 1 = 7 days.
    /// </summary>
    private DateTime GetTime_PvPRankSettlement()
    {
        DateTime iServerNow = Singleton<TimeModule>.Ins.ServerTime;
        DateTime iNow = iServerNow.Date.AddHours(5);
        int iToday = (int)iServerNow.DayOfWeek;
        int iDiffDays = (int)DayOfWeek.Monday - iToday;

        if (iToday != (int)DayOfWeek.Monday)
        {
            if (iDiffDays > 0)
            {
                return iNow.AddDays(iDiffDays);
            }
        }
        else if (iServerNow.Hour < 5)
        {
            return iNow;
        }

        // Covers Tuesday to Saturday and Monday at or after 05:00. For example, Saturday adds 7 -
        // 6 + 1 = 2 days, which lands on Monday.
        return iNow.AddDays(7 - iToday + (int)DayOfWeek.Monday);
    }

    #endregion

    #region 關閉 UI 的時候執行.

    #region 設定 "返回" 和 "Home" 按鈕.

    private void OnSettingSystemLeave()
    {
        // The return button leaves PvP through OnClick_LeavePvPSystem, and its info button opens
        // the rules view.
        var iLeaveBar = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        iLeaveBar.SetReturnBtnTitleName(eSystemIDData.PVP);
        iLeaveBar.AddReturnBtnCloseEvent(OnClick_LeavePvPSystem, "22_01");
        iLeaveBar.AddInfoBtnEvent(ShowRuleUIView);

        CreateHomeButton_AndAutoAddParent();
    }

    #endregion

    #endregion

    #region Sub UI need function.

    #region Initial Setting.

    /// <summary>
    /// The data and callback are stored before OnInitialSetting runs, so any getter the view calls
    /// during that setup reads the new home info.
    /// </summary>
    public void SetHomeInfoData(PvPNetWorkModule.PvP_HomeInfo iHomeInfo, Action iUICreateOverCallBack)
    {
        m_homeInfo = iHomeInfo;
        m_initialUICreateOverCallBack = iUICreateOverCallBack;
        m_PvP_HomeView.OnInitialSetting();
    }

    public Action InitailUICreateOverCallBack { get { return m_initialUICreateOverCallBack; } }

    #endregion

    #region Element.

    #region Pvp_TipIcon.
    public int Get_Rank()
    {
        return m_homeInfo.PvP_Rank;
    }

    public string Get_RankIcon()
    {
        // Forwards the current rank to the overload, which maps any rank to an icon name through
        // RPSUtility.
        return Get_RankIcon(Get_Rank());
    }

    public string Get_RankIcon(int iRank)
    {
        return RPSUtility.Logic.GetIconByRank(iRank);
    }

    public string Get_FightPower_Defence()
    {
        return m_homeInfo.PvP_DefendPower.ToString();
    }

    public string Get_FightPower_Atk()
    {
        return m_homeInfo.PvP_FightingPower.ToString();
    }

    public int Get_Score()
    {
        return m_homeInfo.PvP_Score;
    }

    public int Get_Wins()
    {
        return m_homeInfo.PvP_Wins;
    }

    public int Get_Winning()
    {
        return m_homeInfo.PvP_Winning;
    }

    public bool IsShowRedDot_Wins()
    {
        return m_homeInfo.IsShowRedDot_Wins();
    }

    public bool IsShowRedDot_Winning()
    {
        return m_homeInfo.IsShowRedDot_Winning();
    }

    public bool IsShowRedDot_Report()
    {
        return m_PvP_NetWork.IsRedDot_Report();
    }
    #endregion

    #region SelectRival

    public bool IsCanBuyChallengeCount()
    {
        int iMaxBuyChallengeCount;
        // True only when the module allows another purchase and the challenge count is not already
        // full. The out maximum is not needed here.
        return m_PvP_NetWork.IsCanBuyChallengeCount(out iMaxBuyChallengeCount) && (m_PvP_NetWork.IsCountFull_Challenge() == false);
    }

    public string GetTxt_RemainChallengeCount()
    {
        return m_homeInfo.RemainChallengeCount.ToString();
    }

    public int MaxCount_ChallengePlayer()
    {
        return m_PvP_NetWork.MaxCount_ChallengePlayer();
    }

    /// <summary>註: 10 位玩家，Element 要 顯示 9 個 </summary>
    public PvPNetWorkModule.PvP_PlayerInfo[] GetAry_PlayerInfos()
    {
        return m_homeInfo.PvP_PlayerInfos;
    }

    /// <summary>
    /// Calls OnSettingFakerPlayerInfo on every read; nothing is cached on this side.
    /// </summary>
    public PvPNetWorkModule.PvP_PlayerInfo FakerPlayer { get { return m_homeInfo.OnSettingFakerPlayerInfo(); } }
    #endregion
    #endregion

    #region Button event.

    public bool IsRankAfterThree()
    {
        // For example, rank 4 gives true and rank 3 gives false.
        return Get_Rank() > 3;
    }

    public bool IsCanChallenge()
    {
        return m_homeInfo.IsCanChallenge();
    }

    #region ShowRuleUIView.
    public void ShowRuleUIView()
    {
        // The overlay goes on before the rules UI is created and off only after the callback has
        // filled in the title and text.
        OnLoading();
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Rule>("Global_MainUI_Rule", (iUIView) =>
        {
            iUIView.ShowRuleView
                    (
                        GetGameText(eGameText.UIPhrase.SpecialWord.pvp_rule),
                        GetGameText(eGameText.GuideSentence.rule_PvP)
                    );
            OffLoading();
        });
    }
    #endregion

    #region Show EveryDay reward.

    public PVP_MainUI_RankAndBonus.BonusReward GetPvPReward_CurrentRank()
    {
        // Builds a new BonusReward from the module's current daily reward on each call.
        return new PVP_MainUI_RankAndBonus.BonusReward(m_PvP_NetWork.CurrentPvPReward_Daily);
    }

    #endregion

    #region BTN command -<離開PvP系統>.

    public void OnClick_LeavePvPSystem()
    {
        // Plays the back sound, then takes the same close path as the Esc key, including the red
        // dot update.
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    #endregion

    #region Right << Top RedIcon.

    /// <summary>有推送，才要打開</summary>
    public void OnRewardRedDotClose()
    {
        m_PvP_HomeView.OnRewardRedDot(false);
    }

    /// <summary>檢查PVP獎勵紅點</summary>
    private void OnRewardRedDotOpen()
    {
        m_PvP_HomeView.OnRewardRedDot(true);
    }

    /// <summary>檢查中間PVP的大紅點</summary>
    public void CheckRedDot()
    {
        // expireTimes 1 is the flag OnCloseSetting writes when the reward dot was showing, so
        // reopening the screen restores that dot.
        if (Singleton<RedDotModule>.Ins.GetColiseumRedDotData(eSystemIDData.PVP).expireTimes == 1)
        {
            OnRewardRedDotOpen();
        }

        if (m_PvP_NetWork.IsRedDot_Report())
        {
            m_PvP_HomeView.OnReportRedDot(true);
        }
    }

    #endregion

    #region OnActiveCameraView.

    public void OnActivityRTCamera()
    {
        // Shows the camera that Start keeps hidden. It is null until Start's camera callback has
        // run.
        m_group_RTCamera.SetActive(true);
    }

    #endregion

    #region callback pvp戰鬥結束.

    #region BTN command -<公開競技場>.

    #region Net request (當場挑戰玩家).
    public void Request_ChallengeAndWorship(PvPNetWorkModule.PvP_ChallengeAndWorshipRequest iPacketData)
    {
        // The handler is added before the request is sent. A worship result only shows the items
        // gained. Otherwise the battle starts with the token and both teams from the module.
        iPacketData.ResponseAction += () =>
        {
            if (iPacketData.IsWorhipTargetPlayer())
            {
                ShowDialogIconUIView(iPacketData.GetObjClass);
            }
            else
            {
                int iToken = m_PvP_NetWork.PvPFightToken;
                RoleMain[] iMyPvPTeam = m_PvP_NetWork.GetPvPMyTeam();
                RoleMain[] iOpponentTeam = m_PvP_NetWork.GetPvPOpponentTeam();

                // The home background scene is deleted by hand before the battle starts.
                Singleton<SceneModule>.Ins.DeleteSceneObj(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);//手動刪除主被景
                // When the teaching input check fails, the end-of-battle callback logs an error
                // and returns without closing loading or refreshing. DoAgain only closes loading;
                // any other result refreshes the home screen.
                Singleton<Battle>.Ins.PVP(iToken, iMyPvPTeam, iOpponentTeam, (iBattleSceneObj, iIsWinOrLose, iType) =>
                    {
                        //戰鬥場景結束離場後回呼
                        if (TeachingModule.InputID_Occur_GetTeachingInputResult_static(TeachingModule.FighttingBtnID) == false) { Debug.LogError("PVP戰鬥 卡死在教學模式的 fighttingResult 請檢查~!!"); return; }//強制停留在 PVP 戰鬥教學 強切流程
                        if (iType == BattleResult_UIView.eBattleResultBackType.DoAgain)
                        {
                            OffLoading();
                        }
                        else
                        {
                            OnPvPChallengeOverEvent();
                        }
                    });
            }
        };
        m_PvP_NetWork.RequestChallengeAndWorship(iPacketData);
    }

    /// <summary>
    /// Refreshes the challenge count and base info, then the rank list, and passes OffLoading so
    /// loading closes only after the list update ends.
    /// </summary>
    private void OnPvPChallengeOverEvent()
    {
        m_PvP_HomeView.OnUpdateChallengeCount();
        m_PvP_HomeView.OnSettingPlayerPvPBaseInfo();
        OnUpdateRankListEvent(OffLoading);
    }

    /// <summary>
    /// When the rank changed, the challenger list is fetched again, and the view rebuilds the rank
    /// list and then closes loading through iCloseLoading. When it did not change, only my score
    /// and the faker player are updated, and loading closes at once.
    /// </summary>
    private void OnUpdateRankListEvent(Action iCloseLoading)
    {
        if (m_PvP_NetWork.IsRankChange())
        {
            OnLoading();

            PvPNetWorkModule.PvP_RefreshChallengeRequest iPvPData_Challenge = new PvPNetWorkModule.PvP_RefreshChallengeRequest();
            iPvPData_Challenge.ResponseAction += () =>
            {
                OnPvPChallengerPlayersEvent();
            };
            Request_RefreshChallengerPlayer(iPvPData_Challenge);


            // This local function is declared after the lambda that calls it, which C# allows
            // inside the same block.
            void OnPvPChallengerPlayersEvent()
            {
                m_PvP_HomeView.OnUpdateRankList(iCloseLoading);
            }
        }
        else
        {
            m_PvP_HomeView.OnUpdateElement_MyScore();
            m_PvP_HomeView.OnUpdateFakerPlayer();
            iCloseLoading();
        }
    }
    #endregion

    #region BTN command -<排名獎勵>.

    #region Net request (排名獎勵).

    /// <summary>
    /// On the response, the paging gate opens, the rank view is created and stored, and
    /// OnDynamicLoadingRankBoardInfo is registered as its last-data event so scrolling can load
    /// more.
    /// </summary>
    public void Request_RankBoardInfo(PvPNetWorkModule.PvP_RankBoardInfoRequest iPacketData)
    {
        OnLoading();
        iPacketData.ResponseAction += () =>
        {
            m_isReceiveRespone = true;

            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<PVP_MainUI_RankAndBonus>("PVP_MainUI_Rank", (iUIView) =>
            {
                m_pvp_MainUI_RankAndBonus = iUIView;
                iUIView.OnLastDataEvent(OnDynamicLoadingRankBoardInfo);
                iUIView.OnSettingRankBoard(iPacketData.Ary_PlayerInfos);
                OffLoading();
            });
        };
        m_PvP_NetWork.RequestRankBoardInfo(iPacketData);
    }

    /// <summary>
    /// Ignored while the gate is closed. For example, two triggers before a response send only one
    /// request. The result goes into the view stored by Request_RankBoardInfo, so that method must
    /// have completed first.
    /// </summary>
    private void OnDynamicLoadingRankBoardInfo(int iRequestRank)
    {
        if (m_isReceiveRespone)
        {
            OnLoading();

            m_isReceiveRespone = false;
            PvPNetWorkModule.PvP_RankBoardInfoRequest _packetData = new PvPNetWorkModule.PvP_RankBoardInfoRequest(iRequestRank);
            _packetData.ResponseAction += () =>
            {
                m_isReceiveRespone = true;
                m_pvp_MainUI_RankAndBonus.OnSettingRankBoard(_packetData.Ary_PlayerInfos);
                OffLoading();
            };
            m_PvP_NetWork.RequestRankBoardInfo(_packetData);
        }
    }
    #endregion

    #endregion
    #region BTN command -<挑戰後獲得>/<刷新>.

    #region BTN command -<View排行榜玩家詳細資訊>.

    public void ShowPlayerDetail(Global_MainUI_PlayerNews.PlayerInfo iPlayerInfo)
    {
        OnLoading();
        // iPlayerInfo goes to CreateUI_OnStack as an extra argument. Loading is closed only when
        // the view reports that its icons are created.
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_PlayerNews>("Global_MainUI_PlayerNews_Close2", (iUIView) =>
        {
            iUIView.SetTeamName(GetGameText(eGameText.UIPhrase.SpecialWord.pvp_defend));
            iUIView.RegisterIconCreateOverAction(OffLoading);
        }, iPlayerInfo);
    }

    #region Net Request (詳細資訊).
    public void Request_PlayerDetail(PvPNetWorkModule.PvP_PlayerDetailRequest iPacketData)
    {
        // The overlay opens here and ShowPlayerDetail opens it again before the detail view closes
        // it.
        OnLoading();
        iPacketData.ResponseAction += () =>
        {
            ShowPlayerDetail(iPacketData.GetPlayerInfo());
        };
        m_PvP_NetWork.RequestPlayerDetail(iPacketData);
    }
    #endregion

    #endregion

    #region BTN command -<著名戰報歷史記錄>.

    #region Net Request (詳細資訊).
    public void Request_BattleReportInfo(PvPNetWorkModule.PvP_BattleReportRequest iPacketData)
    {
        OnLoading();
        iPacketData.ResponseAction += () =>
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_BattleReport>("Global_MainUI_PVP_BattleReport", (iUIView) =>
            {
                iUIView.ShowReport_PvP(GetGameText(eGameText.UIPhrase.SpecialWord.pvp_report), (iRootObj_Content) =>
                {
                    // With reports present, OffLoading is handed to ReportElementHandler_UIComp to
                    // call when loading ends, not called here. Each report gets its own element
                    // under the content root. With no reports, loading closes at once.
                    if (iPacketData.Ary_BattleReport.Length > 0)
                    {
                        ReportElementHandler_UIComp.OverUILoadCallBack(OffLoading);
                        foreach (PvPNetWorkModule.PvP_BattleReport iTempBattleReport in iPacketData.Ary_BattleReport)
                        {
                            GameObject iTempElement = iUIView.GetInstantiate_Report();
                            iTempElement.AddChild(iRootObj_Content);

                            var iReportElementHandlerUIComp = iTempElement.GetComponent<ReportElementHandler_UIComp>();
                            iReportElementHandlerUIComp.SetReportInfo(iTempBattleReport);
                            iReportElementHandlerUIComp.OnActive();
                        }
                    }
                    else
                    {
                        OffLoading();
                    }

                });
            });
        };
        m_PvP_NetWork.RequestBattleReportInfo(iPacketData);
    }
    #endregion

    #endregion

    #region Net Request (刷新).
    private void Request_RefreshChallengerPlayer(PvPNetWorkModule.PvP_RefreshChallengeRequest iPacketData)
    {
        // The caller attaches the ResponseAction. This method only sends the request.
        m_PvP_NetWork.RequestRefreshChallengerPlayer(iPacketData);
    }
    #endregion

    #endregion

    #region BTN command -<對戰玩家戰利品>.

    #region Net Request (Update每日勝利獎勵).
    public void Request_DailyRewardList(PvPNetWorkModule.PvP_DailyRewardListRequest iPacketData)
    {
        OnLoading();
        iPacketData.ResponseAction += () =>
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<PvP_MainUI_Reward>("PVP_MainUI_Reward", (iUIView) =>
            {
                // The view is stored so Request_ExchangeReward can refresh its red dot. This means
                // the reward list must be opened before any exchange.
                m_pvp_MainUI_Reward = iUIView;
                iUIView.SetMainUI_PvP(this);
                iUIView.OnSet_WinningReward(iPacketData.Ary_Reward);
                OffLoading();
            });
        };
        m_PvP_NetWork.RequestDailyRewardList(iPacketData);
    }

    #region Net Request (Receive獎勵).
    public void Request_ExchangeReward(PvPNetWorkModule.PvP_ReceiveReword iPacketData)
    {
        // After a successful exchange, the items gained are shown and the stored reward view
        // refreshes its red dot.
        iPacketData.ResponseAction += () =>
        {
            ShowDialogIconUIView(iPacketData.GetObjClass);
            m_pvp_MainUI_Reward.OnUpdateRetDot();
        };
        m_PvP_NetWork.RequestExchangeReward(iPacketData);
    }
    #endregion

    private void ShowDialogIconUIView(com.teldatia.game.protobuf.GetObjClass iGetObjClass)
    {
        // Shows the congratulation frame for the items in the response.
        Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(iGetObjClass, false, null, null, GlobalUIModule.eCongratutualType.CongratutualGet);
    }

    #endregion

    #endregion

    #endregion

    #region 購買挑戰次數 (有Out，所以放最後).

    #region BTN command -<挑戰次數的增加>.
    /// <summary>
    /// Checks run in order. If the count is full, a hint is shown. If no purchase is allowed,
    /// another hint is shown. If diamonds are short, the currency purchase window opens. Otherwise
    /// a confirm dialog shows the cost, the diamond-use check runs, and only then is the request
    /// sent.
    /// </summary>
    public void Request_BuyChallengeCount(Action iClickAction = null)
    {
        if (m_PvP_NetWork.IsCountFull_Challenge() == false)
        {
            int iMaxBuyChallengeCount;
            if (m_PvP_NetWork.IsCanBuyChallengeCount(out iMaxBuyChallengeCount))
            {
                int _getCost = m_PvP_NetWork.GetCostDiamond_ChallengeCount();
                if (Singleton<PlayerModule>.Ins.IsDiamondNotEnoughToPay(_getCost))
                {
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                }
                else
                {
                    string title = GetGameText(eGameText.DialogSentence.title_buy_pvp_challenge_count);
                    string message = string.Empty;
                    // Chooses the VIP or non-VIP message text. Both get 1, the count already
                    // bought and the purchase maximum from the module.
                    if (RPS_ProjectSettings.Get_VipState)
                    {
                        message = GetGameText(eGameText.DialogSentence.message_buy_pvp_challenge_count, 1
                                            , m_PvP_NetWork.GetCount_HaveBoughtChallenge()
                                            , iMaxBuyChallengeCount);
                    }
                    else
                    {
                        message = GetGameText(eGameText.DialogSentence.message_buy_pvp_challenge_count_novip, 1
                                            , m_PvP_NetWork.GetCount_HaveBoughtChallenge()
                                            , iMaxBuyChallengeCount);
                    }

                    Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_MessageWithDiamond_TextDialog
                                                    (
                                                        title,
                                                        message,
                                                        _getCost,
                                                        () =>
                                                        {
                                                            Singleton<VipModule>.Ins.CheckUseDiamondWindow
                                                            (
                                                                200000001,
                                                                _getCost,
                                                                () =>
                                                                {
                                                                    OnLoading();
                                                                    PvPNetWorkModule.PvP_BuyChallengeCountRequest iPacketData = new PvPNetWorkModule.PvP_BuyChallengeCountRequest();
                                                                    iPacketData.ResponseAction += () =>
                                                                    {
                                                                        m_PvP_HomeView.OnUpdateChallengeCount();
                                                                        OffLoading();
                                                                        // The optional iClickAction runs only after a
                                                                        // successful purchase, once the count and overlay
                                                                        // are updated.
                                                                        if (iClickAction != null) { iClickAction(); }
                                                                    };
                                                                    // Closes loading on an error response too, so the
                                                                    // overlay is not left on after a failed purchase.
                                                                    iPacketData.ErrorResAction += (iErrCode) => { OffLoading(); };
                                                                    m_PvP_NetWork.RequestBuyChallengeCount(iPacketData);

                                                                }
                                                            );
                                                        }
                                                    );
                }
            }
            else
            {
                HintViewMessge(eGameText.UIPhrase.PvPUI.tip_cant_challenge);
            }
        }
        else
        {
            HintViewMessge(eGameText.UIPhrase.PvPUI.tip_challeng_count_full);
        }
    }

    #endregion

    #endregion

    #endregion

    #endregion

    #endregion

}

/// <summary>
/// Needs a LoopScrollRect on the same object. After each drag begins, it reports the last child of
/// the content once when the vertical scroll position drops below a threshold.
/// </summary>
public class OnEndDragEvent_UIComp : MonoBehaviour, IBeginDragHandler
{
    private LoopScrollRect m_scroll;
    private RectTransform m_contentTrans;

    /// <summary>
    /// The viewport height is read from this object's own RectTransform once in Awake.
    /// </summary>
    private float m_layoutYSize;
    /// <summary>
    /// Starts at -1 so the first scroll event always computes the threshold.
    /// </summary>
    private float m_currentDeltYSize = -1;
    private float m_last_YPosition = -1;
    private float m_targetY;

    private bool m_isBeginDrag;

    private void Awake()
    {
        m_scroll = GetComponent<LoopScrollRect>();
        m_contentTrans = m_scroll.content;

        m_layoutYSize = (transform as RectTransform).sizeDelta.y;
    }

    /// <summary>
    /// Each call adds another listener, so calling it twice makes the callback fire twice.
    /// </summary>
    public void OnEndDragListener(Action<Transform> iOnListenerEvent)
    {
        m_scroll.onValueChanged.AddListener((iPositonVector2) =>
        {
            if (m_currentDeltYSize != m_contentTrans.sizeDelta.y)
            {
                m_currentDeltYSize = m_contentTrans.sizeDelta.y;
                // The threshold is 1 minus two-thirds of the average child height, taken as a
                // fraction of the scrollable range. For example, content 1000, 10 children and
                // viewport 400 give 66.67 / 600 ≈ 0.111, so the target is about 0.889. It is
                // recomputed only when the content height changes.
                m_targetY = 1 - ((2 * m_currentDeltYSize) / (3 * m_contentTrans.childCount)) / ((m_currentDeltYSize - m_layoutYSize));
                Debug.Log("m_currentDeltYSize  : " + m_currentDeltYSize);
            }

            Debug.LogError
                (
                    "iPositonVector2.y : " + iPositonVector2.y
                    + ", m_targetY : " + m_targetY
                    + ", m_last_YPosition : " + m_last_YPosition
                );

            // The drag flag is cleared when the callback fires, so it fires once per drag until
            // OnBeginDrag sets the flag again.
            if (iPositonVector2.y < m_targetY && m_isBeginDrag)
            {
                m_isBeginDrag = false;
                Debug.LogWarning("ToCheckIsLastElmt");
                iOnListenerEvent(m_scroll.content.GetChild(m_scroll.content.childCount - 1));
            }

            m_last_YPosition = iPositonVector2.y;
        });
    }

    /// <summary>
    /// Implemented explicitly, so it is reached only through the event system's IBeginDragHandler
    /// call.
    /// </summary>
    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        m_isBeginDrag = true;
    }
}
