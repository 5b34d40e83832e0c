/// <summary>
/// Develop is 0, so a default value of this type is Develop.
/// </summary>
public enum NodeType : byte
{
    Develop,
    Regist,
    QA
}

public enum OffMeshLinkMoveMethod
{
    Teleport,
    NormalSpeed,
    Parabola,
    Curve
}

/// <summary>
/// Progress shown on an experience bar. ExpDividend over ExpDivisor gives the fill, e.g. 250 of
/// 1000 is 0.25 in ExpPercentage; ExpLimitByLv caps how far experience can build up before a
/// level-up or breakthrough clears it.
/// </summary>
public struct RoleExp
{
    //当前经验最大值
    public int ExpDivisor;
    //当前经验值
    public int ExpDividend;
    //等级上限经验值(角色当前等级最高可填充至Max Experience之值，
    //直到成长等级(升级或突破)达成时，才可清空再继续累计)
    public int ExpLimitByLv;
    //Exp进度百分比 / 对应exp条
    public float ExpPercentage;
}
/// <summary>
/// Level data for display and growth. LimitLv is the current level cap, and passing it requires a
/// breakthrough.
/// </summary>
public struct RoleLV
{
    /// <summary>
	/// 用于画面上显示的LV 
	/// </summary>
    public int DisplayLv;
    /// <summary>
    /// 下一级所需经验值总合
    /// </summary>
    public int NextLvExpSum;

    /// <summary>
    /// 狗头人 伤害随成长等级增减系数(Qualification)
    /// </summary>
    public int Qualification;

    /// <summary>
    /// 到满级所需累计总合经验值(不消耗经验)
    /// 为恶魔果实吃成0级时，所需的恶魔果实总量。
    /// </summary>
    public int FullExp;

    /// <summary>
    /// 当前上限等级
    /// 如果超过这个就需要突破
    /// </summary>
    public int LimitLv;
}
/// <summary>
/// Skill-related enums grouped under one static class so their short names do not clash with others
/// at global scope.
/// </summary>
public static class SkillEnum
{
    /// <summary>
    /// none = -1 and MAX are hidden in the Unity Inspector so they cannot be picked as real skill
    /// types. MAX equals the count of real types (9) when used as an array size.
    /// </summary>
    public enum eSkillType
    {
        [UnityEngine.HideInInspector]
        none = -1,      //沒有
        normalAtk = 0,  //一般技能
        CriticalAtk = 1,//大技能
        active = 2,     //主動技能
        loop = 3,       //輔助技能
        passive1 = 4,    //通常攻撃力UP
        passive2 = 5,    //通常攻撃力UP
        step2 = 6,      //Secret貝殻技能
        awake = 7,      //覚醒技能
        awakeSub = 8,   //覚醒サブ技能
        /// <summary>
        /// Keep MAX after awakeSub so it always equals the number of entries from normalAtk to awakeSub;
        /// the other names after it only repeat earlier values.
        /// </summary>
        [UnityEngine.HideInInspector]
        MAX,
        Size = MAX, active1 = active, normal = normalAtk,
    }
    public enum eStartType
    {
        FlashStart,
        Singing,
        CounterAttack,
        Thorns
        
    }

    public enum eDecideTarget
    {
        myself,
        target,
        flying,
        singleTarget,
        through
    }

    /// <summary>
    /// None = -1 puts TrueDmg at 0, so a zero-initialised field reads as TrueDmg, not None.
    /// </summary>
    public enum eEffectAttributes
    {
        None = -1,
        TrueDmg,  //無屬性
        Physical,  //物理
        Magic   //魔法
    }

    /// <summary>
    /// 搜尋目標類型
    /// Type of search target
    /// </summary>
    public enum eTargetType
    {
        All,        //所有目標 All targets
        Current,    //當前對象 Current Object
        Random,     //隨機目標 Random Object
        Nearest,    //最近目標 Closest Object
        Farthest,   //最遠目標 Farthest Object
        Hp_Highest, //血量最多 The most life
        Hp_Lowest,  //血量最少 The least life blood
        Spelling,// 詠唱目標   Chanting Target
        Down,     //倒地成员
        Burn, //燒傷成員
        Froze, //冰凍成員
        Stone, //石化成員
        Shock, //電擊成員
        HightAtk, //物理攻擊力成員
        HighDef,    //防禦力高者
        TankFirst,//最優先
        FrontRangeFirst,//前排優先
        TargetFirst,// 目标优先
        SupFirst,// 后排优先
        RangeFirst,// 远距离优先
        Blooding,//流血
        FemaleFirst,//女性优先
        MaleFirst,//男性优先
        Normal = All,
    }
}


public enum SlideDirection
{
    UP,
    RIGHT,
    DOWN,
    LEFT
}
/// <summary>
/// Starts at 0 and counts up implicitly; inserting a member shifts every later value.
/// </summary>
public enum TGTUserSex
{
    TGTSexMale = 0,
    TGTSexFemale,
    TGTSexUnknown,
}
public enum TGTUserType
{
    TGTTypeAnonymous = 0,
    TGTTypeRegistered,
}
/// <summary>
/// 编队类型
/// </summary>
public enum TeamType
{
    #region PVE
    /// <summary>
    /// 副本1
    /// </summary>
    PVE1 = 1,
    /// <summary>
    /// 副本2
    /// </summary>
    PVE2 = 2,
    /// <summary>
    /// 副本3
    /// </summary>
    PVE3 = 3,
    /// <summary>
    /// 副本4
    /// </summary>
    PVE4 = 4,
    /// <summary>
    /// 副本5
    /// </summary>
    PVE5 = 5,
    /// <summary>
    /// 副本6
    /// </summary>
    PVE6 = 6,
    #endregion

    #region PvP
    /// <summary>
    /// 世界BOSS编队
    /// </summary>
    Team7 = 7,
    /// <summary>
    /// PvP进攻编队
    /// </summary>
    Team8 = 8,
    /// <summary>
    /// PvP防守编队
    /// </summary>
    Team9 = 9,
    #endregion

    #region 军团副本
    /// <summary>
    /// 军团副本进攻编队
    /// </summary>
    Team10 = 10,
    /// <summary>
    /// 军团副本防守编队
    /// </summary>
    Team11 = 11,
    #endregion

    #region 天梯相关
    /// <summary>
    /// 是否为邀请编队
    /// </summary>
    Team12 = 12,
    /// <summary>
    /// 是否为天梯匹配编队
    /// </summary>
    Team13 = 13,
    #endregion
    
    /// <summary>
    /// 武斗routePVP编队
    /// </summary>
    WuDouPVP = 14,
    /// <summary>
    /// 是否为mlm-PVP
    /// </summary>
    Cooperation = 15

}

public enum TouchType
{
    T_Began,//点击按下
    T_Holding,//長按中
    T_HoldDone,//長案完成
    T_Slide,//滑動
    T_TwoFinger,
    T_Cancel,//放棄觸碰
}

/// <summary>
/// SerializeField is meant for fields, not types; the enum is still serialised by Unity because it
/// is a public enum.
/// </summary>
[UnityEngine.SerializeField]
public enum Track
{
    Translation,
    Rotation,
    Orientation,
    Animation,
    Audio,
    Property,
    Event,
    CameraSwitcher,
    Text,
    Material,
    VertexColor,
    BlackBorder,
    Dialog,
    BlackPanel,
    StoryCamerFOV,
    FixRoleDialog
}


public enum TurnDirection
{
    none,
    TurnRight,
    TurnLeft
}

/// <summary>
/// CustomSelect is pinned at 99, apart from the 0 to 5 range, so new login types can be added below
/// it without shifting its value.
/// </summary>
public enum eAccountType
{
    None = -1,
    //測試帳號
    Guest = 0,
    //臉書登入
    FaceBook = 1,
    //Auer自有帳號
    TeldatiaAccount = 2,
    //繁中與Local本地服帳號 Array登入 (測試用)
    TestAccount = 3,
    //VSE帳號, 從OSType_VSE_Account檔 取帳號字串來登入 
    Vse = 4,
    //Mobiku帳號, 從OSType_Brabevel_Account 取帳號字串來登入
    Brabevel = 5,
    UseEmail = 6,
    CustomSelect = 99,
}
/// <summary>
/// Max follows the last real entry, so it equals the count of entries from 0 and can size arrays.
/// </summary>
public enum eActiveSkillType
{
    None = -1,
    /// <summary>
    /// 抗幹擾
    /// </summary>
    Interup = 0,
    /// <summary>
    /// 主動技連動
    /// </summary>
    StartCombo,
    /// <summary>
    /// 主動技連動結束
    /// </summary>
    EndCombo,
    Max
}
public enum eActivityRedDot
{
    ActivityType = 0,
    RedDotState
}
/// <summary>
/// Values jump from 12 to 100 and then to 252; explicit numbers keep existing codes stable, so new
/// entries need their own explicit value instead of relying on auto-increment.
/// </summary>
public enum eActivityType
{
    None = 0,
    Training = 1,
    Eat = 2,
    EveryDayDeposit = 3,
    EveryDayConsume = 4,
    AccumulateDeposit = 5,
    AccumulateConsume = 6,
    DragonTreasure = 7,
    FbShare = 8,
    /// <summary>
    /// 月卡 分享id = 9
    /// </summary>
    MonthCard = 9,
    /// <summary>
    /// 礼包系统 分享id = 10
    /// </summary>
    GiftPackage = 10,
    NewIAP = 11,
    /// <summary>
    /// 成长礼 分享id = 12
    /// </summary>
    GrownUp = 12,
    /// <summary>
    /// Entries from 100 on are a separate block from the low-numbered ones above.
    /// </summary>
    WorldBoss = 100,
    PVP = 101,
    Carnival = 102,
    NewCarnival = 103,
    DailyStage = 104,

    /// <summary>
    /// Kept far above the other values; it has to be set explicitly so it does not collide with
    /// anything added after DailyStage.
    /// </summary>
    ActivityDraw = 252,
    DragonBattle = DragonTreasure,
    NewbieCeremonyTask = NewCarnival,
}

public enum eActorBodyColorType
{
    normal = 0,
    freeze = 1,
    burn = 2,
    stone = 3,
    shock = 4,
    light = 5,
    dark = 6
}
/// <summary>
/// Values are explicit and contiguous from 0 to 28; Max is implicitly 29, one past Damage. Add new
/// states before Max to keep that count.
/// </summary>
public enum eActorState
{
    None = -1,
    StandbyFight = 0,
    MoveFight = 1,
    NormalAttack = 2,
    CriticalAttack = 3,
    Counter = 4,
    Spell = 5,
    Thorn = 6,
    Active = 7,
    //大技能
    ActiveSkill = 8,
    LoopSkill = 9,
    Active_Awake = 10,
    Awake = 11,
    AwakeSub = 12,
    Step2 = 13,
    //受伤
    StatusHurt = 14,
    //眩晕
    StatusStun = 15,
    //控制
    StatusControl = 16,
    //击飞
    StatusKnock = 17,
    //击飞到远处
    StatusKnockAway = 18,
    StatusKnockDown = 19,
    StatusBreak = 20,
    Victory = 21,
    Die = 22,
    Intro = 23,
    Ending = 24,
    phase01 = 25,
    phase02 = 26,
    phase02loop = 27,
    Damage = 28,

    Max
}

public enum eAdReward
{
    IapStore = 0,
    SkillRecover = 1,
    StageDrpos = 2,
    Store = 3
}

public enum eAddMpType
{
    SuccessfulAtk,
    BuckleBlood,
    Killed,
    CancleSpellByMyself
}

/// <summary>
/// Close is 0 and Max is 4, one past VeryLong; None = -1 lies outside any array indexed from 0.
/// </summary>
public enum eAtkDistance
{
    None = -1,
    Close = 0,
    /// <summary>
    /// 中距离
    /// </summary>
    Middle = 1,
    /// <summary>
    /// 远距离
    /// </summary>
    Long = 2,

    VeryLong = 3,

    Max
}

public enum eAttributeType
{
    None = -1,
    Patk = 0,
    Matk = 1,
    Max = 2
}

/// <summary>
/// None takes 0, so the real elements run from 1 to 6 and MAX is 7; an array indexed by this enum
/// needs MAX slots, with slot 0 unused.
/// </summary>
public enum eAttributes
{
    None = 0,
    Fire = 1,
    Earth = 2,
    Wind = 3,
    Water = 4,
    Light = 5,
    Dark = 6,
    MAX
}

public enum eBBQStateType
{
    CanEat = 0,
    HaveEat = 1,
    Close = 2
}

/// <summary>
/// Item, Equip and Gem are 0 to 2, while eBagType puts GEM_BAG at 0 and ITEM_BAG at 2; the two
/// enums use different orders and cannot be cast into each other.
/// </summary>
public enum eBagGoodsType
{
    None = -1,
    Item = 0,//道具
    Equip = 1,//装备
    Gem = 2,//宝石
    Max
}

/// <summary>
/// ANYONE is 3 and stands for all three bags together, not a bag of its own.
/// </summary>
public enum eBagType
{
    GEM_BAG = 0,//宝石背包
    EQUIP_BAG = 1,//装备背包
    ITEM_BAG = 2,//道具背包
    ANYONE = 3//宝石、装备、道具背包
}

public enum eBannerType
{
    FristIAP,
    GrownUp,
    Subscribe,
}

/// <summary>
/// Members have no explicit values, so each one's number depends on its position; inserting an
/// entry in the middle shifts every later one. Append new entries at the end.
/// </summary>
public enum eBattleSettingsData
{
    /// <summary>
    /// 显示战斗弹幕
    /// </summary>
    ShowBattleBarageChance,
    /// <summary>
    /// 战斗速度X1
    /// </summary>
    BattleRunSpeedX1,
    /// <summary>
    /// 战斗速度X2
    /// </summary>
    BattleRunSpeedX2,
    /// <summary>
    /// 战斗速度X3
    /// </summary>
    BattleRunSpeedX3,
    AfterBattleWaitTime,
    BattleLimitTime,
    ChangeWaveWaitMax,
    EndBattleAnimaShowTime,
    /// <summary>
    /// 角色UI关闭血条时间
    /// </summary>
    UI_CloseHpBarTime,
    /// <summary>
    /// 角色被打断时间
    /// </summary>
    UI_InterrupTime,
    /// <summary>
    /// 数字对象池的最大生存时间
    /// </summary>
    UI_NumObjectLifeTime,
    /// <summary>
    /// Bufftext对象池的最大生存时间
    /// </summary>
    UI_BuffTextLifeTIme,
    /// <summary>
    /// 角色技能名显示时间
    /// </summary>
    UI_MySkillNameLifeTime,
    /// <summary>
    /// 敌人技能名显示时间
    /// </summary>
    UI_EnemySkillNameLifeTime,
    /// <summary>
    /// 显示精英敌人血条时间
    /// </summary>
    UI_ShowEliteHpTime,
    /// <summary>
    /// 我方魔力池
    /// </summary>
    MyManaPool_Max,
    /// <summary>
    /// 敌方魔力池
    /// </summary>
    EnemyManaPool_Max,
    /// <summary>
    /// 我方宝箱销毁时间
    /// </summary>
    ChestDestroyTime,
    DestroyAwakeBuffTime,
    /// <summary>
    /// 攻击獲取MP
    /// </summary>
    AttackGetMana,
    /// <summary>
    /// 防守攻撃獲取MP
    /// </summary>
    DefAttackGetMana,
    /// <summary>
    /// 擊殺獲取MP
    /// </summary>
    KillGetMana,
    /// <summary>
    /// 取消詠唱回復MP
    /// </summary>
    CancelManaRestore,
    /// <summary>
    /// REG_BaseManaCost
    /// </summary>
    BaseManaCost,
    /// <summary>
    /// 防守攻撃獲取MP數值倍率
    /// </summary>
    DefAttackGetManaPer,
    /// <summary>
    /// 战斗普通状态随从颜色
    /// </summary>
    BattleNormalColor,
    /// <summary>
    /// 战斗冰冻状态随从颜色
    /// </summary>
    BattleFrozeColor,
    /// <summary>
    /// 战斗燃烧状态随从颜色
    /// </summary>
    BattleBurnColor,
    /// <summary>
    /// 战斗石化状态随从颜色
    /// </summary>
    BattleStoneColor,
    /// <summary>
    /// 战斗感电状态随从颜色
    /// </summary>
    BattleShockColor,
    /// <summary>
    /// 发动觉醒前是否应该去除角色与敌人待机或移动特效
    /// </summary>
    DestroyBeforeAwakeVfx,
    /// <summary>
    /// 角色在受伤时颜色改变为
    /// </summary>
    HurtColor,
    /// <summary>
    /// 角色在受伤颜色保留时间
    /// </summary>
    HurtDisplayTime,
    /// <summary>
    /// 觉醒技名称显示时间
    /// </summary>
    AwakeNameDisplayTime,
    /// <summary>
    /// 攻击后GCD冷却時間
    /// </summary>
    GCD,

    BattleAI_Step1_Mana,
    BattleAI_Step2_Mana,
    BattleAI_Step1_ActiveChance,
    BattleAI_Step1_AwakeChance,
    BattleAI_Step1_NoCastChance,
    BattleAI_Step2_ActiveChance,
    BattleAI_Step2_AwakeChance,
    BattleAI_Step2_NoCastChance,
    BattleAI_Step3_ActiveChance,
    BattleAI_Step3_AwakeChance,
    BattleAI_Step3_NoCastChance,

    //Enemy Manapool 數據
    Battle_E_Step1_Mana,
    Battle_E_Step2_Mana,
    Battle_E_AI_Step1_ActiveChance,
    Battle_E_AI_Step1_AwakeChance,
    Battle_E_AI_Step1_NoCastChance,
    Battle_E_AI_Step2_ActiveChance,
    Battle_E_AI_Step2_AwakeChance,
    Battle_E_AI_Step2_NoCastChance,
    Battle_E_AI_Step3_ActiveChance,
    Battle_E_AI_Step3_AwakeChance,
    Battle_E_AI_Step3_NoCastChance,

    /// <summary>
    /// 死亡时通知战斗管理角色不再对战斗产生的作用时间
    /// </summary>
    ActorDieDisableTime,
    /// <summary>
    /// 控制類敵方角色技能優先級exrl_skillgroup
    /// </summary>
    ControlSkillGroup,
    /// <summary>
     /// 新手教学战斗id
     /// </summary>
    TorturialSectionID,

    /// <summary>
    /// my hp bar color
    /// </summary>
    UI_MyHP_Color,
    /// <summary>
    /// enemy hp bar color
    /// </summary>
    UI_EnemyHP_Color,
    /// <summary>
    /// my trout color
    /// </summary>
    UI_MySpellText_Color,
    /// <summary>
    /// enemy trout color
    /// </summary>
    UI_EnemySpellText_Color,
    /// <summary>
    /// 击飞延迟
    /// </summary>
    KnockAwayDelayTime,
    /// <summary>
    /// hp bar dead color
    /// </summary>
    UI_Dead_Color,
    Battle_Global_E_Step1_Mana,
    Battle_Global_E_Step2_Mana,
    Battle_Global_E_AI_Step1_ActiveChance,
    Battle_Global_E_AI_Step1_AwakeChance,
    Battle_Global_E_AI_Step1_NoCastChance,
    Battle_Global_E_AI_Step2_ActiveChance,
    Battle_Global_E_AI_Step2_AwakeChance,
    Battle_Global_E_AI_Step2_NoCastChance,
    Battle_Global_E_AI_Step3_ActiveChance,
    Battle_Global_E_AI_Step3_AwakeChance,
    Battle_Global_E_AI_Step3_NoCastChance,
    /// <summary>
    /// 数字对象池最大对象数
    /// </summary>
    NumberObjectPoolMax,
    /// <summary>
    /// Bufftext对象池最大对象数
    /// </summary>
    BuffObjectPoolMax,
    /// <summary>
    /// 战斗触摸乌龟提示
    /// </summary>
    BattleTurtoiseTexTime,
    /// <summary>
    /// pvp敌人配置主键
    /// </summary>
    Battle_PVP_player_enemyTypeID,
    Battle_PVP_npc_enemyTypeID,
    /// <summary>
    /// thorn need shield 
    /// </summary>
    ThornUseShield,
    /// <summary>
    /// fly object time to destroy
    /// </summary>
    FlyTimeToDestroy,
    WorldBossBuffTime_Start,
    WorldBossBuffTime_End,
    DelayShowWord,
    DelayShowWordMaxTime,
    DelayShowWord_Buff,
    /// <summary>
    /// buff 与 显示范围相同丈量
    /// </summary>
    BuffGroupRange,
    WorldBoss_RankBuff,
    AwakeSkillEffect,
    Step2SkillEffect,
    //开场等待时间,
    GameStartShowTime,
    Toturise_BossSkill_ID,
    Toturise_BossSkillVfx_ID,
    Toturise_DialogTime,
    GlobalFight_Step2SkillID,

    /// <summary>
    /// 愿意远程打近战的被攻击概率
    /// </summary>
    AtkRange_1,
    /// <summary>
    /// 愿意全游走的普通怪被攻击概率
    /// </summary>
    AtkRange_2,
    /// <summary>
    /// 不会远离目标一定距离的普通怪被攻击概率
    /// </summary>
    AtkRange_3,
    /// <summary>
    /// 阻碍但不脱离边界范围的怪被攻击概率
    /// </summary>
    AtkRange_4,
    BattleLightColor,
    BattleDarkColor,
    /// <summary>
    /// 反击技能图标显示时间
    /// </summary>
    CounterSpecialIconTime,
    /// <summary>
    /// 共斗台词组
    /// </summary>
    CoBattleChatGroup,
    /// <summary>
    /// 世界boss推荐战鬥所用數值倍率
    /// </summary>
    WB_AtkPointRate,
    /// <summary>
    /// 世界boss推荐防守圖所用數值倍率
    /// </summary>
    WB_DefPointRate,
    /// <summary>
    /// 世界boss推荐战斗時抗幹擾所需戰力數值倍率
    /// </summary>
    WB_Atk_InterupPointRate,
    /// <summary>
    /// 世界boss推荐防守圖時抗幹擾所需戰力數值倍率
    /// </summary>
    WB_Def_InterupPointRate,
    /// <summary>
    /// 世界boss推荐防守圖時治療給出戰力數值倍率
    /// </summary>
    WB_Def_HealPointRate,
    /// <summary>
    /// 初始进入世界boss提示
    /// </summary>
    WB_StartTipTime,
    Torturial_IsInifinityHp,
    /// <summary>
    /// 世界boss推荐防守圖時坦克給出戰力數值倍率
    /// </summary>
    WB_Def_TankPointRate,
    /// <summary>
    /// 第一次進入武鬥或PVP進行推薦陣型播放自動戰鬥時間
    /// </summary>
    WuDouNeedAutoPVP,

    Battle_WuDuoPVP_player_enemyTypeID,
    Battle_WuDuoPVP_npc_enemyTypeID,
    /// <summary>
    /// 增加敌方mpool上限
    /// </summary>
    DefAttackGetManaPerMax
}

/// <summary>
/// 战斗中显示跳出的相关类型
/// </summary>
public enum eBattleShowEventType
{
    /// <summary>
    /// 数字显示
    /// </summary>
    Number,
    /// <summary>
    /// buff 说明
    /// </summary>
    BuffText,
    /// <summary>
    /// 强化技名称
    /// </summary>
    AwakeName,
    /// <summary>
    /// 指引提示气泡
    /// </summary>
    AwakeTip,
    /// <summary>
    /// 技能名称
    /// </summary>
    SkillName,
    /// <summary>
    /// 悬浮文字
    /// </summary>
    BattleBarrage,
    /// <summary>
    /// 显示抗干扰UI
    /// </summary>
    ShowBreakBar,
    /// <summary>
    /// 秘技名称tip
    /// </summary>
    ShowFlowTip,
    /// <summary>
    /// 找到秘宝
    /// </summary>
    ShowTreasure,
    /// <summary>
    /// 控制UI 消失或出现
    /// </summary>
    ControlUI,
    /// <summary>
    /// 角色血条等消失(不计入对象池)
    /// </summary>
    CloseActorHUD,
    /// <summary>
    /// 角色血条等根据不同状态消失
    /// </summary>
    RemoveActorHUD,
    /// <summary>
    /// 弹出对话窗
    /// </summary>
    ShowDialog,

    /// <summary>
    /// 教学战斗增加教程按钮
    /// </summary>
    AddTeachBtn,

    /// <summary>
    /// 侍卫在发动技能前的等待时间
    /// </summary>
    NeedPauseTime,

    /// <summary>
    /// 清空对象池
    /// </summary>
    ClearObjectPool,
    /// <summary>
    /// 强制关闭技能名字动画
    /// </summary>
    CloseSkillName,
    /// <summary>
    /// 在进入战斗前显示buff
    /// </summary>
    ShowFriendBuff,
    /// <summary>
    /// 教学战斗增加强化技教程按钮
    /// </summary>
    AddAwakeTeachBtn,
    WB_CastSkill,
    //显示額外獎勵時間
    WB_BonusTime,
    //显示蛮神動畫
    WB_Violent,
    /// <summary>
    /// 显示反击图标
    /// </summary>
    ShowCounterIcon,
    /// <summary>
    /// 显示连续技图标
    /// </summary>
    ShowComboUIEffect,
    /// <summary>
    /// 显示打断连击图标
    /// </summary>
    ShowInterupUIEffect,
    /// <summary>
    /// 重置所有按钮可以按下
    /// </summary>
    ResetAllBtnClick,
    WB_StartTip,
    Turtorial_ShowAutoAndSpeed,
    CoBattle_Combo

}
/// <summary>
/// T_Both stands for both sides, and MAX is 5, one past T_HidenNpc.
/// </summary>
public enum eBattleTeam
{
    T_Player = 0,
    T_Enemy = 1,
    T_Both = 2,
    T_NPC = 3,
    T_HidenNpc = 4,
    MAX,
    T_Self = T_Player,
    T_Main = T_Player,
    T_My = T_Player,
    MyTeam = T_Player,
    Player = T_Player,
}

/// <summary>
/// PVE is 0 and later values are implicit, so only appending keeps stored battle types stable.
/// </summary>
public enum eBattleType
{
    /// <summary>
    /// 副本战斗
    /// </summary>
    PVE = 0,
    /// <summary>
    /// 玩家切磋
    /// </summary>
    PVP,
    /// <summary>
    /// Global-Attack
    /// </summary>
    Global_Attack, 
    /// <summary>
    /// Global-Defense
    /// </summary>
    Global_Defense, 
    /// <summary>
    /// PVE实验场
    /// </summary>
    Experiment,
    /// <summary>
    /// 旧共斗BOSS(AH)
    /// </summary>
    CoBattle,
    /// <summary>
    /// 武斗routePVP-玩家切磋
    /// </summary>
    WuDouPVP,
    /// <summary>
    /// 真正的玩家切磋
    /// </summary>
    RealPVP, 
    /// <summary>
    /// 屹魔战
    /// </summary>
    YiMoBattle, 
    /// <summary>
    /// 新共斗BOSS(Crystal)
    /// </summary>
    NewCoBattle,
    Stage = PVE,
    Story = PVE,
    Stroy = PVE,
    S_NormalMap = PVE,
    Single = PVE,
}

/// <summary>
/// None = -1 puts Awake at 0; Max is 4, one past Gift.
/// </summary>
public enum eCGType
{
    None=-1,
    //强化技欣赏
    Awake,
    //大技能欣赏
    Active,
    //角色欣赏
    Hero,
    //赠送欣赏
    Gift,
    Max
}

public enum eChangeNameType
{
    //公會
    alliance,
    changeName,
    inviteCode
}
public enum eCoBattleStateType
{
    Wait,
    Open,
    End,
    Kill
}

/// <summary>
/// 合成分页 类型
/// </summary>
public enum eCombineEnum
{
    None = -1,
    /// <summary>
    /// 进化
    /// </summary>
    OneMaterial = 0,
    /// <summary>
    /// 技能升级
    /// </summary>
    TwoMaterial = 1,
    /// <summary>
    /// 装备碎片合成
    /// </summary>
    Plece = 2,
    Max
}
public enum eComposeType
{
    General = 0,
    RoleTransfer = 1,
    Imporve = 2,
    Equip = 3,
    Rare = 4
}

/// <summary>
/// None = -1 and Max = 3 bracket the three UI states, UI_Standby to UI_Out.
/// </summary>
public enum eControlBattleUI
{
    None = -1,
    /// <summary>
    /// 全部待机
    /// </summary>
    UI_Standby = 0,
    /// <summary>
    /// 全部待命
    /// </summary>
    UI_In = 1,
    /// <summary>
    /// 全部脫離
    /// </summary>
    UI_Out = 2,
    Max
}

public enum eCosEntrance
{
    /// <summary>
    /// 围观光团打开入口是home
    /// </summary>
    home = 0,
    show = 1
}
/// <summary>
/// 圍觀光團加成的類型
/// </summary>
public enum eCostumeBufType
{
    hpp = 0,
    patkp = 1,
    matkp = 2,
    pdefp = 3,
    mdefp = 4,
}
/// <summary>
/// 圍觀光團狀態
/// </summary>
public enum eCostumeState
{
    locked = 0,
    onsale = 1,
    have = 2,
    used = 3,
    lock_ = locked
}

/// <summary>
/// None = -1 and Max = 2 bracket the two icon states, CounterFind and CounterCast.
/// </summary>
public enum eCounterIconStatus
{
    None=-1,
    CounterFind = 0,
    CounterCast = 1,
    Max
}
/// <summary>
/// Each currency keeps an explicit value from 0 to 13; MAX is implicitly 14, one past
/// Coin_Activity.
/// </summary>
public enum eCurrencyType
{
    None = -1,
    //金币
    Coin = 0,
    //钻石
    Diamond = 1,
    //體力
    Energy = 2,
    //LV
    Lv = 3,
    //HV
    Hv = 4,
    //Tear
    Tear = 5,
    //古战场币
    Coins_Ancient = 6,
    //练枪币
    Coin_Experiment = 7,
    //抽卡币
    Coin_drawCard = 8,
    //世界boss币
    Coin_WorldBoss = 9,
    //pvp币
    Coin_PVP = 10,
    //军团币
    Coin_Alliance = 11,
    //光团币
    Coin_Costume = 12,
    //活动币
    Coin_Activity = 13,
    MAX
}
/// <summary>
/// Starts at 1 after None = -1, with no 0 entry; a default-initialised field of this type holds 0,
/// which names no member.
/// </summary>
public enum eDepositType
{
    None = -1,
    AccumulateDeposit = 1,
    AccumulateConsume = 2,
    EveryDayDeposit = 3,
    EveryDayConsume = 4,
    NewIAPAccumulateDeposit = 5,
    NewIAPAccumulateConsume = 6,
    MAX
}
public enum eDestinyType
{
    Role,
    Equip
}

public enum eDialogUIMessage
{
    None = -1,
    DesrtoyUIView,
    Reward_OK,
    CloseUI,
    AutoReload_Finish,
}
public enum eDragonExchangeStatus
{
    canExchange = 0,
    haveExchange=1,
    // A whole-server reward not yet received is 0, as the reward list shows it; receiving them all
    // marks the reached ones received.
    CouldNotReceive = canExchange,
    CouldReceive = haveExchange,
}

public enum eDragonExchangeType
{
    normal=0,
    contribution=1,
    allServerContribution=2,
    /// <summary>
    /// Value 3 is skipped; teaching is 4, so these values cannot be used as a dense array index.
    /// </summary>
    teaching=4,
}
public enum eDrawPlane
{
    SingleDraw,
    N_Draw,
    Loop_Draw_Confirm,
    OnceDraw = SingleDraw,
}

public enum eDrawSpecialEff
{
    Eff_None=0,
	Eff_UR =1,
	Eff_LR =2,
	Eff_SSR =3,
}
/// <summary>
/// Explicit values 0 to 10 with Max at 11; ROLE and Experiment sit between team kinds, so the order
/// here is not grouped by mode.
/// </summary>
public enum eEditTeamType
{
    None=-1,
    WorldBoss = 0,
    PVP = 1,
    PVP_DEF = 2,
    PVE = 3,
    ROLE = 4,//侍卫养成里的上编队
    Experiment = 5,//练枪
    Daily=6,//日常副本
    Activity=7,//活动副本
    WuDouPVP=8,
    WuDouPVP_DEF=9,
    /// <summary>
    /// 屹魔战
    /// </summary>
    Yimo=10,
    Max
}
/// <summary>
/// 体力常用提示界面类型
/// </summary>
public enum eEnergyMessageType
{
    Use,
    Buy,
    Item = Use
}
/// <summary>
/// Zero sits at 0 and the real parts are 1 to 6, so Max = 7 makes an array with slot 0 unused.
/// </summary>
public enum eEquipParts
{
    None=-1,
    Zero =0,
    /// <summary>
    /// 头
    /// </summary>
    Head = 1,
    /// <summary>
    /// 身体
    /// </summary>
    Body = 2,
    /// <summary>
    /// 腿
    /// </summary>
    Legging = 3,
    /// <summary>
    /// 项链
    /// </summary>
    Necklace = 4,
    /// <summary>
    /// 武器
    /// </summary>
    Weapon = 5,
    /// <summary>
    /// 手套
    /// </summary>
    Gauntlet = 6,
    /// <summary>
    /// 部位最大数目
    /// </summary>
    Max = 7
}

/// <summary>
/// Negative values are error codes for a full bag; each matches one eBagType bag, so adding a bag
/// kind needs a matching code here.
/// </summary>
public enum eErrorCodeType
{
    GEM_BAG_FULL = -197,
    EQUIP_BAG_FULL = -198,
    ITEM_BAG_FULL = -199,
    SUCCESS = 0,
    DrawSuccess_RepeatToStarUp = 1,
    DrawSuccess_RoleStarInLimit = 2,
    ActionType_Error = -1,
    DrawType_Error = -2,
    MonsterSoulNotEnough = -3,
    eErrorCodeSuccess = 0,
    eErrorCodeSocialNoShareRecord = -1,
    eErrorCodeSocialQuestNoExist = -2,
    eErrorCodeSocialAlreadyReceived = -3,
    eErrorCodeSocialNoOpen = -4,
}
public enum eExtraUIMsgType
{
    None=-1,
    Interup,
    Combo,
    Max
}

public enum eFilterGem
{
    None = -1,
    All,
    OrignalGroup,
    TonedGroup,
    ColorfulGroup,
    Red,
    Blue,
    Yellow,
    Orange,
    Purple,
    Green,
    Colorful,
    Promote,
    Toned
}

public enum eFilterTargetGem
{
    StuffGem_Promote,
    StuffGem_Toned
}

public enum eGameProgress
{
    /// <summary>
    /// 初始状态
    /// </summary>
    None,
    /// <summary>
    /// 登入页面
    /// </summary>
    loginPage,
    /// <summary>
    /// 进入大厅 
    /// </summary>
    HomeUI,
    /// <summary>
    /// 战斗前剧情
    /// </summary>
    Story_beforeBattle,
    /// <summary>
    /// 战斗后剧情
    /// </summary>
    Story_afterBattle,
    /// <summary>
    /// pvparena战斗 
    /// </summary>
    PvP_battle,
    /// <summary>
    /// PvE战斗 PvE_battle
    /// </summary>
    PvE_battle,
    /// <summary>
    /// 练枪战斗前
    /// </summary>
    Experiment_BFbattle,
    /// <summary>
    /// 练枪战斗后
    /// </summary>
    Experiment_AFbattle,
    /// <summary>
    /// 武斗
    /// </summary>
    WuDouPVP,

    /// <summary>
    /// routePVP
    /// </summary>
    RealPVP
}
/// <summary>
/// 全局提示类型
/// </summary>
public enum eGlobalTip
{
    /// <summary>
    /// None = -1 leaves CloseTip as the only real tip type, at 0.
    /// </summary>
    None = -1,
    CloseTip = 0,
    Max,
    container_onclick_close = Max + 1,
    LongPressDownRelease,
    AutohideInfo,
    HideInfo,
}
public enum eGoddessActionType
{
    /// <summary>
    /// 召唤女神
    /// </summary>
    summon,
    /// <summary>
    /// 更换女神 
    /// </summary>
    change,
    Summon = summon,
    Change = change,
}
public enum eGoddessExpType
{
    /// <summary>
    /// 喂养1次
    /// </summary>
    one,
    /// <summary>
    /// 全部喂养
    /// </summary>
    auto
}
public enum eGoddessState
{
    /// <summary>
    /// 解锁
    /// </summary>
    unlock,
    /// <summary>
    /// 使用中
    /// </summary>
    useing,
    /// <summary>
    /// 未解锁
    /// </summary>
    locked
}

public enum eGrowAbility
{
    baseDmg,
    HP,
    physicalAtk,
    magicAtkGrow,
    physicalDefGrow,
    magicDefGrow,
    StarPromoteBuff,
}

public enum eHaveState
{
    /// <summary>
    /// 没有
    /// </summary>
    No=0,

    /// <summary>
    /// 有
    /// </summary>
    Yes=1,

    /// <summary>
    /// 已经解锁
    /// </summary>
    HaveOpen=2,
    IsShow = Yes,
    Reset = No,
}
/// <summary>
/// None = -1, after which buttons are numbered 0 upward in declaration order; reordering changes
/// the number of every later button.
/// </summary>
public enum eHomeSystemBtn
{
    None=-1,
    Btn_Goddess,
    Btn_IAPStore,
    Btn_Vip,
    Btn_Activity,
    Btn_Ranking,
    Btn_Mail,
    Btn_Friend,
    Btn_FB,
    Btn_Role,
    Btn_DrawCard,
    Btn_Store,
    Btn_Costumes,
    Btn_Mission,
    Btn_Achievement,
    Btn_Backpack,
    Btn_Alliance,
    Btn_Coliseum,
    Btn_Stage,
    Btn_NewbieCeremony,
    Btn_Ceremony,
    Btn_Training,
    Btn_DragonTreasure,
    Btn_IAPGiftPackage,
    Btn_RoleLibrary,
    /// <summary>
    /// 巴哈姆特
    /// </summary>
    Btn_BaHaWeb,
    /// <summary>
    /// 第二次突破超值礼包
    /// </summary>
    Btn_SecondPromoteGift,
    /// <summary>
    /// 召喚許願池
    /// </summary>
    Btn_GoddessWishPool,
    /// <summary>
    /// 合成
    /// </summary>
    Btn_Compose,
    /// <summary>
    /// 吃貝殻
    /// </summary>
    Btn_Eat,
    /// <summary>
    /// 星程表
    /// </summary>
    Btn_Astrolabe,
    /// <summary>
    /// 活动入口
    /// </summary>
    Btn_ActivitySection,
}

/// <summary>
/// Diamond starts at 0 and MAX is 5, one past GrownUp.
/// </summary>
public enum eIAPType
{
    None=-1,
    Diamond = 0,
    Subscription = 1,
    GiftPackage = 2,
    MonthCard = 3,
    GrownUp = 4,
    MAX
}
public enum eIsFristIAP
{
    No = 0,
    Yes = 1
}
/// <summary>
/// special is -1, below normal, and Max is 12, one past Gem.
/// </summary>
public enum eItemUseType
{
    special = -1,
    normal = 0,
    use = 1,
    open = 2,
    expbooks = 3,
    composebooks=4,
    pieces = 5,
    rolePieces=6,
    playerExp=7,
    playerHVExp=8,
    DragonCP = 9,
    SelectedSelf = 10,
    Gem=11,
    Max,
    Meterial = normal
}

/// <summary>
/// NoJob takes 0, so the real jobs are 1 to 5.
/// </summary>
public enum eJobData
{
    NoJob=0,
    solidier=1,
    rogue=2,
    archer=3,
    cleric=4,
    mage=5
}
/// <summary>
/// Values are fixed numeric codes rather than a 0-based sequence, so a stored or transmitted code
/// maps back only if these numbers stay as they are.
/// </summary>
public enum eLanguageCode
{
    enus = 10,
    inid = 20,
    jajp = 22,
    thth = 36,
    zhcn = 40,
    zhtw = 41
}

/// <summary>
/// Declared without public, so it has internal access while the enums around it are public.
/// </summary>
enum eLimitType
{
    none = 0,
    isVIP = 1,
    isPlayerLV = 2,
    isRankExp = 3,
    isSubLV = 4
}
public enum eLoginRewardOpenState
{
    NotOpen=0,
    HaveOpen=1
}
public enum eNPCStatesType
{
    hello = 1,
    standby = 2,
    checkout = 3
}

/// <summary>
/// Two entries per language in the order zhtw, zhcn, thth, jajp, enus... as listed; code that
/// computes an index from a language and a slot depends on this pairing and order.
/// </summary>
public enum eNickNameText
{
    zhtw_1,
    zhtw_2,
    zhcn_1,
    zhcn_2,
    thth_1,
    thth_2,
    jajp_1,
    jajp_2,
    inid_1,
    inid_2,
    enus_1,
    enus_2
}
/// <summary>
/// Entries are spaced out so their values line up; none is -1 and Max is 7, one past textOnly.
/// </summary>
public enum eObjType
{
	none                = -1,
    /// <summary>
    /// 物品
    /// </summary>
    item                = 0,
    /// <summary>
    /// 主角(神侍)
    /// </summary>
    rolemain            = 1,
    /// <summary>
    /// 宝石
    /// </summary>
    gem                 = 2,
    /// <summary>
    /// 装备
    /// </summary>
    equip               = 3,
    /// <summary>
    /// 时装
    /// </summary>
    costume             = 4,
    /// <summary>
    /// 物件
    /// </summary>
    skill               = 5,

    /// <summary>
    /// 物件
    /// </summary>
    textOnly            = 6,

	Max
}
