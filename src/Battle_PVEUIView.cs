/*
 * Drives the PVE battle screen, adding to the base battle view a countdown clock, a wave progress
 * bar, a pause page showing star conditions, and buttons for pause, auto battle and a three-step
 * speed cycle. InitBase runs on Start, loads the pause prefab inside the base init callback, and
 * only then builds the button array and sets mIsInitFinish, which gates the per-frame clock
 * refresh in NeedUpdate. Battle events reach the view through OnUIMessage as an object array whose
 * first element picks the handler. Button clicks funnel into BattleBtnClick, which checks battle
 * state and VIP limits before calling the pause, auto-fight, speed or exit handlers. Speed and
 * auto choices are written back to the BattleCenter singleton, so they carry into later setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// The screen GameObject is destroyed directly on close, and also when the battle-end event
/// registered in InitBase fires.
/// </summary>
public class Battle_PVEUIView : Battle_BaseUIView {
  /// <summary>
  ///  0-other btn 1-Pause 2-AutoFight 3-AutoOn 4-x1 5-x2 6-x4 7-continue 8-Home 9-Back
  /// </summary>
  GameObject[] m_Other_Btns;
  //---------------------------------------------------------------------------
  public enum OtherBtn {
    /// <summary>
    /// Values start at 1 so each one is its own index in m_Other_Btns; slot 0 stays empty and MAX
    /// (10) gives the array length.
    /// </summary>
    Btn_Pause = 1,//暫停
    Btn_AutoFight,//自動開
    Btn_AutoOn,//自動關
    Btn_X1Speed,//x1速-->x2
    Btn_X2Speed,//x2速-->x4
    Btn_X4Speed,//x4速-->x1
    Btn_Continue,//暂停画面-->继续
    Btn_Home,//暂停画面-->主城
    Btn_Back,//暂停画面-->重新挑战
    MAX
  }
  //---------------------------------------------------------------------------
  [TeldatiaUIAutoFindObj("PausePage_Root", TeldatiaUIAutoFindObj.eObjType.Obj)] public GameObject m_PausePage_Root;
  /// <summary>
  /// The three stars and condition texts are looked up inside the loaded PVE_Pause prefab, so they
  /// stay unset if that prefab fails to load.
  /// </summary>
  public GameObject Star1;
  public GameObject Star2;
  public GameObject Star3;
  public Text Condition_1;
  public Text Condition_2;
  public Text Condition_3;
  // Show Time Text
  [TeldatiaUIAutoFindObj("Text_Time", TeldatiaUIAutoFindObj.eObjType.Obj)] public Text Text_Time;
  // Show Wave Road
  [TeldatiaUIAutoFindObj("Img_WaveRoad", TeldatiaUIAutoFindObj.eObjType.Obj)] public Image Img_WaveRoad;
  /// <summary>
  /// Holds exactly four wave markers (WavePoint_0 to WavePoint_3); an entry in WavePointsOn is
  /// filled only for markers that InitWavePoint keeps visible.
  /// </summary>
  Image[] WavePoints = new Image[4];
  GameObject[] WavePointsOn = new GameObject[4];
  /// <summary>
  /// Maps a total wave count to the x positions of its markers, with one more position than waves,
  /// because marker 0 stands for the start of the bar.
  /// </summary>
  Dictionary<int, float[]> WavePointPosition = new Dictionary<int, float[]>();
  /// <summary>
  /// These defaults only apply until InitBase overwrites them with battle settings divided by
  /// 10000; for example, a setting of 15000 gives a time scale of 1.5.
  /// </summary>
  float mGameSpeed1 = 1f;
  float mGameSpeed2 = 1.5f;
  float mGameSpeed3 = 2f;
  /// <summary>
  /// Stays false until the pause prefab callback finishes, so NeedUpdate skips all work, including
  /// the base update, before the buttons exist.
  /// </summary>
  bool mIsInitFinish = false;
  // Battle Time
  string mTimeStrFormat = System.String.Empty;
  /// <summary>
  /// Caches the last clock string so the Text is written only when the shown second changes, not on
  /// every frame.
  /// </summary>
  string mTimeStr = System.String.Empty;
  //-------------------------------------------------
  #region init
  //-------------------------------------------------
  public override void OnCreateUISend(params System.Object[] iObjects) { }
  public override void OnDirectlyCloseThisUI() {
    UnityEngine.Object.Destroy(gameObject);
  }
  /// <summary>
  /// Element 0 is always the event type, and the rest of the array holds that event's arguments in
  /// a fixed order per case; a wrong count or type throws a cast or index exception here. Unknown
  /// event types are ignored.
  /// </summary>
  public override void OnUIMessage(params System.Object[] _Object) {
    if (_Object == null) return;
    switch ((eBattleShowEventType)_Object[0]) {
      case eBattleShowEventType.Number:
        CreatBattleNumberTextOnUI((Actor)_Object[1], (BattleNumberType)_Object[2], _Object[3].ToString(), (eAttributes)_Object[4], (bool)_Object[5]);
        break;
      case eBattleShowEventType.BuffText:
        CreatBattleBuffTextOnUI((Actor)_Object[1], (String)_Object[2], (bool)_Object[3]);
        break;
      case eBattleShowEventType.SkillName:
        SetAndShowSkillName((SkillData_Catch)_Object[1],(Actor)_Object[2]);
        break;
      case eBattleShowEventType.CloseSkillName:
        CloseSkillName((Actor)_Object[1],(bool)_Object[2]);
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
        if ((eBattleTeam)_Object[3] == eBattleTeam.Player) ShowAwakeName_Player((int)_Object[1], (bool)_Object[2]);
        else ShowAwakeName_Enemy((int)_Object[1], (bool)_Object[2]);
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
      case eBattleShowEventType.AddTeachBtn:
        AddTeachBtn((int)_Object[1], _Object[2].ToString());
        break;
      case eBattleShowEventType.ClearObjectPool:
        ClearPoolObject();
        break;
      case eBattleShowEventType.AddAwakeTeachBtn:
        AddAwakeTeachBtn((int)_Object[1], (bool)_Object[2]);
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
      case eBattleShowEventType.NeedPauseTime:
        NeedPauseTime();
        break;

      // Restores the InputID value of "1" that InitOtherBtns gives every button, which replaces
      // the tutorial IDs set by TurtorialShowAutoAndSpeed.
      case eBattleShowEventType.ResetAllBtnClick:
        ResetAllBtnCanUse();
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoFight].GetComponent<BtnClickEvent>().InputID = (1).ToString();
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoOn].GetComponent<BtnClickEvent>().InputID = (1).ToString();
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_X1Speed].gameObject.GetComponent<BtnClickEvent>().InputID = (1).ToString();
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_X2Speed].gameObject.GetComponent<BtnClickEvent>().InputID = (1).ToString();
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_X4Speed].gameObject.GetComponent<BtnClickEvent>().InputID = (1).ToString();
        break;
      case eBattleShowEventType.Turtorial_ShowAutoAndSpeed:
        TurtorialShowAutoAndSpeed();
        break;
    }
  }
  public override void OnUpdateUI(Type iDestroyUIClassType, params System.Object[] iObject) { }
  /// <summary>
  /// Toggles the pause page, but does nothing outside an active battle, during a tutorial, while an
  /// awake sequence runs, or while the buff sub-UI is open, so Esc can't stop time behind those
  /// screens.
  /// </summary>
  public override void OnEscKeyCalled() {
    if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle ||
      Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.None) {
      return;
    }

    if (Singleton<BattleCenter>.Ins.GetIsTurtorial()) {
      return;
    }
    if (Singleton<BattleCenter>.Ins.GetIsUseAwake()) {
      return;
    }
    if (mBuff_SubUI != null && mBuff_SubUI.gameObject != null && mBuff_SubUI.gameObject.activeInHierarchy) {
      return;
    }
    if (m_PausePage_Root.activeInHierarchy) Event_Pause(false);
    else Event_Pause(true);
  }
  void Start() {
    mIsInitFinish = false;
    InitBase(null);
  }
  void Update() {
    if (!GetIsCanUpdate()) {
      return;
    }
    NeedUpdate();
  }
  /// <summary>
  /// The elite bar and enemy HUD flags are set before base.InitBase so the base setup can read
  /// them. Lookups of the pause page's contents and the button setup run only inside the nested
  /// callbacks. The statements after base.InitBase are outside those callbacks and need nothing
  /// from the pause prefab.
  /// </summary>
  public override void InitBase(Action iCallBack) {
    SetNeedEliteBar(true);
    SetEnemyIsNeedHud(true);
    base.InitBase(() => {
      m_PausePage_Root = GetGO("PausePage_Root");
      Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("PVE_Pause", (iGo) => {
        if (iGo != null) {
          Utility.AddChild_Stretch(iGo, m_PausePage_Root);
          Star1 = GetGO(m_PausePage_Root.transform, "Star1");
          Star2 = GetGO(m_PausePage_Root.transform, "Star2");
          Star3 = GetGO(m_PausePage_Root.transform, "Star3");
          Condition_1 = GetGO(m_PausePage_Root.transform, "Condition_1").GetComponent<Text>();
          Condition_2 = GetGO(m_PausePage_Root.transform, "Condition_2").GetComponent<Text>();
          Condition_3 = GetGO(m_PausePage_Root.transform, "Condition_3").GetComponent<Text>();

          // The condition strings are indexed 0 to 2 with no length check, so three entries are
          // needed; a missing Condition text is skipped, but a missing entry throws.
          String[] SubConditionString = Singleton<BattleResultModule>.Ins.GetStarConditionText();
          if (Condition_1 != null) Condition_1.text = SubConditionString[0];
          if (Condition_2 != null) Condition_2.text = SubConditionString[1];
          if (Condition_3 != null) Condition_3.text = SubConditionString[2];

          // The page root is hidden right after the prefab is attached, so the pause page appears
          // only when Event_Pause(true) activates it.
          m_PausePage_Root.SetActive(false);
          iGo.SetActive(true);

          GetGO(GetGO("Btn_Continue").transform, "Text").SetText(eGameText.UIPhrase.BattleEffectUI.continue_fight);
          GetGO(GetGO("Btn_Back").transform, "Text").SetText(eGameText.UIPhrase.BattleEffectUI.restart_fight);
          GetGO(GetGO("Btn_Home").transform, "Text").SetText(eGameText.UIPhrase.BattleEffectUI.exit_fight);
        }
        // This runs even when the prefab is null, so the buttons and the update gate still start
        // without a pause page.
        mIsInitFinish = true;
        InitOtherBtns();
      });
    });
    // Game Speed
    // -----------------------------------------------------
    mGameSpeed1 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX1) / 10000f;
    mGameSpeed2 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX2) / 10000f;
    mGameSpeed3 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX3) / 10000f;
    // Set Battle Time
    // -----------------------------------------------------
    Text_Time = GetGO("Text_Time").GetComponent<Text>();
    // EndBattleWantToDo is registered so the battle center can destroy this view when the battle
    // ends.
    GetBC().AddEndBattleEvent(EndBattleWantToDo);
    if (GetGO("Img_main_Light") != null) {
      Img_SceneColor = GetGO("Img_main_Light").GetComponent<Image>();//場景光影響圖     
      if (Img_SceneColor != null) Img_SceneColor.color = Singleton<BattleCenter>.Ins.SceneColor;//讓場景光影響
    }
    // HideEnemyInit is called after the wave bar is laid out; InitWavePoint already reads
    // TotalWave, so the wave count has to be known by now.
    InitWavePoint();
    GetBC().HideEnemyInit();
  }
  /// <summary>
  /// The clock is computed every frame but pushed to the Text only when the formatted string
  /// differs from the cached one.
  /// </summary>
  public override void NeedUpdate() {
    if (!mIsInitFinish) return;
    base.NeedUpdate();
    String timeStr = GetBattleTimeForBattle();
    if (!mTimeStr.Equals(timeStr)) {
      mTimeStr = timeStr;
      if (Text_Time != null) Text_Time.text = mTimeStr;
    }
  }
  /// <summary>
  /// Shows the time left, not the time used, floored at zero. For example, a limit of 180 and an
  /// elapsed time of 54.3 leave 125.7, which gives minute 2 and second 5, passed as arguments {0}
  /// and {1} of the localized format loaded once and cached.
  /// </summary>
  String GetBattleTimeForBattle() {
    float _RestTime = GetBC().battleLimitTime - GetBC().GetBattleTime();
    if (_RestTime < 0) {
      _RestTime = 0;
    }
    if (String.IsNullOrEmpty(mTimeStrFormat)) {
      mTimeStrFormat = GetGameText(eGameText.UIPhrase.Global.BattleTimeFormat);
    }
    int _Second = Mathf.FloorToInt(_RestTime % 60);
    int _Minute = Mathf.FloorToInt(_RestTime / 60);
    return string.Format(mTimeStrFormat, _Minute, _Second);
  }
  /// <summary>
  /// Finds each button by the name of its enum value, such as "Btn_Pause", and attaches a click
  /// handler that passes its index to BattleBtnClick. Visibility is then set by mode: the tutorial
  /// hides pause, auto and speed; otherwise the VIP level decides whether auto can stay on.
  /// </summary>
  void InitOtherBtns() {
    m_Other_Btns = new GameObject[(int)Battle_PVEUIView.OtherBtn.MAX];
    // btn init
    for (int _I = 0; _I < m_Other_Btns.Length; _I++) {
      if (_I == 0) continue;
      string _BtnName = ((Battle_PVEUIView.OtherBtn)_I).ToString();
      m_Other_Btns[_I] = GetGO(_BtnName);
      if (m_Other_Btns[_I] != null) {
        // AddComponent runs on every call, so calling InitOtherBtns twice would stack a second
        // click handler on each button.
        m_Other_Btns[_I].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(_I, BattleBtnClick, (1).ToString());
      }
    } 
    // btn status
    m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoFight].gameObject.SetActive(false);
    m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
    m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_X1Speed].gameObject.SetActive(false);
    if (Singleton<BattleCenter>.Ins.GetIsTurtorial()) {
      m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_Pause].gameObject.SetActive(false);
      // In tutorial section 102000002 auto and speed are hidden here and can be shown later
      // through the Turtorial_ShowAutoAndSpeed event.
      if (Singleton<StageModule>.Ins.nowSection.sectionID == 102000002) {
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoFight].gameObject.SetActive(false);
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
        ShowSpeedBtn(false, GetBC().thisBattleType);
      } else {
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoFight].gameObject.SetActive(false);
        ShowSpeedBtn(false, GetBC().thisBattleType);
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
        // 沒看過保護時間教學隱藏
        if (Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000101)) {
          Text_Time.transform.parent.gameObject.SetActive(false);
          Img_WaveRoad.transform.parent.gameObject.SetActive(false);
        }
      }
    } else {
      int _VIPLevel = Singleton<PlayerModule>.Ins.vip;
      if (_VIPLevel >= VipLimit_Auto) {
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
        // The "on" overlay copies the battle center's current AutoFight flag, so an earlier auto
        // choice is kept on entry.
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoOn].gameObject.SetActive(GetBC().AutoFight);
      } else {
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
        // Below the VIP limit, auto is forced off, and Event_AutoFight(false) also writes that to
        // the battle center.
        Event_AutoFight(false);
      }
      // Show Speed btn ( x1 -> x2 )
      ShowSpeedBtn(true, GetBC().thisBattleType);
      // The pause button is hidden while a teaching flow is active.
      if (Singleton<TeachingModule>.Ins.GetTeachingStatus()) {
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_Pause].gameObject.SetActive(false);
      } else {
        m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_Pause].gameObject.SetActive(true);
      }
    }
  }
  /// <summary>
  /// Shows the auto and x1 speed controls partway through the tutorial and tags them with tutorial
  /// input IDs. The speed is reset to X1 first so ShowSpeedBtn shows the x1 button.
  /// </summary>
  void TurtorialShowAutoAndSpeed() {
    m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
    m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
    m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoFight].GetComponent<BtnClickEvent>().InputID = ("23_06");
    m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_X1Speed].gameObject.GetComponent<BtnClickEvent>().InputID = ("23_05");
    Singleton<BattleCenter>.Ins.UI_Speed = eBattleSpeed.X1;
    ShowSpeedBtn(true, GetBC().thisBattleType);
  }
  /// <summary>
  /// 顯示速度按鈕 
  /// </summary>
  void ShowSpeedBtn(bool iState, eBattleType iBattleType = eBattleType.PVE) {
    // 遊戲模式顯示變速icon上的對話框
    if (iBattleType == eBattleType.PVE && !GetBC().GetIsTurtorial()) {
      if (PlayerPrefs.GetInt("battleSpeed__key", -1) == -1) {
        GetGO("BattleSpeedMsg").SetActive(true);
        GetGO("BattleSpeedMsg").transform.Find("Msg2").gameObject.SetActive(true);
        GetGO("BattleSpeedMsg").transform.Find("Msg2/BG").gameObject.SetActive(true);
        GetGO("BattleSpeedMsg").transform.Find("Msg2/BG/Text").gameObject.SetActive(true);
        GetGO("BattleSpeedMsg").transform.Find("Msg2/BG/Text").GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.BattleTeachDialog.dialog_speed);
        GetGO("BattleSpeedMsg").GetComponent<Animator>().SetBool("Msg2", true);
      } else {
        @GetGO("BattleSpeedMsg").SetActive(false);
      }
    }
    // Set 3 Speed btn state
    m_Other_Btns[(int)OtherBtn.Btn_X4Speed].gameObject.SetActive(false);
    m_Other_Btns[(int)OtherBtn.Btn_X1Speed].gameObject.SetActive(false);
    m_Other_Btns[(int)OtherBtn.Btn_X2Speed].gameObject.SetActive(false);
    // Is Unlock In ? UnLock just open x1 btn
    if (!iState) {
      // x1 speed
      GetBC().BattleUIRunSpeed = mGameSpeed1;
      return;
    }
    // x1 & x2 speed
    eBattleSpeed _UI_Speed = Singleton<BattleCenter>.Ins.UI_Speed;
    if (_UI_Speed == eBattleSpeed.X2 && Singleton<PlayerModule>.Ins.vip < VipLimit_X2) {
      _UI_Speed = eBattleSpeed.X1;
    }
    else if (_UI_Speed == eBattleSpeed.X4 && Singleton<PlayerModule>.Ins.vip < VipLimit_X4) {
      _UI_Speed = eBattleSpeed.X1;
    }

    if (_UI_Speed == eBattleSpeed.X1 || _UI_Speed == eBattleSpeed.X2 || _UI_Speed == eBattleSpeed.X4) {
      if (_UI_Speed == eBattleSpeed.X4) {
        Event_BattleSpeed(OtherBtn.Btn_X2Speed);//x2-->x4
      } else if (_UI_Speed == eBattleSpeed.X2) {
        Event_BattleSpeed(OtherBtn.Btn_X1Speed);//x1-->x2
      } else {
        Event_BattleSpeed(OtherBtn.Btn_X4Speed);//x4-->x1
      }
    }
  }

  /// <summary>
  /// Places the markers for the battle's wave count. For example, with TotalWave 2 markers 0 to 2
  /// sit at -102, 0 and 102 and marker 3 is hidden; with TotalWave 3 all four are used. Marker 0 is
  /// lit at once because it stands for the start. The bar is then synced through the wave-change
  /// event and one direct call.
  /// </summary>
  void InitWavePoint() {
    Img_WaveRoad = GetGO("Img_WaveRoad").GetComponent<Image>();

    Img_WaveRoad.fillAmount = 0f;
    WavePointPosition.Add(1, new float[] { -102f, 102f });
    WavePointPosition.Add(2, new float[] { -102f, 0f, 102f });
    WavePointPosition.Add(3, new float[] { -102f, -33f, 33f, 102f });

    for(int i=0; i < 4; i++){
      WavePoints[i] = GetGO(string.Format("WavePoint_{0}",i)).GetComponent<Image>();
      int _WaveCount = GetBC().TotalWave;

      if ( i > _WaveCount){
        WavePoints[i].gameObject.SetActive(false);
      } else {
        float _xPos = WavePointPosition[_WaveCount][i];
        WavePoints[i].rectTransform.localPosition = new Vector3(_xPos, 0f, 0f);
        WavePointsOn[i] = GetGO(WavePoints[i].transform, "PointOn");
      }
    }
    WavePointsOn[0].SetActive(true);
    GetBC().AddChangeWaveEvent(ChangeWaveBar);
    ChangeWaveBar();
  }

  // 更換Wave狀態
  void ChangeWaveBar() {
    // Unity can't start a coroutine on an inactive GameObject, so no animation runs while the view
    // is hidden; the next wave change catches the bar up, since the target comes from the current
    // wave.
    if (gameObject.activeInHierarchy) {
      StartCoroutine(WaveBarCtrl());
    }
  }

  /// <summary>
  /// Fills the bar up to currentWave / TotalWave; for example, wave 2 of 3 gives about 0.667. Each
  /// step adds deltaTime * 0.15 and then waits that long, so the fill slows as the frame rate
  /// rises. The bar never shrinks, and the marker at the current wave index is lit only when that
  /// index is below 4.
  /// </summary>
  IEnumerator WaveBarCtrl(){
    float _BasicAmount =(1f/GetBC().TotalWave);
    float _NowAmount = _BasicAmount * GetBC().GetCurrentWave();
    
    while (Img_WaveRoad.fillAmount < _NowAmount) {
      float waitTime = (Time.deltaTime * 0.15f);
      Img_WaveRoad.fillAmount += waitTime;
      yield return new WaitForSeconds(waitTime);
    }
    if (GetBC().GetCurrentWave() < WavePointsOn.Length) {
      WavePointsOn[GetBC().GetCurrentWave()].SetActive(true);
    }
  }

  #endregion
  // 戰鬥進行 - 其餘功能按鈕
  // -------------------------------------------------
  #region OtherBtns
  void BattleBtnClick(bool iBtnStatus, int iIndex) {
    if(Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle ||
      Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.None) {
      return;
    }
    if (Singleton<BattleCenter>.Ins.GetIsUseAwake()) {
      return;
    }
    switch ((OtherBtn)iIndex) {
      case OtherBtn.Btn_Pause:
        // Pause Game
        //-------------------------------------------------
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        Event_Pause(true);
        break;
      case OtherBtn.Btn_AutoFight:
        // Auto Battle On
        //-------------------------------------------------
        if (Singleton<PlayerModule>.Ins.vip < VipLimit_Auto && GetBC().IsTool() == false) {
          HintViewMessge(System.String.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), VipLimit_Auto.ToString()));
          return;
        }
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        Event_AutoFight(true);
        break;
      case OtherBtn.Btn_AutoOn:
        // Auto Battle Off
        //-------------------------------------------------
        if (Singleton<PlayerModule>.Ins.vip < VipLimit_Auto && GetBC().IsTool() == false) {
          HintViewMessge(System.String.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), VipLimit_Auto.ToString()));
          return;
        }
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        Event_AutoFight(false);
        break;
      case OtherBtn.Btn_X1Speed:
      case OtherBtn.Btn_X2Speed:
      case OtherBtn.Btn_X4Speed:
        // Battle Speed
        if (iIndex == (int)OtherBtn.Btn_X1Speed && Singleton<PlayerModule>.Ins.vip < VipLimit_X2 && GetBC().IsTool() == false) {
          HintViewMessge(System.String.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), VipLimit_X2.ToString()));
          return;
        }
        if(iIndex == (int)OtherBtn.Btn_X2Speed && Singleton<PlayerModule>.Ins.vip < VipLimit_X4 && GetBC().IsTool() == false) {
          iIndex = (int)OtherBtn.Btn_X4Speed;
        }
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        if (GetBC().thisBattleType == eBattleType.PVE) {
          // The first speed click in PVE records the PlayerPrefs key, so ShowSpeedBtn no longer
          // shows the speed hint bubble.
          PlayerPrefs.SetInt("battleSpeed__key", 1);
          GetGO("BattleSpeedMsg").SetActive(false);
        }
        Event_BattleSpeed((OtherBtn)iIndex);
        break;
      case OtherBtn.Btn_Continue:
        // continue
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        Event_Pause(false);
        break;
      case OtherBtn.Btn_Home:
        // Back to Map
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType.BackToMap);
        break;
      case OtherBtn.Btn_Back:
        // Do again.
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType.DoAgain);
        break;
    }
  }

  /// <summary>
  /// Leaves the battle with auto off, the battle paused and time back at x1, under a loading
  /// overlay, after reporting the fight result with fixed arguments of 2, three zeros, false and
  /// the elapsed time as an int. Only an errorCode of 0 dismisses and destroys the view and clears
  /// assets by iType; any other code removes the overlay and logs, leaving the player on the pause
  /// page.
  /// </summary>
  void OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType iType) {
    Singleton<StageModule>.Ins.SetAutoFightStatus(false);
    GetBC().SetIsPause(true);
    GetBC().SetTimeScale(mGameSpeed1, false);
    Singleton<LoadingViewModule>.Ins.Loading(true);
    Singleton<BattleResultModule>.Ins.SendFightingResultPacket(Singleton<BattleResultModule>.Ins.FightToken, 2,
      new List<int>() { 0, 0, 0 }, BattleFormula.FloatToInt(Singleton<BattleCenter>.Ins.GetBattleTime()),
      false, (res) => {
        if (res.FightingResultRes.errorCode == 0) {
          Singleton<LoadingViewModule>.Ins.Loading(false);
          OnUIDismiss(() => {
            DesrtoyUIView_MySelf();
            GetBC().ClearAsset(iType);
          });
        } else {
          Singleton<LoadingViewModule>.Ins.Loading(false);
          Debug.LogError("戰鬥結束錯誤~!!" + "ErrorCode : " + res.FightingResultRes.errorCode);
        }
      });
  }

  void Event_CallFreind() {
  
  }

  /// <summary>
  /// Pausing shows the page, hides MaskOfMove, colors each condition and lights its star if its ID
  /// appears in the completed list, then sets the time scale to 0. Resuming restores the time scale
  /// to BattleUIRunSpeed and clears the battle center's pause flag. Only the first three condition
  /// IDs have a slot on the page.
  /// </summary>
  void Event_Pause(bool iPause) {
    m_PausePage_Root.SetActive(iPause);
    if (iPause) {
      // 1) close input event
      if (MaskOfMove != null) MaskOfMove.SetActive(false);
      // 2) get complete condition
      List<int> _CompCondition = Singleton<BattleResultModule>.Ins.GetCompleteCondition(false);
      // 3) get condition id
      int[] _ConditionId = Singleton<BattleResultModule>.Ins.GetStarConditionID();
      // 4) show
      for (int _I = 0; _I < _ConditionId.Length; _I++) {
        Color _TextColor = Singleton<BattleResultModule>.Ins.NotCompleteConditionColor;
        Boolean _StarIsLight = false;
        if (_CompCondition.Contains(_ConditionId[_I])) {
          _TextColor = Singleton<BattleResultModule>.Ins.CompleteConditionColor;
          _StarIsLight = true;
        } else {
          _TextColor = Singleton<BattleResultModule>.Ins.NotCompleteConditionColor;
          _StarIsLight = false;
        }
        if (_I == 0) {
          Condition_1.color = _TextColor;
          this.Star1.SetActive(_StarIsLight);
        } else if (_I == 1) {
          Condition_2.color = _TextColor;
          this.Star2.SetActive(_StarIsLight);
        } else if (_I == 2) {
          Condition_3.color = _TextColor;
          this.Star3.SetActive(_StarIsLight);
        }
      }
      // 5) stop time
      GetBC().SetTimeScale(0f, true);
    } else {
      // 1) open input event
      if (MaskOfMove != null) MaskOfMove.SetActive(true);
      // 2) Time Start
      GetBC().SetTimeScale(GetBC().BattleUIRunSpeed, true);            
      GetBC().SetIsPause(false);
    }
    
  }

  /// <summary>
  /// In the tutorial, section 102000002 restarts the tutorial step on every call, including the
  /// forced off call from InitOtherBtns. The AutoOn button is shown only while auto is on, and
  /// clicking it turns auto off.
  /// </summary>
  void Event_AutoFight(bool iOpen) {
      if (Singleton<BattleCenter>.Ins.GetTurtorial() != null) {
        if(Singleton<StageModule>.Ins.nowSection.sectionID == 102000002) {
          Singleton<BattleCenter>.Ins.GetTurtorial().StartTurtoise();
        }      
      }
    
      GetBC().AutoFight = iOpen;
      m_Other_Btns[(int)Battle_PVEUIView.OtherBtn.Btn_AutoOn].gameObject.SetActive(iOpen);
  }
  /// <summary>
  /// Takes the button that is showing now, which stands for the current speed, and moves one step
  /// along x1 → x2 → x4 → x1. It sets the time scale from the loaded speed settings, saves
  /// UI_Speed, and leaves only the button for the new speed visible.
  /// </summary>
  void Event_BattleSpeed(Battle_PVEUIView.OtherBtn iBtnName) {
    switch (iBtnName) {
      case OtherBtn.Btn_X1Speed://x1 -> x2 
        GetBC().SetTimeScale(mGameSpeed2, true);
        Singleton<BattleCenter>.Ins.UI_Speed = eBattleSpeed.X2;
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(true);
        m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(false);
        break;
      case OtherBtn.Btn_X2Speed://x2 -> x4 
        GetBC().SetTimeScale(mGameSpeed3, true);
        Singleton<BattleCenter>.Ins.UI_Speed = eBattleSpeed.X4;
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(true);
        break;
      case OtherBtn.Btn_X4Speed://x4 -> x1 
        GetBC().SetTimeScale(mGameSpeed1, true);
        Singleton<BattleCenter>.Ins.UI_Speed = eBattleSpeed.X1;
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(true);
        m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(false);
        break;
    }
  }
  #endregion
  // 戰鬥完成
  // -------------------------------------------------
  #region endBattle
  void EndBattleWantToDo() {
    DesrtoyUIView_MySelf();
  }
  #endregion
}
