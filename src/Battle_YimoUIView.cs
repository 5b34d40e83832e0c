/*
 * Drives the battle HUD for the Yimo mode. It shows the countdown, the score, and the opposing
 * side's combined HP bar, mana number and cast bar. It routes the battle events sent through
 * OnUIMessage to HUD helpers, and it handles the pause, auto-fight and speed buttons. Start calls
 * InitBase, which looks up the widgets, reads the three speed multipliers from battle settings and
 * registers self-destruction at battle end; the base initialisation's callback then builds the
 * button array and sets mIsInitFinish. Update stays idle until that flag is set and the base
 * allows updates, then refreshes the timer, top info and cast bar every frame.
 */
using com.teldatia.game.protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Battle_YimoUIView : Battle_BaseUIView
{
    #region  Serilize

    /// <summary>
    /// Each member name from Btn_Pause to Btn_X4Speed must match a GameObject name, because
    /// InitOtherBtns looks buttons up by ToString(). The values 0 to 5 index m_Other_Btns, MAX (6)
    /// is the array length, and Null (-1) falls outside the array.
    /// </summary>
    public enum OtherBtn
    {
        Null=-1,
        Btn_Pause,
        Btn_AutoFight,
        Btn_AutoOn,
        Btn_X1Speed,
        Btn_X2Speed,
        Btn_X4Speed,
        MAX,
    }
    /// <summary>
    /// Indexed by OtherBtn values and filled in InitOtherBtns, which only runs inside the base
    /// initialisation callback, so it is null until then.
    /// </summary>
    private GameObject[] m_Other_Btns;



    public GameObject m_PausePage_Root;



    public Text Text_Time;
    public Text Text_Score;
    public Image TotalHpBar;
    public GameObject Root_HeroPartIcon;
    public Text Text_BossMana;
    public Text Text_BossName;
    private GameObject BossSpellBar;
    private Image SpellBar;
    private Text SpellText;
    public GameObject Go_AtkTip;

    /// <summary>
    /// The actors of the side opposing the player team; they feed the HP bar, the mana text and the
    /// cast bar.
    /// </summary>
    private Actor[] m_EnemyPlayers;
    /// <summary>
    /// Set only inside the base initialisation callback; until then Update skips all refreshing.
    /// </summary>
    private bool mIsInitFinish;
    /// <summary>
    /// These defaults are replaced in InitBase by the battle settings values divided by 10000.
    /// </summary>
    private float mGameSpeed1 = 1f;
    private float mGameSpeed2 = 1.5f;
    private float mGameSpeed3 = 2f;
    #endregion
    #region System_Overwrite
    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] _Object)
    {

        // An array of length 1 would still reach the indexed reads in most cases, so callers must
        // pass the payload layout their event type expects.
        if (_Object == null)// [0]事件类型、[1]actor、[2]hud类型、[3]显示string
            return;

        eBattleShowEventType tType = (eBattleShowEventType)_Object[0];
        switch (tType)
        {
            case eBattleShowEventType.Number:
                // The attribute at [4] and the flag at [5] are optional; shorter arrays fall back
                // to eAttributes.None and false.
                CreatBattleNumberTextOnUI((Actor)_Object[1], (BattleNumberType)_Object[2], _Object[3].ToString(), _Object.Length >= 5 ? (eAttributes)_Object[4] : eAttributes.None, _Object.Length >= 6 ? (bool)_Object[5] : false);
                break;
            case eBattleShowEventType.BuffText:
                CreatBattleBuffTextOnUI((Actor)_Object[1], (string)_Object[2], (bool)_Object[3]);
                break;
            case eBattleShowEventType.SkillName:
                SetAndShowSkillName((SkillData_Catch)_Object[1], (Actor)_Object[2]);
                break;
            case eBattleShowEventType.CloseSkillName:
                CloseSkillName((Actor)_Object[1], (bool)_Object[2]);
                break;
            case eBattleShowEventType.BattleBarrage:
                CreatBattleBarrage((Actor)_Object[1]);
                break;
            case eBattleShowEventType.ShowBreakBar:
                HUDShowSpellBreak((Actor)_Object[1]);
                break;
            case eBattleShowEventType.ShowFlowTip:
                ShowFlowTip(_Object);
                break;
            case eBattleShowEventType.AwakeName:
                // Here [3] holds the team rather than a string, and it picks the player or enemy
                // awake-name display.
                if ((eBattleTeam)_Object[3] == eBattleTeam.T_Player)
                    ShowAwakeName_Player((int)_Object[1], (bool)_Object[2]);
                else
                    ShowAwakeName_Enemy((int)_Object[1], (bool)_Object[2]);
                break;
            case eBattleShowEventType.AwakeTip:
                ShowAwakeTip((int)_Object[1], (bool)_Object[2]);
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
                ClearPoolObject();
                break;
            case eBattleShowEventType.ShowCounterIcon:
                SetCounterStatus((Actor)_Object[1], (eCounterIconStatus)_Object[2]);
                break;
            case eBattleShowEventType.ShowComboUIEffect:
                ShowComboUIEffect((TimeToEffect)_Object[1], (int)_Object[2]);
                break;
            case eBattleShowEventType.ShowInterupUIEffect:
                ShowInterupUIEffect();
                break;
            default:
                break;
        }
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
        
    }

    public override void OnEscKeyCalled()
    {

    }

    /// <summary>
    /// The flag is cleared before InitBase, so no frame refresh can run against half-found widgets.
    /// </summary>
    private void Start()
    {
        mIsInitFinish = false;
        InitBase(null);
    }

    private void Update()
    {
        if (mIsInitFinish == false)
            return;
        if (GetIsCanUpdate() == false)
            return;

        NeedUpdate();
    }

    public override void InitBase(System.Action iCallBack)
    {
        // Both flags are set before the base initialisation is called.
        SetNeedEliteBar(false);
        SetEnemyIsNeedHud(false);
        // Everything that needs the pause page or the buttons waits for this callback; the rest of
        // InitBase runs right after the call.
        base.InitBase(() =>
        {
            m_PausePage_Root = GetGO("PausePage_Root");
            mIsInitFinish = true;
            InitOtherBtns();
        });

        // A settings value of 15000 gives a time scale of 1.5.
        mGameSpeed1 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX1) / 10000.0f;
        mGameSpeed2 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX2) / 10000.0f;
        mGameSpeed3 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX3) / 10000.0f;


        Text_Time = GetGO("Text_Time").GetComponent<Text>();
        GameObject tScoreInfoGO = GetGO("ScoreInfo");
        Text_Score = GetGO(tScoreInfoGO.transform, "Text_Score").GetComponent<Text>();
        ExtendFunction.SetText(GetGO(GetGO("nowScore").transform, "Text"), eGameText.UIPhrase.Yimo.point);

        GameObject tBossHpBar = GetGO("BossHpBar");
        TotalHpBar = GetGO(tBossHpBar.transform, "Bar").GetComponent<Image>();

        GameObject tBossEnergyBar_root = GetGO("BossEnergyBar_root");
        Root_HeroPartIcon = GetGO(tBossEnergyBar_root.transform, "BossRoot");

        GameObject tEnergyBar_root = GetGO(tBossEnergyBar_root.transform, "EnergyBar_root");
        // Only the mana number is shown; the energy bar graphic stays hidden.
        tEnergyBar_root.SetActive(false);
        Text_BossMana = GetGO(tBossEnergyBar_root.transform, "EnergyNumber").GetComponent<Text>();

        Text_BossName = GetGO(transform, "BossNameText").GetComponent<Text>();

        BossSpellBar = GetGO(transform, "BossSpellBar");
        SpellBar = GetGO(BossSpellBar.transform, "Bar").GetComponent<Image>();
        SpellText = GetGO(BossSpellBar.transform, "SpellName").GetComponent<Text>();
        // Refresh_EnemySpellTip shows this bar again only while an opposing actor is casting.
        BossSpellBar.SetActive(false);

        // When the current boss part has data, its name fills the name text and its icon is
        // created and parented under Root_HeroPartIcon once loaded.
        var tNowPartData = Singleton<YimoBattleModule>.Ins.NowBossPartData.PartData;
        if (tNowPartData!=null)
        {
            Text_BossName.text = tNowPartData.partName;
            var cConponent = ExtendFunction.GetorAddComponent<SimpleIcon>(Root_HeroPartIcon);
            cConponent.SetIcon(tNowPartData.partUIIcon, (GameObject iGo) =>
            {
                Utility.AddChild(iGo, Root_HeroPartIcon);
            });
                  
        }

        GameObject tAtkTip = GetGO(transform, "Attack_Tip_Root");
        // The attack tip root is optional; when found, it gets the module's pop-up strings.
        if (tAtkTip!=null)
        {
            List<string> tPops = Singleton<YimoBattleModule>.Ins.PopUpStrs;

            var Popup = ExtendFunction.GetorAddComponent<Yimo_AutoSetTip>(tAtkTip);
            Popup.SetPopUp(tPops, true);
        }



        // Registers the view to destroy itself when the battle ends.
        GetBC().AddEndBattleEvent(EndBattleWantToDo);

        InitHeroInfo();
    }


    /// <summary>
    /// Called by the battle center when the battle ends; tears down this view.
    /// </summary>
    void EndBattleWantToDo() {
        DesrtoyUIView_MySelf();
    }
    public override void NeedUpdate()
    {
        base.NeedUpdate();
        UpdateBattleTime();
        RefreshTopInfo();
        Refresh_EnemySpellTip();
    }

    #endregion

    #region PvP_Init

    /// <summary>
    /// Returns the player's icon from the PvP or WuDou PvP network module that matches the battle
    /// type; for any other battle type it returns null.
    /// </summary>
    private IconClass GetMyIcon()
    {
        IconClass tIco = null;
        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.PVP)
            tIco = Singleton<PvPNetWorkModule>.Ins.MyIconClz;
        else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.WuDouPVP)
            tIco = Singleton<WuDouPvPNetWorkModule>.Ins.MyIconClz;
        return tIco;
    }

    /// <summary>
    /// Same lookup as GetMyIcon, but for the opponent's icon.
    /// </summary>
    private IconClass GetTargetIcon()
    {
        IconClass tTargetIco = null;
        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.PVP)
            tTargetIco = Singleton<PvPNetWorkModule>.Ins.TargetIconClz;
        else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.WuDouPVP)
            tTargetIco = Singleton<WuDouPvPNetWorkModule>.Ins.TargetIconClz;
        return tTargetIco;
    }
    #endregion

    #region Init

    private void InitHeroInfo()
    {
        // Player team queried with Them, so this returns the opposing actors whose HP, mana and
        // casts the HUD tracks.
        m_EnemyPlayers = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them);
    }
    /// <summary>
    /// Buttons whose GameObject is found get a click handler that passes their enum index to
    /// BattleBtnClick. Visibility is then set: the X1, auto-fight and auto-on buttons are hidden,
    /// ShowSpeedBtn restores the saved speed, and the pause button is shown.
    /// </summary>
    private void InitOtherBtns()
    {
        m_Other_Btns = new GameObject[(int)OtherBtn.MAX];
        for (int i = 0; i < m_Other_Btns.Length; i++)
        {
            string tBtnName = ((OtherBtn)i).ToString();
            m_Other_Btns[i] = GetGO(tBtnName);
            if (m_Other_Btns[i] != null)
            {
                m_Other_Btns[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, BattleBtnClick);
            }                 
        }
        m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].gameObject.SetActive(false);

        ShowSpeedBtn(true);
        m_Other_Btns[(int)OtherBtn.Btn_Pause].gameObject.SetActive(true);

        int playerVip = Singleton<PlayerModule>.Ins.vip;
        // Forced auto switches auto-fight on. A VIP level that is high enough keeps the current
        // auto state. Below that level, auto-fight is turned off, while the button stays visible
        // so a click can show the VIP hint.
        if (IsForceAuto)
        {
            GetBC().AutoFight = true;
            m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
            m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(GetBC().AutoFight);
        }
        else if (playerVip >= VipLimit_Auto)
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
		
		// Pausing is not offered in tutorials or WuDou PvP.
		if (Singleton<BattleCenter>.Ins.GetIsTurtorial() || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.WuDouPVP)
		{
            m_Other_Btns[(int)OtherBtn.Btn_Pause].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With true, restores the saved UI_Speed by calling Event_BattleSpeed with the button that
    /// precedes it in the X1→X2→X4→X1 cycle, after dropping to X1 when the VIP level is too low for
    /// the saved speed. For example, a saved X4 passes Btn_X2Speed, which sets mGameSpeed3 and
    /// shows the X4 button. If UI_Speed is none of the three, all speed buttons stay hidden.
    /// </summary>
    void ShowSpeedBtn(bool iState)
    {
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X2Speed].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X4Speed].gameObject.SetActive(false);            
        if (iState)
        {
            var tEditorS = Singleton<BattleCenter>.Ins.UI_Speed;

            if (tEditorS == eBattleSpeed.X2 && Singleton<PlayerModule>.Ins.vip < VipLimit_X2)
                tEditorS = eBattleSpeed.X1;
            else if (tEditorS == eBattleSpeed.X4 && Singleton<PlayerModule>.Ins.vip < VipLimit_X4)
                tEditorS = eBattleSpeed.X1;          

            if (tEditorS == eBattleSpeed.X1 || tEditorS == eBattleSpeed.X2 || tEditorS == eBattleSpeed.X4)
            {
                if (tEditorS == eBattleSpeed.X4)
                    Event_BattleSpeed(OtherBtn.Btn_X2Speed);
                else if (tEditorS == eBattleSpeed.X2)
                    Event_BattleSpeed(OtherBtn.Btn_X1Speed);
                else
                    Event_BattleSpeed(OtherBtn.Btn_X4Speed);
            }
        }
        else
        {
            // With false, no speed button is shown and the run speed goes back to the X1
            // multiplier.
            GetBC().BattleUIRunSpeed = mGameSpeed1;
        }
    }


    #endregion

    #region Refresh
    string mTimeStr = string.Empty;

    void UpdateBattleTime()
    {
        mTimeStr = GetBattleTimeForBattle();
        Text_Time.text = mTimeStr;
    }

    /// <summary>
    /// Builds the countdown text from the remaining time, clamped at zero. The format receives
    /// whole seconds and hundredths: 12.345 s remaining gives 12 and floor(1234.5 % 100) = 34.
    /// </summary>
    string GetBattleTimeForBattle()
    {
        float tTime = GetBC().battleLimitTime - GetBC().GetBattleTime();
        if (tTime < 0.0f)
            tTime = 0.0f;

        string tFormat = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.BattleTimeFormat);

        int tIntT = Mathf.FloorToInt(tTime);
        int tMsesT = Mathf.FloorToInt(tTime * 100 % 100);
        tFormat = string.Format(tFormat, tIntT, tMsesT);
        return tFormat;
    }

    void RefreshTopInfo()
    {
        RefreshTopInfo(m_EnemyPlayers);
    }
    /// <summary>
    /// Updates the HP bar with the combined HP rate of the given actors, the mana text from the
    /// first actor's team, and the score from the battle center. The mana value is rounded with
    /// BattleFormula.FloatToInt.
    /// </summary>
    void RefreshTopInfo(Actor[] iActors)
    {
        if (TotalHpBar != null)
        {
            SetImageFillment(TotalHpBar, Singleton<BattleCenter>.Ins.GetHpRate(iActors));
        }
        if (Text_BossMana != null && iActors[0]!=null)
        {
            eBattleTeam tTeam = iActors[0].actorData.TeamType;
            int nowmana = 0;
            if (Singleton<ActorController>.Ins.IsMaxMana(tTeam))
            {
                nowmana = BattleFormula.FloatToInt(Singleton<ActorController>.Ins.GetNowManaByCost(tTeam));
            }
            else
            {
                nowmana = BattleFormula.FloatToInt(Singleton<ActorController>.Ins.GetNowManaByCost(tTeam));
            }
            // Writes the text only when the number changed, so an unchanged value is not
            // reassigned every frame.
            if (Text_BossMana.text != nowmana.ToString())
            {
                Text_BossMana.text = nowmana.ToString();
            }
        }



        if (Text_Score!=null)
        {
            Text_Score.text = Singleton<BattleCenter>.Ins.Yimo_NowScore.ToString();
        }

    }


    /// <summary>
    /// Finds a living opposing actor that is in the Spell state with skill data and a positive
    /// NeedToSpellTime. Its cast progress fills the spell bar, and its reminder text, if any,
    /// drives the deadly-mode info.
    /// </summary>
    void Refresh_EnemySpellTip()
    {
        bool tInfoIsTrue = false;
        string tInfoText = string.Empty;
        float nowMaxTime = 0.0f;
        float nowTime = 0.0f;

        string tSpellName = string.Empty;


        for (int i = 0; i < m_EnemyPlayers.Length; i++)
        {
            if (m_EnemyPlayers[i].IsDead)
                continue;
            var tData = m_EnemyPlayers[i].GetNowUseSkillData();
            if (tData != null && m_EnemyPlayers[i].GetActorState() == eActorState.Spell && m_EnemyPlayers[i] != null && tData != null)
            {
                // nowMaxTime is still 0 here because the loop breaks on the first match, so this
                // only requires a cast time above zero.
                if (m_EnemyPlayers[i].NeedToSpellTime > nowMaxTime)
                { 
                    nowTime = m_EnemyPlayers[i].SpellTime;
                    nowMaxTime = m_EnemyPlayers[i].NeedToSpellTime;
                    tSpellName = tData.skillName;
                    // A reminder of "-1" or an empty string means the skill has no warning to
                    // show.
                    if (tData.remind !="-1" &&tData.remind.Length>0)
                    {
                        tInfoText = tData.remind;
                        tInfoIsTrue = true;
                    }

                    // Only the first qualifying actor in array order is shown, even if a later one
                    // casts longer.
                    break;
                }

            }
        }

        if (tInfoIsTrue)
        {
            ShowSkillDeadlyModInfo(tInfoText, nowMaxTime);
        }
        else
        {
            StopShowSkillDeadlyModInfo();
        }


        // Example: SpellTime 1.5 of NeedToSpellTime 3 fills the bar to 0.5; with no caster the bar
        // is hidden, cleared and emptied.
        if (nowMaxTime > 0.0f)
        {
            BossSpellBar.SetActive(true);
            SpellText.text = tSpellName;
            if (nowMaxTime > 0.0f)
                SetImageFillment(SpellBar, nowTime / nowMaxTime);
            else
                SetImageFillment(SpellBar, 1);
        }
        else
        {
            BossSpellBar.SetActive(false);
            SpellText.text = string.Empty;
            SetImageFillment(SpellBar, 0.0f);
        }
    }
    #endregion

    #region Event
    /// <summary>
    /// Ignores clicks before assets are ready, after the battle, and while an awake skill is in
    /// use. For the speed buttons, the clicked button names the current speed, and the click moves
    /// to the next speed in the cycle.
    /// </summary>
    private void BattleBtnClick(bool iBtnStatus, int iIndex)
    {
        if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle
            || (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.InitAsset))
            return;
        if (Singleton<BattleCenter>.Ins.GetIsUseAwake())
            return;
        switch ((OtherBtn)iIndex)
        {
            case OtherBtn.Btn_Pause:

                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                if (Singleton<BattleCenter>.Ins.thisBattleType != eBattleType.WuDouPVP)
                    Event_Pause(true);
                break;
            case OtherBtn.Btn_AutoFight:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                if (IsForceAuto)
                {
                    HintViewMessge(GetGameText(eGameText.DialogSentence.message_wuduoPVP_ForceAuto));
                    break;
                }
                // Players below the VIP level for auto get a hint instead, unless the battle runs
                // in tool mode.
                if (Singleton<PlayerModule>.Ins.vip < VipLimit_Auto && GetBC().IsTool()==false)
                {
                    HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), VipLimit_Auto.ToString()));
                    break;
                }
                Event_AutoFight(true);
                break;
            case OtherBtn.Btn_AutoOn:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                if (IsForceAuto)
                {
                    HintViewMessge(GetGameText(eGameText.DialogSentence.message_wuduoPVP_ForceAuto));
                    break;
                }
                if (Singleton<PlayerModule>.Ins.vip < VipLimit_Auto && GetBC().IsTool()==false)
                {
                    HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), VipLimit_Auto.ToString()));
                    break;
                }
                Event_AutoFight(false);
                break;
            case OtherBtn.Btn_X1Speed:
            case OtherBtn.Btn_X2Speed:
            case OtherBtn.Btn_X4Speed:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                // Clicking X1 would move to X2, so it is refused below the X2 VIP level.
                if ((int)OtherBtn.Btn_X1Speed== iIndex && Singleton<PlayerModule>.Ins.vip<VipLimit_X2 && GetBC().IsTool() == false)
                {
                    HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), VipLimit_X2.ToString()));
                    break;
                }
                // Clicking X2 would move to X4. Below the X4 VIP level, the index is swapped for
                // Btn_X4Speed, whose handler wraps back to X1, so such players cycle only between
                // X1 and X2.
                if ((int)OtherBtn.Btn_X2Speed == iIndex && Singleton<PlayerModule>.Ins.vip<VipLimit_X4 && GetBC().IsTool() == false)
                {
                    iIndex = OtherBtn.Btn_X4Speed.GetHashCode();
                }

                Event_BattleSpeed((OtherBtn)iIndex);
                break;
        }

    }
    /// <summary>
    /// Pauses the battle, resets the time scale to the X1 multiplier and shows loading. After this
    /// UI is dismissed, it hides loading, destroys the view and clears battle assets for the given
    /// result type.
    /// </summary>
    private void OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType iType)
    {

        GetBC().SetIsPause(true);
        GetBC().SetTimeScale(mGameSpeed1);
        Singleton<LoadingViewModule>.Ins.Loading(true);
        OnUIDismiss(() => {
            Singleton<LoadingViewModule>.Ins.Loading(false);       
            DesrtoyUIView_MySelf();
            GetBC().ClearAsset(iType);
        });

    }

    /// <summary>
    /// Pausing shows the pause page, hides MaskOfMove and sets the time scale to 0. Resuming
    /// restores BattleUIRunSpeed and clears the pause flag.
    /// </summary>
    private void Event_Pause(bool iPause)
    {
        m_PausePage_Root.SetActive(iPause);
        if (iPause == true)
        {
            if (MaskOfMove != null)
                MaskOfMove.SetActive(false);
            GetBC().SetTimeScale(0, true);

        }
        else
        {
            if (MaskOfMove != null)
                MaskOfMove.SetActive(true);
            GetBC().SetTimeScale(GetBC().BattleUIRunSpeed, true);
            GetBC().SetIsPause(false);
        }
    }

    /// <summary>
    /// The auto-on button acts as the "auto is running" indicator; clicking it turns auto-fight
    /// off.
    /// </summary>
    void Event_AutoFight(bool iOpen)
    {
        GetBC().AutoFight = iOpen;

        m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(iOpen);
    }

    /// <summary>
    /// Each case sets the next speed in the X1→X2→X4→X1 cycle, stores it in UI_Speed for later
    /// restores, and shows only the button naming the new speed.
    /// </summary>
    void Event_BattleSpeed(OtherBtn iBtnName)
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

    #endregion
}
