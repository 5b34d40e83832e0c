/*
 * Runs the alliance hub screen: a panel of buttons that opens the lobby, donate, rank, box and
 * mine-pit sub-views, plus an announcement board with the alliance level and experience bar, and a
 * co-battle status widget. Awake looks up child objects by name into arrays indexed by the private
 * enums and wires the click handlers. Each sub-view is created on its first click through
 * CreateSubUI and parented under its root; later clicks reactivate the cached view.
 * Require_DomainInfo stores the domain snapshot that the pass-through properties read, and
 * Require_AllianceLobby redraws the board header, exp bar and co-battle widget from fresh data.
 * Sub-views call SetToSecondLayer and SetToFirstLayer to hide the hub and restore it, and
 * restoring it refetches the data.
 */
using com.teldatia.game.protobuf;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Alliance_SubUI_Domain : SubUIBase
{
    /// <summary>
    /// Filled in Awake and indexed by eMain, so the order of names passed to GetGOs there must
    /// match the enum order.
    /// </summary>
    private GameObject[] m_layout_MainGOs;

    /// <summary>
    /// Buttons found under Group_Domain and indexed by eClick; the name order in Awake must match
    /// that enum as well.
    /// </summary>
    private GameObject[] m_layout_ClickGOs;

    /// <summary>
    /// Filled lazily by the MainUI property. OnDestroy reads this field directly, so it is still
    /// null there if MainUI was never read.
    /// </summary>
    private Alliance_MainUI m_mainUI;

    /// <summary>
    /// Per-feature red-dot flags. The field gets its value only in SetSystemClickRedDot, yet every
    /// red-dot method and OnDestroy read it, so that call has to come first.
    /// </summary>
    private AllianceNetWorkModule.RedDotParse m_redDot;

    /// <summary>
    /// Children of the battle button, in eCoBattlesUI order. SetCoBattlesUI indexes it with literal
    /// numbers: 0 is NotOpen, 1 BossAppear, 2 LimmitTime, 3 AttackNum, 4 AttackTime, 5 Animation, 6
    /// BtnCoBattle, 7 RedDot.
    /// </summary>
    private GameObject[] m_layout_CoBattles;

    /// <summary>
    /// Assigned asynchronously in Start's callback. It stays inactive until OnActiveRTCamera and is
    /// destroyed in OnDestroy.
    /// </summary>
    private GameObject m_RTCamera_Lobby;

    /// <summary>
    /// Kept as a field, unlike the other sub-views held in closure locals, because board edits and
    /// OnUpdateAllianceBaseInfo need to reach it.
    /// </summary>
    private Alliance_SubUI_Lobby m_lobbyView;

    /// <summary>
    /// The sub-view that last called SetToSecondLayer. SetToFirstLayer checks its runtime type to
    /// decide which OffActive to call.
    /// </summary>
    private SubUIBase m_currentReviewSubUI;

    private bool m_isOnSecondLayer;

    /// <summary>
    /// Latest snapshot from Require_DomainInfo. The properties below read it, so they only give
    /// meaningful values after the first response has arrived.
    /// </summary>
    private AllianceNetWorkModule.Domain m_domain;

    /// <summary>
    /// Handle of the bonus-time countdown, which lets SetCoBattlesUI stop the previous run before
    /// it starts a new one.
    /// </summary>
    private Coroutine m_limitCountCoroutine;

    /// <summary>
    /// The position of each member is its array index. For example, SubUIRoot_Donate is 2, which
    /// maps to "Donate_parent", the third name in the first GetGOs call.
    /// </summary>
    private enum eMain
    {
        Group_Domain,
        SubUIRoot_Lobby,
        SubUIRoot_Donate,
        SubUIRoot_Pit,
        SubUIRoot_Box,
        SubUIRoot_Rank,
        Txt_Title_Board,
        Txt_Title_Lobby,
        Txt_Title_Donate,
        Txt_Title_Battle,
        Txt_Title_Rank,
        Txt_Title_Store,
        Txt_Title_Pit,
        Txt_Title_Box
    }

    /// <summary>
    /// Index-matched to the second GetGOs call in Awake. The _lable members are second hit areas
    /// that open the same view as their main button.
    /// </summary>
    private enum eClick
    {
        Click_Lobby,
        Click_Lobby_lable,
        Click_Donate,
        Click_Donate_lable,
        Click_Board,
        Click_Rank,
        Click_Store,
        Click_Battle,
        Click_Battle_lable,
        Click_MinePit,
        Click_Box
    }

    /// <summary>
    /// Documents the index order of m_layout_CoBattles; SetCoBattlesUI uses the matching integers
    /// rather than these names.
    /// </summary>
    private enum eCoBattlesUI
    {
        NotOpen,
        BossAppear,
        LimmitTime,
        AttackNum,
        AttackTime,
        Animation,
        BtnCoBattle,
        RedDot
    }

    /// <summary>
    /// Casts the enum to an array index; only valid once Awake has filled the array.
    /// </summary>
    private GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGOs[(int)ieMain];
    }

    private GameObject Click(eClick ieClick)
    {
        return m_layout_ClickGOs[(int)ieClick];
    }

    /// <summary>
    /// The red-dot marker is a child named "NewTip" inside the button object.
    /// </summary>
    private GameObject RedDot(eClick ieClick)
    {
        return GetGO(Click(ieClick).transform, "NewTip");
    }

    /// <summary>
    /// Casts the owning main UI once and caches it; the result is null if the owner is not an
    /// Alliance_MainUI.
    /// </summary>
    private Alliance_MainUI MainUI
    {
        get
        {
            if (m_mainUI == null)
            {
                m_mainUI = (m_underWhichMainUI as Alliance_MainUI);
            }
            return m_mainUI;
        }
    }

    public AllianceNetWorkModule AllianceNet => MainUI.AllianceNet;

    /// <summary>
    /// Shows the shared loading overlay. OffLoading hides it again inside the creation and request
    /// callbacks below.
    /// </summary>
    private void OnLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
    }

    private void OffLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false);
    }

    /// <summary>
    /// Wraps the action so that a click plays the click sound, sets the main UI's return text for
    /// that button, and then runs the action. iInputId is passed unchanged to SetClickComponent and
    /// defaults to "-1".
    /// </summary>
    private void SetClickEvent(eClick ieClick, Action iClickAction, string iInputId = "-1")
    {
        SetClickComponent(Click(ieClick), delegate
        {
            PlaySE("01_ClickInto");
            MainUI.SetReturnTxt(ToReturnTxt(ieClick));
            iClickAction();
        }, iInputId);
    }

    /// <summary>
    /// Only five buttons get their own title. For example, Click_Donate maps to title_donate, while
    /// Click_Donate_lable, Board, Store and Battle fall through to the generic alliance text.
    /// </summary>
    private eGameText.UIPhrase.AllianceUI ToReturnTxt(eClick ieClick)
    {
        switch (ieClick)
        {
            case eClick.Click_Lobby:
                return eGameText.UIPhrase.AllianceUI.title_lobby;
            case eClick.Click_Box:
                return eGameText.UIPhrase.AllianceUI.title_box;
            case eClick.Click_Donate:
                return eGameText.UIPhrase.AllianceUI.title_donate;
            case eClick.Click_Rank:
                return eGameText.UIPhrase.AllianceUI.title_rank;
            case eClick.Click_MinePit:
                return eGameText.UIPhrase.AllianceUI.title_mine_pit;
            default:
                return eGameText.UIPhrase.AllianceUI.alliance;
        }
    }

    public string GetTxt_OnBoard()
    {
        return m_domain.ContentTxt_Board;
    }

    public BadgeInfo Badge => m_domain.Badge;

    public AllianceNetWorkModule.Alliance MyAlliance => m_domain.MyAlliance;

    public AllianceNetWorkModule.RecruitReq RecruitReq => m_domain.RecruitReq;

    public AllianceNetWorkModule.MinePit MinePit => m_domain.MinePit;

    public int GetRemainCount_Donate()
    {
        return m_domain.RemainCount_Donate;
    }

    public int AllianceLV => m_domain.AllianceLV;

    public int AllianceExp => m_domain.MyAllianceExp;

    public int RemainCount_SendBox => m_domain.RemainCount_SendBox;

    public int AllianceRank => m_domain.MyAllianceRank;

    /// <summary>
    /// Decides whether a click on the board opens the editor; SetClick_IntoBoard ignores the click
    /// when this is false.
    /// </summary>
    public bool IsCanEditBoard()
    {
        return m_domain.IsCanEditorBoard();
    }

    /// <summary>
    /// The arrays must be filled before any SetClick_ call, because those calls resolve buttons
    /// through Click(). The button array is searched under Group_Domain, and the co-battle children
    /// are searched under the battle button.
    /// </summary>
    private void Awake()
    {
        m_layout_MainGOs = GetGOs("Alliance_domain", "lobby_parent", "Donate_parent", "Pit_parent", "Box_parent", "Rank_parent", "Text_title_Board", "Text_title_lobby", "Text_title_donate", "Text_title_AllianceBattle", "Text_title_rank", "Text_title_store", "Text_title_pit", "Text_title_Box");
        m_layout_ClickGOs = GetGOs(Layout(eMain.Group_Domain).transform, "Btn_lobby", "BtnLobby", "Btn_donate", "BtnDonate", "Bg_Board", "Btn_rank", "Btn_store", "Btn_AllianceBattle", "BtnAlliance", "Btn_pit", "Btn_Box");
        m_layout_CoBattles = GetGOs(Click(eClick.Click_Battle).transform, "Btn_NotOpen", "BossAppear", "LimmitTime", "AttackNum", "AttackTime", "Anima_Btn_Battle", "BtnAlliance", "NewTip");
        SetClick_IntoLobby();
        SetClick_IntoDonate();
        SetClick_IntoBoard();
        SetClick_IntoStore();
        SetClick_IntoRank();
        SetClick_IntoBox();
        SetClick_IntoMinePit();
        // The box button is shown only when the project setting's VIP state is true.
        Click(eClick.Click_Box).SetActive(RPS_ProjectSettings.Get_VipState);
        Click(eClick.Click_Battle).SetActive(true);
        m_layout_CoBattles[5].SetActive(true);
    }

    /// <summary>
    /// The title texts are set once here. The render camera is created asynchronously, so
    /// m_RTCamera_Lobby stays null until the callback runs.
    /// </summary>
    private void Start()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_Title_Battle), eGameText.UIPhrase.AllianceUI.title_battle);
        ExtendFunction.SetText(Layout(eMain.Txt_Title_Board), eGameText.UIPhrase.AllianceUI.title_announce_board);
        ExtendFunction.SetText(Layout(eMain.Txt_Title_Box), eGameText.UIPhrase.AllianceUI.title_box);
        ExtendFunction.SetText(Layout(eMain.Txt_Title_Donate), eGameText.UIPhrase.AllianceUI.title_donate);
        ExtendFunction.SetText(Layout(eMain.Txt_Title_Lobby), eGameText.UIPhrase.AllianceUI.title_lobby);
        ExtendFunction.SetText(Layout(eMain.Txt_Title_Pit), eGameText.UIPhrase.AllianceUI.title_mine_pit);
        ExtendFunction.SetText(Layout(eMain.Txt_Title_Rank), eGameText.UIPhrase.AllianceUI.title_rank);
        ExtendFunction.SetText(Layout(eMain.Txt_Title_Store), eGameText.UIPhrase.AllianceUI.title_store);
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Alliance", delegate (GameObject iCameraGO)
        {
            m_RTCamera_Lobby = iCameraGO;
            m_RTCamera_Lobby.SetActive(false);
        });
    }

    /// <summary>
    /// The bool cast uses Unity's existence check, so a camera that was never created or was
    /// already destroyed is skipped. The main UI's system red dot is removed only when m_redDot
    /// reports that no red dot remains.
    /// </summary>
    private void OnDestroy()
    {
        if ((bool)m_RTCamera_Lobby)
        {
            UnityEngine.Object.Destroy(m_RTCamera_Lobby);
        }
        if (!m_redDot.IsExistRedDot())
        {
            m_mainUI.RemoveSystemRedDot();
        }
    }

    /// <summary>
    /// Shows the loading overlay, asks the prefab creator for the named sub-UI, attaches component
    /// T to the new object, hides the overlay, and hands the component to iStartViewAction. The
    /// caller then parents it and runs OnSettingLayout.
    /// </summary>
    private void CreateSubUI<T>(string iAllianceViewName, Action<T> iStartViewAction) where T : SubUIBase
    {
        OnLoading();
        Singleton<UIPrefabCreatorModule>.Ins.CreateSubUI(iAllianceViewName, delegate (GameObject iViewGObj)
        {
            T obj = iViewGObj.AddComponent<T>();
            OffLoading();
            iStartViewAction(obj);
        }, false);
    }

    /// <summary>
    /// Both lobby hit areas share one handler, so they open the same single lobby view. Only the
    /// label carries input id "36_04".
    /// </summary>
    private void SetClick_IntoLobby()
    {
        SetClickEvent(eClick.Click_Lobby, OnIntoLobby, "-1");
        SetClickEvent(eClick.Click_Lobby_lable, OnIntoLobby, "36_04");
    }

    /// <summary>
    /// The `!` test uses Unity's null check, so a lobby view destroyed by OnUpdateAllianceBaseInfo
    /// is created again on the next click. Otherwise the existing view is reactivated with
    /// OnActive.
    /// </summary>
    private void OnIntoLobby()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        if (!m_lobbyView)
        {
            CreateSubUI("Alliance_SubUI_lobby", delegate (Alliance_SubUI_Lobby iLobbyView)
            {
                m_lobbyView = iLobbyView;
                Utility.AddChild(iLobbyView.gameObject, Layout(eMain.SubUIRoot_Lobby));
                OffLoading();
                iLobbyView.OnSettingLayout(this);
            });
        }
        else
        {
            m_lobbyView.OnActive();
        }
    }

    /// <summary>
    /// _donateView is captured by the one delegate that is registered on both donate buttons, so
    /// both buttons create and reuse the same view. The main button uses input id "36_03" and the
    /// label uses the default.
    /// </summary>
    private void SetClick_IntoDonate()
    {
        Alliance_SubUI_Donate _donateView = null;
        Action iClickAction = delegate
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            if (!_donateView)
            {
                CreateSubUI("Alliance_SubUI_donate", delegate (Alliance_SubUI_Donate iDonateView)
                {
                    _donateView = iDonateView;
                    Utility.AddChild(iDonateView.gameObject, Layout(eMain.SubUIRoot_Donate));
                    iDonateView.OnSettingLayout(this);
                });
            }
            else
            {
                _donateView.OnActive();
            }
        };
        SetClickEvent(eClick.Click_Donate, iClickAction, "36_03");
        SetClickEvent(eClick.Click_Donate_lable, iClickAction);
    }

    /// <summary>
    /// Opens the stacked board frame only for members who can edit. The frame receives the title,
    /// the button text, the current board text and a max-length hint from AllianceModule.
    /// </summary>
    private void SetClick_IntoBoard()
    {
        SetClickEvent(eClick.Click_Board, delegate
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            if (IsCanEditBoard())
            {
                OnLoading();
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Boardframe>("Global_MainUI_boardframe", delegate (Global_MainUI_Boardframe iBoardView)
                {
                    iBoardView.ShowBoardView(GetGameText(eGameText.UIPhrase.AllianceUI.modify_board), GetGameText(eGameText.UIPhrase.AllianceUI.alter), GetTxt_OnBoard(), GetGameText(eGameText.UIPhrase.AllianceUI.text_max_count, Singleton<AllianceModule>.Ins.MaxLength_BoardText()), delegate (string iContent)
                    {
                        // Builds the board edit from the submitted text. On response the frame
                        // closes and, if a lobby view exists, its copy of the board refreshes.
                        // Require_EditInfo separately adds SetBoardContentTxt for the hub's copy.
                        AllianceNetWorkModule.EditReq iEditReq = AllianceNetWorkModule.EditReq.ToBoardReq(iContent);
                        iEditReq.ResponseAction += delegate
                        {
                            iBoardView.OnEscKeyCalled();
                            if ((bool)m_lobbyView)
                            {
                                m_lobbyView.OnUpdateAnnounceBoard();
                            }
                        };
                        Require_EditInfo(iEditReq);
                    });
                    OffLoading();
                });
            }
        }, "-1");
    }

    /// <summary>
    /// Nothing is cached here: each click stacks a new store view with the AllianceStore settings
    /// and hides the loading overlay once it is created.
    /// </summary>
    private void SetClick_IntoStore()
    {
        SetClickEvent(eClick.Click_Store, delegate
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Store_UIView>("Store_Main", delegate (Store_UIView iUIView)
            {
                OffLoading();
            }, eStoreSettingsData.AllianceStore);
        }, "-1");
    }

    /// <summary>
    /// Same lazy create-or-reactivate pattern as the donate view, with the cached view held in the
    /// closure local _subUI_Rank.
    /// </summary>
    private void SetClick_IntoRank()
    {
        Alliance_SubUI_Rank _subUI_Rank = null;
        SetClickEvent(eClick.Click_Rank, delegate
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            if (_subUI_Rank == null)
            {
                CreateSubUI("Alliance_SubUI_Rank", delegate (Alliance_SubUI_Rank iSubUI_Rank)
                {
                    _subUI_Rank = iSubUI_Rank;
                    Utility.AddChild(iSubUI_Rank.gameObject, Layout(eMain.SubUIRoot_Rank));
                    iSubUI_Rank.OnSettingLayout(this);
                });
            }
            else
            {
                _subUI_Rank.OnActive();
            }
        }, "-1");
    }

    /// <summary>
    /// Every click first asks the server for the bonus-box list. The list from that response is
    /// passed either to the new view's OnSettingLayout or to the cached view's OnActive, so the
    /// view shows the fresh list.
    /// </summary>
    private void SetClick_IntoBox()
    {
        Alliance_SubUI_Box _boxUIView = null;
        SetClickEvent(eClick.Click_Box, delegate
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            Require_CheckList_BonusBox(delegate (AllianceNetWorkModule.BonusBoxReq iBonusBoxReq)
            {
                if (!_boxUIView)
                {
                    CreateSubUI("Alliance_SubUI_Box", delegate (Alliance_SubUI_Box iBoxUIView)
                    {
                        _boxUIView = iBoxUIView;
                        Utility.AddChild(_boxUIView.gameObject, Layout(eMain.SubUIRoot_Box));
                        _boxUIView.OnSettingLayout(this, iBonusBoxReq.List_RewardBox);
                    });
                }
                else
                {
                    _boxUIView.OnActive(iBonusBoxReq.List_RewardBox);
                }
            });
        }, "-1");
    }

    /// <summary>
    /// The enter-pit request must answer before the view is created or reactivated. This button
    /// carries input id "36_01".
    /// </summary>
    private void SetClick_IntoMinePit()
    {
        Alliance_SubUI_Pit _subUI_pit = null;
        SetClickEvent(eClick.Click_MinePit, delegate
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            Require_EnterMinePit(delegate
            {
                if (!_subUI_pit)
                {
                    CreateSubUI("Alliance_SubUI_Pit", delegate (Alliance_SubUI_Pit iSubUI_MinePit)
                    {
                        _subUI_pit = iSubUI_MinePit;
                        Utility.AddChild(iSubUI_MinePit.gameObject, Layout(eMain.SubUIRoot_Pit));
                        _subUI_pit.OnSettingLayout(this);
                    });
                }
                else
                {
                    _subUI_pit.OnActive();
                }
            });
        }, "36_01");
    }

    /// <summary>
    /// Hides the hub's button group while a sub-view covers it; OnActiveGroupDomain below restores
    /// it.
    /// </summary>
    private void OffActiveGroupDomain()
    {
        Layout(eMain.Group_Domain).SetActive(false);
    }

    private void OnActiveGroupDomain()
    {
        Layout(eMain.Group_Domain).SetActive(true);
    }

    /// <summary>
    /// Redraws the four buttons that have markers: lobby, donate, box and pit. Board, store and
    /// rank have no red dot here.
    /// </summary>
    private void SetRedDot_OnClickUI()
    {
        OnRedDotCheck_Lobby();
        OnRedDotCheck_Donate();
        OnRedDotCheck_Box();
        OnRedDotCheck_Pit();
    }

    /// <summary>
    /// Takes a fresh parse object from the AllianceNetWorkModule singleton, then redraws every
    /// marker from it.
    /// </summary>
    public void SetSystemClickRedDot()
    {
        m_redDot = Singleton<AllianceNetWorkModule>.Ins.GetRedDotParse();
        SetRedDot_OnClickUI();
    }

    public bool IsRedDot_Lobby()
    {
        return IsRedDotBy(AllianceNetWorkModule.RedDotParse.eType.Lobby);
    }

    /// <summary>
    /// Lets the parse object recompute its values, then redraws the four markers.
    /// </summary>
    public void OnUpdateRedDotState()
    {
        m_redDot.OnUpdateRedDotValue();
        SetRedDot_OnClickUI();
    }

    private bool IsRedDotBy(AllianceNetWorkModule.RedDotParse.eType ieType)
    {
        return m_redDot.IsRedDot(ieType);
    }

    private void SetRedDotToModule()
    {
        AllianceNet.OnAddRedDot(m_redDot);
    }

    /// <summary>
    /// Adds the flag only when it is not already set, so repeated calls do nothing. Unlike the box
    /// flag, it is not pushed to the network module.
    /// </summary>
    public void OnRedDotAdd_Lobby()
    {
        if (!IsRedDotBy(AllianceNetWorkModule.RedDotParse.eType.Lobby))
        {
            m_redDot.AddRedDot(AllianceNetWorkModule.RedDotParse.eType.Lobby);
            OnRedDotCheck_Lobby();
        }
    }

    /// <summary>
    /// Clears the flag unconditionally and redraws the lobby marker to match.
    /// </summary>
    public void OnRedDotClose_Lobby()
    {
        m_redDot.CloseRedDot(AllianceNetWorkModule.RedDotParse.eType.Lobby);
        OnRedDotCheck_Lobby();
    }

    public void OnRedDotCheck_Lobby()
    {
        RedDot(eClick.Click_Lobby).SetActive(IsRedDotBy(AllianceNetWorkModule.RedDotParse.eType.Lobby));
    }

    public void OnRedDotClose_Donate()
    {
        m_redDot.CloseRedDot(AllianceNetWorkModule.RedDotParse.eType.Donate);
        OnRedDotCheck_Donate();
    }

    public void OnRedDotCheck_Donate()
    {
        RedDot(eClick.Click_Donate).SetActive(IsRedDotBy(AllianceNetWorkModule.RedDotParse.eType.Donate));
    }

    /// <summary>
    /// Besides setting the flag, hands the whole red-dot object to AllianceNet.OnAddRedDot before
    /// redrawing the box marker.
    /// </summary>
    public void OnRedDotAdd_Box()
    {
        if (!IsRedDotBy(AllianceNetWorkModule.RedDotParse.eType.Box))
        {
            m_redDot.AddRedDot(AllianceNetWorkModule.RedDotParse.eType.Box);
            SetRedDotToModule();
            OnRedDotCheck_Box();
        }
    }

    public void OnRedDotClose_Box()
    {
        m_redDot.CloseRedDot(AllianceNetWorkModule.RedDotParse.eType.Box);
        OnRedDotCheck_Box();
    }

    public void OnRedDotCheck_Box()
    {
        RedDot(eClick.Click_Box).SetActive(IsRedDotBy(AllianceNetWorkModule.RedDotParse.eType.Box));
    }

    public void OnRedDotClose_Pit()
    {
        m_redDot.CloseRedDot(AllianceNetWorkModule.RedDotParse.eType.Pit);
        OnRedDotCheck_Pit();
    }

    public void OnRedDotCheck_Pit()
    {
        RedDot(eClick.Click_MinePit).SetActive(IsRedDotBy(AllianceNetWorkModule.RedDotParse.eType.Pit));
    }

    /// <summary>
    /// Depends on Start's camera callback having run; before that, m_RTCamera_Lobby is null.
    /// </summary>
    public void OnActiveRTCamera()
    {
        m_RTCamera_Lobby.SetActive(true);
    }

    /// <summary>
    /// Reads the board text from m_domain, so it is only valid after Require_DomainInfo has
    /// answered.
    /// </summary>
    public void SetBoardContentTxt()
    {
        ExtendFunction.SetText(GetGO(Click(eClick.Click_Board).transform, "Text_content"), GetTxt_OnBoard());
    }

    /// <summary>
    /// Dereferences m_lobbyView, so a lobby view must exist. Unity destroys the object at the end
    /// of the frame, after which OnIntoLobby builds a new one; the loading overlay stays up until
    /// the lobby data request answers.
    /// </summary>
    public void OnUpdateAllianceBaseInfo()
    {
        OnLoading();
        UnityEngine.Object.Destroy(m_lobbyView.gameObject);
        OnActiveGroupDomain();
        Require_AllianceLobby(OffLoading);
    }

    /// <summary>
    /// Records which sub-view now covers the hub, tells the global UI to stop chat bounce, and
    /// hides the hub buttons.
    /// </summary>
    public void SetToSecondLayer(SubUIBase iCurrentReviewSubUI)
    {
        m_isOnSecondLayer = true;
        m_currentReviewSubUI = iCurrentReviewSubUI;
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);
        OffActiveGroupDomain();
    }

    /// <summary>
    /// Steps back one level. Only the lobby's OffActive result is used: when it returns true, the
    /// lobby is still on an inner page, so the hub is hidden again and nothing else happens. For
    /// the other sub-views, OffActive is called and the hub returns to its first layer.
    /// </summary>
    public void SetToFirstLayer()
    {
        m_isOnSecondLayer = false;
        OnActiveGroupDomain();
        if (IsReview<Alliance_SubUI_Lobby>())
        {
            m_isOnSecondLayer = CurrentSubUI<Alliance_SubUI_Lobby>().OffActive();
            if (m_isOnSecondLayer)
            {
                OffActiveGroupDomain();
            }
        }
        else if (IsReview<Alliance_SubUI_Donate>())
        {
            CurrentSubUI<Alliance_SubUI_Donate>().OffActive();
        }
        else if (IsReview<Alliance_SubUI_Box>())
        {
            CurrentSubUI<Alliance_SubUI_Box>().OffActive();
        }
        else if (IsReview<Alliance_SubUI_Pit>())
        {
            CurrentSubUI<Alliance_SubUI_Pit>().OffActive();
        }
        else if (IsReview<Alliance_SubUI_Rank>())
        {
            CurrentSubUI<Alliance_SubUI_Rank>().OffActive();
        }
        if (!m_isOnSecondLayer)
        {
            MainUI.SetDefaultReturn();
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceTrue);
            // Domain info comes first so that m_domain is fresh before OnUpdateDomainBaseInfo,
            // running after the lobby request, reads the name and level.
            Require_DomainInfo(iIsEnterFromHomepage: true, delegate
            {
                Require_AllianceLobby(OffLoading);
            });
        }
    }

    /// <summary>
    /// With no recorded sub-view, the `is` test is false for every T, so SetToFirstLayer goes
    /// straight to the refresh.
    /// </summary>
    private bool IsReview<T>() where T : SubUIBase
    {
        return m_currentReviewSubUI is T;
    }

    private T CurrentSubUI<T>() where T : SubUIBase
    {
        return m_currentReviewSubUI as T;
    }

    public bool IsOnSecondLayer()
    {
        return m_isOnSecondLayer;
    }

    /// <summary>
    /// Clears the system red dot before closing the alliance system through the main UI.
    /// </summary>
    public void ExitAlliance()
    {
        MainUI.RemoveSystemRedDot();
        MainUI.CloseSystem();
    }

    /// <summary>
    /// On first use there is no stored vocation, so it is only recorded. When the stored one
    /// differs from the current one, the new value is recorded and a one-button dialog names it.
    /// </summary>
    private void OnCheckChange_MyVocation()
    {
        if (Singleton<AllianceModule>.Ins.IsVocationEmpty())
        {
            Singleton<AllianceModule>.Ins.OnRecordMyVocation();
        }
        else if (Singleton<AllianceModule>.Ins.IsVocationChange())
        {
            Singleton<AllianceModule>.Ins.OnRecordMyVocation();
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.DialogSentence.message_vocation_changed, AllianceNetWorkModule.Member.ToMyData().ToVocation()), null);
        }
    }

    /// <summary>
    /// The request object itself is passed to iResAction, because the box list arrives on it as
    /// List_RewardBox.
    /// </summary>
    private void Require_CheckList_BonusBox(Action<AllianceNetWorkModule.BonusBoxReq> iResAction)
    {
        AllianceNetWorkModule.BonusBoxReq _req = new AllianceNetWorkModule.BonusBoxReq();
        _req.ResponseAction += delegate
        {
            iResAction(_req);
        };
        AllianceNet.Request_CheckList_BonusBox(_req);
    }

    /// <summary>
    /// Writes the alliance name, level and member counter onto the board button and redraws the exp
    /// bar. The co-battle widget is redrawn only in the co-battle project version.
    /// </summary>
    private void OnUpdateDomainBaseInfo()
    {
        ExtendFunction.SetText(GetGO(Click(eClick.Click_Board).transform, "Text_Name"), MyAlliance.Name);
        ExtendFunction.SetText(GetGO(Click(eClick.Click_Board).transform, "Text_Lv"), eGameText.UIPhrase.AllianceUI.sth_level, AllianceLV);
        ExtendFunction.SetText(GetGO(Click(eClick.Click_Board).transform, "Text_Num"), MyAlliance.Counter_DivideMemberWithMax);
        SetAllianceExpBar();
        if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
        {
            SetCoBattlesUI();
        }
    }

    /// <summary>
    /// levelExp is AllianceExp minus GetExpBy(AllianceLV - 1), and the bar width is that share of
    /// fullWidth. For example, with 450 exp, 300 from GetExpBy and 200 to the next level, levelExp
    /// is 150, the width becomes 0.75, and the fraction text gets 150 and 200.
    /// </summary>
    private void SetAllianceExpBar()
    {
        float fullWidth = 1f;
        GameObject expBar = GetGO(Click(eClick.Click_Board).transform, "Blood");
        GameObject expText = GetGO(Click(eClick.Click_Board).transform, "Text");
        int expToNextLv = Singleton<AllianceModule>.Ins.GetExp_ToNextLv(AllianceLV);
        int levelExp = AllianceExp - Singleton<AllianceModule>.Ins.GetExpBy(AllianceLV - 1);
        if (AllianceLV < Singleton<AllianceModule>.Ins.LastAllianceLv)
        {
            float barWidth = fullWidth * (float)levelExp / (float)expToNextLv;
            Vector2 sizeDelta = expBar.GetComponent<RectTransform>().sizeDelta;
            expBar.GetComponent<RectTransform>().sizeDelta = new Vector2(barWidth, sizeDelta.y);
            ExtendFunction.SetText(expText, string.Format(GetGameText(eGameText.UIPhrase.Global.fraction), levelExp, expToNextLv));
        }
        else
        {
            float barWidth = fullWidth * 1f;
            Vector2 sizeDelta = expBar.GetComponent<RectTransform>().sizeDelta;
            expBar.GetComponent<RectTransform>().sizeDelta = new Vector2(barWidth, sizeDelta.y);
            ExtendFunction.SetText(expText, eGameText.UIPhrase.Global.max_text);
        }
        // The battle-time lines appear only when at least one battle state exists. The first entry
        // fills them with showBattleTime, a literal 0 and bossRank.
        CoBattleModule coBattleModule = Singleton<CoBattleModule>.Ins;
        GetGO(Click(eClick.Click_Board).transform, "Text_content_title").SetActive(coBattleModule.m_AllianceBattleStateList.Count > 0);
        GetGO(Click(eClick.Click_Board).transform, "Text_content_time").SetActive(coBattleModule.m_AllianceBattleStateList.Count > 0);
        if (coBattleModule.m_AllianceBattleStateList.Count > 0)
        {
            AllianceBattleState allianceBattleState = coBattleModule.m_AllianceBattleStateList[0];
            ExtendFunction.SetText(GetGO(Click(eClick.Click_Board).transform, "Text_content_title"), eGameText.UIPhrase.CoBattle.openTimeTip);
            string openTimeText = string.Format(GetGameText(eGameText.UIPhrase.CoBattle.openTime), allianceBattleState.showBattleTime, 0, allianceBattleState.bossRank);
            ExtendFunction.SetText(GetGO(Click(eClick.Click_Board).transform, "Text_content_time"), openTimeText);
        }
    }

    /// <summary>
    /// First resets the widget: the indicators are hidden, the earlier bonus countdown is stopped
    /// and the fixed labels are set. Then it shows exactly one case: NotOpen below the open level,
    /// nothing when there is no battle state, or the battle button with the indicators that fit the
    /// first state.
    /// </summary>
    private void SetCoBattlesUI()
    {
        AllianceModule allianceModule = Singleton<AllianceModule>.Ins;
        CoBattleModule coBattleModule = Singleton<CoBattleModule>.Ins;
        m_layout_CoBattles[1].SetActive(false);
        if (m_limitCountCoroutine != null)
        {
            StopCoroutine(m_limitCountCoroutine);
            m_limitCountCoroutine = null;
        }
        m_layout_CoBattles[2].SetActive(false);
        ExtendFunction.SetText(GetGO(m_layout_CoBattles[2].transform, "Text_Name"), eGameText.UIPhrase.CoBattle.killTime);
        m_layout_CoBattles[3].SetActive(false);
        ExtendFunction.SetText(GetGO(m_layout_CoBattles[3].transform, "Text_Attack"), eGameText.UIPhrase.CoBattle.attackNum);
        m_layout_CoBattles[4].SetActive(false);
        ExtendFunction.SetText(GetGO(m_layout_CoBattles[4].transform, "Text_Name"), eGameText.UIPhrase.CoBattle.attackTime);
        m_layout_CoBattles[6].SetActive(false);
        ExtendFunction.SetText(GetGO(m_layout_CoBattles[6].transform, "Text_title_AllianceBattle"), eGameText.UIPhrase.CoBattle.title);
        m_layout_CoBattles[7].SetActive(false);
        ExtendFunction.SetText(GetGO(m_layout_CoBattles[0].transform, "Text1"), eGameText.UIPhrase.AllianceUI.alliance);
        string lvText = string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), allianceModule.GetCoBattleOpenLv());
        ExtendFunction.SetText(GetGO(m_layout_CoBattles[0].transform, "LvText"), lvText);
        ExtendFunction.SetText(GetGO(m_layout_CoBattles[0].transform, "Text2"), eGameText.UIPhrase.Global.open);
        if (AllianceLV >= allianceModule.GetCoBattleOpenLv())
        {
            if (coBattleModule.m_AllianceBattleStateList.Count > 0)
            {
                AllianceBattleState _dataInfo = coBattleModule.m_AllianceBattleStateList[0];
                m_layout_CoBattles[0].SetActive(false);
                m_layout_CoBattles[6].SetActive(true);
                // The component is added only once. Assigning OnBtnClickCall afterwards replaces
                // the previous handler instead of adding a second one, and the handler opens the
                // difficulty screen with the first battle state.
                if (m_layout_CoBattles[6].GetComponent<BtnClickEvent>() == null)
                {
                    m_layout_CoBattles[6].AddComponent<BtnClickEvent>();
                }
                m_layout_CoBattles[6].GetComponent<BtnClickEvent>().OnBtnClickCall = delegate
                {
                    Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                    Singleton<LoadingViewModule>.Ins.Loading(true);
                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<CoBattle_SetDifficulty_UIView>("CoBattle_SetDifficulty", delegate (CoBattle_SetDifficulty_UIView iMainUI)
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                    }, _dataInfo);
                };
                if (coBattleModule.GetAllianceCoBattleState())
                {
                    m_layout_CoBattles[1].SetActive(true);
                    // A bossBlood of 0 marks the boss as killed, so only the boss text is shown
                    // and no counters or timers start.
                    if (_dataInfo.bossBlood == 0)
                    {
                        coBattleModule.isCoBattleStateType = eCoBattleStateType.Kill;
                        ExtendFunction.SetText(GetGO(m_layout_CoBattles[1].transform, "Text"), eGameText.UIPhrase.CoBattle.bossDie);
                    }
                    else
                    {
                        coBattleModule.isCoBattleStateType = eCoBattleStateType.Open;
                        m_layout_CoBattles[2].SetActive(true);
                        ExtendFunction.SetText(GetGO(m_layout_CoBattles[1].transform, "Text"), eGameText.UIPhrase.CoBattle.bossShow);
                        m_layout_CoBattles[3].SetActive(true);
                        // A remaining attack count of zero or below is wrapped in the red text
                        // format; a positive count is shown plain.
                        if (_dataInfo.playerRemainTimes <= 0)
                        {
                            string remainTimesText = string.Format(GetGameText(eGameText.UIPhrase.TextColor.Red), _dataInfo.playerRemainTimes);
                            ExtendFunction.SetText(GetGO(m_layout_CoBattles[3].transform, "Text_Num"), remainTimesText);
                        }
                        else
                        {
                            ExtendFunction.SetText(GetGO(m_layout_CoBattles[3].transform, "Text_Num"), _dataInfo.playerRemainTimes.ToString());
                        }
                        int timeLimit = coBattleModule.GetCoBattleBossDataByBossID(_dataInfo.bossId).timeLimit;
                        DateTime _attackStart = Utility.ServerLongToDateTime(_dataInfo.startBattleTime);
                        // 600,000,000 ticks of 100 ns each make one minute, so timeLimit is read
                        // as minutes. For example, a timeLimit of 30 ends 30 minutes after
                        // startBattleTime.
                        DateTime _endTime = _attackStart + new TimeSpan(600000000L * timeLimit);
                        if (_endTime >= Singleton<TimeModule>.Ins.ServerTime)
                        {
                            m_layout_CoBattles[4].SetActive(true);
                            GameObject _attackTimeText = GetGO(m_layout_CoBattles[4].transform, "Text_Time");
                            StartCoroutine(showCountTime(_endTime, delegate
                            {
                                TimeSpan timeSpan = _endTime - Singleton<TimeModule>.Ins.ServerTime;
                                string gameText = GetGameText(eGameText.UIPhrase.Global.formt_countdown_time);
                                // Only the Hours, Minutes and Seconds components are used; for
                                // example, 1 h 5 m 9 s formats as 1, 5, 9, and any whole days in
                                // the span do not appear.
                                string txt = string.Format(gameText, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                                ExtendFunction.SetText(_attackTimeText, txt);
                            }));
                        }
                        else
                        {
                            m_layout_CoBattles[4].SetActive(false);
                        }
                        // Same minute conversion with bonusTimeLimit. This end time drives the
                        // LimmitTime child (index 2), whose label reads killTime.
                        int bonusTimeLimit = coBattleModule.GetCoBattleBossDataByBossID(_dataInfo.bossId).bonusTimeLimit;
                        DateTime _bonusStart = Utility.ServerLongToDateTime(_dataInfo.startBattleTime);
                        DateTime _endTimeLimit = _bonusStart + new TimeSpan(600000000L * bonusTimeLimit);
                        if (_endTimeLimit >= Singleton<TimeModule>.Ins.ServerTime)
                        {
                            m_layout_CoBattles[2].SetActive(true);
                            GameObject _limmitTimeText = GetGO(m_layout_CoBattles[2].transform, "Text_Time");
                            m_limitCountCoroutine = StartCoroutine(showCountTime(_endTimeLimit, delegate
                            {
                                m_layout_CoBattles[2].SetActive(true);
                                TimeSpan timeSpan = _endTimeLimit - Singleton<TimeModule>.Ins.ServerTime;
                                string gameText = GetGameText(eGameText.UIPhrase.Global.formt_countdown_time);
                                string txt = string.Format(gameText, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                                ExtendFunction.SetText(_limmitTimeText, txt);
                            }));
                        }
                        else
                        {
                            m_layout_CoBattles[2].SetActive(false);
                        }
                    }
                }
                else if (_dataInfo.bossState == 0)
                {
                    coBattleModule.isCoBattleStateType = eCoBattleStateType.Wait;
                }
                else if (_dataInfo.bossState == 2)
                {
                    coBattleModule.isCoBattleStateType = eCoBattleStateType.End;
                }
            }
            else
            {
                m_layout_CoBattles[0].SetActive(false);
                m_layout_CoBattles[6].SetActive(false);
            }
        }
        else
        {
            m_layout_CoBattles[0].SetActive(true);
        }
    }

    /// <summary>
    /// Each pass waits about one frame's deltaTime and then runs iTimeUIAction. The loop condition
    /// is checked before each wait, and the coroutine ends once ServerTime is past iEndTime.
    /// </summary>
    private IEnumerator showCountTime(DateTime iEndTime, Action iTimeUIAction)
    {
        while (iEndTime >= Singleton<TimeModule>.Ins.ServerTime)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            iTimeUIAction();
        }
    }

    /// <summary>
    /// Stores the snapshot and refreshes the board text before running the optional callback, so
    /// the callback already sees the new m_domain.
    /// </summary>
    public void Require_DomainInfo(bool iIsEnterFromHomepage, Action iResponseAction = null)
    {
        AllianceNet.Request_DomainInfo(iIsEnterFromHomepage, delegate (AllianceNetWorkModule.Domain iDomain)
        {
            m_domain = iDomain;
            SetBoardContentTxt();
            if (iResponseAction != null)
            {
                iResponseAction();
            }
        });
    }

    /// <summary>
    /// In the co-battle version the battle state is fetched before OnUpdateDomainBaseInfo, so the
    /// widget reads a fresh state list. In both branches the order is: redraw, iResAction, then the
    /// vocation check, which is skipped while teaching is active.
    /// </summary>
    public void Require_AllianceLobby(Action iResAction)
    {
        AllianceNet.Request_LobbyData(delegate
        {
            if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
            {
                Singleton<CoBattleNetWorkModule>.Ins.RequestCheckAllianceBattleState(delegate
                {
                    OnUpdateDomainBaseInfo();
                    iResAction();
                    if (!Singleton<TeachingModule>.Ins.GetTeachingStatus())
                    {
                        OnCheckChange_MyVocation();
                    }
                });
            }
            else
            {
                OnUpdateDomainBaseInfo();
                iResAction();
                if (!Singleton<TeachingModule>.Ins.GetTeachingStatus())
                {
                    OnCheckChange_MyVocation();
                }
            }
        });
    }

    /// <summary>
    /// After a successful donation, the donate flag is cleared once no donations remain. Any error
    /// code closes the whole alliance system through ExitAlliance.
    /// </summary>
    public void Require_Donate(AllianceNetWorkModule.DonateReq iDonateReq)
    {
        iDonateReq.ResponseAction += delegate
        {
            if (GetRemainCount_Donate() == 0)
            {
                m_redDot.CloseRedDot(AllianceNetWorkModule.RedDotParse.eType.Donate);
            }
        };
        iDonateReq.ErrorResAction += delegate (int iErrCode)
        {
            ExitAlliance();
        };
        AllianceNet.Request_Donate(iDonateReq);
    }

    /// <summary>
    /// Only announcement-board edits get SetBoardContentTxt attached to their response; other edits
    /// are just sent.
    /// </summary>
    public void Require_EditInfo(AllianceNetWorkModule.EditReq iEditReq)
    {
        if (iEditReq.IsEditAnnounceBoard())
        {
            iEditReq.ResponseAction += SetBoardContentTxt;
        }
        AllianceNet.Request_EditInfo(iEditReq);
    }

    /// <summary>
    /// This method and the two below pass their argument straight to the matching AllianceNet
    /// request.
    /// </summary>
    public void Require_EnterMinePit(Action iAction)
    {
        AllianceNet.Request_EnterMinePit(iAction);
    }

    public void Require_OperatePit(AllianceNetWorkModule.MiningPitReq iMinePitReq)
    {
        AllianceNet.Request_OperatePit(iMinePitReq);
    }

    public void Require_InvitonToPit(Action iResAction)
    {
        AllianceNet.Request_PitInvition(iResAction);
    }
}
