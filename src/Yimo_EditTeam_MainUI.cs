/*
 * Drives a team-editing screen for a boss-part battle: a scrolling list of owned roles, tapped to
 * add or remove them from the active team, and 3D models placed at slot points with a 2D HUD for
 * each slot. OnCreateUISend must set the team type before Start, which loads the map and, a few
 * frames later, wires the list, render camera and HUDs through the base class's InitTeamEditGO and
 * Init_RTCameraAndHUD. A tap runs SetRoleBtnLogic, which writes a padded serial array into the
 * team and then rebuilds the models: displayed ones are parked in RoleModelPool, and each slot
 * takes its model from the pool or creates a new one. TeamHasChange marks unsaved edits; leaving
 * or starting the battle first sends a set-team packet and continues only when the server accepts
 * it.
 */
using com.teldatia.game.protobuf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Yimo_EditTeam_MainUI : EditTeamUIView_Base {

    #region GameObject區域

    /// <summary>
    /// Roles shown in the list, kept in the current sort order so SortChangeClick can re-sort this
    /// same list.
    /// </summary>
    private List<RoleMain> mSeqRoleMain = new List<RoleMain>(); //編組序列化用的List
    /// <summary>
    /// Models now standing at the slot points, keyed by role serial ID. Clear3DModel empties it
    /// into RoleModelPool before each rebuild, and Set2DHUDInfo compares its count with
    /// m_3DModelChangeCount to tell when every slot is filled.
    /// </summary>
    private Dictionary<int, GameObject> m_Role_Model = new Dictionary<int, GameObject>();

    /// <summary>
    /// Shown only while the boss activity is open, with YimoActivity.RestrainDesc as the text of
    /// mText_Activity.
    /// </summary>
    GameObject mGo_ActivityDesc;
    Text mText_Activity;

    /// <summary>
    /// 製作角色的根節點
    /// </summary>
    private GameObject m_RoleModelParent;

    /// <summary>
    /// 所以模型的點位
    /// </summary>
    private GameObject[] m_RoleModelLocationList;

    /// <summary>
    /// Maps a slot index to the HUD drawn over that slot's model; filled by Init2D_HUD and read by
    /// slot index in Set2DHUDInfo.
    /// </summary>
    private Dictionary<int, BaseHero2DMember> m2D_HeroList = new Dictionary<int, BaseHero2DMember>();

    #endregion GameObject區域

    #region 編組隊伍

    /// <summary>
    /// 隊伍儲存的List
    /// </summary>
    private List<int> NowUseTeamSeriaID = new List<int>();

    /// <summary>
    /// Set by each add or remove tap and by auto-team; while true, leaving or starting sends
    /// SetTeamPacket first. Only a successful reply clears it.
    /// </summary>
    bool TeamHasChange; //編組是否有異動

    #endregion 編組隊伍

    #region 模型

    /// <summary>
    /// 生成與銷毀的角色模型資料
    /// </summary>
    private Dictionary<int, GameObject> RoleModelPool = new Dictionary<int, GameObject>();

    /// <summary>
    /// 存入3D模型根節點
    /// </summary>
    private GameObject m_Home_hero;

    /// <summary>
    /// 防止連續點擊用
    /// </summary>
    private bool NotDoubleClick;

    /// <summary>
    /// 回池用的物件節點
    /// </summary>
    private GameObject ModelPool;

    #endregion 模型

    #region 隊伍改變回呼

    /// <summary>
    /// Continuation run by OnSetTeamRes only on error code 0, so a rejected save stops the exit or
    /// battle start that was waiting on it.
    /// </summary>
    private Action mSendTeamChangeCallBack;
    /// <summary>
    /// False for exit saves and true for the battle-start save; OnSetTeamRes reads it when deciding
    /// on the loading overlay.
    /// </summary>
    private bool mSendTeamChangeCallBackNeedLoading;

    #endregion 隊伍改變回呼

    #region 一組隊伍斬與吧猛西

    /// <summary>
    /// 3D模型修改次數
    /// </summary>
    private int m_3DModelChangeCount;

    /// <summary>
    /// The list the scroll cells were last bound to; SetRoleBtnLogic searches it for the tapped
    /// serial to find that role's cell.
    /// </summary>
    List<RoleMain> mTempCacheRoleMain = new List<RoleMain>();

    /// <summary>
    /// Set by the home button so the exit path goes straight home instead of dismissing this view.
    /// </summary>
    private bool mNeedDestroyUI = false;

    /// <summary>
    /// Set true by the start button; OnUpdateUI only rebuilds or hides the scene while it is true,
    /// then resets it.
    /// </summary>
    private bool StopUpdateUI = false;

    /// <summary>
    /// Set on the first completed exit; a later exit then only goes home if asked, skipping the
    /// scene and dismiss steps.
    /// </summary>
    private bool mIsClearModel;

    /// <summary>
    /// Role info IDs marked as recommended; a cell is flagged only when its role's info ID is in
    /// this list.
    /// </summary>
    private List<int> mRecommandHeroInfoID = new List<int>();

    /// <summary>
    /// Stays true until OnDestroyEditTeamView; decides whether OnUpdateUI re-shows and rebuilds the
    /// models or hides them.
    /// </summary>
    private bool IsNotAddModel = true;

    #endregion 一組隊伍斬與吧猛西

    /// <summary>
    /// Team type given by OnCreateUISend; picks which TeamModule team (PVP defense, WuDou PVP
    /// defense, or the in-use PVE team) the list reads and edits.
    /// </summary>
    private eEditTeamType m_IsNowTeamType = eEditTeamType.None;

    /// <summary>
    /// 發包用
    /// </summary>
    private void SendSetTeamPacket(Action iCallBack = null)
    {
        // Reads the member IDs and type of the in-use PVE team, whatever m_IsNowTeamType is.
        List<int> serials = new List<int>();
        int teamID = 0;
        serials.AddRange(System.Linq.Enumerable.ToList(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMemberID()));
        teamID = (int)Singleton<TeamModule>.Ins.GetPVE_InUseTeam().teamType;

        // An empty ID list sends nothing and only shows the not-empty dialog, so iCallBack never
        // runs and the waiting exit or start does not continue.
        if (serials.Count != 0)
        {
            // Blocking overlay stays up until OnSetTeamRes hides it.
            Singleton<LoadingViewModule>.Ins.Loading(true);

            var packet = new SetTeamPacket() { teamID = teamID };
            packet.roleSid.AddRange(serials);

            //宣告回呼
            mSendTeamChangeCallBack = iCallBack;
            // The callback is kept in a field because the reply arrives later in OnSetTeamRes; a
            // second send before that reply replaces it.
            Singleton<NetWorkModule>.Ins.SendPacket(packet, OnSetTeamRes);
        }
        else
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.Team.team_not_null));
        }
    }

    /// <summary>
    /// 當設置隊伍封包回傳後
    /// </summary>
    /// <param name="_iRootPacket"></param>
    private void OnSetTeamRes(RootPacket _iRootPacket)
    {
        Singleton<LoadingViewModule>.Ins.Loading(false);
        // Error code 0 is success; -1 to -4 each show a system dialog with a matching team text
        // and leave TeamHasChange set; any other code only hides the overlay.
        switch (_iRootPacket.SetTeamRes.errorCode)
        {
            case 0:
                // Success clears the change flag and takes a new snapshot of the saved IDs before
                // the continuation runs, so an exit triggered inside it sends nothing more.
                SetTeamChangeBool(false);
                //將資料存入
                NowUseTeamSeriaID.Clear();
                NowUseTeamSeriaID.AddRange(System.Linq.Enumerable.ToList(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMemberID()));
                if (mSendTeamChangeCallBack != null)
                {
                    mSendTeamChangeCallBack();
                }
                break;

            case -1:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.Team.team_countError));
                break;

            case -2:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.Team.role_not_contain));
                break;

            case -3:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.Team.team_not_null));
                break;

            case -4:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.Team.not_team_number));
                break;
        }

        if (m_IsNowTeamType != eEditTeamType.PVP_DEF)
        {
            if (!mSendTeamChangeCallBackNeedLoading)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
            else
            {
                if (_iRootPacket.SetTeamRes.errorCode != 0)
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                }
            }
        }
    }

    /// <summary>
    /// 設定改變
    /// </summary>
    /// <param name="ibool"></param>
    private void SetTeamChangeBool(bool ibool)
    {
        TeamHasChange = ibool;
    }

    /// <summary>
    /// Click target of each slot HUD. The bool is not read and SetRoleBtnLogic decides by
    /// membership; as the slot's role is in the team, that removes it, or refuses if it is the last
    /// member. A serial of -1 is ignored.
    /// </summary>
    private void SetModelBtnClickStatic(bool ibool, int iRoleSID)
    {
        if (iRoleSID != -1)
            SetRoleBtnLogic(false, iRoleSID);
    }

    /// <summary>
    /// Copy of the team selected by m_IsNowTeamType; callers skip its null entries.
    /// </summary>
    private List<RoleMain> GetNowUseTeam()
    {
        List<RoleMain> team = new List<RoleMain>();
        if (m_IsNowTeamType == eEditTeamType.PVP_DEF)
        {
            team = System.Linq.Enumerable.ToList(Singleton<TeamModule>.Ins.GetPVPTeam().GetAllMember());
        }
        else if (m_IsNowTeamType == eEditTeamType.WuDouPVP_DEF)
        {
            team = System.Linq.Enumerable.ToList(Singleton<TeamModule>.Ins.GetWuDouPvPTeam().GetAllMember());
        }
        else
        {
            team = System.Linq.Enumerable.ToList(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
        }

        return team;
    }

    /// <summary>
    /// 當使用者在3D模型上按下後的模組改變Info
    /// </summary>
    /// <param name="iChangeRole"></param>
    private void OnSequenceRoleLocation(bool iInOrOut, RoleMain iChangeRole)
    {
        // Builds a new full-length serial array, writes it into the team of the current type, then
        // rebuilds the models from that team.
        List<RoleMain> team = GetNowUseTeam();
        List<int> newTeam = new List<int>();
        if (iInOrOut)
        {
            List<RoleMain> roleList= new List<RoleMain>();
            foreach (var r in team)
            {
                if (r != null)
                {
                    roleList.Add(r);
                }
            }
            // Add path: the tapped role is appended to the non-null members and the whole list is
            // re-sorted by TeamModule.SortTeamPos, so slot order comes from the sort, not from tap
            // order.
            roleList.Add(iChangeRole);
            if(roleList.Count > 1)
                roleList = Singleton<TeamModule>.Ins.SortTeamPos(roleList);

            foreach (var r in roleList )
            {
                    newTeam.Add(r.serialID);
            }

            // Pads with -1 up to ROLE_COUNT_IN_PVE_TEAM; e.g. three members with two free slots
            // become [a, b, c, -1, -1]. SetRoleBtnLogic only adds when the team has a free slot.
            if (newTeam.Count != RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
            {
                int count = RPS_Const.ROLE_COUNT_IN_PVE_TEAM - newTeam.Count;
                for (int i = 0; i < count; i++)
                {
                    newTeam.Add(-1);
                }
            }
        }
        else
        {
            List<RoleMain> roles = new List<RoleMain>();
            foreach (var r in team)
            {
                if (r != null)
                {
                    roles.Add(r);
                }
            }
            // Remove path sorts with RoleMainModule.GetSortPosForTeam and then drops the tapped
            // serial, so the rest close up toward the front and -1 fills the tail.
            if (roles.Count >1)
                roles = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(roles);

            foreach (var r in roles )
            {
                if (r != null)
                {
                    if (r.serialID != iChangeRole.serialID)
                        newTeam.Add(r.serialID);
                }
            }
            int count = RPS_Const.ROLE_COUNT_IN_PVE_TEAM - newTeam.Count;
            for (int i = 0; i < count; i++)
            {
                newTeam.Add(-1);
            }
        }

        // Each team type receives an array padded to the PVE slot count.
        if (m_IsNowTeamType == eEditTeamType.PVP_DEF)
        {
            Singleton<TeamModule>.Ins.GetPVPTeam().SetTeamMembers(newTeam.ToArray());
            SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVPTeam().GetAllMember());
        }
        else if (m_IsNowTeamType == eEditTeamType.WuDouPVP_DEF)
        {
            Singleton<TeamModule>.Ins.GetWuDouPvPTeam().SetTeamMembers(newTeam.ToArray());
            SetRoleModelInfo(Singleton<TeamModule>.Ins.GetWuDouPvPTeam().GetAllMember());
        }
        else
        {
            Singleton<TeamModule>.Ins.GetPVE_InUseTeam().SetTeamMembers(newTeam.ToArray());
            SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
        }
    }

    /// <summary>
    /// 3D模型設置(根節點)
    /// </summary>
    /// <param name="iTeamRoleMain"></param>
    private void SetRoleModelInfo(RoleMain[] iTeamRoleMain)
    {

        // Runs synchronously up to Clear3DModel's yield, so old models are pooled and new ones
        // requested within this call.
        StartCoroutine(Clear3DModel(iTeamRoleMain));
    }

    private void NewSet3DModelInfo(RoleMain[] iTeamRoleMain)
    {
        // All HUDs are hidden first; slots with no role are not touched again and keep their HUD
        // hidden.
        foreach (BaseHero2DMember hUD in m2D_HeroList.Values)
        {
            if (hUD != null)
            {
                hUD.HUD.enabled = false;
                hUD.Hero2DMainRoot.SetActive(false);
            }
        }
        // The expected model count is set before any creation starts: a pooled model is placed
        // synchronously inside StartCoroutine, and Set2DHUDInfo would otherwise see the count
        // reached after the first model and release the click lock early.
        m_3DModelChangeCount = 0;
        for (int i = 0; i < iTeamRoleMain.Length; i++)
        {
            if (iTeamRoleMain[i] != null)
            {
                m_3DModelChangeCount++;
            }
        }
        for (int i = 0; i < iTeamRoleMain.Length; i++)
        {
            if (iTeamRoleMain[i] != null)
            {
                // The array index i is the slot: it picks the location point and the HUD in
                // Set2DHUDInfo.
                StartCoroutine(OnCreate3DModel(i, iTeamRoleMain[i]));
            }
        }
    }

    IEnumerator Clear3DModel(RoleMain[] iTeamRoleMain)
    {
        if (m_Role_Model.Count != 0)
        {
            // Each displayed model is parked in the pool under its serial, so roles that stay in
            // the team reuse the same GameObject in the rebuild.
            foreach (KeyValuePair<int, GameObject> ModelCache in m_Role_Model)
            {
                AddRoleToPool(ModelCache.Key, ModelCache.Value);
            }
        }
        m_Role_Model.Clear();
        NewSet3DModelInfo(iTeamRoleMain);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 解除雙擊鎖定
    /// </summary>
    private void StopDoubleClick()
    {
        // Ends the lock taken by SetRoleBtnLogic: removes the transparent overlay and accepts taps
        // again.
        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        m_3DModelChangeCount = 0;
        NotDoubleClick = false;
    }

    /// <summary>
    /// 3D模型設置(生成)
    /// </summary>
    /// <param name="iIndex"></param>
    /// <param name="iRoleMain"></param>
    /// <returns></returns>
    private IEnumerator OnCreate3DModel(int iIndex, RoleMain iRoleMain)
    {
        //資源池有的話, 取出放置
        if (GetModelInPool(iRoleMain.serialID))
        {
            // A pooled model is taken out of the pool (its entry removed) and placed at once.
            Set2DHUDInfo(GetModel(iRoleMain.serialID), iIndex, iRoleMain);
        }
        //池內無則重新入池
        else
        {
            // Otherwise the creator builds the model from RoleModelID and StarLv and places it in
            // its callback, so m_Role_Model may fill over later frames and the lock lifts only
            // when the last model arrives.
            Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(iRoleMain.RoleModelID, iRoleMain.StarLv, (GameObject iGO) =>
            {
                Set2DHUDInfo(iGO, iIndex, iRoleMain);
            });
        }
        yield return null;
    }

    private void Set2DHUDInfo(GameObject iGO, int iIndex, RoleMain iRoleMain)
    {
        // Reparents the model under the slot's location point; m_Role_Model.Add throws if the same
        // serial is already displayed.
        Utility.AddChild(iGO, m_RoleModelLocationList[iIndex], false);
        m_Role_Model.Add(iRoleMain.serialID, iGO);
        BaseHero2DMember iBaseHeroMeberData;
        if (m2D_HeroList.TryGetValue(iIndex, out iBaseHeroMeberData))
        {
            iBaseHeroMeberData.SetUIInfo(iRoleMain);
            iBaseHeroMeberData.SetHUDFollow(iGO);
            // The HUD root keeps one BtnClickEvent, reused and rebound to the new serial on each
            // rebuild.
            if (iBaseHeroMeberData.Hero2DMainRoot.GetComponent<BtnClickEvent>() == null)
            {
                iBaseHeroMeberData.Hero2DMainRoot.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iRoleMain.serialID, SetModelBtnClickStatic, "-1");
            }
            else
            {
                iBaseHeroMeberData.Hero2DMainRoot.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iRoleMain.serialID, SetModelBtnClickStatic, "-1");
            }
        }
        // Lifts the lock only when all expected models are placed and a tap had set it; rebuilds
        // from other paths leave NotDoubleClick as it is.
        if (m_Role_Model.Count == m_3DModelChangeCount && NotDoubleClick)
        {
            StopDoubleClick();
        }
    }

    /// <summary>
    /// 設置UI資訊(根節點)
    /// </summary>
    /// <param name="iRoleMainList"></param>
    private void SetRoleTeamInfo(List<RoleMain> iRoleMainList = null)
    {
        List<RoleMain> TempRoleMain = new List<RoleMain>();
        // A null argument means all owned roles; a given list is copied first.
        if (iRoleMainList == null)
        {
            TempRoleMain = Singleton<RoleMainModule>.Ins.GetAllRole();
        }
        else
        {
            TempRoleMain = new List<RoleMain>(iRoleMainList);
        }
        mSeqRoleMain = TempRoleMain;
        // Sorted by the base class's current NowCondition and NowOrder.
        mSeqRoleMain = Singleton<RoleMainModule>.Ins.GetRoleMainOnlyOrder(mSeqRoleMain, NowCondition, NowOrder);

        SetRoleIconList(TempRoleMain);
    }

    /// <summary>
    /// 設置英雄列表(內部節點)
    /// </summary>
    /// <param name="iRolemainlist"></param>
    private void SetRoleIconList(List<RoleMain> iRolemainlist)
    {
        if (mSeqRoleMain == null)
        {
            return;
        }
        // Cache read by the cell callback below and by SetRoleBtnLogic to map a serial to its cell
        // index.
        mTempCacheRoleMain = iRolemainlist;
        int iFixIndex = 0;
        // During one tutorial step with the PVE type, the index of the tutorial role (last match
        // in the list) is passed as iFixIndex to AddMyHeroContentForLoop; otherwise 0 is passed.
        if (Singleton<TeachingModule>.Ins.GetTeachingStatus() && Singleton<TeachingModule>.Ins.GetCurrentTeachingID() == 890000002 && m_IsNowTeamType == eEditTeamType.PVE)
        {
            int roleID = GetOtherSettingValue(eOtherSettings.Tutorial_Use_Role_1);
            for (int i = 0; i < mTempCacheRoleMain.Count; i++)
            {
                if (mTempCacheRoleMain[i].RoleInfoID == roleID)
                {
                    iFixIndex = i;
                }
            }
        }

        AddMyHeroContentForLoop(iRolemainlist,
            (iTrans, iNum) =>
            {
                // Skips callbacks for cell indices beyond the list.
                if (iNum >= iRolemainlist.Count)
                    return;
                RoleMain TeamMember = mTempCacheRoleMain[iNum];
                GameObject[] iColletGO = GetGOs(iTrans, EnumToStringArray<eInfoContent>());
                MyHeroMember m = iTrans.gameObject.GetorAddComponent<MyHeroMember>();
                m.RoleMain = TeamMember;
                m.FatherGo = iTrans.gameObject;
                m.InfoContents = iColletGO;
                m.FightPower = BattleValueInterFace.GetRolesPower(TeamMember);

                // The tutorial role's button carries the tag "26_04" instead of "-1"; both route
                // taps to SetRoleBtnLogic with the role's serial.
                if (TeamMember.RoleInfoID == GetOtherSettingValue(eOtherSettings.Tutorial_Use_Role_1))
                {
                    m.InfoContents[0].GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(TeamMember.serialID, SetRoleBtnLogic,"26_04");
                }
                else
                {
                    m.InfoContents[0].GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(TeamMember.serialID, SetRoleBtnLogic, "-1");
                }
                m.FatherGo.SetActive(true);

                // Membership highlight is read from the live team each time a cell is bound, so
                // cells scrolled back into view show the current state.
                SetRolePosForUI(m);

                bool isRecommandHero = false;
                if (mRecommandHeroInfoID != null
                    && mRecommandHeroInfoID.Count > 0
                    && mRecommandHeroInfoID.Contains(TeamMember.RoleInfoID))
                {
                    isRecommandHero = true;
                }
                SetInfoContent(m, SetRoleBtnLogic, isRecommandHero);
            }, 
            iFixIndex);
    }

    /// <summary>
    /// 依據現有隊伍設置角色UI狀態
    /// </summary>
    private void SetRolePosForUI(MyHeroMember iMyHeroUI)
    {
        // Compares by serial ID against the team of the current type; team status and selection
        // are always set to the same value.
        if (iMyHeroUI == null || iMyHeroUI.RoleMain == null)
            return;
        List<RoleMain> team = new List<RoleMain>(); ;
        if (m_IsNowTeamType == eEditTeamType.PVP_DEF)
        {
            team.AddRange(Singleton<TeamModule>.Ins.GetPVPTeam().GetAllMember());
        }
        else if (m_IsNowTeamType == eEditTeamType.WuDouPVP_DEF)
        {
            team.AddRange(Singleton<TeamModule>.Ins.GetWuDouPvPTeam().GetAllMember());
        }
        else
        {
            team.AddRange(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
        }
        bool IsInTeam = false;
        foreach (RoleMain r in team)
        {
            if (r != null && r.serialID == iMyHeroUI.RoleMain.serialID)
            {
                IsInTeam = true;
                break;
            }
        }
        iMyHeroUI.SetTeamStatus(IsInTeam);
        iMyHeroUI.SetIsSelect(IsInTeam);
    }

    /// <summary>
    /// 修改隊伍人員
    /// </summary>
    /// <param name="ibool"></param>
    /// <param name="iID">角色序號</param>
    private void SetRoleBtnLogic(bool ibool, int iID)
    {
        // Lock first: the overlay and NotDoubleClick stay until Set2DHUDInfo sees every model of
        // the rebuild placed; the refusal paths below hide the overlay themselves.
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
        NotDoubleClick = true;
        SetTeamChangeBool(true);
        RoleMain iRoleMain = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(iID);

        List<RoleMain> iCurrentTeam = new List<RoleMain>();

        // Non-null members of the current team type, used only for the size checks below.
        if (m_IsNowTeamType == eEditTeamType.PVP_DEF)
        {
            foreach (RoleMain r in Singleton<TeamModule>.Ins.GetPVPTeam().GetAllMember())
            {
                if (r != null)
                {
                    iCurrentTeam.Add(r);
                }
            }
        }
        else if (m_IsNowTeamType == eEditTeamType.WuDouPVP_DEF)
        {
            foreach (RoleMain r in Singleton<TeamModule>.Ins.GetWuDouPvPTeam().GetAllMember())
            {
                if (r != null)
                {
                    iCurrentTeam.Add(r);
                }
            }
        }
        else
        {
            foreach (RoleMain r in Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember())
            {
                if (r != null)
                {
                    iCurrentTeam.Add(r);
                }
            }
        }
        int dataIndex = -1;
        // Finds the tapped role's position in the bound list; it stays -1 when absent, which
        // leaves heroMember null.
        for (int i = 0; i < mTempCacheRoleMain.Count; i++)
        {
            if (mTempCacheRoleMain[i] != null && mTempCacheRoleMain[i].serialID == iID)
            {
                dataIndex = i;
                break;
            }
        }
        bool iWillchangeAction = false;
        
        // A role already in the team is removed, any other is added.
        List<RoleMain> team = GetNowUseTeam();
        if (team != null)
        {
            foreach (RoleMain t in team)
            {
                if (t != null && t.serialID == iID)
                {
                    iWillchangeAction = true;
                    break;
                }
            }
        }

        ScrollObjectOnScreen scroll = null;
        MyHeroMember heroMember = null;
        if (dataIndex >= 0)
        {
            // Only a cell currently on screen returns an object; without one only the team and
            // models change, and the cell catches up on its next bind through SetRolePosForUI.
            scroll = TeamLoopScroll.GetDataIndexObject(dataIndex);
            heroMember = null;
            if (scroll != null && scroll.objectTransform != null)
            {
                heroMember = scroll.objectTransform.gameObject.GetComponent<MyHeroMember>();
            }
        }

        if (iWillchangeAction == true)
        {
            // Removing the last member is refused with the not-empty dialog, so this path never
            // empties the team.
            if (iCurrentTeam.Count == 1)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system),
                   GetGameText(eGameText.UIPhrase.Team.team_not_null),
                   () => 
                   {
                       StopUpdateUI = false;
                   });
                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            }
            else
            {
                if (heroMember != null)
                {
                    heroMember.SetTeamStatus(false);
                    heroMember.SetIsSelect(false);
                }
                OnSequenceRoleLocation(false, iRoleMain);
            }
        }
        else
        {
            // Adding needs a free slot; with ROLE_COUNT_IN_PVE_TEAM members it shows the team-full
            // dialog instead.
            if (iCurrentTeam.Count < RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
            {
                if (heroMember != null)
                {
                    heroMember.SetTeamStatus(true);
                    heroMember.SetIsSelect(true);
                }
                OnSequenceRoleLocation(true, iRoleMain);
            }
            else
            {
                StopUpdateUI = false;
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.Team.TeamFull));
                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            }
        }
    }

    private void OnClearModel(Action iCallBack = null)
    {
        // Hides the team model root and destroys the render-camera object held in
        // StageModule.EdetorGO before the callback; the slot points, and the models placed under
        // them, are children of that object and go with it.
        if (m_RoleModelParent != null)
            m_RoleModelParent.SetActive(false);

        Destroy(Singleton<StageModule>.Ins.EdetorGO);
        if (iCallBack != null)
            iCallBack();
    }

    private IEnumerator DeleteRoleModel(Action iCallBack = null)
    {
        if (m_Role_Model.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> ModelCache in m_Role_Model)
            {
                AddRoleToPool(ModelCache.Key, ModelCache.Value);
            }
            m_Role_Model.Clear();
        }

        if (iCallBack != null)
            iCallBack();

        yield return new WaitForEndOfFrame();
    }

    #region 生成角色與物件池邏輯

    /// <summary>
    /// Parks a model under the ModelPool node keyed by serial; a serial already pooled logs an
    /// error and leaves the second model where it is.
    /// </summary>
    private void AddRoleToPool(int iSID, GameObject iModelGO)
    {
        if (RoleModelPool.ContainsKey(iSID))
        {
            Debug.LogError("該角色已建立在池中!,請檢查是否重覆建立");
            return;
        }
        RoleModelPool.Add(iSID, iModelGO);
        Utility.AddChild(iModelGO, ModelPool, false);
    }

    private bool GetModelInPool(int iSID)
    {
        return RoleModelPool.ContainsKey(iSID);
    }

    /// <summary>
    /// Destroys each pooled model and empties the pool; Unity's null check skips ones already
    /// destroyed elsewhere.
    /// </summary>
    private void ClearAllModelInPool()
    {
        foreach (KeyValuePair<int, GameObject> kep in RoleModelPool)
        {
            if (kep.Value != null)
            {
                Destroy(kep.Value);
            }
        }
        RoleModelPool.Clear();
    }

    /// <summary>
    /// Takes a model out of the pool, removing its entry; a missing serial logs an error and
    /// returns a new empty GameObject so the caller still has something to place.
    /// </summary>
    private GameObject GetModel(int iSID)
    {
        if (RoleModelPool.ContainsKey(iSID))
        {
            GameObject iModelGO = RoleModelPool[iSID];
            RoleModelPool.Remove(iSID);
            return iModelGO;
        }
        else
        {
            Debug.LogError("該角色不在池中,請檢查建立順序");
            return new GameObject();
        }
    }

    #endregion 生成角色與物件池邏輯

    #region UIView覆寫

    #region 原廠

    private void Awake()
    {
        mNeedDestroyUI = false;
        mIsClearModel = false;
        ModelPool = GetGO("Root_ModelPool");
        mGo_ActivityDesc = GetGO(transform, "Go_ActivityDesc");
        mText_Activity = GetGO(transform, "Text_Activity").GetComponent<Text>();
        if (Singleton<YimoBattleModule>.Ins.YimoActivity.IsOpen)
        {
            mGo_ActivityDesc.SetActive(true);
            mText_Activity.text = Singleton<YimoBattleModule>.Ins.YimoActivity.RestrainDesc;
        }
        else
        {
            mGo_ActivityDesc.SetActive(false);
        }

        // Snapshot of the saved team IDs; OnSetTeamRes refreshes it after each successful save.
        NowUseTeamSeriaID.AddRange(System.Linq.Enumerable.ToList(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMemberID()));

        GameObject BackButton = CreateReturnButton_AndAutoAddParent();
        BackButton.AddComponent<ReturnBtnScript>();
        BackButton.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.Team);
        BackButton.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled);
        //回到首頁功能按鈕
        GameObject iGOHomeBtn = CreateHomeButton_AndAutoAddParent();
        // Home takes the same exit path as back with mNeedDestroyUI set, so the save and clean-up
        // still run before going home; blocked while auto-fight is on.
        iGOHomeBtn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            if (Singleton<StageModule>.Ins.IsNeedAutoFight)
            {
                Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_autobattle_tip));
                return;
            }
            mNeedDestroyUI = true;
            OnEscKeyCalled();
        };
    }

    /// <summary>
    /// Save gate in front of the exit path: unsaved edits are sent first and iCallBack runs only
    /// after a successful reply; with no edits it runs at once.
    /// </summary>
    private void OnChangeTeamBFCallBack(Action iCallBack)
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

    private void SetEditTeamType(eEditTeamType iUseTeamType)
    {
        // Fills the role list from all owned roles and shows the models of the in-use PVE team.
        SetRoleTeamInfo();
        SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
    }

    /// <summary>
    /// Slot index i maps to iHero2D[i]; the array needs at least ROLE_COUNT_IN_PVE_TEAM entries or
    /// indexing throws.
    /// </summary>
    private void Init2D_HUD(BaseHero2DMember[] iHero2D)
    {
        m2D_HeroList = new Dictionary<int, BaseHero2DMember>();
        for (int i = 0; i < RPS_Const.ROLE_COUNT_IN_PVE_TEAM; i++)
        {
            BaseHero2DMember iBaseHeroMeberData = new BaseHero2DMember();
            iBaseHeroMeberData = new BaseHero2DMember();
            iBaseHeroMeberData = iHero2D[i];
            m2D_HeroList.Add(i, iBaseHeroMeberData);
        }
    }

    private void Start()
    {
        // Needs OnCreateUISend first; with type None it logs an error and starts the exit path.
        if (m_IsNowTeamType == eEditTeamType.None)
        {
            Debug.LogError("開啟編輯隊伍PreFab需先帶入eUseTeamType,目前未設定eUseTeamType");
            OnEscKeyCalled();
        }

        // Loads the map for the current boss part as a Yimo battle; the editor is opened in its
        // callback.
        InitMapGo(Singleton<YimoBattleModule>.Ins.NowBossPartData.PartData.partID, eBattleType.YiMoBattle, () =>
        {
            InieTeamEdit(eEditTeamType.Yimo);
        });
    }

    private void InieTeamEdit(eEditTeamType iType)
    {
        StartCoroutine(DelayOpenTeamRoot(iType));
    }

    private IEnumerator DelayOpenTeamRoot(eEditTeamType iType)
    {
        // Waits three frames before looking up the scene objects.
        yield return null;
        yield return null;
        yield return null;
        // With a home background scene, the team_hero root under the scene's StartBattle object is
        // shown and home_hero hidden; OnEscKeyCalled shows home_hero again for the ROLE type.
        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
        {
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
            StartBattle iStartBattle = FindObjectOfType<StartBattle>();
            m_RoleModelParent = GetGO(iStartBattle.transform, "team_hero");
            m_Home_hero = GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "home_hero");
            m_Home_hero.SetActive(false);
            m_RoleModelParent.SetActive(true);
        }
        GameObject _RoleHUD_Root = GetGO(this.transform, "Root_HUD");
        // The base class builds the editor and receives the sort, filter, start, refresh and
        // auto-team handlers; the render camera and HUDs arrive in a nested callback.
        InitTeamEditGO(() =>
        {
            Init_RTCameraAndHUD(_RoleHUD_Root, (GameObject iRTCamera, BaseHero2DMember[] iHUDs) =>
            {
                // Without a render camera the setup stops here and UIInitEnd is not called.
                if (iRTCamera == null)
                    return;
                Singleton<StageModule>.Ins.EdetorGO = iRTCamera;
                // Slot points are looked up under the camera object by the names from
                // EnumToStringArray<eRT_HeroPos>(), so slot index follows that order.
                m_RoleModelLocationList = GetGOs(Singleton<StageModule>.Ins.EdetorGO.transform, EnumToStringArray<eRT_HeroPos>());
                Init2D_HUD(iHUDs);
                //公用GLobal設定
                Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);
                SetEditTeamType(m_IsNowTeamType);
                UIInitEnd();
            });
        },
        iType, SortChangeClick, FilterChangeClick, StartBtnClick, SetRoleTeamInfo, null,
        GetTop5RoleMain);

    }

    private void SortChangeClick()
    {
        StopUpdateUI = false;
        // Re-sorts the list already shown, so the current filter is kept.
        mSeqRoleMain = Singleton<RoleMainModule>.Ins.GetRoleMainOnlyOrder(mSeqRoleMain, NowCondition, NowOrder);
        SetRoleTeamInfo(mSeqRoleMain);
    }

    private void FilterChangeClick()
    {
        StopUpdateUI = false;
        // Filters from all owned roles; the result comes back through the callback and replaces
        // the list.
        Singleton<RoleMainModule>.Ins.GetRoleSequenceUIView(Singleton<RoleMainModule>.Ins.GetAllRole(),
           (List<RoleMain> iRoleMainList) =>
           {
               SetRoleTeamInfo(iRoleMainList);
           }, NowCondition, NowOrder);
    }

    private void StartBtnClick()
    {
        // The flag lets OnUpdateUI rebuild or hide the scene when this view is updated again; the
        // battle request goes out only after any pending save succeeds.
        StopUpdateUI = true;
        if (TeamHasChange)
        {
            mSendTeamChangeCallBackNeedLoading = true;
            SendSetTeamPacket(() =>
            {
                YIMO_StartClick();
                Singleton<YimoBattleModule>.Ins.isNeedUpdateStatePacket = true;
            });
        }
        else
        {
            YIMO_StartClick();
            Singleton<YimoBattleModule>.Ins.isNeedUpdateStatePacket = true;
        }
    }

    private void YIMO_StartClick()
    {
        // Shows the tip overlay, requests the battle for the current boss part, and on the reply
        // destroys this view directly, without OnEscKeyCalled.
        Singleton<LoadingViewModule>.Ins.TipLoading(true);
        YimoBossPartMember bossData = Singleton<YimoBattleModule>.Ins.NowBossPartData;
        Singleton<YimoBattleModule>.Ins.Send_YimoBattleRequest(bossData.PartData.partID, () =>
        {
            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>() { typeof(Yimo_EditTeam_MainUI) });
        });
    }

    /// <summary>
    /// Auto-team, also runnable from the Unity inspector's context menu: takes roles from the
    /// GetTop5RoleMain(List) overload, sorts them into slot order, pads with -1, writes them into
    /// the in-use PVE team and redraws list and models.
    /// </summary>
    [ContextMenu("自動組隊")]
    public void GetTop5RoleMain()
    {
        SetTeamChangeBool(true);

        List<RoleMain> TempRoleMain = new List<RoleMain>();
        TempRoleMain = Singleton<RoleMainModule>.Ins.GetAllRole();
        List<RoleMain> iTopRoleMain = GetTop5RoleMain(TempRoleMain);
        List<int> Temp = new List<int>();
        // Pooled models are destroyed first; models still on display are parked again by
        // Clear3DModel and reused if their role is picked.
        ClearAllModelInPool();
        if (iTopRoleMain.Count > 1)
        {
            iTopRoleMain = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(iTopRoleMain);
        }
        foreach (RoleMain r in iTopRoleMain)
        {
            if (r != null)
            {
                Temp.Add(r.serialID);
            }
        }
        int count = RPS_Const.ROLE_COUNT_IN_PVE_TEAM - Temp.Count;
        for (int i = 0; i < count; i++)
        {
            Temp.Add(-1);
        }
        Singleton<TeamModule>.Ins.GetPVE_InUseTeam().SetTeamMembers(Temp.ToArray());
        SetRoleTeamInfo(null);
        // The compact list without -1 entries is passed, so slot i takes the i-th picked role.
        SetRoleModelInfo(iTopRoleMain.ToArray());
    }

    /// <summary>
    /// 更新UI(狀況改變CallUpdate)
    /// </summary>
    /// <param name="iDestroyUIClassType"></param>
    /// <param name="iObject"></param>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        base.OnUpdateUI(iDestroyUIClassType, iObject);
        // Refreshes global settings, adding the section's energy requirement for the Activity
        // type.
        if (m_IsNowTeamType == eEditTeamType.Activity)
        {
            SpecialSectionData data = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(Singleton<StageModule>.Ins.nowSection.sectionID);
            Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, data.energyItemRequir);
        }
        else
        {
            Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);
        }

        // Acts only after the start button set StopUpdateUI, and only for PVE, Daily and Activity
        // types; the flag is reset at the end either way.
        if (StopUpdateUI)
        {
            if (m_IsNowTeamType == eEditTeamType.PVE
                || m_IsNowTeamType == eEditTeamType.Daily
                || m_IsNowTeamType == eEditTeamType.Activity)
            {
                // Before OnDestroyEditTeamView, the scene and team_hero root are shown and list
                // and models rebuilt from the in-use PVE team; after it, both are hidden.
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
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                    }
                    SetRoleTeamInfo();
                    SetRoleModelInfo(Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember());
                }
                else
                {
                    if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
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
            }
        }
        StopUpdateUI = false;
    }

    /// <summary>
    /// 當原UIView被銷毀
    /// </summary>
    public void OnDestroyEditTeamView()
    {
        // Switches OnUpdateUI to its hide branch, then leaves through the normal exit path.
        IsNotAddModel = false;

        OnEscKeyCalled();
    }

    /// <summary>
    /// 按下Esc
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        // Blocked with a hint while auto-fight is on; otherwise it saves if needed, removes the
        // render camera and models, then finishes the exit once.
        if (Singleton<StageModule>.Ins.IsNeedAutoFight)
        {
            Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_autobattle_tip));
            return;
        }
        OnChangeTeamBFCallBack(() =>
        {
            OnClearModel(() =>
            {
                // A pass after the first completed exit only handles a pending go-home request.
                if (mIsClearModel)
                {
                    if (mNeedDestroyUI)
                    {
                        OnDirectlyGoHome();
                        mNeedDestroyUI = false;
                    }
                    return;
                }
                mIsClearModel = true;
                // The home background is hidden for PVE, Daily and Activity types; the ROLE type
                // instead shows home_hero and the role menu again.
                if (m_IsNowTeamType == eEditTeamType.PVE
                || m_IsNowTeamType == eEditTeamType.Daily
                || m_IsNowTeamType == eEditTeamType.Activity)
                {
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
                }
                if (m_IsNowTeamType == eEditTeamType.ROLE)
                {
                    if (m_Home_hero != null)
                    {
                        m_Home_hero.SetActive(true);
                    }
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetMenuActiveTrue);
                }
                // Either goes home directly or plays the dismiss and then destroys this view.
                if (mNeedDestroyUI)
                {
                    OnDirectlyGoHome();
                    mNeedDestroyUI = false;
                }
                else
                {
                    OnUIDismiss(() => { DesrtoyUIView_MySelf(); });
                }
            });
        });
    }

    public override void OnUIMessage(params object[] iObject)
    {
        // Any message to this view closes it through OnDestroyEditTeamView.
        OnDestroyEditTeamView();
    }

    /// <summary>
    /// 自己銷毀時呼叫
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        // Direct close skips the save gate; it destroys the render-camera object and this view.
        if (Singleton<StageModule>.Ins.EdetorGO != null)
            Destroy(Singleton<StageModule>.Ins.EdetorGO);
        Destroy(this.gameObject);
    }

    public override void OnCreateUISend(params object[] iObjects)
    {
        // The first argument is cast to eEditTeamType and has to arrive before Start runs.
        m_IsNowTeamType = (eEditTeamType)iObjects[0];
    }

    #endregion 原廠

    #endregion UIView覆寫
}
