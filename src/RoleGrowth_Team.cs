/*
 * Provides a Unity team-editing view that adds or removes roles for a battle or the general menu,
 * keeps the team in TeamModule, and sends the team to the server before leaving or fighting.
 * OnCreateUISend must run first: it sets the team type and the SetTeam that later code reads.
 * Start then picks a battle type and map section, and for non-general teams it builds the team
 * list only after the map has loaded. Edits rewrite m_setTeam.Arr_TeamRole and mark the team as
 * changed. Leaving, switching team or starting a fight runs through CheckTeamMemberIsChange, which
 * saves the team first when it has changed. m_stopUpdateUI is set when a fight starts, and
 * OnUpdateUI uses it to refresh this view once.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using com.teldatia.game.protobuf;

/// <summary>
/// 隊伍編輯
/// </summary>
public class RoleGrowth_Team : TeamUIView_Base
{
    /// <summary>
    /// Set from the first argument of OnCreateUISend and used to fetch m_setTeam and to build the
    /// scroll list.
    /// </summary>
    eEditTeamType m_IsNowTeamType = eEditTeamType.None;
    /// <summary>
    /// Its eTeamType selects which Team every getter reads, and its Arr_TeamRole is overwritten by
    /// each member edit before it is passed to TeamModule.SetTeam.
    /// </summary>
    private SetTeam m_setTeam;

    /// <summary>
    /// RoleInfoIDs of roles recommended for the current adventure section. It stays null for other
    /// teams, and OnUpdateEvent_ElementIcon then marks no role as recommended.
    /// </summary>
    private List<int> m_list_RecommandRoleInfo;

    /// <summary>
    /// Stored by SendSetTeamPacket and run by OnSetTeamRes only when the server returns error code
    /// 0.
    /// </summary>
    private Action mSendTeamChangeCallBack;

    /// <summary>
    /// Set to true by every add, remove or auto-compose, and cleared only by a successful SetTeam
    /// response. While it is true, leaving, switching team or starting a fight sends the team to
    /// the server first.
    /// </summary>
    private bool m_isTeamMemberChanged = false;

    //因為S2C_PacketRoot押後執行且涵蓋切換UI
    private bool m_stopUpdateUI = false;

    /// <summary>
    /// Esc uses the same path as the return button, so the auto-fight block and the
    /// save-before-leave step also apply.
    /// </summary>
    public override void OnEscKeyCalled() { OnClick_ReturnLastPage(); }
    /// <summary>
    /// Closing directly destroys the view and does not save unsent team changes.
    /// </summary>
    public override void OnDirectlyCloseThisUI() { Destroy(gameObject); }

    /// <summary>
    /// Start reads m_setTeam through SetSelectState, so this must run before Start.
    /// </summary>
    public override void OnCreateUISend(params object[] iObjects)
    {
        // iObjects[0] must be a boxed eEditTeamType. An empty array or a value of another type
        // throws here.
        m_IsNowTeamType = (eEditTeamType)iObjects[0];
        m_setTeam = Singleton<TeamModule>.Ins.Get_SetTeam(m_IsNowTeamType);
    }
    private void ShowSystemErrorDialogue(string iContent)
    {
        ShowErrorDialogue(GetGameText(eGameText.DialogSentence.title_system), iContent);
    }
    private void ShowErrorDialogue(string iTitle, string iContent)
    {
        m_stopUpdateUI = false;

        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(iTitle, iContent);
    }
    /// <summary>
    /// Sets up the layout and the button handlers that Start and the later methods rely on.
    /// </summary>
    void Awake()
    {
        // Layout objects must exist before any Layout() lookup below.
        CreateLayoutGOs();
        CreateSelectedTeamGOs();

        int indexNumber = 1;
        // Steps the enum by 2 from select_off_1 to select_off_5. indexNumber starts at 1 and goes
        // up once per button, and SwitchTeamNum casts it straight to TeamType, so the button order
        // has to match the team numbering.
        for (eSelectBtn iSelectBtn = eSelectBtn.select_off_1; iSelectBtn <= eSelectBtn.select_off_5; iSelectBtn += 2)
            GetGO(Layout(iSelectBtn).transform, "Btn")
                .AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(indexNumber++, OnClick_SelectTeam);


        ReturnBtnScript mReturnBtn = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        mReturnBtn.SetReturnBtnTitleName(eSystemIDData.Team);
        mReturnBtn.AddReturnBtnCloseEvent(OnClick_ReturnLastPage, "26_05");

        BtnClickEvent mHomeBtn = CreateHomeButton_AndAutoAddParent().GetorAddComponent<BtnClickEvent>();
        // Passes true so that, once the checks pass, the view goes home instead of only closing
        // itself.
        mHomeBtn.OnBtnClickCall = () => OnClick_LeftTeam(true);

        // Clicking a role in the scroll list adds it to the team or removes it (see
        // OnClickEvent_ScrollIcon).
        MyHeroMember.SetClickEvent_Icon(OnClickEvent_ScrollIcon);
    }
    void Start()
    {
        #region 2015/4/17_第七關調整_設置運行種類
        // PvP attack and defence teams map to PVP, WuDou teams to WuDouPVP, YiMo teams to
        // YiMoBattle, and every other team to PVE. This choice selects where the map section ID
        // comes from below.
        eBattleType battleType = eBattleType.PVE;
        if (IsPvPDEFTeam() || IsPvPTeam())
            battleType = eBattleType.PVP;
        else if (IsWuDouDEFTeam() || IsWuDouPvPTeam()) //武鬥家
            battleType = eBattleType.WuDouPVP;
        else if (IsYiMoTeam())
            battleType = eBattleType.YiMoBattle;
        else
            battleType = eBattleType.PVE;
        #endregion

        //--設置按鈕為已選取狀態
        SetSelectState();

        // General teams load no map and go straight to InieTeamEdit.
        if (!IsGeneralTeam())
        {
            //冒險的角色推薦
            #region 2015/5/8_推薦角
            if (IsAdventureTeam() && Singleton<StageModule>.Ins.nowSection != null)
            {
                // The list is created only for adventure teams that have a current section. If the
                // section has no recommendation array, the list stays empty.
                m_list_RecommandRoleInfo = new List<int>();
                StageSectionData mNowSceionData = Singleton<StageModule>.Ins.nowSection;
                if (mNowSceionData.sectionPassRoleRCMD != null)
                {
                    // The first entry must be positive. A leading zero or negative value means no
                    // recommendation, and none of the entries are read.
                    if (mNowSceionData.sectionPassRoleRCMD.Length > 0 && mNowSceionData.sectionPassRoleRCMD[0] > 0)
                    {
                        for (int i = 0; i < mNowSceionData.sectionPassRoleRCMD.Length; i++)
                        {
                            // Each entry is turned into a RoleMain, and its RoleInfoID is the
                            // value later compared against the scroll roles.
                            RoleMain temp = new RoleMain(mNowSceionData.sectionPassRoleRCMD[i]);
                            if (temp != null)
                                m_list_RecommandRoleInfo.Add(temp.RoleInfoID);
                        }
                    }
                }
            }
            #endregion
            //2016/4/19_調整地圖
            int sectionID = -1;
            // PVP and WuDouPVP read their section ID from a fixed OtherSettingsData row. YiMo uses
            // the current boss part ID, and every other type uses the current stage section.
            if (battleType == eBattleType.PVP)
            {
                #region 2015/5/8_設置pvpSectionID
                sectionID = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 91).value;
                #endregion
            }
            else if (battleType == eBattleType.WuDouPVP)//武鬥家
            {
                sectionID = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 169).value;
            }
            else if (battleType == eBattleType.YiMoBattle)
            {
                sectionID = Singleton<YimoBattleModule>.Ins.NowBossPartData.PartData.partID;
            }
            else
                sectionID = Singleton<StageModule>.Ins.nowSection.sectionID;
            
            // Team editing starts only in the map-loaded callback, so the scroll list and icons
            // are built after the map.
            InitMapGo(sectionID, battleType, ()=> 
            {
                InieTeamEdit();
            });
        }
        else
            InieTeamEdit();
    }


    void InieTeamEdit()
    {
        // Builds the scroll list from all owned roles. Each element is refreshed by
        // OnUpdateEvent_ElementIcon, and the start button calls OnClickEvent_StartFighting. The
        // final callback runs once the list is ready.
        OnInitialScroll(m_IsNowTeamType, Singleton<RoleMainModule>.Ins.GetAllRole(), OnUpdateEvent_ElementIcon, OnClickEvent_StartFighting, () =>
        {
            if (IsActivityTeam())
            {
                // Activity teams pass the special section's required item ID, as a string, along
                // with this view to the global settings.
                SpecialSectionData mAdvenData = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(Singleton<StageModule>.Ins.nowSection.sectionID);

                Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(
                    this,
                    mAdvenData.energyItemRequir.ToString()
                );

                //auto
                if (!Singleton<StageModule>.Ins.IsNeedAutoFight)
                    ExtendFunction.SetText(GetGO(Layout(TeamUIView_Base.eMain.Click_AutoFighting).transform, "Text"), eGameText.UIPhrase.Stage.prepareAutoBattle);

                // On opening, the auto-fight indicator and the click-blocking overlay start
                // hidden, whatever the stored auto-fight state is.
                GetGO(Layout(TeamUIView_Base.eMain.Click_AutoFighting).transform, "OwnImage").SetActive(false);
                Layout(TeamUIView_Base.eMain.Click_BanClick).SetActive(false);

                // The overlay's only action is a hint message, so while it is shown it takes
                // clicks away from the controls beneath it.
                Layout(TeamUIView_Base.eMain.Click_BanClick).GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () => HintViewMessge(GetGameText(eGameText.DialogSentence.message_autobattle_tip));
                Layout(TeamUIView_Base.eMain.Click_AutoFighting).GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ()=> 
                {
                    // Flips the stored auto-fight state. For example, turning it from off to on
                    // shows OwnImage and the blocking overlay.
                    bool mIsNeedAuto = !Singleton<StageModule>.Ins.IsNeedAutoFight;
                    Singleton<StageModule>.Ins.SetAutoFightStatus(mIsNeedAuto);
                    CheckIsNeedAuto(GetGO(Layout(TeamUIView_Base.eMain.Click_AutoFighting).transform, "Text"));

                    GetGO(Layout(TeamUIView_Base.eMain.Click_AutoFighting).transform, "OwnImage").SetActive(mIsNeedAuto);
                    Layout(TeamUIView_Base.eMain.Click_BanClick).SetActive(mIsNeedAuto);

                    if (!Singleton<StageModule>.Ins.IsNeedAutoFight)
                        ExtendFunction.SetText(GetGO(Layout(TeamUIView_Base.eMain.Click_AutoFighting).transform, "Text"), eGameText.UIPhrase.Stage.prepareAutoBattle);
                };
            }
            else
                Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);
            // These two calls run only after the global settings are applied, whichever branch
            // ran.
            SetEditTeamType();
            UIInitEnd();
        });
    }

    void SetEditTeamType()
    {
        // Shows the team icons, then the star conditions (only if their group is active), then the
        // YiMo activity hint (only for YiMo teams).
        SetTeamRoleIcon();
        SetConditionStatus();
        SetTip_YimoActivity();
    }

    #region 2015/5/4_星數星星
    void SetConditionStatus()
    {
        // Runs only when the star group is visible, so sections without star conditions never
        // touch starCount.
        if (Layout(eMain.Group_Star).activeSelf)
        {
            StageSectionData mData = Singleton<StageModule>.Ins.nowSection;
            // Creates starCount if needed and pads it with zeros up to three entries, which
            // changes the shared section data in place.
            if (mData.starCount == null)
                mData.starCount = new List<int>();
            // There are always three stars. Child i of Group_Star shows starConditioni+1, so i = 0
            // uses starCondition1.
            for (int i = 0; i < 3; i++)
            {
                if (mData.starCount.Count <= i)
                    mData.starCount.Add(0);

                Transform mParent = Layout(eMain.Group_Star).transform.GetChild(i);
                string mStarCondition = string.Empty;

                if (i == 0)
                    mStarCondition = mData.starCondition1.GetRealDesc();
                else if (i == 1)
                    mStarCondition = mData.starCondition2.GetRealDesc();
                else
                    mStarCondition = mData.starCondition3.GetRealDesc();

                if (mParent == null)
                    continue;
                GameObject mStar = GetGO(mParent, "Star");
                Text mStar_Text = GetGO(mParent, "Text").GetComponent<Text>();

                // A star is lit only when its count is above zero.
                if (mStar != null)
                    mStar.SetActive(mData.starCount[i] > 0);
                if (mStar_Text != null)
                    mStar_Text.text = mStarCondition;
            }
        }
    }
    #endregion

    #region #208:異魔一種
    void SetTip_YimoActivity()
    {
        if (IsYiMoTeam())
        {
            // The group is shown only while the YiMo activity is open, and its text is written
            // only then.
            Layout(eMain.Group_YimoActivity).SetActive(Singleton<YimoBattleModule>.Ins.YimoActivity.IsOpen);

            if (Layout(eMain.Group_YimoActivity).activeSelf)
            {
                ExtendFunction.SetText(Layout(eMain.Txt_Yimo_BuffRole),
                    Singleton<YimoBattleModule>.Ins.YimoActivity.RestrainDesc);
            }
        }
    }
    #endregion

    #region 2015/4/9_Scroll：關閉編輯角色隊伍、出戰
    void OnClick_ReturnLastPage() { OnClick_LeftTeam(false);}
    void OnClick_LeftTeam(bool iIsDirectlyHome)
    {
        // The sound plays before the checks, so it is heard even when leaving is blocked.
        PlaySE("02_ClickBack");

        // While auto fight is on, leaving is refused and only a hint is shown.
        if (CheckIsOnAutoFighting())
            return;

        // Unsaved changes are sent first, and the view closes only after a successful save. If the
        // team is empty or the server returns an error, the view stays open.
        CheckTeamMemberIsChange(()=> 
        {
            // Adventure teams hide the home background scene, and general teams ask the global UI
            // to show the menu again.
            if (IsAdventureTeam())
                Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
            else if (IsGeneralTeam())
            {
                Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetMenuActiveTrue);
            }
            
            if (iIsDirectlyHome)
                OnDirectlyGoHome();
            else
                DesrtoyUIView_MySelf();
        });
    }
    /// <summary>
    /// Returns true, and shows the auto-battle hint, whenever StageModule wants auto fighting.
    /// </summary>
    bool CheckIsOnAutoFighting()
    {
        if(Singleton<StageModule>.Ins.IsNeedAutoFight)
        {
            HintViewMessge(GetGameText(eGameText.DialogSentence.message_autobattle_tip));
            return true;
        }
        return false;
    }

    #region 出戰
    void OnClickEvent_StartFighting()
    {
        // Set before any check, so the early returns below leave it set until an error dialog or
        // OnUpdateUI clears it.
        m_stopUpdateUI = true;//將會執行下場戰鬥
        if (IsAdventureTeam())
        {
            if (IsPvETeam())
            {
                #region PVE體力不足
                // If there is not enough energy, for example 5 energy against a cost of 6, the
                // buy-energy window opens and nothing is saved or sent.
                if (Singleton<PlayerModule>.Ins.energy.amount < Singleton<StageModule>.Ins.nowSection.energyCost)
                {
                    #region 2015/5/4_VIP訊息
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Energy);
                    #endregion
                    return;
                }
                #endregion
            }
            else if (IsActivityTeam())
            {
                #region 活動/特殊副本體力不足
                SpecialSectionData mAdvenData = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(Singleton<StageModule>.Ins.nowSection.sectionID);

                // When the value is -1, no item check is made and the flow goes on to save and
                // fight.
                if (mAdvenData.energyItemRequir != -1)//如果不為-1則是扣除道具
                {
                    Item mNowItem = Singleton<ItemModule>.Ins.GetItem(mAdvenData.energyItemRequir);
                    // If the item is short, auto fight is turned off first, so an auto-fight run
                    // stops here instead of retrying.
                    if (mNowItem.amount < mAdvenData.energyCost)
                    {
                        Singleton<StageModule>.Ins.SetAutoFightStatus(false);
                        switch (mAdvenData.energyItemRequir)
                        {
                            case 200000050://Coin
                                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                                break;
                            case 200000001://Diamond
                                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                                break;
                            case 200000002://Energy
                                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Energy);
                                break;
                            default:
                                ShowSystemErrorDialogue(
                                    GetGameText(eGameText.DialogSentence.message_something_not_enought, mNowItem.Name));
                                break;
                        }
                        return;
                    }
                }
                #endregion
            }
            // Every adventure path that passes its checks ends here: the team is saved if changed,
            // then the PVE fight starts.
            CheckTeamMemberIsChange(OnStarFighting_PVE);
        }
        else if(IsPvPGroupTeam())
        {
            // Runs the callback registered through SetClickEvent_PvPChallenge. Team types that
            // match no branch do nothing.
            CheckTeamMemberIsChange(ExecutePvPStartClick);
        }
        else if(IsYiMoTeam())
        {
            CheckTeamMemberIsChange(OnStarFighting_Yimo);
        }
    }

    /// <summary>
    /// Runs two server requests in order: first it sets the team in use, then, only if that
    /// succeeds, it sends the fight request.
    /// </summary>
    void OnStarFighting_PVE()
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true);
        Action<int> ChangeTeamTypeCallback = (int outErrorCode) =>
        {
            // A negative code means the team could not be set. Auto fight is turned off so it does
            // not retry, and a save-team error is shown.
            if (outErrorCode < 0)
            {
                Singleton<StageModule>.Ins.SetAutoFightStatus(false);
                Singleton<LoadingViewModule>.Ins.TipLoading(false);
                ShowErrorDialogue(GetGameText(eGameText.DialogSentence.save_team), GetGameText(eGameText.DialogSentence.set_Teamerror));
            }
            else
            {
                // Handles only failure, by hiding all three loading overlays. Success is not
                // handled here.
                Action<int> FightingCallBack = (int _outErrorCode) =>
                {
                    if (_outErrorCode < 0)
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                        Singleton<LoadingViewModule>.Ins.TipLoading(false);
                        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                    }
                };

                int _nowSectionID = Singleton<StageModule>.Ins.nowSection.sectionID;
                // Daily and Activity stages go through CheckUseDiamondWindow with the item ID and
                // cost before the fight request is sent. Other difficulties send it at once.
                if (Singleton<StageModule>.Ins.stageDifficulty == eStageDifficulty.Daily || Singleton<StageModule>.Ins.stageDifficulty == eStageDifficulty.Activity)
                {
                    SpecialSectionData mAdvenData = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(_nowSectionID);
                    Singleton<VipModule>.Ins.CheckUseDiamondWindow(mAdvenData.energyItemRequir, mAdvenData.energyCost, () =>
                    {
                        Singleton<StageModule>.Ins.SyncFightingRequest(_nowSectionID, FightingCallBack);
                    });
                }
                else
                {
                    Singleton<StageModule>.Ins.SyncFightingRequest(_nowSectionID, FightingCallBack);
                }
            }
        };
        // The team ID sent is the type of TeamModule's PVE team in use, which SwitchTeamNum sets.
        Singleton<RoleGrowthNetWorkModule>.Ins.SetUseTeamID((int)Singleton<TeamModule>.Ins.GetPVE_InUseTeam().teamType, ChangeTeamTypeCallback);
    }

    void OnStarFighting_Yimo()
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true);

        YimoBossPartMember mPartData = Singleton<YimoBattleModule>.Ins.NowBossPartData;
        // When the response arrives, this view is destroyed through the UI stack module.
        Singleton<YimoBattleModule>.Ins.Send_YimoBattleRequest(mPartData.PartData.partID, ()=> 
        {
            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type> { typeof(RoleGrowth_Team) });
        });

        // Set right after the request is sent, not in its callback.
        Singleton<YimoBattleModule>.Ins.isNeedUpdateStatePacket = true;
    }

    //在進入戰鬥前送出一次Team封包
    void CheckTeamMemberIsChange(Action iCallBack)
    {
        // A changed team is saved first, and the callback runs later from OnSetTeamRes. An
        // unchanged team runs the callback at once, and a null callback is skipped.
        if (m_isTeamMemberChanged)
            SendSetTeamPacket(iCallBack);
        else if (iCallBack != null)
            iCallBack();//目前不是PVP依然需要回呼進入戰鬥
    }
    void SendSetTeamPacket(Action iCallBack = null)
    {
        // An empty team is never sent. The error dialog is shown, and the callback never runs.
        if (GetCountTeamMemer() > 0)
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            SetTeamPacket msg = new SetTeamPacket();
            msg.teamID = (int)m_setTeam.eTeamType;
            msg.roleSid.AddRange(this.GetNowTeam().GetAllMemberID());
            // Each send replaces the stored callback, so only the latest one runs.
            mSendTeamChangeCallBack = iCallBack;
            Singleton<NetWorkModule>.Ins.SendPacket(msg, OnSetTeamRes, false);
        }
        else
        {
            ShowSystemErrorDialogue(GetGameText(eGameText.UIPhrase.Team.team_not_null));
        }
    }
    void OnSetTeamRes(RootPacket _iRootPacket)
    {
        // Loading is hidden for every response code.
        Singleton<LoadingViewModule>.Ins.Loading(false);
        switch (_iRootPacket.SetTeamRes.errorCode)
        {
            case 0:
                // The flag is cleared before the continuation runs, so a continuation that calls
                // CheckTeamMemberIsChange again does not resend.
                SetTeamChangeBool(false);
                //在戰鬥前做先執行戰鬥邏輯，才返回戰鬥介面
                if (IsPvPGroupDEFTeam())
                    m_OnSendBattleDataAction();
                else if (mSendTeamChangeCallBack != null)
                    mSendTeamChangeCallBack();
                break;
            // Codes -1 to -4 each show their own message. Any other nonzero code shows nothing,
            // and the team stays marked as changed.
            case -1:
                ShowSystemErrorDialogue(GetGameText(eGameText.UIPhrase.Team.team_countError));
                break;
            case -2:
                ShowSystemErrorDialogue(GetGameText(eGameText.UIPhrase.Team.role_not_contain));
                break;
            case -3:
                ShowSystemErrorDialogue(GetGameText(eGameText.UIPhrase.Team.team_not_null));
                break;
            case -4:
                ShowSystemErrorDialogue(GetGameText(eGameText.UIPhrase.Team.not_team_number));
                break;
        }
    }
    void SetTeamChangeBool(bool ibool) { m_isTeamMemberChanged = ibool; }
    #endregion
    #endregion

    #region GetData
    RoleMain[] GetArr_NowTeamRole()
    {
        return GetNowTeam().GetAllMember();
    }
    /// <summary>
    /// Looks the team up in TeamModule on every call, so callers always see the state after the
    /// latest SetTeam.
    /// </summary>
    Team GetNowTeam()
    {
        return Singleton<TeamModule>.Ins.GetTeam(m_setTeam.eTeamType);
    }
    bool IsInTeamBy(int iRoleSid) { return GetNowTeam().IsInTeamBy(iRoleSid); }
    int GetCountTeamMemer() { return GetNowTeam().GetCount_Member(); }
    #endregion

    #region 設定角
    /// <summary>
    /// Rebuilds the member array. It collects the current non-null members, appends a joining role,
    /// sorts them with TeamModule, then writes their serial IDs with -1 for empty slots. For
    /// example, with a team size of 5, two members plus one joining role give three sorted IDs and
    /// then -1, -1. A leaving role's ID is left out of the array.
    /// </summary>
    void OnSequenceRoleLocation(bool iIsIntoTeam, RoleMain iChangeRole)
    {
        List<RoleMain> mTempList = new List<RoleMain>(5);
        foreach (RoleMain role in GetArr_NowTeamRole())
            if(role != null)
                mTempList.Add(role);

        if (iIsIntoTeam)
            mTempList.Add(iChangeRole);

        mTempList = Singleton<TeamModule>.Ins.SortTeamPos(mTempList);
        m_setTeam.Arr_TeamRole = new int[RPS_Const.ROLE_COUNT_IN_PVE_TEAM];
        List<int> mTempIDList = new List<int>();

        for (int i = 0; i < RPS_Const.ROLE_COUNT_IN_PVE_TEAM; i++)
        {
            if (i < mTempList.Count)
            {
                int roleSerialID = mTempList[i].serialID;
                if (iIsIntoTeam)
                {
                    mTempIDList.Add(roleSerialID);
                }
                else
                {
                    if (roleSerialID != iChangeRole.serialID)//排除離開的人
                    {
                        mTempIDList.Add(roleSerialID);
                    }
                }
            }
            else
                mTempIDList.Add(-1);
        }
        m_setTeam.Arr_TeamRole = mTempIDList.ToArray();

        // SetTeam returns the stored Team, and the team icons are redrawn from it.
        Team mTeam = Singleton<TeamModule>.Ins.SetTeam(m_setTeam);
        SetRoleModelInfo(mTeam.GetAllMember());
    }
    #endregion

    #region RoleIcon
    void SetTeamRoleIcon()
    {
        //set member info //set member click event
        SetRoleModelInfo(Singleton<TeamModule>.Ins.GetTeam(m_setTeam.eTeamType).GetAllMember());
    }
    void SetRoleModelInfo(RoleMain[] iTeamRoleMain)
    {
        OnSettingRoleIcon_InTeam(iTeamRoleMain, (RoleMainIcon iRoleIcon) =>
        {
            // Icons can be reused across refreshes, so the click handler is added only when the
            // icon has none yet.
            if (!iRoleIcon.GetComponent<BtnClickEvent>())
            {
                iRoleIcon.gameObject.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iRoleIcon, OnClick_RoleIcon_OnTeam);
            }
        });
    }
    /// <summary>
    /// Called for each scroll element. It is marked recommended when its RoleInfoID is in the list,
    /// and in-team when its serialID is in the current team.
    /// </summary>
    void OnUpdateEvent_ElementIcon(MyHeroMember iMyHeroUI)
    {
        #region 2015/6/27_調整_推薦角顯示
        bool mShowRecommandIcon = false;
        if (m_list_RecommandRoleInfo != null)
        {
            if (m_list_RecommandRoleInfo.Count > 0)
                mShowRecommandIcon = m_list_RecommandRoleInfo.Contains(iMyHeroUI.RoleMain.RoleInfoID); //show = true
        }

        iMyHeroUI.SetRecommandState(mShowRecommandIcon);
        #endregion

        bool mIsTeamStatus = IsInTeamBy(iMyHeroUI.RoleMain.serialID);
        iMyHeroUI.SetTeamStatus(mIsTeamStatus);
    }
    void OnClick_RoleIcon_OnTeam(bool iIsOn, RoleMainIcon iRoleIcon)
    {
        PlaySE("04_ClickToUse1");
        // Team icons show members only, so a click always tries to remove that role.
        OnRoleGetRidOfTeam(iRoleIcon.GetRoleMainData());
    }
    void OnClickEvent_ScrollIcon(MyHeroMember iMyHeroMember)
    {
        // A member is removed. A non-member is added only while the team has fewer than
        // ROLE_COUNT_IN_PVE_TEAM roles; otherwise the team-full dialog is shown.
        if (iMyHeroMember.IsTeamStatus)//移除
            OnRoleGetRidOfTeam(iMyHeroMember.RoleMain);
        else if (GetCountTeamMemer() < RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
            OnSetTeamMember(iMyHeroMember.RoleMain);
        else
            ShowSystemErrorDialogue(GetGameText(eGameText.UIPhrase.Team.TeamFull));
    }
    void OnRoleGetRidOfTeam(RoleMain iRole)
    {
        // The last member cannot be removed, so a saved team is never empty from this path.
        if (GetCountTeamMemer() == 1)
        {
            ShowSystemErrorDialogue(GetGameText(eGameText.UIPhrase.Team.team_not_null));
            return;
        }
        OnSetTeamMember(iRole);
    }
    void OnSetTeamMember(RoleMain iRole)
    {
        // Marks the team as changed, then works out from current membership whether the role joins
        // or leaves. The scroll item is updated before the array is rebuilt.
        SetTeamChangeBool(true);
        bool mIsIntoTeam = !IsInTeamBy(iRole.serialID);

        MyHeroMember mHeroMember = this.GetScrollObject(iRole).GetComponent<MyHeroMember>();
        if (mHeroMember != null)
            mHeroMember.SetTeamStatus(mIsIntoTeam);
        OnSequenceRoleLocation(mIsIntoTeam, iRole);//設定人
    }
    #endregion

    #region SelectTeam
    void OnClick_SelectTeam(bool ibool, int iIndex)
    {
        PlaySE("03_SwitchPage");
        // Unsaved changes to the current team are saved before switching. iIndex 1 to 5 comes from
        // the buttons made in Awake.
        CheckTeamMemberIsChange(() => SwitchTeamNum(iIndex));
    }

    void SwitchTeamNum(int iTeamNum)
    {
        // Sets the team in use first, and only then redraws the selection buttons and the member
        // icons.
        Singleton<TeamModule>.Ins.SetPVETeamInUse((TeamType)iTeamNum);
        SetSelectState();
        SetTeamRoleIcon();
    }
    void SetSelectState()
    {
        // All buttons are reset before one is turned on, so a team type outside PVE1 to PVE5
        // leaves every button off.
        CloseAllTeamNum();

        switch (m_setTeam.eTeamType)
        {
            case TeamType.PVE1:
                Layout(eSelectBtn.select_on_1).SetActive(true);
                Layout(eSelectBtn.select_off_1).SetActive(false);
                break;
            case TeamType.PVE2:
                Layout(eSelectBtn.select_on_2).SetActive(true);
                Layout(eSelectBtn.select_off_2).SetActive(false);
                break;
            case TeamType.PVE3:
                Layout(eSelectBtn.select_on_3).SetActive(true);
                Layout(eSelectBtn.select_off_3).SetActive(false);
                break;
            case TeamType.PVE4:
                Layout(eSelectBtn.select_on_4).SetActive(true);
                Layout(eSelectBtn.select_off_4).SetActive(false);
                break;
            case TeamType.PVE5:
                Layout(eSelectBtn.select_on_5).SetActive(true);
                Layout(eSelectBtn.select_off_5).SetActive(false);
                break;
        }
    }
    void CloseAllTeamNum()
    {
        Layout(eSelectBtn.select_on_1).SetActive(false);
        Layout(eSelectBtn.select_off_1).SetActive(true);
        Layout(eSelectBtn.select_on_2).SetActive(false);
        Layout(eSelectBtn.select_off_2).SetActive(true);
        Layout(eSelectBtn.select_on_3).SetActive(false);
        Layout(eSelectBtn.select_off_3).SetActive(true);
        Layout(eSelectBtn.select_on_4).SetActive(false);
        Layout(eSelectBtn.select_off_4).SetActive(true);
        Layout(eSelectBtn.select_on_5).SetActive(false);
        Layout(eSelectBtn.select_off_5).SetActive(true);
    }
    #endregion


    #region 自動組隊
    //根據關卡限制自動組隊。
    [ContextMenu("自動組隊")]
    protected override void OnClickEvent_AutoComposeTeam()
    {
        // Marks the team as changed and starts from every owned role.
        SetTeamChangeBool(true);
        List<RoleMain> nowHavingList = Singleton<RoleMainModule>.Ins.GetAllRole();

        // Restrictions apply only to daily teams whose current area has a restrainID list.
        if (IsDailyTeam() && Singleton<StageModule>.Ins.nowDailyArea.restrainID != null)
        {
            List<eSexType> sexTypeList = new List<eSexType>();
            List<eAttributeType> attrTypeList = new List<eAttributeType>();
            List<int> infoIDList = new List<int>();
            // sex 1 or 2 adds Male or Female, and attributeType adds Patk or Matk. roleInfoIDs are
            // used only when the first entry is positive.
            foreach (SpecialRestrainData restrain in Singleton<StageModule>.Ins.nowDailyArea.restrainID)
            {
                //性別限制
                if (restrain.sex == 1)
                    sexTypeList.Add(eSexType.Male);
                else if (restrain.sex == 2)
                    sexTypeList.Add(eSexType.Female);

                //職業限制 (暫時只有物魔)
                if (restrain.attributeType == (int)eAttributeType.Patk)
                    attrTypeList.Add(eAttributeType.Patk);
                else if (restrain.attributeType == (int)eAttributeType.Matk)
                    attrTypeList.Add(eAttributeType.Matk);

                //血脈限制
                if (restrain.roleInfoIDs[0] > 0)
                    infoIDList.AddRange(restrain.roleInfoIDs);
            }

            // A role-info restriction keeps only owned roles whose RoleInfoID is listed.
            if (infoIDList.Count > 0)
            {
                List<RoleMain> roleList = nowHavingList;
                nowHavingList = new List<RoleMain>();

                foreach (RoleMain role in roleList)
                {
                    if (role != null && infoIDList.Contains(role.RoleInfoID))
                        nowHavingList.Add(role);
                }
            }

            // When only one of sex or attack type is restricted, the other list is filled with all
            // of its shown values. The remaining lists are fixed sets, so GetRoleMainOnlySort runs
            // with the same sort, job, element and skill-type lists every time.
            if (sexTypeList.Count != 0 || attrTypeList.Count != 0)
            {
                if (sexTypeList.Count == 0)
                {
                    sexTypeList.Add(eSexType.Female);
                    sexTypeList.Add(eSexType.Male);
                    sexTypeList.Add(eSexType.NoSex);
                }

                if (attrTypeList.Count == 0)
                {
                    attrTypeList.Add(eAttributeType.Matk);
                    attrTypeList.Add(eAttributeType.Patk);
                }

                List<eRoleSort> sortList = new List<eRoleSort>();
                sortList.Add(eRoleSort.Hero);
                sortList.Add(eRoleSort.Knight_12);
                sortList.Add(eRoleSort.Monstar_A);
                sortList.Add(eRoleSort.Monstar_B);
                sortList.Add(eRoleSort.Monstar_C);
                sortList.Add(eRoleSort.Monstar_D);

                List<eJobData> jobList = new List<eJobData>();
                jobList.Add(eJobData.archer);
                jobList.Add(eJobData.cleric);
                jobList.Add(eJobData.mage);
                jobList.Add(eJobData.rogue);
                jobList.Add(eJobData.solidier);

                List<eAttributes> attrList = new List<eAttributes>();
                attrList.Add(eAttributes.Dark);
                attrList.Add(eAttributes.Earth);
                attrList.Add(eAttributes.Fire);
                attrList.Add(eAttributes.Light);
                attrList.Add(eAttributes.Water);
                attrList.Add(eAttributes.Wind);

                List<eActiveSkillType> skillList = new List<eActiveSkillType>();
                skillList.Add(eActiveSkillType.Interup);
                skillList.Add(eActiveSkillType.StartCombo);
                skillList.Add(eActiveSkillType.EndCombo);

                nowHavingList = Singleton<RoleMainModule>.Ins.GetRoleMainOnlySort(nowHavingList, sexTypeList, attrTypeList, sortList, jobList, attrList, skillList);
            }
        }


        // The first five roles are taken, and their positions are sorted only when there is more
        // than one.
        List<RoleMain> mTeamResult = GetTop5RoleMain(nowHavingList);
        if (mTeamResult.Count > 1)
            mTeamResult = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(mTeamResult);

        // --確認人數差
        List<int> mTempIDList = new List<int>();
        foreach (RoleMain element in mTeamResult)
        {
            if (element != null)
                mTempIDList.Add(element.serialID);
        }

        // Pads the array to team size. For example, with 3 roles and ROLE_COUNT_IN_PVE_TEAM of 5,
        // two -1 entries are added.
        int mDDD = RPS_Const.ROLE_COUNT_IN_PVE_TEAM - mTempIDList.Count;
        for (int i = 0; i < mDDD; i++)
            mTempIDList.Add(-1);
        m_setTeam.Arr_TeamRole = mTempIDList.ToArray();
        Team mMember_Team = Singleton<TeamModule>.Ins.SetTeam(m_setTeam);
        SetRoleModelInfo(mMember_Team.GetAllMember());
        // Refills the scroll list so each role's in-team mark matches the new team.
        RefillScroll();
    }
    #endregion

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        base.OnUpdateUI(iDestroyUIClassType, iObject);

        #region 沙麥了實在是沙麥了 初始化的部分又拆又分會出事 特殊關卡不是每次都座final init會當
        // Activity teams re-apply the global settings on every update, not only when the view
        // opens.
        if (IsActivityTeam())
        {
            SpecialSectionData mAdvenData = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(Singleton<StageModule>.Ins.nowSection.sectionID);

            Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(
                this,
                mAdvenData.energyItemRequir.ToString()
            );
        }
        #endregion

        #region 馬鹿野郎你可真是一輩子要馬鹿斗爭到底啊！(狂吐系列)
        // Refreshes only after a fight was started from this view and no error dialog has cleared
        // the flag. It then resets the flag, so the refresh happens once.
        if (m_stopUpdateUI)
        {
            if (IsAdventureTeam())
            {
                SetConditionStatus();//星數

                //auto
                if (IsActivityTeam())
                {
                    GetGO(Layout(eMain.Click_AutoFighting).transform, "OwnImage").SetActive(Singleton<StageModule>.Ins.IsNeedAutoFight);
                    Layout(eMain.Click_BanClick).SetActive(Singleton<StageModule>.Ins.IsNeedAutoFight);

                    if (!Singleton<StageModule>.Ins.IsNeedAutoFight)
                        ExtendFunction.SetText(GetGO(Layout(TeamUIView_Base.eMain.Click_AutoFighting).transform, "Text"), eGameText.UIPhrase.Stage.prepareAutoBattle);
                    CheckIsNeedAuto(GetGO(Layout(eMain.Click_AutoFighting).transform, "Text"));
                }

                // Loading is hidden only when a home background scene exists.
                if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                }

                if (IsDailyTeam())//關閉現有關卡的滾動條 並 開啟5區的滾動條
                {
                    UseNowType();
                }
                // The scroll list and team icons are rebuilt after the star and auto-fight state.
                RefillScroll();
                SetTeamRoleIcon();
            }
            m_stopUpdateUI = false;
        }
        #endregion
    }

    #region 擴充程式碼/屬於自有的東西 -PVP
    /// <summary>
    /// Set from outside and run after the team has been saved, when a PvP group team starts a
    /// fight.
    /// </summary>
    Action mPVPStartCallBack;
    public void SetClickEvent_PvPChallenge(Action iClickAction)
    {
        mPVPStartCallBack = iClickAction;
    }
    void ExecutePvPStartClick()
    {
        if (mPVPStartCallBack != null)
            mPVPStartCallBack();
    }
    Action m_OnSendBattleDataAction;
    public void OnPvPTeamChangeEvent(Action iOnSendBattleDataAction)
    {
        m_OnSendBattleDataAction = iOnSendBattleDataAction;
        // OnEscKeyCalled is appended after the caller's action. After a successful defence save
        // the changed flag is already cleared, so the view leaves through OnClick_ReturnLastPage
        // without sending the team again.
        m_OnSendBattleDataAction += OnEscKeyCalled;
    }
    #endregion
}
