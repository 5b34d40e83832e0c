/*
 * Drives the attack-mode battle HUD: a set of fixed control buttons, a pause page, a boss
 * spell-cast bar, an enemy energy bar, a score bar measured against the stored high score, and a
 * time-remaining bar. Unity's Start calls InitBase, which looks up every widget by name, reads the
 * three speed settings and caches the enemy actor list. After that, each allowed Update runs
 * NeedUpdate to refresh the bars from battle state. Battle events come in through OnUIMessage and
 * are routed to the base view's HUD helpers. The speed and pause handlers share the battle
 * center's time scale and its BattleUIRunSpeed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Battle_Global_AtkUIVIew : Battle_BaseUIView {
    /// <summary>
    /// Each member's name must match a child object's name, because InitOtherBtns finds buttons by
    /// the enum's ToString. MAX sets the array size, and Null lies outside the looped range.
    /// </summary>
    public enum OtherBtn {
        Null = -1,
        Btn_Pause,
        Btn_AutoFight,
        Btn_AutoOn,
        Btn_X1Speed,
        Btn_X2Speed,
        Btn_X4Speed,
        Btn_Continue,
        Btn_Back,
        MAX
    }

    /// <summary>
    /// Indexed by OtherBtn, and filled once in InitOtherBtns.
    /// </summary>
    private GameObject[] m_Other_Btns;

    [TeldatiaUIAutoFindObj("PausePage_Root", TeldatiaUIAutoFindObj.eObjType.Obj)]
    public GameObject m_PausePage_Root;

    /// <summary>
    /// Fetched once in InitBase and never refreshed, so actors that join later are not shown in the
    /// spell bar or the boss icon.
    /// </summary>
    private Actor[] m_EnemyPlayers;

    private BattleEnergy EnemyEnergy;

    private Animator ScoreBarAnima;
    private Image ScoreBar;
    private Text ScoreText;

    /// <summary>
    /// Holds the high score read in InitScoreBar. It is only the baseline the live score is
    /// compared against, and it is not updated while the battle runs.
    /// </summary>
    private float mTempScore = 0; //上次的数值
    private GameObject ScoreNew;
    private GameObject ScoreTop;

    private GameObject BossSpellBar;
    private Image SpellBar;
    private Text SpellText;

    private GameObject NpcHpBar;
    private Image NpcHp;

    /// <summary>
    /// These defaults are replaced in InitBase by the battle settings divided by 10000. For
    /// example, a setting of 15000 gives 1.5.
    /// </summary>
    private float mGameSpeed1 = 1f;
    private float mGameSpeed2 = 1.5f;
    private float mGameSpeed3 = 2f;

    /// <summary>
    /// Starts at -1 so the first energy refresh sees a change, unless the reported mana is exactly
    /// -1.
    /// </summary>
    private float mTempMana = -1;

    #region 受到事件

    public override void OnCreateUISend(params object[] iObjects) {
    }

    public override void OnDirectlyCloseThisUI() {
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// Index 0 of the payload is always the event type, and the layout of the remaining items
    /// depends on that type. For Number, items 4 and 5 are optional and default to eAttributes.None
    /// and false when the array is shorter.
    /// </summary>
    public override void OnUIMessage(params object[] _Object) {
        if (_Object == null) {
            return;
        }

        switch ((eBattleShowEventType) _Object[0]) {
            case eBattleShowEventType.Number:
                CreatBattleNumberTextOnUI((Actor) _Object[1], (BattleNumberType) _Object[2],
                    (_Object[3].ToString()),
                    (_Object.Length >= 5 ? (eAttributes) _Object[4] : eAttributes.None),
                    (_Object.Length >= 6 ? (bool) _Object[5] : false));
                break;
            case eBattleShowEventType.BuffText:
                //显示BUFF文字
                CreatBattleBuffTextOnUI((Actor) _Object[1], (string) _Object[2], (bool) _Object[3]);
                break;
            case eBattleShowEventType.SkillName:
                //显示施放技能名
                SetAndShowSkillName((SkillData_Catch) _Object[1], (Actor) _Object[2]);
                break;
            case eBattleShowEventType.CloseSkillName:
                //关闭当前显示技能名
                CloseSkillName((Actor) _Object[1], (bool) _Object[2]);
                break;
            case eBattleShowEventType.BattleBarrage:
                //设置HUD文字
                CreatBattleBarrage((Actor) _Object[1]);
                break;
            case eBattleShowEventType.ShowBreakBar:
                HUDShowSpellBreak((Actor) _Object[1]);
                break;
            case eBattleShowEventType.ShowFlowTip:
                //显示连击
                ShowFlowTip(_Object);
                break;
            case eBattleShowEventType.AwakeName:
                //觉醒技能名
                if ((eBattleTeam) _Object[3] == eBattleTeam.T_Player) {
                    ShowAwakeName_Player((int) _Object[1], (bool) _Object[2]);
                } else {
                    ShowAwakeName_Enemy((int) _Object[1], (bool) _Object[2]);
                }

                break;
            case eBattleShowEventType.AwakeTip:
                //进入觉醒提示
                ShowAwakeTip((int) _Object[1], (bool) _Object[2]);

                break;
            case eBattleShowEventType.ControlUI:
                ControlUIInOut(_Object);
                break;
            case eBattleShowEventType.CloseActorHUD:
                //关闭角色头上的复合HUD
                CloseActorHUD(_Object);
                break;
            case eBattleShowEventType.RemoveActorHUD:
                //移除角色头上的复合HUD
                RemoveActorHUD(_Object);
                break;
            case eBattleShowEventType.ClearObjectPool:
                ClearPoolObject();
                break;
            case eBattleShowEventType.ShowCounterIcon:
                SetCounterStatus((Actor) _Object[1], (eCounterIconStatus) _Object[2]);
                break;
        }
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject) {
    }

    /// <summary>
    /// Esc toggles the pause page according to whether it is currently shown. Esc is ignored once
    /// the battle has ended or before it has a state.
    /// </summary>
    public override void OnEscKeyCalled() {
        if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle ||
            Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.None) return;

        if (m_PausePage_Root.activeInHierarchy) {
            Event_Pause(false);
        } else {
            Event_Pause(true);
        }
    }


    #endregion

    /// <summary>
    /// Initialization runs on Unity's Start rather than through OnCreateUISend, so it happens the
    /// frame after the view is enabled.
    /// </summary>
    private void Start() {
        InitBase(null);
    }

    private void Update() {
        if (!base.GetIsCanUpdate()) {
            return;
        }

        NeedUpdate();
    }

    #region 初始化UI

    /// <summary>
    /// The elite-bar and enemy-HUD flags are set before the base initialisation runs. The enemy
    /// list must be fetched before InitBossEnergyBar, which uses its first actor for the boss icon,
    /// and before any per-frame refresh walks it.
    /// </summary>
    public override void InitBase(Action iCallBack) {
        SetNeedEliteBar(false);
        SetEnemyIsNeedHud(false);
        base.InitBase(null);

        mGameSpeed1 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX1) / 10000f;
        mGameSpeed2 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX2) / 10000f;
        mGameSpeed3 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX3) / 10000f;

        m_PausePage_Root = GetGO("PausePage_Root");
        // Registers the handler that destroys this view when the battle ends.
        GetBC().AddEndBattleEvent(EndBattleWantToDo);

        m_EnemyPlayers = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);


        InitOtherBtns();
        InitBossEnergyBar();
        InitScoreBar();
        InitBossSpellBar();
        InitNpcHpBar();
    }

    public override void NeedUpdate() {
        base.NeedUpdate();
        UpdateBattleTime();
        Refresh_EnemySpellTip();
        Refresh_EnemyEnergyBar();
        Refresh_ScoreBar();
    }

    private void InitOtherBtns() {
        // One button per OtherBtn value from 0 up to MAX. Each click handler receives its own
        // index, which BattleBtnClick casts back to OtherBtn.
        m_Other_Btns = new GameObject[(int) OtherBtn.MAX];

        for (int i = 0; i < m_Other_Btns.Length; i++) {
            string GoName = ((OtherBtn) i).ToString();
            m_Other_Btns[i] = GetGO(GoName);
            var TrigerEvent = m_Other_Btns[i].AddComponent<BtnClickEvent>();
            TrigerEvent.SetBtnClick_CallWithCustomObj(i, BattleBtnClick, "-1");
        }

        // Auto-on and the X1 button start hidden. In the branch that runs, auto-fight is shown
        // again and ShowSpeedBtn(true) leaves the battle at speed 1 with only the X1 button
        // visible.
        m_Other_Btns[(int) OtherBtn.Btn_AutoFight].gameObject.SetActive(false);
        m_Other_Btns[(int) OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
        m_Other_Btns[(int) OtherBtn.Btn_X1Speed].gameObject.SetActive(false);


        bool IsUseNewControl = false;
        if (IsUseNewControl) {
            m_Other_Btns[(int) OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
            m_Other_Btns[(int) OtherBtn.Btn_X1Speed].gameObject.SetActive(true);

            m_Other_Btns[(int) OtherBtn.Btn_AutoOn].gameObject.SetActive(GetBC().AutoFight);
        } else {
            m_Other_Btns[(int) OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
            ShowSpeedBtn(true);
        }

        // Tutorials hide the pause button, but Esc can still pause through OnEscKeyCalled.
        if (Singleton<BattleCenter>.Ins.GetIsTurtorial()) {
            m_Other_Btns[(int) OtherBtn.Btn_Pause].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides all three speed buttons first. Passing true then goes through Event_BattleSpeed's X4
    /// case, which sets speed 1 and shows X1. Passing false only writes BattleUIRunSpeed and leaves
    /// every speed button hidden.
    /// </summary>
    private void ShowSpeedBtn(bool iState) {
        m_Other_Btns[(int) OtherBtn.Btn_X2Speed].gameObject.SetActive(false);
        m_Other_Btns[(int) OtherBtn.Btn_X4Speed].gameObject.SetActive(false);
        m_Other_Btns[(int) OtherBtn.Btn_X1Speed].gameObject.SetActive(false);
        if (iState) {
            Event_BattleSpeed(OtherBtn.Btn_X4Speed);
        } else {
            GetBC().BattleUIRunSpeed = mGameSpeed1;
        }
    }

    /// <summary>
    /// If the root is missing, EnemyEnergy stays allocated with empty fields, and
    /// Refresh_EnemyEnergyBar's null checks then skip the bar and the text.
    /// </summary>
    private void InitBossEnergyBar() {
        EnemyEnergy = new BattleEnergy();
        var Root = GetGO("BossEnergyBar_root");
        if (null == Root) {
            Debug.LogError("BossEnergyBar_rootq == NULL~!! 找 掰掰");
            return;
        }

        var Bar = GetGO(Root.transform, "Energy");
        if (null != Bar) {
            EnemyEnergy.EnergyBar = Bar.GetComponent<Image>();

            var Back = GetGO(Bar.transform, "flash_vfx");
            if (null != Back) {
                EnemyEnergy.EnergyBar_Back = Back.GetComponent<Image>();
            }
        }

        EnemyEnergy.EnergyText = GetGO(Root.transform, "EnergyNumber").GetComponent<Text>();

        var GoIcon = GetGO(Root.transform, "BossIcon_Root");
        if (null != m_EnemyPlayers && m_EnemyPlayers.Length > 0) {
            // The icon prefab comes from the first cached enemy actor, and its creation callback
            // does nothing.
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(m_EnemyPlayers[0].memberData.RoleIcon_ID,
                (GameObject iCreatePrefabGObj) => { }, null, GoIcon, false, false);
        }
    }

    private void InitScoreBar() {
        GameObject Root = null;
        Root = GetGO("Score_root");
        if (null != Root) {
            ScoreBar = GetGO(Root.transform, "nowScore").GetComponent<Image>();
            ScoreBarAnima = ScoreBar.gameObject.GetComponent<Animator>();
            ScoreText = GetGO(Root.transform, "Score").GetComponent<Text>();

            //NEW 前方高能的字样
            ScoreNew = GetGO(Root.transform, "New");
            //NEW 表示破纪录了.
            ScoreTop = GetGO(Root.transform, "Top");
        }

        //获取当前的记录
        mTempScore = Singleton<BattleCenter>.Ins.Global_HighScore;

        if (null != ScoreBar) {
            ScoreBar.fillAmount = 0;
        }

        if (null != ScoreText) {
            ScoreText.text = mTempScore.ToString();
        }
    }

    private void InitBossSpellBar() {
        BossSpellBar = GetGO("BossSpellBar");
        if (null != BossSpellBar) {
            SpellBar = GetGO(BossSpellBar.transform, "SpellBar").GetComponent<Image>();
            //技能名
            SpellText = GetGO(BossSpellBar.transform, "SpellName").GetComponent<Text>();
            BossSpellBar.SetActive(false);
        }
    }

    private void InitNpcHpBar() {
        NpcHpBar = GetGO("NpcHp_root");

        if (null != NpcHpBar) {
            NpcHp = GetGO(NpcHpBar.transform, "NpcHp").GetComponent<Image>();
        }
    }

    #endregion

    private void UpdateBattleTime() {
        if (null != NpcHp) {
            NpcHp.fillAmount = GetBattleTimeForBattle();
        }
    }


    /// <summary>
    /// Returns the fraction of the time limit still left. For example, a 60 s limit with 15 s
    /// elapsed gives 1 - 0.25 = 0.75. A limit of zero or less returns 0, which leaves the bar
    /// empty.
    /// </summary>
    private float GetBattleTimeForBattle() {
        float iTime = 0;
        if (GetBC().battleLimitTime > 0) {
            iTime = 1f - Mathf.Clamp01(GetBC().GetBattleTime() / GetBC().battleLimitTime);
        } else {
            iTime = 0;
        }

        return iTime;
    }

    #region 刷新隔帧

    private void Refresh_EnemySpellTip() {
        bool IsShowDeadTip = false;
        string tipText = string.Empty;
        float needSpellTime = 0;
        float nowSpellTime = 0;
        string SkillName = string.Empty;
        // Because needSpellTime starts at 0 and the loop breaks on the first match, the bar shows
        // the first living enemy in the Spell state whose skill data exists and whose
        // NeedToSpellTime is positive.
        for (int i = 0; i < m_EnemyPlayers.Length; i++) {
            if (m_EnemyPlayers[i].IsDead)
                continue;

            SkillData_Catch tempCatch = m_EnemyPlayers[i].GetNowUseSkillData();
            {
                if (tempCatch != null && m_EnemyPlayers[i].GetActorState() == eActorState.Spell &&
                    m_EnemyPlayers[i] != null &&
                    tempCatch != null && m_EnemyPlayers[i].NeedToSpellTime > needSpellTime) {
                    nowSpellTime = m_EnemyPlayers[i].SpellTime;
                    needSpellTime = m_EnemyPlayers[i].NeedToSpellTime;
                    SkillName = tempCatch.skillName;
                    // A remind value of "-1" or an empty string means the skill has no deadly
                    // warning text.
                    if (tempCatch.remind != "-1" && tempCatch.remind.Length > 0) {
                        tipText = tempCatch.remind;
                        IsShowDeadTip = true;
                    }

                    break;
                }
            }
        }

        //提示死亡技能
        if (IsShowDeadTip) {
            ShowSkillDeadlyModInfo(tipText, needSpellTime);
        } else {
            StopShowSkillDeadlyModInfo();
        }

        // The fill is the cast progress. For example, 1.5 s cast out of 3 s needed gives 0.5. With
        // no caster found, the bar is hidden and cleared every frame.
        if (needSpellTime > 0) {
            BossSpellBar.SetActive(true);
            SpellText.text = SkillName;
            if (needSpellTime > 0) {
                SpellBar.fillAmount = nowSpellTime / needSpellTime;
            } else {
                SpellBar.fillAmount = 1;
            }
        } else {
            BossSpellBar.SetActive(false);
            SpellText.text = string.Empty;
            SpellBar.fillAmount = 0;
        }
    }

    private void Refresh_EnemyEnergyBar() {
        if (null != EnemyEnergy) {
            float NowHp = Singleton<ActorController>.Ins.GetNowManaByCost(eBattleTeam.T_Enemy);
            // Only redraws when the mana value changes. The fill shows the fractional part, so 3.4
            // mana gives a 0.4 fill and the text "3". At maximum mana the fill is 1 instead of the
            // fraction. The fill is skipped unless both the bar and its flash image were found.
            if (NowHp != mTempMana) {
                if (null != EnemyEnergy.EnergyBar && null != EnemyEnergy.EnergyBar_Back) {
                    float BarValue = 1;
                    if (!Singleton<ActorController>.Ins.IsMaxMana(eBattleTeam.T_Enemy)) {
                        BarValue = NowHp % 1;
                    } else {
                        BarValue = 1;
                    }

                    EnemyEnergy.EnergyBar.fillAmount = BarValue;
                }

                int tempMana = Mathf.FloorToInt(NowHp);
                if (null != EnemyEnergy.EnergyText) {
                    EnemyEnergy.EnergyText.text = tempMana.ToString();
                }

                mTempMana = NowHp;
            }
        }
    }

    private void Refresh_ScoreBar() {
        int iNowScore = GetBC().GetGlobleSocre();

        // Once the live score passes the stored best, the New marker replaces Top, the bar is
        // full, and the BattleAtkScore animation is crossfaded again on every frame. Below the
        // best, the fill is the ratio, so 300 out of 1200 gives 0.25. A best of 0 gives an empty
        // bar until any positive score counts as a record.
        bool IsTop = iNowScore > mTempScore;

        if (null != ScoreNew) {
            ScoreNew.SetActive(IsTop);
        }

        if (null != ScoreTop) {
            ScoreTop.SetActive(!IsTop);
        }

        if (IsTop) {
            if (null != ScoreBarAnima) {
                ScoreBarAnima.CrossFade("BattleAtkScore", 0);
            }

            ScoreBar.fillAmount = 1;
        } else {
            if (mTempScore > 0) {
                ScoreBar.fillAmount = iNowScore / mTempScore;
            } else {
                ScoreBar.fillAmount = 0;
            }
        }

        ScoreText.text = iNowScore.ToString();
    }

    #endregion

    #region 常驻按钮面板

    /// <summary>
    /// Clicks do nothing once the battle has ended or before it has a state. Otherwise the index
    /// chosen in InitOtherBtns selects the action.
    /// </summary>
    private void BattleBtnClick(bool iBtnStatus, int iIndex) {
        if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle ||
            Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.None) return;

        switch ((OtherBtn) iIndex) {
            case OtherBtn.Btn_Pause:
                Event_Pause(true);
                break;
            case OtherBtn.Btn_AutoFight:
                Event_AutoFight(true);
                break;
            case OtherBtn.Btn_AutoOn:
                Event_AutoFight(false);
                break;
            case OtherBtn.Btn_X1Speed:
            case OtherBtn.Btn_X2Speed:
            case OtherBtn.Btn_X4Speed:
                Event_BattleSpeed((OtherBtn) iIndex);
                break;
            case OtherBtn.Btn_Continue:
                Event_Pause(false);
                break;
            case OtherBtn.Btn_Back:
                OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType.DoAgain);
                break;
        }
    }

    /// <summary>
    /// Pauses the battle and resets the time scale to speed 1 before the loading screen appears.
    /// After the dismiss animation, the loading screen is hidden, this view is destroyed, and the
    /// battle center clears its assets with the chosen return type.
    /// </summary>
    private void OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType iType) {
        GetBC().SetIsPause(true);
        GetBC().SetTimeScale(mGameSpeed1, false);

        Singleton<LoadingViewModule>.Ins.Loading(true, false);

        OnUIDismiss(() => {
            Singleton<LoadingViewModule>.Ins.Loading(false, false);

            DesrtoyUIView_MySelf();

            GetBC().ClearAsset(iType, string.Empty); //切换UI
        });
    }


    /// <summary>
    /// Pausing sets the time scale to 0. Resuming restores BattleUIRunSpeed and clears the pause
    /// flag, so the pause flag set by OnBtnClearEvent is lifted here as well.
    /// </summary>
    private void Event_Pause(bool iPause) {
        m_PausePage_Root.SetActive(iPause);
        if (iPause) {
            GetBC().SetTimeScale(0, true);
        } else {
            GetBC().SetTimeScale(GetBC().BattleUIRunSpeed, true);
            GetBC().SetIsPause(false);
        }
    }

    /// <summary>
    /// The auto-on button is shown while auto-fight is enabled. Clicking it calls this with false
    /// to turn auto-fight off.
    /// </summary>
    private void Event_AutoFight(bool iOpen) {
        GetBC().AutoFight = iOpen;
        m_Other_Btns[(int) OtherBtn.Btn_AutoOn].gameObject.SetActive(iOpen);
    }

    /// <summary>
    /// The speed buttons form a cycle in which the visible button shows the current speed and
    /// clicking it moves to the next one. X1 goes to speed 2 and shows X2, X2 goes to speed 3 and
    /// shows X4, and X4 goes back to speed 1 and shows X1.
    /// </summary>
    private void Event_BattleSpeed(OtherBtn iBtnName) {
        switch (iBtnName) {
            case OtherBtn.Btn_X1Speed:
                GetBC().SetTimeScale(mGameSpeed2, true);
                m_Other_Btns[(int) OtherBtn.Btn_X4Speed].SetActive(false);
                m_Other_Btns[(int) OtherBtn.Btn_X2Speed].SetActive(true);
                m_Other_Btns[(int) OtherBtn.Btn_X1Speed].SetActive(false);
                break;
            case OtherBtn.Btn_X2Speed:
                GetBC().SetTimeScale(mGameSpeed3, true);
                m_Other_Btns[(int) OtherBtn.Btn_X4Speed].SetActive(true);
                m_Other_Btns[(int) OtherBtn.Btn_X2Speed].SetActive(false);
                m_Other_Btns[(int) OtherBtn.Btn_X1Speed].SetActive(false);
                break;
            case OtherBtn.Btn_X4Speed:
                GetBC().SetTimeScale(mGameSpeed1, true);
                m_Other_Btns[(int) OtherBtn.Btn_X4Speed].SetActive(false);
                m_Other_Btns[(int) OtherBtn.Btn_X2Speed].SetActive(false);
                m_Other_Btns[(int) OtherBtn.Btn_X1Speed].SetActive(true);
                break;
        }
    }

    #endregion

    /// <summary>
    /// Called through the end-battle event registered in InitBase.
    /// </summary>
    private void EndBattleWantToDo() {
        DesrtoyUIView_MySelf();
    }
}
