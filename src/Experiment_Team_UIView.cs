/*
 * Runs the experiment-mode team screen. It loads the saved team into m_list_fightRole and lists
 * every role from the module's HP table in a scroll, where the player toggles roles in and out
 * before a battle. Each change to the team goes through OnSettingRoleIcon_InTeam, which writes the
 * list back to ExperimentModule and redraws the team slots with HP bars. Starting a battle
 * validates the team, stores the members' HP rates, shows loading and sends the fight request. The
 * RunOnUpdateUI flag links that request to OnUpdateUI, so the screen reloads only after a battle
 * request and not after a dialog or the reset UI closes.
 */
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Derives from TeamUIView_Base. Awake sets up the layout and team state, and Start then builds the
/// scroll.
/// </summary>
public class Experiment_Team_UIView : TeamUIView_Base
{
    /// <summary>
    /// Each value is an index into m_sub_LayoutGOs, so this order must match the child names passed
    /// to GetGOs in Awake: Click_Recover pairs with "Reset_Btn", and Txt_SP pairs with "SpText".
    /// </summary>
    enum eSub
    {
        Click_Recover,
        UI_OffClick_Recover,
        UI_Energy,
        Txt_RecoverTimes,
        Txt_Descrip_Section,
        Txt_SectionID,
        Txt_Name_Section,
        Txt_Click_Reset,
        Txt_SP

    }
    //UI顯示部分。
    private GameObject[] m_sub_LayoutGOs;

    //用於確保在驗證成功之前不去改變屏幕。
    private bool RunOnUpdateUI;

    //用於固定參數。
    private const float m_const_OneEnergyNumber = 5000;

    //上陣角色清單
    private List<int> m_list_fightRole = new List<int>();

    //排名提供給後續高層驗證名次方便
    private List<RoleMain> m_list_SortRole;

    //子物件獲取。ENUM安插座標
    private GameObject Layout(eSub ieSub)
    {
        return m_sub_LayoutGOs[(int)ieSub];
    }

    /// <summary>
    /// CreateLayoutGOs has to run first, because the child lookup below reads
    /// Layout(eMain.Group_ExperimentInfo).
    /// </summary>
    private void Awake()
    {
        //呼叫父類函數對子物件初始化
        CreateLayoutGOs();

        // Called before anything else is read from the module; OnUpdateUI makes the same call
        // before it reloads after a battle.
        Singleton<ExperimentModule>.Ins.ClearPlayDie();
        //得到所有子項物件
        m_sub_LayoutGOs =
        GetGOs
        (
        Layout(eMain.Group_ExperimentInfo).transform,
        "Reset_Btn",
        "ResetOff_Btn",
        "Energy",
        "ResetNumText",
        "SkillDescText",
        "LevelText",
        "TitleText",
        "ResetText",
        "SpText"
        );

        //生成回去按鈕
        var returnbtn = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        //配置參數
        returnbtn.SetReturnBtnTitleName(eSystemIDData.Team);

        //配置esc回退
        returnbtn.AddReturnBtnCloseEvent(OnEscKeyCalled);

        // The saved team is copied element by element, so later changes to m_list_fightRole do not
        // alter the module's list until it is written back.
        if(Singleton<ExperimentModule>.Ins.GetNowExperimentTeam().Count == 0)
        {
            // An empty saved team only logs an error. The screen still opens with nobody selected,
            // and CheckIsCanStartBattle blocks a battle until someone is added.
            Debug.LogError("上陣成員是空的");
        }
        else
        {
            for(int i = 0;i < Singleton<ExperimentModule>.Ins.GetNowExperimentTeam().Count;i++)
            {
                m_list_fightRole.Add(Singleton<ExperimentModule>.Ins.GetNowExperimentTeam()[i]);
            }
        }
        
        //點擊事件設置。
        MyHeroMember.SetClickEvent_Icon(OnClickEvent_ScrollIcon);

        SetTitleText();

        SetResetBtn();
    }
    private void Start()
    {//兩個階段
        // m_list_SortRole is assigned inside the argument list, so it already holds the scroll
        // roles when OnInitialScroll receives them. The final lambda draws the team slots and the
        // energy bar, then calls UIInitEnd.
        OnInitialScroll(
            eEditTeamType.Experiment,
            m_list_SortRole = GetList_ScrollRole(),
            OnScrollElementUpdate,
            OnClickEvent_StartBattle,
            () =>
            {
                //選到已經是出戰角色顯示。
                OnSettingRoleIcon_InTeam();
                //能量顯示設定。
                SetTeamEnergyStatic(Singleton<ExperimentModule>.Ins.GetAllRoleHpRate().TeamEnergy);

                UIInitEnd();
            }
        );

    }

    /// <summary>
    /// Stops at the first failure and shows one dialog. The checks run in this order: an empty
    /// team, then any member whose HP rate is exactly zero, then a GetFinallyCount of zero when
    /// GetNowEXSectionType is true for the current section. Every failure clears RunOnUpdateUI, so
    /// closing the dialog does not reload the screen.
    /// </summary>
    private bool CheckIsCanStartBattle()
    {
        if(m_list_fightRole.Count == 0)
        {
            RunOnUpdateUI = false;
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                GetGameText(eGameText.DialogSentence.title_system),
                GetGameText(eGameText.UIPhrase.Experiment.BATTLE_OVER_ONE)
                );
            return false;
        }
        bool Is_DropOutSelect = false;
        foreach (int iRoleSID in m_list_fightRole)
        {
            if (Singleton<ExperimentModule>.Ins.GetOneRoleHpRate(iRoleSID) == 0)
            {
                Is_DropOutSelect = true;
                break;
            }
        }
        if (Is_DropOutSelect)
        {
            RunOnUpdateUI = false;
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                GetGameText(eGameText.DialogSentence.title_system),
                GetGameText(eGameText.UIPhrase.Experiment.BATTLE_ROLE_HP)
                );
            return false;
        }
        //不為關卡挑戰且沒次數時檢查訊息
        if (Singleton<ExperimentModule>.Ins.GetNowEXSectionType(Singleton<ExperimentModule>.Ins.GetNowExperimentSection()) == true)
        {
            if (Singleton<ExperimentModule>.Ins.GetFinallyCount() == 0)
            {
                RunOnUpdateUI = false;
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                GetGameText(eGameText.DialogSentence.title_system),
                GetGameText(eGameText.UIPhrase.Experiment.NOT_EXPERIMENT_COUNT)
                );
                return false;
            }
        }
        return true;
    }

    //開始戰鬥
    private void OnClickEvent_StartBattle()
    {
        PlaySE("01_ClickInto");
        if (CheckIsCanStartBattle() == true)
        {
            // iList_Send keeps the order of m_list_fightRole, not the sorted slot order built for
            // display in OnSettingRoleIcon_InTeam.
            List<RoleMain> iList_Send = new List<RoleMain>();
            ExperimentTeamData iExperimentTeamData = new ExperimentTeamData();
            // Team energy is copied unchanged from the module's HP table; only the chosen members'
            // HP rates go into TeamBloodList.
            iExperimentTeamData.TeamEnergy = Singleton<ExperimentModule>.Ins.GetAllRoleHpRate().TeamEnergy;
            iExperimentTeamData.TeamBloodList = new Dictionary<int, float>();
            foreach (int iRoleSID in m_list_fightRole)
            {
                iList_Send.Add(GetRoleMainBySID(iRoleSID));
                iExperimentTeamData.TeamBloodList.Add(iRoleSID,Singleton<ExperimentModule>.Ins.GetOneRoleHpRate(iRoleSID));
            }
            // HP rates are captured into a fresh ExperimentTeamData before the request.
            // TeamBloodList.Add throws if a serial ID appears twice in m_list_fightRole.
            Singleton<ExperimentModule>.Ins.SetMyTeamHpRate(iExperimentTeamData);
            Singleton<LoadingViewModule>.Ins.TipLoading(true);


            // Set just before the request, so the next OnUpdateUI after the battle reloads the
            // team and scroll; OnUpdateUI then clears it.
            RunOnUpdateUI = true;

            Singleton<ExperimentModule>.Ins.SendExperimentFightingRequestPacket(iList_Send);
        }
    }
    

    //轉型回RoleMain
    private RoleMain GetRoleMainBySID(int iRoleSID)
    {
        return Singleton<RoleMainModule>.Ins.GetRoleBySerialID(iRoleSID);
    }

    //加到上陣隊伍。
    private bool IsSuccessAddFightTeam()
    {

        // Only tests capacity and adds nothing. For a limit of 5, a count of 4 passes and a count
        // of 5 fails.
        if (m_list_fightRole.Count >= RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
        {//滿了
            return false;
        }

        return true;
    }

    //移除上陣隊伍
    private void RemoveOutTeam(int iRoleSID)
    {
        // List.Remove drops the first matching ID and does nothing if the role is not in the team.
        m_list_fightRole.Remove(iRoleSID);
    }


    //檢測該角色有沒有在上陣隊伍裡面(文字資訊)
    private bool CheckInCludeTeam(int iRoleSID)
    {
        return m_list_fightRole.Contains(iRoleSID);
    }

    //Scroll的List傳遞。
    private List<RoleMain> GetList_ScrollRole()
    {
        // Every role in the HP table is listed, dead ones included, in the table's enumeration
        // order; OnScrollElementUpdate marks the dead ones.
        List<RoleMain> iList = new List<RoleMain>();
        foreach(KeyValuePair<int, float> iTeamBlood in Singleton<ExperimentModule>.Ins.GetAllRoleHpRate().TeamBloodList)
        {
            iList.Add(GetRoleMainBySID(iTeamBlood.Key));
        }
        return iList;
    }

    //當Scroll的物件有被更新時會走到這。設置資訊。
    private void OnScrollElementUpdate(MyHeroMember iElementIcon)
    {
        // A role counts as dead only when its HP rate is exactly zero, so any positive rate keeps
        // its icon alive.
        iElementIcon.SetTeamStatus(CheckInCludeTeam(iElementIcon.RoleMain.serialID));
        iElementIcon.SetGreenPercent(Singleton<ExperimentModule>.Ins.GetOneRoleHpRate(iElementIcon.RoleMain.serialID));
        iElementIcon.SetDead(Singleton<ExperimentModule>.Ins.GetOneRoleHpRate(iElementIcon.RoleMain.serialID) == 0 ? true : false);
    }

    //MyHeroMemberIcon被點擊會走到這裡
    private void OnClickEvent_ScrollIcon(MyHeroMember iMyHeroMember)
    {
        //因iMyHeroMember.RoleMain被排序過。因此直接使用SerialID去比對
        int iRoleSid = iMyHeroMember.SID;

        // Toggles membership. A member is unmarked in the scroll and removed. A non-member must
        // first pass CheckIsRoleCanIntoTeam, and a rejected add returns before the slots are
        // redrawn.
        if (CheckInCludeTeam(iRoleSid) == true)
        {//當隊伍已經存離了他。
            iMyHeroMember.SetTeamStatus(false);
            RemoveOutTeam(iRoleSid);
        }
        else
        {//檢查該隻角色有沒有進入隊伍
            if (!CheckIsRoleCanIntoTeam(iRoleSid)) { return; }
            m_list_fightRole.Add(iRoleSid);
        }
        // Both branches end here, so the module's saved team and the team slots follow every
        // change.
        OnSettingRoleIcon_InTeam();
    }

    //上陣按下來後要退陣會走到這裡。
    private void OnClickEvent_RoleOutOfBattle(RoleMain iRole_DropOut)
    {//這裡獲取資訊是用Scroll物件元素
        // When the role's scroll element is on screen, the removal goes through
        // OnClickEvent_ScrollIcon, which also clears the element's in-team marker. Otherwise only
        // the team list and slots are updated here.
        ScrollObjectOnScreen iScrollData = GetScrollObject(iRole_DropOut);
        if (iScrollData.IsExistOnScreen())
        {//我們是Scroll也回歸成下面那區。
            OnClickEvent_ScrollIcon(iScrollData.objectTransform.GetComponent<MyHeroMember>());
        }
        else
        {
            if (iRole_DropOut == null) { return; } //防呆用
                                                   //移除上陣隊伍
            RemoveOutTeam(iRole_DropOut.serialID);
            OnSettingRoleIcon_InTeam();
        }
    }

    //檢查並該角色是否可以進入上陣隊伍。
    private bool CheckIsRoleCanIntoTeam(int iRoleSid)
    {
        // A dead role is rejected before the capacity check. So for a full team and a dead
        // candidate, the death message shows, not the full-team one.
        if (Singleton<ExperimentModule>.Ins.GetOneRoleHpRate(iRoleSid) == 0)
        {
            RunOnUpdateUI = false;
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                GetGameText(eGameText.DialogSentence.title_system),
                GetGameText(eGameText.UIPhrase.Experiment.ROLE_IS_DEATH)
                );
            return false;
        }

        if (IsSuccessAddFightTeam() == false)
        {
            RunOnUpdateUI = false;
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                GetGameText(eGameText.DialogSentence.title_system),
                GetGameText(eGameText.UIPhrase.Team.TeamFull)
                );
            return false;
        }
        return true;
    }

    //設定角色頭像內完整資訊。
    private void OnSettingRoleIcon_InTeam()
    {

        // A team above the limit is logged and neither saved nor drawn. Toggling cannot reach
        // this, because every add is checked against the same limit.
        if (m_list_fightRole.Count > RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
        {
            Debug.LogError("上陣成員大於五個");
            return;
        }

        //List記下當前上陣關卡
        Singleton<ExperimentModule>.Ins.SetNowExperimentTeam(m_list_fightRole);
        
        List<RoleMain> iList_Send = new List<RoleMain>();
        //加成員進來
        foreach (int iRoleSID in m_list_fightRole)
        {
            iList_Send.Add(GetRoleMainBySID(iRoleSID));
        }
        // Sorting is skipped for zero or one member, where the order cannot change.
        if(iList_Send.Count > 1)
        {
            iList_Send = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(iList_Send);
        }

        // Pads the list with nulls so every slot gets an entry: with a limit of 5 and 2 members, 3
        // nulls are appended.
        int count = RPS_Const.ROLE_COUNT_IN_PVE_TEAM - iList_Send.Count;
        //設定一般頭像Icon情況下。
        for (int i = 0; i < count; i++)
        {
            iList_Send.Add(null);
        }
        OnSettingRoleIcon_InTeam(iList_Send.ToArray(), (RoleMainIcon iRoleIcon) =>
        {
            RoleMain iRoleMain = iRoleIcon.GetRoleMainData();

            //加入點擊事件。回到列表裡。
            if (!iRoleIcon.GetComponent<BtnClickEvent>())
            {
                // The handler is attached once per icon and reads GetRoleMainData at click time,
                // so it still acts on the right role after the slot is redrawn with a different
                // one.
                iRoleIcon.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
                {
                    OnClickEvent_RoleOutOfBattle(iRoleIcon.GetRoleMainData());
                };
            }

            //設置血量
            if (iRoleMain != null)
            {
                // HP bar and death state are set only for filled slots; null slots are skipped.
                float iBlood = Singleton<ExperimentModule>.Ins.GetOneRoleHpRate(iRoleMain.serialID);
                iRoleIcon.SetRoleProgressBar_Green(iBlood);
                iRoleIcon.SetDieStatus(iBlood == 0);
            }
        });
    }

    //設置LeftTip
    private void SetTitleText()
    {
        //當前關卡
        ExperimentAllSectionData iExperimentSectionData = Singleton<ExperimentModule>.Ins.GetOneExperimentAllSectionData(Singleton<ExperimentModule>.Ins.GetNowExperimentSection());

        //關卡介紹
        ExperimentLineupData iExperimentLineupData = Singleton<ExperimentModule>.Ins.GetExperimentLineupData(iExperimentSectionData.ExPerimentLineUpID);
        //buff抓取
        ExperimentBuffData iExperimentBuffData = Singleton<ExperimentModule>.Ins.GetExperimentBuffData(iExperimentSectionData.ExPerimentBuffID);
        // The description stays empty when the section has no buff. Otherwise it comes from a
        // level-1 active Skill built from the buff data.
        string iBuffText = string.Empty;
        if (iExperimentBuffData != null)
        {
            Skill iSkill = new Skill(iExperimentBuffData.buff, 1, 0, SkillEnum.eSkillType.active);
            iBuffText = iSkill.SkillData.N_Get_SkillDes(iSkill);
        }

        //塞入buff敘述
        ExtendFunction.SetText(Layout(eSub.Txt_Descrip_Section), iBuffText);

        //求得關卡名稱
        ExperimentSectionData iTitleSection = Singleton<ExperimentModule>.Ins.GetExperimentSectionData(Singleton<ExperimentModule>.Ins.GetNowExperimentSection());
        //關卡編號名稱
        ExtendFunction.SetText(Layout(eSub.Txt_SectionID),iTitleSection.sectionName);

        //塞入關卡名稱
        ExtendFunction.SetText(Layout(eSub.Txt_Name_Section), iExperimentLineupData.lineupType.enemyLineupTypeName);
    }

    //設置Reset按扭內容
    private void SetResetBtn()
    {
        //設置標頭
        ExtendFunction.SetText(Layout(eSub.Txt_Click_Reset),eGameText.UIPhrase.Team.FullPower);
        //設置剩餘次數。
        ExtendFunction.SetText(Layout(eSub.Txt_RecoverTimes), GetGameText(eGameText.UIPhrase.Experiment.ALL_RESET,
            Singleton<ExperimentModule>.Ins.GetAllReset().ToString(),
            Singleton<ExperimentModule>.Ins.GetMaxRestCount().ToString()));
        //根據是否有可以重置的次數來調整是否顯示Reset按扭的內容
        Layout(eSub.UI_OffClick_Recover).SetActive(Singleton<ExperimentModule>.Ins.GetAllReset() > 0);

        // When GetAllReset is above zero, the UI_OffClick_Recover object is shown and any existing
        // handler is cleared. At zero it is hidden, and a handler calling ResetBtnClick is added,
        // but only if Click_Recover has no BtnClickEvent yet.
        var ClickRecover = Layout(eSub.Click_Recover).GetComponent<BtnClickEvent>();
        //避免誤觸
        if (Layout(eSub.UI_OffClick_Recover).activeSelf == true)
        {
            if (ClickRecover) { ClickRecover.OnBtnClickCall = null; }
        }
        else
        {
            if (!ClickRecover)
            {
                Layout(eSub.Click_Recover).AddComponent<BtnClickEvent>().OnBtnClickCall = ResetBtnClick;
            }
        }
    }

    //點擊Reset按扭後的動作
    private void ResetBtnClick()
    {
        // Cleared so the update that follows the reset UI does not reload the team. On success,
        // the callback redraws the reset counter and refills the scroll.
        RunOnUpdateUI = false;
        Singleton<ExperimentModule>.Ins.OpenResetUI((bool iState) =>
        {
            if (iState == true)
            {
                SetResetBtn();
                RefillScroll();
            }
        });
    }

    //設定滿能量表(靜態表示不做任何動畫(場景載入))
    private void SetTeamEnergyStatic(int iEnergyValue)
    {
        // The label shows energy in units of 1000, and the bar fills against 5000: an energy of
        // 3000 passes 3.0 to FloatToInt and fills the image to 0.6.
        ExtendFunction.SetText(Layout(eSub.Txt_SP),
            (BattleFormula.FloatToInt((float)iEnergyValue / 1000f)).ToString());
        float iPrecent = iEnergyValue / m_const_OneEnergyNumber;
        SetImageFillment(Layout(eSub.UI_Energy).GetComponent<UnityEngine.UI.Image>(), iPrecent);
    }

    //生成最高的五個人在活的角色列表
    [ContextMenu("自動組隊")]
    public void GetTop5RoleMain()
    {
        //新增資料為避免改變原表跟新文件。
        List<RoleMain> iList = new List<RoleMain>();


        //迴圈跑過次數的HP表取得角色資訊
        foreach (KeyValuePair<int, float> iHpTable in Singleton<ExperimentModule>.Ins.GetAllRoleHpRate().TeamBloodList)
        {
            //HP大於0的角色加入
            if(iHpTable.Value > 0)
            {
                //跑到的角色轉STID
                iList.Add(GetRoleMainBySID(iHpTable.Key));
            }
        }

        //挑選出活著五個角色在LIST中
        List<RoleMain> iListLiveTop5 = GetTop5RoleMain(iList);

        // Only roles with an HP rate above zero are passed to the overload, and the team list is
        // replaced by a new list of its result. Afterwards, only the in-team markers of the scroll
        // icons are updated here.
        m_list_fightRole = new List<int>();

        foreach (RoleMain iRole in iListLiveTop5)
        {
            m_list_fightRole.Add(iRole.serialID);
        }

        //當自動設定改變時隊伍改變向上的改變外表
        foreach (RoleMain iRole in m_list_SortRole)
        {
            // Null entries are skipped, and an icon that GetScrollRoleMainBySid does not return is
            // left unchanged.
            if(iRole == null) { continue; }
            MyHeroMember iShowRole = GetScrollRoleMainBySid(iRole);
            if (iShowRole != null)
            {
                iShowRole.SetTeamStatus(m_list_fightRole.Contains(iRole.serialID));
            }
        }
    }

    //反向獲取最開始生成的角色資料。
    private MyHeroMember GetScrollRoleMainBySid(RoleMain iRole)
    {
        // Returns null before any lookup when the scroll list was never built or is empty.
        if(m_list_SortRole == null || m_list_SortRole.Count == 0)
        {
            return null;
        }

        //這樣挑選隊伍結果狀況不會受到重複排序而影響。
        
        return GetScrollObject(iRole).GetComponent<MyHeroMember>();
    }

    #region --常規-- 

    /// <summary>
    /// Both message hooks, this one and OnUIMessage, ignore their arguments.
    /// </summary>
    public override void OnCreateUISend(params object[] iObject)
    {
        
    }

    /// <summary>
    /// Destroys the object directly, unlike OnEscKeyCalled, which goes through DesrtoyUIView_MySelf
    /// and also serves as the return button's close event.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    public override void OnEscKeyCalled()
    {
        DesrtoyUIView_MySelf();
    }

    public override void OnUIMessage(params object[] iObject)
    {
        
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
    {
        base.OnUpdateUI(iDestroyUIClassTyps, iObject);
        // When the module asks to go back to the main UI, the screen closes and returns before any
        // reload.
        if (Singleton<ExperimentModule>.Ins.GoBackMainUI == true)
        {
            OnEscKeyCalled();
            return;
        }
        if (RunOnUpdateUI == true)
        {
            Singleton<ExperimentModule>.Ins.ClearPlayDie();
            Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);

            // The team is reloaded from the module rather than kept from before the battle; then
            // the slots, scroll and title are redrawn.
            m_list_fightRole.Clear();
            m_list_fightRole.AddRange(Singleton<ExperimentModule>.Ins.GetNowExperimentTeam());
            OnSettingRoleIcon_InTeam();
            RefillScroll();
            //設置標題文字
            SetTitleText();
        }
        // Cleared on every call that gets this far, so one battle request causes at most one
        // reload.
        RunOnUpdateUI = false;

    }
    #endregion
}
