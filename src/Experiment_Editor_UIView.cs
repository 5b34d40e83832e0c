/*
 * Runs the experiment-mode team editor: the player picks fighters from a scrolling role list, sees
 * them as 3D models with 2D HUDs, and sends a fight request. Awake copies the module's current
 * team into FightRoleList, which the list highlights, the model slots and the start checks all
 * read. Start builds the render-texture camera, HUD slots, list and models once the base view
 * reports it is ready. A team change edits FightRoleList, updates the visible list item, then runs
 * RemoveModel to park every shown model in a pool and rebuild the models from FightRoleList. HP
 * rates, team energy and die-animation flags live in ExperimentModule and are read again on each
 * refresh; OnUpdateUI rebuilds the view only after a fight request has set RunOnUpdateUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Experiment_Editor_UIView : EditTeamUIView_Base
{
    private enum eEnergyType
    {
        None = -1,
        EnergyBar,
        EnergyNumber,

        MAX
    }

    /// <summary>
    /// Wraps one HUD slot's BaseHero2DMember; m2D_HeroList keys these wrappers by model slot index.
    /// </summary>
    public class HeroEX2DMember
    {
        public BaseHero2DMember Hero2DM;
    }

    #region 角色3DModel

    /// <summary>
    /// Hidden models keyed by role serial ID and parented under ModelPool. A serial ID is meant to
    /// be either here or in RoleModelList, never both: RemoveModel moves entries in, and GetModel
    /// takes them out.
    /// </summary>
    Dictionary<int, GameObject> RoleModelPool = new Dictionary<int, GameObject>();

    /// <summary>
    /// Models currently shown in the model slots, keyed by serial ID. Set2DHUDInfo adds with
    /// Dictionary.Add, so a second add for the same serial ID throws.
    /// </summary>
    Dictionary<int, GameObject> RoleModelList = new Dictionary<int, GameObject>();

    #endregion

    #region 己方隊伍

    /// <summary>
    /// Serial IDs of the chosen fighters, in pick order. AddFightRoleTeam caps the count at
    /// RPS_Const.ROLE_COUNT_IN_PVE_TEAM.
    /// </summary>
    List<int> FightRoleList = new List<int>();

    #endregion

    private GameObject TitleGruopGO;

    private GameObject[] ModelContent;

    private GameObject EnergyBar;

    /// <summary>
    /// Energy units that fill the bar completely; SetTeamEnergyStatic divides by it to get the fill
    /// ratio.
    /// </summary>
    private const float OneEnergyNumber = 5000;

    private GameObject m_ReturnBtnGO;

    /// <summary>
    /// Keyed by slot index 0 to ROLE_COUNT_IN_PVE_TEAM minus 1, matching the index Create3DModel
    /// gives each model.
    /// </summary>
    private Dictionary<int, HeroEX2DMember> m2D_HeroList = new Dictionary<int, HeroEX2DMember>();

    /// <summary>
    /// The role list currently bound to the loop scroll. Data indexes into this list are the
    /// indexes TeamLoopScroll uses, which GetScrollRoleMainBySid relies on.
    /// </summary>
    List<RoleMain> mSeqRoleMain = new List<RoleMain>();

    /// <summary>
    /// Set to true only when a fight request is sent. Dialogs and other paths clear it, so the next
    /// OnUpdateUI does a full rebuild only after a fight; OnUpdateUI also clears it when done.
    /// </summary>
    private bool RunOnUpdateUI = false;
    private GameObject ModelPool;

    void Awake()
    {
        // Resets every die-animation flag, so dead roles play their die animation again on this
        // screen.
        Singleton<ExperimentModule>.Ins.ClearPlayDie();
        TitleGruopGO = GetGO("TitleTextGroup");

        EnergyBar = GetGO("Energy");

        ModelPool = GetGO("ModelPool");

        m_ReturnBtnGO = CreateReturnButton_AndAutoAddParent();
        m_ReturnBtnGO.AddComponent<ReturnBtnScript>();
        m_ReturnBtnGO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.Team);
        m_ReturnBtnGO.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled);
        CreateHomeButton_AndAutoAddParent();

        // An empty team only logs an error; the view still opens with no fighters selected.
        if (Singleton<ExperimentModule>.Ins.GetNowExperimentTeam().Count == 0)
        {
            Debug.LogError("上陣成員是空的");
        }
        else
        {
            for (var i = 0; i < Singleton<ExperimentModule>.Ins.GetNowExperimentTeam().Count; i++)
            {
                FightRoleList.Add(Singleton<ExperimentModule>.Ins.GetNowExperimentTeam()[i]);
            }
        }
        SetTitleText();
        SetResetBtn();
    }

    void OnOrderChange()
    {
        // Only sorts the list it already holds again; unlike OnFilterChange, it does not refetch
        // all roles.
        mSeqRoleMain = Singleton<RoleMainModule>.Ins.GetRoleMainOnlyOrder(mSeqRoleMain, NowCondition, NowOrder);
        UpdateRoleIconList(mSeqRoleMain);
    }

    void OnFilterChange()
    {

        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", "");

        RunOnUpdateUI = false;
        // Fetches all roles filtered and sorted by the current condition, and rebinds the scroll
        // to the result through the callback.
        Singleton<RoleMainModule>.Ins.GetRoleSequenceUIView(Singleton<RoleMainModule>.Ins.GetAllRole(), (List<RoleMain> iRoleMainList) =>
        {
            UpdateRoleIconList(iRoleMainList);
        }, NowCondition, NowOrder);
    }

    /// <summary>
    /// Checks run in order: empty team, any member at zero HP, then a section whose type check
    /// passes with no remaining count. Each failure shows a dialog and sends nothing.
    /// </summary>
    private void OnStartBtnClickEvent()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", "");

        bool isDead = false;

        // No break here, so the whole team is scanned; one zero HP rate is enough to block the
        // start.
        foreach (var SID in FightRoleList)
        {
            if (Singleton<ExperimentModule>.Ins.GetOneRoleHpRate(SID) == 0)
            {
                isDead = true;
            }
        }

        if (FightRoleList.Count == 0)
        {
            RunOnUpdateUI = false;
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system),
                GetGameText(eGameText.UIPhrase.Experiment.BATTLE_OVER_ONE), null);
        }
        else if (isDead)
        {
            RunOnUpdateUI = false;
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system),
                GetGameText(eGameText.UIPhrase.Experiment.BATTLE_ROLE_HP), null);
        }
        else
        {
            // Applies only when the current section's type check returns true and GetFinallyCount
            // is zero; otherwise the request goes ahead.
            if (Singleton<ExperimentModule>.Ins.GetNowEXSectionType(Singleton<ExperimentModule>.Ins.GetNowExperimentSection())
                && Singleton<ExperimentModule>.Ins.GetFinallyCount() == 0)
            {
                RunOnUpdateUI = false;
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system),
                   GetGameText(eGameText.UIPhrase.Experiment.NOT_EXPERIMENT_COUNT), null);
            }
            else
            {
                Debug.Log("SectionID : " + Singleton<ExperimentModule>.Ins.GetNowExperimentSection());
                Debug.Log("ExperimentLineUpID : " + Singleton<ExperimentModule>.Ins.GetOneExperimentAllSectionData(Singleton<ExperimentModule>.Ins.GetNowExperimentSection()).ExPerimentLineUpID);

                //Set new Data For Request;
                List<RoleMain> FightTeam = new List<RoleMain>();
                Dictionary<int, float> hplist = new Dictionary<int, float>();
                ExperimentTeamData FightData = new ExperimentTeamData();

                // Builds the request team and an HP map keyed by serial ID from the same
                // FightRoleList order. hplist.Add would throw if FightRoleList held a serial ID
                // twice.
                foreach (var SID in FightRoleList)
                {
                    FightTeam.Add(GetRoleMainBySID(SID));
                    hplist.Add(SID, Singleton<ExperimentModule>.Ins.GetOneRoleHpRate(SID));
                }
                //Remove Now Team Lineup
                Singleton<ExperimentModule>.Ins.RemoveNowExperimentTeam();
                //Set Next Team Lineup
                Singleton<ExperimentModule>.Ins.SetNowExperimentTeam(FightRoleList);

                FightData.TeamBloodList = hplist;
                // Keeps the team energy the module already holds; only the per-role HP map is
                // rebuilt from FightRoleList.
                FightData.TeamEnergy = Singleton<ExperimentModule>.Ins.GetAllRoleHpRate().TeamEnergy;
                Singleton<ExperimentModule>.Ins.SetMyTeamHpRate(FightData);

                Singleton<LoadingViewModule>.Ins.TipLoading(true);
                // Pools every shown model before the request goes out. The flag is raised inside
                // the callback so the OnUpdateUI that follows rebuilds the view.
                StartCoroutine(RemoveModel(() =>
                {
                    RunOnUpdateUI = true;

                    Singleton<ExperimentModule>.Ins.SendExperimentFightingRequestPacket(FightTeam);
                }));
            }
        }
    }

    RoleMain GetRoleMainBySID(int iRoleSID)
    {
        return Singleton<RoleMainModule>.Ins.GetRoleBySerialID(iRoleSID);
    }

    /// <summary>
    /// 設定上陣成員
    /// </summary>
    /// <param name="iRoleSID"></param>
    void AddFightRoleTeam(int iRoleSID, System.Action<bool> iCallBack)
    {
        bool IsSelect = true;
        if (FightRoleList.Count >= RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
            IsSelect = false;

        if (IsSelect)
            FightRoleList.Add(iRoleSID);

        if (iCallBack != null)
            iCallBack(IsSelect);
    }
    /// <summary>
    /// 移掉出陣成員
    /// </summary>
    /// <param name="iRoleSID"></param>
    void RemoveOutTeam(int iRoleSID)
    {
        FightRoleList.Remove(iRoleSID);
    }
    /// <summary>
    /// 是否包含在隊伍中
    /// </summary>
    /// <param name="iRoleSID"></param>
    /// <returns></returns>
    bool CheckInCludeTeam(int iRoleSID)
    {
        return FightRoleList.Contains(iRoleSID);
    }

    /// <summary>
    /// The pooling and the callback run inside the StartCoroutine call itself, because Unity runs a
    /// coroutine up to its first yield at once. The end-of-frame wait only delays the coroutine's
    /// finish. Example: with two shown models, both move to RoleModelPool, RoleModelList becomes
    /// empty, and then the callback rebuilds from the pool.
    /// </summary>
    IEnumerator RemoveModel(System.Action iCallBack = null)
    {
        if (RoleModelList.Count > 0)
        {
            foreach (var item in RoleModelList)
            {
                AddModelToPool(item.Key, item.Value);
            }
            RoleModelList.Clear();
        }

        if (iCallBack != null)
            iCallBack();

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Sorts the list by the current condition and order before binding it. Energy and scroll
    /// content are refreshed only when the list is not empty, so an empty list leaves the old
    /// energy display.
    /// </summary>
    private void InitRoleIconList(List<RoleMain> iRoleMainList)
    {
        mSeqRoleMain = iRoleMainList;
        mSeqRoleMain = Singleton<RoleMainModule>.Ins.GetRoleMainOnlyOrder(mSeqRoleMain, NowCondition, NowOrder);

        if (mSeqRoleMain.Count > 0)
        {
            SetTeamEnergyStatic(Singleton<ExperimentModule>.Ins.GetAllRoleHpRate().TeamEnergy);

            AddRoleMainContent();
        }
    }

    private void AddRoleMainContent()
    {
        // The loop scroll calls this for each visible cell with its data index. An index past the
        // end of mSeqRoleMain means an unused cell, which is left as it is.
        AddMyHeroContentForLoop(mSeqRoleMain, (Transform iTrans, int iNum) =>
        {
            if (iNum >= mSeqRoleMain.Count)
                return;

            RoleMain iTeamRoleMain = mSeqRoleMain[iNum];
            GameObject[] iInfoGO = GetGOs(iTrans, EnumToStringArray<eInfoContent>());
            MyHeroMember _myHeroUI = iTrans.gameObject.GetorAddComponent<MyHeroMember>();
            _myHeroUI.RoleMain = iTeamRoleMain;
            _myHeroUI.FatherGo = iTrans.gameObject;
            _myHeroUI.InfoContents = iInfoGO;
            _myHeroUI.FightPower = BattleValueInterFace.GetRolesPower(iTeamRoleMain);
            // Info content 0 acts as the cell's button and carries the role's serial ID into
            // OnRoleIconClickEvent.
            _myHeroUI.InfoContents[0].GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iTeamRoleMain.serialID, OnRoleIconClickEvent);
            _myHeroUI.FatherGo.SetActive(true);
            ReSetRolePos(_myHeroUI);
            SetInfoContent(_myHeroUI, OnRoleIconClickEvent);
        });
    }

    /// <summary>
    /// Derives the cell's look from FightRoleList membership and the module's HP rate. A rate of
    /// exactly 0 marks the role dead; for example, a rate of 0.4 shows a 40 percent green bar and
    /// no dead mark.
    /// </summary>
    private void ReSetRolePos(MyHeroMember iHeroUI)
    {
        if (iHeroUI == null || iHeroUI.RoleMain == null)
            return;

        iHeroUI.SetIsSelect(CheckInCludeTeam(iHeroUI.RoleMain.serialID));
        iHeroUI.SetTeamStatus(CheckInCludeTeam(iHeroUI.RoleMain.serialID));
        iHeroUI.SetGreenPercent(Singleton<ExperimentModule>.Ins.GetOneRoleHpRate(iHeroUI.RoleMain.serialID));
        iHeroUI.SetDead(Singleton<ExperimentModule>.Ins.GetOneRoleHpRate(iHeroUI.RoleMain.serialID) == 0 ? true : false);
    }


    private void UpdateRoleIconList(List<RoleMain> iRoleMainList)
    {
        mSeqRoleMain = iRoleMainList;
        if (mSeqRoleMain == null)
            return;

        AddRoleMainContent();
    }

    /// <summary>
    /// Returns null when the role is not in mSeqRoleMain or the scroll has no on-screen object for
    /// its index. Callers must then skip the visual update and still change FightRoleList.
    /// </summary>
    private MyHeroMember GetScrollRoleMainBySid(int iID)
    {
        int MatchIndex = -1;

        if (mSeqRoleMain == null || mSeqRoleMain.Count == 0)
            return null;

        for (int i = 0; i < mSeqRoleMain.Count; i++)
        {
            if (mSeqRoleMain[i] != null && mSeqRoleMain[i].serialID == iID)
            {
                MatchIndex = i;
                break;
            }
        }
        MyHeroMember _myheroUI = null;
        if (MatchIndex >= 0)
        {
            ScrollObjectOnScreen iData = TeamLoopScroll.GetDataIndexObject(MatchIndex);

            if (iData != null && iData.objectTransform != null)
                _myheroUI = iData.objectTransform.GetComponent<MyHeroMember>();
        }
        return _myheroUI;
    }

    /// <summary>
    /// 列表角色點擊事件
    /// </summary>
    /// <param name="iID"></param>
    void OnRoleIconClickEvent(bool ibool, int iID)
    {
        MyHeroMember _myHeroUI = GetScrollRoleMainBySid(iID);

        bool IsInTeam = CheckInCludeTeam(iID);

        if (IsInTeam)
        {
            if (_myHeroUI != null)
            {
                _myHeroUI.SetTeamStatus(false);
                _myHeroUI.SetIsSelect(false);
            }

            RemoveOutTeam(iID);
        }
        else
        {
            if (Singleton<ExperimentModule>.Ins.GetOneRoleHpRate(iID) == 0)
            {
                RunOnUpdateUI = false;
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system),
                    GetGameText(eGameText.UIPhrase.Experiment.ROLE_IS_DEATH), null);
                return;
            }
            else
            {
                // The callback runs before this method returns, so the cell highlight is set
                // before the model rebuild below.
                AddFightRoleTeam(iID, (bool iIsSuccess) =>
                {
                    if (iIsSuccess)
                    {
                        if (_myHeroUI != null)
                        {
                            _myHeroUI.SetTeamStatus(true);
                            _myHeroUI.SetIsSelect(true);
                        }
                    }
                    else
                    {
                        RunOnUpdateUI = false;
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system),
                            GetGameText(eGameText.UIPhrase.Team.TeamFull), null);
                    }

                });
            }
        }
        StartCoroutine(RemoveModel(() =>
        {
            List<RoleMain> iRoleMainList = new List<RoleMain>();
            foreach (var SID in FightRoleList)
            {
                iRoleMainList.Add(GetRoleMainBySID(SID));
            }
            CreateModelList(iRoleMainList);
        }));
    }

    void CreateModelList(List<RoleMain> iRoleMainList)
    {
        // A team larger than ROLE_COUNT_IN_PVE_TEAM is rejected whole: nothing is built and the
        // HUDs are left as they were.
        if (iRoleMainList.Count > RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
        {
            Debug.LogError("上陣成員大於五個");
            return;
        }

        if (iRoleMainList.Count > 1)
        {
            // Sorting into team positions is needed only for two or more roles. The list's new
            // order decides which model slot each role takes.
            iRoleMainList = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(iRoleMainList);
        }

        // Every HUD slot is hidden first, so slots no longer used by the smaller team stay hidden.
        foreach (var item in m2D_HeroList.Values)
        {
            if (item != null)
            {
                item.Hero2DM.HUD.enabled = false;
                item.Hero2DM.Hero2DMainRoot.SetActive(false);
            }
        }

        // Position i picks both ModelContent[i] and m2D_HeroList[i]. Example: with three roles,
        // slots 0, 1 and 2 are filled and slots 3 and up stay hidden.
        for (int i = 0; i < iRoleMainList.Count; i++)
        {
            Create3DModel(i, iRoleMainList[i]);
        }
    }

    /// <summary>
    /// Clicking a model's HUD removes that role from the team, clears its list highlight if the
    /// cell is on screen, and rebuilds the remaining models.
    /// </summary>
    void SetModelClickEvent(bool ibool, int iRoleSID)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", "");
        RemoveOutTeam(iRoleSID);

        MyHeroMember _ScrollRole = GetScrollRoleMainBySid(iRoleSID);
        if (_ScrollRole != null)
        {
            _ScrollRole.SetIsSelect(false);
            _ScrollRole.SetTeamStatus(false);
        }
        StartCoroutine(RemoveModel(() =>
        {
            List<RoleMain> iRoleMainList = new List<RoleMain>();
            foreach (var SID in FightRoleList)
            {
                iRoleMainList.Add(GetRoleMainBySID(SID));
            }
            CreateModelList(iRoleMainList);
        }));
    }

    void Create3DModel(int iPos, RoleMain iRoleMain)
    {
        Debug.Log("Name : " + iRoleMain.Name + ",Static : " + GetModelInPool(iRoleMain.serialID));

        // A pooled model is reused. Clearing the die flag first lets Set2DHUDInfo apply the die
        // animation again if the role is at zero HP.
        if (GetModelInPool(iRoleMain.serialID))
        {
            Singleton<ExperimentModule>.Ins.SetPlayDie(iRoleMain.serialID, false);
            Set2DHUDInfo(GetModel(iRoleMain.serialID), iPos, iRoleMain);
        }
        else
        {
            Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(iRoleMain.RoleModelID, iRoleMain.StarLv, (GameObject iGO) =>
            {
                // Creation is asynchronous, so by the time the model arrives the same role may
                // already be shown or pooled from a later rebuild. The new copy is then destroyed
                // so that RoleModelList.Add cannot see the key twice.
                if (RoleModelList.ContainsKey(iRoleMain.serialID) || GetModelInPool(iRoleMain.serialID))
                {
                    Object.Destroy(iGO);
                    return;
                }
                Set2DHUDInfo(iGO, iPos, iRoleMain);
            },false);
        }
    }

    /// <summary>
    /// Parents the model under the slot, records it as shown, points the slot's HUD at it, and
    /// rebinds the HUD click to this role's serial ID. ModelContent must already be set, which
    /// happens in Start's camera callback.
    /// </summary>
    void Set2DHUDInfo(GameObject iGO, int iPos, RoleMain iRoleMain)
    {
        iGO.AddChild(ModelContent[iPos]);

        if (iGO.GetComponent<ActorRoots>() != null && iGO.GetComponent<ActorRoots>().Main_Root != null)
        {
            iGO.GetComponent<ActorRoots>().Main_Root.gameObject.SetActive(true);
        }

        RoleModelList.Add(iRoleMain.serialID, iGO);

        HeroEX2DMember _hero2D;
        if (m2D_HeroList.TryGetValue(iPos, out _hero2D))
        {
            _hero2D.Hero2DM.SetUIInfo(iRoleMain);
            _hero2D.Hero2DM.SetHUDFollow(iGO);

            if (_hero2D.Hero2DM.Hero2DMainRoot.GetComponent<BtnClickEvent>() == null)
            {
                _hero2D.Hero2DM.Hero2DMainRoot.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iRoleMain.serialID, SetModelClickEvent);
            }
            else
            {
                _hero2D.Hero2DM.Hero2DMainRoot.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iRoleMain.serialID, SetModelClickEvent);
            }
        }

        // The die animation is applied once per role until the flags are cleared. It cross-fades
        // over 0.2 seconds unless the Animator is already in the Die state, and then hides
        // Main_Root, which was shown above.
        if (Singleton<ExperimentModule>.Ins.GetOneRoleHpRate(iRoleMain.serialID) == 0 && !Singleton<ExperimentModule>.Ins.IsPlayDie(iRoleMain.serialID))
        {
            Singleton<ExperimentModule>.Ins.SetPlayDie(iRoleMain.serialID, true);
            AnimatorStateInfo animatorStateInfo = iGO.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            if (!animatorStateInfo.IsName(eActorState.Die.ToString()))
            {
                iGO.GetComponent<Animator>().CrossFade(eActorState.Die.ToString(), 0.2f);

                if (iGO.GetComponent<ActorRoots>() != null && iGO.GetComponent<ActorRoots>().Main_Root != null)
                {
                    iGO.GetComponent<ActorRoots>().Main_Root.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Fills the title group from the current section: section name, enemy lineup type name, and
    /// the description of a level-1 skill built from the section's buff, or empty text when the
    /// section has no buff.
    /// </summary>
    void SetTitleText()
    {
        ExperimentSectionData _sectionData = Singleton<ExperimentModule>.Ins.GetExperimentSectionData(Singleton<ExperimentModule>.Ins.GetNowExperimentSection());
        ExperimentAllSectionData _allSection = Singleton<ExperimentModule>.Ins.GetOneExperimentAllSectionData(Singleton<ExperimentModule>.Ins.GetNowExperimentSection());

        ExperimentLineupData _lineUp = Singleton<ExperimentModule>.Ins.GetExperimentLineupData(_allSection.ExPerimentLineUpID);
        ExperimentBuffData _buffData = Singleton<ExperimentModule>.Ins.GetExperimentBuffData(_allSection.ExPerimentBuffID);

        if (_buffData != null)
        {
            Skill tempBuffData = new Skill(_buffData.buff, 1, 0, SkillEnum.eSkillType.active);
            GetGO(TitleGruopGO.transform, "SkillDescText").GetComponent<UnityEngine.UI.Text>().text = tempBuffData.SkillData.N_Get_SkillDes(tempBuffData);
        }
        else
        {
            GetGO(TitleGruopGO.transform, "SkillDescText").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        }
        GetGO(TitleGruopGO.transform, "LevelText").GetComponent<UnityEngine.UI.Text>().text = _sectionData.sectionName;
        GetGO(TitleGruopGO.transform, "TitleText").GetComponent<UnityEngine.UI.Text>().text = _lineUp.lineupType.enemyLineupTypeName;
    }

    /// <summary>
    /// Shows the remaining and maximum reset counts. With resets left, the off overlay is hidden
    /// and a click handler is attached only if the button has no BtnClickEvent yet; with none left,
    /// the overlay is shown and the existing handler is cleared.
    /// </summary>
    private void SetResetBtn()
    {
        GameObject iResetBtnGO = GetGO(transform, "Reset_Btn");
        GameObject iResetOffBtnGO = GetGO(iResetBtnGO.transform, "ResetOff_Btn");
        GameObject iResetTextGO = GetGO(transform, "ResetNumText");
        GetGO(iResetBtnGO.transform, "ResetText").GetComponent<UnityEngine.UI.Text>().text = GetGameText(eGameText.UIPhrase.Team.FullPower);

        iResetTextGO.GetComponent<UnityEngine.UI.Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Experiment.ALL_RESET), Singleton<ExperimentModule>.Ins.GetAllReset(), Singleton<ExperimentModule>.Ins.GetMaxRestCount());

        if (Singleton<ExperimentModule>.Ins.GetAllReset() > 0)
        {
            iResetOffBtnGO.SetActive(false);

            if (iResetBtnGO.GetComponent<BtnClickEvent>() == null)
            {
                iResetBtnGO.AddComponent<BtnClickEvent>().OnBtnClickCall = ResetBtnClick;
            }
        }
        else
        {
            iResetOffBtnGO.SetActive(true);
            if (iResetBtnGO.GetComponent<BtnClickEvent>() != null)
            {
                iResetBtnGO.GetComponent<BtnClickEvent>().OnBtnClickCall = null;
            }
        }
    }

    void ResetBtnClick()
    {
        RunOnUpdateUI = false;
        // The callback's flag tells whether a reset happened; on false nothing on screen changes.
        Singleton<ExperimentModule>.Ins.OpenResetUI((bool iState) =>
        {
            if (iState)
            {
                SetResetBtn();

                // Each shown model is turned off and on again, and the role list is rebuilt from
                // the module's HP map inside the same loop, so this runs once per shown model.
                foreach (var item in RoleModelList)
                {
                    if (item.Value == null)
                    {
                        continue;
                    }
                    item.Value.SetActive(false);
                    item.Value.SetActive(true);
                    List<RoleMain> iRoleMainList = new List<RoleMain>();

                    foreach (var roleBlood in Singleton<ExperimentModule>.Ins.GetAllRoleHpRate().TeamBloodList)
                    {
                        iRoleMainList.Add(GetRoleMainBySID(roleBlood.Key));
                    }
                    InitRoleIconList(iRoleMainList);
                }
            }
        });
    }

    /// <summary>
    /// The number shows energy in thousands and the bar fills per OneEnergyNumber. Example: 3000
    /// energy shows 3 and fills the bar to 0.6.
    /// </summary>
    private void SetTeamEnergyStatic(int iEnergyValue)
    {
        GetGO(TitleGruopGO.transform, "SpText").GetComponent<UnityEngine.UI.Text>().text = BattleFormula.FloatToInt(((float)iEnergyValue) / 1000).ToString();

        float energyValue = ((float)iEnergyValue) / OneEnergyNumber;
        SetImageFillment(EnergyBar.GetComponent<UnityEngine.UI.Image>(), energyValue);
    }

    /// <summary>
    /// Replaces the slot map with one wrapper per team position. iHero2D must hold at least
    /// ROLE_COUNT_IN_PVE_TEAM entries, or the indexing throws.
    /// </summary>
    void Init2D_HUD(BaseHero2DMember[] iHero2D)
    {
        m2D_HeroList = new Dictionary<int, HeroEX2DMember>();

        for (int i = 0; i < RPS_Const.ROLE_COUNT_IN_PVE_TEAM; i++)
        {
            HeroEX2DMember _memberList = new HeroEX2DMember();
            _memberList.Hero2DM = new BaseHero2DMember();
            _memberList.Hero2DM = iHero2D[i];

            m2D_HeroList.Add(i, _memberList);
        }
    }

    /// <summary>
    /// On a duplicate serial ID it logs and returns without taking the model, so that GameObject
    /// stays where it is.
    /// </summary>
    void AddModelToPool(int iSID, GameObject iModelGO)
    {
        if (RoleModelPool.ContainsKey(iSID))
        {
            Debug.LogError("該角色已建立在池中!,請檢查是否重覆建立");
            return;
        }
        RoleModelPool.Add(iSID, iModelGO);
        iModelGO.AddChild(ModelPool);
    }

    bool GetModelInPool(int iSID)
    {
        return RoleModelPool.ContainsKey(iSID);
    }

    /// <summary>
    /// Taking a model removes it from the pool, handing ownership back to the caller. On a miss it
    /// logs and returns a new empty GameObject instead of null.
    /// </summary>
    GameObject GetModel(int iSID)
    {
        if (RoleModelPool.ContainsKey(iSID))
        {
            GameObject NowGo = RoleModelPool[iSID];
            RoleModelPool.Remove(iSID);
            return NowGo;
        }
        else
        {
            Debug.LogError("該角色不在池中,請檢查建立順序");
            return new GameObject();
        }
    }

    void Start()
    {
        // The base view gets this screen's handlers for order, filter, start, list update and
        // auto-team. OnUIInitStart runs once the base setup is ready.
        InitTeamEditGO(OnUIInitStart, eEditTeamType.Experiment, OnOrderChange, OnFilterChange, OnStartBtnClickEvent, UpdateRoleIconList, null, GetTop5RoleMain);

        #region UI Function Method

        void OnUIInitStart()
        {
            // When a home background scene exists, it shows the team_hero part and hides
            // challenge_main; OnUpdateUI repeats this after a fight.
            if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
            {
                Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "challenge_main").SetActive(false);
                GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "team_hero").SetActive(true);
            }

            GameObject iTargetGO = GetGO(transform, "HUDTarget");
            Init_RTCameraAndHUD(iTargetGO, (GameObject iRTCamera, BaseHero2DMember[] iHUDs) => {

            // Without a camera nothing below runs, so ModelContent, the HUD slots and UIInitEnd
            // are never set up.
            if (iRTCamera == null) return;


            Singleton<ExperimentModule>.Ins.RoleModelParentRoot = iRTCamera;
            ModelContent = GetGOs(Singleton<ExperimentModule>.Ins.RoleModelParentRoot.transform, EnumToStringArray<eRT_HeroPos>());
                mSeqRoleMain = new List<RoleMain>();
                Init2D_HUD(iHUDs);

                // Runs RemoveModel only for its callback. The list shows every role in the
                // module's HP map, and the models show only FightRoleList; UIInitEnd is called
                // after both are built.
                StartCoroutine(RemoveModel(() =>
                {
                    List<RoleMain> iRoleMainList = new List<RoleMain>();
                    foreach (var item in Singleton<ExperimentModule>.Ins.GetAllRoleHpRate().TeamBloodList)
                    {
                        iRoleMainList.Add(GetRoleMainBySID(item.Key));
                    }

                    List<RoleMain> iNowFightRoleMainList = new List<RoleMain>();
                    foreach (var SID in FightRoleList)
                    {
                        iNowFightRoleMainList.Add(GetRoleMainBySID(SID));
                    }

                    InitRoleIconList(iRoleMainList);
                    CreateModelList(iNowFightRoleMainList);
                    UIInitEnd();
                }));
            });
        }
        #endregion
    }
    /// <summary>
    /// The ContextMenu attribute also lets this be run from the component's Inspector menu in the
    /// editor.
    /// </summary>
    [ContextMenu("自動組隊")]
    public void GetTop5RoleMain()
    {
        List<RoleMain> iRoleList = new List<RoleMain>();
        foreach (var item in Singleton<ExperimentModule>.Ins.GetAllRoleHpRate().TeamBloodList)
        {
            if (item.Value > 0)
            {
                iRoleList.Add(GetRoleMainBySID(item.Key));
            }
        }
        List<RoleMain> _top5RoleMain = GetTop5RoleMain(iRoleList);
        FightRoleList = new List<int>();
        foreach (var item in _top5RoleMain)
        {
            FightRoleList.Add(item.serialID);
        }

        StartCoroutine(RemoveModel(() =>
        {
            CreateModelList(_top5RoleMain);
        }));
        foreach (var item in mSeqRoleMain)
        {
            if (item == null)
            {
                continue;
            }
            MyHeroMember _ScrollRole = GetScrollRoleMainBySid(item.serialID);
            if (_ScrollRole != null)
            {
                if(FightRoleList.Contains(item.serialID))
                {
                    _ScrollRole.SetIsSelect(true);
                    _ScrollRole.SetTeamStatus(true);
                }
                else
                {
                    _ScrollRole.SetIsSelect(false);
                    _ScrollRole.SetTeamStatus(false);
                }
            }
        }
    }

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
        // This path runs through TeldatiaThread rather than StartCoroutine, so the models are pooled
        // before the model root and this view are destroyed.
        TeldatiaThread.Start(RemoveModel(() =>
        {
            Object.Destroy(Singleton<ExperimentModule>.Ins.RoleModelParentRoot);
            Object.Destroy(this.gameObject);
        }));
    }

    /// <summary>
    /// Parks the models before destroying the shared model root, then dismisses this view and
    /// destroys it when the dismiss finishes.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        StartCoroutine(RemoveModel(() =>
        {
            Object.Destroy(Singleton<ExperimentModule>.Ins.RoleModelParentRoot);
            OnUIDismiss(() =>
            {
                DesrtoyUIView_MySelf();
            });
        }));
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    /// <summary>
    /// GoBackMainUI wins and closes the screen. Otherwise a full rebuild runs only after a fight
    /// request: it clears die flags, reloads the team and HP map from the module, and rebuilds
    /// list, models and title. The flag is cleared on every path.
    /// </summary>
    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
    {
        base.OnUpdateUI(iDestroyUIClassTyps, iObject);
        if (Singleton<ExperimentModule>.Ins.GoBackMainUI)
        {
            OnEscKeyCalled();
        }
        else if (RunOnUpdateUI)
        {
            Singleton<ExperimentModule>.Ins.ClearPlayDie();
            Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);
            if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
            {
                Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "challenge_main").SetActive(false);
                GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "team_hero").SetActive(true);
            }
            // After a fight the module's team is the source, replacing any local picks.
            FightRoleList.Clear();
            FightRoleList.AddRange(Singleton<ExperimentModule>.Ins.GetNowExperimentTeam());

            List<RoleMain> iNowFightRoleMain = new List<RoleMain>();

            foreach (var SID in FightRoleList)
            {
                iNowFightRoleMain.Add(GetRoleMainBySID(SID));
            }

            List<RoleMain> iRoleMainList = new List<RoleMain>();
            foreach (var item in Singleton<ExperimentModule>.Ins.GetAllRoleHpRate().TeamBloodList)
            {
                iRoleMainList.Add(GetRoleMainBySID(item.Key));
            }

            // Both calls rebind the scroll; the second also applies the current sort and refreshes
            // the energy display, so its order is the one left in mSeqRoleMain.
            UpdateRoleIconList(iRoleMainList); //listroll
            CreateModelList(iNowFightRoleMain);
            InitRoleIconList(iRoleMainList);//Left List
            SetTitleText();
        }
        RunOnUpdateUI = false;
    }
}
