using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ExcelEnum;

/// <summary>
/// Every Load method writes into the same fields, so starting a battle replaces the state of the
/// previous one instead of running beside it. Per-battle values are reset in
/// CommandSettingForBattle and InitBattleValue, while the setting-based times and colours are read
/// once in Awake.
/// </summary>
public class BattleCenter : DataModuleBase
{
    /// <summary>
    /// The new keyword hides the base class's static Ins. This property and
    /// Singleton&lt;BattleCenter&gt;.Ins, which parts of this class also use directly, return the
    /// same instance.
    /// </summary>
    public static new BattleCenter Ins => Singleton<BattleCenter>.Ins;
    #region 參數
    /// <summary>
    /// 戰鬥後處理事件
    /// </summary>
    Action<GameObject, bool, BattleResult_UIView.eBattleResultBackType> mBatttle_Complete_CallBack = null;

    #region 關卡共用參數
    /// <summary>
    /// 現在戰鬥狀態
    /// </summary>
    BattleState mNowBattleState = BattleState.BeforeBattle;
    /// <summary>
    /// Each HUD name is used twice: GetBaseAsset adds it to the preload list and OpenBattleUI
    /// creates the view from it, so the prefab is already in memory when the fight starts.
    /// CoBattle_UI_Bottom is only preloaded, not opened here.
    /// </summary>
    public const string PVE_UI = "Battle_Main";

    public const string PVP_UI = "Battle_PVP_Main";

    public const string Global_Battle_UI = "Battle_Global_Fight";

    public const string Experiment_UI = "Battle_Experiment";

    public const string CoBattle_UI = "CoBattle_Main_V7.0R";

    public const string CoBattle_UI_Bottom = "BattleHeroBtn_Root_V7.0R";

    public const string YimoBattle_UI = "Battle_Yimo_Fight";

    /// <summary>
    /// Asset IDs for the shared battle prefabs. GetBaseAsset preloads all of them. CameraInit,
    /// BattleFadeInit and RoomInCameraInit build the camera, fader and entry camera from the first
    /// three, and PlayAfterBattle clones the win or lose root. RoomInCameraInit also falls back to
    /// the entry-camera ID whenever a mode-specific camera is not available.
    /// </summary>
    const string BattleScreenFaderAID = "BattleScreenFader";

    const string BattleCameraAID = "BattleCamera";

    const string BattleRoomInCameraAID = "BattleRoomInCamera";

    const string BatlleResultWin_RootAID = "BatlleResultWin_Root";

    const string BatlleResultLose_RootAID = "BatlleResultLose_Root";

    /// <summary>
    /// Gate for all traffic to the battle HUD: SendMsgToUI and SetBattleUIState send nothing while
    /// it is false. It is cleared in Awake and InitBattleValue and set to true only from the loaded
    /// callback in OpenBattleUI.
    /// </summary>
    bool mIsLoadBattleUI = false;

    public bool IsLoadBattleUI
    {
        get { return mIsLoadBattleUI; }
        // The field is assigned before SetBattleUIState runs, so the UI_Standby message sent on
        // becoming true already passes the IsLoadBattleUI check and reaches the newly loaded view.
        // Setting false sends nothing.
        set
        {
            mIsLoadBattleUI = value;
            if (mIsLoadBattleUI)
            {
                SetBattleUIState(eControlBattleUI.UI_Standby, false);
            }
        }
    }

    /// <summary>
    /// 覺醒提示
    /// </summary>
    Texture mAwakeTipTexture = null;

    Texture mAwakeTipTexture_Enemy = null;

    /// <summary>
    /// Plain holders. Nothing in this class reads or resets the awake tip textures, so they keep
    /// whatever was last assigned, across battles too.
    /// </summary>
    public Texture AwakeTipTexture
    {
        get { return mAwakeTipTexture; }
        set { mAwakeTipTexture = value; }
    }

    public Texture AwakeTipTexture_Enemy
    {
        get { return mAwakeTipTexture_Enemy; }
        set { mAwakeTipTexture_Enemy = value; }
    }

    /// <summary>
    /// 戰鬥地圖系統
    /// </summary>
    BattleMapSystem mBattleMapSys = null;

    /// <summary>
    /// 戰鬥角色控制者
    /// </summary>
    ActorController Actor_Ctrl = null;

    /// <summary>
    /// 創建物件模組
    /// </summary>
    AssetCreatorModule Asset_Creator = null;

    /// <summary>
    /// 轉場
    /// </summary>
    public BattleFadeCtrl Battle_Fade = null;

    /// <summary>
    /// 戰鬥攝影機
    /// </summary>
    public BattleCameraCtrl BattleCamera = null;

    /// <summary>
    /// 世界共鬥副攝影機
    /// </summary>
    public GlobalCameraCtrl OtherBattleCamera = null;

    /// <summary>
    /// 系統控制
    /// </summary>
    public SWP_TimeGroupController TimeGroupController = null;

    /// <summary>
    /// 入場攝影機
    /// </summary>
    RoomInCameraCtrl mRoomInCameraCtrl = null;

    /// <summary>
    /// 戰鬥資料物件預設父類
    /// </summary>
    public Transform BattleResRoot = null;

    /// <summary>
    /// 外部要戰鬥表演用的場景
    /// </summary>
    public GameObject BattleScene = null;
    #endregion

    #region 戰鬥開關
    /// <summary>
    /// 自動戰鬥
    /// </summary>
    bool mAutoFight = false;
    /// <summary>
    /// Needs Awake to have run, because the setter calls into Actor_Ctrl, which is assigned there.
    /// </summary>
    public bool AutoFight
    {
        get { return mAutoFight; }
        set
        {
            mAutoFight = value;
            // Only switching on touches ActorController, turning the player team's skill check
            // off; switching off leaves that check as it was.
            if (mAutoFight)
            {
                Actor_Ctrl.SetCheckUseSkillState(false, eBattleTeam.T_Player);
            }
            // Each set is written to UIPreferecneModule, so the choice carries into the next
            // battle through InitBattleValue, which reads the preference back.
            Singleton<UIPreferecneModule>.Ins.AutoFighting = mAutoFight;
        }
    }
    
    /// <summary>
    /// 開啟彈幕
    /// </summary>
    public bool OpenBattleBarrage = false;

    /// <summary>
    /// 最新Z軸時間群組
    /// </summary>
    int mBattleTimeGroupID = 0;
    #endregion

    #region 時間參數

    /// <summary>
    /// Counts rewards within the fight. It is reset to 0 in InitBattleValue and again when the
    /// StartBattle state is entered, and it is exposed through battleRewardCount and
    /// GetBattleRewardCount.
    /// </summary>
    int mBattleRewardCount = 0;

    /// <summary>
    /// Set only by LoadPVE and handed to ActorController.InitActors in BattleMemberInit.
    /// </summary>
    int mTotalRewardCount = 0;

    /// <summary>
    /// 打完一場戰鬥的等待時間
    /// </summary>
    float mAfterBattleWaitTime = 4.5f;

    /// <summary>
    /// 戰鬥結束演出時間
    /// </summary>
    float mEndBattleAnimaShowTime = 4.0f;

    /// <summary>
    /// 戰鬥開始演出時間
    /// </summary>
    float mStartBattleAnimaTime = 1.0f;

    /// <summary>
    /// 戰鬥最大時間
    /// </summary>
    float mBattleLimitTime = 180.0f;

    /// <summary>
    /// 戰鬥執行速度
    /// </summary>
    float mBattleRunSpeed = 1.0f;

    /// <summary>
    /// 戰鬥UI執行速度
    /// </summary>
    float mBattleUIRunSpeed = 1.0f;

    /// <summary>
    /// 戰鬥記錄
    /// </summary>
    public string BattleLog = string.Empty;
    #endregion

    #region 戰鬥關卡參數記錄
    /// <summary>
    /// Tutorial flag, set by every Load method. When true, InitBattleValue forces AutoFight off,
    /// CreatBattleResRoot builds the BattleTurtoise helper and IsSpecialActorForTutorial reports
    /// player actors as special.
    /// </summary>
    bool mIsTorturial = false;

    /// <summary>
    /// 教學用物件
    /// </summary>
    BattleTurtoise_Tex mBattleTurtoiseTex = null;

    /// <summary>
    /// Created under BattleResRoot in tutorials. StartTurtoise is called each time the Fighting
    /// state is entered and once more in PlayAfterBattle for one fixed section.
    /// </summary>
    BattleTurtoise mTurtoise = null;

    /// <summary>
    /// Cleared in InitBattleValue and whenever the StartBattle or ChangeArea state is entered.
    /// Other code sets it through SetIsOnAwakeForUI and reads it with GetIsUseAwake.
    /// </summary>
    bool mIsUseAwake = false;

    /// <summary>
    /// Each Load method assigns this before calling CommandSettingForBattle, because SetMapData,
    /// GetBaseAsset, OpenBattleUI, SendMsgToUI and the scoring methods all branch on it.
    /// </summary>
    eBattleType mThisBattleType = eBattleType.PVE;

    /// <summary>
    /// 戰鬥結束後播放玩.家原本的BGM
    /// </summary>
    string BeforeBgmName = "";

    /// <summary>
    /// 是否為觀戰模式
    /// </summary>
    bool mIsWatchMode = false;

    /// <summary>
    /// 覺醒智能影響設定
    /// </summary>
    SkillEffect mAwakeSkillEffect = null;

    /// <summary>
    /// 強敵表演智能影響設定
    /// </summary>
    SkillEffect mStep2SkillEffect = null;

    /// <summary>
    /// 戰鬥暫停
    /// </summary>
    public bool ActorPasueTime = false;

    /// <summary>
    /// 遊戲暫停
    /// </summary>
    public bool GamePause = false;

    /// <summary>
    /// 回顧模式
    /// </summary>
    public bool ReviewMode = false;

    /// <summary>
    /// 血量是否為無限
    /// </summary>
    public bool InfinityHP = false;

    /// <summary>
    /// 能量是否為無限
    /// </summary>
    public bool InfinitySP = false;

    /// <summary>
    /// 時間是否為無限
    /// </summary>
    bool mInfinityTime = false;

    /// <summary>
    /// Only ever assigned false in this class, so IsTool reports false for battles started through
    /// the Load methods.
    /// </summary>
    bool mIsTool = false;

    /// <summary>
    /// Looked up by boss ID in LoadGlobal_Battle. RoomInCameraInit takes the global-fight entry
    /// camera from it and falls back to the shared entry camera when it is null.
    /// </summary>
    WorldBossData mWorldBossData = null;

    /// <summary>
    /// Looked up in LoadNewCo_Battle and LoadCo_Battle. LoadCo_Battle refuses to start without it,
    /// and RoomInCameraInit takes the NewCoBattle entry camera from it.
    /// </summary>
    CoBattleBossData mCoBattleBossData = null;

    /// <summary>
    /// 是否已經發送世界共鬥BOSS描述事件
    /// </summary>
    bool mIsCastWorldBossEvent = false;

    bool mIsAddKillBossScore = false;

    #endregion

    #region 世界共鬥公開參數記錄
    /// <summary>
    /// 世界共鬥用 xlsx 技能組
    /// </summary>
    public SkillData Global_UseSkill = null;

    /// <summary>
    /// 世界共鬥用 xlsx 技能特效
    /// </summary>
    public SkillVFXData Global_UseSkillVfx = null;

    /// <summary>
    /// 世界共鬥用 2.第二階段 技能ID
    /// </summary>
    public int Global_Step2SkillID = 0;
    #endregion

    /// <summary>
    /// 戰鬥設定的參數
    /// </summary>
    Dictionary<eBattleSettingsData, int> BattleSettingPool = null;
    #endregion

    #region 戰鬥用緩存
    /// <summary>
    /// Objects listed by the scene's StartBattle. Filled in LoadMapFinish and passed to
    /// ActorController.AddTimeGroupToGOs in CreatBattleResRoot, so the scene has to finish loading
    /// first.
    /// </summary>
    GameObject[] mNeedAddTimeCtrObj;

    /// <summary>
    /// Timed objects grouped by time-group ID. InitBattleValue replaces it with an empty dictionary
    /// for each battle, and AddSWPToPool and RemoveSWPFromPool keep it current.
    /// </summary>
    public Dictionary<int, List<SWP_InternalTimedGameObject>> BattleTimeGroup = new Dictionary<int, List<SWP_InternalTimedGameObject>>();

    /// <summary>
    /// Team HP and energy records from ExperimentModule, fetched in LoadExperiment. When both
    /// exist, CommandSettingForBattle passes their TeamEnergy to SetBattleMembers, and GetExpHpRate
    /// reads their TeamBloodList.
    /// </summary>
    ExperimentTeamData mMyExperimentHpData = null;

    ExperimentTeamData mEnemyExperimentHpData = null;

    /// <summary>
    /// Animator on the root of the loaded battle scene, found in LoadMapFinish and exposed through
    /// SceneAnimator. It is null when the scene root has none.
    /// </summary>
    Animator mSceneAnimator = null;

    /// <summary>
    /// The scene's StartBattle component. It supplies the HUD colour and the objects to
    /// time-control, runs the scene's own start-up, and is asked to close the global objects in
    /// ClearAsset.
    /// </summary>
    StartBattle mStartBattle = null;
    #endregion

    #region 外部傳入參數
    /// <summary>
    /// 換波等待最長時間
    /// </summary>
    float mChangeWaveWaitMax = 2.0f;

    /// <summary>
    /// Waves count from 1. InitBattleValue resets mCurrentWave to 1, ChangeWave raises it by one
    /// per change, and CallChangeWave ends the battle once it has reached TotalWave. Example: with
    /// TotalWave 3, the first two calls load waves 2 and 3 and the third call starts the end
    /// sequence.
    /// </summary>
    int mCurrentWave = 1;
    int mTotalWave = 1;

    /// <summary>
    /// Guard for CallChangeWave. It is set when a change or the end sequence starts, and cleared in
    /// ChangeWave after the counter moves and in CreatBattleResRoot.
    /// </summary>
    bool m_isChangingToNextWave = false;

    /// <summary>
    /// Hooks run in registration order after each wave change, with mCurrentWave already raised.
    /// Cleared in InitBattleValue and at the start of PlayAfterBattle.
    /// </summary>
    List<Action> mChangeWaveNeedToDo = new List<Action>();

    /// <summary>
    /// Hooks run once in PlayAfterBattle after the post-battle wait; null entries are skipped.
    /// Cleared only in InitBattleValue, so they stay registered until the next battle loads.
    /// </summary>
    List<Action> mEndBattleNeedToDo = new List<Action>();

    private const string mSE_FightStart = "se_battle_game_start";
    #endregion

    /// <summary>
    /// Preload list built by LoadAsset. InitBattleValue clears it just before LoadAsset fills it,
    /// and it is handed as a whole to PreLoadForBattle.
    /// </summary>
    List<string> mAssetList = new List<string>();

    /// <summary>
    /// 朋友Buff Call UI list< FriendsBuffMember>
    /// </summary>
    List<FriendsBuffMember> mFriendBuffList = new List<FriendsBuffMember>();

    /// <summary>
    /// 紀錄超必殺技顯示的連計步數
    /// </summary>
    public CoBattleComboMember ComboRecord = new CoBattleComboMember();

    /// <summary>
    /// None at start, which the UI_Speed getter treats as not cached, so the first read takes the
    /// speed from UIPreferecneModule.
    /// </summary>
    Battle_BaseUIView.eBattleSpeed mUI_Speed = Battle_BaseUIView.eBattleSpeed.None;

    /// <summary>
    /// 是否戰鬥勝利
    /// </summary>
    public bool WinTheBattle = true;

    /// <summary>
    /// -1 means no failure reason. CallAfterBattle stores -1 on every win, a timeout stores 2, and
    /// any other value comes from a caller of CallAfterBattle.
    /// </summary>
    public int FailType = -1;

    /// <summary>
    /// 顯示彈幕機率
    /// </summary>
    float mShowBattleBarageChance = 100.0f;

    /// <summary>
    /// Both are cleared at the start of each load. PlayAfterBattle gives the win pose and seat 0 to
    /// LastShotActor, and DelyaShowLastShot logs its name.
    /// </summary>
    public Actor LastShotActor = null;
    public Actor LastDeadActor = null;

    ///<summary>
    /// 用來記錄贏了以後的攝影機
    ///</summary>
    public Camera WinCameraRoot = null;

    /// <summary>
    /// Read only in PlayAfterBattle: for a global fight with this flag set, no result is sent to
    /// BattleResultModule.
    /// </summary>
    public bool isCobattle = false;

    #region 抄襲列表
    /// <summary>
    /// Settings read here stay fixed for the life of the module, because InitBattleSettingValue is
    /// not called again and GetBattleSettingValue caches each value it reads.
    /// </summary>
    private void Awake()
    {
        mIsTool = false;

        mIsLoadBattleUI = false;

        // The module references are cached once; later code uses Actor_Ctrl and
        // Singleton<ActorController>.Ins interchangeably.
        mBattleMapSys = Singleton<BattleMapSystem>.Ins;
        Actor_Ctrl = Singleton<ActorController>.Ins;
        Asset_Creator = Singleton<AssetCreatorModule>.Ins;

        mNowBattleState = BattleState.BeforeBattle;

        InitBattleSettingValue();

        // A private AudioSource for the win clip. It starts disabled at volume 0.1;
        // PlayAfterBattle enables it for the clip and WaitWinSE disables it after the clip's
        // length.
        m_source = this.gameObject.AddComponent<AudioSource>();
        m_source.volume = 0.1f;
        m_source.enabled = false;
    }

    private void InitBattleSettingValue()
    {
        // Stored without any unit conversion. When SettingsModule is not yet available, every
        // setting read here comes back as 0, so the times become 0 s and the colours black.
        mShowBattleBarageChance = GetBattleSettingValue(eBattleSettingsData.ShowBattleBarageChance);

        // Battle settings store times in milliseconds, so they are converted to seconds here.
        // Example: 4500 becomes 4.5 s.
        mAfterBattleWaitTime = (float)GetBattleSettingValue(eBattleSettingsData.AfterBattleWaitTime) / 1000.0f;
        
        mChangeWaveWaitMax = (float)GetBattleSettingValue(eBattleSettingsData.ChangeWaveWaitMax) / 1000.0f;

        mEndBattleAnimaShowTime = (float)GetBattleSettingValue(eBattleSettingsData.EndBattleAnimaShowTime) / 1000.0f;

        mStartBattleAnimaTime = (float)GetBattleSettingValue(eBattleSettingsData.GameStartShowTime) / 1000.0f;

        Color_Normal = GetColorByBattleSetting(GetBattleSettingValue(eBattleSettingsData.BattleNormalColor));
        
        Color_Hurt = GetColorByBattleSetting(GetBattleSettingValue(eBattleSettingsData.HurtColor));

        Color_Froze = GetColorByBattleSetting(GetBattleSettingValue(eBattleSettingsData.BattleFrozeColor));

        Color_Burn = GetColorByBattleSetting(GetBattleSettingValue(eBattleSettingsData.BattleBurnColor));

        Color_Stone = GetColorByBattleSetting(GetBattleSettingValue(eBattleSettingsData.BattleStoneColor));

        Color_Shock = GetColorByBattleSetting(GetBattleSettingValue(eBattleSettingsData.BattleShockColor));

        Color_Light = GetColorByBattleSetting(GetBattleSettingValue(eBattleSettingsData.BattleLightColor));

        Color_Dark = GetColorByBattleSetting(GetBattleSettingValue(eBattleSettingsData.BattleDarkColor));
        
        // The awake and strong-enemy effects are built once from setting IDs and exposed through
        // AwakeSkillEffect and Step2SkillEffect.
        var tAwakeSkillEffectID = GetBattleSettingValue(eBattleSettingsData.AwakeSkillEffect);

        var tStep2SkillEffectID = GetBattleSettingValue(eBattleSettingsData.Step2SkillEffect);

        mAwakeSkillEffect = new SkillEffect(tAwakeSkillEffectID, 1);

        mStep2SkillEffect = new SkillEffect(tStep2SkillEffectID, 1);


        // Kept as the raw skill ID from the settings.
        Global_Step2SkillID = GetBattleSettingValue(eBattleSettingsData.GlobalFight_Step2SkillID);


        // Starts empty; LoadYIMO_Battle replaces it with the caller's own list object.
        YiMoLeastPart = new List<int>();
    }

    public Color GetColorByBattleSetting(int _color)
    {
        // Decodes a packed decimal RGB setting: the last nine digits hold three 0-255 channels of
        // three digits each. Example: 255128000 gives r = 255/255 = 1.0, g = 128/255 ≈ 0.50, b =
        // 0/255 = 0. Each channel uses integer division before dividing by 255, so the fraction is
        // only taken once the three digits have been picked out.
        float r = ((_color % 1000000000) / 1000000 / 255.0f);
        float g = ((_color % 1000000) / 1000 / 255.0f);
        float b = ((_color % 1000) / 255.0f);
        
        // Alpha is fixed at 1. A group above 255 gives a channel above 1.0, for example 300000000
        // gives r ≈ 1.18, and a negative setting keeps its sign through %, giving negative
        // channels.
        return new Color(r, g, b, 1.0f);
    }

    /// <summary>
    /// 初始化戰鬥數值
    /// </summary>
    void InitBattleValue(float iBattleTime)
    {
        // Because AutoFight is set through its property, a tutorial also writes false into the
        // stored preference, so auto fight stays off in the next battle unless the player turns it
        // on again.
        if(mIsTorturial)
        {
            AutoFight = false;
        }
        else
        {
            // Going through the property means a stored preference of true also turns the player
            // team's skill check off in ActorController.
            AutoFight = Singleton<UIPreferecneModule>.Ins.AutoFighting;
        }

        // The UI_Speed setter writes to the preference as well, so this stores the same speed
        // back.
        UI_Speed = Singleton<UIPreferecneModule>.Ins.BattleSpeed;
        
        // A new dictionary, so timed objects registered in the previous battle are dropped rather
        // than removed one by one.
        BattleTimeGroup = new Dictionary<int, List<SWP_InternalTimedGameObject>>();

        IsLoadBattleUI = false;

        mCurrentWave = 1;

        GamePause = false;
        ActorPasueTime = false;
        // The outcome stays false until CallAfterBattle sets it, so code that reads WinTheBattle
        // during the fight sees a loss.
        WinTheBattle = false;
        FailType = -1;
        
        OpenBattleBarrage = false;

        mIsWatchMode = false; ;

        mChangeWaveNeedToDo.Clear();
        mEndBattleNeedToDo.Clear();
        mAssetList.Clear();
     
        ActorPasueTime = false;

        ReviewMode = false;
        InfinitySP = false;
        InfinityHP = false;
        InfinityTime = false;
        mIsUseAwake = false;

        // This key is shared with mYimo_NowScore, so this also zeroes the Yimo score. The time and
        // extra scores are reset by LoadGlobal_Battle and LoadNewCo_Battle instead.
        mGlobal_NowScore = 0;

        mBattleTimeGroupID = 0;

        mBattleRewardCount = 0;

        // The clock is zeroed here and again when the StartBattle state is entered.
        mBattleTime = 0.0f;
        // The Load methods have already converted the limit to seconds.
        mBattleLimitTime = iBattleTime;

        // Speed settings are stored as ten-thousandths. Example: 10000 gives a speed of 1.0.
        mBattleRunSpeed = (float)GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX1) / 10000.0f;

        mYimo_NowScore = 0;

        mIsAddKillBossScore = false;

        // True lets the Yimo win wait in PlayAfterBattle end at once; it only holds the result if
        // SetYimoDieEndStatue(false) is called during the battle.
        mIsEndYimoDieAnima = true;
    }
    #endregion

    #region 系統通訊

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }
    #endregion

    #region 系統循環

    private void Update()
    {
        // While ActorPasueTime is set, neither the entry-camera skip nor the battle clock runs.
        if(ActorPasueTime)
        {
            return;
        }

        SkipMapCamera();
        
        UpdateBattleTime();
    }
    
    void CheckIsUseWatchMode()
    {
    }

    /// <summary>
    /// 按下任意鍵時跳過入場運鏡
    /// </summary>
    void SkipMapCamera()
    {
        // The skip only works before the battle has started.
        if (mNowBattleState != BattleState.BeforeBattle )
        {
            return;
        }

        // Ends the entry camera on the first frame any key or mouse button goes down, as long as
        // the entry camera object is still active in the hierarchy.
        if (mRoomInCameraCtrl != null && mRoomInCameraCtrl.gameObject != null && mRoomInCameraCtrl.gameObject.activeInHierarchy && Input.anyKeyDown)
        {
            mRoomInCameraCtrl.CameraRoomInOver();
        }
    }

    void UpdateBattleTime()
    {
        // GamePause is set by SetTimeScale(0), so a zero time scale stops the clock as well as
        // Time.deltaTime.
        if (!GamePause && mNowBattleState == BattleState.Fighting)
        {
            // When the limit is reached the time is clamped, and the battle is settled at once: by
            // HP share in PVP, and as a loss with fail type 2 in every other mode.
            if (mBattleTime >= battleLimitTime)
            {
                if (mIsLoadBattleUI)
                {
                    SendMsgToUI(eBattleShowEventType.ShowFlowTip, BattleFlowTipType.TimesUp);
                }

                // Clamping keeps the time at the limit, so the scoring based on time cannot add
                // more after time runs out.
                mBattleTime = battleLimitTime;
                // Only eBattleType.PVP is settled by HP; WuDouPVP, like every other type, takes
                // the loss branch below.
                if(thisBattleType == eBattleType.PVP)
                {
                    Actor[] tPlayers = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our);
                    Actor[] tEnemys = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them);

                    // Example: players at 600/1000 = 0.6 against enemies at 400/800 = 0.5 is a
                    // win. With both at 0.5, 500 player HP against 400 enemy HP breaks the tie for
                    // the player.
                    float tPlayerHpRate = GetHpRate(tPlayers);
                    float tEnemyHpRate = GetHpRate(tEnemys);

                    // Equal HP shares are broken by comparing total current HP. A tie on both
                    // measures counts as a player loss.
                    if (tPlayerHpRate == tEnemyHpRate)
                    {
                        int tPlayerHp = GetTeamNowTotalHp(tPlayers);
                        int tEnemyHp = GetTeamNowTotalHp(tEnemys);

                        if (tPlayerHp > tEnemyHp)
                        {
                            CallAfterBattle(true);
                        }
                        else
                        {
                            CallAfterBattle(false, 2);
                        }
                    }
                    else if(tPlayerHpRate > tEnemyHpRate)
                    {
                        CallAfterBattle(true);
                    }
                    else
                    {
                        CallAfterBattle(false, 2);
                    }
                }
                else
                {
                    // CallAfterBattle moves the state to AfterBattle before it returns, because
                    // PlayAfterBattle reaches ChangeBattleState before its first yield, so the
                    // next frame fails the Fighting check and the battle is settled once.
                    CallAfterBattle(false, 2);
                }
            }
            else if (!ActorPasueTime)
            {
                // Time.deltaTime is scaled by Time.timeScale, so the limit is counted in battle
                // time: at speed 2 a 180 s limit runs out after about 90 real seconds.
                mBattleTime += Time.deltaTime;
                
                // Passes the total elapsed time. AddGlobalScore_ByTime scores only the part since
                // its last call and returns at once outside global fights.
                AddGlobalScore_ByTime(mBattleTime);
            }
        }
    }

    /// <summary>
    /// The rate pools HP across the team instead of averaging each actor's share. Example: actors
    /// at 100/100 and 0/300 give 100/400 = 0.25, not 0.5.
    /// </summary>
    public float GetHpRate(Actor[] iTarget)
    {
        float tGetHpValue = 0.0f;
        float tMaxHpValue = 0.0f;

        for (int i = 0; i < iTarget.Length; i++)
        {
            if (iTarget[i] == null || iTarget[i].actorData == null)
                continue;

            tGetHpValue += (float)iTarget[i].actorData.Hp;
            tMaxHpValue += (float)iTarget[i].actorData.MaxHP;
        }

        // An empty or all-null team has a max HP of 0. It is treated as a rate of 0 instead of
        // dividing by zero.
        if(tMaxHpValue == 0.0f)
        {
            return 0.0f;
        }

        return tGetHpValue / tMaxHpValue;
    }

    /// <summary>
    /// Sum of current HP, skipping null actors and actors without data; an empty team gives 0.
    /// </summary>
    public int GetTeamNowTotalHp(Actor[] iTarget)
    {
        int tResult = 0;

        for (int i = 0; i < iTarget.Length; i++)
        {
            if (iTarget[i] == null || iTarget[i].actorData == null)
                continue;

            tResult += iTarget[i].actorData.Hp;
        }

        return tResult;
    }
    #endregion

    #region 外部呼叫

    #region 戰鬥方式

    /// <summary>
    /// Action score for global fights, kept in the encrypted int store. It is summed into
    /// GetGlobleSocre and shares its key with mYimo_NowScore.
    /// </summary>
    int mGlobal_NowScore
    {
        get
        {
            return GetIntFromAES("mGlobal_NowScore");
        }
        set
        {
            SetValueToAES("mGlobal_NowScore", value);
        }
    }

    /// <summary>
    /// Shared tail of every Load method. Order matters: SetMapData and the asset gathering read
    /// mThisBattleType, which the caller sets first; SetBattleMembers has to run before LoadAsset
    /// because the player and enemy asset IDs come from the registered teams; and InitBattleValue
    /// clears mAssetList just before LoadAsset refills it.
    /// </summary>
    void CommandSettingForBattle(float iBattleTime, int _battleID, int _token, RoleMain[] PlayerTeamData, Dictionary<byte, RoleMain[]> EnemyTeamData, RoleMain[] NpcTeamData, Action<GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
        BattleLog = string.Empty;

        Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = false;

        Singleton<SkillEffectManager>.Ins.ResetSkillSid();

        LastShotActor = null;
        LastDeadActor = null;
        // Entering BeforeBattle also replaces mFriendBuffList with a new list, so friend buffs
        // added before this load are dropped.
        ChangeBattleState(BattleState.BeforeBattle);

        // The fight token is handed to BattleResultModule before anything is loaded.
        Singleton<BattleResultModule>.Ins.FightToken = _token;

        mBatttle_Complete_CallBack = iCallback;

        mBattleMapSys.SetMapData(_battleID, mThisBattleType);

        // Experiment battles pass the saved team energies only when both team records exist;
        // otherwise the plain SetBattleMembers overload is used.
        if (mThisBattleType == eBattleType.Experiment)
        {
            if (mMyExperimentHpData != null && mEnemyExperimentHpData != null)
            {
                Actor_Ctrl.SetBattleMembers(PlayerTeamData, EnemyTeamData, NpcTeamData, mMyExperimentHpData.TeamEnergy, mEnemyExperimentHpData.TeamEnergy);
            }
            else
            {
                Actor_Ctrl.SetBattleMembers(PlayerTeamData, EnemyTeamData, NpcTeamData);
            }
        }
        else
        {
            Actor_Ctrl.SetBattleMembers(PlayerTeamData, EnemyTeamData, NpcTeamData);
        }

        InitBattleValue(iBattleTime);

        LoadAsset();
    }

    /// <summary>
    /// The limit setting is in milliseconds; for example 180000 becomes 180 s.
    /// </summary>
    public void LoadPVE(int _battleID, int _token, int iRewardCount, RoleMain[] PlayerTeamData, Dictionary<byte, RoleMain[]> EnemyTeamData, Action<GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback, bool iIsTorturial = false)
    {
        mThisBattleType = eBattleType.PVE;

        mIsTorturial = iIsTorturial;

        // Only PVE sets mTotalRewardCount; it is passed on to InitActors during setup.
        mTotalRewardCount = iRewardCount;

        float tBattleLimitTime = (float)GetBattleSettingValue(eBattleSettingsData.BattleLimitTime) / 1000.0f;

        // Each load starts a fresh combo record.
        ComboRecord = new CoBattleComboMember();

        CommandSettingForBattle(tBattleLimitTime, _battleID, _token, PlayerTeamData, EnemyTeamData, null, iCallback);
    }

    /// <summary>
    /// iIsWuDou selects the WuDouPVP map and enemy-type settings instead of the PVP ones; both
    /// paths read their map ID from OtherSettingsData.
    /// </summary>
    public void LoadPVP(int _token, RoleMain[] PlayerTeamData, Dictionary<byte, RoleMain[]> EnemyTeamData, Action<GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback, bool iIsWuDou = false )
    {
        mIsTorturial = false;

        int _battleID = -1;
        int tPlayerEnemyTypeID = -1;
        int tNpcEnemyTypeID = -1;

        if (iIsWuDou)
        {
            mThisBattleType = eBattleType.WuDouPVP;
            _battleID = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.WuDouPVP_MAPID).value;

            tPlayerEnemyTypeID = GetBattleSettingValue(eBattleSettingsData.Battle_WuDuoPVP_player_enemyTypeID);

            tNpcEnemyTypeID = GetBattleSettingValue(eBattleSettingsData.Battle_WuDuoPVP_npc_enemyTypeID);
        }
        else
        {
            mThisBattleType = eBattleType.PVP;

            _battleID = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.PVP_MAPID).value;

            tPlayerEnemyTypeID = GetBattleSettingValue(eBattleSettingsData.Battle_PVP_player_enemyTypeID);

            tNpcEnemyTypeID = GetBattleSettingValue(eBattleSettingsData.Battle_PVP_npc_enemyTypeID);
        }

        float tBattleLimitTime = (float)GetBattleSettingValue(eBattleSettingsData.BattleLimitTime) / 1000.0f;


        EnemyTypeData tPartnerBuff_Player = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<EnemyTypeData>(ExcelEnum.EnemyTypeData.enemyTypeID, tPlayerEnemyTypeID);

        EnemyTypeData tPartnerBuff_Npc = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<EnemyTypeData>(ExcelEnum.EnemyTypeData.enemyTypeID, tNpcEnemyTypeID);

        // The player buff skips null entries. Each enemy array in EnemyTeamData is used without a
        // null check on its entries, so those arrays have to be fully filled.
        if (tPartnerBuff_Player != null)
        {
            for (int i = 0; i < PlayerTeamData.Length; i++)
            {
                if (PlayerTeamData[i] != null)
                {
                    PlayerTeamData[i].AddEliteData(tPartnerBuff_Player);
                }
            }
        }

        if (tPartnerBuff_Npc != null)
        {
            foreach (var tEnemys in EnemyTeamData.Values)
            {
                for (int i = 0; i < tEnemys.Length; i++)
                {
                    tEnemys[i].AddEliteData(tPartnerBuff_Npc);
                }
            }
        }

        ComboRecord = new CoBattleComboMember();

        CommandSettingForBattle(tBattleLimitTime, _battleID, _token, PlayerTeamData, EnemyTeamData, null, iCallback);
    }

    /// <summary>
    /// Reads the six scoring settings, resolves the boss data and battle type, buffs the players
    /// and stores the high score before the shared load runs.
    /// </summary>
    public void LoadGlobal_Battle(int iTopScore, WorldBossGroupData iBattleGroup, int _battleID, int _token, RoleMain[] PlayerTeamData, Dictionary<byte, RoleMain[]> EnemyTeamData, RoleMain[] NpcData, Action<GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
        mIsTorturial = false;

        mWorldBossData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<WorldBossData>(ExcelEnum.WorldBossData.bossID, _battleID);

        // Rate settings are stored as ten-thousandths. Example: 1500 becomes 0.15. The interrupt
        // settings are used as flat points per interrupt.
        mGlobal_AtkPointRate = (float)GetBattleSettingValue(eBattleSettingsData.WB_AtkPointRate) / 10000.0f;
        mGlobal_DefPointRate = (float)GetBattleSettingValue(eBattleSettingsData.WB_DefPointRate) / 10000.0f;
        mGlobal_DefHealPointRate = (float)GetBattleSettingValue(eBattleSettingsData.WB_Def_HealPointRate) / 10000.0f;
        mGlobal_DefTankPointRate = (float)GetBattleSettingValue(eBattleSettingsData.WB_Def_TankPointRate) / 10000.0f;
        mGlobal_AtkInterupExtraPoint = GetBattleSettingValue(eBattleSettingsData.WB_Atk_InterupPointRate);
        mGlobal_DefInterupExtraPoint = GetBattleSettingValue(eBattleSettingsData.WB_Def_InterupPointRate);

        float tBattleLimitTime = 0.0f;

        // When the boss data is found, the time and extra score trackers and the bonus are zeroed
        // and the base point comes from the boss, so time scoring starts from 0 for this battle.
        if (mWorldBossData != null)
        {
            mGlobal_BasePoint = mWorldBossData.baseScore;
            mGlobal_TimeScoreLastTime = 0;
            mGlobal_TimeScore = 0;
            mGlobal_ExtraScore = 0;
            mGlobal_ExtraBonusRate = 0.0f;

            // A boss battle type of 0 means attack; any other value means defense. When the boss
            // data is missing, the battle falls back to defense with the default time limit.
            mThisBattleType = mWorldBossData.GetBossBattleType() == WorldBossData.eWorldBossType.Atk ? eBattleType.Global_Attack : eBattleType.Global_Defense;

            tBattleLimitTime = (float)mWorldBossData.timeLimit / 1000.0f;
        }
        else
        {
            mThisBattleType = eBattleType.Global_Defense;

            tBattleLimitTime = (float)GetBattleSettingValue(eBattleSettingsData.BattleLimitTime) / 1000.0f;

            Debug.LogError("世界共鬥資料錯誤~!! 請檢查");
        }

        // A missing group is only logged; iBattleGroup is not read further in this method.
        if (iBattleGroup == null)
        {
            Debug.LogError("共鬥群組資料錯誤請檢察~!!");
        }



        // Without an active world-boss activity, tEnemyType stays null and players get only rank
        // buffs.
        EnemyTypeData tEnemyType = null;

        if (Singleton<WorldBossModule>.Ins.WB_Activity != null)
        {
            tEnemyType = Singleton<WorldBossModule>.Ins.WB_Activity.EnemyType;
        }

        // A player only gets the activity elite buff when they pass every set restriction: sex and
        // attribute when those are above 0, and the role list unless it contains -1. Rank buffs
        // are applied to every non-null player whether or not they passed.
        for (int i = 0; i < PlayerTeamData.Length; i++)
        {
            if(tEnemyType != null)
            {
                // The restriction block is entered only when at least one restriction is set, so
                // with no restriction at all no player receives the activity buff here.
                if (Singleton<WorldBossModule>.Ins.WB_Activity.SexType > 0 || Singleton<WorldBossModule>.Ins.WB_Activity.AttributeType > 0 ||
                   (Singleton<WorldBossModule>.Ins.WB_Activity.RoleInfo_Restrain.Count > 0 && Singleton<WorldBossModule>.Ins.WB_Activity.RoleInfo_Restrain[0] != -1))
                {
                    if (PlayerTeamData[i] != null)
                    {
                        if (Singleton<WorldBossModule>.Ins.WB_Activity.SexType > 0 && PlayerTeamData[i].InfoSetting.sex != Singleton<WorldBossModule>.Ins.WB_Activity.SexType)
                        {
                            continue;
                        }
                        else if (Singleton<WorldBossModule>.Ins.WB_Activity.AttributeType > 0 && PlayerTeamData[i].InfoSetting.roleAttributeType.roleAttributeTypeID != Singleton<WorldBossModule>.Ins.WB_Activity.AttributeType)
                        {
                            continue;
                        }
                        else
                        {
                            // Example: a role list of {12, 34} accepts only those role info IDs,
                            // while a -1 reached during the scan accepts the player.
                            bool tIsCorrectType = false;
                            for (int j = 0; j < Singleton<WorldBossModule>.Ins.WB_Activity.RoleInfo_Restrain.Count; j++)
                            {
                                if (Singleton<WorldBossModule>.Ins.WB_Activity.RoleInfo_Restrain[j] == -1)
                                {
                                    tIsCorrectType = true;
                                    break;
                                }

                                if (Singleton<WorldBossModule>.Ins.WB_Activity.RoleInfo_Restrain[j] == PlayerTeamData[i].RoleInfoID)
                                {
                                    tIsCorrectType = true;
                                    break;
                                }
                            }
                            if (!tIsCorrectType)
                            {
                                continue;
                            }
                        }
                        PlayerTeamData[i].AddEliteData(tEnemyType);
                    }
                }
            }

            // The null check comes after the restriction block, because that block already skips
            // null entries on its own.
            if (PlayerTeamData[i] == null)
            {
                continue;
            }

            // Rank buffs are looked up by the role's serialID.
            WorldBossRankData tBossRankData = Singleton<WorldBossModule>.Ins.GetActorRankData(PlayerTeamData[i].serialID);

            if (tBossRankData != null)
            {
                PlayerTeamData[i].AddEliteData(tBossRankData.worldBossFriBuff);
            }
        }

        // A negative high score from the caller is stored as 0.
        mGlobal_HighScore = iTopScore >= 0 ? iTopScore : 0;

        // Skills come from WorldBossModule; a null skill or VFX set is only logged and the battle
        // still loads.
        Global_UseSkill = Singleton<WorldBossModule>.Ins.GlobalFight_Skill;
        
        Global_UseSkillVfx = Singleton<WorldBossModule>.Ins.GlobalFight_SkillVfx;

        if (Global_UseSkill == null)
        {
            Debug.LogError("Server 提供了一組不存在的技能組 請檢察~!!");
        }

        if (Global_UseSkillVfx == null)
        {
            Debug.LogError("Server 提供了一組不存在的技能組特效 請檢察~!!");
        }

        // Clears the world-boss description flag so the event can be sent again during this
        // battle.
        SetCastWorldBossEvent(false);

        ComboRecord = new CoBattleComboMember();

        CommandSettingForBattle(tBattleLimitTime, _battleID, _token, PlayerTeamData, EnemyTeamData, NpcData, iCallback);
    }

    /// <summary>
    /// Mirrors LoadGlobal_Battle with type NewCoBattle, no player buffs and a high score of 0.
    /// NewCoBattle is not a global fight under IsGlobalFight, so the time, extra and action scoring
    /// methods return without adding anything for it.
    /// </summary>
    public void LoadNewCo_Battle(int iTopScore, WorldBossGroupData iBattleGroup, int _battleID, int _token, RoleMain[] PlayerTeamData, Dictionary<byte, RoleMain[]> EnemyTeamData, RoleMain[] NpcData, Action<GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback) {
		mIsTorturial = false;

		mCoBattleBossData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<CoBattleBossData>(ExcelEnum.CoBattleBossData.bossID, _battleID);

		mGlobal_AtkPointRate = (float)GetBattleSettingValue(eBattleSettingsData.WB_AtkPointRate) / 10000.0f;
		mGlobal_DefPointRate = (float)GetBattleSettingValue(eBattleSettingsData.WB_DefPointRate) / 10000.0f;
		mGlobal_DefHealPointRate = (float)GetBattleSettingValue(eBattleSettingsData.WB_Def_HealPointRate) / 10000.0f;
		mGlobal_DefTankPointRate = (float)GetBattleSettingValue(eBattleSettingsData.WB_Def_TankPointRate) / 10000.0f;
		mGlobal_AtkInterupExtraPoint = GetBattleSettingValue(eBattleSettingsData.WB_Atk_InterupPointRate);
		mGlobal_DefInterupExtraPoint = GetBattleSettingValue(eBattleSettingsData.WB_Def_InterupPointRate);

		float tBattleLimitTime = 0.0f;

		// With or without boss data the battle type and the default time limit are the same; the
		// data only decides whether the score trackers are reset.
		if (mCoBattleBossData != null) {
			mGlobal_BasePoint = 0;
			mGlobal_TimeScoreLastTime = 0;
			mGlobal_TimeScore = 0;
			mGlobal_ExtraScore = 0;
			mGlobal_ExtraBonusRate = 0.0f;

			mThisBattleType = eBattleType.NewCoBattle;

			tBattleLimitTime = (float)GetBattleSettingValue(eBattleSettingsData.BattleLimitTime) / 1000.0f;
		}
		else {
			mThisBattleType = eBattleType.NewCoBattle;

			tBattleLimitTime = (float)GetBattleSettingValue(eBattleSettingsData.BattleLimitTime) / 1000.0f;
		}

		if (iBattleGroup == null) {
			Debug.LogError("共鬥群組資料錯誤請檢察~!!");
		}

		mGlobal_HighScore = 0; 

		Global_UseSkill = Singleton<WorldBossModule>.Ins.GlobalFight_Skill;

		Global_UseSkillVfx = Singleton<WorldBossModule>.Ins.GlobalFight_SkillVfx;

		if (Global_UseSkill == null) {
			Debug.LogError("Server 提供了一組不存在的技能組 請檢察~!!");
		}

		if (Global_UseSkillVfx == null) {
			Debug.LogError("Server 提供了一組不存在的技能組特效 請檢察~!!");
		}

		SetCastWorldBossEvent(false);
		
		ComboRecord = new CoBattleComboMember();

		CommandSettingForBattle(tBattleLimitTime, _battleID, _token, PlayerTeamData, EnemyTeamData, NpcData, iCallback);
	}

    /// <summary>
    /// YiMoLeastPart holds the list passed to LoadYIMO_Battle and NowYiMoPart its battle ID, which
    /// stays -1 until a Yimo battle loads.
    /// </summary>
    public List<int> YiMoLeastPart = new List<int>();
    public int NowYiMoPart = -1;

    public void LoadYIMO_Battle(int iBattleID, int iToken, RoleMain[] iPlayerTeamData, Dictionary<byte, RoleMain[]> iEnemyTeamData, RoleMain[] iNpcData, List<int> iLeastDmgPart, Action<GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
        mThisBattleType = eBattleType.YiMoBattle;

        mIsTorturial = false;

        // The caller's list object is kept, not copied.
        YiMoLeastPart = iLeastDmgPart;

        NowYiMoPart = iBattleID;

        foreach (var tEnemys in iEnemyTeamData.Values)
        {
            if (tEnemys != null)
            {
                for (int i = 0; i < tEnemys.Length; i++)
                {
                    // Each boss part's HP is replaced with the current part's base HP from the
                    // module. Every enemy array entry is expected to be non-null.
                    tEnemys[i].GetBattleNumber().TotalHP = Singleton<YimoBattleModule>.Ins.NowBossPartData.PartData.basePartHp;
                }
            }
        }

        // The activity buff follows the world-boss rules, including that nobody is buffed when no
        // restriction is set. Yimo battles add no rank buffs.
        YimoActivityMember tActivity = Singleton<YimoBattleModule>.Ins.YimoActivity;

        if (tActivity != null)
        {
            EnemyTypeData tEnemyType = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<EnemyTypeData>(ExcelEnum.EnemyTypeData.enemyTypeID, tActivity.EnemyTypeID);

            for (int i = 0; i < iPlayerTeamData.Length; i++)
            {
                // Uses the same restriction rules as the world-boss buff: a value of 0 or less, or
                // -1 in the role list, means no limit on that field.
                if (tActivity.Sex > 0 || tActivity.AttributeType > 0 ||
                   (tActivity.RestrainRoleIDs.Count > 0 && tActivity.RestrainRoleIDs[0] != -1))
                {
                    if (iPlayerTeamData[i] != null)
                    {
                        if (tActivity.Sex > 0 && iPlayerTeamData[i].InfoSetting.sex != tActivity.Sex)
                        {
                            continue;
                        }
                        else if (tActivity.AttributeType > 0 && iPlayerTeamData[i].InfoSetting.roleAttributeType.roleAttributeTypeID != tActivity.AttributeType)
                        {
                            continue;
                        }
                        else
                        {
                            bool tIsCorrectType = false;
                            for (int j = 0; j < tActivity.RestrainRoleIDs.Count; j++)
                            {
                                if (tActivity.RestrainRoleIDs[j] == -1)
                                {
                                    tIsCorrectType = true;
                                    break;
                                }

                                if (tActivity.RestrainRoleIDs[j] == iPlayerTeamData[i].RoleInfoID)
                                {
                                    tIsCorrectType = true;
                                    break;
                                }
                            }
                            if (!tIsCorrectType)
                            {
                                continue;
                            }
                        }
                        iPlayerTeamData[i].AddEliteData(tEnemyType);
                    }
                }
            }

        }

        // Yimo battles use the default limit from the settings, converted from milliseconds.
        float tBattleLimitTime = (float)GetBattleSettingValue(eBattleSettingsData.BattleLimitTime) / 1000.0f;



        ComboRecord = new CoBattleComboMember();

        CommandSettingForBattle(tBattleLimitTime, iBattleID, iToken, iPlayerTeamData, iEnemyTeamData, iNpcData, iCallback);


    }

    /// <param name="_battleID"></param>
    /// <param name="_token"></param>
    /// <param name="PlayerTeamData"></param>
    /// <param name="EnemyTeamData"></param>
    /// <param name="NpcData"></param>
    /// <param name="iLoadFinishedCallback">在戰鬥載入UI完成時後的Callback</param>
    /// <param name="iCallback"></param>
    public void LoadCo_Battle(int _battleID, int _token, RoleMain[] PlayerTeamData, Dictionary<byte, RoleMain[]> EnemyTeamData, RoleMain[] NpcData, Action iLoadFinishedCallback, Action<GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
        // Loads a NewCoBattle by boss ID. Unlike LoadNewCo_Battle it leaves the scoring settings
        // and skill set untouched, and it tells CoBattleModule which boss is being fought.
        mIsTorturial = false;

        mCoBattleBossData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<CoBattleBossData>(ExcelEnum.CoBattleBossData.bossID, _battleID);

        float tBattleLimitTime = 0.0f;

        if (mCoBattleBossData != null)
        {
            mThisBattleType = eBattleType.NewCoBattle;

            tBattleLimitTime = (float)GetBattleSettingValue(eBattleSettingsData.BattleLimitTime) / 1000.0f;

            Singleton<CoBattleModule>.Ins.FightBossId = _battleID;
        }
        else
        {
            mThisBattleType = eBattleType.NewCoBattle;

            tBattleLimitTime = (float)GetBattleSettingValue(eBattleSettingsData.BattleLimitTime) / 1000.0f;
            
            Debug.LogError("協力戰Boss資料錯誤~!! 請檢查Boss ID:" + _battleID);
            // When the boss data is missing the battle does not start, and neither callback is
            // invoked.
            return;
        }
        
        ComboRecord = new CoBattleComboMember();

        // The combo list is built from the boss's ID, on the fresh record created just before.
        ComboRecord.SetupComboList(mCoBattleBossData.bossID);

        CommandSettingForBattle(tBattleLimitTime, _battleID, _token, PlayerTeamData, EnemyTeamData, NpcData, iCallback);

        // The finished callback runs right after the asset preload is requested, not after the
        // loading has completed.
        if (iLoadFinishedCallback != null)
        {
            iLoadFinishedCallback();
        }
    }

    public void LoadExperiment(int _battleID, int _token, RoleMain[] PlayerTeamData, Dictionary<byte, RoleMain[]> EnemyTeamData, Action<GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
        mIsTorturial = false;

        mThisBattleType = eBattleType.Experiment;

        // Fetched before CommandSettingForBattle so the Experiment branch there can pass the saved
        // team energies.
        mMyExperimentHpData = Singleton<ExperimentModule>.Ins.GetMyTeamHpRate();

        mEnemyExperimentHpData = Singleton<ExperimentModule>.Ins.GetEnemyTeamHpRate();

        float tBattleLimitTime = (float)GetBattleSettingValue(eBattleSettingsData.BattleLimitTime) / 1000.0f;

        ComboRecord = new CoBattleComboMember();

        CommandSettingForBattle(tBattleLimitTime, _battleID, _token, PlayerTeamData, EnemyTeamData, null, iCallback);
    }

    #endregion

    #region 載入檔案
    void LoadAsset()
    {
        // Order of the preload list: shared and mode assets, then every buff VFX, map assets,
        // player assets, enemy assets, and last the fixed HUD and VFX IDs below.
        GetBaseAsset();

        GetBuffVfx();

        GetMapAsset();

        GetPlayerAsset();

        GetEnemyAsset();

        mAssetList.Add("CharacterBar_Main");

        mAssetList.Add("BattleNumber_Root");

        mAssetList.Add("BattleBuff_Root");

        mAssetList.Add("AwakeTip");

        mAssetList.Add("AwakeTipEnemy");

        mAssetList.Add("BattleHeroBtn_Root");

        mAssetList.Add("AutoSkillTip");

        mAssetList.Add("Buff_Skill");

        mAssetList.Add("Buff_Burn");

        mAssetList.Add("interruption_0");

        // All twelve starter and chase prefabs, numbered 1 to 6, are preloaded whatever the teams
        // use.
        mAssetList.Add("starter_3");
        mAssetList.Add("chase_3");
        mAssetList.Add("starter_2");
        mAssetList.Add("chase_2");
        mAssetList.Add("starter_4");
        mAssetList.Add("chase_4");
        mAssetList.Add("starter_1");
        mAssetList.Add("chase_1");
        mAssetList.Add("starter_5");
        mAssetList.Add("chase_5");
        mAssetList.Add("starter_6");
        mAssetList.Add("chase_6");

        Debug.Log("AssetList : " + mAssetList.Count);
        // Everything gathered in mAssetList is loaded first. MapInit runs only after that, which
        // is why MapInit assumes the packs are available.
        Singleton<AssetCreatorModule>.Ins.PreLoadForBattle(mAssetList, MapInit);

    }

    /// <summary>
    /// 依地圖ID載入
    /// *必須先載入地圖pack才能呼叫此function
    /// </summary>
    void MapInit()
    {
        // The music playing before the battle is saved first, so PlayAfterBattle can restore it.
        BeforeBgmName = Singleton<SoundModule>.Ins.Now_BGM;

        // Global fights load the scene by asset ID and pick boss music by battle type. Other modes
        // let the scene loader choose the music for the map.
        if (IsGlobalFight)
        {
            // Global fights load by the map's asset ID and start the boss music themselves, one
            // track for Global_Attack and another for Global_Defense.
            Singleton<SceneModule>.Ins.LoadLevel(mBattleMapSys.GetMapData().mapAssetID, LoadMapFinish);

            if (mThisBattleType == eBattleType.Global_Attack)
            {
                Singleton<SoundModule>.Ins.PlayBGM("Boss-Fight2");
            }
            else
            {
                Singleton<SoundModule>.Ins.PlayBGM("Boss-Fight3");
            }
        }
        else
        {
            //入場樣式已經做在 場景的StartBattle判斷
            Singleton<SceneModule>.Ins.LoadLevel_AndPlayBGM(mBattleMapSys.GetMapData(), LoadMapFinish);    
        }
    }

    void LoadMapFinish(GameObject iSceneGameObject)
    {
        // A missing scene stops the flow here after the log; StartBattle is never reached and the
        // caller's callback is not called.
        if (iSceneGameObject == null)
        {
            Debug.LogError(mBattleMapSys.GetMapAssetID() + "此場景不存在~!! 請找掰掰~!!");
            return;
        }


        // StartBattle is searched on the scene root and all its children, while the Animator is
        // taken from the scene root only.
        mStartBattle = iSceneGameObject.gameObject.GetComponentInChildren<StartBattle>();

        mSceneAnimator = iSceneGameObject.gameObject.GetComponent<Animator>();

        if (mStartBattle != null)
        {
            // SceneColor takes this value; without StartBattle it keeps its earlier value.
            mSceneColor = mStartBattle.SceneForUIColor;

            mNeedAddTimeCtrObj = mStartBattle.SpecialObjNeedStop;

            // SceneStartBattle is expected to drive the rest of the setup. When StartBattle is
            // missing, the flow stops here after logging the error.
            mStartBattle.SceneStartBattle();
        }
        else
        {
            Debug.LogError("戰鬥場景上找不到 [StartBattle] 請找掰掰~!!");
        }
    }

    /// <summary>
    /// 創建戰鬥資料物件父類
    /// </summary>
    public void CreatBattleResRoot(GameObject iScene)
    {
        // A new BattleResRoot is made for each battle. Camera, fader, entry camera, result root
        // and tutorial objects are parented to it, so destroying it in ClearAsset removes them
        // together.
        BattleScene = iScene;

        BattleResRoot = new GameObject("BattleResRoot").transform;

        // Clears the wave guard left set by the previous battle's final wave.
        m_isChangingToNextWave = false;

        if (mIsTorturial)
        {
            GameObject tTurtorial = new GameObject("BattleTurtoise");

            mTurtoise = tTurtorial.AddComponent<BattleTurtoise>();

            tTurtorial.transform.SetParent(BattleResRoot);

            // The character info prefab loads asynchronously, so mBattleTurtoiseTex can still be
            // null for a while; SetTurtoiseTex ignores calls until it is set.
            Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("Battle_Turtoise_CharacterInfo", (_Go) =>
            {
                if (_Go != null)
                {
                    mBattleTurtoiseTex = _Go.GetComponent<BattleTurtoise_Tex>();
                    if (mBattleTurtoiseTex == null)
                    {
                        Debug.LogError("載入的教學物件為空請檢察~!! ID : Battle_Turtoise_CharacterInfo");
                    }
                    _Go.transform.SetParent(BattleResRoot);
                    _Go.transform.localScale = Vector3.one;
                }
            }, false);
        }

        // Both time controllers sit on the root and are destroyed with it. TimeGroupController is
        // what SetIsPause and the phase changes pause and resume.
        BattleResRoot.gameObject.AddComponent<SWP_TimeGlobalController>();

        TimeGroupController = BattleResRoot.gameObject.AddComponent<SWP_TimeGroupController>();

        // mNeedAddTimeCtrObj comes from the scene's StartBattle, so this must run after
        // LoadMapFinish.
        Singleton<ActorController>.Ins.AddTimeGroupToGOs(mNeedAddTimeCtrObj);


        // Global Defense shows the ground NPC root and Global Attack shows the air NPC root.
        // ClearAsset hides both again.
        if (IsGlobalFight)
        {
            // Only direct children of the scene root are checked by name.
            for(int i = 0; i < BattleScene.transform.childCount; i++)
            {
                if (BattleScene.transform.GetChild(i).transform.name == "NPC_AllRoot")
                {
                    BattleScene.transform.GetChild(i).gameObject.SetActive(thisBattleType == eBattleType.Global_Defense);
                }

                if (BattleScene.transform.GetChild(i).transform.name == "NPC_AllRoot_Air")
                {
                    BattleScene.transform.GetChild(i).gameObject.SetActive(thisBattleType == eBattleType.Global_Attack);
                }
            }
        }
    }

    /// <summary>
    /// Seven shared assets plus the HUD and result screens for the current battle type; the mode
    /// branches match the ones in OpenBattleUI.
    /// </summary>
    void GetBaseAsset()
    {
        mAssetList.Add(BattleCameraAID);
        mAssetList.Add(BattleRoomInCameraAID);
        mAssetList.Add(BattleScreenFaderAID);
        mAssetList.Add("CameraFollowObj");
        mAssetList.Add("ChangeAreaFormation");
        mAssetList.Add(BatlleResultWin_RootAID);
        mAssetList.Add(BatlleResultLose_RootAID);

        if (thisBattleType == eBattleType.PVE)
        {
            mAssetList.Add(PVE_UI);
            mAssetList.Add("BattleResult_Main");
            mAssetList.Add("BattleFail_Main");
        }
        else if (thisBattleType == eBattleType.PVP || thisBattleType == eBattleType.WuDouPVP)
        {
            mAssetList.Add(PVP_UI);
            mAssetList.Add("Battle_PVP_Result_Main");
        }
        else if (IsGlobalFight)
        {
            mAssetList.Add(Global_Battle_UI);
            mAssetList.Add("Battle_Global_Result_Main");
            mAssetList.Add("Battle_Global_Result_Share");
        }
        else if (thisBattleType == eBattleType.Experiment)
        {
            mAssetList.Add(Experiment_UI);
            mAssetList.Add("BattleExp_Result_Main");
            mAssetList.Add("BattleExp_Fail");
        }
        else if( thisBattleType == eBattleType.YiMoBattle)
        {
            mAssetList.Add(YimoBattle_UI);
            mAssetList.Add("Battle_Yimo_Result_Main");
        }
        else if( thisBattleType == eBattleType.NewCoBattle)
        {
            mAssetList.Add(CoBattle_UI);
            mAssetList.Add("CoBattle_Result_Main_V7.0R");
            mAssetList.Add(CoBattle_UI_Bottom);
        }
    }

    void GetBuffVfx()    
    {  
        // The whole effect-type table is scanned each battle, so any buff VFX that can appear is
        // loaded before the fight.
        List<SkillEffectTypeData> tEffectAsset = Singleton<SettingsModule>.Ins.GetSettingsData<SkillEffectTypeData>();

        List<string> tVfxArray = new List<string>();

        for (int i = 0; i < tEffectAsset.Count; i++)
        {
            if (tEffectAsset[i].effectVfx != "-1" && !tVfxArray.Contains(tEffectAsset[i].effectVfx))
            {
                tVfxArray.Add(tEffectAsset[i].effectVfx);
            }
        }

        // Added even when no effect type references it. Duplicate values and "-1" (no effect) are
        // filtered out above.
        tVfxArray.Add("Buff_Awake_clear");

        mAssetList.AddRange(tVfxArray);
    }

    void GetMapAsset()
    {
    }

    /// <summary>
    /// 獲取玩家所有物件
    /// </summary>
    void GetPlayerAsset()
    {
        // Asset IDs come from the teams registered in CommandSettingForBattle.
        string[] tAssetID = Actor_Ctrl.GetPlayerAssetID();

        mAssetList.AddRange(tAssetID);
    }

    /// <summary>
    /// 獲取怪物所有物件
    /// </summary>
    void GetEnemyAsset()
    {
        string[] tAssetID = Actor_Ctrl.GetEnemyAssetID();

        mAssetList.AddRange(tAssetID);
    }
    #endregion

    #region 戰鬥初始化
    /// <summary>
    /// 地圖載入完成
    /// </summary>
    public void MapInitComplete()
    {
        // First step of the setup chain; each later step starts from the previous step's callback.
        CameraInit();
    }

    /// <summary>
    /// 戰鬥攝影機初始化
    /// </summary>
    void CameraInit()
    {
        // The camera prefab was preloaded with the battle, so it is taken synchronously and cloned
        // under BattleResRoot, named after its asset ID.
        object tCamera = Asset_Creator.LoadForBattle(BattleCameraAID);

        GameObject tCameraGo = Instantiate(tCamera as GameObject);

        tCameraGo.name = BattleCameraAID;

        tCameraGo.transform.SetParent(BattleResRoot);

        BattleCamera = tCameraGo.AddComponent<BattleCameraCtrl>();

        // Setup runs as a chain of callbacks: camera, then actors, then passive skills, then
        // fader, then entry camera. Each step begins in the previous step's callback.
        BattleCamera.Init(BattleMemberInit);
    }
    #endregion

    #region 戰鬥人員初始化
    /// <summary>
    /// 預述物件初始化
    /// </summary>
    void BattleMemberInit()
    {
        // Actors are placed on the current map's paths. When ActorController finishes it calls
        // SetAllPlayerPassiveSkill, the next step of the chain.
        PathObj[] tPath = mBattleMapSys.GetNowUsePath();

        Actor_Ctrl.InitActors(tPath, mTotalRewardCount, SetAllPlayerPassiveSkill);
    }

    /// <summary>
    /// 設定所有玩家的被動技能
    /// </summary>
    void SetAllPlayerPassiveSkill()
    {
        // Started by name so the coroutine can stop itself by name when it ends.
        StartCoroutine("DelaySetAllPlayerPassiveSkill");
    }

    IEnumerator DelaySetAllPlayerPassiveSkill()
    {
        // Waits one frame so that the actors created by InitActors are registered before their
        // passives are cast.
        yield return null;
        // One snapshot of the actors is used for both passes below.
        Actor[] currentAllActor = Singleton<ActorController>.Ins.GetAllActor();

        for (int i = 0; i < currentAllActor.Length; i++)
        {
            Actor mActor = currentAllActor[i];

            // NPC teams get no passives. This check reads actorData before any null check on it.
            if(mActor == null || mActor.actorData.TeamType == eBattleTeam.T_NPC || mActor.actorData.TeamType == eBattleTeam.T_HidenNpc)
            {
                continue;
            }

            // passive1 and passive2 are cast only when the actor has them; SimpleSkillCast also
            // returns quietly when the skill has no data.
            if(mActor.GetSkill(SkillEnum.eSkillType.passive1) != null)
            {
                SimpleSkillCast( mActor, SkillEnum.eSkillType.passive1);
            }

            if(mActor.GetSkill(SkillEnum.eSkillType.passive2) != null)
            {
                SimpleSkillCast( mActor, SkillEnum.eSkillType.passive2);
            }

            if(mActor.memberData != null && mActor.memberData.RoleMain != null && mActor.memberData.RoleMain.EquipPassiveSkill != null)
            {
                foreach(var tEquipPassiveSkill in mActor.memberData.RoleMain.EquipPassiveSkill)
                {
                    if(tEquipPassiveSkill != null)
                    {
                        var tSkillData = tEquipPassiveSkill.SkillData;

                        //不操作空技能
                        if(tSkillData == null)
                        {
                            continue;
                        }

                        // Equipment and astro skills are cast as passive1 with no VFX.
                        SimpleCastSkill(mActor, SkillEnum.eSkillType.passive1, tSkillData, tEquipPassiveSkill.GetSkillEffectData(), null);
                    }
                }
            }

            if(mActor.memberData != null && mActor.memberData.RoleMain != null && mActor.memberData.RoleMain.AstroSkill != null)
            {
                foreach(var tAstroSkill in mActor.memberData.RoleMain.AstroSkill)
                {
                    if(tAstroSkill != null)
                    {
                        var tSkillData = tAstroSkill.SkillData;

                        //不操作空技能
                        if(tSkillData == null)
                        {
                            continue;
                        }


                        SimpleCastSkill(mActor, SkillEnum.eSkillType.passive1, tSkillData, tAstroSkill.GetSkillEffectData(), null);
                    }
                }
            }
        }
        // Waits another frame so the applied effects are registered before special cast effects
        // are checked.
        yield return null;
        foreach (var item in currentAllActor)
        {
            List<TimeToEffect> tmpEffectList = Singleton<SkillEffectManager>.Ins.GetActorEffectList(item);
            // ToArray iterates a copy, so the effect list can change inside
            // CheckHasSpecialCastEffect without breaking the loop.
            foreach (TimeToEffect tmpEffect in tmpEffectList.ToArray())
            {
                if (tmpEffect != null)
                {
                    Singleton<ActorController>.Ins.CheckHasSpecialCastEffect(tmpEffect, item);
                }
            }
           
        }
        yield return null;
        // The fader starts only after all passives are resolved, and it carries the chain on to
        // the entry camera.
        BattleFadeInit();
        StopCoroutine("DelaySetAllPlayerPassiveSkill");
    }

    /// <summary>
    /// Looks up the actor's skill of the given type together with its effects and VFX, and casts
    /// it. A missing skill or missing skill data returns without doing anything.
    /// </summary>
    public void SimpleSkillCast(Actor iActor, SkillEnum.eSkillType iType)
    {
        if (iActor == null)
        {
            Debug.LogError("Actor == NULL~!!");
            return;
        }

		SkillData_Catch tSkillData = null;

        if(iActor.GetSkill(iType) != null) {
			tSkillData = iActor.GetSkill(iType).SkillData;
		}

		if (tSkillData == null) {
			return;
		}

        SkillEffect[] tSkillEffects = iActor.GetSkill(iType).GetSkillEffectData();

        SkillVFXData tSkillVfxData = iActor.GetSkillVfx(iType);

        SimpleCastSkill(iActor, iType, tSkillData, tSkillEffects, tSkillVfxData);
    }

    /// <summary>
    /// Casts one skill outside the normal skill flow. Targets are chosen once from the skill data
    /// and the VFX asset is loaded once before the loop. Null skill data or a null effect array
    /// does nothing.
    /// </summary>
    void SimpleCastSkill(Actor iActor, SkillEnum.eSkillType iType, SkillData_Catch iSkillData, SkillEffect[] iSkillEffect, SkillVFXData iSkillVfx)
    {
        if (iSkillData == null)
        {
            return;
        }

        if (iSkillEffect == null)
        {
            return;
        }

        UnityEngine.Object tPsdvs = null;

        if (iSkillVfx != null)
        {
            // A VFX entry without vfxMyself only logs a warning; the effects are still applied,
            // just without a visual.
            if (RPSUtility.Logic.IsFieldNull(iSkillVfx.vfxMyself))
            {
                Debug.LogWarning("我方特效 vfxMyself 為空請檢察 : " + iSkillVfx.vfxID);
            }
            else
            {
                tPsdvs = Singleton<AssetCreatorModule>.Ins.LoadForBattle(iSkillVfx.vfxMyself);
            }
        }

        Actor[] nowTarget = Singleton<SkillTargetSelectManager>.Ins.SelectTargets(iActor, iSkillData.GetTargetTeam(), iSkillData.GetMainTarget(), iSkillData.mainCount);

        for (int nowNum = 0; nowNum < iSkillEffect.Length; nowNum++)
        {
            // A null target list skips every effect. Otherwise each effect is applied to every
            // target, and the VFX is spawned once per effect per target.
            if (nowTarget == null)
            {
                continue;
            }

			foreach(Actor nowActor in nowTarget)
			{
                if (tPsdvs != null)
                {
                    // The clone is placed at the target's main root and parented there, so it
                    // follows the target.
                    GameObject effect = InstantiateObj(tPsdvs, nowActor.myRoots.Main_Root.position, nowActor.myRoots.Main_Root.rotation);

                    effect.transform.SetParent(nowActor.myRoots.Main_Root);

                    //效果分配
                    Singleton<ActorController>.Ins.AddTimeGroupToGO(effect, nowActor, false);
                }

                Singleton<SkillEffectManager>.Ins.SetEffect(iActor, nowActor, iSkillEffect[nowNum], iType, false, false, false, false);
            }
        }
    }

    /// <summary>
    /// HidenNpc 發動指定技能, 依目前所知只用來發Joycon
    /// </summary>
    /// <param name="skillId">Skill id.</param>
    public void HideNpcCastSkill(int skillId, string message)
    {
        // Works only on the global NPC actor, and only when it belongs to T_HidenNpc; the skill is
        // looked up in HideNpcDefSkills by ID.
        Actor actor = Singleton<ActorController>.Ins.Actor_GlobalNpc;
        if (actor == null)
        {
            Debug.LogError("Actor == NULL~!!");
            return;
        }

        if (actor.actorData.TeamType != eBattleTeam.T_HidenNpc)
        {
            return;
        }

        SkillData_Catch skillData = null;
        // Skill IDs that are not registered are logged and then ignored.
        if (actor.memberData.HideNpcDefSkills.ContainsKey(skillId))
            skillData = actor.memberData.HideNpcDefSkills[skillId].SkillData;
        else
        {
            Debug.LogError("HidenNpc收到未設定的技能ID:"+skillId);
        }
        if (skillData == null)
        {
            return;
        }
        // This second lookup cannot miss, because skillData is only non-null when the key was
        // found above.
        SkillEffect[] skillEffects = actor.memberData.HideNpcDefSkills[skillId].GetSkillEffectData();
        // The UI message after the cast uses the first effect's type ID, so a registered skill
        // needs at least one effect.
        SimpleCastSkill(actor, SkillEnum.eSkillType.active, skillData, skillEffects, null);

		//顯示USERID
		SendMsgToUI(eBattleShowEventType.CoBattle_Combo,message,skillEffects[0].effectType.effectTypeID);
    }

    /// <summary>
    /// 戰鬥轉場初始化
    /// </summary>
    void BattleFadeInit()
    {
        // Yimo battles use the fader named by the current boss part; every other type uses the
        // shared fader.
        string tBattleScreenFader = string.Empty;

        if (thisBattleType == eBattleType.YiMoBattle)
        {
            tBattleScreenFader = Singleton<YimoBattleModule>.Ins.NowBossPartData.PartData.fadeInUIName;
        }
        else
        {
            tBattleScreenFader = BattleScreenFaderAID;
        }

        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(tBattleScreenFader, (iGo) =>
        {
            // The chain goes on to the entry camera only from inside this load callback.
            Battle_Fade = iGo.AddComponent<BattleFadeCtrl>();

            iGo.transform.SetParent(BattleResRoot);

            RoomInCameraInit();
        }, false);
    }
    /// <summary>
    /// 依地圖ID載入運鏡
    /// *必須先載入運鏡pack才能呼叫此function
    /// </summary>
    void RoomInCameraInit()
    {
        // The loading tip is hidden once the fader exists and the entry camera is about to play.
        Singleton<LoadingViewModule>.Ins.TipLoading(false);

        object tRoomInCamera = null;

        // Each boss mode takes its entry camera from its own data and falls back to the shared one
        // when that data is missing.
        if (IsGlobalFight)
        {
            if (mWorldBossData != null)
            {
                tRoomInCamera = Asset_Creator.LoadForBattle(mWorldBossData.battleRoomInCamera);
            }
            else
            {
                tRoomInCamera = Asset_Creator.LoadForBattle(BattleRoomInCameraAID);
            }
        }
        else if (thisBattleType == eBattleType.YiMoBattle)
        {
            if (Singleton<YimoBattleModule>.Ins.NowBossPartData != null)
            {
                tRoomInCamera = Asset_Creator.LoadForBattle(Singleton<YimoBattleModule>.Ins.NowBossPartData.PartData.battleRoomInCamera);
            }
            else
            {
                tRoomInCamera = Asset_Creator.LoadForBattle(BattleRoomInCameraAID);
            }
        }
        else if(thisBattleType == eBattleType.NewCoBattle)
        {
            if (mCoBattleBossData != null)
            {
			    tRoomInCamera = Asset_Creator.LoadForBattle(mCoBattleBossData.battleRoomInCamera);
            }
            else
            {
                tRoomInCamera = Asset_Creator.LoadForBattle(BattleRoomInCameraAID);
            }
		}
        else
        {
            tRoomInCamera = Asset_Creator.LoadForBattle(BattleRoomInCameraAID);
        }

        // Instantiate throws when the loaded asset is null, before this null check is reached.
        GameObject tRoomInCameraGo = Instantiate(tRoomInCamera as GameObject);
        if (tRoomInCameraGo == null)
        {
            Debug.LogError("BattleRoomInCamera攝影機運鏡為空~!!找掰掰");
            return;
        }
        tRoomInCameraGo.transform.SetParent(BattleResRoot);
        // Stored so SkipMapCamera can end the entry camera early.
        mRoomInCameraCtrl = tRoomInCameraGo.AddComponent<RoomInCameraCtrl>();

        // Boss modes play the first enemy's intro animation. Other modes play the map's camera
        // clip when one is set.
        if (IsGlobalFight || thisBattleType == eBattleType.YiMoBattle || thisBattleType == eBattleType.NewCoBattle)
        {
            Actor tBossActor = null;
            // The boss is the first actor returned for T_Enemy with Our; if the list is empty or
            // starts with null, no intro plays.
            Actor[] tEnemys = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Enemy, eTargetTeam.Our);

            if (tEnemys != null && tEnemys.Length > 0 && tEnemys[0] != null)
            {
                tBossActor = tEnemys[0];
            }

            if (tBossActor != null)
            {
                tBossActor.PlayAnimatorAndChangeState(eActorState.Intro, true);
            }
        }
        else
        {
            Animator _roomInCameraAnimator = tRoomInCameraGo.GetComponent<Animator>();

            if (_roomInCameraAnimator != null)
            {
                // The map settings name the animator state, which is cross-faded over 0.1 s; an
                // empty name leaves the default state playing.
                string Str_roomIn = Singleton<BattleMapSystem>.Ins.GetCameraSetting();

                if (!string.IsNullOrEmpty(Str_roomIn))
                {
                    _roomInCameraAnimator.CrossFade(Str_roomIn, 0.1f);
                }
            }
        }
    }
    #endregion

    public void HideEnemyInit()
    {
        Singleton<ActorController>.Ins.HideAllEnemy(1);
    }

    /// <summary>
    /// Runs one wave change: waits for the readiness checks below, moves to ChangeArea, removes the
    /// old enemies, raises the wave counter, runs the registered hooks and then reveals the new
    /// enemies one by one.
    /// </summary>
    IEnumerator ChangeWave()
    {
        bool canChange = false;
        float tWaitToChangeTime = 0.0f;
        while (!canChange)
        {
            Actor[] tPlayers = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our);

            canChange = Singleton<ActorController>.Ins.CheckActorAllStandby(tPlayers);

            // This assignment overwrites the standby result from the line above, so the loop ends
            // early on the camera check alone or when the wait limit is reached.
            canChange = BattleCamera.CheckCameraPosition();

            tWaitToChangeTime += Time.deltaTime;

            // Once mChangeWaveWaitMax seconds have passed, the wave change goes ahead even if the
            // actors or the camera are not ready. The timeout is not applied while ActorPasueTime
            // is set, so a paused battle keeps waiting.
            if(tWaitToChangeTime > mChangeWaveWaitMax && !ActorPasueTime)
            {
                canChange = true;
                break;
            }

            // Waiting Time.deltaTime seconds takes about one frame at the current time scale, and
            // it is the same amount tWaitToChangeTime adds each pass.
            yield return new WaitForSeconds(Time.deltaTime);
        }

		// The HUD is put in standby before the phase changes.
		SetBattleUIState(eControlBattleUI.UI_Standby);

        ChangeBattleState(BattleState.ChangeArea);

        PathObj[] Path = mBattleMapSys.GetNowUsePath();

        if (Path != null)
        {
            // Path is indexed with mCurrentWave before the wave counter is incremented. With waves
            // counted from 1, this turns off the fighting range at index 1 on the first change, so
            // Path must hold an entry at every index up to TotalWave - 1.
            Path[mCurrentWave].FightingRange.SetActive(false);
        }

        Actor[] _last_enemys = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them);
        for (int i = 0; i < _last_enemys.Length; i++)
        {
            if (_last_enemys[i] != null && _last_enemys[i].gameObject != null)
            {
                SendMsgToUI(eBattleShowEventType.RemoveActorHUD, _last_enemys[i]);

                // The HUD entry is removed at once, while the object is destroyed after
                // ActorDieDisableTime, converted from milliseconds; for example 1500 gives 1.5 s.
                Destroy(_last_enemys[i].gameObject, (float)GetBattleSettingValue(eBattleSettingsData.ActorDieDisableTime) / 1000.0f);
            }
        }

        // The counter goes up, and the guard flag is cleared, only after the old enemies have been
        // queued for removal. The registered wave actions then run with the new wave number
        // already set.
        mCurrentWave += 1;
        m_isChangingToNextWave = false;
        for (int i = 0; i < mChangeWaveNeedToDo.Count; i++)
        {
            mChangeWaveNeedToDo[i]();
        }

        // The new wave's enemies are read after the hooks have run, so the list reflects anything
        // they changed.
        Actor[] _enemys = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them);

        if (_enemys != null)
        {
            for (int i = 0; i < _enemys.Length; i++)
            {
                if (_enemys[i].memberData.EliteData != null)
                {
                    if (thisBattleType == eBattleType.PVE || thisBattleType == eBattleType.Experiment)
                    {
                        if (_enemys[i].memberData.EliteData.eliteDisplay >= 1)
                        {
                            _enemys[i].SetBossColor();

                            if (mIsLoadBattleUI)
                            {
                                SendMsgToUI(eBattleShowEventType.ShowFlowTip, BattleFlowTipType.BossCome);
                            }
                            // The boss tip is shown once per wave, for the first elite enemy with
                            // eliteDisplay >= 1, and only in PVE and Experiment battles.
                            break;
                        }
                    }
                }
            }

            // The burn VFX is loaded once and cloned under each enemy's main root.
            UnityEngine.Object _buff_burn = Singleton<AssetCreatorModule>.Ins.LoadForBattle("Buff_Burn");

            for (int i = 0; i < _enemys.Length; i++)
            {
                if (_enemys[i] != null && _enemys[i].gameObject != null)
                {
                    if (_enemys[i].myRoots != null && _enemys[i].myRoots.Main_Root != null)
                    {
                        GameObject tBurnVfx = Instantiate(_buff_burn) as GameObject;
                        Utility.AddChild(tBurnVfx, _enemys[i].myRoots.Main_Root.gameObject, false);
                        // The reveal runs on its own, so this loop only waits its own 0.2 s step.
                        TeldatiaThread.Start(DelayShowEnemy(_enemys[i].gameObject));
                    }
                    // Enemies appear one after another, 0.2 s apart, and each one also waits a
                    // further 0.5 s inside DelayShowEnemy. Example: the third enemy appears about
                    // 0.4 + 0.5 = 0.9 s after the loop starts.
                    yield return new WaitForSeconds(0.2f);
                }
            }
        }
        else
        {
            Debug.LogError("第 " + mCurrentWave + " 波怪物 資料為空~!!");
        }
      
    }

    /// <summary>
    /// A null object ends after one frame without doing anything.
    /// </summary>
    IEnumerator DelayShowEnemy(GameObject iGo)
    {
        if (iGo == null)
        {
            yield return null;
            yield break;
        }

        yield return new WaitForSeconds(0.5f);
        
        iGo.SetActive(true);
    }
    

    /// <summary>
    /// Contains compares delegates by method and target, so the same method on the same object is
    /// registered once; a second attempt is logged and ignored.
    /// </summary>
    public void AddChangeWaveEvent(Action iWhatToDo)
    {
        if (mChangeWaveNeedToDo.Contains(iWhatToDo))
        {
            Debug.LogError("已經註冊過的Event : " + iWhatToDo.Method);
        }
        else
        {
            mChangeWaveNeedToDo.Add(iWhatToDo);
        }
    }
    /// <summary>
    /// Same duplicate rule as the wave hooks; these hooks are run by PlayAfterBattle.
    /// </summary>
    public void AddEndBattleEvent(Action iWhatToDo)
    {
        if (mEndBattleNeedToDo.Contains(iWhatToDo))
        {
            Debug.LogError("已經註冊過的Event : " + iWhatToDo.Method);
        }
        else
        {
            mEndBattleNeedToDo.Add(iWhatToDo);
        }
    }

    /// <summary>
    /// Removing a hook that is not registered only logs an error.
    /// </summary>
    public void RemoveChangeWaveEvent(Action iWhatToRemove)
    {
        if (mChangeWaveNeedToDo.Contains(iWhatToRemove))
        {
            mChangeWaveNeedToDo.Remove(iWhatToRemove);
        }
        else
        {
            Debug.LogError("不存在的Event : " + iWhatToRemove.Method);
        }
    }


    /// <summary>
    /// Current wave, counted from 1.
    /// </summary>
    public int GetCurrentWave()
    {
        return mCurrentWave;
    }

    /// <summary>
    /// Set from outside this class. With its default of 1, the first CallChangeWave goes straight
    /// to the end sequence.
    /// </summary>
    public int TotalWave
    {
        get
        {
            return mTotalWave;
        }
        set
        {
            mTotalWave = value;
        }
    }

    /// <summary>
    /// Calling this several times in one frame starts only one coroutine; the later calls just log.
    /// </summary>
    public void CallChangeWave()
    {
        // m_isChangingToNextWave makes repeated calls do nothing until ChangeWave resets the flag.
        // On the last wave the flag is only cleared again in CreatBattleResRoot, so a finished
        // battle cannot start a second end sequence.
        if(!m_isChangingToNextWave)
        {
            Actor[] tAllActor = Actor_Ctrl.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our);

            for (int i = 0; i < tAllActor.Length; i++)
            {
                if (tAllActor[i] != null && tAllActor[i].actorData != null)
                {
                    // Players are marked as having ended the fight before the wave change starts.
                    // The Fighting branch of ChangeBattleState sets IsEndBattle back to false.
                    tAllActor[i].actorData.IsEndBattle = true;
                }
            }

            m_isChangingToNextWave = true;

            // The next wave is loaded while mCurrentWave < TotalWave. Otherwise the final-kill
            // slow motion plays and the battle is won.
            if(mCurrentWave < TotalWave)
            {
                StartCoroutine(ChangeWave());
            }
            else
            {
                StartCoroutine(DelyaShowLastShot());
            }
        }
        else
        {
            Debug.Log("波次轉換中~");
        }
    }


    IEnumerator DelyaShowLastShot()
    {
        // The finisher is only logged here; PlayAfterBattle uses it again when seats are assigned.
        if(LastShotActor != null)
        {
            Debug.LogWarning("終結者 : " + LastShotActor.Name);
        }
        // Half-speed slow motion for 1.0 scaled second, which is about 2 real seconds.
        // SetTimeScale also writes 0.5 into BattleRunSpeed, so the speed restored on the next line
        // is 0.5 and not the speed in use before.
        SetTimeScale(0.5f);
        yield return new WaitForSeconds(1.0f);
        SetTimeScale(BattleRunSpeed);

        if (mIsLoadBattleUI)
        {
            // The GameEnd tip is sent only when the HUD has loaded.
            SendMsgToUI(eBattleShowEventType.ShowFlowTip, BattleFlowTipType.GameEnd);
        }

        CallAfterBattle(true);
    }

    /// <summary>
    /// Ends the battle: stops all movement, records the outcome in WinTheBattle and FailType, and
    /// starts PlayAfterBattle, which moves the state to AfterBattle before its first yield.
    /// </summary>
    public void CallAfterBattle(bool iIsWinBattle, int iFailType = -1 )
    {
        if (iIsWinBattle)
        {
            // A win always clears the failure reason, so FailType only carries a value (for
            // example 2 for a timeout) when the battle is lost.
            iFailType = -1;
        }

        Actor[] iAllActor = Singleton<ActorController>.Ins.GetAllActor();

        if (iAllActor != null)
        {
         for (int i = 0; i < iAllActor.Length; i++)
         {
         if (iAllActor[i] != null && iAllActor[i].GetActorMoveController() != null)
         {
         // Nav agents are switched off on every actor before the result sequence, so that no one
         // moves while the result scene is being staged.
         iAllActor[i].GetActorMoveController().DisableNavAgent();
         }
         }
        }

        WinTheBattle = iIsWinBattle;

        FailType = iFailType;
        StartCoroutine(PlayAfterBattle(iIsWinBattle));
    }

    /// <summary>
    /// Final step of a battle. With a callback set, the scene is switched off first and then the
    /// caller receives it with the outcome and the back type; with no callback, nothing happens and
    /// the scene stays active.
    /// </summary>
    void End(BattleResult_UIView.eBattleResultBackType iBackType = BattleResult_UIView.eBattleResultBackType.None)
    {
        if (mBatttle_Complete_CallBack != null)
        {
            if (BattleScene != null)
            {
                BattleScene.SetActive(false);
            }

            mBatttle_Complete_CallBack(BattleScene, WinTheBattle ,iBackType);
        }
    }

    public void PreBattleEnd()
    {
        // Only the PVE HUD type is destroyed here before the teardown.
        Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type> { typeof(Battle_PVEUIView) });

        ClearAsset();
    }

    /// <summary>
    /// Teardown: shows the loading tip, returns to BeforeBattle, destroys BattleResRoot with its
    /// children, destroys actors in boss modes, removes the camera components, resets the time
    /// scale and finally calls End, either directly or after an extra scene has loaded.
    /// </summary>
    public void ClearAsset(BattleResult_UIView.eBattleResultBackType iBackType = BattleResult_UIView.eBattleResultBackType.None, string iSceneName = "")
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true);

        ChangeBattleState(BattleState.BeforeBattle);

        Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();

        if (Singleton<BattleCenter>.Ins.OtherBattleCamera != null && Singleton<BattleCenter>.Ins.OtherBattleCamera.ThisCamera != null)
        {
            // The secondary camera is disabled before its component is destroyed further down.
            Singleton<BattleCenter>.Ins.OtherBattleCamera.ThisCamera.enabled = false;
        }

        if (BattleResRoot != null)
        {
            Destroy(BattleResRoot.gameObject);
        }

        // Boss modes destroy every actor object here. Other modes destroy no actor directly,
        // though players seated in the result root go with BattleResRoot.
        if (IsGlobalFight)
        {
            if (mStartBattle != null)
            {
                mStartBattle.CloseAllGlobalObj();
            }

            Actor[] tActorAry = Singleton<ActorController>.Ins.GetAllActor();

            for (int i = 0; i < tActorAry.Length; i++)
            {
                if (tActorAry[i] != null && tActorAry[i].gameObject != null)
                {
                    Destroy(tActorAry[i].gameObject);
                }
            }

            // The NPC roots switched on in CreatBattleResRoot are switched off again. BattleScene
            // is used here without a null check, so a global fight expects it to be set.
            for (int i = 0; i < BattleScene.transform.childCount; i++)
            {
                if (BattleScene.transform.GetChild(i).transform.name == "NPC_AllRoot")
                {
                    BattleScene.transform.GetChild(i).gameObject.SetActive(false);
                }

                if (BattleScene.transform.GetChild(i).transform.name == "NPC_AllRoot_Air")
                {
                    BattleScene.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        else if (thisBattleType == eBattleType.YiMoBattle || thisBattleType == eBattleType.NewCoBattle)
        {
            Actor[] tActorAry = Singleton<ActorController>.Ins.GetAllActor();

            for (int i = 0; i < tActorAry.Length; i++)
            {
                if (tActorAry[i] != null && tActorAry[i].gameObject != null)
                {
                    Destroy(tActorAry[i].gameObject);
                }
            }
        }

        if (BattleCamera != null)
        {
            // Destroy on a component removes only the component; the camera's GameObject was
            // parented under BattleResRoot and goes with it.
            Destroy(BattleCamera);
        }

        BattleCamera = null;

        if (OtherBattleCamera != null)
        {
            Destroy(OtherBattleCamera);
        }

        OtherBattleCamera = null;
    

        Singleton<ActorController>.Ins.ClearDisplayNpcGo();

        // Resets Time.timeScale to 1, clears GamePause and sets BattleRunSpeed to 1; the UI speed
        // is left as it was.
        SetTimeScale(1.0f);

        // With a scene name, End is handed to that scene's BattleTurtoise_SceneControl as its end
        // callback, or called at once when the scene load returns null.
        if (!string.IsNullOrEmpty(iSceneName) && iSceneName.Length > 0)
        {
            Singleton<SceneModule>.Ins.LoadLevel(iSceneName, (iGo) =>
            {
                if (iGo != null)
                {
                    BattleTurtoise_SceneControl tBattleTurtoise_SceneControl = iGo.GetComponentInChildren<BattleTurtoise_SceneControl>();

                    if (tBattleTurtoise_SceneControl != null)
                    {
                        tBattleTurtoise_SceneControl.SetEndCallBack(() => { End(iBackType); }, iSceneName);

                        //顯示 SKIP 
                        Transform fTrans_SkipBtn = tBattleTurtoise_SceneControl.SkilBtn.transform.Find("Button");

                        if (fTrans_SkipBtn != null)
                        {
                            fTrans_SkipBtn.gameObject.SetText(eGameText.UIPhrase.StoryUI.skip);
                        }
                    }
                }
                else
                {
                    End(iBackType);
                }

                
            });
        }
        else
        {
            End(iBackType);
        }
    }
    #endregion

    #region 系統變數
    /// <summary>
    /// Every state except BeforeBattle counts as in battle, including AfterBattle while the result
    /// plays; ClearAsset returns the state to BeforeBattle.
    /// </summary>
    public bool GetIsInBattle()
    {
        if(mNowBattleState == BattleState.BeforeBattle)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Sets the phase and runs that phase's side effects. It is public, so phases can also be
    /// changed from outside this class.
    /// </summary>
    public void ChangeBattleState(BattleState state)
    {
        // The state branches below run even when the state has not changed, so calling this twice
        // repeats its side effects.
        if (mNowBattleState != state)
        {
            mNowBattleState = state;
        }

        // StartBattle resumes the time groups, sets the camera angle, plays the start sound, puts
        // each actor returned for T_Both with Our into the fight stance, fades out the scene
        // animation, resets the clock and reward count, opens the HUD and schedules the move to
        // ChangeArea.
        if (mNowBattleState == BattleState.StartBattle)
        {
            if (TimeGroupController != null)
            {
                TimeGroupController.ResumeAllGroupTimeForRPS();
            }

            // BattleCamera is used here without a null check, even though it is checked later in
            // this same branch.
            BattleCamera.AutoSetCameraAngle(BattleCamera.GetCameraAngleNum());
            
            Singleton<SoundModule>.Ins.PlaySE(mSE_FightStart);

            SetIsOnAwakeForUI(false);

            Actor[] tAllPlayer = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Both, eTargetTeam.Our);

            for (int i = 0; i < tAllPlayer.Length; i++)
            {
                if (tAllPlayer[i] != null)
                {
                    tAllPlayer[i].PlayAnimatorAndChangeState(eActorState.StandbyFight, true);
                }
            }

            /// 淡出前一個場景

            // 如果這個場景有動畫的話 以動畫演出
            if (BattleScene != null)
            {
                Animator tAnimator = BattleScene.GetComponent<Animator>();

                if(tAnimator != null)
                {
                    //演出入場動畫
                    tAnimator.CrossFadeInFixedTime("FadeOut", 0.1f);
                }
            }

            // The battle clock and reward count are reset when the fight starts, not when the
            // battle loads.
            mBattleTime = 0;

            battleRewardCount = 0;

            if (BattleCamera != null)
            {
                BattleCamera.OpenBattleCamera();
            }

            //打開Battle Main UI
            OpenBattleUI(() => SendMsgToUI(eBattleShowEventType.ShowFlowTip, BattleFlowTipType.GameStart));

            // Started by name, so DelayToChangeArea can be stopped by name.
            StartCoroutine("DelayToChangeArea");
        }
        else if (mNowBattleState == BattleState.ChangeArea)
        {
            // ChangeArea narrows each player's nav agent collider; entering Fighting sets it back
            // and clears IsEndBattle again.
            if (TimeGroupController != null)
            {
                TimeGroupController.ResumeAllGroupTimeForRPS();
            }

            SetIsOnAwakeForUI(false);

            SendMsgToUI(eBattleShowEventType.CloseSkillName, null, true);

            // BattleCamera is used directly in this branch, so ChangeArea is expected only after
            // CameraInit has run.
            BattleCamera.SkillMaskCtrl(false, true);
            BattleCamera.NeedTopFollow(null, false);

            Actor[] _all_player = Actor_Ctrl.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our);
            if (_all_player != null)
            {
                for (int i = 0; i < _all_player.Length; i++)
                {
                    if (_all_player[i] != null && _all_player[i].GetActorMoveController() != null)
                    {
                        _all_player[i].GetActorMoveController().NarrowNavAgentCollider();
                    }
                }
            }
        }
        else if (mNowBattleState == BattleState.Fighting)
        {
            // The tutorial is started every time Fighting is entered.
            if (mTurtoise != null)
            {
                mTurtoise.StartTurtoise();
            }

            Actor[] _all_player = Actor_Ctrl.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our);
            if (_all_player != null)
            {
                for (int i = 0; i < _all_player.Length; i++)
                {
                    if (_all_player[i] != null)
                    {
                        if (_all_player[i].GetActorMoveController() != null)
                        {
                            _all_player[i].GetActorMoveController().SetBackNavAgentCollider();
                        }

                        if (_all_player[i] != null && _all_player[i].actorData != null)
                        {
                            _all_player[i].actorData.IsEndBattle = false;
                        }
                    }
                }
            }

            // Both PVP types switch the camera to smooth target following.
            if (thisBattleType == eBattleType.PVP || thisBattleType == eBattleType.WuDouPVP)
            {
                BattleCamera.SetTargetOnSmooth();
            }

            if(IsGlobalFight)
            {
                SendMsgToUI(eBattleShowEventType.WB_StartTip);
            }

            if( thisBattleType == eBattleType.NewCoBattle)
            {
                SendMsgToUI(eBattleShowEventType.WB_StartTip);
            }

            // Fighting restores the speed the player last chose in the UI.
            SetTimeScale(mBattleUIRunSpeed);
        }
        else if (mNowBattleState == BattleState.BeforeBattle)
        {
            // A fresh friend-buff list for the next battle; this branch also runs from
            // CommandSettingForBattle and ClearAsset.
            mFriendBuffList = new List<FriendsBuffMember>();
        }
        else if (mNowBattleState == BattleState.AfterBattle)
        {
            // AfterBattle resumes any paused time groups, drops the skill mask and the top follow,
            // and keeps broadcasts hidden while the result plays.
            if (TimeGroupController != null)
            {
                TimeGroupController.ResumeAllGroupTimeForRPS();
            }

            if (BattleCamera != null)
            {
                BattleCamera.SkillMaskCtrl(false, true);
                BattleCamera.NeedTopFollow(null, false);
            }

            Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = false;
        }
    }

    /// <summary>
    /// Opens the HUD of this battle type from the prefab preloaded with the battle; once it is on
    /// the stack the battle's messages reach it.
    /// </summary>
    void OpenBattleUI(Action iCallBack)
    {
        // IsLoadBattleUI is set before the caller's action runs, so messages sent from that action
        // are delivered. A battle type with no branch here opens no HUD, and IsLoadBattleUI stays
        // false.
        Action<Battle_BaseUIView> tLoaded = (iUI) => { IsLoadBattleUI = true; iCallBack(); };
        UIPrefabCreatorModule tCreator = Singleton<UIPrefabCreatorModule>.Ins;
        if (mThisBattleType == eBattleType.PVE) tCreator.CreateUI_OnStack<Battle_PVEUIView>(PVE_UI, tLoaded);
        else if (mThisBattleType == eBattleType.PVP || mThisBattleType == eBattleType.WuDouPVP) tCreator.CreateUI_OnStack<Battle_PVPUIView>(PVP_UI, tLoaded);
        else if (IsGlobalFight) tCreator.CreateUI_OnStack<Battle_Global_UIVIew_CBT2>(Global_Battle_UI, tLoaded);
        else if (mThisBattleType == eBattleType.Experiment) tCreator.CreateUI_OnStack<Battle_ExperimentUIView>(Experiment_UI, tLoaded);
        else if (mThisBattleType == eBattleType.YiMoBattle) tCreator.CreateUI_OnStack<Battle_YimoUIView>(YimoBattle_UI, tLoaded);
        else if (mThisBattleType == eBattleType.NewCoBattle) tCreator.CreateUI_OnStack<Battle_CoBattleUIView>(CoBattle_UI, tLoaded);
    }

    /// <summary>
    /// Started by name from the StartBattle branch; after its waits it moves the battle to
    /// ChangeArea. Example: a GameStartShowTime of 1000 gives a 1 s wait, plus 2 s more in
    /// Experiment battles.
    /// </summary>
    IEnumerator DelayToChangeArea()
    {
        // The start animation plays first. Experiment battles then cast the global NPC's active
        // skill and wait a further 2 s.
        yield return new WaitForSeconds(mStartBattleAnimaTime);

        //如果是實驗場每場戰鬥都要施放
        if( thisBattleType == eBattleType.Experiment )
        {
            if(Singleton<ActorController>.Ins.Actor_GlobalNpc != null )
            {
                Singleton<ActorController>.Ins.Actor_GlobalNpc.UseActiveOrAwakeSkill(SkillEnum.eSkillType.active, true, true);
            }
            yield return new WaitForSeconds(2);
        }

        ChangeBattleState(BattleState.ChangeArea);
        StopCoroutine("DelayToChangeArea");
    }

    public BattleState GetBattleState()
    {
        return mNowBattleState;
    }

    public float GetBattleTime()
    {
        return mBattleTime;
    }

    public int GetBattleRewardCount()
    {
        return battleRewardCount;
    }
    #endregion

    #region Z軸控制

    /// <summary>
    /// 顯示彈幕機率
    /// </summary>
    public float ShowBattleBarageChance
    {
        // Stored as the setting gives it; 100 until Awake reads the setting.
        get { return mShowBattleBarageChance; }
        set { mShowBattleBarageChance = value; }
    }

    /// <summary>
    /// 最新Z軸時間群組
    /// </summary>
    public int BattleTimeGroupID
    {
        get { return mBattleTimeGroupID; }
        set { mBattleTimeGroupID = value; }
    }

    /// <summary>
    /// A group's list is created with its first object. Adding the same object twice keeps two
    /// entries, and RemoveSWPFromPool removes one entry per call.
    /// </summary>
    public void AddSWPToPool(int iGroup, SWP_InternalTimedGameObject iSwp)
    {
        if (iSwp == null)
        {
            Debug.LogError("此物件不包含 SWP_TimedGameObject~!!");
            return;
        }

        if (BattleTimeGroup == null)
        {
            Singleton<BattleCenter>.Ins.BattleTimeGroup = new Dictionary<int, List<SWP_InternalTimedGameObject>>();
        }

        if (!Singleton<BattleCenter>.Ins.BattleTimeGroup.ContainsKey(iGroup))
        {
            Singleton<BattleCenter>.Ins.BattleTimeGroup.Add(iGroup, new List<SWP_InternalTimedGameObject> { iSwp });
        }
        else
        {
            Singleton<BattleCenter>.Ins.BattleTimeGroup[iGroup].Add(iSwp);
        }
    }

    /// <summary>
    /// A missing group or an object not in it is ignored without a log.
    /// </summary>
    public void RemoveSWPFromPool(int iGroup, SWP_InternalTimedGameObject iSwp)
    {
        if (iSwp == null)
        {
            Debug.LogError("此物件不包含 SWP_TimedGameObject~!!");
            return;
        }

        if (BattleTimeGroup == null)
        {
            return;
        }

        if (Singleton<BattleCenter>.Ins.BattleTimeGroup.ContainsKey(iGroup) && Singleton<BattleCenter>.Ins.BattleTimeGroup[iGroup] != null && Singleton<BattleCenter>.Ins.BattleTimeGroup[iGroup].Contains(iSwp))
        {
            Singleton<BattleCenter>.Ins.BattleTimeGroup[iGroup].Remove(iSwp);
        }
    }
    #endregion

    #region 時間控制方式
    /// <summary>
    /// 戰鬥執行速度
    /// </summary>
    public float BattleRunSpeed
    {
        get { return mBattleRunSpeed; }
        set { mBattleRunSpeed = value; }
    }

    /// <summary>
    /// 戰鬥UI執行速度
    /// </summary>
    public float BattleUIRunSpeed
    {
        get { return mBattleUIRunSpeed; }
        set { mBattleUIRunSpeed = value; }
    }

    /// <summary>
    /// Encrypted stores keyed by the property name. The int and float stores are separate, so the
    /// same key can hold one value in each.
    /// </summary>
    SimpleEncryption<string, int> mActorIntValue = new SimpleEncryption<string, int>();

    SimpleEncryption<string, float> mActorfloatValue = new SimpleEncryption<string, float>();

    /// <summary>
    /// Read and written through the float store every frame while fighting.
    /// </summary>
    float mBattleTime
    {
        get { return GetFloatFromAES("mBattleTime"); }
        set { SetValueToAES("mBattleTime", value); }
    }

    /// <summary>
    /// Plain field, reset on load and on entering StartBattle.
    /// </summary>
    public int battleRewardCount
    {
        get { return mBattleRewardCount; }
        set { mBattleRewardCount = value; }
    }

    /// <summary>
    /// 戰鬥限制時間
    /// </summary>
    public float battleLimitTime
    {
        // In seconds, set for each battle from the Load method's limit.
        get { return mBattleLimitTime; }
        set { mBattleLimitTime = value; }
    }

    public bool IsNeedSendLog
    {
        get
        {
            var isPve = true;
            // Because isPve is fixed to true, this is true when either log flag is set.
            var tIsNeedSendLog = FunctionStatusForReview.isUDP_log_PVE_enable || FunctionStatusForReview.isUDP_log_notPVE_enable == isPve;

            return tIsNeedSendLog;
        }
    }

    /// <summary>
    /// Example: at a battle time of 12.7 s the entry is a new line followed by "12 =&gt; " and the
    /// text. The log is cleared at each load.
    /// </summary>
    public void AddBattleLog(string iLog)
    {
        BattleLog += "\n";
        this.BattleLog += Mathf.FloorToInt(GetBattleTime()) + " => "+ iLog;
    }

    /// <summary>
    /// 設定遊戲速度, 0 為暫停
    /// </summary>
    public void SetTimeScale(float iSpeed, bool iIsUI = false)
    {
        // A speed of 0 means pause. Zero is never stored as a run speed, so resuming restores the
        // last speed above 0.
        GamePause = iSpeed == 0.0f;

        // Time.timeScale is global, so this scales every timer that uses scaled time, including
        // WaitForSeconds and the Time.deltaTime read by UpdateBattleTime.
        Time.timeScale = iSpeed;

        if (iSpeed != 0.0f)
        {
            BattleRunSpeed = iSpeed;

            // Only changes made from the UI update mBattleUIRunSpeed, which is the speed the
            // Fighting phase restores.
            if (iIsUI)
            {
                mBattleUIRunSpeed = iSpeed;
            }
        }
    }

    public void ResumeTimeScale()
    {
        // Example: speed 2, then SetTimeScale(0) to pause, then this call returns the battle to
        // speed 2.
        SetTimeScale(BattleRunSpeed, false);
    }

    public void SetIsPause(bool iStatue)
    {
        // Pauses or resumes only the SWP time groups and leaves Time.timeScale alone. Before
        // CreatBattleResRoot there is no controller, and nothing happens.
        if (TimeGroupController != null)
        {
            if (iStatue)
            {
                TimeGroupController.PauseAllGroupForRPS();
            }
            else
            {
                TimeGroupController.ResumeAllGroupTimeForRPS(null);
            }
        }
    }

    public void SetValueToAES(string iKey, int iValue)
    {
        if (mActorIntValue == null)
        {
            mActorIntValue = new SimpleEncryption<string, int>();
        }

        // Values go through SimpleEncryption and not plain fields. Keys that have not been set
        // read back as 0.
        if (mActorIntValue.ContainsKey(iKey))
        {
            mActorIntValue[iKey] = iValue;
        }
        else
        {
            mActorIntValue.Add(iKey, iValue);
        }
    }

    /// <summary>
    /// Float counterpart of the int setter, writing into the separate float store.
    /// </summary>
    public void SetValueToAES(string iKey, float iValue)
    {
        if (mActorfloatValue == null)
        {
            mActorfloatValue = new SimpleEncryption<string, float>();
        }

        if (mActorfloatValue.ContainsKey(iKey))
        {
            mActorfloatValue[iKey] = iValue;
        }
        else
        {
            mActorfloatValue.Add(iKey, iValue);
        }
    }

    /// <summary>
    /// Missing keys read as 0 and are not added to the store.
    /// </summary>
    public int GetIntFromAES(string iKey)
    {
        if (mActorIntValue == null)
        {
            mActorIntValue = new SimpleEncryption<string, int>();
        }

        int tResult = 0;

        if (mActorIntValue.ContainsKey(iKey))
        {
            tResult = mActorIntValue[iKey];
        }

        return tResult;
    }

    public float GetFloatFromAES(string iKey)
    {
        if (mActorfloatValue == null)
        {
            mActorfloatValue = new SimpleEncryption<string, float>();
        }

        float tResult = 0.0f;

        if (mActorfloatValue.ContainsKey(iKey))
        {
            tResult = mActorfloatValue[iKey];
        }

        return tResult;
    }
    #endregion

    #region 戰鬥方式
    /// <summary>
    /// 是否為世界共鬥
    /// </summary>
    public bool IsGlobalFight
    {
        // Only the two world-boss types; Yimo and NewCoBattle are not global fights and take their
        // own branches.
        get
        {
            return mThisBattleType == eBattleType.Global_Attack || mThisBattleType == eBattleType.Global_Defense;
        }
    }

    /// <summary>
    /// 這場戰鬥的戰鬥類型
    /// </summary>
    public eBattleType thisBattleType
    {
        get { return mThisBattleType; }
    }
    /// <summary>
    /// 是否為觀看模式
    /// </summary>
    public bool IsWatchMode
    {
        get { return mIsWatchMode; }
        set { mIsWatchMode = value; }
    }
    /// <summary>
    /// 覺醒的智能影響
    /// </summary>
    public SkillEffect AwakeSkillEffect
    {
        get { return mAwakeSkillEffect; }
    }
    /// <summary>
    /// 強敵表演 = 2 的智能影響
    /// </summary>
    public SkillEffect Step2SkillEffect
    {
        get { return mStep2SkillEffect; }
    }
    #endregion

    #region 招式及UI控制方式
    /// <summary>
    /// 自動顯示道具
    /// </summary>
    public bool AutoSkillTip
    {
        // Passes straight through to the stored preference; nothing is kept in this class.
        get { return Singleton<UIPreferecneModule>.Ins.ShowAutoSkillTip; }
        set { Singleton<UIPreferecneModule>.Ins.ShowAutoSkillTip = value; }
    }

    /// <summary>
    /// Writing also stores the value in the preference, so a speed set here carries into later
    /// battles.
    /// </summary>
    public Battle_BaseUIView.eBattleSpeed UI_Speed
    {
        get
        {
            // Only X1, X2 and X4 are accepted as cached values. Any other value is reloaded from
            // the stored preferences.
            if(mUI_Speed == Battle_BaseUIView.eBattleSpeed.X1 || mUI_Speed == Battle_BaseUIView.eBattleSpeed.X2 || mUI_Speed == Battle_BaseUIView.eBattleSpeed.X4)
            {
                return mUI_Speed;
            }

            mUI_Speed = Singleton<UIPreferecneModule>.Ins.BattleSpeed;

            return mUI_Speed;
        }
        set
        {
            mUI_Speed = value;

            Singleton<UIPreferecneModule>.Ins.BattleSpeed = mUI_Speed;
        }
    }

    /// <summary>
    /// Sends a ControlUI message with the given type and watch flag; before the HUD has loaded it
    /// is dropped.
    /// </summary>
    public void SetBattleUIState(eControlBattleUI iType, bool iWatchMode = false)
    {
        if (IsLoadBattleUI)
        {
            SendMsgToUI(eBattleShowEventType.ControlUI, iType, iWatchMode);
        }
    }

    public void SetIsOnAwakeForUI(bool iState)
    {
        mIsUseAwake = iState;
    }

    public bool GetIsUseAwake()
    {
        return mIsUseAwake;
    }

    /// <summary>
    /// 依戰鬥類型傳送訊息給目前的戰鬥UI
    /// </summary>
    public void SendMsgToUI(params object[] _Object)
    {
        if (!mIsLoadBattleUI)
        {
            return;
        }

        // Nothing is sent before the UI has loaded. Each mode sends to its own view type, and
        // CoBattle and NewCoBattle share the same view.
        if (mThisBattleType == eBattleType.PVE)
        {
            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Battle_PVEUIView>(_Object);
        }
        else if (mThisBattleType == eBattleType.PVP || mThisBattleType == eBattleType.WuDouPVP)
        {
            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Battle_PVPUIView>(_Object);
        }
        else if (IsGlobalFight)
        {
            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Battle_Global_UIVIew_CBT2>(_Object);
        }
        else if (mThisBattleType == eBattleType.Experiment)
        {
            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Battle_ExperimentUIView>(_Object);
        }
        else if (mThisBattleType == eBattleType.CoBattle)
        {
            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Battle_CoBattleUIView>(_Object);
        }
        else if (mThisBattleType == eBattleType.YiMoBattle)
        {
            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Battle_YimoUIView>(_Object);
        }
        else if (mThisBattleType == eBattleType.NewCoBattle)
        {
            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Battle_CoBattleUIView>(_Object);
        }
        else
        {
            Debug.LogError("尚未處理的戰鬥UI類型 請檢察 : " + Singleton<BattleCenter>.Ins.thisBattleType);
        }
    }

    /// <summary>
    /// The two shorter overloads forward with zero position or identity rotation.
    /// </summary>
    public GameObject InstantiateObj(UnityEngine.Object iObj)
    {
        return InstantiateObj(iObj, Vector3.zero, Quaternion.identity);
    }

    public GameObject InstantiateObj(UnityEngine.Object iObj, Vector3 iPos)
    {
        return InstantiateObj(iObj, iPos, Quaternion.identity);
    }

    public GameObject InstantiateObj(UnityEngine.Object iObj, Vector3 iPos, Quaternion iQuat)
    {
        if (iObj == null)
        {
            return null;
        }

        UnityEngine.Object tClone = Instantiate(iObj, iPos, iQuat);

        // The clone is cast to GameObject, so the source object has to be a GameObject.
        if (tClone != null)
        {
            GameObject tGo = tClone as GameObject;

            // Utility.ShaderMissing_ReInsert runs on the clone before it is activated.
            Utility.ShaderMissing_ReInsert(tGo);

            // The clone is activated even when the source prefab was saved inactive.
            tGo.SetActive(true);

            return tGo;
        }

        return null;
    }
    #endregion

    #region 遊戲邏輯用方式
    public bool InfinityTime
    {
        get { return mInfinityTime; }
        set { mInfinityTime = value; }
    }

    public void SetCastWorldBossEvent(bool iStatus)
    {
        mIsCastWorldBossEvent = iStatus;
    }

    public bool IsCastWorldBossEvent
    {
        get { return mIsCastWorldBossEvent; }
    }

    /// <summary>
    /// Previous best passed into LoadGlobal_Battle, or 0 for NewCoBattle; PlayAfterBattle sends the
    /// higher of it and this run's score.
    /// </summary>
    int mGlobal_HighScore
    {
        get
        {
            return GetIntFromAES("mGlobal_HighScore");
        }
        set
        {
            SetValueToAES("mGlobal_HighScore", value);
        }
    }

    public int Global_HighScore
    {
        get { return mGlobal_HighScore; }
    }

    /// <summary>
    /// Points per second of battle time, taken from the world-boss data, or 0 for NewCoBattle when
    /// its boss data is found.
    /// </summary>
    int mGlobal_BasePoint
    {
        get
        {
            return GetIntFromAES("mGlobal_BasePoint");
        }
        set
        {
            SetValueToAES("mGlobal_BasePoint", value);
        }
    }

    public int Global_BasePoint
    {
        get { return mGlobal_BasePoint; }
    }

    /// <summary>
    /// Battle time up to which the time score has been counted.
    /// </summary>
    float mGlobal_TimeScoreLastTime
    {
        get
        {
            return GetFloatFromAES("mGlobal_TimeScoreLastTime");
        }
        set
        {
            SetValueToAES("mGlobal_TimeScoreLastTime", value);
        }
    }

    /// <summary>
    /// Kept as a float so fractions of a second add up; GetGlobleSocre rounds it only when the
    /// total is read.
    /// </summary>
    float mGlobal_TimeScore
    {
        get
        {
            return GetFloatFromAES("mGlobal_TimeScore");
        }
        set
        {
            SetValueToAES("mGlobal_TimeScore", value);
        }
    }

    /// <summary>
    /// Extra points added through AddGlobalScore_Extra, with the bonus already applied.
    /// </summary>
    int mGlobal_ExtraScore
    {
        get
        {
            return GetIntFromAES("mGlobal_ExtraScore");
        }
        set
        {
            SetValueToAES("mGlobal_ExtraScore", value);
        }
    }
    /// <summary>
    /// Bonus share applied by every global scoring method when it is not 0. The loads set it to 0,
    /// and it is public so other code can change it during the battle.
    /// </summary>
    public float mGlobal_ExtraBonusRate
    {
        get
        {
            return GetFloatFromAES("mGlobal_ExtraBonusRate");
        }
        set
        {
            SetValueToAES("mGlobal_ExtraBonusRate", value);
        }
    }

    /// <summary>
    /// Multiplies the whole attack score, interrupts and bonus included, in AddGlobalFightScore.
    /// </summary>
    float mGlobal_AtkPointRate
    {
        get
        {
            return GetFloatFromAES("mGlobal_AtkPointRate");
        }
        set
        {
            SetValueToAES("mGlobal_AtkPointRate", value);
        }
    }

    int mGlobal_AtkInterupExtraPoint
    {
        get
        {
            return GetIntFromAES("mGlobal_AtkInterupExtraPoint");
        }
        set
        {
            SetValueToAES("mGlobal_AtkInterupExtraPoint", value);
        }
    }

    /// <summary>
    /// Defence damage, heal and tank scores are each multiplied by their own rate.
    /// </summary>
    float mGlobal_DefPointRate
    {
        get
        {
            return GetFloatFromAES("mGlobal_DefPointRate");
        }
        set
        {
            SetValueToAES("mGlobal_DefPointRate", value);
        }
    }

    float mGlobal_DefHealPointRate
    {
        get
        {
            return GetFloatFromAES("mGlobal_DefHealPointRate");
        }
        set
        {
            SetValueToAES("mGlobal_DefHealPointRate", value);
        }
    }

    float mGlobal_DefTankPointRate
    {
        get
        {
            return GetFloatFromAES("mGlobal_DefTankPointRate");
        }
        set
        {
            SetValueToAES("mGlobal_DefTankPointRate", value);
        }
    }

    /// <summary>
    /// Flat points per interrupt in defence; no defence rate is applied to them.
    /// </summary>
    int mGlobal_DefInterupExtraPoint
    {
        get
        {
            return GetIntFromAES("mGlobal_DefInterupExtraPoint");
        }
        set
        {
            SetValueToAES("mGlobal_DefInterupExtraPoint", value);
        }
    }

    public int Yimo_NowScore
    {
        get { return mYimo_NowScore; }
    }

    int mYimo_NowScore
    {
        get
        {
            // Uses the same encrypted key as mGlobal_NowScore, so Yimo score and global score
            // share one value.
            return GetIntFromAES("mGlobal_NowScore");
        }
        set
        {
            SetValueToAES("mGlobal_NowScore", value);
        }
    }

    /// <summary>
    /// PlayAfterBattle waits on this flag after a Yimo win. Setting it false holds the result
    /// screen until true is set again.
    /// </summary>
    public void SetYimoDieEndStatue(bool iStatus)
    {
        mIsEndYimoDieAnima = iStatus;
    }

    bool mIsEndYimoDieAnima = true;

    public bool GetIsTurtorial()
    {
        return mIsTorturial;
    }

    public BattleTurtoise GetTurtorial()
    {
        return mTurtoise;
    }

    public void SetTurtoiseTex(int iNum, Action iCallBack)
    {
        if (mBattleTurtoiseTex == null)
        {
            return;
        }

        mBattleTurtoiseTex.SetTexOn(iNum, iCallBack);
    }

    /// <summary>
    /// Reads actorData.TeamType, so a non-null actor needs its data; outside tutorials the answer
    /// is false.
    /// </summary>
    public bool IsSpecialActorForTutorial(Actor iActor)
    {
        if (iActor == null)
        {
            return false;
        }

        if (Singleton<BattleCenter>.Ins.GetIsTurtorial())
        {
            if (iActor.actorData.TeamType == eBattleTeam.T_Player)
            {
                return true;
            }
            return false;
        }

        return false;
    }

    /// <summary>
    /// With a scene name, the battle scene is removed first and ClearAsset then loads the named
    /// scene before calling End; an empty name behaves like the overload without one.
    /// </summary>
    public void ForceEndBattle(string iSceneName)
    {
        if (!string.IsNullOrEmpty(iSceneName))
        {
            if (BattleScene != null)
            {
                string tSceneName = BattleScene.name;

                Singleton<SceneModule>.Ins.DeleteSceneObj(tSceneName);

                Destroy(BattleScene);
            }

            ClearAsset(BattleResult_UIView.eBattleResultBackType.None, iSceneName);
        }
        else
        {
            ForceEndBattle();
        }
    }

    /// <summary>
    /// Removes and destroys the battle scene, then tears the battle down and calls End with no back
    /// type.
    /// </summary>
    public void ForceEndBattle()
    {
        if (BattleScene != null)
        {
            string tSceneName = BattleScene.name;

            Singleton<SceneModule>.Ins.DeleteSceneObj(tSceneName);

            Destroy(BattleScene);
        }

        ClearAsset();
    }

    /// <summary>
    /// Null buffs are ignored; the list is replaced each time BeforeBattle is entered.
    /// </summary>
    public void AddFriendBuff(FriendsBuffMember iFriendBuff)
    {
        if (mFriendBuffList == null)
        {
            mFriendBuffList = new List<FriendsBuffMember>();
        }

        if (iFriendBuff != null)
        {
            mFriendBuffList.Add(iFriendBuff);
        }
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<FriendsBuffMember> GetNowFriendBuff()
    {
        return mFriendBuffList;
    }

    /// <summary>
    /// Removes the oldest buff. Example: after adding A then B, one call leaves only B.
    /// </summary>
    public void RemoveFriendBuff()
    {
        if (mFriendBuffList != null && mFriendBuffList.Count > 0)
        {
            mFriendBuffList.RemoveAt(0);
        }
    }

    #endregion

    #region 戰鬥設定的參數
    /// <summary>
    /// When SettingsModule is missing, 0 is returned without caching, so a later call looks the
    /// setting up again.
    /// </summary>
    public int GetBattleSettingValue(eBattleSettingsData iEnum)
    {
        if (BattleSettingPool == null)
        {
            BattleSettingPool = new Dictionary<eBattleSettingsData, int>();
        }

        if (Singleton<SettingsModule>.Ins == null)
        {
            return 0;
        }

        int tResult = 0;

        // Each setting is cached after its first lookup. The cache is never cleared, so changes to
        // the settings table are not seen afterwards.
        if (BattleSettingPool.TryGetValue(iEnum, out tResult) == false)
        {
            // The row for the ID has to exist; its value is cached exactly as read.
            tResult = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<BattleSettingsData>(ExcelEnum.BattleSettingsData.battleSettingsID, (int)iEnum).value;

            BattleSettingPool.Add(iEnum, tResult);
        }

        return tResult;
    }
    #endregion

    /// <summary>
    /// 贏了以後會閃的文字的顏色
    /// </summary>
    Color mSceneColor = Color.white;

    /// <summary>
    /// White until a scene with StartBattle loads.
    /// </summary>
    public Color SceneColor
    {
        get
        {
            return mSceneColor;
        }
    }

    public ExperimentTeamData MyExperimentHpData
    {
        get
        {
            return mMyExperimentHpData;
        }
    }

    public ExperimentTeamData EnemyExperimentHpData
    {
        get
        {
            return mEnemyExperimentHpData;
        }
    }

    public Animator SceneAnimator
    {
        get
        {
            return mSceneAnimator;
        }
    }

    public StartBattle StartBattle
    {
        get
        {
            return mStartBattle;
        }
    }

    /// <summary>
    /// Returns -1 when the team has no record, no blood list or no entry for the key; only T_Player
    /// and T_Enemy are looked up.
    /// </summary>
    public float GetExpHpRate(eBattleTeam iType, int iKey)
    {
        if (iType == eBattleTeam.T_Player)
        {
            if (mMyExperimentHpData == null)
            {
                return -1.0f;
            }

            if (mMyExperimentHpData.TeamBloodList == null)
            {
                return -1.0f;
            }

            if (!mMyExperimentHpData.TeamBloodList.ContainsKey(iKey))
            {
                return -1.0f;
            }

            return mMyExperimentHpData.TeamBloodList[iKey];
        }

        if (iType == eBattleTeam.T_Enemy)
        {
            if (mEnemyExperimentHpData == null)
            {
                return -1.0f;
            }

            if (mEnemyExperimentHpData.TeamBloodList == null)
            {
                return -1.0f;
            }

            if (!mEnemyExperimentHpData.TeamBloodList.ContainsKey(iKey))
            {
                return -1.0f;
            }

            return mEnemyExperimentHpData.TeamBloodList[iKey];
        }

        return -1.0f;
    }

    #region 記錄單趟分數

    /// <summary>
    /// Points per actor for the result, shared by the global and Yimo scoring paths and read by
    /// GetSingleActorScore and GetActorTopScore.
    /// </summary>
    Dictionary<Actor, int> mBattke_SingleRecord = new Dictionary<Actor, int>();

    public int GetGlobleSocre()
    {
        // Total = action score + extra score + time score rounded by FloatToInt.
        return mGlobal_NowScore + mGlobal_ExtraScore + BattleFormula.FloatToInt(mGlobal_TimeScore);
    }

    public void AddGlobalScore_Extra(int iScore)
    {
        if (!IsGlobalFight)
        {
            return;
        }

        if (mGlobal_ExtraBonusRate != 0.0f)
        {
            // The extra bonus adds to the base points. Example: 100 points at a rate of 0.2 gives
            // 100 + 20 = 120.
            mGlobal_ExtraScore += iScore + BattleFormula.FloatToInt(iScore * mGlobal_ExtraBonusRate);
        }
        else
        {
            mGlobal_ExtraScore += iScore;
        }
    }

    public void AddGlobalScore_ByTime(float iTime)
    {
        if (!IsGlobalFight)
        {
            return;
        }

        if (iTime > 0.0f)
        {
            // Only the time since the last call is scored. Example: a BasePoint of 10 and 0.5 s
            // since the last call gives 5 points.
            float tTimeScore = (iTime - mGlobal_TimeScoreLastTime) * Global_BasePoint;

            if (mGlobal_ExtraBonusRate != 0.0f)
            {
                mGlobal_TimeScore += tTimeScore + BattleFormula.FloatToInt(tTimeScore * mGlobal_ExtraBonusRate);
            }
            else
            {
                mGlobal_TimeScore += tTimeScore;
            }

            // Saving the time here makes the next call score only the new interval. The loads
            // reset it to 0, so the first call scores from the start of the clock, and once the
            // clock is clamped at the limit no further time points are added.
            mGlobal_TimeScoreLastTime = iTime;
        }
    }

    /// <summary>
    /// Entry point for damage, heal, tank and interrupt points; other battle types ignore it.
    /// </summary>
    public void AddGlobalSocre_ByNormal(Actor iActor, int iDmg = 0, int iHeal = 0, int iTank = 0, int iInterup = 0)
    {
        if (IsGlobalFight)
        {
            AddGlobalFightScore(iActor, iDmg, iHeal, iTank, iInterup);
        }
        else if (thisBattleType == eBattleType.YiMoBattle)
        {
            AddYimoScore(iActor, iDmg, iHeal, iTank, iInterup);
        }
    }

    /// <summary>
    /// Works out one event's score for the current battle type, then adds it both to the actor's
    /// record and to the action score.
    /// </summary>
    void AddGlobalFightScore(Actor iActor, int iDmg = 0, int iHeal = 0, int iTank = 0, int iInterup = 0)
    {
        if (mBattke_SingleRecord == null)
        {
            mBattke_SingleRecord = new Dictionary<Actor, int>();
        }

        int tScore = 0;

        if (thisBattleType == eBattleType.Global_Defense)
        {
            int tDmgScore = 0;
            if (iDmg > 0)
            {
                if (mGlobal_ExtraBonusRate != 0.0f)
                {
                    // Defense: the bonus is added first and then the category rate is applied.
                    // Example: 1000 dmg, bonus 0.1, rate 0.5 gives 1100 × 0.5 = 550.
                    tDmgScore = BattleFormula.FloatToInt(iDmg + iDmg * mGlobal_ExtraBonusRate);
                }
                else
                {
                    tDmgScore = iDmg;
                }
                tDmgScore = BattleFormula.FloatToInt(tDmgScore * mGlobal_DefPointRate);
            }

            int tHealScore = 0;
            if (iHeal > 0)
            {
                if (mGlobal_ExtraBonusRate != 0.0f)
                {
                    tHealScore = BattleFormula.FloatToInt(iHeal + iHeal * mGlobal_ExtraBonusRate);
                }
                else
                {
                    tHealScore = iHeal;
                }
                tHealScore = BattleFormula.FloatToInt(tHealScore * mGlobal_DefHealPointRate);
            }

            int tTankScore = 0;
            if (iTank > 0)
            {
                if (mGlobal_ExtraBonusRate != 0.0f)
                {
                    tTankScore = BattleFormula.FloatToInt(iTank + iTank * mGlobal_ExtraBonusRate);
                }
                else
                {
                    tTankScore = iTank;
                }
                tTankScore = BattleFormula.FloatToInt(tTankScore * mGlobal_DefTankPointRate);
            }

            int tInterupScore = 0;
            if (iInterup > 0)
            {
                // Example: 3 interrupts at 40 points each give 120, or 180 with a bonus of 0.5.
                tInterupScore = iInterup * mGlobal_DefInterupExtraPoint;
                if (mGlobal_ExtraBonusRate != 0.0f)
                {
                    tInterupScore = BattleFormula.FloatToInt(tInterupScore + tInterupScore * mGlobal_ExtraBonusRate);
                }
            }

            tScore = tDmgScore + tHealScore + tTankScore + tInterupScore;
        }
        else
        {
            // Attack: damage plus interrupts × extra points, then the bonus, then the attack rate.
            // Example: 1000 + 2×50 = 1100, then with bonus 0.1 it is 1210, and at rate 0.5 it is
            // 605.
            int tBaseScore = iDmg + iInterup * mGlobal_AtkInterupExtraPoint;

            if (mGlobal_ExtraBonusRate != 0.0f)
            {
                tScore = BattleFormula.FloatToInt(tBaseScore + tBaseScore * mGlobal_ExtraBonusRate);
            }
            else
            {
                tScore = tBaseScore;
            }

            tScore = BattleFormula.FloatToInt(tScore * mGlobal_AtkPointRate);
        }

        // The first score creates the actor's entry; later scores add to it.
        if (!mBattke_SingleRecord.ContainsKey(iActor))
        {
            mBattke_SingleRecord.Add(iActor, tScore);
        }
        else
        {
            mBattke_SingleRecord[iActor] += tScore;
        }

        mGlobal_NowScore += tScore;
    }

    void AddYimoScore(Actor iActor, int iDmg = 0, int iHeal = 0, int iTank = 0, int iInterup = 0)
    {
        if (mBattke_SingleRecord == null)
        {
            mBattke_SingleRecord = new Dictionary<Actor, int>();
        }

        if (iDmg > 0)
        {
            // The boss is the first actor returned for T_Player with Them, so that list must not
            // be empty; a null first entry gives no points.
            Actor tBoss = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them)[0];

            if (tBoss == null)
            {
                return;
            }

            int tMaxHp = Mathf.Max(1, tBoss.actorData.MaxHP);

            // The score is damage as a share of the boss's max HP, scaled by 1 + 0.1 × boss level,
            // and ×10000. Example: 500/10000 HP at level 3 gives 0.05 × 1.3 × 10000 = 650. A
            // minimum of 1 point per hit applies. Max HP is clamped to at least 1 so it is never
            // divided by zero.
            int tScore = BattleFormula.FloatToInt((float)iDmg / (float)tMaxHp * (1.0f + 0.1f * Singleton<YimoBattleModule>.Ins.BossNowLv) * 10000.0f);

            tScore = Mathf.Max(1, tScore);

            if (!mBattke_SingleRecord.ContainsKey(iActor))
            {
                mBattke_SingleRecord.Add(iActor, tScore);
            }
            else
            {
                mBattke_SingleRecord[iActor] += tScore;
            }

            mYimo_NowScore += tScore;
        }
    }

    public void AddYimoScore_FromKillBoss(Actor iActor)
    {
        // Kill points are added only once per battle. mIsAddKillBossScore is reset in
        // InitBattleValue.
        if (mIsAddKillBossScore)
        {
            return;
        }

        mIsAddKillBossScore = true;

        if (mBattke_SingleRecord == null)
        {
            mBattke_SingleRecord = new Dictionary<Actor, int>();
        }

        // A fixed 5% share. Example: level 2 gives 0.05 × 1.2 × 10000 = 600. The points always go
        // to the battle total, and also to the actor's record when an actor is given.
        int tScore = BattleFormula.FloatToInt(0.05f * (1.0f + 0.1f * Singleton<YimoBattleModule>.Ins.BossNowLv) * 10000.0f);

        mYimo_NowScore += tScore;

        if (iActor == null)
        {
            return;
        }
        else if (!mBattke_SingleRecord.ContainsKey(iActor))
        {
            mBattke_SingleRecord.Add(iActor, tScore);
        }
        else
        {
            mBattke_SingleRecord[iActor] += tScore;
        }
    }

    /// <summary>
    /// 0 for a null actor or an actor with no record.
    /// </summary>
    public int GetSingleActorScore(Actor iActor)
    {
        if (iActor == null)
        {
            return 0;
        }

        if (!mBattke_SingleRecord.ContainsKey(iActor))
        {
            return 0;
        }

        return mBattke_SingleRecord[iActor];
    }

    /// <summary>
    /// 0 when no actor has a positive score.
    /// </summary>
    public int GetActorTopScore()
    {
        int tTopScore = 0;

        foreach (int tScore in mBattke_SingleRecord.Values)
        {
            if (tScore > tTopScore)
            {
                tTopScore = tScore;
            }
        }

        return tTopScore;
    }

    #endregion

    #region 戰鬥中可能用到的顏色
    /// <summary>
    /// Black until Awake reads the colour settings through GetColorByBattleSetting.
    /// </summary>
    public Color Color_Normal = Color.black;
    public Color Color_Hurt = Color.black;
    public Color Color_Froze = Color.black;
    public Color Color_Burn = Color.black;
    public Color Color_Stone = Color.black;
    public Color Color_Shock = Color.black;
    public Color Color_Light = Color.black;
    public Color Color_Dark = Color.black;
    #endregion

    #region 播放轉場音效

    /// <summary>
    /// SE_Vitory is the sound boss modes play at the end of a battle.
    /// </summary>
    const string SE_Vitory = "se_battle_mission_complete";
    const string SE_Fail = "se_battle_,mission_failed";

    AudioSource m_source = null;

    /// <summary>
    /// Result sequence, in order: optional tutorial restart, music paused, time reset, state
    /// AfterBattle, actors reset, a wait, layers and end hooks, then either the boss-mode victory
    /// sound or the staged result scene, then the result data and the music restore.
    /// </summary>
    IEnumerator PlayAfterBattle(bool iIsWinBattle)
    {
        // The tutorial is restarted only for one fixed section ID.
        if (GetIsTurtorial() && GetTurtorial() != null && Singleton<StageModule>.Ins.nowSection != null && Singleton<StageModule>.Ins.nowSection.sectionID == 102000001)
        {
            GetTurtorial().StartTurtoise();
        }

        // Time scale is reset to 1, so the result sequence plays at normal speed whatever the
        // battle speed was.
        Singleton<SoundModule>.Ins.PauseBGM();

        // Registered wave actions are dropped, so none of them can fire after the battle has
        // ended.
        mChangeWaveNeedToDo.Clear();

        Time.timeScale = 1.0f;

        // Any paused time groups are resumed.
        SetIsPause(false);

        ChangeBattleState(BattleState.AfterBattle);

        SendMsgToUI(eBattleShowEventType.CloseSkillName, null, true);

        // Each actor returned for T_Enemy with Both goes back to its default state, with freeze
        // and stone cleared, before the wait.
        Actor[] tAllMembers = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Enemy, eTargetTeam.Both);

        for (int i = 0; i < tAllMembers.Length; i++)
        {
            if (tAllMembers[i] != null)
            {
                tAllMembers[i].ClearActorStateToDef();
                tAllMembers[i].actorData.IsFreeze = false;
                tAllMembers[i].actorData.IsStone = false;
            }
        }

        if (thisBattleType == eBattleType.YiMoBattle && iIsWinBattle)
        {
            // After a Yimo win, the code waits for SetYimoDieEndStatue(true) in place of the fixed
            // delay.
            while (!mIsEndYimoDieAnima)
            {
                yield return null;
            }
        }
        else
        {
            // Example: an AfterBattleWaitTime setting of 3000 waits 3 s, at normal speed because
            // the time scale was reset above.
            yield return new WaitForSeconds(mAfterBattleWaitTime);
        }

        Actor[] tAllActors = Singleton<ActorController>.Ins.GetAllActor();

        if (tAllActors != null)
        {
            for (int i = 0; i < tAllActors.Length; i++)
            {
                if (tAllActors[i] != null)
                {
                    // Every actor is moved back to the Actor layer.
                    tAllActors[i].ChangeGameObjToLayer(SkillEnum.eSkillType.none, "Actor", null, false);
                }
            }
        }

        // End hooks run after the wait, once per battle.
        for (int i = 0; i < mEndBattleNeedToDo.Count; i++)
        {
            if (mEndBattleNeedToDo[i] != null)
            {
                mEndBattleNeedToDo[i]();
            }
        }

        Actor[] tPlayers = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our);

        // One seat root per player, in player order.
        Transform[] tHeroPositionRoot = new Transform[tPlayers.Length];

        // Boss modes only play the victory sound. They do not stage the result scene or the hero
        // seats.
        if (IsGlobalFight || thisBattleType == eBattleType.YiMoBattle || thisBattleType == eBattleType.NewCoBattle)
        {
            Singleton<SoundModule>.Ins.PlaySE(SE_Vitory);
        }
        else
        {
            GameObject tAfterBattle = null;

            if (iIsWinBattle)
            {
                // The win and lose roots were preloaded in GetBaseAsset.
                tAfterBattle = Instantiate(Singleton<AssetCreatorModule>.Ins.LoadForBattle(BatlleResultWin_RootAID)) as GameObject;

                if (Singleton<SoundModule>.Ins.SE_State)
                {
                    m_source.enabled = true;

                    // The source is enabled before the clip loads and turned off by WaitWinSE
                    // after the clip's length; the win clip only plays when sound effects are on.
                    Singleton<AssetCreatorModule>.Ins.Load("win", (iObject) =>
                    {
                        if (m_source)
                        {
                            AudioClip tWinClip = iObject as AudioClip;

                            StartCoroutine(WaitWinSE(tWinClip.length));

                            m_source.PlayOneShot(tWinClip);
                        }
                    }, false);
                }
            }
            else
            {
                tAfterBattle = Instantiate(Singleton<AssetCreatorModule>.Ins.LoadForBattle(BatlleResultLose_RootAID)) as GameObject;

                Singleton<SoundModule>.Ins.PlaySE("lose");
            }

            tAfterBattle.transform.SetParent(BattleResRoot);

            // WinCameraRoot is taken from the first object named Camera found in the result root.
            GameObject[] tWinCameraGo = Utility.GetGOs(new Hashtable(), tAfterBattle.transform, new string[] { "Camera" });

            Camera tWinCamera = null;

            if (tWinCameraGo != null && tWinCameraGo[0] != null)
            {
                tWinCamera = tWinCameraGo[0].GetComponent<Camera>();
            }

            WinCameraRoot = tWinCamera;

            // The battle camera object is switched off while the result root is shown.
            if (BattleCamera != null)
            {
                BattleCamera.gameObject.SetActive(false);
            }

            for (int i = 0; i < tPlayers.Length; i++)
            {
                // The result root needs a Hero_Root_N child for each index from 0 to the player
                // count minus 1, because the seat assignment below uses these roots directly.
                tHeroPositionRoot[i] = tAfterBattle.transform.Find(string.Format("Hero_Root_{0}", i));
            }

            Actor tNeedShowOffActor = null;

            int tDefSeatNum = 1;

            // On a win, the finisher takes seat 0 and the others fill seats from 1 upward. On a
            // loss, everyone fills seats from 0. The fallback is a random player, then the first
            // player.
            if (iIsWinBattle)
            {
                if (LastShotActor == null)
                {
                    tNeedShowOffActor = tPlayers[UnityEngine.Random.Range(0, tPlayers.Length)];
                }
                else
                {
                    tNeedShowOffActor = LastShotActor;
                }

                if (tNeedShowOffActor == null)
                {
                    tNeedShowOffActor = tPlayers[0];
                }

                if (tNeedShowOffActor == null)
                {
                    tDefSeatNum = 0;
                }
                else
                {
                    tDefSeatNum = 1;
                }
            }
            else
            {
                tDefSeatNum = 0;
            }

            // Example on a win with three players where index 1 finished: index 0 takes seat 1,
            // index 1 seat 0 and index 2 seat 2. On a loss the seats are 0, 1 and 2 in player
            // order.
            for (int i = 0; i < tPlayers.Length; i++)
            {
                int tSeat = 0;

                if (tNeedShowOffActor == null)
                {
                    tSeat = tDefSeatNum;
                    tDefSeatNum++;
                }
                else if (tNeedShowOffActor == tPlayers[i])
                {
                    tSeat = 0;
                }
                else
                {
                    tSeat = tDefSeatNum;
                    tDefSeatNum++;
                }

                if (tPlayers[i] == null)
                {
                    // A null player gives back the seat it was assigned, so the next player takes
                    // that seat.
                    if (tDefSeatNum != 0)
                    {
                        tDefSeatNum--;
                    }
                }
                else if (tSeat >= tHeroPositionRoot.Length)
                {
                    Debug.LogError("超出範圍索引 : " + tSeat);
                }
                else
                {
                    Transform tSeatRoot = tHeroPositionRoot[tSeat];

                    tPlayers[i].ChangeBaseColor(eActorBodyColorType.normal);

                    tPlayers[i].transform.position = tSeatRoot.position;
                    tPlayers[i].transform.rotation = tSeatRoot.rotation;
                    tPlayers[i].transform.SetParent(tSeatRoot);

                    // Each player is counted once as dead or alive. Dead players are revived so
                    // their result animation can play.
                    if (tPlayers[i].IsDead)
                    {
                        Singleton<ActorController>.Ins.PlayerDeadCount++;
                        tPlayers[i].IsDead = false;
                    }
                    else
                    {
                        Singleton<ActorController>.Ins.PlayerSurviveCount++;
                    }

                    if (iIsWinBattle)
                    {
                        if (tSeat == 0)
                        {
                            tPlayers[i].PlayAnimatorAndChangeState(eActorState.Victory, true);
                        }
                        else
                        {
                            tPlayers[i].PlayAnimatorAndChangeState(eActorState.StandbyFight, true);
                        }
                    }
                    else
                    {
                        tPlayers[i].PlayAnimatorAndChangeState(eActorState.Die, true);
                    }
                }
            }

            // The seat list used by getHeroPosition is emptied.
            mHeroPositions.Clear();

            // The staged result stays on screen for EndBattleAnimaShowTime before the result data
            // is sent.
            yield return new WaitForSeconds(mEndBattleAnimaShowTime);
        }

        mIsTool = false;

        // The log check and the role data are sent for every battle type before the mode-specific
        // result.
        Singleton<BattleResultModule>.Ins.CheckIsNeedSendLog();
        Singleton<BattleResultModule>.Ins.SendCheckRoleDataToServer();
        Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = false;

        if (thisBattleType == eBattleType.PVE)
        {
            Singleton<BattleResultModule>.Ins.SetBattleResulData(mIsTorturial);
        }
        else if (mThisBattleType == eBattleType.PVP)
        {
            Singleton<BattleResultModule>.Ins.SetBattleResulData_PVP(iIsWinBattle);
        }
        else if (mThisBattleType == eBattleType.WuDouPVP)
        {
            Singleton<BattleResultModule>.Ins.SetBattleResulData_WuDouPVP(iIsWinBattle);
        }
        else if (IsGlobalFight)
        {
            int tScore = GetGlobleSocre();

            if (!isCobattle)
            {
                // The score sent is the higher of this run and the previous best.
                Singleton<BattleResultModule>.Ins.SetGlobalBattleResulData(tScore > mGlobal_HighScore ? tScore : mGlobal_HighScore, tScore);
            }
        }
        else if (mThisBattleType == eBattleType.Experiment)
        {
            Singleton<BattleResultModule>.Ins.SetExperimentBattleResulData(iIsWinBattle);
        }
        else if (mThisBattleType == eBattleType.YiMoBattle)
        {
            Singleton<BattleResultModule>.Ins.SetYimoBattleResult();
        }
        else if (mThisBattleType == eBattleType.NewCoBattle)
        {
            Singleton<BattleResultModule>.Ins.SetCoBattleResult();
        }
        else
        {
            // A battle type with no result handler tears down at once.
            ClearAsset();
        }

        // An empty saved BGM name means the paused music is resumed. Otherwise the music that was
        // playing before the battle starts again.
        if (string.IsNullOrEmpty(BeforeBgmName))
        {
            Singleton<SoundModule>.Ins.ResumeBGM();
        }
        else
        {
            Singleton<SoundModule>.Ins.PlayBGM(BeforeBgmName);
        }
    }

    IEnumerator WaitWinSE(float iLength_WinSE)
    {
        yield return new WaitForSeconds(iLength_WinSE);

        // Waits the clip's length in scaled time, which is 1 after PlayAfterBattle reset it,
        // before turning the source off.
        if (this.gameObject)
        {
            m_source.enabled = false;
        }
    }

    #endregion
    #region 戰鬥存取陣列

    List<int> mHeroPositions = new List<int>();

    /// <summary>
    /// Picks a random free seat below iSeatCount and records it in mHeroPositions, which
    /// PlayAfterBattle clears.
    /// </summary>
    int getHeroPosition(int iSeatCount)
    {
        int tSeat = UnityEngine.Random.Range(0, iSeatCount);

        // Draws again until it hits an unused seat, so it only returns when fewer than iSeatCount
        // seats are taken.
        if (mHeroPositions.Contains(tSeat))
        {
            return getHeroPosition(iSeatCount);
        }

        mHeroPositions.Add(tSeat);

        return tSeat;
    }

    #endregion
    #region 外部工具

    public void LoadForMapDemoTool(string MapName, int path, RoleMain[] partners,
        Dictionary<byte, RoleMain[]> iEnemys, int sectionID, bool iReview, bool iInfinitySP, System.Action iCallBack = null)
    {
    }

    public void LoadForMap_PVP_DemoTool(string MapName, int path, RoleMain[] partners,
        Dictionary<byte, RoleMain[]> iEnemys, int sectionID, bool iReview, bool iInfinitySP, System.Action iCallBack = null)
    {
    }

    public void LoadForMap_WB_DemoTool(int iTopScore, WorldBossGroupData iBattleGroup, int iBattleID, int iToken, RoleMain[] iPlayer, RoleMain[] iOpponent, RoleMain[] iNpc, Action<GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
    }

    public void LoadForMap_Yimo_DemoTool(int iBattleID, int iToken, RoleMain[] PlayerTeamData, RoleMain[] EnemyTeamData, RoleMain[] NPCTeamData, List<int> iLeastPart, Action<GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallBack)
    {
    }

    public void LoadForMap_CoBattle_DemoTool(int iTopScore, int iBattleID, int iToken, RoleMain[] iPlayer, RoleMain[] iOpponent, RoleMain[] iNpc, Action iLoadFinishedCallback, Action<GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
    }

    /// <summary>
    /// 這場戰鬥是不是用戰鬥工具開的
    /// </summary>
    /// <returns></returns>
    public bool IsTool()
    {
        return mIsTool;
    }

    /// <summary>
    /// 戰鬥結束，提供戰鬥工具結束時透過event call回來
    /// </summary>
    public void EndDemoToolBattle()
    {
    }

    public void SetReviewMode(bool iStatus)
    {
    }
    public void SetInfinityHP(bool iStatus)
    {
        InfinityHP = iStatus;
    }
    public void SetInfinityMana(bool iStatus)
    {
        InfinitySP = iStatus;
    }
    #endregion
}
