/*
 * Drives the ranked-challenge page of a PvP mode. It shows the opponent list in a recycling scroll
 * view, the challenge count and its purchase, the refresh and challenge cooldowns, the weekly
 * settlement countdown, the battle-report and defense-team entries, and the top-player tab. Awake
 * binds named scene objects by enum index, wires buttons and leaves the page inactive. OnActive
 * later pulls fresh data from the network module and the owning main UI. Update polls cooldowns
 * every frame. Network requests are built with response callbacks attached before they are sent,
 * and a finished challenge or failed request loops back into a list refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class WuDouStage_SubUI : SubUIBase
{
    #region 枚举
    /// <summary>
    /// Each value is an index into m_layout_GOs, so the order here must match the name order passed
    /// to GetGOs in Awake (26 entries each).
    /// </summary>
    private enum eMain
    {
        Click_ChallengePage,
        Click_TopPlayerPage,

        Click_IntoBattleReport,
        Click_IntoComposeTeam,

        Click_RefreshPlayer,
        Click_BuyChallengeCount,

        Group_Challenge_CD,
        Group_BattleReport,
        Group_ChallengeCount,

        Root_MyRankIcon,
        Root_Icon_ChallengeCount,

        Scroll_ChallengeList,
        Elmt_ChallengePlayer,

        UI_OffState_BuyChallenge,

        Txt_DefensePower,
        Txt_DefensePowerValue,

        Txt_Server,
        Txt_ServerValue,

        Txt_Challenge_CD,
        Txt_Challenge_CD_Value,

        Txt_Challenge_Count,
        Txt_Challenge_Count_Current,
        Txt_Challenge_Count_Max,
        
        Txt_Settlement,
        Txt_Settlement_Value,


        Group_Server,
    }
    #endregion

    #region 物件
    /// <summary>
    /// Filled once in Awake, and read only through Layout(eMain) and Child.
    /// </summary>
    private GameObject[] m_layout_GOs;
    
    private WuDouPvPNetWorkModule m_net_WuDou;
    private TimeModule m_timeModule;
    /// <summary>
    /// Computed once in Awake, so the countdown target does not roll forward while the page stays
    /// alive.
    /// </summary>
    private DateTime m_time_wudowPvPSettlement;
    #region 下頁元件
    private LoopVerticalScrollRect m_loop_ChallengePlayer;
    private RefreshBtn m_ui_RefreshBtn;
    /// <summary>
    /// List currently backing the scroll view; it is either the challengeable opponents or the top
    /// players, depending on the selected tab.
    /// </summary>
    private List<WuDouPvPNetWorkModule.ChallengePlayer> m_list_ChallengePlayer;
    #endregion
    #endregion

    #region 生命週期
    /// <summary>
    /// Setup order matters here. The element template is hidden before the scroll view clones it,
    /// and the static click handlers are registered before any element can be clicked. The object
    /// is deactivated at the end, so Start and Update first run when OnActive enables it.
    /// </summary>
    private void Awake()
    {
        m_layout_GOs = GetGOs(
            "Btn_TotalScore", "Btn_TopScore", "BattlefieldReport_Btn", "Tactics_Btn", "Reset_Btn", "AddImageON",
            "Group_challenge_CD", "Layout_BattlefieldReport", "Frequency", "Root_MyRankIcon", "Icon_Root", "mask",
            "PlayerInfo_copy", "AddImageOff", "Military_Power_Text", "Military_Num", "Text_Server", "Text_Server_Num",
            "Text_challenge_CD", "Text_challenge_CD_Num", "Frequency_Text", "Frequency1_Num", "Frequency2_Num",
            "Time_Text", "Time_Num", "Server"
            );
        
        // The handlers are stored in static fields, so every ChallengeElement created by the
        // scroll view shares these two callbacks.
        ChallengeElement.SetClickEvent(OnCheckIsCanChallengePlayer, OnClick_CheckDetail_Challenger);

        Layout(eMain.Elmt_ChallengePlayer).SetActive(false);
        // ChallengeElement is added to the template before InitLoopScrollRect, so each cloned cell
        // carries one for OnScrollUpdate_ChallengePlayer to fetch.
        Layout(eMain.Elmt_ChallengePlayer).AddComponent<ChallengeElement>();
        m_loop_ChallengePlayer = Layout(eMain.Scroll_ChallengeList).AddComponent<LoopVerticalScrollRect>()
            .InitLoopScrollRect(Layout(eMain.Elmt_ChallengePlayer), OnScrollUpdate_ChallengePlayer);
        m_net_WuDou = Singleton<WuDouPvPNetWorkModule>.Ins;
        m_timeModule = Singleton<TimeModule>.Ins;
        m_time_wudowPvPSettlement = GetTime_WuDouPvPSettlement();

        m_ui_RefreshBtn = Layout(eMain.Click_RefreshPlayer).AddComponent<RefreshBtn>();
        SetClickComponent(eMain.Click_IntoBattleReport, OnClick_IntoBattleReport, "-1");
        SetClickComponent(eMain.Click_IntoComposeTeam, OnClick_IntoComposeDefenseTeam, "-1");
        SetClickComponent(eMain.Click_RefreshPlayer, OnClick_Refresh, "-1");
        SetClickComponent(eMain.Click_ChallengePage, OnClick_SwitchPage, "-1");
        SetClickComponent(eMain.Click_TopPlayerPage, OnClick_SwitchPage, "-1");
        SetClickComponent(eMain.Click_BuyChallengeCount, OnClick_BuyChallengeCount,"-1");

        // The server label group is visible only in multi-server setups.
        Layout(eMain.Group_Server).SetActive(RPSUtility.Logic.IsMultipleServer());

        Layout(eMain.Click_IntoComposeTeam).GetComponent<BtnClickEvent>().InputID = "35_03";
        Layout(eMain.Click_TopPlayerPage).GetComponent<BtnClickEvent>().InputID = "35_04";

        base.gameObject.SetActive(false);
    }
    /// <summary>
    /// Direct array lookup; an enum value with no matching name in GetGOs would be out of range.
    /// </summary>
    private GameObject Layout(eMain ieMain)
    {
        return m_layout_GOs[(int)ieMain];
    }
    private GameObject Child(eMain ieMain, string iChildGO)
    {
        return GetGO(Layout(ieMain).transform, iChildGO);
    }
    private void OnLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
    }
    private void OffLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
    }
    /// <summary>
    /// Resolves the owning main UI on each access. Start, the red-dot logic and list refreshes all
    /// depend on it being a WuDouPvP_MainUI.
    /// </summary>
    private WuDouPvP_MainUI MainUI
    {
        get { return m_underWhichMainUI as WuDouPvP_MainUI; }
    }

    /// <summary>
    /// Runs on first activation, not at load, because Awake leaves the object inactive; MainUI must
    /// be assigned by then.
    /// </summary>
    private void Start()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_DefensePower), eGameText.UIPhrase.WuDouPvPUI.defence_fight_power);
        ExtendFunction.SetText(Layout(eMain.Txt_Server), eGameText.UIPhrase.WuDouPvPUI.server);
        ExtendFunction.SetText(Layout(eMain.Txt_ServerValue), MainUI.MyServerName);
        ExtendFunction.SetText(Layout(eMain.Txt_Challenge_CD), eGameText.UIPhrase.WuDouPvPUI.count_down_challenge);
        ExtendFunction.SetText(Layout(eMain.Txt_Challenge_Count), eGameText.UIPhrase.WuDouPvPUI.count_challenge);
        ExtendFunction.SetText(Layout(eMain.Txt_Settlement), eGameText.UIPhrase.WuDouPvPUI.count_down_settlement);
        ExtendFunction.SetText(Layout(eMain.Txt_Challenge_Count_Max), eGameText.UIPhrase.Global.fraction2, m_net_WuDou.MaxCount_ChallengePlayer());
        ExtendFunction.SetText(Layout(eMain.Click_ChallengePage).transform.Find("Cm_Text"), eGameText.UIPhrase.WuDouPvPUI.challenge_player);
        ExtendFunction.SetText(Layout(eMain.Click_TopPlayerPage).transform.Find("Cm_Text"), eGameText.UIPhrase.WuDouPvPUI.top_rank);
        ExtendFunction.SetText(Layout(eMain.Click_IntoBattleReport).transform.Find("SysText"), eGameText.UIPhrase.SpecialWord.pvp_report);
        ExtendFunction.SetText(Layout(eMain.Click_IntoComposeTeam).transform.Find("SysText"), eGameText.UIPhrase.SpecialWord.pvp_defend);

        // Looks up an item's settings row by key so the challenge-count area can show that item's
        // icon.
        var _Item_data = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemData>(
            ExcelEnum.ItemData.itemID, 200000043);
        Layout(eMain.Root_Icon_ChallengeCount).AddComponent<SimpleIcon>().SetIcon(_Item_data.uiAssetID);

        OnUpdate_FightPower();
    }
    /// <summary>
    /// Both checks poll every frame instead of scheduling timers, so countdown text stays in step
    /// with server time.
    /// </summary>
    private void Update()
    {
        OnUpdate_SettlementTime();
        OnUpdate_RefreshTime();
    }
    #endregion

    #region 註冊事件
    private void SetClickComponent(eMain ieMain, Action iClickAction, string iInputId = "-1")
    {
        SetClickComponent(Layout(ieMain), iClickAction, iInputId);
    }
    /// <summary>
    /// This overload passes the clicked enum value to the handler, which lets one method,
    /// OnClick_SwitchPage, serve both tab buttons.
    /// </summary>
    private void SetClickComponent(eMain ieMain, Action<eMain> iClickAction, string iInputId = "-1")
    {
        SetClickComponent(Layout(ieMain), iClickAction, ieMain, iInputId);
    }
    #endregion

    #region 更換挑戰玩家列表陣列
    /// <summary>
    /// Setting totalCount before the refill makes the scroll view create exactly one cell per
    /// entry; an empty list leaves no cells.
    /// </summary>
    private void SetChallengerPlayerList(List<WuDouPvPNetWorkModule.ChallengePlayer> iList_ChallengePlayer)
    {
        m_list_ChallengePlayer = iList_ChallengePlayer;
        m_loop_ChallengePlayer.totalCount = m_list_ChallengePlayer.Count;
        OnUpdate_Scroll();
    }
    #endregion

    #region 事件更新
    /// <summary>
    /// Public so other views can push a changed fight power. It also updates the list cell showing
    /// the player's own entry, if one exists.
    /// </summary>
    public void OnUpdate_FightPower()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_DefensePowerValue), MainUI.FightPower);
        ChallengeElement.OnUpdateMyTeamFightPower();
    }
    /// <summary>
    /// The local dot follows IsExistChallengeCount. The main UI dot is removed when no challenges
    /// remain. It is added only if it is not already present, so repeated count updates do not add
    /// it twice.
    /// </summary>
    private void OnUpdate_RedDot_Challenge()
    {
        Child(eMain.Group_ChallengeCount, "Global_RedPoint").SetActive(m_net_WuDou.IsExistChallengeCount());
        if (m_net_WuDou.IsExistChallengeCount() == false)
        {
            MainUI.RemoveMainUIRedDot();
            MainUI.OnUpdate_RedDot();
        }
        else
        {
            if (MainUI.IsMainUIRedDot() == false)
            {
                MainUI.AddMainUIRedDot();
                MainUI.OnUpdate_RedDot();
            }
        }
    }
    public void OnUpdate_RedDot_Report()
    {
        Child(eMain.Group_BattleReport, "redPoint").SetActive(m_net_WuDou.IsRedDot_Report());
    }
    /// <summary>
    /// RefillCells(0) rebuilds the visible cells from index 0. It is also used to redraw cell state
    /// such as the cooldown overlay without changing the list.
    /// </summary>
    private void OnUpdate_Scroll()
    {
        m_loop_ChallengePlayer.RefillCells(0);
    }
    /// <summary>
    /// Hides the top-player tab first when IsTopPlayerForMe is true, then loads the opponent list
    /// the main UI already holds.
    /// </summary>
    private void OnUpdateChallengeOpponentPlayer()
    {
        OnUpdate_TopPlayerPage();
        SetChallengerPlayerList(MainUI.List_ChallengePlayer);
    }
    #endregion

    #region 小工具
    /// <summary>
    /// Returns midnight of a Monday by server date. DayOfWeek is 0 for Sunday through 6 for
    /// Saturday. On Sunday (0) the offset 1-0=1 gives tomorrow. On Wednesday (3) it falls through
    /// to 7-3+1=5 days ahead. On Monday before 05:00 it returns today's date. On Monday from 05:00
    /// onward it returns 7 days ahead.
    /// </summary>
    private DateTime GetTime_WuDouPvPSettlement()
    {
        var _Now = Singleton<TimeModule>.Ins.ServerTime;
        var _Today = _Now.Date;

        var _DayOfWeek = (int)_Now.DayOfWeek;
        var _DayOfWeek_Monday = 1 - _DayOfWeek;

        if (_DayOfWeek == 1)
        {
            if (_Now.Hour < 5)
                return _Today;
        }
        else if (_DayOfWeek_Monday > 0)
        {
            return _Today.AddDays(_DayOfWeek_Monday);
        }
        return _Today.AddDays(7 - _DayOfWeek + 1);
    }
    #endregion

    #region Scroll更新事件
    /// <summary>
    /// Callback from the scroll view for each cell it fills; iIdx indexes m_list_ChallengePlayer.
    /// </summary>
    private void OnScrollUpdate_ChallengePlayer(Transform iElmt_ChallengePlayerGO, int iIdx)
    {
        var _Elmt_ChallengePlayer  = iElmt_ChallengePlayerGO.GetComponent<ChallengeElement>();
        _Elmt_ChallengePlayer.OnSettingLayout(m_list_ChallengePlayer[iIdx]);
        // Only the cell filled for the first entry is given the tutorial input ID here.
        if (iIdx == 0)
        {
            _Elmt_ChallengePlayer.SetTeachingID();
        }
    }
    #endregion

    #region 按鈕事件
    /// <summary>
    /// Swaps the list shown. The refresh button is hidden on the top-player tab, since refreshing
    /// only applies to challengeable opponents.
    /// </summary>
    private void OnClick_SwitchPage(eMain ieMain)
    {
        PlaySE("03_SwitchPage");

        var _Is_TopPlayer = ieMain == eMain.Click_TopPlayerPage;
        SetChallengerPlayerList(_Is_TopPlayer ? m_net_WuDou.GetList_TopPlayer() : m_net_WuDou.GetList_ChallengePlayer());

        Layout(eMain.Click_RefreshPlayer).SetActive(_Is_TopPlayer == false);
    }
    /// <summary>
    /// While the refresh button is in countdown state, a hint is shown and no request is sent.
    /// </summary>
    private void OnClick_Refresh()
    {
        PlaySE("05_ClickToUse2");
        if (m_ui_RefreshBtn.IsCountDownState())
        {
            HintViewMessge(eGameText.UIPhrase.WuDouPvPUI.tip_cd_refresh);
        }
        else
        {
            OnRequest_ActiveRefresh();
        }
    }

    /// <summary>
    /// Opens the team editor in defense mode. Which team view type the callback casts to depends on
    /// the project setting. OffLoading is handed over so the editor clears the loading overlay when
    /// the team change is done.
    /// </summary>
    private void OnClick_IntoComposeDefenseTeam()
    {
        PlaySE("01_ClickInto");
        Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Team, (iMainUI) =>
        {
            if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
            {
                (iMainUI as RoleGrowth_Team).OnPvPTeamChangeEvent(OffLoading);
            }
            else
            {
                (iMainUI as CharacterGrowth_Steam_UIView).OnPvPTeamChangeEvent(OffLoading);
            }
        }
        , eEditTeamType.WuDouPVP_DEF);
    }
    /// <summary>
    /// Loading stays on through the report request and the creation of the report view. The report
    /// red dot is closed only once the view exists.
    /// </summary>
    private void OnClick_IntoBattleReport()
    {
        PlaySE("01_ClickInto");
        OnLoading();
        m_net_WuDou.Request_BattleReport((iList_Report) =>
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_BattleReport>("Global_MainUI_PVP_BattleReport",
                (iReport_MainUI) =>
                {
                    OffLoading();
                    m_net_WuDou.CloseReportRedDotState();
                    iReport_MainUI.ShowReport_WuDouPvP(iList_Report, OnClick_CheckDetail_Report);
                });
        });
    }
    /// <summary>
    /// One report can lead to two views. Base-info reports reuse the player detail path.
    /// Battle-numerical reports fetch both sides' numbers and open the result breakdown. Other
    /// reports do nothing.
    /// </summary>
    private void OnClick_CheckDetail_Report(WuDouPvPNetWorkModule.BattleReport iReport)
    {
        if (iReport.IsCheckBaseInfo())
        {
            OnRequestDetail(new WuDouPvPNetWorkModule.ChallengerDetailRequest(iReport));
        }
        else if (iReport.IsCheckBattleNumerical())
        {
            OnLoading();
            var _request = new WuDouPvPNetWorkModule.BattleNumericalRequest(iReport);
            // The response handler is attached before the request is sent, so the response cannot
            // arrive before anyone is listening.
            _request.ResponseAction += () =>
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<BattleResultCountInfo_UIView>("BattleResultInfo",
                        (iBRCI) =>
                        {
                            iBRCI.InitBattleResultInfo(_request.BattleNumerical_Mine, _request.BattleNumerical_Target, eBattleType.WuDouPVP);
                            OffLoading();
                    });
                };
            m_net_WuDou.Request_BattleNumerical(_request);
        }
    }
    private void OnClick_CheckDetail_Challenger(WuDouPvPNetWorkModule.ChallengePlayer iPlayer)
    {
        OnRequestDetail(new WuDouPvPNetWorkModule.ChallengerDetailRequest(iPlayer));
    }

    /// <summary>
    /// Shared by report and list-cell detail clicks. Loading is turned off by the detail view once
    /// its icons finish creating, not when the response arrives.
    /// </summary>
    private void OnRequestDetail(WuDouPvPNetWorkModule.ChallengerDetailRequest iRequest)
    {
        OnLoading();
        iRequest.ResponseAction += () =>
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_PlayerNews>("Global_MainUI_PlayerNews_Close2",
                (iUIView) =>
                {
                    iUIView.SetTeamName(GetGameText(eGameText.UIPhrase.SpecialWord.pvp_defend));
                    iUIView.RegisterIconCreateOverAction(OffLoading);
                    iUIView.OnSettingLayout_WuDouPvP(iRequest);
                }, iRequest.ToPlayerInfo());
        };
        m_net_WuDou.Request_PlayerDetail(iRequest);
    }

    private void OnClick_BuyChallengeCount()
    {
        PlaySE("05_ClickToUse2");
        Request_BuyChallengeCount();
    }
    /// <summary>
    /// Entry point for a cell's challenge click; nothing opens while the challenge cooldown runs.
    /// The team editor opens in attack mode. Its confirm callback spends an existing challenge, or
    /// offers a purchase and challenges only after that purchase completes. The two branches differ
    /// only in the team view type chosen by the project setting.
    /// </summary>
    private void OnCheckIsCanChallengePlayer(WuDouPvPNetWorkModule.ChallengePlayer iPlayer)
    {
        if (m_net_WuDou.IsInChallengeCD() == false)
        {
            Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Team, (iMainUI) =>
            {
                if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
                {
                    var _teamUI = iMainUI as RoleGrowth_Team;
                    _teamUI.SetClickEvent_PvPChallenge(() =>
                    {
                        if (m_net_WuDou.IsExistChallengeCount())
                        {
                            OnRequest_Challenge(_teamUI, iPlayer);
                        }
                        else
                        {
                            Request_BuyChallengeCount(() =>
                            {
                                OnRequest_Challenge(_teamUI, iPlayer);
                            });
                        }
                    });
                }
                else
                {
                    var _teamUI = iMainUI as CharacterGrowth_Steam_UIView;
                    _teamUI.OnPvPChallengeClick(()=>
                    {
                        if (m_net_WuDou.IsExistChallengeCount())
                        {
                            OnRequest_Challenge(_teamUI, iPlayer);
                        }
                        else
                        {
                            Request_BuyChallengeCount(() =>
                            {
                                OnRequest_Challenge(_teamUI, iPlayer);
                            });
                        }
                    });
                }
            }
            , eEditTeamType.WuDouPVP);
        }
        else
        {
            HintViewMessge(eGameText.UIPhrase.WuDouPvPUI.tip_cd_challenge);
        }
    }

    /// <summary>
    /// Closes the team editor, then sends the challenge. On success the cooldown group is shown and
    /// the battle starts, and the end of the battle triggers OnUpdate_ChallengeOverEvent. On an
    /// error response the opponent list is refreshed instead.
    /// </summary>
    private void OnRequest_Challenge(RoleGrowth_Team iTeamUI, WuDouPvPNetWorkModule.ChallengePlayer iPlayer)
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
        iTeamUI.OnEscKeyCalled();
        var _request = new WuDouPvPNetWorkModule.ChallengeRequest(iPlayer);
        _request.ResponseAction += () =>
        {
            Layout(eMain.Group_Challenge_CD).SetActive(true);
            Singleton<Battle>.Ins.WuDouPVP(_request.Token_fighting, _request.MyChallengeTeam, _request.TargetRoleTeam,
            (iSceneObj, iIsWinOrLose, iType) =>
            {
                OnUpdate_ChallengeOverEvent();
            });
        };
        _request.ErrorResAction += iErrCode =>
            {
                OnRequest_SystemRefresh();
            };

        m_net_WuDou.Request_WuDouChallenge(_request);
    }
    /// <summary>
    /// Same flow as the overload above, for the other team editor type.
    /// </summary>
    private void OnRequest_Challenge(CharacterGrowth_Steam_UIView iTeamUI, WuDouPvPNetWorkModule.ChallengePlayer iPlayer)
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
        iTeamUI.OnEscKeyCalled();
        var _request = new WuDouPvPNetWorkModule.ChallengeRequest(iPlayer);
        _request.ResponseAction += () =>
        {
            Layout(eMain.Group_Challenge_CD).SetActive(true);
            Singleton<Battle>.Ins.WuDouPVP(_request.Token_fighting, _request.MyChallengeTeam, _request.TargetRoleTeam,
                (iSceneObj, iIsWinOrLose, iType) =>
                {
                    OnUpdate_ChallengeOverEvent();
            });
        };
        _request.ErrorResAction += iErrCode =>
        {
            OnRequest_SystemRefresh();
        };
        m_net_WuDou.Request_WuDouChallenge(_request);
    }
    /// <summary>
    /// Checks run in order. A full count shows a hint. A purchase that is not allowed shows another
    /// hint. Too few diamonds opens the currency shop. Otherwise a confirmation dialog is shown,
    /// then a diamond-use check, then the network purchase. iClickAction runs only after the
    /// purchase response, so a pending challenge waits for the new count.
    /// </summary>
    private void Request_BuyChallengeCount(Action iClickAction = null)
    {
        if (m_net_WuDou.IsCountFull_Challenge() == false)
        {
            int _get_BuyCount;
            if (m_net_WuDou.IsCanBuyChallengeCount(out _get_BuyCount))
            {
                int _getCost = m_net_WuDou.GetCostDiamond_ChallengeCount();
                if (Singleton<PlayerModule>.Ins.IsDiamondNotEnoughToPay(_getCost))
                {
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                }
                else
                {
                    string _get_Tittle = GetGameText(eGameText.DialogSentence.title_buy_pvp_challenge_count);
                    string _get_Msg = string.Empty;
                    // The two message variants take the same arguments: a count of 1, the number
                    // already bought and the purchase value from IsCanBuyChallengeCount.
                    if (RPS_ProjectSettings.Get_VipState)
                    {
                        _get_Msg = GetGameText(eGameText.DialogSentence.message_buy_pvp_challenge_count, 1, MainUI.GetCount_HaveBoughtChallenge(), _get_BuyCount);
                    }
                    else
                    {
                        _get_Msg = GetGameText(eGameText.DialogSentence.message_buy_pvp_challenge_count_novip, 1, MainUI.GetCount_HaveBoughtChallenge(), _get_BuyCount);
                    }

                    Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_MessageWithDiamond_TextDialog(_get_Tittle, _get_Msg, _getCost,
                        ()=> 
                        {         
                            Singleton<VipModule>.Ins.CheckUseDiamondWindow(200000001, _getCost,()=>
                            {
                                    m_net_WuDou.Request_BuyChallengeCount(() =>
                                    {
                                        OnUpdateChallengeCount();
                                        if (iClickAction != null)
                                        {
                                            iClickAction();
                                        }
                                    });
                            });
                        }, null, null);
                }
            }
            else
            {
                HintViewMessge(eGameText.UIPhrase.WuDouPvPUI.tip_cant_challenge);
            }
        }
        else
        {
            HintViewMessge(eGameText.UIPhrase.WuDouPvPUI.tip_challeng_count_full);
        }
    }
    /// <summary>
    /// A system refresh is the one this page triggers itself, after a failed challenge or a rank
    /// change. An active refresh is the player's button press.
    /// </summary>
    private void OnRequest_SystemRefresh()
    {
        OnRequest_RefreshPlayer(WuDouPvPNetWorkModule.RefreshListRequest.SysetemRefresh());
    }
    private void OnRequest_ActiveRefresh()
    {
        OnRequest_RefreshPlayer(WuDouPvPNetWorkModule.RefreshListRequest.ActiveRefresh());
    }
    /// <summary>
    /// Every successful refresh, system or active, redraws the list and rank, puts the refresh
    /// button into countdown and asks the main UI to check for a rank drop.
    /// </summary>
    private void OnRequest_RefreshPlayer(WuDouPvPNetWorkModule.RefreshListRequest iRequest)
    {
        iRequest.ResponseAction += () =>
        {
            OnUpdateChallengeOpponentPlayer();
            OnUpdate_MyCurrentRank();
            m_ui_RefreshBtn.ToCountDown();
            MainUI.OnCheckIsRankDown();
        };

        m_net_WuDou.Request_RefreshPlayer(iRequest);
    }
    #endregion

    #region 各項事件更新
    /// <summary>
    /// The buy button's off-state overlay is shown when the count is full, which matches the
    /// full-count hint in Request_BuyChallengeCount.
    /// </summary>
    private void OnUpdateChallengeCount()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_Challenge_Count_Current), m_net_WuDou.RemainChallengeCount.ToString());
        Layout(eMain.UI_OffState_BuyChallenge).SetActive(m_net_WuDou.IsCountFull_Challenge());
        OnUpdate_RedDot_Challenge();
    }
    /// <summary>
    /// The days field is shown on its own, with hours, minutes and seconds as remainders. A span of
    /// 1.5 days shows as 1 day 12 hours 0 minutes 0 seconds.
    /// </summary>
    private void OnUpdate_SettlementTime()
    {
        var _timeSpan = m_time_wudowPvPSettlement - m_timeModule.ServerTime;
        ExtendFunction.SetText(Layout(eMain.Txt_Settlement_Value),
            GetGameText(eGameText.UIPhrase.Global.dayTime, new object[] { _timeSpan.Days, _timeSpan.Hours, _timeSpan.Minutes, _timeSpan.Seconds }));
    }
    /// <summary>
    /// Only minutes and seconds of the cooldowns are shown, so a span of an hour or more would show
    /// the minutes part only.
    /// </summary>
    private void OnUpdate_RefreshTime()
    {
        if (m_ui_RefreshBtn.IsCountDownState())
        {
            var _get_time = m_net_WuDou.GetTimeSpan_NextRefresh();
            if (_get_time.Ticks > 0)
            {
                m_ui_RefreshBtn.SetTime(_get_time);
            }
            else
            {
                m_ui_RefreshBtn.ToRefresh();
            }
        }

        // When the challenge cooldown expires, cells are redrawn first so their cooldown overlays
        // clear, then the cooldown group is hidden. That stops this branch from running again.
        if(Layout(eMain.Group_Challenge_CD).activeSelf)
        {
            var _get_time = m_net_WuDou.GetTimeSpan_CanChallenge();
            if (_get_time.Ticks > 0)
            {
                ExtendFunction.SetText(Layout(eMain.Txt_Challenge_CD_Value),
                    GetGameText(eGameText.UIPhrase.Global.format_time_minus_sec, new object[]{_get_time.Minutes, _get_time.Seconds}));
            }
            else
            {
                OnUpdate_Scroll();
                Layout(eMain.Group_Challenge_CD).SetActive(false);
            }
        }
    }
    private void OnUpdate_MyCurrentRank()
    {
        Layout(eMain.Root_MyRankIcon).SetActive(m_net_WuDou.IsMyRankInRankingBoard());
        if (Layout(eMain.Root_MyRankIcon).activeSelf)
        {
            Layout(eMain.Root_MyRankIcon).GetorAddComponent<SimpleIcon>().SetRankIcon(m_net_WuDou.MyCurrentRank);
        }
    }
    /// <summary>
    /// A rank change triggers a system refresh, which redraws the list. Otherwise the existing
    /// cells are only redrawn and the loading overlay is cleared here.
    /// </summary>
    private void OnUpdate_ChallengeOverEvent()
    {
        OnUpdateChallengeCount();
        if (m_net_WuDou.IsRankChange())
        {
            OnRequest_SystemRefresh();
        }
        else
        {
            OnUpdate_Scroll();
            OffLoading();
        }
    }
    private void OnUpdate_TopPlayerPage()
    {
        Layout(eMain.Click_TopPlayerPage).SetActive(m_net_WuDou.IsTopPlayerForMe() == false);
    }
    #endregion

    #region 初始化
    /// <summary>
    /// Restores the cooldown display from network state each time the page opens. The refresh
    /// button is only pushed into countdown here; Update returns it to refresh state when the time
    /// runs out.
    /// </summary>
    private void InitialEvent()
    {
        OnUpdate_MyCurrentRank();
        Layout(eMain.Group_Challenge_CD).SetActive(m_net_WuDou.IsInChallengeCD());
        if (m_net_WuDou.IsInRefreshCD())
        {
            m_ui_RefreshBtn.ToCountDown();
        }
    }
    #endregion

    #region 元件
    /// <summary>
    /// Refresh button state lives in the visibility of its three children. The off-state object
    /// being active is what IsCountDownState reports.
    /// </summary>
    private class RefreshBtn : SubUIBase
    {
        #region 物件
        #region 物件
        private GameObject m_ui_offState;
        private GameObject m_txt_refreshList;
        private GameObject m_txt_count_down_time;
        #endregion
        #endregion

        #region 生命週期
        private void Awake()
        {
            var _goArr = GetGOs("Unavailale", "Text_Refresh", "Text_CD_Time");
            m_ui_offState = _goArr[0];
            m_txt_refreshList = _goArr[1];
            m_txt_count_down_time = _goArr[2];
        }
        private void Start()
        {
            ExtendFunction.SetText(m_txt_refreshList, eGameText.UIPhrase.WuDouPvPUI.refresh_opponent);
        }
        #endregion

        #region 連動功能
        public void ToRefresh()
        {
            m_txt_refreshList.SetActive(true);
            m_txt_count_down_time.SetActive(false);
            m_ui_offState.SetActive(false);
        }
        public void ToCountDown()
        {
            m_txt_refreshList.SetActive(false);
            m_txt_count_down_time.SetActive(true);
            m_ui_offState.SetActive(true);
        }
        public void SetTime(TimeSpan iTimeSpan)
        {
            ExtendFunction.SetText(m_txt_count_down_time,
                GetGameText(eGameText.UIPhrase.Global.format_time_minus_sec, new object[] { iTimeSpan.Minutes, iTimeSpan.Seconds }));
        }
        #endregion

        #region 狀態獲取
        public bool IsCountDownState()
        {
            return m_ui_offState.activeSelf;
        }
        #endregion
    }
    #endregion

    #region 對外功能
    public bool IsActive()
    {
        return base.gameObject.activeSelf;
    }
    public void OnActive(Action iCreateOverAction)
    {
        base.gameObject.SetActive(true);

        // The top-player tab toggle is turned off, so the page reopens on the challenge list.
        Layout(eMain.Click_TopPlayerPage).GetComponent<Toggle>().isOn = false;
        OnUpdateChallengeOpponentPlayer();

        OnUpdateChallengeCount();
        OnUpdate_RedDot_Report();

        InitialEvent();

        // Called after all initial updates, so the caller sees a fully drawn page.
        if (iCreateOverAction != null)
        {
            iCreateOverAction();
        }
    }
    public void OffActive()
    {
        base.gameObject.SetActive(false);
    }
    #endregion
}
