/*
 * Drives the heads-up display for a global boss battle, showing a countdown timer, the enemy
 * energy and spell-cast bars, and a score bar measured against a stored high score, plus pause,
 * auto-fight and speed buttons. Unity calls Start, which runs InitBase once to find child objects,
 * read speed settings and register for the end-of-battle callback. Each frame after that, Update
 * calls NeedUpdate whenever GetIsCanUpdate allows it, and NeedUpdate refreshes every bar and text.
 * The button array is filled only after the pause prefab finishes loading asynchronously. Battle
 * events arrive through OnUIMessage as positional object arrays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Battle_Global_DefUIVIew : Battle_BaseUIView
{
    /// <summary>
    /// Each member's integer value is its index in m_Other_Btns, and its name is the child object
    /// name that InitOtherBtns looks up with ToString, so renaming a member changes which object it
    /// binds to. Null = -1 makes Btn_Pause start at 0, and MAX is the button count.
    /// </summary>
    public enum OtherBtn
    {
        Null = -1,
        Btn_Pause,      //暫停
        Btn_AutoFight,  //自動戰鬥開關
        Btn_AutoOn,     //自動戰鬥打開
        Btn_X1Speed,    //一倍速
        Btn_X2Speed,    //兩倍速
        Btn_X4Speed,    //四倍速
        Btn_Continue,   //繼續
        Btn_Back,       //離開
        MAX,
    }
    /// <summary>
    /// Indexed by OtherBtn. The array stays null until the pause prefab's load callback runs
    /// InitOtherBtns.
    /// </summary>
    GameObject[] m_Other_Btns;
    /// <summary>
    /// InitBase also assigns this through GetGO. The loaded pause prefab is parented under it, and
    /// its active state is the pause flag that OnEscKeyCalled reads.
    /// </summary>
    [TeldatiaUIAutoFindObj("PausePage_Root", TeldatiaUIAutoFindObj.eObjType.Obj)]
    public GameObject m_PausePage_Root;
    //左上角計時器
    [TeldatiaUIAutoFindObj("Text_Time", TeldatiaUIAutoFindObj.eObjType.Obj)]
    public Text Text_Time;
    [TeldatiaUIAutoFindObj("Text_Time_2", TeldatiaUIAutoFindObj.eObjType.Obj)]
    public Text Text_Time_2;

    //敵方共通數據
    Actor[] m_EnemyPlayers;     //Boss數列

    //BOSS-幹活
    BattleEnergy EnemyEnergy;


    //爆分條-幹活
    Animator ScoreBarAnima;
    Image ScoreBar;
    Text ScoreText;
    /// <summary>
    /// The high score read in InitScoreBar. In the shown code it is assigned only there, and
    /// Refresh_ScoreBar compares the live score against it and divides by it.
    /// </summary>
    float mTempScore;//紀錄目前的最高分，只會變動，如果超過最高分會更新該紀錄
    GameObject ScoreNew;
    GameObject ScoreTop;

    //Boss技能條
    GameObject BossSpellBar;
    Image SpellBar;
    Text SpellText;

    //可調式的變數-------
    float mGameSpeed1 = 1f;
    /// <summary>
    /// These defaults are overwritten in InitBase by settings divided by 10000. For example, a
    /// setting of 15000 gives 1.5.
    /// </summary>
    float mGameSpeed2 = 1.5f;
    float mGameSpeed3 = 2f;



    public override void OnCreateUISend(params object[] iObjects)
    {
    }

    /// <summary>
    /// Holds the last countdown string written to Text_Time, so the main timer text is only
    /// reassigned when its formatted value changes.
    /// </summary>
    string mTimeStr = string.Empty;
    /// <summary>
    /// Destroys the whole GameObject at once, without the dismiss callback that OnBtnClearEvent
    /// uses.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        UnityEngine.GameObject.Destroy(gameObject);
    }
    /// <summary>
    /// Element 0 is always the eBattleShowEventType, and the following elements are a payload whose
    /// positions and types depend on that type. A null array is ignored, and so is any event type
    /// without a case here.
    /// </summary>
    public override void OnUIMessage(params object[] _Object)
    {

        if (_Object == null)
            return;
        switch ((eBattleShowEventType)_Object[0])
        {
            case eBattleShowEventType.Number:
                // Elements 4 and 5 are optional: a four-element message uses eAttributes.None and
                // false.
                this.CreatBattleNumberTextOnUI((Actor)_Object[1],
                                               (BattleNumberType)_Object[2],
                                               _Object[3].ToString(),
                                               _Object.Length >= 5 ? (eAttributes)_Object[4] : eAttributes.None,
                                               _Object.Length >= 6 ? (bool)_Object[5] : false);
                break;
            case eBattleShowEventType.BuffText:
                this.CreatBattleBuffTextOnUI((Actor)_Object[1], (string)_Object[2], (bool)_Object[3]);;
                break;
            case eBattleShowEventType.SkillName:
                this.SetAndShowSkillName((SkillData_Catch)_Object[1], (Actor)_Object[2]);
                break;
            case eBattleShowEventType.CloseSkillName:
                this.CloseSkillName((Actor)_Object[1], (bool)_Object[2]);
                break;
            case eBattleShowEventType.BattleBarrage:
                this.CreatBattleBarrage((Actor)_Object[1]);
                break;
            case eBattleShowEventType.ShowBreakBar:
                this.HUDShowSpellBreak((Actor)_Object[1]);
                break;
            case eBattleShowEventType.ShowFlowTip:
                ShowFlowTip(_Object);
                break;
            case eBattleShowEventType.AwakeName:
                // For awake names, element 3 carries the team, which picks the player or the enemy
                // display; elements 1 and 2 are passed through unchanged.
                if ((eBattleTeam)_Object[3] == eBattleTeam.T_Player)
                {
                    ShowAwakeName_Player((int)_Object[1], (bool)_Object[2]);
                }
                else
                {
                    ShowAwakeName_Enemy((int)_Object[1], (bool)_Object[2]);
                }
                break;
            case eBattleShowEventType.AwakeTip:
                this.ShowAwakeTip((int)_Object[1], (bool)_Object[2]);
                break;
            case eBattleShowEventType.ControlUI:
                ControlUIInOut(_Object);
                break;
            case eBattleShowEventType.CloseActorHUD:
                CloseActorHUD(_Object);
                break;
            case eBattleShowEventType.RemoveActorHUD:
                RemoveActorHUD(_Object);
                break;
            case eBattleShowEventType.ClearObjectPool:
                this.ClearPoolObject();
                break;
            case eBattleShowEventType.ShowCounterIcon:
                SetCounterStatus((Actor)_Object[1], (eCounterIconStatus)_Object[2]);
                break;
        }
    }



    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
    }

    /// <summary>
    /// The Escape key toggles the pause page, using its visibility as the current state. It does
    /// nothing before the battle starts or after it ends.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle ||
            Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.None)
            return;

        if (m_PausePage_Root.activeInHierarchy)
            Event_Pause(false);
        else
            Event_Pause(true);
    }

    void Start()
    {
        InitBase();
    }

    /// <summary>
    /// GetIsCanUpdate gates the per-frame refresh, so nothing below runs until the base class
    /// allows it.
    /// </summary>
    void Update()
    {
        if (!GetIsCanUpdate())
            return;
        NeedUpdate();
    }

    /// <summary>
    /// The elite bar and enemy HUD flags are set before base.InitBase runs. Each speed setting is
    /// divided by 10000, so 20000 becomes 2.0.
    /// </summary>
    public override void InitBase(Action iCallBack = null)
    {
        SetNeedEliteBar(false);
        this.SetEnemyIsNeedHud(false);
        base.InitBase(null);
        this.mGameSpeed1 = this.GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX1) / 10000.0f;
        this.mGameSpeed2 = this.GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX2) / 10000.0f;
        this.mGameSpeed3 = this.GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX3) / 10000.0f;
        m_PausePage_Root = this.GetGO("PausePage_Root");
        // Loading is asynchronous, and InitOtherBtns runs in the callback even when the prefab
        // comes back null. Its GetGO lookups then run without the prefab's buttons under the pause
        // root.
        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("WB_Pause", delegate(GameObject iGo)
        {
            if (iGo != null)
            {
                Utility.AddChild_Stretch(iGo, this.m_PausePage_Root, true, false);
            }
            this.InitOtherBtns();

        });
        Text_Time = this.GetGO("Text_Time").GetComponent<Text>();
        Text_Time_2 = this.GetGO("Text_Time_2").GetComponent<Text>();


        // Ends the battle by destroying this view through EndBattleWantToDo.
        this.GetBC().AddEndBattleEvent(EndBattleWantToDo);

        // These are the actors on the opposing side from the player team. They must be assigned
        // before InitBossEnergyBar, which reads the first of them for the boss icon.
        m_EnemyPlayers = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);
        this.InitBossEnergyBar();

        this.InitScoreBar();
        this.InitBossSpellBar();
    }
    /// <summary>
    /// Each frame after the base update, this redraws the timer, the enemy spell bar, the enemy
    /// energy bar and the score bar, in that order.
    /// </summary>
    public override void NeedUpdate()
    {
        base.NeedUpdate();
        UpdateBattleTime();
        Refresh_EnemySpellTip();
        Refresh_EnemyEnergyBar();
        Refresh_ScoreBar();
    }

    void InitOtherBtns()
    {
        // For each index, the object named after the enum member is found, and a click handler is
        // attached that passes the index back to BattleBtnClick. The "-1" argument is forwarded as
        // given.
        m_Other_Btns = new GameObject[(int)OtherBtn.MAX];
        for (int i = 0; i < m_Other_Btns.Length; i++)
        {
            string iName = ((OtherBtn)i).ToString();
            m_Other_Btns[i] = GetGO(iName);
            if (m_Other_Btns[i] != null)
            {
                BtnClickEvent BtnEvent = m_Other_Btns[i].AddComponent<BtnClickEvent>();
                BtnEvent.SetBtnClick_CallWithCustomObj<int>(i, this.BattleBtnClick, "-1");
            }
        }

        m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].gameObject.SetActive(false);

        bool iCanChangeAuto = false;
        if (iCanChangeAuto)
        {
            m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
            m_Other_Btns[(int)OtherBtn.Btn_X1Speed].gameObject.SetActive(true);

            m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(GetBC().AutoFight);
        }
        else
        {
            m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
            // ShowSpeedBtn(true) hides all three speed buttons and then applies the X4 case of
            // Event_BattleSpeed. That sets the time scale to mGameSpeed1 and leaves only the X1
            // button visible, so the battle starts at base speed.
            ShowSpeedBtn(true);
        }

        // In a tutorial, the pause button is hidden and cannot be clicked.
        if(Singleton<BattleCenter>.Ins.GetIsTurtorial())
        {
            m_Other_Btns[(int)OtherBtn.Btn_Pause].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 速度按鈕的顯示切換控制器
    /// </summary>
    /// <param name="iState"></param>
    void ShowSpeedBtn(bool iState)
    {
        // All three buttons are hidden first so that exactly one is shown by the call below. With
        // false, only BattleUIRunSpeed is set, SetTimeScale is not called, and no speed button is
        // shown.
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X2Speed].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X4Speed].gameObject.SetActive(false);

        if (iState == true)
        {
            Event_BattleSpeed(OtherBtn.Btn_X4Speed);
        }
        else
        {
            this.GetBC().BattleUIRunSpeed = mGameSpeed1;
        }
    }
    #region BOSS的能量條-----------------------------------

    void InitBossEnergyBar()
    {
        EnemyEnergy = new BattleEnergy();
        GameObject Energy_Root = this.GetGO("BossEnergyBar_root");
        // When the root is missing, EnemyEnergy stays with null parts. Refresh_EnemyEnergyBar
        // checks those parts before using them.
        if (Energy_Root == null)
        {
            UnityEngine.Debug.LogError("BossEnergyBar_rootq == NULL~!! 找 掰掰");
            return;
        }

        GameObject mEnergyBar = this.GetGO(Energy_Root.transform, "Energy");
        //實際能量條
        if (mEnergyBar != null)
        {
            EnemyEnergy.EnergyBar = mEnergyBar.GetComponent<Image>();
            GameObject mEnergyBar_Back = this.GetGO(mEnergyBar.transform, "flash_vfx");
            //能量條前景
            if (mEnergyBar_Back != null)
            {
                EnemyEnergy.EnergyBar_Back = mEnergyBar_Back.GetComponent<Image>();
            }
        }
        //Boss能量數值
        EnemyEnergy.EnergyText = this.GetGO(Energy_Root.transform, "EnergyNumber").GetComponent<Text>();
        GameObject BossIcon_Root = this.GetGO(Energy_Root.transform, "BossIcon_Root");
        if (m_EnemyPlayers != null && m_EnemyPlayers.Length > 0)
        {
            // The first opposing actor's RoleIcon_ID is spawned under BossIcon_Root, and nothing
            // runs after creation. With no opposing actors, no icon is created.
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(m_EnemyPlayers[0].memberData.RoleIcon_ID, delegate(GameObject iCreatePrefabGObj)
            {
            }, null, BossIcon_Root);
        }


    }
    #endregion

    #region 爆分分數條的呼叫-----------------------------------
    void InitScoreBar()
    {
        GameObject Score_Root = null;
        Score_Root = GetGO("Score_root");
        // If Score_root is missing, the score fields stay null and only mTempScore is set.
        if (Score_Root != null)
        {
            ScoreBar = this.GetGO(Score_Root.transform, "nowScore").GetComponent<Image>();
            this.ScoreBarAnima = ScoreBar.gameObject.GetComponent<Animator>();
            ScoreText = GetGO(Score_Root.transform, "Score").GetComponent<Text>();
            ScoreNew = GetGO(Score_Root.transform, "New");
            ScoreTop = GetGO(Score_Root.transform, "Top");
        }
        // The bar starts empty, and the text shows the stored high score until the first refresh
        // replaces it with the live score.
        mTempScore = Singleton<BattleCenter>.Ins.Global_HighScore;
        if (ScoreBar != null)
            ScoreBar.fillAmount = 0;
        if (ScoreText != null)
            ScoreText.text = mTempScore.ToString();
    }




    #endregion

    #region BOSS技能條----------------------------
    void InitBossSpellBar()
    {
        BossSpellBar = this.GetGO("BossSpellBar");
        if (BossSpellBar != null)
        {
            SpellBar = this.GetGO(BossSpellBar.transform, "SpellBar").GetComponent<Image>();
            SpellText = this.GetGO(BossSpellBar.transform, "SpellName").GetComponent<Text>();
            // Starts hidden. Refresh_EnemySpellTip shows it only while an enemy is casting.
            BossSpellBar.SetActive(false);
        }
    }

    /// <summary>
    /// Starts at -1 so that the first Refresh_EnemyEnergyBar differs from the reported mana and
    /// draws the bar, unless the mana is exactly -1.
    /// </summary>
    float mTempMana = -1f;
    /// <summary>
    /// 戰鬥時間更新
    /// </summary>
    void UpdateBattleTime()
    {
        // The minute and second text is compared before it is assigned. The hundredths text below
        // is reformatted every frame.
        string _NowTimeForBattle = GetBattleTimeForBattle();
        if (!mTimeStr.Equals(_NowTimeForBattle))
        {
            mTimeStr = _NowTimeForBattle;
            Text_Time.text = mTimeStr;
        }
        Text_Time_2.text = string.Format(this.GetGameText(eGameText.UIPhrase.Global.BattleMiniTimeFormat), this.GetBattleTimeForBattle_miniSec());
    }


    string GetBattleTimeForBattle()
    {
        // The remaining time is the limit minus elapsed time, clamped at 0. For 125.5 seconds
        // left, minutes = floor(125.5 / 60) = 2 and seconds = floor(125.5 % 60) = 5. These are
        // passed to the format as {0} and {1}.
        float iBattleTime = GetBC().battleLimitTime - GetBC().GetBattleTime();
        if (iBattleTime < 0)
        {
            iBattleTime = 0;
        }
        string iResultStr = GetGameText(eGameText.UIPhrase.Global.BattleTimeFormat);
        float iSecond = Mathf.FloorToInt(iBattleTime % 60);
        int iMin = Mathf.FloorToInt(iBattleTime / 60);
        iResultStr = string.Format(iResultStr, iMin, iSecond);
        return iResultStr;
    }

    float GetBattleTimeForBattle_miniSec()
    {
        float iBattleTime = GetBC().battleLimitTime - GetBC().GetBattleTime();
        if (iBattleTime < 0)
        {
            iBattleTime = 0;
            return iBattleTime;
        }
        // The fractional part of the remaining seconds, scaled to hundredths and floored. For
        // example, 125.5 gives 50, and anything at or below zero gives 0.
        float Number = (iBattleTime % 1) * 100;
        return Mathf.FloorToInt(Number);
    }

    /// <summary>
    /// 更新Boss技能提示條
    /// </summary>
    void Refresh_EnemySpellTip()
    {
        bool NeedToShowEnemySpellShowSkillName = false;
        string NeedToShowEnemySpellShowSkillNumber = string.Empty;
        float iEnemySpellNeedTime = 0;
        float SkillConfigTime = 0;
        string SkillName = string.Empty;

        // Dead actors are skipped. The first living actor that is in the Spell state, has current
        // skill data and has a NeedToSpellTime above 0 ends the loop. If two enemies are casting,
        // the one earlier in the array is shown.
        for (int i = 0; i < m_EnemyPlayers.Length; i++)
        {
            if (m_EnemyPlayers[i].IsDead == true)
                continue;
            SkillData_Catch iskillData = m_EnemyPlayers[i].GetNowUseSkillData();
            if (iskillData != null && m_EnemyPlayers[i].GetActorState() == eActorState.Spell)
            {
                if (m_EnemyPlayers[i] != null && iskillData != null)  //優先找到有呼叫技能的BOSSUI
                {
                    if (m_EnemyPlayers[i].NeedToSpellTime > iEnemySpellNeedTime)
                    {
                        SkillConfigTime = m_EnemyPlayers[i].SpellTime;
                        iEnemySpellNeedTime = m_EnemyPlayers[i].NeedToSpellTime;
                        SkillName = iskillData.skillName;
                        // A remind of "-1" or empty means no deadly-skill info, so
                        // StopShowSkillDeadlyModInfo runs below instead.
                        if (iskillData.remind != "-1" && iskillData.remind.Length > 0)
                        {
                            NeedToShowEnemySpellShowSkillNumber = iskillData.remind;
                            NeedToShowEnemySpellShowSkillName = true;
                        }
                        break;
                    }
                }
            }
        }

        if (NeedToShowEnemySpellShowSkillName == true)
            ShowSkillDeadlyModInfo(NeedToShowEnemySpellShowSkillNumber, iEnemySpellNeedTime);
        else
        {
            StopShowSkillDeadlyModInfo();
        }

        // The fill is elapsed cast time over required cast time. For example, SpellTime 1.5 and
        // NeedToSpellTime 3 give 0.5. With no caster, the bar is hidden and cleared.
        if (iEnemySpellNeedTime > 0)
        {
            BossSpellBar.SetActive(true);
            SpellText.text = SkillName;
            if (iEnemySpellNeedTime > 0)
            {
                SpellBar.fillAmount = SkillConfigTime / iEnemySpellNeedTime;
            }
            else
            {
                SpellBar.fillAmount = 1;
            }

        }
        else
        {
            BossSpellBar.SetActive(false);
            SpellText.text = string.Empty;
            SpellBar.fillAmount = 0;
        }
    }
    void Refresh_EnemyEnergyBar()
    {
        // Redraws only when the enemy mana differs from the value cached in mTempMana. The bar
        // images are updated only if both of them were found.
        if (EnemyEnergy != null && Singleton<ActorController>.Ins.GetNowManaByCost(eBattleTeam.T_Enemy) != this.mTempMana)
        {
            float mMana = Singleton<ActorController>.Ins.GetNowManaByCost(eBattleTeam.T_Enemy);
            if (EnemyEnergy.EnergyBar != null && EnemyEnergy.EnergyBar_Back)
            {
                float mManaByFloat = 1f;
                if (!Singleton<ActorController>.Ins.IsMaxMana(eBattleTeam.T_Enemy))
                {
                    // The bar shows only the fractional progress toward the next whole point, and
                    // the text shows whole points. For example, 2.4 mana gives a fill of 0.4 and
                    // the text "2". At maximum mana, the bar is forced full.
                    mManaByFloat = mMana % 1;
                }
                else
                {
                    mManaByFloat = 1f;
                }
                EnemyEnergy.EnergyBar.fillAmount = mManaByFloat;
                EnemyEnergy.EnergyBar_Back.fillAmount = mManaByFloat;
            }
            int mManaByInt = Mathf.FloorToInt(mMana);
            if (EnemyEnergy.EnergyText != null)
            {
                EnemyEnergy.EnergyText.text = mManaByInt.ToString();
            }
            mTempMana = mMana;
        }
    }
    #endregion

    #region 爆分分數條-----
    void Refresh_ScoreBar()
    {
        // A score above the stored high score shows the New marker, fills the bar and crossfades
        // to the BattleAtkScore state on every frame it stays above. Because mTempScore is not
        // raised, it stays above from then on.
        int nowScore = this.GetBC().GetGlobleSocre();
        bool isNewScore = nowScore > this.mTempScore;
        if (this.ScoreNew != null)
            this.ScoreNew.SetActive(isNewScore);
        if (this.ScoreTop != null)
            this.ScoreTop.SetActive(!isNewScore);
        if (isNewScore)
        {
            if (this.ScoreBarAnima != null)
            {
                this.ScoreBarAnima.CrossFade("BattleAtkScore", 0f);
            }
            this.ScoreBar.fillAmount = 1f;
        }
        else if (this.mTempScore > 0)
        {
            // Shows progress toward the high score. For example, 300 / 1200 gives 0.25. A high
            // score of 0 gives an empty bar and avoids dividing by zero.
            ScoreBar.fillAmount = (float)nowScore / mTempScore;
        }
        else
        {
            ScoreBar.fillAmount = 0f;
        }
        ScoreText.text = nowScore.ToString();
    }

    #endregion

    #region 事件-----------------
    void BattleBtnClick(bool iBtnStatus, int iIndex)
    {
        // Clicks are ignored before the battle starts and after it ends.
        if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle ||
             Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.None)
            return;

        switch ((OtherBtn)iIndex)
        {
            case OtherBtn.Btn_Pause:
                Event_Pause(true);
                break;

            // Btn_AutoFight turns auto-fight on and shows Btn_AutoOn. Clicking Btn_AutoOn turns it
            // off and hides it again.
            case OtherBtn.Btn_AutoFight:
                Event_AutoFight(true);
                break;

            case OtherBtn.Btn_AutoOn:
                Event_AutoFight(false);
                break;

            case OtherBtn.Btn_X1Speed:
            case OtherBtn.Btn_X2Speed:
            case OtherBtn.Btn_X4Speed:
                Event_BattleSpeed((OtherBtn)iIndex);
                break;

            case OtherBtn.Btn_Continue:
                Event_Pause(false);
                break;
            case OtherBtn.Btn_Back:
                // Leaving the battle reports the result to the server before the view is torn
                // down.
                OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType.DoAgain);
                break;



        }
    }

    void OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType iType)
    {
        // The battle is paused and reset to base speed before the request is sent. The fight token
        // and the current score are sent with it.
        this.GetBC().SetIsPause(true);
        this.GetBC().SetTimeScale(this.mGameSpeed1, false);
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        Singleton<WorldBossModule>.Ins.SyncChallegneResult(Singleton<BattleResultModule>.Ins.FightToken, this.GetBC().GetGlobleSocre(),
            delegate(com.teldatia.game.protobuf.ChallegneResultRes _Res)
            {
                // An errorCode of 0 dismisses the UI, then hides the loading screen, destroys this
                // view and clears assets using the given back type. On any other code, the loading
                // screen is hidden and the error is logged, but the view stays open with the
                // battle still paused.
                if (_Res.errorCode == 0)
                {
                    this.OnUIDismiss(delegate
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(false, false);
                        this.DesrtoyUIView_MySelf(new object[0]);
                        this.GetBC().ClearAsset(iType, string.Empty);

                    });
                }
                else
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                    UnityEngine.Debug.LogError("共鬥結束錯誤~!!ErrorCode : " + _Res.errorCode);
                }
            });
    }

    /// <summary>
    /// Pausing only sets the time scale to 0. Resuming restores BattleUIRunSpeed rather than a
    /// value stored here, and clears the pause flag, which OnBtnClearEvent also sets.
    /// </summary>
    void Event_Pause(bool iPause)
    {
        m_PausePage_Root.SetActive(iPause);
        if (iPause)
        {
            GetBC().SetTimeScale(0, true);
        }
        else
        {
            GetBC().SetTimeScale(GetBC().BattleUIRunSpeed, true);
            GetBC().SetIsPause(false);
        }
    }
    void Event_AutoFight(bool iOpen)
    {
        GetBC().AutoFight = iOpen;
        // The Btn_AutoOn button's visibility mirrors the auto-fight flag.
        m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(iOpen);
    }

    void Event_BattleSpeed(OtherBtn iBtnName)
    {
        // Each visible button stands for the current speed, and clicking it moves on to the next
        // speed and its button. The cycle is X1 → mGameSpeed2 → X2 → mGameSpeed3 → X4 →
        // mGameSpeed1 → X1, which with the defaults is 1 → 1.5 → 2 → 1.
        switch (iBtnName)
        {
            case OtherBtn.Btn_X1Speed:
                GetBC().SetTimeScale(mGameSpeed2, true);
                m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(true);
                m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(false);
                break;

            case OtherBtn.Btn_X2Speed:
                GetBC().SetTimeScale(mGameSpeed3, true);
                m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(true);
                break;

            case OtherBtn.Btn_X4Speed:
                GetBC().SetTimeScale(mGameSpeed1, true);
                m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(true);
                m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Registered in InitBase, this removes the view when the battle ends.
    /// </summary>
    void EndBattleWantToDo()
    {
        this.DesrtoyUIView_MySelf();
    }


	/// <summary>
	/// Adds an entry to the component's context menu in the Unity inspector. It makes the global
	/// NPC use its active skill and logs whether the call returned true.
	/// </summary>
	[ContextMenu("ShowNPCSKILL~!!")]
	void ShowNpcSkill()
	{
		bool b = Singleton<ActorController>.Ins.Actor_GlobalNpc.UseActiveOrAwakeSkill(SkillEnum.eSkillType.active, true);
		Debug.Log(b);
	}
    #endregion



}
