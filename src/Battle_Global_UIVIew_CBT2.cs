/*
 * Drives the battle HUD for a boss fight: a countdown with a second phase, a boss energy bar, a
 * live score against the stored high score, a boss cast bar and the pause, auto-fight and speed
 * buttons. Start runs InitBase, which finds child objects, reads battle settings and loads the
 * pause prefab asynchronously. Only when that load finishes are the buttons wired and
 * mIsInitFinish set, so the per-frame refreshes in NeedUpdate wait until then. Battle events
 * arrive as object arrays through OnUIMessage, whose first element picks the handler. Speed, pause
 * and auto state live on BattleCenter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Battle_Global_UIVIew_CBT2 : Battle_BaseUIView
{

    /// <summary>
    /// Indexes both m_Other_Btns and the click callback. Each name except Null and MAX is also the
    /// child object name looked up in InitOtherBtns, and MAX is the array length.
    /// </summary>
    public enum OtherBtn
    {
        Null = -1,
        Btn_Pause = 0,
        Btn_AutoFight = 1,
        Btn_AutoOn = 2,
        Btn_X1Speed = 3,
        Btn_X2Speed = 4,
        Btn_X4Speed = 5,
        Btn_Continue = 6,
        Btn_Exit = 7,
        MAX = 8,
    }

    /// <summary>
    /// One slot per OtherBtn value, filled in InitOtherBtns after the pause prefab loads. A slot
    /// stays null when no child has that name.
    /// </summary>
    GameObject[] m_Other_Btns;

    /// <summary>
    /// InitBase reassigns this from GetGO. Its active state is what OnEscKeyCalled reads to decide
    /// whether Esc pauses or resumes.
    /// </summary>
    [TeldatiaUIAutoFindObj("PausePage_Root", TeldatiaUIAutoFindObj.eObjType.Obj)]
    public GameObject m_PausePage_Root;

    #region - Settings -

    /// <summary>
    /// These three time scales are defaults only: InitBase overwrites them from battle settings,
    /// and the speed buttons cycle through them.
    /// </summary>
    private float mGameSpeed1 = 1f;
    private float mGameSpeed2 = 1.5f;
    private float mGameSpeed3 = 2f;

    #endregion

    #region - 時間條 -

    [TeldatiaUIAutoFindObj("Text_Time", TeldatiaUIAutoFindObj.eObjType.Obj)]
    public Text Text_Time;

    [TeldatiaUIAutoFindObj("Text_Time_2", TeldatiaUIAutoFindObj.eObjType.Obj)]
    public Text Text_Time_2;

    public Animator TimeAnima;

    public Image TimeBar01;

    public Image TimeBar02;

    //P2出現時間
    private float mP2Timer = -1f;

    /// <summary>
    /// Caches the last minute:second string, so Text_Time is reassigned only when the shown value
    /// changes.
    /// </summary>
    private string mTimeStr = string.Empty;

    #endregion

    //BossUI
    public GameObject BossImage;

    #region - 目標能量 -
    //目標單位資料
    private Actor[] m_EnemyPlayers;
    //面板動作
    private BattleEnergy EnemyEnergy;

    //能量數值暫存
    private float mTempMana = -1;

    #endregion

    #region - 分數 -

    //分數字串
    private Text ScoreText;

    //全局最高分文字
    private Text TopScoreText;

    //暫存分數
    private float mTempScore = 0;

    //新的分數itle
    private GameObject ScoreNew;

    /// <summary>
    /// BOSS加成icon
    /// </summary>
    private GameObject BonusGo;

    /// <summary>
    /// BOSS加成%數
    /// </summary>
    private Text BonusText;

    #endregion

    #region - 王的名字 -

    private Text mBossNameText;

    #endregion

    #region - Boss蓄力 -

    private GameObject BossSpellBar;

    private Image SpellBar;

    private Text SpellText;

    #endregion

    /// <summary>
    /// 開場提示
    /// </summary>
    private GameObject WB_Tip;


    /// <summary>
    /// 是否初始化完成
    /// </summary>
    private bool mIsInitFinish = false;

    /// <summary>
    /// Set the first time a BossEvent flow tip arrives, so later ones are dropped. InitBase clears
    /// it again.
    /// </summary>
    private bool mIsShowBossEvent = false;

    /// <summary>
    /// OnCreating
    /// </summary>
    /// <param name="iObjects"></param>
    public override void OnCreateUISend(params object[] iObjects)
    {
    }

    /// <summary>
    /// OnDestroyNotUnloadAsset
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// UI 訊息給予
    /// </summary>
    /// <param name="_Object"></param>
    public override void OnUIMessage(params object[] _Object)
    {
        // Element 0 must be an eBattleShowEventType. Each case casts the later elements to the
        // types it expects, so callers must send them in that order.
        if (_Object == null)
            return;

        eBattleShowEventType iMessageType = (eBattleShowEventType)_Object[0];

        switch (iMessageType)
        {
            case eBattleShowEventType.Number:
                {
                    // Elements 4 and 5 are optional. With a 4-element array the attribute falls
                    // back to eAttributes.None and the flag to false.
                    CreatBattleNumberTextOnUI(
                     (Actor)_Object[1]
                     , (BattleNumberType)_Object[2]
                     , _Object[3].ToString()
                     , _Object.Length >= 5 ? (eAttributes)_Object[4] : eAttributes.None
                     , _Object.Length >= 6 ? (bool)_Object[5] : false);
                }
                break;
            case eBattleShowEventType.BuffText:
                {
                    CreatBattleBuffTextOnUI(
                        (Actor)_Object[1]
                        , (string)_Object[2]
                        , (bool)_Object[3]);
                }
                break;
            //技能名稱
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
                    HUDShowSpellBreak((Actor)_Object[1]);
                }
                break;
            case eBattleShowEventType.ShowFlowTip:
                {
                    //如果噴出表演流程頭目事件狀態 只允許跳出第一次
                    if ((BattleFlowTipType)_Object[1] == BattleFlowTipType.BossEvent)
                    {
                        if (!mIsShowBossEvent)
                        {
                            ShowFlowTip(_Object);
                        }
                        mIsShowBossEvent = true;
                    }
                    else
                    {
                        ShowFlowTip(_Object);
                    }
                }
                break;
            case eBattleShowEventType.AwakeName:
                {
                    // Element 3 picks the side: T_Player goes to the player-side display, and
                    // every other team goes to the enemy side.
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
            case eBattleShowEventType.ClearObjectPool:
                {
                    ClearPoolObject();
                }
                break;
            case eBattleShowEventType.ShowFriendBuff:
                {
                    Debug.LogError("已經移除好友BUFF");
                }
                break;
            #region - 世界王UI訊息顯示 -
            case eBattleShowEventType.WB_BonusTime:
                {
                    //開關BOSS加成
                    SetBonusStatus((bool)_Object[1], (int)_Object[2]);
                }
                break;
            case eBattleShowEventType.WB_CastSkill:
                {
                    BossUseSkill((int)_Object[1]);
                }
                break;
            case eBattleShowEventType.WB_Violent:
                {
                    SetBossToP2();
                }
                break;
            #endregion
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
            case eBattleShowEventType.WB_StartTip:
                {
                    //跑先入為王的提示
                    ShowStartTipWord();
                }
                break;
        }
    }
    /// <summary>
    /// 當UI需要刷新的時候
    /// </summary>
    /// <param name="iDestroyUIClassType"></param>
    /// <param name="iObject"></param>
    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
    }

    /// <summary>
    /// Esc does nothing after the battle, in the Null state, during a tutorial, while an awake
    /// skill is in use, or while the buff sub-UI is showing. Otherwise it toggles pause according
    /// to whether the pause page is open.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        //戰鬥結束後 不讓他暫停
        if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle || Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.Null)
        {
            return;
        }
        if (Singleton<BattleCenter>.Ins.GetIsTurtorial())
        {
            return;
        }
        if (Singleton<BattleCenter>.Ins.GetIsUseAwake())
        {
            return;
        }
        if (mBuff_SubUI != null && mBuff_SubUI.gameObject != null && mBuff_SubUI.gameObject.activeInHierarchy)
        {
            return;
        }

        if (m_PausePage_Root.activeInHierarchy)
        {
            Event_Pause(false);
        }
        else
        {
            Event_Pause(true);
        }
    }

    #region - Unity 聲明周期 -

    void Start()
    {
        // Resetting the flag before InitBase keeps Update from refreshing anything until the pause
        // prefab callback sets it back to true.
        mIsInitFinish = false;
        InitBase();
    }

    // Update is called once per frame
    void Update()
    {
        // GetIsCanUpdate gates every frame first. NeedUpdate then also waits for mIsInitFinish.
        if (!GetIsCanUpdate())
        {
            return;
        }
        NeedUpdate();
    }

    #endregion

    #region - 初始化 -

    /// <summary>
    /// The base init callback and the prefab load finish later. Everything after the base.InitBase
    /// call runs at once, so time, score, energy and cast-bar objects are already bound when
    /// mIsInitFinish turns true.
    /// </summary>
    public override void InitBase(System.Action iCallBack = null)
    {
        //Boss條不能在這裡出現
        SetNeedEliteBar(false);

        //Boss不需要顯示HUD
        SetEnemyIsNeedHud(false);

        base.InitBase(delegate
        {

            //暫停頁面
            m_PausePage_Root = GetGO("PausePage_Root");
            // Once the pause prefab loads, it is stretched under the pause root and the root is
            // hidden. Initialisation is marked finished and the buttons are wired even if the load
            // gave no object.
            Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("WB_Pause", delegate (GameObject iGo)
            {
                if (iGo != null)
                {
                    Utility.AddChild_Stretch(iGo, m_PausePage_Root, true);
                    m_PausePage_Root.SetActive(false);
                    iGo.SetActive(true);
                }

                mIsInitFinish = true;
                InitOtherBtns();
            });
        });

        //檢查是否已經顯示過表演類型了
        mIsShowBossEvent = false;


        // The first actor returned for this query supplies the second-phase trigger.
        // P2TriggerValue is divided by 1000 so it can be compared with GetBattleTime, so a value
        // of 90000 gives 90.
        Actor enemy = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Enemy, eTargetTeam.Our)[0];
        mP2Timer = enemy.memberData.P2TriggerValue / 1000f;

        // Each speed setting is divided by 10000, so a stored 15000 becomes a time scale of 1.5.
        mGameSpeed1 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX1) / 10000f;
        mGameSpeed2 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX2) / 10000f;
        mGameSpeed3 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX3) / 10000f;

        //開場提示
        WB_Tip = GetGO("Battle_Tip");
        WB_Tip.SetActive(false);
        GameObject go = GetGO("TimeRoot");
        if (go != null)
        {
            TimeAnima = go.GetComponent<Animator>();
            Text_Time = GetGO(go.transform, "Text_Time").GetComponent<Text>();
            Text_Time_2 = GetGO(go.transform, "Text_Time_2").GetComponent<Text>();
            TimeBar01 = GetGO(go.transform, "Timbar01").GetComponent<Image>();
            TimeBar02 = GetGO(go.transform, "Timbar02").GetComponent<Image>();
            // Pre-fills the second-phase bar with the share of the limit left after the trigger.
            // With a 180 limit and a trigger at 60 the fill is 1 - 60/180 ≈ 0.67.
            SetImageFillment(TimeBar02, 1f - mP2Timer / GetBC().battleLimitTime, false);
        }
        // Registers EndBattleWantToDo with BattleCenter, so this view destroys itself when the
        // battle ends.
        GetBC().AddEndBattleEvent(new System.Action(EndBattleWantToDo));

        // This list feeds the boss name here and the cast-bar scan in Refresh_EnemySpellTip. The
        // name comes from its first entry, if there is one.
        m_EnemyPlayers = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them);
        //BOSS名稱
        mBossNameText = GetGO(transform, "BossNameText").GetComponent<Text>();
        if (mBossNameText != null)
        {
            if (m_EnemyPlayers != null)
            {
                if (m_EnemyPlayers.Length > 0)
                {
                    mBossNameText.text = m_EnemyPlayers[0].Name;
                }
            }
        }

        //BOSS條
        InitBossEnergyBar();
        //採記板
        InitScoreBar();
        //BOSS 蓄力條
        InitBossSpellBar();
    }

    /// <summary>
    /// Runs the four refreshes each frame, in order: countdown and phase bars, cast bar, energy
    /// bar, then score.
    /// </summary>
    public override void NeedUpdate()
    {
        if (!mIsInitFinish)
            return;
        base.NeedUpdate();

        UpdateBattleTime();
        Refresh_EnemySpellTip();
        Refresh_EnemyEnergyBar();
        Refresh_ScoreBar();
    }

    /// <summary>
    /// 初始化其餘按鈕
    /// </summary>
    private void InitOtherBtns()
    {
        // Child objects are found by the enum's string names, such as "Btn_Pause". Each button is
        // given its index, so BattleBtnClick can switch back on OtherBtn.
        m_Other_Btns = new GameObject[(int)OtherBtn.MAX];
        for (int i = 0; i < m_Other_Btns.Length; i++)
        {
            m_Other_Btns[i] = GetGO(((OtherBtn)i).ToString());
            if (m_Other_Btns[i] != null)
                m_Other_Btns[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, BattleBtnClick);
        }
        //預設暫停 自動 狀態
        m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].gameObject.SetActive(false);

        // Called with true, this restores the speed saved in BattleCenter.UI_Speed and shows the
        // matching button.
        ShowSpeedBtn(true);
        m_Other_Btns[(int)OtherBtn.Btn_Pause].gameObject.SetActive(true);

        int mVipLv = Singleton<PlayerModule>.Ins.vip;
        // The auto button is always shown. Below VipLimit_Auto, auto-fight is also switched off
        // and its on-indicator hidden. At or above it, the indicator mirrors the current AutoFight
        // flag.
        if (mVipLv >= VipLimit_Auto)
        {
            m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
            m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(GetBC().AutoFight);
        }
        else
        {
            m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
            m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
            Event_AutoFight(false);
        }

        // The pause button is hidden during tutorials, matching the tutorial check in
        // OnEscKeyCalled.
        if (Singleton<BattleCenter>.Ins.GetIsTurtorial())
        {
            m_Other_Btns[(int)OtherBtn.Btn_Pause].gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 是否顯示速度按鈕
    /// </summary>
    /// <param name="iState"></param>
    private void ShowSpeedBtn(bool iState)
    {
        // All three speed buttons are hidden first, so exactly one ends up visible after
        // Event_BattleSpeed.
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(false);
        if (iState)
        {
            eBattleSpeed _nowSpeed = Singleton<BattleCenter>.Ins.UI_Speed;

            // A saved X2 or X4 that the current VIP level no longer allows falls back to X1.
            if (_nowSpeed == eBattleSpeed.X2 && Singleton<PlayerModule>.Ins.vip < VipLimit_X2)
            {
                _nowSpeed = eBattleSpeed.X1;
            }
            else if (_nowSpeed == eBattleSpeed.X4 && Singleton<PlayerModule>.Ins.vip < VipLimit_X4)
            {
                _nowSpeed = eBattleSpeed.X1;
            }

            // Event_BattleSpeed advances one step from the button it is given. To land on a speed,
            // it is passed the button of the step before. X4 is reached from Btn_X2Speed, X2 from
            // Btn_X1Speed, and X1 from Btn_X4Speed.
            if (_nowSpeed == eBattleSpeed.X1 || _nowSpeed == eBattleSpeed.X2 || _nowSpeed == eBattleSpeed.X4)
            {
                if (_nowSpeed == eBattleSpeed.X4)
                {
                    Event_BattleSpeed(OtherBtn.Btn_X2Speed);
                }
                else if (_nowSpeed == eBattleSpeed.X2)
                {
                    Event_BattleSpeed(OtherBtn.Btn_X1Speed);
                }
                else
                {
                    Event_BattleSpeed(OtherBtn.Btn_X4Speed);
                }
            }
        }
        else
        {
            // With the buttons hidden, the run speed is reset to the first speed.
            GetBC().BattleUIRunSpeed = mGameSpeed1;
        }


    }

    #region - Boss血條顯示-

    /// <summary>
    /// Binds the boss energy widgets into a BattleEnergy. If the root is missing it logs and
    /// returns early, leaving EnemyEnergy with no bar objects. Each sub-root is optional.
    /// </summary>
    private void InitBossEnergyBar()
    {
        EnemyEnergy = new BattleEnergy();

        GameObject go = GetGO("BossEnergyBar_root");
        if (go == null)
        {
            Debug.LogError("BossEnergyBar_rootq == NULL~!! 找 掰掰");
            return;
        }
        EnemyEnergy.MainEnergyAnima = go.GetComponent<Animator>();
        GameObject energyBarRoot = GetGO(go.transform, "EnergyBar_root");
        if (energyBarRoot != null)
        {
            EnemyEnergy.EnergyBar = GetGO(energyBarRoot.transform, "Image_Front").GetComponent<Image>();
            EnemyEnergy.EnergyText = GetGO(energyBarRoot.transform, "EnergyNumber").GetComponent<Text>();
            EnemyEnergy.WaterFlow = GetGO(energyBarRoot.transform, "waterFlow");
            EnemyEnergy.EnergyUp = GetGO(energyBarRoot.transform, "vfx_BattleEnergy_Max");
            EnemyEnergy.EnergyDown = GetGO(energyBarRoot.transform, "vfx_SPlight");
            EnemyEnergy.EnergyMax3 = GetGO(energyBarRoot.transform, "vfx_BattleEnergy_Max3");
            EnemyEnergy.EnergyMax = GetGO(energyBarRoot.transform, "vfx_BattleEnergy_Max5");
        }
        GameObject spToSkillRoot = GetGO(go.transform, "SpToSkill");
        if (spToSkillRoot != null)
        {
            EnemyEnergy.CastEnergyText = GetGO(spToSkillRoot.transform, "EnergyNumber").GetComponent<Text>();
        }
        // Sets the starting colour from the enemy team's current mana, converted with FloatToInt.
        EnemyEnergy.SetEnergyColor(BattleFormula.FloatToInt(Singleton<ActorController>.Ins.GetNowManaByCost(eBattleTeam.T_Enemy)));
    }

    #endregion

    #region - ScoreBar 顯示 -

    /// <summary>
    /// Shows the current global score and the stored high score. The high score is cached in
    /// mTempScore, which Refresh_ScoreBar compares against to light the "New" marker.
    /// </summary>
    private void InitScoreBar()
    {
        GameObject _mainObj = null;

        _mainObj = GetGO("Score_root");
        if (_mainObj != null)
        {
            GameObject _nowScore = GetGO(_mainObj.transform, "nowScore");
            ScoreText = GetGO(_nowScore.transform, "Score").GetComponent<Text>();
            BonusGo = GetGO(_nowScore.transform, "Bonus");
            BonusText = GetGO(BonusGo.transform, "Num").GetComponent<Text>();

            GameObject _topScore = GetGO(_mainObj.transform, "TopScore");
            TopScoreText = GetGO(_topScore.transform, "Score").GetComponent<Text>();

            ScoreNew = GetGO(_mainObj.transform, "New");
        }

        if (ScoreText != null)
        {
            ScoreText.text = Singleton<BattleCenter>.Ins.GetGlobleSocre().ToString();
        }
        if (TopScoreText != null)
        {
            TopScoreText.text = Singleton<BattleCenter>.Ins.Global_HighScore.ToString();
        }
        mTempScore = Singleton<BattleCenter>.Ins.Global_HighScore;

    }

    #endregion

    #region - BOSS 蓄力條 -

    /// <summary>
    /// The cast bar starts hidden. Refresh_EnemySpellTip shows it while a boss is casting.
    /// </summary>
    private void InitBossSpellBar()
    {
        BossSpellBar = GetGO("BossSpellBar");
        if (BossSpellBar != null)
        {
            SpellBar = GetGO(BossSpellBar.transform, "Bar").GetComponent<Image>();

            SpellText = GetGO(BossSpellBar.transform, "SpellName").GetComponent<Text>();

            BossSpellBar.SetActive(false);

        }
    }

    #endregion

    #endregion

    /// <summary>
    /// 更新戰鬥時間
    /// </summary>
    private void UpdateBattleTime()
    {
        // Minutes and seconds change once a second, so the text is rebuilt only on change. The
        // centisecond text is rewritten every frame.
        string _str = GetBattleTimeForBattle();
        if (!mTimeStr.Equals(_str))
        {
            mTimeStr = _str;
            Text_Time.text = mTimeStr;

        }
        Text_Time_2.text = string.Format(GetGameText(eGameText.UIPhrase.Global.BattleMiniTimeFormat), GetBattleTimeForBattle_miniSec());

        CheckBattleTimeRate();

    }

    /// <summary>
    /// 取得戰鬥倒數時間 字串
    /// </summary>
    /// <returns></returns>
    private string GetBattleTimeForBattle()
    {
        // Remaining time is clamped at zero. With 125.37 left this gives min 2 and sec 5, filled
        // into the BattleTimeFormat text.
        float battleLimitTime = GetBC().battleLimitTime - GetBC().GetBattleTime();
        if (battleLimitTime < 0)
        {
            battleLimitTime = 0.0f;
        }
        string _str = GetGameText(eGameText.UIPhrase.Global.BattleTimeFormat);
        float _sec = (int)(battleLimitTime % 60.0f);
        int _min = (int)(battleLimitTime / 60.0f);

        _str = string.Format(_str, _min, _sec);
        return _str;
    }

    /// <summary>
    /// mRate is the remaining fraction of the time limit. Before the phase-two time the first bar
    /// shows it. From that time on the first bar is hidden, the second bar shows it, and the
    /// animator's TipBool turns true.
    /// </summary>
    private void CheckBattleTimeRate()
    {
        float mRate = 1f - GetBC().GetBattleTime() / GetBC().battleLimitTime;
        if (TimeAnima != null)
        {
            if (GetBC().GetBattleTime() >= mP2Timer)
            {
                TimeAnima.SetBool("TipBool", true);
            }
            else
            {
                TimeAnima.SetBool("TipBool", false);
            }
        }
        if (GetBC().GetBattleTime() >= mP2Timer)
        {
            TimeBar01.gameObject.SetActive(false);
            SetImageFillment(TimeBar02, mRate, false);
        }
        else
        {
            TimeBar01.gameObject.SetActive(true);
            SetImageFillment(TimeBar01, mRate, false);
        }       
    }

    /// <summary>
    /// 取得戰鬥倒數時間 分.秒
    /// </summary>
    /// <returns></returns>
    private float GetBattleTimeForBattle_miniSec()
    {
        // Returns the fractional second scaled to hundredths and truncated, so 125.37 remaining
        // gives 37. Past the limit it returns 0.
        float battleLimitTime = GetBC().battleLimitTime - GetBC().GetBattleTime();
        if (battleLimitTime < 0)
        {
            battleLimitTime = 0.0f;
            return battleLimitTime;
        }
        float ms = (battleLimitTime % 1f) * 100;
        return (int)ms;
    }

    /// <summary>
    /// 刷新怪物尋找動作
    /// </summary>
    private void Refresh_EnemySpellTip()
    {
        // Scans the boss list for the first living actor in Spell state with a positive
        // NeedToSpellTime. The loop breaks on that match, so only one caster drives the bar and
        // the warning.
        bool _isHaveSkillCastBarType = false;
        string _deadyStr = string.Empty;
        float _needSpellTime = 0;
        float _nowSpellTime = 0;
        string _name = string.Empty;

        for (int i = 0; i < m_EnemyPlayers.Length; i++)
        {
            if (m_EnemyPlayers[i].IsDead)
            {
                continue;
            }
            else
            {
                SkillData_Catch _nowSkill = m_EnemyPlayers[i].GetNowUseSkillData();

                //是否為 蓄力狀態且能判別 且還有時間
                if (_nowSkill != null)
                {
                    if (m_EnemyPlayers[i].GetActorState() == eActorState.Spell && m_EnemyPlayers[i] != null)
                    {
                        if (_nowSkill != null)
                        {
                            if (m_EnemyPlayers[i].NeedToSpellTime > _needSpellTime)
                            {
                                _nowSpellTime = m_EnemyPlayers[i].SpellTime;
                                _needSpellTime = m_EnemyPlayers[i].NeedToSpellTime;
                                _name = _nowSkill.skillName;
                                // The deadly-mechanic warning is shown only when the skill's
                                // remind text is non-empty and not "-1". The cast bar can show
                                // without it.
                                if (_nowSkill.remind != "-1" && _nowSkill.remind.Length > 0)
                                {
                                    _deadyStr = _nowSkill.remind;
                                    _isHaveSkillCastBarType = true;
                                }
                                break;
                            }
                        }
                    }
                }

            }
        }
        if (_isHaveSkillCastBarType)
        {
            //顯示死亡機制
            ShowSkillDeadlyModInfo(_deadyStr, _needSpellTime);
        }
        else
            StopShowSkillDeadlyModInfo();



        //讀條
        if (_needSpellTime > 0)
        {
            // The fill is elapsed over required cast time, so 1.5 of 3 seconds gives 0.5. With no
            // caster, the bar is hidden and emptied.
            BossSpellBar.SetActive(true);
            SpellText.text = _name;
            if (_needSpellTime > 0)
                SetImageFillment(SpellBar, _nowSpellTime / _needSpellTime, false);
            else
                SetImageFillment(SpellBar, 1.0f, false);
        }
        else
        {
            BossSpellBar.SetActive(false);
            SpellText.text = string.Empty;
            SetImageFillment(SpellBar, 0, false);
        }
    }

    /// <summary>
    /// 更新能量條
    /// </summary>
    private void Refresh_EnemyEnergyBar()
    {
        // The bar is redrawn only when the enemy mana differs from the last drawn value. mTempMana
        // starts at -1, so the first frame redraws.
        if (EnemyEnergy != null && Singleton<ActorController>.Ins.GetNowManaByCost(eBattleTeam.T_Enemy) != mTempMana)
        {
            float _mana = Singleton<ActorController>.Ins.GetNowManaByCost(eBattleTeam.T_Enemy);

            //能量條
            if (EnemyEnergy.EnergyBar != null)
            {
                float _fillment = 1f;
                if (!Singleton<ActorController>.Ins.IsMaxMana(eBattleTeam.T_Enemy))
                {
                    // Below max, the bar shows only the fractional part of the mana. With 3.4 mana
                    // the fill is 0.4, the Max3 effect is on because mana is at least 3, and the
                    // text shows 3. At max the bar is full and only the max effect shows.
                    _fillment = _mana % 1f;
                    EnemyEnergy.EnergyMax.SetActive(false);
                    if (_mana >= 3)
                    {
                        EnemyEnergy.EnergyMax3.SetActive(true);
                    }
                    else
                    {
                        EnemyEnergy.EnergyMax3.SetActive(false);
                    }
                }
                else
                {
                    _fillment = 1f;
                    EnemyEnergy.EnergyMax.SetActive(true);
                    EnemyEnergy.EnergyMax3.SetActive(false);
                }
                EnemyEnergy.EnergyBar.fillAmount = _fillment;
                // The water-flow sprite rises with the fill, up to 100 units above its base
                // position at a full bar.
                EnemyEnergy.WaterFlow.GetComponent<RectTransform>().localPosition = new Vector3(
                    EnemyEnergy.GetBaseWaterLocalPos.x
                    , EnemyEnergy.GetBaseWaterLocalPos.y + (100 * _fillment)
                    , EnemyEnergy.GetBaseWaterLocalPos.z);
            }

            //數值
            int intNumber = Mathf.FloorToInt(_mana);
            if (EnemyEnergy.EnergyText != null)
            {
                EnemyEnergy.EnergyText.text = intNumber.ToString();

            }

            EnemyEnergy.SetEnergyColor((BattleFormula.FloatToInt(_mana)));
            mTempMana = _mana;
        }

    }

    /// <summary>
    /// The "New" marker shows while the current score is above the high score cached at init. The
    /// cache is never raised during the fight, so the marker stays on once the score passes it.
    /// </summary>
    private void Refresh_ScoreBar()
    {
        int _nowScore = GetBC().GetGlobleSocre();
        bool _isNew = _nowScore > mTempScore;
        if (ScoreNew != null)
        {
            ScoreNew.SetActive(_isNew);
        }
        ScoreText.text = _nowScore.ToString();
    }
    #region - 事件 -

    /// <summary>
    /// 該視窗中的所有按鈕
    /// </summary>
    /// <param name="iBtnStatus"></param>
    /// <param name="iIndex"></param>
    private void BattleBtnClick(bool iBtnStatus, int iIndex)
    {
        //戰鬥結束後 不讓他暫停
        if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle || Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.Null)
        {
            return;
        }
        if (Singleton<BattleCenter>.Ins.GetIsUseAwake())
        {
            return;
        }
        switch ((OtherBtn)iIndex)
        {
            case OtherBtn.Btn_Pause:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                Event_Pause(true);
                break;
            case OtherBtn.Btn_AutoFight:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                // Both auto buttons require VipLimit_Auto unless the battle runs in tool mode.
                // Otherwise a hint with the required level is shown and the click does nothing.
                if (Singleton<PlayerModule>.Ins.vip < VipLimit_Auto && !GetBC().IsTool())
                {
                    HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), VipLimit_Auto.ToString()));
                    return;
                }
                Event_AutoFight(true);
                break;
            case OtherBtn.Btn_AutoOn:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                if (Singleton<PlayerModule>.Ins.vip < VipLimit_Auto && !GetBC().IsTool())
                {
                    HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), VipLimit_Auto.ToString()));
                    return;
                }
                Event_AutoFight(false);
                break;
            case OtherBtn.Btn_X1Speed:
            case OtherBtn.Btn_X2Speed:
            case OtherBtn.Btn_X4Speed:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                // Clicking the X1 button, which advances to X2, needs VipLimit_X2. Clicking the X2
                // button without VipLimit_X4 is redirected as if X4 were clicked, which wraps back
                // to the first speed.
                if (iIndex == (int)OtherBtn.Btn_X1Speed && Singleton<PlayerModule>.Ins.vip < VipLimit_X2 && !GetBC().IsTool())
                {
                    HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), VipLimit_X2.ToString()));
                    return;
                }
                if (iIndex == (int)OtherBtn.Btn_X2Speed && Singleton<PlayerModule>.Ins.vip < VipLimit_X4 && !GetBC().IsTool())
                {
                    iIndex = OtherBtn.Btn_X4Speed.GetHashCode();
                }
                Event_BattleSpeed((OtherBtn)iIndex);
                break;
            case OtherBtn.Btn_Continue:
                Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
                Event_Pause(false);
                break;
            case OtherBtn.Btn_Exit:
                Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
                OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType.BackToMap);
                break;
        }
    }

    private void OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType iType)
    {
        string _title = GetGameText(eGameText.UIPhrase.WorldBoss.WB_Title);
        string _sentence = GetGameText(eGameText.DialogSentence.message_globalfight_exit_tip);
        // Asks for confirmation first. On OK the battle is paused at the first speed, a loading
        // screen covers the dismiss, then the view is destroyed and BattleCenter clears assets for
        // the chosen back type. Cancel passes null.
        Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(_title, _sentence, delegate
        {
            GetBC().SetIsPause(true);
            GetBC().SetTimeScale(mGameSpeed1, false);
            Singleton<LoadingViewModule>.Ins.Loading(true);
            OnUIDismiss(delegate
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
                DesrtoyUIView_MySelf();
                GetBC().ClearAsset(iType);
            });
        },
        null);
    }

    /// <summary>
    /// Pausing sets the time scale to 0 and hides MaskOfMove. Resuming restores BattleUIRunSpeed,
    /// shows the mask again and clears BattleCenter's pause flag.
    /// </summary>
    private void Event_Pause(bool iPause)
    {
        m_PausePage_Root.SetActive(iPause);
        if (iPause)
        {
            if (MaskOfMove != null)
            {
                MaskOfMove.SetActive(false);
            }
            GetBC().SetTimeScale(0, true);
        }
        else
        {
            if (MaskOfMove != null)
            {
                MaskOfMove.SetActive(true);
            }
            GetBC().SetTimeScale(GetBC().BattleUIRunSpeed, true);
            GetBC().SetIsPause(false);
        }
    }

    private void Event_AutoFight(bool iOpen)
    {
        // The AutoOn indicator's visibility always mirrors the flag just set.
        GetBC().AutoFight = iOpen;
        m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(iOpen);
    }

    /// <summary>
    /// Each case is the button shown for the current speed, and pressing it moves to the next speed
    /// in the cycle 1 → 2 → 3 → 1. It sets the time scale, records UI_Speed and shows only the
    /// button for the new speed.
    /// </summary>
    private void Event_BattleSpeed(OtherBtn iBtnName)
    {
        switch (iBtnName)
        {
            case OtherBtn.Btn_X1Speed:
                GetBC().SetTimeScale(mGameSpeed2, true);
                Singleton<BattleCenter>.Ins.UI_Speed = eBattleSpeed.X2;
                m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(true);
                m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(false);
                break;
            case OtherBtn.Btn_X2Speed:
                GetBC().SetTimeScale(mGameSpeed3, true);
                Singleton<BattleCenter>.Ins.UI_Speed = eBattleSpeed.X4;
                m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(true);
                break;
            case OtherBtn.Btn_X4Speed:
                GetBC().SetTimeScale(mGameSpeed1, true);
                Singleton<BattleCenter>.Ins.UI_Speed = eBattleSpeed.X1;
                m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(true);
                m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 開場提示語
    /// </summary>
    private void ShowStartTipWord()
    {
        if (WB_Tip != null)
        {
            // The same tip text goes into both the front and back Text. A Global_Attack battle
            // uses the first tip, and every other battle type uses the second.
            Text _text1 = GetGO(WB_Tip.transform, "Text").GetComponent<Text>();
            Text _text2 = GetGO(WB_Tip.transform, "Text_Back").GetComponent<Text>();

            string _word = string.Empty;
            if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Attack)
            {
                _word = GetGameText(eGameText.UIPhrase.WorldBoss.WB_StartTip1);
            }
            else
            {
                _word = GetGameText(eGameText.UIPhrase.WorldBoss.WB_StartTip2);
            }

            _text1.text = _word;
            _text2.text = _word;

            TeldatiaThread.Start(DelayShowTip());
        }

    }

    /// <summary>
    /// Waits one frame, shows the tip and plays its InOut animation, then hides it after
    /// WB_StartTipTime divided by 1000 seconds.
    /// </summary>
    IEnumerator DelayShowTip()
    {
        yield return null;

        if (WB_Tip != null)
        {
            WB_Tip.SetActive(true);

        }


        Animator _anima = WB_Tip.GetComponent<Animator>();

        if (_anima != null)
        {
            _anima.SetBool("InOut", true);
        }

        float _showTime = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.WB_StartTipTime) / 1000f;

        yield return new WaitForSeconds(_showTime);

        if (WB_Tip != null)
        {
            WB_Tip.SetActive(false);
        }
    }

    /// <summary>
    /// boss使用技能
    /// </summary>
    /// <param name="iCastNum"></param>
    private void BossUseSkill(int iCastNum)
    {
        // Passes the boss cast count to the energy panel, which shows it through its own logic.
        EnemyEnergy.SetWorldBossCastEnergy(iCastNum);
    }

    private void SetBossToP2()
    {
        // Sets ViolentBool on the boss energy animator when a WB_Violent message marks phase two.
        EnemyEnergy.MainEnergyAnima.SetBool("ViolentBool", true);
    }

    /// <summary>
    /// 設定押速度Icon
    /// </summary>
    /// <param name="iStatus"></param>
    /// <param name="iValue"></param>
    private void SetBonusStatus(bool iStatus, int iValue)
    {
        // Turning the bonus on shows the icon, writes the value through the percent text format
        // and sets BossTime on the time animator. Turning it off only hides the icon.
        if (iStatus)
        {
            BonusGo.SetActive(true);
            if (BonusText != null)
            {
                BonusText.text = string.Format(GetGameText(eGameText.UIPhrase.Global.percent), iValue.ToString());
            }
            TimeAnima.SetBool("BossTime", true);
        }
        else
        {
            BonusGo.SetActive(false);
        }
    }

    #endregion

    #region - 戰鬥結束的資料清除 -

    /// <summary>
    /// Registered in InitBase as BattleCenter's end-battle callback.
    /// </summary>
    private void EndBattleWantToDo()
    {
        DesrtoyUIView_MySelf();
    }

    #endregion

    #region - 測試 -

    /// <summary>
    /// Adds an inspector context-menu entry that makes the global NPC try an active skill and logs
    /// the result.
    /// </summary>
    [ContextMenu("ShowNPCSKILL~!!")]
    void ShowNpcSkill()
    {
        var ret = Singleton<ActorController>.Ins.Actor_GlobalNpc.UseActiveOrAwakeSkill(SkillEnum.eSkillType.active, true, false, false);
        Debug.Log(ret);
    }

    #endregion
}
