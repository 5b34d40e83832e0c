/*
 * Runs the world-boss team-editing screen. It lists the player's own heroes and invitable friends'
 * heroes in a scrolling list and toggles them into the two team lists held by WorldBossModule. It
 * shows each chosen hero as a 3D model at a render-texture position, with a 2D HUD slot that
 * follows the model. Awake resolves child objects by enum names. Start passes this view's handlers
 * to InitTeamEditGO; once the render camera and HUDs exist, it runs the HUD, button, boss-info,
 * event-skill and hero-position setup in that order. Clicks on list rows or models go through
 * InfoContent_CheckMine or InfoContent_CheckFriend, then SetIconCheck, which updates row
 * highlights and rebuilds m3D_HeroList and the m2D_HeroList slots.
 */
using System.Collections.Generic;
using UnityEngine;
using com.teldatia.game.protobuf;
using UnityEngine.UI;

public class WorldBoss_EditTeamUIView_CBT2 : EditTeamUIView_Base
{
    /// <summary>
    /// Member names are looked up as child objects through EnumToStringArray and GetGOs, and each
    /// value is the index of that object in mWorldBoss_BossInfo, so names and order must match the
    /// prefab.
    /// </summary>
    private enum eWorldBoss_BossInfo
    {
        None = -1,
        Activty = 0, //需要有正克制 
        Activity_Text = 1,
        /// <summary>
        /// SkillRoot_1 to SkillRoot_3 must stay at consecutive values 2 to 4, because InitBossInfo
        /// places the boss skill icons at index 2 + slot number.
        /// </summary>
        SkillRoot_1 = 2,
        SkillRoot_2 = 3,
        SkillRoot_3 = 4,
        EventSkillIconRoot = 5,
        Change_Btn = 6,
        EventSkillChangeView = 7,
        MAX = 8,
    };
    /// <summary>
    /// Filled once in Awake and indexed by eWorldBoss_BossInfo values throughout the class.
    /// </summary>
    private GameObject[] mWorldBoss_BossInfo;
    /// <summary>
    /// Position anchors under the render-texture camera root, resolved by eRT_HeroPos names in the
    /// Start callback; Load3DModel does nothing while this is still null.
    /// </summary>
    private GameObject[] RT_HeroPos;

    //Start UI
    /// <summary>
    /// 創建的UI有需要給參數請這邊處理
    /// </summary>
    /// <param name="iObject">回傳object[]型態</param>
    public override void OnCreateUISend(params object[] iObject)
    {       
    }

    /// <summary>
    /// 直接UI關閉UI，這邊需要處理的內容
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        // Passing false plays the sound and destroys the render root but skips OnUIDismiss, since
        // the object is destroyed directly on the next line.
        CloseThisUI(false);
        Destroy(gameObject);
    }

    /// <summary>
    /// 處理是否要UI關閉
    /// </summary>
    public override void OnEscKeyCalled()
    {
        // Uses the default true, so OnUIDismiss runs and this view destroys itself in its
        // callback; the return button is wired to this same method in Awake.
        CloseThisUI();
    }

    /// <summary>
    /// 保留吧!可能合做會需要的地方
    /// </summary>
    /// <param name="iObject"></param>
    public override void OnUIMessage(params object[] iObject)
    {        
    }

    /// <summary>
    /// 檢查UI是否有顯示
    /// </summary>
    /// <param name="iDestroyUIClassTyps"></param>
    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
    {
        base.OnUpdateUI(iDestroyUIClassTyps, iObject);
        // When this view is updated again, the home 3D roots are hidden and the edit-team root is
        // shown; each root is null-checked because the module may not have set it.
        if (Singleton<WorldBossModule>.Ins.WorldFight_Home_3DRoot != null)
        {
            Singleton<WorldBossModule>.Ins.WorldFight_Home_3DRoot.SetActive(false);
        }
        if (Singleton<WorldBossModule>.Ins.WorldFight_Home_3DModelRoot != null)
        {
            Singleton<WorldBossModule>.Ins.WorldFight_Home_3DModelRoot.SetActive(false);
        }
        if (Singleton<WorldBossModule>.Ins.WorldFight_EditTeam_3DRoot != null)
        {
            Singleton<WorldBossModule>.Ins.WorldFight_EditTeam_3DRoot.SetActive(true);
        }
    }
    //End UI

    #region Native UI
    //開始開UI
    private void Awake()
    {
        // Cleared so that the first complete model load in Load3DModelFinish calls UIInitEnd
        // exactly once.
        mIsInit = false;
        m_ReturnBtnGO = CreateReturnButton_AndAutoAddParent();
        m_ReturnBtnGO.AddComponent<ReturnBtnScript>();
        m_ReturnBtnGO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(Singleton<WorldBossModule>.Ins.WorldBossData.boss1_LvDesc);
        m_ReturnBtnGO.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled);
        // The returned array follows the enum order, which is what lets the enum values act as
        // indexes.
        mWorldBoss_BossInfo = GetGOs(this.EnumToStringArray<WorldBoss_EditTeamUIView_CBT2.eWorldBoss_BossInfo>());
        // The change-view children are searched under the EventSkillChangeView object, so the
        // lookup on the previous line must run first.
        mEventSkillChangeGo = GetGOs(mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.EventSkillChangeView].transform, this.EnumToStringArray<eEventChangeView>());
        GetGO("ActivtyTitle_Text").SetText(GetGameText(eGameText.UIPhrase.WorldBoss.nowActivity));
        CreateHomeButton_AndAutoAddParent();
    }

    //開始要Create的物件或是初始化我的UI前需要處理的
    private void Start()
    {
        // Cached here rather than in Awake; Update reads it, which works because Unity runs Start
        // before the first Update.
        mWBM = Singleton<WorldBossModule>.Ins;
        // The first lambda runs when the base class has the team-edit objects ready; the trailing
        // arguments are this view's sort, filter, start-battle, page and auto-team handlers, with
        // null in one handler slot.
        InitTeamEditGO(() =>
        {
            // An empty team is seeded with the player's leader role so the screen opens with at
            // least one hero.
            if (mWBM.NowTeamNum == 0)
            {
                mWBM.AddMyTeam(Singleton<PlayerModule>.Ins.iconClass.leaderRole.roleSid);
            }
            //建構初始隊伍(排除自己,避免玩家自己加入隊伍)
            mWBM.ClearFriendTeam();
            if (Singleton<WorldBossModule>.Ins.WorldFight_Scene != null)
            {
                // The edit-team 3D root is the "team_hero" child of the fight scene; it is shown
                // here and the home roots are hidden, matching OnUpdateUI.
                Singleton<WorldBossModule>.Ins.WorldFight_EditTeam_3DRoot = GetGO(Singleton<WorldBossModule>.Ins.WorldFight_Scene.transform, "team_hero");
                if (Singleton<WorldBossModule>.Ins.WorldFight_EditTeam_3DRoot != null)
                {
                    Singleton<WorldBossModule>.Ins.WorldFight_EditTeam_3DRoot.SetActive(true);
                }
                if (Singleton<WorldBossModule>.Ins.WorldFight_Home_3DRoot)
                {
                    Singleton<WorldBossModule>.Ins.WorldFight_Home_3DRoot.SetActive(false);
                }
                if (Singleton<WorldBossModule>.Ins.WorldFight_Home_3DModelRoot)
                {
                    Singleton<WorldBossModule>.Ins.WorldFight_Home_3DModelRoot.SetActive(false);
                }
            }
            GameObject HUDGO = GetGO(transform, "HUDTarget");
            // If no render camera comes back, the callback returns and none of the HUD, boss-info
            // or model setup below runs.
            Init_RTCameraAndHUD(HUDGO, (GameObject iRTCamera, BaseHero2DMember[] iHUDs) =>
            {
                if (iRTCamera == null)
                {
                    return;
                }
                mRT_Root = iRTCamera;
                // RT_HeroPos must be set before InitHeroPos, since Load3DModel parents each model
                // to RT_HeroPos[index].
                RT_HeroPos = GetGOs(mRT_Root.transform, this.EnumToStringArray<eRT_HeroPos>());
                // Init2D_HUD must come before InitHeroPos, because InitHeroPos walks m2D_HeroList
                // and Set2DGoState writes models into it.
                Init2D_HUD(iHUDs);
                InitBtn();
                InitBossInfo();
                InitEventChangeView();
                InitHeroPos();
            });
        },eEditTeamType.WorldBoss, SortChangeClick,FilterChangeClick,StartBattleClick, null, PageClick,GetTop5RoleMain);
    }

    /// <summary>
    /// Each frame the Activty panel is shown or hidden from IsOpenActivity, replacing whatever
    /// InitBossInfo chose.
    /// </summary>
    private void Update()
    {
        if(mWBM.IsOpenActivity)
        {
            mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.Activty].SetActive(true);
        }
        else
        {
            mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.Activty].SetActive(false);
        }
    }
    /// <summary>
    /// 關閉UI
    /// </summary>
    /// <param name="iNeedUICall">是否需要回原本的UI</param>       
    void CloseThisUI(bool iNeedUICall = true)
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        // The render-texture root is owned by this view and is destroyed on every close path.
        if (mRT_Root != null)
        {
            Destroy(mRT_Root);
        }
        if (iNeedUICall)
        {
            // The view destroys itself only after OnUIDismiss finishes and calls back.
            OnUIDismiss(() =>
            {
                DesrtoyUIView_MySelf();
            });
        }
    }

    //初始化HUD的結構
    void Init2D_HUD(BaseHero2DMember[] iHero2D)
    {
        // Builds slots keyed 0 to ROLE_COUNT_IN_PVE_TEAM - 1, so iHero2D must hold at least that
        // many entries. Hero3DM stays null until Set2DGoState fills the slot.
        m2D_HeroList = new Dictionary<int, Hero2DMember>();
        for (int i = 0; i < RPS_Const.ROLE_COUNT_IN_PVE_TEAM; ++i)
        {
            Hero2DMember tH2 = new Hero2DMember();
            tH2.Hero2DM = new BaseHero2DMember();
            tH2.Hero2DM = iHero2D[i];
            tH2.Hero3DM = null;
            // Each HUD root reports its slot index to HeroModelClick, so clicking a model acts on
            // the hero placed in that slot.
            tH2.Hero2DM.Hero2DMainRoot.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, HeroModelClick);
            m2D_HeroList.Add(i, tH2);
        }
    }

    //初始化按鈕要點的onclick
    void InitBtn()
    {
        // The friend page is the one opened first.
        SetWorldBossTeamPageClick(eEditTeam.Btn_Friend);
    }
    void InitBossInfo()
    {
        // Visibility rule: the panel is hidden without an activity. When both SexType and
        // AttributeType are negative, it is hidden only if the restrain list is non-empty and its
        // first entry is negative. Example: -1, -1 with [-1] hides it; with [4] or an empty list
        // it shows; SexType 0 shows it whatever the list holds.
        if (mWBM.WB_Activity == null)
        {
            mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.Activty].SetActive(false);
        }
        else
        {
            if(mWBM.WB_Activity.SexType < 0 && mWBM.WB_Activity.AttributeType < 0)
            {
                if (mWBM.WB_Activity.RoleInfo_Restrain.Count>0 && mWBM.WB_Activity.RoleInfo_Restrain[0] < 0)
                {
                    mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.Activty].SetActive(false);
                }
                else
                {
                    mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.Activty].SetActive(true);
                }
            }
            else
            {
                mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.Activty].SetActive(true);
            }
        }
		// activeInHierarchy is false whenever the panel was hidden above, so WB_Activity is read
		// here only after the branch that found it non-null.
		if(mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.Activty].activeInHierarchy)
        {
            mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.Activity_Text].GetComponent<Text>().text = mWBM.WB_Activity.RestrainDesc;
		}
        if (mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.EventSkillChangeView] != null)
        {
            mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.EventSkillChangeView].SetActive(false);
        }
        //創建Boss的技能
        RoleMainData tBossData = Singleton<WorldBossModule>.Ins.WorldBossData.boss1_Info;
        // The boss role built from roleMainID is passed to the icon loader alongside each skill.
        RoleMain tRoleData = new RoleMain(tBossData.roleMainID);
        // Slot 0 shows the loop skill, slot 1 the active skill and slot 2 the awakeSub skill; each
        // skill is read from skillData at its enum's integer value.
        for (int i = 0; i < 3; i++)
        {
            SkillEnum.eSkillType tSkillType = SkillEnum.eSkillType.awake;
            if (i == 0)
            {
                tSkillType = SkillEnum.eSkillType.loop;
            }
            else if (i == 1)
            {
                tSkillType = SkillEnum.eSkillType.active;
            }
            else
            {
                tSkillType = SkillEnum.eSkillType.awakeSub;
            }
            SkillData tSD = mWBM.WorldBossData.boss1_Info.skillData[(int)tSkillType];
            // A per-iteration copy, because the async icon callback would otherwise capture the
            // shared loop variable and see its final value.
            int nowNum = i;
            // A null skill entry leaves that slot empty.
            if (tSD != null)
            {
                Skill tSkill = new Skill(tSD, 1, 0, tSkillType);
                Singleton<GlobalIconModule>.Ins.GetSkillIcon(tSkill, tRoleData, (Skill iSkill, SkillIcon iSkillIcon) =>
                {
                    if (iSkillIcon == null)
                    {
                        return;
                    }
                    // 2 + nowNum maps slots 0, 1 and 2 to SkillRoot_1, SkillRoot_2 and
                    // SkillRoot_3.
                    Utility.AddChild(iSkillIcon.gameObject, mWorldBoss_BossInfo[2 + nowNum], false);
                });
            }
        }

        //處理BOSS期間的技能改變
        mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.Change_Btn].AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            if (mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.EventSkillChangeView] != null)
            {
                mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.EventSkillChangeView].SetActive(true);
            }
            SetEventChangeSkillSelect(mNowSelectEventSkillNum);
        };

        mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.Change_Btn].GetComponent<BtnClickEvent>().InputID = "21_04";
        // Shows the current global-fight skill icon; AddEventIcon skips the rebuild when that icon
        // is already shown.
        AddEventIcon();
        GetGO(mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.Change_Btn].transform, "ChangeText").SetText(eGameText.UIPhrase.WorldBoss.change);
        GetGO("Info1Text").SetText(eGameText.UIPhrase.WorldBoss.timeSkill);
        GetGO("SkillText").SetText(eGameText.UIPhrase.WorldBoss.bossSkill);
    }
    /// <summary>
    /// Index into the list from GetAllBossEventSkill; set by SetEventChangeSkillSelect and passed
    /// to SetBossEventSkill on confirm.
    /// </summary>
    int mNowSelectEventSkillNum;
    /// <summary>
    /// Names of children under the change view: skill_content_copy is the template cloned once per
    /// event skill, and content is the parent the clones are added to.
    /// </summary>
    public enum eEventChangeView
    {
        None = -1,
        ConfirmChange_Btn = 0,
        Close_Btn = 1,
        skill_content_copy = 2,
        content = 3,
        Max = 4,
    };
    GameObject[] mEventSkillChangeGo;
    /// <summary>
    /// One clone per event skill, in the same order as GetAllBossEventSkill, so a clone's index is
    /// also its skill index.
    /// </summary>
    GameObject[] mEventSkillChangeSkillGo;
    void InitEventChangeView()
    {
        mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.EventSkillChangeView].SetActive(false);
        // Stays 0 when the current global-fight skill matches no listed skill; if several match by
        // skillID, the last one wins.
        int originalSelect = 0;
        List<SkillData> ts = mWBM.GetAllBossEventSkill();
        mEventSkillChangeSkillGo = new GameObject[ts.Count];
        for (int i = 0; i < ts.Count; i++)
        {
            if (mWBM.GlobalFight_Skill.skillID == ts[i].skillID)
            {
                originalSelect = i;
            }
            GameObject tSkillIcon = GameObject.Instantiate(mEventSkillChangeGo[(int)eEventChangeView.skill_content_copy]);
            tSkillIcon.SetActive(true);
            mEventSkillChangeSkillGo[i] = tSkillIcon;
            // The clone reports its own index, which becomes the pending selection.
            tSkillIcon.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, (bool iStatus, int iNum) =>
            {
                SetEventChangeSkillSelect(iNum);
            });
            Skill tSkillIconSkill = new Skill(ts[i], 1, 0, SkillEnum.eSkillType.active);
            // The long-press tip shows each skill against the player's leader role.
            RoleMain tRole = RPSUtility.Convert.ToRoleLvCstrct(Singleton<PlayerModule>.Ins.iconClass.leaderRole);
            tSkillIcon.AddComponent<Global_MainUI_LongPress_Tip>().SetData(tSkillIconSkill, tRole, null, null);
            GameObject tSkillIcon_IconRoot = GetGO(tSkillIcon.transform, "skill_root");
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(ts[i].skillIcon, (GameObject iGo) =>
            {
                if (iGo != null)
                {
                    Utility.AddChild(iGo, tSkillIcon_IconRoot, false);
                    // The clone joins the content list only after its icon prefab loads, so rows
                    // appear in callback order; a failed load leaves the clone unparented.
                    Utility.AddChild(tSkillIcon, mEventSkillChangeGo[(int)eEventChangeView.content], false);
                }
            });
        }
        // The current skill is marked before the view is first opened.
        SetEventChangeSkillSelect(originalSelect);
        // Close hides the view without applying the pending selection.
        mEventSkillChangeGo[(int)eEventChangeView.Close_Btn].AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            if (mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.EventSkillChangeView] != null)
            {
                mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.EventSkillChangeView].SetActive(false);
            }
        };
        // Confirm applies the pending index to the module, then refreshes the icon on the boss
        // panel.
        mEventSkillChangeGo[(int)eEventChangeView.ConfirmChange_Btn].AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            if (mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.EventSkillChangeView] != null)
            {
                mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.EventSkillChangeView].SetActive(false);
            }
            Singleton<WorldBossModule>.Ins.SetBossEventSkill(mNowSelectEventSkillNum);
            AddEventIcon();
        };
        mEventSkillChangeGo[(int)eEventChangeView.ConfirmChange_Btn].GetComponent<BtnClickEvent>().InputID = "21_05";
        GetGO(mEventSkillChangeGo[(int)eEventChangeView.ConfirmChange_Btn].transform, "ChangeText").SetText(eGameText.UIPhrase.WorldBoss.change);
        // The title joins the "change" and "time skill" phrases.
        GetGO("TitleText").SetText(GetGameText(eGameText.UIPhrase.WorldBoss.change) + GetGameText(eGameText.UIPhrase.WorldBoss.timeSkill));
        GetGO(GetGO("skill_mask").transform, "Text").SetText(eGameText.UIPhrase.WorldBoss.longPressTip);
    }

    /// <summary>
    /// Shows the "Select" child only on clone iNum and stores iNum even when it matches no clone.
    /// Example: with three clones, iNum 1 marks only the second; iNum 5 marks none.
    /// </summary>
    void SetEventChangeSkillSelect(int iNum)
    {
        for (int i = 0; i < mEventSkillChangeSkillGo.Length; i++)
        {
            GameObject tSelect = GetGO(mEventSkillChangeSkillGo[i].transform, "Select");
            if (tSelect != null)
            {
                tSelect.SetActive(i == iNum);
            }
        }
        mNowSelectEventSkillNum = iNum;
    }

    /// <summary>
    /// Name of the icon currently shown; set only after a successful load, so a failed load is
    /// retried on the next call.
    /// </summary>
    string mEventSkillIconStr = string.Empty;
    void AddEventIcon()
    {
        GameObject tRoot = mWorldBoss_BossInfo[(int)eWorldBoss_BossInfo.EventSkillIconRoot];
        string tSkillIcon = mWBM.GlobalFight_Skill.skillIcon;
        if (mEventSkillIconStr == tSkillIcon)
        {
            return;
        }
        if (tRoot != null)
        {
            // Destroy takes effect at the end of the frame, so childCount and GetChild(i) stay
            // stable while this loop runs.
            for (int i = 0; i < tRoot.transform.childCount; i++)
            {
                Destroy(tRoot.transform.GetChild(i).gameObject);
            }
        }
        //prefab不需要每次都創建，避免往後可以選擇技能的話會一次創建很多個prefabs
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(tSkillIcon, (GameObject iGo) =>
        {
            if (iGo != null)
            {
                mEventSkillIconStr = tSkillIcon;
                Utility.AddChild(iGo, tRoot, false);
            }
        });
    }

    /// <summary>
    /// Brings m3D_HeroList up to date with the module's team lists, sorts it, and places every
    /// model by its list index. The loading overlay opened here is closed in Load3DModelFinish once
    /// init has finished.
    /// </summary>
    void InitHeroPos(bool iNeedLoading = true)
    {
        if(iNeedLoading)
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
        }
        // The list can be null after RemoveAll3DModel, so it is recreated here.
        if(m3D_HeroList == null)
        {
            m3D_HeroList = new List<HeroModelMember>();
        }

        //步驟1.先把自己的人數
        for (int i = 0; i < mWBM.MyTeam.Count; i++)
        {
            //有幾個隊伍就要Load哪幾個角色
            RoleMain tRole = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(mWBM.MyTeam[i]);
            if (tRole != null)
            {
                // Existing entries are matched by SID and kept, so heroes already on screen keep
                // their loaded models across rebuilds.
                if (m3D_HeroList.Find(_m => _m.SID == tRole.serialID) == null)
                {
                    HeroModelMember tH = new HeroModelMember();
                    tH.SID = tRole.serialID;
                    // PlayerID -1 marks an own hero; Set2DGoState and HeroModelClick branch on
                    // PlayerID < 0.
                    tH.PlayerID = -1;
                    tH.RoleMain = tRole;
                    tH.HeroModel = null;
                    m3D_HeroList.Add(tH);
                }
            }
        }

        //步驟2.再把好友隊伍資訊列出來
        if(mWBM.CanInvitedList.Count > 0)
        {
            for (int i = 0; i < mWBM.FriendTeam.Count; i++)
            {
                WorldBossInvitedClass tInvitedClass = mWBM.CanInvitedList.Find(_f => _f.playerID == mWBM.FriendTeam[i]);
                if (tInvitedClass != null)
                {
                    RoleMain tRole = Singleton<WorldBossModule>.Ins.GetFriendRoleMain(tInvitedClass.playerID);
                    if (m3D_HeroList.Find(_m => _m.SID == tRole.serialID) == null)
                    {
                        HeroModelMember tH = new HeroModelMember();
                        tH.SID = tRole.serialID;
                        tH.PlayerID = tInvitedClass.playerID;
                        tH.RoleMain = tRole;
                        tH.HeroModel = null;
                        m3D_HeroList.Add(tH);
                    }
                }
            }
        }

        //步驟3.依照Position排序
        m3D_HeroList.Sort((HeroModelMember x, HeroModelMember y) =>
        {
            if (x == null || y == null)
            {
                return 0;
            }
            if (x.RoleMain == null || y.RoleMain == null)
            {
                return 0;
            }
            return x.RoleMain.InfoSetting.battlePosition.CompareTo(y.RoleMain.InfoSetting.battlePosition);
        });

        //步驟4.將沒使用的2D介面關掉
        foreach (Hero2DMember tH in m2D_HeroList.Values)
        {
            if (tH != null)
            {
                tH.Hero2DM.HUD.enabled = false;
                tH.Hero2DM.Hero2DMainRoot.SetActive(false);
            }
        }

        //步驟5.Load 3DModel
        for (int i = 0; i < m3D_HeroList.Count; i++)
        {
            Load3DModel(i, m3D_HeroList[i]);
        }

    }


    /// <summary>
    /// iPos is the hero's index in the sorted list and serves both as the RT_HeroPos index and as
    /// the HUD slot key.
    /// </summary>
    private void Load3DModel(int iPos, HeroModelMember iHeroM)
    {
        if (iHeroM == null)
        {
            return;
        }
        if (RT_HeroPos == null)
        {
            return;
        }
        // A model is created only once per entry; after that, only its parent is changed.
        if (iHeroM.HeroModel == null)
        {
            Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(iHeroM.RoleMain.RoleModelID, iHeroM.RoleMain.StarLv, (GameObject iGO) =>
            {
                Utility.AddChild(iGO, RT_HeroPos[iPos], false);
                iHeroM.HeroModel = iGO;
                Set2DGoState(iPos, iHeroM);
                // Checked after each async load, so init completes when the last team model
                // arrives.
                Load3DModelFinish();
            });
        }
        else
        {
            // Reused models are re-parented without running the completion check.
            Utility.AddChild(iHeroM.HeroModel, RT_HeroPos[iPos], false);
            Set2DGoState(iPos, iHeroM);
        }
    }

    void Set2DGoState(int iPos, HeroModelMember i3DHero)
    {
        // Positions with no HUD slot keep their model but get no HUD.
        if (m2D_HeroList.ContainsKey(iPos))
        {
            m2D_HeroList[iPos].Hero3DM = i3DHero;
            m2D_HeroList[iPos].Hero2DM.SetHUDFollow(i3DHero.HeroModel);
            // Own heroes show only role data; friend heroes also show the icon data from their
            // invite entry.
            if (i3DHero.PlayerID < 0)
            {
                m2D_HeroList[iPos].Hero2DM.SetUIInfo(i3DHero.RoleMain);
            }
            else
            {
                m2D_HeroList[iPos].Hero2DM.SetUIInfo(mWBM.CanInvitedList.Find(_f => _f.playerID == i3DHero.PlayerID).detailClass.iconClassData, i3DHero.RoleMain);
            }           
        }
    }

    /// <summary>
    /// Checks that the first NowTeamNum entries all have models. Example: NowTeamNum 3 with two
    /// models loaded leaves isOK false until the third callback. Entries that are null or out of
    /// range are logged and do not block.
    /// </summary>
    void Load3DModelFinish()
    {
        bool isOK = true;
        for (int i = 0; i < mWBM.NowTeamNum; i++)
        {
            if (i < m3D_HeroList.Count)
            {
                if (m3D_HeroList[i] != null)
                {
                    if (m3D_HeroList[i].HeroModel == null)
                    {
                        isOK = false;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("RoleMain 資料為空請檢察 : " + i);
                }
            }
            else
            {
                Debug.LogError("隊伍人數跟模型人物不同請檢察");
            }
        }
        if (isOK)
        {
            // The first success finishes UI init; later successes only hide the loading overlay
            // opened by InitHeroPos.
            if (!mIsInit)
            {
                mIsInit = true;
                UIInitEnd();
            }
            else
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            }
        }
    }

    /// <summary>
    /// Destroys the model whose SID matches, drops its entry, then rebuilds positions without the
    /// loading overlay unless told not to.
    /// </summary>
    private void RemoveHeroModel(int iSid, bool iNeedInitPos = true)
    {
        if (m3D_HeroList == null)
        {
            m3D_HeroList = new List<HeroModelMember>();
        }
        int tRemoveNum = -1;
        //要照順序,要先刪Model->刪3DModel後再重置位子
        for (int i = 0; i < m3D_HeroList.Count; i++)
        {
            if (m3D_HeroList[i] != null && m3D_HeroList[i].SID == iSid)
            {
                tRemoveNum = i;
                //必須要放在這裡，否則會因為還沒初始化完就要刪除而報錯
                if (m3D_HeroList[i].HeroModel != null)
                {
                    Destroy(m3D_HeroList[i].HeroModel);
                }
                break;
            }
        }
        // An unknown SID removes nothing, but the rebuild below still runs.
        if (tRemoveNum >= 0)
        {
            m3D_HeroList.RemoveAt(tRemoveNum);
        }
        //刪掉在重置排序
        if (iNeedInitPos)
        {
            InitHeroPos(false);
        }
    }
    /// <summary>
    /// Destroys every loaded model and drops the list; InitHeroPos recreates it on the next
    /// rebuild.
    /// </summary>
    private void RemoveAll3DModel()
    {
        if (m3D_HeroList == null)
        {
            return;
        }
        for (int i = 0; i < m3D_HeroList.Count; i++)
        {
            if (m3D_HeroList[i] != null)
            {
                if (m3D_HeroList[i].HeroModel != null)
                {
                    Destroy(m3D_HeroList[i].HeroModel);
                }
            }
        }
        m3D_HeroList = null;//直接砍數值資料
    }

    //按了切換Page後該怎麼處理後續動作
    void PageClick(eEditTeam iType)
    {
        Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage", string.Empty);
        // Set before GetAllTypeRoleMain, which picks its source from mNowPage.
        mNowPage = iType;
        //把Sort搜尋條件做好
        mSeqRoleMain = Singleton<RoleMainModule>.Ins.GetRoleMainOnlyOrder(GetAllTypeRoleMain(false), NowCondition, NowOrder);
        //做列表顯示
        if (iType == eEditTeam.Btn_My)
        {
            SetMyRoleContent();
        }
        else
        {
            SetFriendContent();
        }
    }
    //按了Sort icon之後
    void SortChangeClick()
    {
        //有找到結果集
        if (mSeqRoleMain != null)
        {
            //從結果集中在做搜尋
            mSeqRoleMain = Singleton<RoleMainModule>.Ins.GetRoleMainOnlyOrder(mSeqRoleMain, NowCondition, NowOrder);
        }
        else
        {
            //都重搜尋一次
            mSeqRoleMain = Singleton<RoleMainModule>.Ins.GetRoleMainOnlyOrder(GetAllTypeRoleMain(false), NowCondition, NowOrder);
        }

        // SetSidForGo does nothing when the result set is empty.
        SetSidForGo();
    }
    //按了Filter icon之後
    void FilterChangeClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        List<RoleMain> tRMs = GetAllTypeRoleMain(false);
        //RoleList對角色做Filter還要做Sort
        Singleton<RoleMainModule>.Ins.GetRoleSequenceUIView(tRMs, (List<RoleMain> iRoleList) =>
            {
                mSeqRoleMain = iRoleList;
                if (mNowPage == eEditTeam.Btn_My)
                {
                    SetMyRoleContent();
                }
                else
                {
                    SetFriendContent();
                }
            }, NowCondition, NowOrder);
    }

    //會回傳自己和朋友的角色
    List<RoleMain> GetAllTypeRoleMain(bool iNeedAll = false)
    {
        List<RoleMain> tRMs = new List<RoleMain>();
        if (iNeedAll)
        {
            //若我的隊伍也要全加入
            tRMs.AddRange(GetOneTypeRoleMain(eEditTeam.Btn_My));
            tRMs.AddRange(GetOneTypeRoleMain(eEditTeam.Btn_Friend));
        }
        else
        {
            //依照目前Page來回傳內容
            if (mNowPage == eEditTeam.Btn_My)
            {
                tRMs.AddRange(GetOneTypeRoleMain(eEditTeam.Btn_My));
            }
            else
            {
                tRMs.AddRange(GetOneTypeRoleMain(eEditTeam.Btn_Friend));
            }
        }
        return tRMs;
    }
    /// <summary>
    /// Returns a new list, so callers can add or remove without changing the module's lists.
    /// </summary>
    List<RoleMain> GetOneTypeRoleMain(eEditTeam iTeamType)
    {
        List<RoleMain> tRM = new List<RoleMain>();
        if (iTeamType == eEditTeam.Btn_My)
        {
            tRM.AddRange(Singleton<RoleMainModule>.Ins.GetAllRole());
        }
        else
        {
            tRM.AddRange(Singleton<WorldBossModule>.Ins.FriendRoleMains);
        }
        return tRM;
    }
    //按了開始的掃蕩按鈕
    void StartBattleClick()
    {
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        // Only the own-hero list is checked, so a team of friends alone is refused.
        if (Singleton<WorldBossModule>.Ins.MyTeam.Count <= 0)
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.Team.WB_TeamLimit));                        
            return;
        }
        Singleton<WorldBossModule>.Ins.SyncChallegneRequest((ChallegneRequestRes iRes) =>
        {
        });
    }

    void SetSidForGo()
    {
        if (mSeqRoleMain == null || mSeqRoleMain.Count == 0)
        {
            return;
        }
        if (mNowPage == eEditTeam.Btn_My)
        {
            SetMyRoleContent();
        }
        else
        {
            SetFriendContent();
        }
    }
    //HeroModel的按鈕
    void HeroModelClick(bool iState, int iPos)
    {
        if (m2D_HeroList.ContainsKey(iPos))
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            Hero2DMember tH = m2D_HeroList[iPos];
            if(tH != null)
            {
                if(tH.Hero3DM.PlayerID < 0)
                {
                    InfoContent_CheckMine(tH.Hero3DM.RoleMain.serialID);
                }
                else
                {
                    InfoContent_CheckFriend(tH.Hero3DM.PlayerID);
                }
            }
        }
    }
    //開始+編排好友的英雄列表
    void SetFriendContent()
    {
        // Called per visible row of the recycled list; iNum indexes mSeqRoleMain, and the row is
        // hidden when no invite entry exists for its role.
        AddFriendHeroContentForLoop(mSeqRoleMain, (Transform iTrans, int iNum) =>
        {
            if (iNum >= mWBM.CanInvitedList.Count)
            {
                return;
            }
            RoleMain tRole = mSeqRoleMain[iNum];
            GameObject[] tGOs = GetGOs(iTrans, this.EnumToStringArray<eInfoContent>());
            FriendMember tF = ExtendFunction.GetorAddComponent<FriendMember>(iTrans.gameObject);
            tF.FriendData = Singleton<WorldBossModule>.Ins.RoleMainToIviteClass(tRole);//目前為了簡便都用domain class去認定比較好
            tF.FatherGo = iTrans.gameObject;
            tF.RoleMain = tRole;
            tF.Power = BattleValueInterFace.GetRolesPower(tF.RoleMain);
            tF.InfoContents = tGOs;
            WorldBossInvitedClass tInvitedClass = Singleton<WorldBossModule>.Ins.RoleMainToIviteClass(tF.RoleMain);
            if (tInvitedClass != null)
            {
                // Friend rows pass the friend's playerID, not a role serialID, to the click
                // handler.
                tF.InfoContents[(int)eInfoContent.ChoiceButton].GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(tInvitedClass.playerID, InfoContent_BtnClick);
                tF.FatherGo.SetActive(true);
                // Highlight follows FriendTeam membership, so rows keep the right state when
                // recycled.
                if (mWBM.FriendTeam.Contains(tInvitedClass.playerID))
                {
                    tF.SetIsSelect(true);
                }
                else
                {
                    tF.SetIsSelect(false);
                }
            }
            else
            {
                Debug.LogError("找不到好友使用的英雄資料~!!");
                tF.FatherGo.SetActive(false);
            }
            SetFriInfoContent(tF, InfoContent_BtnClick);
        });
    }

    //開始+編排自己的英雄列表
    void SetMyRoleContent()
    {
        // Own rows pass the role's serialID to the click handler and highlight from MyTeam
        // membership.
        AddMyHeroContentForLoop(mSeqRoleMain, (Transform iTrans, int iNum) => {
            if (iNum >= mSeqRoleMain.Count)
            {
                return;
            }
            RoleMain tRole = mSeqRoleMain[iNum];
            GameObject[] tGOs = GetGOs(iTrans, this.EnumToStringArray<eInfoContent>());
            MyHeroMember tM = ExtendFunction.GetorAddComponent<MyHeroMember>(iTrans.gameObject);
            tM.RoleMain = tRole;
            tM.FatherGo = iTrans.gameObject;
            tM.InfoContents = tGOs;
            tM.FightPower = BattleValueInterFace.GetRolesPower(tRole);
            tM.InfoContents[(int)eInfoContent.ChoiceButton].GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(tRole.serialID ,InfoContent_BtnClick);
            tM.FatherGo.SetActive(true);
            if (tRole != null)
            {
                if (mWBM.MyTeam.Contains(tRole.serialID))
                {
                    tM.SetIsSelect(true);
                }
                else
                {
                    tM.SetIsSelect(false);
                }
            }
            SetInfoContent(tM, InfoContent_BtnClick);
        });
    }

    //點擊自己或是朋友列表上的按鈕跳轉到sid
    void InfoContent_BtnClick(bool iStatus, int iId) 
    {
        if (mNowPage == eEditTeam.Btn_Friend)
        {
            InfoContent_CheckFriend(iId);
        }
        else
        {
            InfoContent_CheckMine(iId);
        }
    }
    //當選到好友英雄的處理方式
    void InfoContent_CheckFriend(int iId)
    {
        if(mWBM.FriendTeam.Contains(iId))
        {
            if (mWBM.RemoveOneFriendTeam(iId))
            {
                SetIconCheck(true, iId, false);
            }
        }
        else if(mWBM.NowTeamNum < RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
        {
            if(mWBM.FriendTeam.Count >= GetOtherSettingValue(eOtherSettings.WB_FriendLimit))
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), string.Format(GetGameText(eGameText.UIPhrase.Team.WB_FriendTeamLimit), GetOtherSettingValue(eOtherSettings.WB_FriendLimit).ToString()));
                return;
            }
            if (mWBM.AddFriendTeam(iId))
            {
                SetIconCheck(true, iId, true);
            }
        }
        else
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.Team.TeamFull));
        }
        return;
    }

    //當選到自己英雄的處理方式
    void InfoContent_CheckMine(int iId)
    {
        if(mWBM.MyTeam.Contains(iId))
        {
            if (mWBM.RemoveOneMyTeam(iId))
            {
                SetIconCheck(false, iId, false);
            }
        }
        else if(mWBM.NowTeamNum < RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
        {
            if (mWBM.AddMyTeam(iId))
            {
                SetIconCheck(false, iId, true);
            }
        }
        else
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.Team.TeamFull));
        }
    }

    /// <summary>
    /// ContextMenu lets Unity run this from the component's Inspector menu as well as from the
    /// auto-team button.
    /// </summary>
    [ContextMenu("自動組隊")]
    public void GetTop5RoleMain()
    {
        //This Roles
        List<RoleMain> tRMs = GetAllTypeRoleMain(true);
        List<RoleMain> tN_5 = GetTop5RoleMain(tRMs);
        int tFriNum = 0;
        List<RoleMain> RemoveClass = new List<RoleMain>();
        // A role not found among the player's own roles counts as a friend role; friend roles past
        // WB_FriendLimit are marked for removal. Example: a limit of 1 with two friend roles in
        // the top list drops the second one.
        for (int i = 0; i < tN_5.Count; i++)
        {
            if (Singleton<RoleMainModule>.Ins.GetRoleBySerialID(tN_5[i].serialID) == null)
            {
                if (tFriNum >= GetOtherSettingValue(eOtherSettings.WB_FriendLimit))
                {
                    RemoveClass.Add(tN_5[i]);
                }
                else
                {
                    tFriNum += 1;
                }
            }
        }
        if (RemoveClass.Count > 0)
        {
            foreach (RoleMain tRole in RemoveClass)
            {
                tN_5.Remove(tRole);
            }
            // Freed places are filled with the best own roles not already chosen, until
            // ROLE_COUNT_IN_PVE_TEAM is reached.
            List<RoleMain> tO_RMs = GetOneTypeRoleMain(eEditTeam.Btn_My);
            List<RoleMain> tN_RMs = GetTop5RoleMain(tO_RMs);
            foreach (RoleMain tO_RM in tN_RMs)
            {
                if (!tN_5.Contains(tO_RM))
                {
                    tN_5.Add(tO_RM);
                }
                if (tN_5.Count >= RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
                {
                    break;
                }
            }
        }
        //重置
        foreach (int tSid in mWBM.MyTeam)
        {
            SetIconCheck(false, tSid, false, true, false);
        }
        foreach (int tSid in mWBM.FriendTeam)
        {
            SetIconCheck(true, tSid, false, true, false);
        }
        // All models and team lists are cleared before the new team is added, so nothing from the
        // old team remains.
        RemoveAll3DModel();
        mWBM.ClearMyTeam();
        mWBM.ClearFriendTeam();
        // Each pick is added without rebuilding; the single InitHeroPos after the loop loads the
        // whole new team at once.
        foreach (var tR in tN_5)
        {
            if (Singleton<RoleMainModule>.Ins.GetRoleBySerialID(tR.serialID) == null)
            {
                WorldBossInvitedClass tInvitedClass = Singleton<WorldBossModule>.Ins.RoleMainToIviteClass(tR);
                if (tInvitedClass != null)
                {
                    mWBM.AddFriendTeam(tInvitedClass.playerID);
                    SetIconCheck(true, tInvitedClass.playerID, true, false, false);
                }
            }
            else
            {
                mWBM.AddMyTeam(tR.serialID);
                SetIconCheck(false, tR.serialID, true, false, false);
            }
        }
        InitHeroPos(true);
    }

    /// <summary>
    /// Finds the role's row in mSeqRoleMain: friends by reference to GetFriendRoleMain's result,
    /// own roles by serialID. A row is updated only if GetDataIndexObject returns an object for it;
    /// other rows take their highlight from the team lists when filled. Deselecting removes the
    /// model, and selecting rebuilds positions when iNeedInitPos is true.
    /// </summary>
    void SetIconCheck(bool iIsFriend, int iId, bool iState, bool iNeedLoading = true, bool iNeedInitPos = true)
    {
        if (iIsFriend)
        {
            int tValue = -1;
            RoleMain tRole = Singleton<WorldBossModule>.Ins.GetFriendRoleMain(iId);
            for (int i = 0; i < mSeqRoleMain.Count; i++)
            {
                if (mSeqRoleMain[i] == tRole)
                {
                    tValue = i;
                    break;
                }
            }
            ScrollObjectOnScreen tSOOS = null;
            if (tValue >= 0)
            {
                tSOOS = TeamLoopScroll.GetDataIndexObject(tValue);
            }
            if (tSOOS != null && tSOOS.objectTransform != null)
            {                
                FriendMember tSelectT = tSOOS.objectTransform.GetComponent<FriendMember>();

                if (tSelectT != null)
                {
                    tSelectT.SetIsSelect(iState);
                }
            }

            if (!iState)
            {
                // Friend models are keyed by the role's serialID, not the playerID passed in.
                RemoveHeroModel(tRole.serialID, iNeedInitPos);
            }
            else
            {
                if (iNeedInitPos)
                {
                    InitHeroPos(iNeedLoading);
                }
            }

        }
        else
        {
            int tValue = -1;
            for (int i = 0; i < mSeqRoleMain.Count; i++)
            {
                if (mSeqRoleMain[i].serialID == iId)
                {
                    tValue = i;
                    break;
                }
            }
            ScrollObjectOnScreen tSOOS = null;
            if (tValue >= 0)
            {
                tSOOS = TeamLoopScroll.GetDataIndexObject(tValue);
            }
            if (tSOOS != null && tSOOS.objectTransform != null)
            {                
                MyHeroMember tSelectT = tSOOS.objectTransform.GetComponent<MyHeroMember>();
                if (tSelectT != null)
                {
                    tSelectT.SetIsSelect(iState);
                }
            }

            if (!iState)
            {
                RemoveHeroModel(iId, iNeedInitPos);
            }
            else
            {
                if (iNeedInitPos)
                {
                    InitHeroPos(iNeedLoading);
                }
            }

        }
    }
    #endregion

    /// <summary>
    /// One entry per team hero: SID is the role serialID, PlayerID is -1 for own heroes or the
    /// friend's id, and HeroModel stays null until loaded.
    /// </summary>
    public class HeroModelMember
    {
        public int SID;
        public int PlayerID = -1;
        public RoleMain RoleMain;
        public GameObject HeroModel;
    }
    /// <summary>
    /// Pairs a HUD slot with the hero currently placed at that position.
    /// </summary>
    public class Hero2DMember
    {
        public BaseHero2DMember Hero2DM;
        public HeroModelMember Hero3DM;
    }
    /// <summary>
    /// Sorted by battle position and indexed by position; can be null after RemoveAll3DModel until
    /// the next InitHeroPos.
    /// </summary>
    List<HeroModelMember> m3D_HeroList = new List<HeroModelMember>();
    Dictionary<int, Hero2DMember> m2D_HeroList = new Dictionary<int, Hero2DMember>();
    /// <summary>
    /// Current sorted and filtered rows of the visible page; list callbacks and SetIconCheck index
    /// into it.
    /// </summary>
    List<RoleMain> mSeqRoleMain = new List<RoleMain>();
    eEditTeam mNowPage;
    WorldBossModule mWBM;
    GameObject m_ReturnBtnGO;
    const int LEASTMEMBER = 1;
    GameObject mRT_Root;
    /// <summary>
    /// Becomes true when the first full model load calls UIInitEnd.
    /// </summary>
    bool mIsInit = false;

}
