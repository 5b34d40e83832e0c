/*
 * Lets the player build a team of up to RPS_Const.ROLE_COUNT_IN_PVE_TEAM roles. It lists owned
 * roles in a scroll list, toggles roles in or out of the team, shows their 3D models at slot
 * positions with 2D HUDs that follow them, and saves the team to the server. m_IsNowTeamType is
 * set in OnCreateUISend, and every read and write goes to the team it selects: the PVP defense
 * team, the WuDou PvP defense team, or the PVE in-use team for all other types. Start loads a map,
 * and DelayOpenTeamRoot then builds the render camera and HUDs before SetEditTeamType fills the
 * list and models. Each roster change rewrites the team's slot array, returns shown models to a
 * pool keyed by serial ID, and places models again. TeamHasChange marks unsaved edits, so closing,
 * switching team tabs or starting a fight sends SetTeamPacket first.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using com.teldatia.game.protobuf;

public class CharacterGrowth_Steam_UIView : EditTeamUIView_Base
{
    /// <summary>
    /// Values index SelectBtnGobjList in on/off pairs per team tab: even values are the "on" look
    /// and odd values the "off" look. For example, team 3 uses select_on_3 = 4 and select_off_3 =
    /// 5. The order must match SelectBtnText, because Awake looks the objects up by those names in
    /// that order.
    /// </summary>
    private enum eSelectBtn
    {
        None = -1,
        select_on_1 = 0,
        select_off_1 = 1,
        select_on_2,
        select_off_2,
        select_on_3,
        select_off_3,
        select_on_4,
        select_off_4,
        select_on_5,
        select_off_5,
        MAX
    }

    /// <summary>
    /// Wraps a BaseHero2DMember so m2D_HeroList can hold one HUD per slot index, from 0 up to
    /// ROLE_COUNT_IN_PVE_TEAM - 1.
    /// </summary>
    public class HeroRole2DMember
    {
        public BaseHero2DMember Hero2DM;
    }

    /// <summary>
    /// Awake passes these names to GetGOs, so position i here must match eSelectBtn value i. Awake
    /// also wires the odd entries (the "off" objects) as the clickable tab buttons.
    /// </summary>
    string[] SelectBtnText = new string[] { "select_on_1", "select_off_1", "select_on_2", "select_off_2", "select_on_3", "select_off_3", "select_on_4", "select_off_4", "select_on_5", "select_off_5" };
    /// <summary>
    /// 全選,取消
    /// </summary>
    private GameObject SelectAllGobj;
    /// <summary>
    /// 編輯隊伍選擇按紐
    /// </summary>
    private GameObject[] SelectBtnGobjList;
    /// <summary>
    /// 已排序的角色ID
    /// </summary>
    private List<RoleMain> mSeqRoleMain = new List<RoleMain>();
    /// <summary>
    /// 角色3D模型---父層
    /// </summary>
    private GameObject m_RoleModelParent;
    /// <summary>
    /// 角色3D模型位置列表
    /// </summary>
    private GameObject[] m_RoleModelLocationList;
    /// <summary>
    /// 角色3D模型列表
    /// </summary>
    private Dictionary<int, GameObject> m_Role_Model = new Dictionary<int, GameObject>();
    /// <summary>
    /// 角色3D模型池
    /// </summary>
    private Dictionary<int, GameObject> RoleModelPool = new Dictionary<int, GameObject>();
    /// <summary>
    /// 角色2D HUD列表
    /// </summary>
    private Dictionary<int, HeroRole2DMember> m2D_HeroList = new Dictionary<int, HeroRole2DMember>();
    /// <summary>
    /// 隊伍是否有變更---用來判斷是否要送變更camp
    /// </summary>
    private bool TeamHasChange = false;
    /// <summary>
    /// 關閉UI時-Home頁面角色
    /// </summary>
    private GameObject m_Home_hero;
    /// <summary>
    /// 防止重複點擊-特別在判斷上線時，因模型讀取時間，再次點擊造成應該上線角色卻下線
    /// </summary>
    private bool NotDoubleClick = false;
    /// <summary>
    /// 編輯隊伍UI物件
    /// </summary>
    private GameObject m_TeamEditor;
    /// <summary>
    /// 編輯隊伍內的池
    /// </summary>
    GameObject ModelPool;
    /// <summary>
    /// 設定隊伍時回傳是否成功的CallBack
    /// </summary>
    System.Action mSendTeamChangeCallBack;
    /// <summary>
    /// 送出後是否需要將Loading關閉
    /// </summary>
    bool mSendTeamChangeCallBackNeedLoading = false;
    /// <summary>
    /// 當下使用的隊伍類型
    /// </summary>
    private eEditTeamType m_IsNowTeamType = eEditTeamType.None;
    /// <summary>
    /// 戰鬥力數字
    /// </summary>
    UnityEngine.UI.Text mEditsteamNum_Text;
    /// <summary>
    /// 關卡星的條件文字
    /// </summary>
    GameObject mConditionGo;
    /// <summary>
    /// The three star rows under StarList. SetConditionStatus lights each row's star icon and fills
    /// its condition text from the current section.
    /// </summary>
    GameObject mConditionStar1;
    GameObject mConditionStar2;
    GameObject mConditionStar3;
    /// <summary>
    /// 自動攻擊的項目
    /// </summary>
    GameObject mAutoFightRoot;
    /// <summary>
    /// Auto-fight widgets, looked up only for Activity in DelayOpenTeamRoot. The check image and
    /// the collider are shown while auto-fight is on, and clicking the collider shows the
    /// auto-battle hint.
    /// </summary>
    GameObject mAutoFightCheck;
    UnityEngine.UI.Text mAutoFightText;
    GameObject mAutoBattleCollider;
    /// <summary>
    /// 換人模型需要的數量
    /// </summary>
    int m_3DModelChangeCount = 0;
    /// <summary>
    /// 是否停止Update
    /// </summary>
    bool StopUpdateUI = false;
    /// <summary>
    /// 首次載入並不新增角色
    /// </summary>
    bool IsNotAddModel = true;
    /// <summary>
    /// 推薦角色顯示的資料
    /// </summary>
    List<RoleMain> mTempCacheRoleMain = new List<RoleMain>();
    /// <summary>
    /// RoleInfoIDs recommended by the current section. The list is rebuilt in SetRoleIconList only
    /// for section battles; for other types it keeps its earlier contents.
    /// </summary>
    List<int> mRecommandHeroInfoID = new List<int>();
    /// <summary>
    /// EditTeam要給的CallBack
    /// </summary>
    System.Action mPVPStartCallBack = null;
    /// <summary>
    /// Runs after a defense team is saved. OnPvPTeamChangeEvent chains OnEscKeyCalled onto it, so
    /// the view closes after the caller's action.
    /// </summary>
    System.Action m_OnSendBattleDataAction;
    #region----------判斷是否為關卡戰鬥型態----------
    /// <summary>
    /// PVE, Daily and Activity are tied to StageModule.nowSection, which drives recommendations,
    /// star conditions, advice elements and energy checks.
    /// </summary>
    bool IsSectionBattle()
    {
        return m_IsNowTeamType == eEditTeamType.PVE || m_IsNowTeamType == eEditTeamType.Daily || m_IsNowTeamType == eEditTeamType.Activity;
    }
    #endregion

    #region===========開卡換位置邏輯===========
    /// <summary>
    /// Every listed type except the two defense types clears TeamHasChange. PVP_DEF and
    /// WuDouPVP_DEF leave the flag as it is.
    /// </summary>
    void SetChangeTeamBtnLogic()
    {
        switch (m_IsNowTeamType)
        {
            case eEditTeamType.ROLE:
                SetTeamChangeBool(false);
                break;
            case eEditTeamType.PVE:
            case eEditTeamType.Daily:
            case eEditTeamType.Activity:
                SetTeamChangeBool(false);
                break;
            case eEditTeamType.PVP:
            case eEditTeamType.WuDouPVP:
                SetTeamChangeBool(false);
                break;
            case eEditTeamType.PVP_DEF:
            case eEditTeamType.WuDouPVP_DEF:
                break;
        }
    }

    /// <summary>
    /// 送出隊伍
    /// </summary>
    void SendSetTeamPacket(System.Action iCallBack = null)
    {
        // Member IDs come from the defense team for the two defense types and from the PVE in-use
        // team for every other type. The team's teamType enum is cast to int and sent as teamID.
        List<int> TeamSeq = new List<int>();
        int TeamType = 0;
        switch (m_IsNowTeamType)
        {
            case eEditTeamType.PVP_DEF:
                TeamSeq.AddRange(Singleton<TeamModule>.Ins.GetPVPTeam().GetAllMemberID().ToList());
                TeamType = (int)Singleton<TeamModule>.Ins.GetPVPTeam().teamType;
                break;
            case eEditTeamType.WuDouPVP_DEF:
                TeamSeq.AddRange(Singleton<TeamModule>.Ins.GetWuDouPvPTeam().GetAllMemberID().ToList());
                TeamType = (int)Singleton<TeamModule>.Ins.GetWuDouPvPTeam().teamType;
                break;
            default:
                TeamSeq.AddRange(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMemberID().ToList());
                TeamType = (int)Singleton<TeamModule>.Ins.GetPVE_InUseTeam().teamType;
                break;
        }

        // When the ID list is empty, only the team_not_null dialog is shown and iCallBack is never
        // stored or run, so callers waiting on the save do not continue.
        if (TeamSeq.Count > 0)
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
            SetTeamPacket eSetTeamPacket = new SetTeamPacket()
            {
                teamID = TeamType
            };
            eSetTeamPacket.roleSid.AddRange(TeamSeq);
            // Only one callback is held at a time; a later send overwrites it. OnSetTeamRes runs
            // it only when errorCode is 0.
            mSendTeamChangeCallBack = iCallBack;
            Singleton<NetWorkModule>.Ins.SendPacket(eSetTeamPacket, OnSetTeamRes);
        }
        else
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                              GetGameText(eGameText.UIPhrase.Team.team_not_null));
        }
    }
    /// <summary>
    /// On errorCode 0, the change flag is cleared, TeamModule's in-team cache is refreshed, a
    /// type-specific step runs, and then the stored callback runs. Codes -1 to -4 each show their
    /// own dialog and skip the callback. Any other code shows nothing and also skips the callback.
    /// </summary>
    void OnSetTeamRes(RootPacket _iRootPacket)
    {
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
        switch (_iRootPacket.SetTeamRes.errorCode)
        {
            case 0:
                SetTeamChangeBool(false);
                Singleton<TeamModule>.Ins.SetCacheList_InTeamRole();

                // Defense types call m_OnSendBattleDataAction, which by OnPvPTeamChangeEvent also
                // holds OnEscKeyCalled. The close therefore starts before the stored callback
                // runs.
                switch (m_IsNowTeamType)
                {
                    case eEditTeamType.ROLE:
                    case eEditTeamType.PVE:
                    case eEditTeamType.Daily:
                    case eEditTeamType.Activity:
                        SetChangeTeamBtnLogic();
                        break;
                    case eEditTeamType.PVP_DEF:
                        m_OnSendBattleDataAction();
                        break;
                    case eEditTeamType.WuDouPVP_DEF:
                        m_OnSendBattleDataAction();
                        break;
                    case eEditTeamType.PVP:
                        SetChangeTeamBtnLogic();
                        break;
                    case eEditTeamType.WuDouPVP:
                        SetChangeTeamBtnLogic();
                        break;
                }


                if (mSendTeamChangeCallBack != null)
                    mSendTeamChangeCallBack();
                break;
            case -1:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                              GetGameText(eGameText.UIPhrase.Team.team_countError));
                break;
            case -2:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                              GetGameText(eGameText.UIPhrase.Team.role_not_contain));
                break;
            case -3:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                              GetGameText(eGameText.UIPhrase.Team.team_not_null));
                break;
            case -4:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                              GetGameText(eGameText.UIPhrase.Team.not_team_number));
                break;
        }

        // Loading has already been hidden at the top of this method. For every type except PVP_DEF
        // it is hidden again unless the send came from the start button
        // (mSendTeamChangeCallBackNeedLoading true) and succeeded. In that case the started battle
        // flow is left to manage it.
        if (m_IsNowTeamType != eEditTeamType.PVP_DEF)
        {
            if (!mSendTeamChangeCallBackNeedLoading)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            }
            else
                if (_iRootPacket.SetTeamRes.errorCode != 0)
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                }
        }
    }

    /// <summary>
    /// This is the only writer of TeamHasChange. SetRoleBtnLogic and GetTop5RoleMain set it to
    /// true, and a successful save sets it to false.
    /// </summary>
    void SetTeamChangeBool(bool ibool)
    {
        TeamHasChange = ibool;
    }
    #endregion

    #region========戰鬥力========
    /// <summary>
    /// Reads the members of the same team that SendSetTeamPacket would send, and writes the value
    /// from BattleValueInterFace.GetRolesPower into the power label.
    /// </summary>
    void SetTeamPower()
    {
        int NumPower = 0;
        switch (m_IsNowTeamType)
        {
            case eEditTeamType.PVP_DEF:
                NumPower = BattleValueInterFace.GetRolesPower(Singleton<TeamModule>.Ins.GetPVPTeam().GetAllMember());
                break;
            case eEditTeamType.WuDouPVP_DEF:
                NumPower = BattleValueInterFace.GetRolesPower(Singleton<TeamModule>.Ins.GetWuDouPvPTeam().GetAllMember());
                break;
            default:
                NumPower = BattleValueInterFace.GetRolesPower(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
                break;
        }

        // The null check covers a missing Text component on EditsteamNum_Text.
        if (mEditsteamNum_Text != null)
            mEditsteamNum_Text.text = NumPower.ToString();
    }

    /// <summary>
    /// 點到角色啟動/關閉選單
    /// </summary>
    void SetModelBtnClickStatic(bool ibool, int iRoleSID)
    {
        // Clicking a model's HUD goes through the same toggle as clicking its list cell. The HUD
        // only exists for a team member, so the click removes that role unless it is the last one.
        // ibool is ignored.
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        if (iRoleSID != -1)
        {
            SetRoleBtnLogic(false, iRoleSID);
        }
    }

    /// <summary>
    /// ToList gives a new list, so callers can change it without touching the team. Empty slots
    /// stay in it as null entries.
    /// </summary>
    List<RoleMain> GetNowUseTeam()
    {
        List<RoleMain> TeamNum = new List<RoleMain>();
        switch (m_IsNowTeamType)
        {
            case eEditTeamType.PVP_DEF:
                TeamNum = Singleton<TeamModule>.Ins.GetPVPTeam().GetAllMember().ToList();
                break;
            case eEditTeamType.WuDouPVP_DEF:
                TeamNum = Singleton<TeamModule>.Ins.GetWuDouPvPTeam().GetAllMember().ToList();
                break;
            default:
                TeamNum = Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember().ToList();
                break;
        }
        return TeamNum;
    }

    /// <summary>
    /// 排列3D models
    /// </summary>
    void OnSequenceRoleLocation(bool iInOrOut,RoleMain iChangeRole)
    {
        // Builds the new slot array for the active team. When iInOrOut is true, iChangeRole is
        // appended before sorting; when false, it is dropped by serial ID after sorting. Serial
        // IDs are then padded with -1 up to ROLE_COUNT_IN_PVE_TEAM. For example, with five slots,
        // removing b from sorted [a, b, c] gives [a, c, -1, -1, -1].
        List<RoleMain> TeamList = GetNowUseTeam();
        List<int> NewLocation = new List<int>();
        if (iInOrOut)
        {
            List<RoleMain> InOrOut_TeamMemberList = new List<RoleMain>();
            foreach (RoleMain rm in TeamList)
            {
                if (rm != null)
                {
                    InOrOut_TeamMemberList.Add(rm);
                }
            }
            InOrOut_TeamMemberList.Add(iChangeRole);
            // Adding sorts with TeamModule.SortTeamPos, while removing sorts with
            // RoleMainModule.GetSortPosForTeam. Both are skipped for a single member.
            if (InOrOut_TeamMemberList.Count > 1)
            {
                InOrOut_TeamMemberList = Singleton<TeamModule>.Ins.SortTeamPos(InOrOut_TeamMemberList);
            }
            foreach (RoleMain rm in InOrOut_TeamMemberList)
            {
                NewLocation.Add(rm.serialID);
            }
            //將剩餘位置補為-1(沒有角色)
            if (NewLocation.Count != RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
            {
                int ReultNum = RPS_Const.ROLE_COUNT_IN_PVE_TEAM - NewLocation.Count;
                for (int i = 0; i < ReultNum; i++)
                {
                    NewLocation.Add(-1);
                }
            }
        }
        else
        {
            List<RoleMain> InOrOut_TeamMemberList = new List<RoleMain>();
            foreach (RoleMain rm in TeamList)
            {
                if (rm != null)
                {
                    InOrOut_TeamMemberList.Add(rm);
                }
            }
            if (InOrOut_TeamMemberList.Count > 1)
            {
                InOrOut_TeamMemberList = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(InOrOut_TeamMemberList);
            }
            foreach (RoleMain rm in InOrOut_TeamMemberList)
            {
                // Removal filters after sorting, so the remaining roles keep their sorted relative
                // order.
                if (rm != null && rm.serialID != iChangeRole.serialID)
                {
                    NewLocation.Add(rm.serialID);
                }
            }
            //將剩餘位置補為-1(沒有角色)
            int ReultNum = RPS_Const.ROLE_COUNT_IN_PVE_TEAM - NewLocation.Count;
            for (int i = 0; i < ReultNum; i++)
            {
                NewLocation.Add(-1);
            }
        }

        // The models are rebuilt from the stored members after SetTeamMembers, not from
        // NewLocation. The scene therefore shows whatever the team module now holds.
        switch (m_IsNowTeamType)
        {
            case eEditTeamType.PVP_DEF:
                Singleton<TeamModule>.Ins.GetPVPTeam().SetTeamMembers(NewLocation.ToArray());
                SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVPTeam().GetAllMember());
                break;
            case eEditTeamType.WuDouPVP_DEF:
                Singleton<TeamModule>.Ins.GetWuDouPvPTeam().SetTeamMembers(NewLocation.ToArray());
                SetRoleModelInfo(Singleton<TeamModule>.Ins.GetWuDouPvPTeam().GetAllMember());
                break;
            default:
                Singleton<TeamModule>.Ins.GetPVE_InUseTeam().SetTeamMembers(NewLocation.ToArray());
                SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
                break;
        }
    }
    #endregion

    #region========Create / Clear 3D model========
    /// <summary>
    /// 因為Clear需要跑Coroutine，因此給個Function呼叫
    /// </summary>
    void SetRoleModelInfo(RoleMain[] iTeamRoleMain)
    {
        // StartCoroutine runs Clear3DModel at once up to its first yield. Pooling and the start of
        // model creation therefore happen within this call.
        StartCoroutine(Clear3DModel(iTeamRoleMain));
    }

    /// <summary>
    /// Create 3D模型
    /// </summary>
    void NewSet3DModelInfo(RoleMain[] iTeamRoleMain)
    {
        // Every HUD is hidden first, so a slot left empty by the new team shows no stale HUD. Only
        // filled slots are set again through Set2DHUDInfo.
        foreach (HeroRole2DMember iHero2DMember in m2D_HeroList.Values)
        {
            if (iHero2DMember != null)
            {
                iHero2DMember.Hero2DM.HUD.enabled = false;
                iHero2DMember.Hero2DM.Hero2DMainRoot.SetActive(false);
            }
        }

        // The expected model count must be set before any OnCreate3DModel starts. A pooled model
        // finishes synchronously, and Set2DHUDInfo compares against this count to release the
        // click lock.
        m_3DModelChangeCount = 0;
        for (int i = 0; i < iTeamRoleMain.Length; i++)
        {
            if (iTeamRoleMain[i] != null)
                m_3DModelChangeCount++;
        }
        for (int i = 0; i < iTeamRoleMain.Length; i++)
        {
            if (iTeamRoleMain[i] != null)
            {
                // The slot index i picks both the model's location in m_RoleModelLocationList and
                // the HUD in m2D_HeroList.
                StartCoroutine(OnCreate3DModel(i, iTeamRoleMain[i]));
            }
        }

        // The power shown comes from the team module's current team, not from iTeamRoleMain.
        SetTeamPower();
    }

    //============================================================
    //清除3D model
    //============================================================
    IEnumerator Clear3DModel(RoleMain[] iTeamRoleMain)
    {
        // Moves every shown model into the pool and empties m_Role_Model. NewSet3DModelInfo then
        // takes models back out by serial ID, so roles that stay in the team reuse their model
        // instead of creating it again.
        if (m_Role_Model.Count != 0)
        {
            foreach (KeyValuePair<int, GameObject> iRole_Model in m_Role_Model)
            {
                AddRoleToPool(iRole_Model.Key, iRole_Model.Value);
            }
        }
        m_Role_Model.Clear();
        NewSet3DModelInfo(iTeamRoleMain);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Ends the click lock taken by SetRoleBtnLogic or SwitchTeamNum: it hides the AlphaLoading
    /// overlay, resets the expected model count and clears NotDoubleClick.
    /// </summary>
    void StopDoubleClick()
    {
        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        m_3DModelChangeCount = 0;
        NotDoubleClick = false;
    }
    /// <summary>
    /// A pooled model is removed from the pool and placed in the same call. Otherwise
    /// RolePrefabCreatorModule builds it and places it through the callback, which can come later.
    /// Either way Set2DHUDInfo does the placement.
    /// </summary>
    IEnumerator OnCreate3DModel(int iIndex, RoleMain iRoleMain)
    {
        if (GetModelInPool(iRoleMain.serialID))
        {
            Set2DHUDInfo(GetModel(iRoleMain.serialID), iIndex, iRoleMain);
        }
        else
        {
            Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(iRoleMain.RoleModelID, iRoleMain.StarLv, (iGO) =>
            {
                Set2DHUDInfo(iGO, iIndex, iRoleMain);
            });
        }
        yield return null;
    }
    /// <summary>
    /// Parents the model to its slot and records it by serial ID. Dictionary.Add throws if the same
    /// serial ID is already shown.
    /// </summary>
    void Set2DHUDInfo(GameObject iGO, int iIndex, RoleMain iRoleMain)
    {
        iGO.AddChild(m_RoleModelLocationList[iIndex], false);
        m_Role_Model.Add(iRoleMain.serialID, iGO);
        HeroRole2DMember iHero2DM = null;
        if (m2D_HeroList.TryGetValue(iIndex, out iHero2DM))
        {
            iHero2DM.Hero2DM.SetUIInfo(iRoleMain);
            iHero2DM.Hero2DM.SetHUDFollow(iGO);
            // An existing BtnClickEvent is rebound to the new serial ID. A slot that now holds
            // another role therefore reports the right ID to SetModelBtnClickStatic.
            if (iHero2DM.Hero2DM.Hero2DMainRoot.GetComponent<BtnClickEvent>() == null)
                iHero2DM.Hero2DM.Hero2DMainRoot.AddComponent<BtnClickEvent>()
                    .SetBtnClick_CallWithCustomObj<int>(iRoleMain.serialID, SetModelBtnClickStatic, "-1");
            else
                iHero2DM.Hero2DM.Hero2DMainRoot.GetComponent<BtnClickEvent>()
                    .SetBtnClick_CallWithCustomObj<int>(iRoleMain.serialID, SetModelBtnClickStatic, "-1");
        }

        // The lock is released only when the last expected model arrives. For example, with three
        // filled slots the count is 3, and the third Set2DHUDInfo call triggers StopDoubleClick.
        if (m_Role_Model.Count == m_3DModelChangeCount && NotDoubleClick)
        {
            StopDoubleClick();
        }
    }
    #endregion

    #region========Create UI in For Loop========
    /// <summary>
    /// A null argument means all owned roles; otherwise a copy of the given list is used.
    /// mSeqRoleMain keeps what GetRoleMainOnlyOrder returns, which SortChangeClick later feeds back
    /// in. The cells themselves are built from NowOwnRole.
    /// </summary>
    void SetRoleTeamInfo(List<RoleMain> iRoleMainList = null)
    {
        List<RoleMain> NowOwnRole = new List<RoleMain>();

        if (iRoleMainList == null)
        {
            NowOwnRole = Singleton<RoleMainModule>.Ins.GetAllRole();
        }
        else
        {
            NowOwnRole.AddRange(iRoleMainList);
        }

        mSeqRoleMain = NowOwnRole;
        mSeqRoleMain = Singleton<RoleMainModule>.Ins.GetRoleMainOnlyOrder(mSeqRoleMain, NowCondition, NowOrder);
        //角色上線邏輯
        SetRoleIconList(NowOwnRole);
    }
    /// <summary>
    /// 設定角色資訊
    /// </summary>
    void SetRoleIconList(List<RoleMain> iRolemainlist)
    {
        // mTempCacheRoleMain becomes the list the cells read from. SetRoleBtnLogic searches it to
        // find a role's data index in the scroll.
        if (mSeqRoleMain == null)
            return;
        mTempCacheRoleMain = iRolemainlist;
        if (IsSectionBattle() && Singleton<StageModule>.Ins.nowSection != null)
        {
            mRecommandHeroInfoID = new List<int>();
            StageSectionData iSectionData = Singleton<StageModule>.Ins.nowSection;
            // Recommendations are read only when the first entry is positive. A RoleMain is built
            // from each entry to get its RoleInfoID, which is what the cells compare against.
            if (iSectionData.sectionPassRoleRCMD != null && iSectionData.sectionPassRoleRCMD.Length > 0 && iSectionData.sectionPassRoleRCMD[0] > 0)
            {
                for (int i = 0; i < iSectionData.sectionPassRoleRCMD.Length; i++)
                {
                    RoleMain iRoleMain = new RoleMain(iSectionData.sectionPassRoleRCMD[i]);
                    if (iRoleMain != null)
                    {
                        mRecommandHeroInfoID.Add(iRoleMain.RoleInfoID);
                    }
                }
            }
        }
        // UpdateIndex is the starting data index handed to the loop scroll, 0 by default. During
        // one tutorial step in PVE it points at the role whose RoleInfoID matches
        // Tutorial_Use_Role_1. The loop does not break, so the last match wins.
        int UpdateIndex = 0;
        //教學關卡移到第一個位置
        if (Singleton<TeachingModule>.Ins.GetTeachingStatus() && Singleton<TeachingModule>.Ins.GetCurrentTeachingID() == 890000002 && m_IsNowTeamType == eEditTeamType.PVE)
        {
            int srRoleID = GetOtherSettingValue(eOtherSettings.Tutorial_Use_Role_1);
            for (int i = 0; i < mTempCacheRoleMain.Count; i++)
            {
                if (mTempCacheRoleMain[i].RoleInfoID == srRoleID)
                {
                    UpdateIndex = i;
                }
            }   
        }
        // Runs once per visible cell with its data index. Indices beyond the list return early and
        // leave that cell unchanged.
        AddMyHeroContentForLoop(iRolemainlist, (iTrans, iNum) =>
        {
            if (iNum >= iRolemainlist.Count)
                return;
            RoleMain iNowRole = mTempCacheRoleMain[iNum];
            GameObject[] iInfoContents = GetGOs(iTrans, EnumToStringArray<eInfoContent>());
            MyHeroMember iMyHero = iTrans.gameObject.GetorAddComponent<MyHeroMember>();
            iMyHero.RoleMain = iNowRole;
            iMyHero.FatherGo = iTrans.gameObject;
            iMyHero.InfoContents = iInfoContents;
            iMyHero.FightPower = BattleValueInterFace.GetRolesPower(iNowRole);
            // Every role gets the same SetRoleBtnLogic handler. Only the tutorial role is
            // registered with the third argument "26_04" instead of "-1".
            if (iNowRole.RoleInfoID == GetOtherSettingValue(eOtherSettings.Tutorial_Use_Role_1))
            {
                iMyHero.InfoContents[0].GetorAddComponent<BtnClickEvent>()
                    .SetBtnClick_CallWithCustomObj<int>(iNowRole.serialID, SetRoleBtnLogic, "26_04");
            }
            else
            {
                iMyHero.InfoContents[0].GetorAddComponent<BtnClickEvent>()
                    .SetBtnClick_CallWithCustomObj<int>(iNowRole.serialID, SetRoleBtnLogic, "-1");
            }
            iMyHero.FatherGo.SetActive(true);
            SetRolePosForUI(iMyHero);
            // isNeedRC is true when the role's RoleInfoID is among the section's recommended IDs,
            // and SetInfoContent receives it.
            bool isNeedRC = false;
            if (mRecommandHeroInfoID != null && mRecommandHeroInfoID.Count > 0)
            {
                if (mRecommandHeroInfoID.Contains(iNowRole.RoleInfoID))
                    isNeedRC = true;
            }
            SetInfoContent(iMyHero, SetRoleBtnLogic, isNeedRC);
        }, UpdateIndex);
    }

    /// <summary>
    /// A cell is marked as in the team when its role's serial ID matches any non-null slot. Team
    /// status and selection always get the same value.
    /// </summary>
    void SetRolePosForUI(MyHeroMember iMyHeroUI)
    {
        if (iMyHeroUI == null || iMyHeroUI.RoleMain == null)
            return;
        List<RoleMain> TeamNum = new List<RoleMain>();
        switch (m_IsNowTeamType)
        {
            case eEditTeamType.PVP_DEF:
                TeamNum.AddRange(Singleton<TeamModule>.Ins.GetPVPTeam().GetAllMember());
                break;
            case eEditTeamType.WuDouPVP_DEF:
                TeamNum.AddRange(Singleton<TeamModule>.Ins.GetWuDouPvPTeam().GetAllMember());
                break;
            default:
                TeamNum.AddRange(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
                break;
        }

        bool isIn = false;
        for (int i = 0; i < TeamNum.Count; i++)
        {
            if (TeamNum[i] != null && TeamNum[i].serialID == iMyHeroUI.RoleMain.serialID)
            {
                isIn = true;
                break;
            }
        }

        iMyHeroUI.SetTeamStatus(isIn);
        iMyHeroUI.SetIsSelect(isIn);
    }
    #endregion

    #region========點選角色外框、選擇隊伍========
    /// <summary>
    /// Toggles one role in or out of the active team. It first takes the click lock (AlphaLoading
    /// plus NotDoubleClick) and marks the team as changed. Removal is refused when only one member
    /// remains, and adding is refused when all slots are filled; both cases show a dialog and hide
    /// the overlay. Otherwise the cell is updated and OnSequenceRoleLocation rewrites the team.
    /// Set2DHUDInfo releases the lock once the models are placed.
    /// </summary>
    void SetRoleBtnLogic(bool ibool, int iID)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
        NotDoubleClick = true;
        SetTeamChangeBool(true);
        RoleMain iRoleMain = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(iID);

        // TeamNum counts only filled slots, so its Count is the member count compared against the
        // slot limit below.
        List<RoleMain> TeamNum = new List<RoleMain>();
        switch (m_IsNowTeamType)
        {
            case eEditTeamType.PVP_DEF:
                foreach (RoleMain iMember in Singleton<TeamModule>.Ins.GetPVPTeam().GetAllMember())
                {
                    if (iMember != null)
                        TeamNum.Add(iMember);
                }
                break;
            case eEditTeamType.WuDouPVP_DEF:
                foreach (RoleMain iMember in Singleton<TeamModule>.Ins.GetWuDouPvPTeam().GetAllMember())
                {
                    if (iMember != null)
                        TeamNum.Add(iMember);
                }
                break;
            default:
                foreach (RoleMain iMember in Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember())
                {
                    if (iMember != null)
                        TeamNum.Add(iMember);
                }
                break;
        }

        // The index is the role's position in the cached list, which is the scroll's data index.
        // It stays -1 when a filter has hidden the role, and then no cell is touched.
        int index = -1;
        for (int i = 0; i < mTempCacheRoleMain.Count; i++)
        {
            if (mTempCacheRoleMain[i] != null && mTempCacheRoleMain[i].serialID == iID)
            {
                index = i;
                break;
            }
        }
        bool isIn = false;
        List<RoleMain> NowTeam = GetNowUseTeam();
        if (NowTeam != null)
        {
            foreach (RoleMain iRm in NowTeam)
            {
                if (iRm != null && iRm.serialID == iID)
                {
                    isIn = true;
                    break;
                }
            }
        }

        ScrollObjectOnScreen iSelectedTransform = null;
        MyHeroMember iSelectedMyHero = null;
        if (index >= 0)
        {
            // GetDataIndexObject may give no object for an off-screen entry. In that case only the
            // team data changes, and the cell picks up its state when it is next built.
            iSelectedTransform = TeamLoopScroll.GetDataIndexObject(index);
            iSelectedMyHero = null;
            if (iSelectedTransform != null && iSelectedTransform.objectTransform != null)
            {
                iSelectedMyHero = iSelectedTransform.objectTransform.gameObject.GetComponent<MyHeroMember>();
            }
        }

        if (isIn)
        {
            if (TeamNum.Count == 1)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system),
                                          GetGameText(eGameText.UIPhrase.Team.team_not_null), () => {
                                              StopUpdateUI = false;
                                          });
                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            }
            else
            {
                if (iSelectedMyHero != null)
                {
                    iSelectedMyHero.SetTeamStatus(false);
                    iSelectedMyHero.SetIsSelect(false);
                }
                OnSequenceRoleLocation(false, iRoleMain);
            }
        }
        else
        {
            if (TeamNum.Count < RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
            {
                if (iSelectedMyHero != null)
                {
                    iSelectedMyHero.SetTeamStatus(true);
                    iSelectedMyHero.SetIsSelect(true);
                }
                OnSequenceRoleLocation(true, iRoleMain);
            }
            else
            {
                StopUpdateUI = false;
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system),
                                         GetGameText(eGameText.UIPhrase.Team.TeamFull));
                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            }
        }
    }

    /// <summary>
    /// iIndex is the tab number 1 to 5 bound in Awake. Unsaved edits are saved first, and the
    /// switch then happens only in the save's success callback.
    /// </summary>
    void OnSelectBtnLogic(bool ibool, int iIndex)
    {
        Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage");
        //有隊伍變更就打包上傳
        if (TeamHasChange)
        {
            StopUpdateUI = false;
            mSendTeamChangeCallBackNeedLoading = false;
            SendSetTeamPacket(() => SwitchTeamNum(iIndex));
        }
        else
            SwitchTeamNum(iIndex);
    }

    /// <summary>
    /// StopAllCoroutines cancels pending model coroutines from the previous team before the new one
    /// is built. The tab number is cast straight to TeamType, so tab numbers must equal the
    /// TeamType values of the PVE teams.
    /// </summary>
    void SwitchTeamNum(int iTeamNum)
    {
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
        NotDoubleClick = true;
        //先將上一支停止轉換(防止黏到下一支)
        StopAllCoroutines();
        Singleton<TeamModule>.Ins.SetPVETeamInUse((TeamType)iTeamNum);
        SelectBtnGobj(iTeamNum, true);
        //設定角色資訊
        SetRoleTeamInfo();
        //改變PVE出去的隊伍
        SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
    }

    /// <summary>
    /// With iEnable true, all tabs are first reset to "off", then the chosen one is turned "on".
    /// For example, team 2 activates index 2 (select_on_2) and hides index 3 (select_off_2).
    /// Numbers outside 1 to 5 leave every tab off.
    /// </summary>
    void SelectBtnGobj(int iTeamNumber, bool iEnable)
    {
        if (iEnable)
            CloseAllTeamNum();
        switch (iTeamNumber)
        {
            case 1:
                SelectBtnGobjList[(int)eSelectBtn.select_on_1].SetActive(iEnable);
                SelectBtnGobjList[(int)eSelectBtn.select_off_1].SetActive(!iEnable);
                break;
            case 2:
                SelectBtnGobjList[(int)eSelectBtn.select_on_2].SetActive(iEnable);
                SelectBtnGobjList[(int)eSelectBtn.select_off_2].SetActive(!iEnable);
                break;
            case 3:
                SelectBtnGobjList[(int)eSelectBtn.select_on_3].SetActive(iEnable);
                SelectBtnGobjList[(int)eSelectBtn.select_off_3].SetActive(!iEnable);
                break;
            case 4:
                SelectBtnGobjList[(int)eSelectBtn.select_on_4].SetActive(iEnable);
                SelectBtnGobjList[(int)eSelectBtn.select_off_4].SetActive(!iEnable);
                break;
            case 5:
                SelectBtnGobjList[(int)eSelectBtn.select_on_5].SetActive(iEnable);
                SelectBtnGobjList[(int)eSelectBtn.select_off_5].SetActive(!iEnable);
                break;
            default:
                break;
        }
    }

    void CloseAllTeamNum()
    {
        SelectBtnGobjList[(int)eSelectBtn.select_on_1].SetActive(false);
        SelectBtnGobjList[(int)eSelectBtn.select_off_1].SetActive(true);
        SelectBtnGobjList[(int)eSelectBtn.select_on_2].SetActive(false);
        SelectBtnGobjList[(int)eSelectBtn.select_off_2].SetActive(true);
        SelectBtnGobjList[(int)eSelectBtn.select_on_3].SetActive(false);
        SelectBtnGobjList[(int)eSelectBtn.select_off_3].SetActive(true);
        SelectBtnGobjList[(int)eSelectBtn.select_on_4].SetActive(false);
        SelectBtnGobjList[(int)eSelectBtn.select_off_4].SetActive(true);
        SelectBtnGobjList[(int)eSelectBtn.select_on_5].SetActive(false);
        SelectBtnGobjList[(int)eSelectBtn.select_off_5].SetActive(true);
    }
    #endregion

    #region===========關閉UI清除模型===========
    /// <summary>
    /// 清除3D模型---依照類別決定回復的操作
    /// </summary>
    void OnClearModel(System.Action iCallBack)
    {
        // Works only while the model parent exists and is active. It hides the parent and destroys
        // the render camera stored in StageModule.EdetorGO. Section battles then hide the home
        // background scene, while ROLE shows the home hero and the menu again. iCallBack runs in
        // every case.
        if (m_RoleModelParent && m_RoleModelParent.activeSelf)
        {
            m_RoleModelParent.SetActive(false);
            Destroy(Singleton<StageModule>.Ins.EdetorGO);
            if (IsSectionBattle())
            {
                Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
            }
            else
            {
                switch (m_IsNowTeamType)
                {
                    case eEditTeamType.ROLE:
                        if (m_Home_hero != null)
                            m_Home_hero.SetActive(true);
                        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetMenuActiveTrue);
                        break;
                }
            }
        }

        if (iCallBack != null)
            iCallBack();
    }

    /// <summary>
    /// Pools every shown model. The callback runs before the yield, so within the StartCoroutine
    /// call.
    /// </summary>
    IEnumerator DeleteRoleModel(System.Action iCallBack = null)
    {
        if (m_Role_Model.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> iRole_Model in m_Role_Model)
            {
                AddRoleToPool(iRole_Model.Key, iRole_Model.Value);
            }
            m_Role_Model.Clear();
        }

        if (iCallBack != null)
            iCallBack();
        yield return new WaitForEndOfFrame();
    }
    #endregion

    /// <summary>
    /// Looks up the fixed UI objects, sets the initial tab, the power label, the return and home
    /// buttons, and the localized labels.
    /// </summary>
    void Awake()
    {
        SelectAllGobj = GetGO("select_all");
        SelectBtnGobjList = GetGOs(SelectBtnText);
        ModelPool = GetGO("ModelPool");

        mEditsteamNum_Text = GetGO("EditsteamNum_Text").GetComponent<UnityEngine.UI.Text>();

        int iNum = 1;
        // j takes the values 1, 3, 5, 7 and 9, the "off" objects. Each one's Btn child is bound to
        // team numbers 1 to 5 in order; for example, j = 3 is select_off_2 and is bound to team 2.
        // No handler is added to the "on" objects here.
        for (int j = 1; j < SelectBtnGobjList.Length; j += 2)
        {
            var iGo = GetGO(SelectBtnGobjList[j].transform, "Btn");
            iGo.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iNum++, OnSelectBtnLogic, "-1");
        }

        // The tab that starts highlighted is the PVE in-use team's teamType as an int.
        SelectBtnGobj((int)Singleton<TeamModule>.Ins.GetPVE_InUseTeam().teamType, true);
        //戰鬥力

        SetTeamPower();

        GameObject iReturnBtn_GO = CreateReturnButton_AndAutoAddParent();
        iReturnBtn_GO.AddComponent<ReturnBtnScript>();
        iReturnBtn_GO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.Team);
        iReturnBtn_GO.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled, "26_05");

        GameObject iHomeBtn_GO = CreateHomeButton_AndAutoAddParent();
        // The home button does nothing but show a hint during auto-fight. Otherwise it saves any
        // change, clears the models, and then calls OnDirectlyGoHome.
        iHomeBtn_GO.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            //自動戰鬥中禁止按Home鍵
            if (Singleton<StageModule>.Ins.IsNeedAutoFight)
            {
                Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_autobattle_tip));
                return;
            }
            Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
            OnCloseSetting(OnDirectlyGoHome);
        };

        GetGO("TotalFighting_Text").SetText(eGameText.UIPhrase.Team.allPower);
        mConditionGo = GetGO("StarList");
        mConditionStar1 = GetGO(mConditionGo.transform, "Star1");
        mConditionStar2 = GetGO(mConditionGo.transform, "Star2");
        mConditionStar3 = GetGO(mConditionGo.transform, "Star3");

        //屬性欄位
        var infoRoot = GetGO("Info");
        GetGO(infoRoot.transform, "Title_text_1").SetText(eGameText.UIPhrase.Team.info_element);
        GetGO(infoRoot.transform, "Title_text_2").SetText(eGameText.UIPhrase.Team.info_type);
        GetGO(GetGO("guard").transform, "Text").SetText(eGameText.UIPhrase.Team.info_defense);
        GetGO(GetGO("fighters").transform, "Text").SetText(eGameText.UIPhrase.Team.info_attack_front);
        GetGO(GetGO("archer").transform, "Text").SetText(eGameText.UIPhrase.Team.info_attack_select);
        GetGO(GetGO("master").transform, "Text").SetText(eGameText.UIPhrase.Team.info_attack_range);
        GetGO(GetGO("priest").transform, "Text").SetText(eGameText.UIPhrase.Team.info_help);

        GetGO("Benefit_Text").SetText(eGameText.UIPhrase.Global.benefit);
        GetGO("UnBenefit_Text").SetText(eGameText.UIPhrase.Global.unbenefit);
    }

    /// <summary>
    /// Runs iCallBack at once when nothing changed. Otherwise it saves first, and iCallBack then
    /// runs only if the server answers with errorCode 0.
    /// </summary>
    void OnChangeTeamBFCallBack(System.Action iCallBack)
    {
        if (TeamHasChange)
        {
            mSendTeamChangeCallBackNeedLoading = false;
            SendSetTeamPacket(iCallBack);
        }
        else
        {
            if (iCallBack != null)
                iCallBack();
        }
    }
    /// <summary>
    /// Fills the list and models from the team for the type, shows SelectAllGobj except for the
    /// defense types, and shows star conditions only for section battles. The section check reads
    /// m_IsNowTeamType rather than iUseTeamType. A type that matches no branch, such as None,
    /// changes nothing.
    /// </summary>
    void SetEditTeamType(eEditTeamType iUseTeamType)
    {
        if (IsSectionBattle())
        {
            SetRoleTeamInfo();
            SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
            SelectAllGobj.SetActive(true);
            SetConditionStatus(true);
                
        }
        else if (iUseTeamType == eEditTeamType.ROLE)
        {
            SetRoleTeamInfo();
            SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
            SelectAllGobj.SetActive(true);
            SetConditionStatus(false);
            
        }
        else if (iUseTeamType == eEditTeamType.PVP_DEF)
        {
            SetRoleTeamInfo();
            SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVPTeam().GetAllMember());
            SelectAllGobj.SetActive(false);
            SetConditionStatus(false);
        }
        else if (iUseTeamType == eEditTeamType.WuDouPVP_DEF)
        {
            SetRoleTeamInfo();
            SetRoleModelInfo(Singleton<TeamModule>.Ins.GetWuDouPvPTeam().GetAllMember());
            SelectAllGobj.SetActive(false);
            SetConditionStatus(false);
        }
        else if (iUseTeamType == eEditTeamType.PVP)
        {
            SetRoleTeamInfo();
            SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
            SelectAllGobj.SetActive(true);
            SetConditionStatus(false);
        }
        else if (iUseTeamType == eEditTeamType.WuDouPVP)
        {
            SetRoleTeamInfo();
            SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
            SelectAllGobj.SetActive(true);
            SetConditionStatus(false);
        }
    }

    /// <summary>
    /// When shown, starCount on the section is padded in place with zeros up to three entries. Each
    /// star icon is lit when its count is above 0. For example, [1] becomes [1, 0, 0], so only star
    /// 1 is lit, and all three rows get their condition text.
    /// </summary>
    void SetConditionStatus(bool iStatus)
    {
        if (!iStatus)
        {
            mConditionGo.SetActive(false);
            return;
        }
        StageSectionData section = Singleton<StageModule>.Ins.nowSection;
        if (section.starCount == null)
        {
            section.starCount = new List<int>();
        }
        for (int i = 0; i < 3; i++)
        {
            if (section.starCount.Count <= i)
            {
                section.starCount.Add(0);
            }
            GameObject go = null;
            string conditionDesc = string.Empty;
            if (i == 0)
            {
                go = mConditionStar1;
                conditionDesc = section.starCondition1.GetRealDesc();
            }
            else if (i == 1)
            {
                go = mConditionStar2;
                conditionDesc = section.starCondition2.GetRealDesc();
            }
            else
            {
                go = mConditionStar3;
                conditionDesc = section.starCondition3.GetRealDesc();
            }
            if (go == null)
            {
                continue;
            }
            GameObject starGo = GetGO(go.transform, "Star");
            UnityEngine.UI.Text starText = GetGO(go.transform, "Text").GetComponent<UnityEngine.UI.Text>();
            if (starGo != null)
            {
                starGo.SetActive(section.starCount[i] > 0);
            }
            if (starText != null)
            {
                starText.text = conditionDesc;
            }
        }
        mConditionGo.SetActive(true);
    }
    #region========Hero's 2D_HUD========
    /// <summary>
    /// Replaces the whole HUD map. iHero2D must hold at least ROLE_COUNT_IN_PVE_TEAM entries,
    /// because each slot index reads iHero2D[i].
    /// </summary>
    void Init2D_HUD(BaseHero2DMember[] iHero2D)
    {
        m2D_HeroList = new Dictionary<int, HeroRole2DMember>();
        for (int i = 0; i < RPS_Const.ROLE_COUNT_IN_PVE_TEAM; i++)
        {
            HeroRole2DMember HeroBuf = new HeroRole2DMember();
            HeroBuf.Hero2DM = new BaseHero2DMember();
            HeroBuf.Hero2DM = iHero2D[i];
            m2D_HeroList.Add(i, HeroBuf);
        }
    }
    #endregion

    #region======資源池======
    /// <summary>
    /// Stores a model under its serial ID and reparents it under ModelPool. A serial ID already in
    /// the pool logs an error and returns, leaving that model where it was.
    /// </summary>
    void AddRoleToPool(int iSID, GameObject iModelGO)
    {
        if (RoleModelPool.ContainsKey(iSID))
        {
            Debug.LogError("該角色已建立在池中!,請檢查是否重覆建立");
            return;
        }

        RoleModelPool.Add(iSID, iModelGO);
        iModelGO.AddChild(ModelPool, false);
    }

    /// <summary>
    /// OnCreate3DModel checks this before GetModel, so GetModel's fallback is not reached on that
    /// path.
    /// </summary>
    bool GetModelInPool(int iSID)
    {
        return RoleModelPool.ContainsKey(iSID);
    }

    /// <summary>
    /// Destroys every pooled model. GetTop5RoleMain calls this before rebuilding, so only models
    /// still shown in the scene get pooled and reused afterwards.
    /// </summary>
    void ClearAllModelInPool()
    {
        foreach (KeyValuePair<int, GameObject> Item in RoleModelPool)
        {
            if (Item.Value != null)
            {
                Destroy(Item.Value);
            }
        }
        RoleModelPool.Clear();
    }

    /// <summary>
    /// Removes the model from the pool and returns it. A missing serial ID logs an error and
    /// returns a new empty GameObject.
    /// </summary>
    GameObject GetModel(int iSID)
    {
        if (RoleModelPool.ContainsKey(iSID))
        {
            GameObject iGO = RoleModelPool[iSID];
            RoleModelPool.Remove(iSID);
            return iGO;
        }
        else
            Debug.LogError("該角色不在池中,請檢查建立順序");

        return new GameObject();
    }
    #endregion

    /// <summary>
    /// OnCreateUISend must have set the type before Start; when it is None, an error is logged and
    /// the view starts closing, while the rest of Start still runs as PVE. ROLE opens without a
    /// map. PVP and WuDou take the scene ID from fixed OtherSettingsData rows, and all other types
    /// use the current section's ID.
    /// </summary>
    void Start()
    {
        if (m_IsNowTeamType == eEditTeamType.None)
        {
            Debug.LogError("開啟編輯隊伍PreFab需先帶入eUseTeamType,目前未設定eUseTeamType");
            OnEscKeyCalled();
        }

        eEditTeamType mTempType = eEditTeamType.PVE;
        eBattleType mBattleType = eBattleType.PVE;
        switch (m_IsNowTeamType)
        {
            case eEditTeamType.PVP_DEF:
                mTempType = eEditTeamType.PVP_DEF;
                mBattleType = eBattleType.PVP;
                break;
            case eEditTeamType.PVP:
                mTempType = eEditTeamType.PVP;
                mBattleType = eBattleType.PVP;
                break;
            case eEditTeamType.ROLE:
                mTempType = eEditTeamType.ROLE;
                mBattleType = eBattleType.PVE;
                break;
            case eEditTeamType.Daily:
                mTempType = eEditTeamType.Daily;
                mBattleType = eBattleType.PVE;
                break;
            case eEditTeamType.Activity:
                mTempType = eEditTeamType.Activity;
                mBattleType = eBattleType.PVE;
                break;
            case eEditTeamType.WuDouPVP_DEF:
                mTempType = eEditTeamType.WuDouPVP_DEF;
                mBattleType = eBattleType.WuDouPVP;
                break;
            case eEditTeamType.WuDouPVP:
                mTempType = eEditTeamType.WuDouPVP;
                mBattleType = eBattleType.WuDouPVP;
                break;
            default:
                mTempType = eEditTeamType.PVE;
                mBattleType = eBattleType.PVE;
                break;
        }
        var iType = mTempType;
        if (iType == eEditTeamType.ROLE)
        {
            InieTeamEdit(iType);
        }
        else
        {
            int mSceneID = -1;
            if (mBattleType == eBattleType.PVP)
            {
                mSceneID = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 91).value;
            }
            else if (mBattleType == eBattleType.WuDouPVP)
            {
                mSceneID = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 169).value;
            }
            else
            {
                mSceneID = Singleton<StageModule>.Ins.nowSection.sectionID;
            }

            InitMapGo(mSceneID, mBattleType, () => InieTeamEdit(iType));
        }
    }

    /// <summary>
    /// Runs DelayOpenTeamRoot as a coroutine; this is also the callback InitMapGo runs when its map
    /// is ready.
    /// </summary>
    void InieTeamEdit(eEditTeamType iType)
    {
        StartCoroutine(DelayOpenTeamRoot(iType));
    }

    /// <summary>
    /// Waits three frames, then shows the background scene. In that case the model parent is the
    /// team_hero child of the scene's StartBattle object, and the home hero is hidden. The setup in
    /// InitTeamEditGO wires the sort, filter, start, list refresh and auto-team callbacks.
    /// </summary>
    System.Collections.IEnumerator DelayOpenTeamRoot(eEditTeamType iType)
    {
        yield return null;
        yield return null;
        yield return null;
        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
        {
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
            StartBattle iTemp = FindObjectOfType<StartBattle>();
            m_RoleModelParent = GetGO(iTemp.transform, "team_hero");
            m_Home_hero = GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "home_hero");
            m_Home_hero.SetActive(false);
            m_RoleModelParent.SetActive(true);
        }

        GameObject _RoleHUD_Root = GetGO(transform, "HUDTarget");
        InitTeamEditGO(() =>
        {
            Init_RTCameraAndHUD(_RoleHUD_Root, (iRTCamera, iHUDs) =>
            {
                // When no render camera is returned, setup stops here, so no models are placed and
                // UIInitEnd is not called.
                if (iRTCamera == null)
                    return;
                Singleton<StageModule>.Ins.EdetorGO = iRTCamera;
                // Slot locations are children of the render camera named after eRT_HeroPos. They
                // must exist before SetEditTeamType places any model.
                m_RoleModelLocationList
                    = GetGOs(Singleton<StageModule>.Ins.EdetorGO.transform, EnumToStringArray<eRT_HeroPos>());
                Init2D_HUD(iHUDs);
                if (m_IsNowTeamType == eEditTeamType.Activity)
                {
                    SpecialSectionData iSSectionData = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(Singleton<StageModule>.Ins.nowSection.sectionID);
                    Singleton<PlayerModule>.Ins.activityCoinItemID = iSSectionData.energyItemRequir;
                    mAutoFightRoot = GetGO(transform, "Auto_Battle");
                    if (mAutoFightRoot != null)
                    {
                        mAutoFightCheck = GetGO(mAutoFightRoot.transform, "OwnImage");
                        mAutoFightText = GetGO(mAutoFightRoot.transform, "Text").GetComponent<UnityEngine.UI.Text>();
                        mAutoBattleCollider = GetGO(transform, "ImageCollider");
                        if (!Singleton<StageModule>.Ins.IsNeedAutoFight)
                        {
                            mAutoFightText.text = GetGameText(eGameText.UIPhrase.Stage.prepareAutoBattle);
                        }
                    }

                    // The auto-fight check and collider start hidden. Clicking the root flips
                    // StageModule's auto-fight flag and shows both while it is on. The collider
                    // then answers clicks with the auto-battle hint.
                    mAutoFightRoot.SetActive(true);
                    mAutoFightCheck.SetActive(false);
                    mAutoBattleCollider.SetActive(false);
                    mAutoBattleCollider.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>{
                        Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_autobattle_tip));
                    };
                    mAutoFightRoot.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
                    {
                        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                        bool toggle = !Singleton<StageModule>.Ins.IsNeedAutoFight;
                        Singleton<StageModule>.Ins.SetAutoFightStatus(toggle);
                        CheckIsNeedAuto(mAutoFightText);
                        mAutoFightCheck.SetActive(toggle);
                        mAutoBattleCollider.SetActive(toggle);
                        if (!toggle)
                        {
                            mAutoFightText.text = GetGameText(eGameText.UIPhrase.Stage.prepareAutoBattle);
                        }
                    };
                }
                // The list and models are filled only after the camera, slot locations and HUDs
                // are ready.
                SetEditTeamType(m_IsNowTeamType);
                UIInitEnd();
            });
        }, iType, SortChangeClick, FilterChangeClick, OnClick_StartBtn, SetRoleTeamInfo, null,
           GetTop5RoleMain);
    }

    #region===========腳本按鈕的內容===========
    /// <summary>
    /// 排序的按鍵
    /// </summary>
    void SortChangeClick()
    {
        // Re-sorts the previously sorted list with the current condition and order, then rebuilds
        // the cells from it.
        StopUpdateUI = false;
        mSeqRoleMain = Singleton<RoleMainModule>.Ins.GetRoleMainOnlyOrder(mSeqRoleMain, NowCondition, NowOrder);
        SetRoleTeamInfo(mSeqRoleMain);
    }
    /// <summary>
    /// 角色過濾按鍵
    /// </summary>
    void FilterChangeClick()
    {
        // Opens the role filter over all owned roles; the list it returns rebuilds the cells.
        StopUpdateUI = false;
        Singleton<RoleMainModule>.Ins.GetRoleSequenceUIView(Singleton<RoleMainModule>.Ins.GetAllRole(), (iRoleMainList) =>
        {
            SetRoleTeamInfo(iRoleMainList);
        }, NowCondition, NowOrder);
    }
    /// <summary>
    /// 戰鬥或上傳CAMP
    /// </summary>
    void OnClick_StartBtn()
    {
        // StopUpdateUI is set first so the next OnUpdateUI, when another UI closes, rebuilds the
        // section view. PVE checks energy against the section cost, and Activity checks the
        // required item. On a shortage a purchase window or dialog opens and the method returns
        // before any save. Daily has no check here.
        StopUpdateUI = true;
        //上線
        if (IsSectionBattle())
        {
            if (m_IsNowTeamType == eEditTeamType.PVE)
            {
                //檢查精力值
                if (Singleton<PlayerModule>.Ins.energy.amount < Singleton<StageModule>.Ins.nowSection.energyCost)
                {
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Energy);
                    return;
                }
            }
            else if (m_IsNowTeamType == eEditTeamType.Activity)
            {
                //檢查體力值
                SpecialSectionData iSSData = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(Singleton<StageModule>.Ins.nowSection.sectionID);
                // An energyItemRequir of -1 means the section needs no item. Otherwise a shortage
                // turns auto-fight off, and the item ID picks which currency window opens. Any
                // unlisted item shows a dialog with the item's name.
                if (iSSData.energyItemRequir != -1)
                {
                    Item itemEnergy = Singleton<ItemModule>.Ins.GetItem(iSSData.energyItemRequir);
                    if (itemEnergy.amount < iSSData.energyCost)
                    {
                        Singleton<StageModule>.Ins.SetAutoFightStatus(false);
                        switch (iSSData.energyItemRequir)
                        {
                            case 200000050:
                                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                                break;
                            case 200000001:
                                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                                break;
                            case 200000002:
                                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Energy);
                                break;
                            default:
                                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system),
                                    GetGameText(eGameText.DialogSentence.message_something_not_enought, itemEnergy.Name));
                                break;
                        }
                        return;
                    }
                }
            }
            else
            {
            }
            // mSendTeamChangeCallBackNeedLoading true keeps OnSetTeamRes from hiding Loading a
            // second time after a successful save before the battle starts.
            if (TeamHasChange)
            {
                mSendTeamChangeCallBackNeedLoading = true;
                SendSetTeamPacket(() => PVE_StartClick());
            }
            else
            {
                PVE_StartClick();
            }
        }
        else if (m_IsNowTeamType == eEditTeamType.PVP)
        {
            if (TeamHasChange)
            {
                mSendTeamChangeCallBackNeedLoading = true;
                SendSetTeamPacket(() =>
                    {
                        if (mPVPStartCallBack != null)
                            mPVPStartCallBack();
                    });
            }
            else
            {
                if (mPVPStartCallBack != null)
                    mPVPStartCallBack();
            }
        }
        else if (m_IsNowTeamType == eEditTeamType.WuDouPVP)
        {
            if (TeamHasChange)
            {
                mSendTeamChangeCallBackNeedLoading = true;
                SendSetTeamPacket(() =>
                {
                    if (mPVPStartCallBack != null)
                        mPVPStartCallBack();
                });
            }
            else
            {
                if (mPVPStartCallBack != null)
                    mPVPStartCallBack();
            }
        }
    }

    /// <summary>
    /// Sets the server's in-use team to the PVE team first. A negative code turns auto-fight off
    /// and shows an error. Otherwise the models are pooled and the fight request is sent, after a
    /// diamond check when StageModule's difficulty is Daily or Activity. FightingCallBack hides the
    /// loading layers only on a negative code.
    /// </summary>
    void PVE_StartClick()
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true);

        System.Action<int> iReturn = (outErrorCode) =>
        {
            if (outErrorCode < 0)
            {
                Singleton<StageModule>.Ins.SetAutoFightStatus(false);
                Singleton<LoadingViewModule>.Ins.TipLoading(false);
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.save_team),
                                     Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.set_Teamerror));
            }
            else
            {
                StartCoroutine(DeleteRoleModel(() =>
                {
                    System.Action<int> FightingCallBack = (_outErrorCode) =>
                    {
                        if (_outErrorCode < 0)
                        {
                            Singleton<LoadingViewModule>.Ins.Loading(false, false);
                            Singleton<LoadingViewModule>.Ins.TipLoading(false);
                            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                        }
                    };

                    int _nowSectionID = Singleton<StageModule>.Ins.nowSection.sectionID;
                    if (Singleton<StageModule>.Ins.stageDifficulty == eStageDifficulty.Daily || Singleton<StageModule>.Ins.stageDifficulty == eStageDifficulty.Activity)
                    {
                        SpecialSectionData iSSectionData = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(_nowSectionID);
                        Singleton<VipModule>.Ins.CheckUseDiamondWindow(iSSectionData.energyItemRequir, iSSectionData.energyCost, () =>
                        Singleton<StageModule>.Ins.SyncFightingRequest(_nowSectionID, FightingCallBack));
                    }
                    else
                    {
                        Singleton<StageModule>.Ins.SyncFightingRequest(_nowSectionID, FightingCallBack);
                    }
                }));
            }
        };

        Singleton<RoleGrowthNetWorkModule>.Ins.SetUseTeamID((int)Singleton<TeamModule>.Ins.GetPVE_InUseTeam().teamType, iReturn);
    }

    /// <summary>
    /// 自動組隊
    /// </summary>
    [ContextMenu("自動組隊")]
    public void GetTop5RoleMain()
    {
        // Builds a team automatically. Daily sections narrow the candidates by their restrain
        // entries; every other type uses all owned roles. In a restrain entry, sex 1 and 2 map to
        // Male and Female, and attributeType 1 and 2 map to Patk and Matk. Roles are kept by
        // RoleInfoID only when an entry lists IDs with a positive first value. For example, a
        // single entry with sex 2 and attributeType 0 gives sexes [Female] and attack types [Matk,
        // Patk].
        SetTeamChangeBool(true);

        List<RoleMain> CacheRoleMain = new List<RoleMain>();
        if (m_IsNowTeamType == eEditTeamType.Daily)
        {
            CacheRoleMain = new List<RoleMain>();
            List<eSexType> NowNeedRestrainSexType = new List<eSexType>();
            List<eAttributeType> NowNeedRestrainAbleType = new List<eAttributeType>();
            List<int> NeedRestrainRoleNum = new List<int>();
            if (Singleton<StageModule>.Ins.nowDailyArea.restrainID != null)
            {
                foreach (SpecialRestrainData iDSp in Singleton<StageModule>.Ins.nowDailyArea.restrainID)
                {
                    if (iDSp.sex == 1)
                        NowNeedRestrainSexType.Add(eSexType.Male);
                    else if (iDSp.sex == 2)
                        NowNeedRestrainSexType.Add(eSexType.Female);
                    if (iDSp.attributeType == 1)
                        NowNeedRestrainAbleType.Add(eAttributeType.Patk);
                    else if (iDSp.attributeType == 2)
                        NowNeedRestrainAbleType.Add(eAttributeType.Matk);
                    if (iDSp.roleInfoIDs[0] > 0)
                        NeedRestrainRoleNum.AddRange(iDSp.roleInfoIDs);
                }
            }

            if (NeedRestrainRoleNum.Count > 0)
            {
                List<RoleMain> iSRolemain = Singleton<RoleMainModule>.Ins.GetAllRole();
                foreach (RoleMain iRM in iSRolemain)
                {
                    if (iRM != null && NeedRestrainRoleNum.Contains(iRM.RoleInfoID))
                    {
                        CacheRoleMain.Add(iRM);
                    }
                }
            }
            else
            {
                CacheRoleMain = Singleton<RoleMainModule>.Ins.GetAllRole();
            }

            // When only one dimension is restricted, the other is filled with all its values.
            // Every value of sort type, job, element and skill type is passed too, so
            // GetRoleMainOnlySort receives the sex and attack-type lists as the only narrowed
            // ones.
            if (NowNeedRestrainSexType.Count != 0 || NowNeedRestrainAbleType.Count != 0)
            {
                if (NowNeedRestrainSexType.Count == 0)
                {
                    NowNeedRestrainSexType.Add(eSexType.Female);
                    NowNeedRestrainSexType.Add(eSexType.Male);
                    NowNeedRestrainSexType.Add(eSexType.NoSex);
                }
                if (NowNeedRestrainAbleType.Count == 0)
                {
                    NowNeedRestrainAbleType.Add(eAttributeType.Matk);
                    NowNeedRestrainAbleType.Add(eAttributeType.Patk);
                }

                List<eRoleSort> NowSortType = new List<eRoleSort>();
                NowSortType.Add(eRoleSort.Hero);
                NowSortType.Add(eRoleSort.Knight_12);
                NowSortType.Add(eRoleSort.Monstar_A);
                NowSortType.Add(eRoleSort.Monstar_B);
                NowSortType.Add(eRoleSort.Monstar_C);
                NowSortType.Add(eRoleSort.Monstar_D);

                List<eJobData> NowJobData = new List<eJobData>();
                NowJobData.Add(eJobData.archer);
                NowJobData.Add(eJobData.cleric);
                NowJobData.Add(eJobData.mage);
                NowJobData.Add(eJobData.rogue);
                NowJobData.Add(eJobData.solidier);

                List<eAttributes> NowAttackType = new List<eAttributes>();
                NowAttackType.Add(eAttributes.Dark);
                NowAttackType.Add(eAttributes.Earth);
                NowAttackType.Add(eAttributes.Fire);
                NowAttackType.Add(eAttributes.Light);
                NowAttackType.Add(eAttributes.Water);
                NowAttackType.Add(eAttributes.Wind);

                List<eActiveSkillType> NowHelpType = new List<eActiveSkillType>();
                NowHelpType.Add(eActiveSkillType.Interup);
                NowHelpType.Add(eActiveSkillType.StartCombo);
                NowHelpType.Add(eActiveSkillType.EndCombo);

                CacheRoleMain = Singleton<RoleMainModule>.Ins.GetRoleMainOnlySort(CacheRoleMain, NowNeedRestrainSexType, NowNeedRestrainAbleType,
                    NowSortType, NowJobData, NowAttackType, NowHelpType);
            }
            else if (NeedRestrainRoleNum.Count == 0)
            {
                CacheRoleMain = Singleton<RoleMainModule>.Ins.GetAllRole();
            }
        }
        else
        {
            CacheRoleMain = Singleton<RoleMainModule>.Ins.GetAllRole();
        }

        // The list overload picks the new team from the candidates. It is then sorted by position,
        // written as serial IDs and padded with -1, in the same way as OnSequenceRoleLocation.
        List<RoleMain> iNewTeam = GetTop5RoleMain(CacheRoleMain);

        List<int> NewTeamNum = new List<int>();
        ClearAllModelInPool();


        if (iNewTeam.Count > 1)
        {
            iNewTeam = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(iNewTeam);
        }

        foreach (RoleMain rm in iNewTeam)
        {
            if (rm != null)
                NewTeamNum.Add(rm.serialID);
        }
        //將剩餘位置補為-1(沒有角色)
        int ResultNum = RPS_Const.ROLE_COUNT_IN_PVE_TEAM - NewTeamNum.Count;
        for (int i = 0; i < ResultNum; i++)
        {
            NewTeamNum.Add(-1);
        }
        // The team is written into the slot array for the active type. SelectAllGobj is hidden for
        // the defense types, matching SetEditTeamType.
        switch (m_IsNowTeamType)
        {
            case eEditTeamType.PVP_DEF:
                Singleton<TeamModule>.Ins.GetPVPTeam().SetTeamMembers(NewTeamNum.ToArray());
                SelectAllGobj.SetActive(false);
                break;
            case eEditTeamType.WuDouPVP_DEF:
                Singleton<TeamModule>.Ins.GetWuDouPvPTeam().SetTeamMembers(NewTeamNum.ToArray());
                SelectAllGobj.SetActive(false);
                break;
            default:
                Singleton<TeamModule>.Ins.GetPVE_InUseTeam().SetTeamMembers(NewTeamNum.ToArray());
                SelectAllGobj.SetActive(true);
                break;
        }

        // Models are placed from iNewTeam directly, in the order that was just written to the
        // team.
        SetRoleTeamInfo();
        SetRoleModelInfo(iNewTeam.ToArray());
    }

    #endregion

    #region===========UI回傳===========

    /// <summary>
    /// Runs when another UI closes. The activity coin item is reset to a fixed item ID, and
    /// Activity then overrides it. Only the first call after a start click in a section battle does
    /// more: it refreshes auto-fight and stars, and then either rebuilds the list and models or
    /// hides them. StopUpdateUI is cleared on every call.
    /// </summary>
    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
        base.OnUpdateUI(iDestroyUIClassType, iObject);
        Singleton<PlayerModule>.Ins.activityCoinItemID = 200000002;
        if (m_IsNowTeamType == eEditTeamType.Activity)
        {
            SpecialSectionData iSSectionData = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(Singleton<StageModule>.Ins.nowSection.sectionID);
            Singleton<PlayerModule>.Ins.activityCoinItemID = iSSectionData.energyItemRequir;
        }

        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);

        if (StopUpdateUI && IsSectionBattle())
        {
            if (m_IsNowTeamType == eEditTeamType.Activity)
            {
                if (mAutoFightRoot != null)
                {
                    mAutoFightRoot.SetActive(true);
                    mAutoFightCheck.SetActive(Singleton<StageModule>.Ins.IsNeedAutoFight);
                    mAutoBattleCollider.SetActive(Singleton<StageModule>.Ins.IsNeedAutoFight);
                    if (!Singleton<StageModule>.Ins.IsNeedAutoFight)
                    {
                        mAutoFightText.text = GetGameText(eGameText.UIPhrase.Stage.prepareAutoBattle);
                    }
                }

                CheckIsNeedAuto(mAutoFightText);
            }
            SetConditionStatus(true);
            // IsNotAddModel stays true until OnDestroyEditTeamView. While true, the background,
            // model parent, list and models come back; afterwards they are hidden instead. A
            // missing model parent is looked up under the home background scene here, not under
            // StartBattle.
            if (IsNotAddModel)
            {
                if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
                {
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                    if (m_RoleModelParent == null)
                    {
                        m_RoleModelParent = GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "team_hero");
                        m_RoleModelParent.SetActive(true);
                    }
                    else
                    {
                        m_RoleModelParent.SetActive(true);
                    }
                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                }
                if (m_IsNowTeamType == eEditTeamType.Daily)
                {
                    UseNowType();
                }
                SetRoleTeamInfo();
                SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
            }
            else if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
            {
                if (m_RoleModelParent == null)
                {
                    m_RoleModelParent = GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "team_hero");
                    m_RoleModelParent.SetActive(false);
                }
                else
                {
                    m_RoleModelParent.SetActive(false);
                }
                Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
            }
        }
        StopUpdateUI = false;
    }

    /// <summary>
    /// Clearing IsNotAddModel makes a later OnUpdateUI hide the scene instead of rebuilding it.
    /// </summary>
    public void OnDestroyEditTeamView()
    {
        IsNotAddModel = false;
        OnEscKeyCalled();
    }

    /// <summary>
    /// Stored and run by OnClick_StartBtn for PVP and WuDou, after any team save succeeds.
    /// </summary>
    public void OnPvPChallengeClick(System.Action iClickAction)
    {
        mPVPStartCallBack = iClickAction;
    }

    /// <summary>
    /// Assigning replaces any earlier action, and OnEscKeyCalled is then appended. After a defense
    /// team is saved, the caller's action runs first and the view then closes.
    /// </summary>
    public void OnPvPTeamChangeEvent(System.Action iOnSendBattleDataAction)
    {
        m_OnSendBattleDataAction = iOnSendBattleDataAction;
        m_OnSendBattleDataAction += OnEscKeyCalled;
    }

    /// <summary>
    /// Blocked with a hint during auto-fight. Otherwise the view saves any change, clears models,
    /// dismisses and destroys itself. A failed save stops the chain, so the view stays open.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        if (Singleton<StageModule>.Ins.IsNeedAutoFight)
        {
            Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_autobattle_tip));
            return;
        }
        OnCloseSetting(() =>
        {
            OnUIDismiss(() => DesrtoyUIView_MySelf());
        });
    }

    /// <summary>
    /// Clearing the models waits for the save gate, so a failed save also leaves the scene models
    /// in place.
    /// </summary>
    void OnCloseSetting(System.Action iAction_CloseType)
    {
        OnChangeTeamBFCallBack(() =>
        {
            OnClearModel(iAction_CloseType);
        });
    }
    /// <summary>
    /// Any message closes the view through OnDestroyEditTeamView; the arguments are not read.
    /// </summary>
    public override void OnUIMessage(params object[] iObject)
    {
        Debug.Log("Team_OnUIMessage");
        OnDestroyEditTeamView();
    }

    /// <summary>
    /// Skips the save gate: models are cleared and the object destroyed even when edits are
    /// unsaved.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        OnClearModel(() => Destroy(gameObject));
    }

    /// <summary>
    /// iObjects[0] must be an eEditTeamType. This must run before Start, which closes the view when
    /// the type is still None. The advice-element group is shown only for section battles.
    /// </summary>
    public override void OnCreateUISend(params object[] iObjects)
    {
        m_IsNowTeamType = (eEditTeamType)iObjects[0];
        GetGO("Group_AdviceElement").SetActive(IsSectionBattle());
        if (GetGO("Group_AdviceElement").activeSelf)
        {
            SetIcon_AdviceElement("Benefit", Singleton<StageModule>.Ins.nowSection.beneficial);
            SetIcon_AdviceElement("UnBenefit", Singleton<StageModule>.Ins.nowSection.adverse);
        }
    }

    /// <summary>
    /// The named group is hidden when the section gives no element. Otherwise its
    /// battleelement_Root child shows the element's icon.
    /// </summary>
    void SetIcon_AdviceElement(string iName_GO, RoleElementData iElementSetting)
    {

        GetGO(iName_GO).SetActive(iElementSetting != null);
        if (GetGO(iName_GO).activeSelf)
        {
            GetGO(iName_GO).transform.Find("battleelement_Root").GetorAddComponent<SimpleIcon>().SetIcon(iElementSetting.elementAssetId);
        }
    }
    #endregion
}
