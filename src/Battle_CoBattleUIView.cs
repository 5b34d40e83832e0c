/*
 * Drives the cooperative-battle HUD. It routes battle show events to base-class helpers, refreshes
 * a countdown and the opposing actor's buff icons each frame, runs the auto-fight buttons and the
 * pause page, and fills in the two partner teams and combo messages from CoBattleModule. Start
 * calls InitBase, and the callback handed to base.InitBase sets mIsInitFinish before building
 * buttons, partner icons and the combo-message template. Update calls NeedUpdate, which does
 * nothing until that flag is set. m_Other_Btns, AttackPointAnim and bossOwnerBuffGos are filled
 * during init and read by the event and refresh methods afterwards.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// 協同戰鬥的戰鬥主介面
/// </summary>
public class Battle_CoBattleUIView : Battle_BaseUIView
{
    /// <summary>
    /// Each value is used as an index into m_Other_Btns, and its ToString() is the name of the
    /// GameObject looked up for it. MAX is the array length, which is 2.
    /// </summary>
    public enum OtherBtn
    {
        None = -1,
        Btn_AutoFight = 0,
        Btn_AutoOn,
        MAX
    };

    /// <summary>
    /// Its names are passed in declaration order to GetGOs, so each integer value indexes the
    /// returned array.
    /// </summary>
    public enum partner_ui
    {
        Team_A_Text = 0,
        Team_A,
        Team_B_Text,
        Team_B,
    };

    /// <summary>
    /// Names of the five hero slots under each team root, so at most five members of a team get an
    /// icon.
    /// </summary>
    public enum partner_head
    {
        Hero1 = 0,
        Hero2,
        Hero3,
        Hero4,
        Hero5,
    };

    /// <summary>
    /// Allocated by InitOtherBtns. Event_AutoFight indexes into it, so it must not run before that
    /// init.
    /// </summary>
    GameObject[] m_Other_Btns;                  //右方戰鬥中按鈕

    /// <summary>
    /// Shown and hidden by Event_Pause. OnEscKeyCalled reads its active state to choose between
    /// pausing and resuming.
    /// </summary>
    [TeldatiaUIAutoFindObj("PausePage_Root", TeldatiaUIAutoFindObj.eObjType.Obj)]
    public GameObject m_PausePage_Root;              //暫停打開的UI

    /// <summary>
    /// Star1 to Star3 and Condition_1 to Condition_3 are paired by position j in Event_Pause's
    /// star-condition loop.
    /// </summary>
    public GameObject Star1;

    public GameObject Star2;

    public GameObject Star3;

    public Text Condition_1;

    public Text Condition_2;

    public Text Condition_3;

    /// <summary>
    /// Becomes true only inside the InitBase callback, and NeedUpdate returns early until then.
    /// </summary>
    private bool mIsInitFinish = false;

    [TeldatiaUIAutoFindObj("Text_Time", TeldatiaUIAutoFindObj.eObjType.Obj)]
    public Text Text_Time;

    private GameObject bossBuffObject;
    /// <summary>
    /// Countdown format text, fetched once on the first GetBattleTimeForBattle call and then
    /// reused.
    /// </summary>
    private string mTimeStrFormat = string.Empty;
    /// <summary>
    /// Last string written to Text_Time, compared each frame so the label is only reassigned when
    /// it changes.
    /// </summary>
    private string mTimeStr = string.Empty;
    private CoBattleModule cobattleModule;
    public GameObject Chest_Icon;
    /// <summary>
    /// Template that ShowComboMessage clones for each new message. The template itself is never
    /// shown directly.
    /// </summary>
    private GameObject defaultComboMessageCopy;
    private Animator AttackPointAnim;

    /// <summary>
    /// Maps a buff's SkillSid to its icon object, one icon per sid. RefreshBossBuffIcon adds,
    /// updates and destroys entries to match the live effect list.
    /// </summary>
    private Dictionary<int, GameObject> bossOwnerBuffGos = new Dictionary<int, GameObject>();
    public override void OnCreateUISend(params object[] iObjects)
    {
         
    }

    /// <summary>
    /// 結束戰鬥要動作的CallBack
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public override void OnUIMessage(params object[] _Object)
    {
        // _Object[0] must hold an eBattleShowEventType. The later entries are positional and
        // differ for each event type.
        if (_Object == null) { return; }

        // Event types without a case here fall to default and are ignored.
        switch ((eBattleShowEventType)_Object[0])
        {
            case eBattleShowEventType.Number:
                {
                    // Entries 4 and 5 are optional. With a 4-element array the call gets
                    // eAttributes.None and false.
                    CreatBattleNumberTextOnUI((Actor)_Object[1]
                        , (BattleNumberType)_Object[2]
                        , _Object[3].ToString()
                        , _Object.Length >= 5 ? (eAttributes)_Object[4] : eAttributes.None
                        , _Object.Length >= 6 ? (bool)_Object[5] : false);
                }
                break;
            case eBattleShowEventType.BuffText:
                {
                    CreatBattleBuffTextOnUI((Actor)_Object[1]
                        , (string)_Object[2]
                        , (bool)_Object[3]);
                }
                break;
            case eBattleShowEventType.SkillName:
                {
                    SetAndShowSkillName((SkillData_Catch)_Object[1], (Actor)_Object[2]);
                }
                break;
            case eBattleShowEventType.CloseSkillName:
                {
                    CloseSkillName((Actor)_Object[1], (bool)_Object[2]);
                }
                break;
            case eBattleShowEventType.BattleBarrage:
                {
                    CreatBattleBarrage((Actor)_Object[1]);
                }
                break;
            case eBattleShowEventType.ShowBreakBar:
                {
                    HUDShowSpellBreak ((Actor)_Object [1]);
                }
                break;
            case eBattleShowEventType.ShowFlowTip:
                {
                    // The whole array is forwarded, and the helper reads its own indices.
                    ShowFlowTip(_Object); 
                }
                break;
            case eBattleShowEventType.AwakeName:
                {
                    // Entry 3 chooses between the player and enemy displays, entry 1 is the id and
                    // entry 2 the flag.
                    if ((eBattleTeam)_Object[3] == eBattleTeam.T_Player)
                    {
                        ShowAwakeName_Player((int)_Object[1], (bool)_Object[2]);
                    }
                    else
                    {
                        ShowAwakeName_Enemy((int)_Object[1], (bool)_Object[2]);
                    }
                }
                break;
            case eBattleShowEventType.AwakeTip:
                {
                    ShowAwakeTip((int)_Object[1], (bool)_Object[2]);
                }
                break;
            case eBattleShowEventType.ControlUI:
                {
                    ControlUIInOut(_Object);
                }
                break;
            case eBattleShowEventType.CloseActorHUD:
                {
                    CloseActorHUD(_Object);
                }
                break;
            case eBattleShowEventType.RemoveActorHUD:
                {
                    RemoveActorHUD(_Object);
                }
                break;
            case eBattleShowEventType.ShowDialog:
                {
                    ShowActorDialog(_Object[1].ToString(), (Actor)_Object[2]);
                }
                break;
            case eBattleShowEventType.AddTeachBtn:
                {
                    AddTeachBtn((int)_Object[1], _Object[2].ToString());
                }
                break;
            case eBattleShowEventType.ClearObjectPool:
                {
                    ClearPoolObject();
                }
                break;
            case eBattleShowEventType.AddAwakeTeachBtn:
                {
                    AddAwakeTeachBtn((int)_Object[1], (bool)_Object[2]);
                }
                break;
            case eBattleShowEventType.ShowCounterIcon:
                {
                    SetCounterStatus((Actor)_Object[1], (eCounterIconStatus)_Object[2]);
                }
                break;
            case eBattleShowEventType.ShowComboUIEffect:
                {
                    ShowComboUIEffect((TimeToEffect)_Object[1], (int)_Object[2]);
                }
                break;
            case eBattleShowEventType.ShowInterupUIEffect:
                {
                    ShowInterupUIEffect();
                }
                break;
            case eBattleShowEventType.CoBattle_Combo:
                {
                    // Entry 1 is the message text and entry 2 a SkillEffectTypeData id.
                    ShowComboMessage((string)_Object[1], (int)_Object[2]);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 做包的方法到別的UI時，可以直接靠那個UI的樹的排列去更新相對應的UI
    /// </summary>
    /// <param name="iDestroyUIClassType"></param>
    /// <param name="iObject"></param>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {
        // Esc does nothing before the battle state is set or once it has ended.
        if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle || Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.None) { return; }

        //教學關狀態不理睬暫停事件
        if (Singleton<BattleCenter>.Ins.GetIsTurtorial()) { return; }

        //awake中不理睬暫停事件
        if (Singleton<BattleCenter>.Ins.GetIsUseAwake()) { return; }

        //有開啟詳細Buff視窗時不用暫停．反之暫停
        if (mBuff_SubUI != null && mBuff_SubUI.gameObject != null && mBuff_SubUI.gameObject.activeInHierarchy == true) { return; }

        //暫停的狀態下再按會關閉暫停．反之打開
        if (m_PausePage_Root.activeInHierarchy == true)
        {
            // Esc toggles the pause: if the page is open it closes and the game resumes, otherwise
            // it pauses.
            Event_Pause(false);
        }
        else
        {
            Event_Pause(true);
        }
    }

    /// <summary>
    /// Fetches the CoBattleModule singleton on first access and caches it in cobattleModule.
    /// </summary>
    private CoBattleModule CbModule
    {
        get
        {
            if (cobattleModule == null)
            {
                cobattleModule = Singleton<CoBattleModule>.Ins;
            }
            return cobattleModule;
        }
    }

    /// <summary>
    /// 初始函式
    /// </summary>
    private void Start()
    {
        // Cleared so NeedUpdate stays idle until the base init callback runs.
        mIsInitFinish = false;
        InitBase(null);
    }

    private void Update()
    {
        // The base-class gate is checked first, and only then does NeedUpdate run its own init
        // check.
        if (!GetIsCanUpdate()) { return; }

        NeedUpdate();
    }

    /// <summary>
    /// 初始化底層使用的參數
    /// </summary>
    /// <param name="iCallBack"></param>
    public override void InitBase(Action iCallBack)
    {
        //初始化是否要秀下方精英敵人血條
        SetNeedEliteBar(true);

        //初始化是否要秀敵人的血條與dialog
        this.SetEnemyIsNeedHud(true);

        // SetNeedEliteBar and SetEnemyIsNeedHud are called above before base.InitBase, so the base
        // init already sees those settings.
        base.InitBase(() =>
        {
            if (MaskOfMove != null)
            {
                MaskOfMove.SetActive(false);
            }
            // Set before the Init* calls below, so nothing in them depends on the flag being
            // false.
            mIsInitFinish = true;
            // Must run before any Event_AutoFight call, because that method indexes m_Other_Btns.
            InitOtherBtns();
            InitPartnerIcon();

            // Assigns AttackPointAnim and the message template that ShowComboMessage needs.
            InitCombatMessage();
        });

        // When the battle ends, EndBattleWantToDo destroys this view.
        GetBC().AddEndBattleEvent(EndBattleWantToDo);

        GetBC().HideEnemyInit();

        // The "Buff" child of "MsgBuff" under the boss root becomes the template for boss buff
        // icons, and the container is made visible.
        var tmpT = GetGO(Boss_RootGoj.transform, "MsgBuff");
        bossBuffObject = GetGO(tmpT.transform, "Buff");
        tmpT.SetActive(true);
    }

    /// <summary>
    /// 需要Update的UI
    /// </summary>
    public override void NeedUpdate()
    {
        if (!mIsInitFinish) { return; }

        base.NeedUpdate();

        // Recomputed every frame, but Text_Time is only written when the string differs from
        // mTimeStr.
        string timeStr = GetBattleTimeForBattle();

        //時間
        if (mTimeStr.Equals(timeStr) == false)
        {
            mTimeStr = timeStr;
            if (Text_Time != null)
            {
                Text_Time.text = mTimeStr;
            }
        }

        RefreshBossBuffIcon();
    }

    /// <summary>
    /// 秀時間，特化給戰鬥用的時間(重>輕)
    /// </summary>
    private string GetBattleTimeForBattle()
    {
        // Remaining time is the limit minus the elapsed battle time, clamped to 0 so the countdown
        // never goes negative.
        var time = GetBC().battleLimitTime - GetBC().GetBattleTime();
        if (time < 0f)
        {
            time = 0f;
        }

        if (string.IsNullOrEmpty(mTimeStrFormat))
        {
            mTimeStrFormat = GetGameText(eGameText.UIPhrase.Global.formt_countdown_time);
        }

        // Example: time 75.5 gives s = 15, m = 1 and ms = 7550 % 100 = 50 hundredths. These fill
        // placeholders 0, 1 and 2 of the format as minutes, seconds and hundredths.
        int s = Mathf.FloorToInt(time % 60);
        int m = Mathf.FloorToInt(time / 60);
        int ms = Mathf.FloorToInt(((time * 100) % 100));

        return string.Format(mTimeStrFormat, m, s, ms);
    }
    #region  --------  Init Buttons  ---------After Verification
    /// <summary>
    /// 初始右方戰鬥中按鈕
    /// </summary>
    private void InitOtherBtns()
    {
        // Sized by MAX, which is 2: one slot each for Btn_AutoFight and Btn_AutoOn.
        m_Other_Btns = new GameObject[(int)OtherBtn.MAX];
        for (int i = 0; i < m_Other_Btns.Length; i++)
        {
            string iStr = ((OtherBtn)i).ToString();
            m_Other_Btns[i] = GetGO(iStr);
            if (m_Other_Btns[i] != null)
            {
                // The index i is registered with the click handler so BattleBtnClick can switch on
                // it. Objects that are not found get no handler.
                m_Other_Btns[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, BattleBtnClick, "1");
            }
        }

        // Both buttons start hidden, and the branches below decide which become visible.
        m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(false);

        var isEspeciallyLocalization = false;
        if (isEspeciallyLocalization)
        {
            m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
            m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(GetBC().AutoFight);
        }
        //教學關的話不能自動戰鬥．加速也不出現
        else if (Singleton<BattleCenter>.Ins.GetIsTurtorial())
        {
            // In a tutorial both auto buttons stay hidden.
            m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(false);
            ShowSpeedBtn(false, GetBC().thisBattleType);
            m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
        }
        else
        {
            // At or above VipLimit_Auto, Btn_AutoOn mirrors the current AutoFight flag. Below it,
            // auto-fight is forced off.
            int iVip = Singleton<PlayerModule>.Ins.vip;

            if (iVip >= VipLimit_Auto)
            {
                m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
                m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(GetBC().AutoFight);
            }
            else
            {
                m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
                m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
                // Clears BattleCenter's AutoFight so an earlier setting does not carry into a
                // player below the VIP limit.
                Event_AutoFight(false);
            }

            //秀加速
            ShowSpeedBtn(false, GetBC().thisBattleType);
        }
    }

    /// <summary>
    /// 秀出加速按鈕
    /// </summary>
    /// <param name="iState"></param>
    /// <param name="iBattleType"></param>
    private void ShowSpeedBtn(bool iState, eBattleType iBattleType = eBattleType.PVE)
    {
    }
    #endregion ----  Init Buttons  --------

    #region  --------  Event  ---------Completed Verification
    /// <summary>
    /// 戰鬥功鄒按鈕按下
    /// </summary>
    /// <param name="iBtnStatus"></param>
    /// <param name="iIndex"></param>
    private void BattleBtnClick(bool iBtnStatus, int iIndex)
    {
        // Uses the same guards as OnEscKeyCalled: clicks are ignored outside the battle or while
        // awake is in use.
        if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle || Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.None) { return; }

        //awake中不理睬暫停事件
        if (Singleton<BattleCenter>.Ins.GetIsUseAwake()) { return; }

        // iIndex is the OtherBtn index registered in InitOtherBtns.
        switch ((OtherBtn)iIndex)
        {
            // Btn_AutoFight turns auto-fight on, and Btn_AutoOn, shown while auto is active, turns
            // it off. The VIP check is skipped when IsTool() is true.
            case OtherBtn.Btn_AutoFight:
                {
                    if (Singleton<PlayerModule>.Ins.vip < VipLimit_Auto && !GetBC().IsTool())
                    {
                        HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv),
                            VipLimit_Auto.ToString()));
                    }
                    else
                    {
                        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                        Event_AutoFight(true);
                    }
                }
                break;
            case OtherBtn.Btn_AutoOn:
                {
                    if (Singleton<PlayerModule>.Ins.vip < VipLimit_Auto && !GetBC().IsTool())
                    {
                        HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv),
                            VipLimit_Auto.ToString()));
                    }
                    else
                    {
                        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                        Event_AutoFight(false);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 當最後可拿到獎材終點按下通知
    /// </summary>
    /// <param name="iType"></param>
    private void OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType iType)
    {
    }

    /// <summary>
    /// 請援
    /// </summary>
    private void Event_CallFreind()
    {
    }

    /// <summary>
    /// 暫停
    /// </summary>
    private void Event_Pause(bool iPause)
    {
        // The page visibility is set first in both branches, then time is frozen or restored.
        m_PausePage_Root.SetActive(iPause);
        
        if (iPause == true)
        {
            if (MaskOfMove != null)
            {
                MaskOfMove.SetActive(false);
            }

            // Compares the conditions completed so far against the stage's star condition ids. A
            // star id found in the completed list lights its star and uses the complete colour.
            List<int> cCondition = Singleton<BattleResultModule>.Ins.GetCompleteCondition(false);
            int[] cStarCon = Singleton<BattleResultModule>.Ins.GetStarConditionID();
            // Only j = 0, 1 and 2 have matching labels and stars, so any ids beyond the third are
            // skipped.
            for (int j = 0; j < cStarCon.Length; j++)
            {
                Color iColor = Singleton<BattleResultModule>.Ins.NotCompleteConditionColor;
                bool iStar = false;
                if (cCondition.Contains(cStarCon[j]) == true)
                {
                    iColor = Singleton<BattleResultModule>.Ins.CompleteConditionColor;
                    iStar = true;
                }
                else
                {
                    iColor = Singleton<BattleResultModule>.Ins.NotCompleteConditionColor;
                    iStar = false;

                }

                if (j == 0)
                {
                    Condition_1.color = iColor;
                    Star1.SetActive(iStar);
                }
                else if (j == 1)
                {
                    Condition_2.color = iColor;
                    Star2.SetActive(iStar);
                }
                else if (j == 2)
                {
                    Condition_3.color = iColor;
                    Star3.SetActive(iStar);
                }
            }

            // A time scale of 0 freezes the battle while the pause page is open.
            GetBC().SetTimeScale(0.0f, true);
        }
        else
        {
            if (MaskOfMove != null)
            {
                MaskOfMove.SetActive(true);
            }
            // Resuming restores BattleUIRunSpeed rather than 1 and clears BattleCenter's pause
            // flag.
            GetBC().SetTimeScale(GetBC().BattleUIRunSpeed, true);
            GetBC().SetIsPause(false);
        }
    }

    /// <summary>
    /// 自動戰鬥按鈕
    /// </summary>
    /// <param name="iOpen"></param>
    private void Event_AutoFight(bool iOpen)
    {
        // Keeps BattleCenter's flag and the visibility of Btn_AutoOn in step. The button is shown
        // exactly while auto-fight is on.
        GetBC().AutoFight = iOpen;
        m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(iOpen);
    }

    /// <summary>
    /// 戰鬥中速度切換
    /// </summary>
    /// <param name="iBtnName"></param>
    private void Event_BattleSpeed(OtherBtn iBtnName)
    {
    }
    #endregion ----  Event  --------

    private void EndBattleWantToDo()
    {
        DesrtoyUIView_MySelf();
    }


    private void InitPartnerIcon()
    {
        // The returned array is indexed by partner_ui values: text and root for team A, then for
        // team B.
        var nameObjs = GetGOs(Enum.GetNames(typeof(partner_ui)));
        // Writes the team name, then for each hero slot index i creates an icon only when the team
        // has a non-null member at i. For example, a team of 3 fills Hero1 to Hero3 and leaves
        // Hero4 and Hero5 empty.
        var set_team = new Action<GameObject, string, GameObject[], List<global::com.teldatia.game.protobuf.FriendTeamClass>>((name_obj, name, heros_top, team) => {
            ExtendFunction.SetText(name_obj, name);
            for (int i = 0; i < heros_top.Length; i++)
            {
                if (team.Count > i && team[i] != null)
                {
                    // Builds the RoleMain the icon module needs from the member's role id, star
                    // level and role level.
                    var roleLvCstrct = RPSUtility.Convert.ToRoleLvCstrct(team[i].roleID, team[i].starLV, team[i].roleLV);
                    CreatePartnerTeamIcon(heros_top[i].transform, roleLvCstrct);
                }
            }
        });
        // Team A and team B each take their name and member list from CoBattleModule.
        set_team(nameObjs[(int)partner_ui.Team_A_Text], CbModule.Team_A_Name, GetGOs(nameObjs[(int)partner_ui.Team_A].transform, Enum.GetNames(typeof(partner_head))), CbModule.Team_A);
        set_team(nameObjs[(int)partner_ui.Team_B_Text], CbModule.Team_B_Name, GetGOs(nameObjs[(int)partner_ui.Team_B].transform, Enum.GetNames(typeof(partner_head))), CbModule.Team_B);
    }

    private void CreatePartnerTeamIcon(Transform _parent, RoleMain _roleMain)
    {
        // The icon arrives through a callback. A null icon is skipped, otherwise it is placed
        // under the slot's "HeroIcon_Root" child.
        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(_roleMain, (iRoleMain, icon) => {
            if (icon == null)
            {
                return;
            }

            icon.SetIconType_Role(false);
            Utility.AddChild_OnlyMe(icon.gameObject, _parent.Find("HeroIcon_Root").gameObject);
        }, false, true);
    }

    private void InitCombatMessage()
    {
        //取得聊天訊息
        defaultComboMessageCopy = GetGO(mBottomRoot.transform, "MessageCopy");
        // If "MessageCopy" is not found, no movement component is set up on it.
        if (defaultComboMessageCopy != null)
        {
            var moveComp = ExtendFunction.GetorAddComponent<Cobattle_Message_Effect>(defaultComboMessageCopy);
            // Message effects fly to BallCopyRoot under AttackPoint, and buff effects fly to
            // BuffCopyRoot under the boss root.
            moveComp.effect_move_to_target = GetGO(GetGO(mBottomRoot.transform, "AttackPoint").transform, "BallCopyRoot");
            moveComp.buff_move_to_target = GetGO(Boss_RootGoj.transform, "BuffCopyRoot");
            moveComp.OnMoveFinished = null;
        }

        // Sets the animator's starting values from BossAttackPoint with the effect flag off.
        AttackPointAnim = GetGO(mBottomRoot.transform, "Attack").GetComponent<Animator>();
        UpdateBossAttackPoint(false);
    }

    public void ShowComboMessage(string message, int effectTypeId)
    {
        // Each clone is placed under the "content" sibling found under the template's parent, so
        // the template keeps its own place.
        var newMessage = GameObject.Instantiate(defaultComboMessageCopy, GetGO(defaultComboMessageCopy.transform.parent, "content").transform);
        var comp = newMessage.GetComponent<Cobattle_Message_Effect>();
        // Looks up the SkillEffectTypeData row whose effectTypeID matches. Its buffIcon is what
        // PlayEffect shows.
        var effectType = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SkillEffectTypeData>(ExcelEnum.SkillEffectTypeData.effectTypeID, effectTypeId);
        if (effectType == null)
        {
            Debug.LogError($"技能效果類型 SkillEffectTypeData ID {effectTypeId} 不存在");
            return;
        }

        // When the message's effect finishes, the boss attack point is refreshed with the effect
        // flag on.
        comp.PlayEffect(message, effectType.buffIcon, (obj) => {
            if (AttackPointAnim != null)
            {
                UpdateBossAttackPoint(true);
            }
        });
    }
    private void RefreshBossBuffIcon()
    {
        // Buffs are read from the first actor returned for the T_Player team with
        // eTargetTeam.Them.
        var actors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);
        var houseKeeperBuffs = Singleton<SkillEffectManager>.Ins.GetActorEffectList(actors[0]);

        // With no buffs at all, every tracked icon is destroyed and the map is emptied.
        if (houseKeeperBuffs == null || houseKeeperBuffs.Count == 0)
        {
            foreach (int buffIconSid in bossOwnerBuffGos.Keys)
            {
                if (bossOwnerBuffGos[buffIconSid] != null)
                {
                    Destroy(bossOwnerBuffGos[buffIconSid]);
                }
            }
            bossOwnerBuffGos.Clear();
            return;
        }

        // Keys are collected first and removed after the loop, because removing from a Dictionary
        // while enumerating its Keys throws InvalidOperationException.
        List<int> toRemoveList = new List<int>();
        foreach (int buffIconSid in bossOwnerBuffGos.Keys)
        {
            var effectIcon = houseKeeperBuffs.FirstOrDefault(x => x.SkillSid == buffIconSid);
            if (effectIcon == null)
            {
                //沒了就destroy移除
                Destroy(bossOwnerBuffGos[buffIconSid]);
                toRemoveList.Add(buffIconSid);
            }
        }

        foreach (int removeSid in toRemoveList)
        {
            bossOwnerBuffGos.Remove(removeSid);
        }

        // Buff end times are compared against this elapsed battle time.
        float currendTime = Singleton<BattleCenter>.Ins.GetBattleTime();
        foreach (var buffEffect in houseKeeperBuffs)
        {
            if (!bossOwnerBuffGos.ContainsKey(buffEffect.SkillSid))
            {
                //沒有 創新的icon放上
                CreateBuffIcon(bossBuffObject, buffEffect, (buffIcon) => {
                    bossOwnerBuffGos.Add(buffEffect.SkillSid, buffIcon);
                });
            }
            else
            {
                //有就更新時間
                var time = Mathf.Max(BattleFormula.FloatToInt(buffEffect.EndTime - currendTime), 0);
                bossOwnerBuffGos[buffEffect.SkillSid].GetComponent<HeroBuffIcon>().BuffText.text = time.ToString();
            }
        }
    }

    private void UpdateBossAttackPoint(bool showEffect)
    {
        // Energy and Point both take BossAttackPoint, and the AttackPoint bool controls whether
        // the effect plays.
        AttackPointAnim.SetInteger("Energy", Singleton<CoBattleModule>.Ins.BossAttackPoint);
        AttackPointAnim.SetInteger("Point", Singleton<CoBattleModule>.Ins.BossAttackPoint);
        AttackPointAnim.SetBool("AttackPoint", showEffect);
    }

    /// <summary>
    /// The ContextMenu entry lets this be run from the component's Inspector menu, sending three
    /// messages with different effect type ids.
    /// </summary>
    [ContextMenu("顯示合擊文字訊息")]
    public void ShowComboMessageTest()
    {
        ShowComboMessage("[笨笨的聖騎士]這誰啊對Boss造成追擊傷害199吃到飽", 156002433);
        ShowComboMessage("[笨笨的聖騎士]這誰啊對Boss造成追擊傷害299吃到飽", 156002434);
        ShowComboMessage("[笨笨的聖騎士]這誰啊對Boss造成追擊傷害399吃到飽", 156002437);
    }
}
