/*
 * Drives the battle HUD for one battle mode: it routes battle display events to the base view,
 * runs a pause page, auto-fight and a three-step speed toggle, counts down the time limit and
 * fills a wave progress bar. Start calls InitBase, which loads the pause prefab and wires the
 * buttons in a callback; only after that callback sets mIsInitFinish does the per-frame NeedUpdate
 * refresh the timer. Button clicks go through BattleBtnClick, which checks battle state and VIP
 * limits before calling the Event_ methods that change time scale and button visibility. Wave
 * changes reach ChangeWaveBar through the battle controller's event list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Battle_ExperimentUIView : Battle_BaseUIView
{
	/// <summary>
	/// Each name must match a child GameObject name, because InitOtherBtns finds buttons with
	/// ToString() of the value; the integer value is also the index into m_Other_Btns and the index
	/// passed back on click, so reordering changes which handler a button gets.
	/// </summary>
	public enum OtherBtn
	{
		Btn_Pause,
		Btn_AutoFight,
		Btn_AutoOn,
		Btn_X1Speed,
		Btn_X2Speed,
		Btn_X4Speed,
		Btn_Continue,
		Btn_Back,
		/// <summary>
		/// Not a button; its value sizes m_Other_Btns.
		/// </summary>
		MAX
	}
	
    [TeldatiaUIAutoFindObj("PausePage_Root", TeldatiaUIAutoFindObj.eObjType.Obj)]
    public GameObject m_PausePage_Root;

    /// <summary>
    /// Null until InitOtherBtns runs inside the prefab-load callback, so the Event_ methods that
    /// index it must not run before then.
    /// </summary>
    private GameObject[] m_Other_Btns;

    public Text Tex_StageName;
    public Text Tex_SkillDesc;

    [TeldatiaUIAutoFindObj("Text_Time", TeldatiaUIAutoFindObj.eObjType.Obj)]
    public Text Text_Time;


    [TeldatiaUIAutoFindObj("Img_WaveRoad", TeldatiaUIAutoFindObj.eObjType.Obj)]
    public Image Img_WaveRoad;

    private bool mIsInitFinish = false;
    /// <summary>
    /// Four slots: with TotalWave waves there are TotalWave + 1 points, the first marking the
    /// start.
    /// </summary>
    private Image[] WavePoints = new Image[4];
    private GameObject[] WavePointsOn = new GameObject[4];
    /// <summary>
    /// Maps a total wave count to the x positions of its points; only counts 1 to 3 are added, so
    /// TotalWave must be in that range for InitWavePoint's lookup to find a key.
    /// </summary>
    private Dictionary<int, float[]> WavePointPosition = new Dictionary<int, float[]>();

    /// <summary>
    /// Defaults that InitBase overwrites from battle settings; the three values back the X1, X2 and
    /// X4 speed states in that order.
    /// </summary>
    private float mGameSpeed1 = 1f;
    private float mGameSpeed2 = 1.5f;
    private float mGameSpeed3 = 2f;

    private string mTimeStrFormat = string.Empty;
    private string mTimeStr = string.Empty;

    public override void OnCreateUISend(params object[] iObjects)
    {
      
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }

    public override void OnUIMessage(params object[] _Object)
    {
        if(_Object == null)
        {
            return;
        }
        // Element 0 is always the event type; the rest of the array is the payload for that event,
        // cast by position.
        eBattleShowEventType show_event_type = (eBattleShowEventType)_Object[0];
        switch (show_event_type)
        {
            case eBattleShowEventType.Number:
                // Elements 4 and 5 are optional: shorter arrays fall back to eAttributes.None and
                // false.
                CreatBattleNumberTextOnUI((Actor)_Object[1], (BattleNumberType)_Object[2], _Object[3].ToString(),
                    _Object.Length >= 5 ? (eAttributes)_Object[4] : eAttributes.None,
                   _Object.Length >= 6 ? (bool)_Object[5] : false);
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
                // Element 3 holds the team and picks the player or enemy display; elements 1 and 2
                // go to either one unchanged.
                if ((eBattleTeam)_Object[3] == eBattleTeam.MyTeam)
                {
                    ShowAwakeName_Player((int)_Object[1], (bool)_Object[2]);
                }
                else
                {
                    ShowAwakeName_Enemy((int)_Object[1], (bool)_Object[2]);
                }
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
            case eBattleShowEventType.ShowDialog:
                ShowActorDialog(_Object[1].ToString(), (Actor)_Object[2]);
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
        }
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {

        // Esc toggles the pause page, but it is ignored outside an active battle, in a tutorial,
        // during an awake sequence, or while the buff popup is open.
        if (GetBC().GetBattleState() == BattleState.AfterBattle || GetBC().GetBattleState() == BattleState.None)
        {
            return;
        }

        if (GetBC().GetIsTurtorial())
        {
            return;
        }

        if (GetBC().GetIsUseAwake())
        {
            return;
        }

        if (mBuff_SubUI != null && mBuff_SubUI.gameObject != null && mBuff_SubUI.gameObject.activeInHierarchy)//如果Buff懸浮框開著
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

    void Start()
    {
        mIsInitFinish = false;
        InitBase();
    }

    void Update()
    {
        if (!GetIsCanUpdate())
        {
            return;
        }
        NeedUpdate();
    }

    public override void InitBase(Action iCallBack = null)
    {
        // These flags are set before base.InitBase so the base setup can read them.
        SetNeedEliteBar(true);
        SetEnemyIsNeedHud(true);
        
        // The work inside this delegate runs when the base class invokes the callback; the lines
        // after this call do not wait for it.
        base.InitBase(delegate
        {
            m_PausePage_Root = GetGO("PausePage_Root");
            Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("Exp_Pause", delegate (GameObject iGo)
            {
                if (iGo != null)
                {
                    // The loaded pause prefab is stretched under the pause root, which then starts
                    // hidden.
                    iGo.AddChild_Stretch(m_PausePage_Root, true, false);
                    m_PausePage_Root.SetActive(false);
                    iGo.SetActive(true);
                }
                Tex_StageName = GetGO("Text_StageName").GetComponent<Text>();
                Tex_SkillDesc = GetGO("Text_SkillDesc").GetComponent<Text>();

                Tex_StageName.text = Singleton<BattleMapSystem>.Ins.GetRegionName() + Singleton<BattleMapSystem>.Ins.GetAreaAndSectionName();

                // The skill description is built from a level-1 active Skill wrapped around the
                // current monster skill data; without that data the text is cleared.
                if (Singleton<ExperimentModule>.Ins.GetNowMonsterSkillData() != null)
                {
                    SkillData_Catch _SkillData_Catch = new SkillData_Catch(Singleton<ExperimentModule>.Ins.GetNowMonsterSkillData());
                    if (_SkillData_Catch != null)
                    {
                        Skill _Skill = new Skill(_SkillData_Catch, 1, 0, SkillEnum.eSkillType.active);
                        if (_Skill != null)
                        {
                            Tex_SkillDesc.text =  _SkillData_Catch.N_Get_SkillDes(_Skill, null, true);
                        }
                    }
                    else
                    {
                        Tex_SkillDesc.text = string.Empty;
                    }
                }
                else
                {
                    Tex_SkillDesc.text = string.Empty;
                }
                
                // Set before InitOtherBtns so NeedUpdate can start; from here on the timer and the
                // buttons are live.
                mIsInitFinish = true;
                InitOtherBtns();
            }, false);
        });


        // Settings are stored as integers scaled by 10000, so a value of 15000 gives a speed of
        // 1.5.
        mGameSpeed1 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX1) / 10000f;
		mGameSpeed2 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX2) / 10000f;
        mGameSpeed3 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX3) / 10000f;
        Text_Time = GetGO("Text_Time").GetComponent<Text>();

        // The view destroys itself when the battle ends.
        GetBC().AddEndBattleEvent(EndBattleWantToDo);
        InitWavePoint();
        GetBC().HideEnemyInit();
    }

    /// <summary>
    /// Gated on mIsInitFinish so neither the base update nor the timer runs before the pause prefab
    /// callback has finished.
    /// </summary>
    public override void NeedUpdate()
    {
        if (!mIsInitFinish)
        {
            return;
        }
        base.NeedUpdate();

        string tmpTimeStr = GetBattleTimeForBattle();
        // The label is only rewritten when the formatted string changes, not every frame.
        if (!mTimeStr.Equals(tmpTimeStr))
        {
            mTimeStr = tmpTimeStr;
            if (Text_Time != null)
            {
                Text_Time.text = mTimeStr;
            }
        }
    }
    
    /// <summary>
    /// Returns the remaining time, clamped to zero, as minutes and seconds passed to a localized
    /// format string that is loaded once and cached.
    /// </summary>
    private string GetBattleTimeForBattle()
    {
        float battleTime = GetBC().battleLimitTime - GetBC().GetBattleTime();
        if (battleTime < 0)
        {
            battleTime = 0;
        }
        if (string.IsNullOrEmpty(mTimeStrFormat))
        {
            mTimeStrFormat = GetGameText(eGameText.UIPhrase.Global.BattleTimeFormat);
        }
        // Worked example: 125.4 seconds left gives 2 for the division by 60 and 5 for the
        // remainder, passed to the format as arguments 0 and 1.
        int _time_Min = Mathf.FloorToInt(battleTime % 60);
        int _time_Hour = Mathf.FloorToInt(battleTime / 60);
        return string.Format(mTimeStrFormat, _time_Hour, _time_Min);
    }

    #region Init

    #region Other

    private void InitOtherBtns()
    {
        m_Other_Btns = new GameObject[(int)OtherBtn.MAX];
        for (int i = 0; i < m_Other_Btns.Length; i++)
        {
            string tmpbtnname = ((OtherBtn)i).ToString();
            m_Other_Btns[i] = GetGO(tmpbtnname);

            if (m_Other_Btns[i] != null )
            {
                // When the current teaching ID is this value, indices 1 to 5 (AutoFight, AutoOn
                // and the three speed buttons) are registered with "1" as the extra value and all
                // others with "-1"; outside that case every button gets "-1".
                if (Singleton<TeachingModule>.Ins.GetCurrentTeachingID() == 890000001)
                {
                    if (i == 1 || i == 2 || i == 3 || i == 4 || i == 5)
                    {
                        m_Other_Btns[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, BattleBtnClick, "1");
                    }
                    else
                    {
                        m_Other_Btns[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, BattleBtnClick, "-1");
                    }
                }
                else
                {
                    m_Other_Btns[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, BattleBtnClick, "-1");
                }

            }
        }


        // All three start hidden; the branches below turn on the ones allowed for this battle.
        m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].gameObject.SetActive(false);

        if (Singleton<BattleCenter>.Ins.GetIsTurtorial())
        {
            m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(false);
            ShowSpeedBtn(false, GetBC().thisBattleType);
            m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
        }
        else
        {
            // Below VipLimit_Auto the auto button stays visible but auto fight is forced off;
            // clicking it later shows the VIP hint from BattleBtnClick.
            int vipLevel = Singleton<PlayerModule>.Ins.vip;

            if (vipLevel >= VipLimit_Auto)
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
            // Restores the stored UI speed; tutorials instead pin the run speed to the X1 value.
            ShowSpeedBtn(true, GetBC().thisBattleType);
        }

        if (Singleton<BattleCenter>.Ins.GetIsTurtorial())
        {
            m_Other_Btns[(int)OtherBtn.Btn_Pause].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides all three speed buttons, then reapplies the stored speed by passing the button that
    /// precedes it in the X1, X2, X4 cycle, because Event_BattleSpeed advances one step.
    /// </summary>
    private void ShowSpeedBtn(bool iState, eBattleType iBattleType = eBattleType.PVE)
    {
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(false);

        if (iState)
        {
            Battle_BaseUIView.eBattleSpeed _nowBattleSpeed = Singleton<BattleCenter>.Ins.UI_Speed;
            // A stored speed above the player's VIP limit falls back to X1.
            if (_nowBattleSpeed == Battle_BaseUIView.eBattleSpeed.X2 && Singleton<PlayerModule>.Ins.vip < VipLimit_X2)
            {
                _nowBattleSpeed = Battle_BaseUIView.eBattleSpeed.X1;
            }
            else if (_nowBattleSpeed == Battle_BaseUIView.eBattleSpeed.X4 && Singleton<PlayerModule>.Ins.vip < VipLimit_X4)
            {
                _nowBattleSpeed = Battle_BaseUIView.eBattleSpeed.X1;
            }
            if (_nowBattleSpeed == Battle_BaseUIView.eBattleSpeed.X1 ||
                _nowBattleSpeed == Battle_BaseUIView.eBattleSpeed.X2 ||
                _nowBattleSpeed == Battle_BaseUIView.eBattleSpeed.X4)
            {
                // Trace: stored X4 passes Btn_X2Speed, which Event_BattleSpeed turns into X4; X2
                // passes Btn_X1Speed and lands on X2; X1 passes Btn_X4Speed and lands on X1.
                if (_nowBattleSpeed == Battle_BaseUIView.eBattleSpeed.X4)
                {
                    Event_BattleSpeed(Battle_ExperimentUIView.OtherBtn.Btn_X2Speed);
                }
                else if (_nowBattleSpeed == Battle_BaseUIView.eBattleSpeed.X2)
                {
                    Event_BattleSpeed(Battle_ExperimentUIView.OtherBtn.Btn_X1Speed);
                }
                else if(_nowBattleSpeed == Battle_BaseUIView.eBattleSpeed.X1)
                {
                    Event_BattleSpeed(Battle_ExperimentUIView.OtherBtn.Btn_X4Speed);
                }
            }
        }
        else
        {
            // With the buttons hidden, only the X1 run speed is recorded; the time scale itself is
            // not changed here.
            GetBC().BattleUIRunSpeed = this.mGameSpeed1;
        }
    }

    #endregion

    #region WavePoint

    private void InitWavePoint()
    {
        Img_WaveRoad = GetGO("Img_WaveRoad").GetComponent<Image>();
        Img_WaveRoad.fillAmount = 0;
        // Points are spread evenly between -102 and 102; for example a total of 2 places points 0,
        // 1 and 2 at -102, 0 and 102 and hides point 3.
        WavePointPosition.Add(1, new float[] { -102f, 102f });
        WavePointPosition.Add(2, new float[] { -102f, 0f, 102f });
        WavePointPosition.Add(3, new float[] { -102f, -33f, 33f, 102f });

        for (int i = 0; i < 4; i++)
        {
            WavePoints[i] = GetGO(string.Format("WavePoint_{0}", i)).GetComponent<Image>();
            int _totalWave = GetBC().TotalWave;
            // Points beyond TotalWave are hidden and get no PointOn entry, so their WavePointsOn
            // slot stays null.
            if (i > _totalWave)
            {
                WavePoints[i].gameObject.SetActive(false);
            }
            else
            {
                float tmpPos = WavePointPosition[_totalWave][i];
                WavePoints[i].rectTransform.localPosition = new Vector3(tmpPos, 0, 0);
                WavePointsOn[i] = GetGO(WavePoints[i].transform, "PointOn");
            }

        }


        // The starting point is lit before any wave progress is shown.
        WavePointsOn[0].SetActive(true);

        // Registered before the first ChangeWaveBar call so later wave changes also animate the
        // bar.
        GetBC().AddChangeWaveEvent(ChangeWaveBar);

        ChangeWaveBar();
    }

    private void ChangeWaveBar()
    {
        // Coroutines cannot start on an inactive object, so wave changes while the view is hidden
        // do not animate the bar.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(WaveBarCtrl());
        }

    }

    /// <summary>
    /// Fills the road bar up to currentWave / TotalWave, then lights the point for the current
    /// wave.
    /// </summary>
    private IEnumerator WaveBarCtrl()
    {
        // Example: with 3 total waves and current wave 2, the target fill is 2/3, about 0.667.
        float _BasicAmount = 1f / GetBC().TotalWave;
        float _NowAmount = _BasicAmount * GetBC().GetCurrentWave();

        while (Img_WaveRoad.fillAmount < _NowAmount)
        {
            // Each step adds 15% of the frame time to the fill and waits that same time, so the
            // bar grows gradually rather than jumping.
            float waitTime = Time.deltaTime * 0.15f;
            Img_WaveRoad.fillAmount += waitTime;
            yield return new WaitForSeconds(waitTime);
        }

        // The bound check keeps the index inside the four point slots.
        if (GetBC().GetCurrentWave() < WavePointsOn.Length)
        {
            WavePointsOn[GetBC().GetCurrentWave()].SetActive(true);
        }
    }
    #endregion

    #endregion

    #region Event

    /// <summary>
    /// Handler for every button in m_Other_Btns; the bool from the click component is not used, and
    /// iIndex is the OtherBtn value registered for that button.
    /// </summary>
    private void BattleBtnClick(bool iBtnStatus, int iIndex)
    {

        if (GetBC().GetBattleState() == BattleState.AfterBattle || GetBC().GetBattleState() == BattleState.None)
        {
            return;
        }

        if (GetBC().GetIsUseAwake())
        {
            return;
        }
        OtherBtn _otherbtn_type = (OtherBtn)iIndex;

        switch (_otherbtn_type)
        {
            case OtherBtn.Btn_Pause:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                Event_Pause(true);
                break;
            case OtherBtn.Btn_AutoFight:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                // The VIP check is skipped when the battle controller reports IsTool.
                if (Singleton<PlayerModule>.Ins.vip < VipLimit_Auto && !GetBC().IsTool())
                {
                    HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv),
                        VipLimit_Auto.ToString()));
                    return;
                }
                Event_AutoFight(true);
                break;
            case OtherBtn.Btn_AutoOn:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                if (Singleton<PlayerModule>.Ins.vip < VipLimit_Auto && !GetBC().IsTool())
                {
                    HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv),
                        VipLimit_Auto.ToString()));
                    return;
                }
                Event_AutoFight(false);
                break;
            case OtherBtn.Btn_X1Speed:
            case OtherBtn.Btn_X2Speed:
            case OtherBtn.Btn_X4Speed:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
				
                // The X1 button advances to X2, so it is checked against the X2 limit; a player
                // below it hears the click, sees the hint and stays at X1.
                if (iIndex == (int)OtherBtn.Btn_X1Speed && Singleton<PlayerModule>.Ins.vip < VipLimit_X2 && !GetBC().IsTool())
                {
                    HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv),
                        VipLimit_X2.ToString()));
                    return;
                }
                // The X2 button would advance to X4; below the X4 limit the index is rewritten to
                // Btn_X4Speed, which wraps the cycle back to X1 instead.
                if (iIndex == (int)OtherBtn.Btn_X2Speed && Singleton<PlayerModule>.Ins.vip < VipLimit_X4 && !GetBC().IsTool())
                {
                    iIndex = (int)OtherBtn.Btn_X4Speed;
                }
                Event_BattleSpeed((OtherBtn)iIndex);
                break;
            case OtherBtn.Btn_Continue:
                Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
                Event_Pause(false);
                break;
            case OtherBtn.Btn_Back:
                Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
                // The Back button leaves the battle by clearing it with the DoAgain result type.
                OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType.DoAgain); 
                break;
        }
    }

    /// <summary>
    /// Pauses the battle, resets the time scale to the X1 value and shows the loading screen; once
    /// this view has dismissed, it hides loading, destroys itself and asks the controller to clear
    /// assets with the given type.
    /// </summary>
    private void OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType iType)
    {
        GetBC().SetIsPause(true);
        GetBC().SetTimeScale(this.mGameSpeed1, false);
        Singleton<LoadingViewModule>.Ins.Loading(true, false);


        OnUIDismiss(delegate
        {
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
            DesrtoyUIView_MySelf();
            GetBC().ClearAsset(iType);
        });
    }

    /// <summary>
    /// Shows or hides the pause page and mirrors that on MaskOfMove, which is hidden while paused.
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

            // Pausing only zeroes the time scale here; the pause flag is not set in this branch.
            GetBC().SetTimeScale(0f);
        }
        else
        {
            if (MaskOfMove != null)
            {
                MaskOfMove.SetActive(true);
            }

            // Resuming restores the recorded UI run speed rather than a fixed 1, then clears the
            // pause flag.
            GetBC().SetTimeScale(GetBC().BattleUIRunSpeed);
            GetBC().SetIsPause(false);
        }
    }

    /// <summary>
    /// The AutoOn button doubles as the indicator that auto fight is on, so its visibility always
    /// tracks the flag.
    /// </summary>
    private void Event_AutoFight(bool iOpen)
    {
        GetBC().AutoFight = iOpen;
        m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(iOpen);
    }

    /// <summary>
    /// Each speed button shows the current speed, and pressing it moves one step along the cycle X1
    /// to X2 to X4 and back to X1, setting the time scale, the stored UI speed and which single
    /// button is visible.
    /// </summary>
    private void Event_BattleSpeed(OtherBtn iBtnName)
    {

        switch (iBtnName)
        {
            case OtherBtn.Btn_X1Speed:
                GetBC().SetTimeScale(this.mGameSpeed2);
                Singleton<BattleCenter>.Ins.UI_Speed = Battle_BaseUIView.eBattleSpeed.X2;
                m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(true);
                m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(false);
                break;
            case OtherBtn.Btn_X2Speed:
                GetBC().SetTimeScale(this.mGameSpeed3);
                Singleton<BattleCenter>.Ins.UI_Speed = Battle_BaseUIView.eBattleSpeed.X4;
                m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(true);
                break;
            case OtherBtn.Btn_X4Speed:
                GetBC().SetTimeScale(this.mGameSpeed1);
                Singleton<BattleCenter>.Ins.UI_Speed = Battle_BaseUIView.eBattleSpeed.X1;
                m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(true);
                m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Registered with the battle controller in InitBase and called when the battle ends.
    /// </summary>
    private void EndBattleWantToDo()
    {
        DesrtoyUIView_MySelf();
    }

    #endregion

}
