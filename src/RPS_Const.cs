/*
 * Holds game-wide constants: fixed numeric IDs for items, colours, tutorials, sections and roles,
 * plus asset and sound names, storage key strings and unit divisors. It also has read-only
 * properties that fetch tunable numbers from the settings table at run time. The const members are
 * copied into calling code when that code is compiled, while the static fields and properties are
 * read when used. Every table-backed property goes through GetValue, which asks GetOtherSetting
 * for the OtherSettingsData row whose otherSettingsID equals the integer value of an
 * eOtherSettings member and returns that row's value. Nothing is cached, so each property read
 * repeats the lookup against whatever SettingsModule currently holds.
 */
using System;
using ExcelEnum;
using UnityEngine;

public class RPS_Const
{
    #region UserInterface
    // [A]---------------- Resource -----------------------------------------------
    public static readonly Vector2 defaulResolution = new Vector2(1136, 640);
    // [B]---------------- Icon -----------------------------------------------
    public const string UI_Screen_iPadBackGround_GameName = "BackGround_FullScreen";

    /// <summary>
    /// These item IDs are nine-digit numbers in one 2000000xx block, apart from IMPROVE_DUST_ID at
    /// 200200049. Code comparing against them needs the exact value, because no range test here
    /// groups them.
    /// </summary>
    public const int COINS_ID = 200000050;
    public const int DIAMOND_ID = 200000001;
    public const int ENERGY_ID = 200000002;
    public const int SKILLPOINT_ID = 200000014;
    public const int IMPROVE_DUST_ID = 200200049;
    public const int SWEEPTICKET_ID = 200000016;
    public const int EXPERIMENT_COIN_ID = 200000033;
    public const int DRAGON_NOW_CONTRIBUTEPOINT_ID = 200000018;
    public const int DRAGON_TOTAL_CONTRIBUTEPOINT_ID = 200000020;
    public const int PLAYER_EXP_ID = 200000017;
    public const int PLAYER_HV_EXP_ID = 200000048;
    /// <summary>
    /// ROLEIDRANGE sits just below every role and NPC ID in this class, from Teach1_ZaxID at
    /// 130000001 up to Teach2_Zoe at 130000200.
    /// </summary>
    public const int ROLEIDRANGE = 130000000;

    #region UI_Global_ItemDisplayAmount
    /// <summary>
    /// Despite the MAXCOUNT names, these values are nine-digit numbers from one 6900000xx block,
    /// not small counts. The two COIN_ entries below instead fall in the 2000000xx block shared
    /// with the item IDs above.
    /// </summary>
    public const int MAXCOUNT_MYFRIEND = 690000001;
    public const int MAXCOUNT_PERPAGE = 690000002;
    public const int MAXCOUNT_GAINGIFT = 690000003;
    public const int MAXCOUNT_SEARCH = 690000004;
    public const int MAXCOUNT_APPLYPLAYERTOFRIEND = 690000006;
    public const int GAINENERGY_BYGIFT = 690000008;
    public const int INVITATIONGIFT = 690000009;
    public const int COIN_DRAWCARD = 200000021;//抽卡小伙伴报名金币

    public const int COIN_ALLIANCE = 200000019;//公会建立金币数

    #endregion
    public const int HOME_BANNER_LINEAT = 39;

    /// <summary>
    /// The seven colour IDs run consecutively from 401000001 to 401000007, in declaration order.
    /// </summary>
    public const int ColorID_Red = 401000001;
    public const int ColorID_Yellow = 401000002;
    public const int ColorID_Blue = 401000003;
    public const int ColorID_Orange = 401000004;
    public const int ColorID_Green = 401000005;
    public const int ColorID_Purple = 401000006;
    public const int ColorID_Colorful = 401000007;
    // [C]---------------- Info -----------------------------------------------
    public const string ITEMDATA_ICON_PATH_NEW = "ItemDataIcon_new";
    /// <summary>
    /// These are bare resource names with no folder prefix or file extension.
    /// </summary>
    public const string GEMSTONEDATA_ICON_PATH = "GemstoneDataIcon_new";
    public const string GODDESSDATA_ICON_PATH = "GoddessDataIcon_new";
    public const string SKILLDATA_ICON_PATH = "SkillIcon";    // 技能和Roledata使用同一张图
    public const string COSTUMESDATA_ICON_PATH = "CostumeIcon";    // 服装idi
    public const string ROLEMAIN_ICON_PATH = "RoleMainIcon";  // 角色养成主界面
    public const string EQUIP_ICON_PATH = "EquipIcon";
    public const string ITEM_ICON_PATH = "ItemIcon";
    public const string PLAYER_ICON_PATH = "PlayerIcon";
    public const string ROLEINFO_ICON_PATH = "RoleInfoIcon";
    public const string STORE_IODO_PATH = "b003_03";
    public const string GODDESS_ICON_PATH = "Goddess01_root";
    public const string GODDESS_SPRITSTONE_PATH = "Item_assit_07_magicrock";

    /// <summary>
    /// The {0} in these strings is a composite-format placeholder. For example,
    /// string.Format(VIP_LV_PREFAB, 3) yields Gift_Hv3, and ROLE_3DMODEL_PATH passes its argument
    /// through unchanged.
    /// </summary>
    public const string ROLE_3DMODEL_PATH = "{0}";
    public const string VIP_LV_PREFAB = "Gift_Hv{0}";
    //----------- Global_Frame-------------
    //动画
    public const string CONGRATULATIONS_UIVIEW = "Global_Congratulation_Frame";//祝贺框
    //icon
    public const string RANKICON_1 = "Rank1";
    /// <summary>
    /// The five rank icon names differ only in their trailing digit, 1 to 5.
    /// </summary>
    public const string RANKICON_2 = "Rank2";
    public const string RANKICON_3 = "Rank3";
    public const string RANKICON_4 = "Rank4";
    public const string RANKICON_5 = "Rank5";

    #region SettingsTitle
    /// <summary>
    /// These title keys are strings, not ints. Several equal the first three digits of ID constants
    /// in this class: "102" matches BattleTeach_SectionID 102000001, "129" matches SPECIAL_STAGEID,
    /// "130" matches the role IDs, and "252" matches the draw machine IDs.
    /// </summary>
    public const string STAGESECTION_SETTING_TITLE = "102";
    public const string SPECIALSECTION_SETTING_TITLE = "129";
    public const string ROLEMAIN_SETTING_TITLE = "130";
    public const string ROLEINFO_SETTING_TITLE = "133";
    public const string SKILL_SETTING_TITLE = "150";
    public const string COSTUMES_SETTING_TITLE = "189";
    public const string ITEM_SETTING_TITLE = "200";
    public const string DRAWMACHINE_SETTING_TITLE = "252";    // DrawMachine机器idendidageID
    public const string EQUIP_SETTING_TITLE = "300";            // equip外观ID
    public const string GEM_SETTING_TITLE = "400";            // gem
    #endregion

    #region Training_ID
    /// <summary>
    /// The three training IDs are consecutive, from 110000001 to 110000003.
    /// </summary>
    public const int TRAINING_ELEMENTARY = 110000001;
    public const int TRAINING_JUNIOR = 110000002;
    public const int TRAINING_SENIOR = 110000003;
    #endregion

    #region SearchUIBtn  按角色的Section进行计算，例如角色Section为160000000那么[1] 英文与数字 [2] 汉字[3] 角色ID[4] pid
    /// <summary>
    /// The values 2 and 4 match the bracketed positions [2] and [4] in the region note above.
    /// </summary>
    public const int SEARCH_NAME_LENGTH = 2;
    public const int SEARCH_PID_LENGTH = 4;
    #endregion

    #region TeachingLoadID
    /// <summary>
    /// Tutorial IDs come in two runs: 890000001 to 890000023, then 890000101 to 890000109. A new ID
    /// in either run must not reuse a number already taken.
    /// </summary>
    public const int TeachingID_System = 890000001;
    public const int TeachingID_EndBattle = 890000002;
    public const int TeachingID_Dragon_NoOnTime = 890000003;
    public const int TeachingID_Dragon = 890000004;
    public const int TeachingID_SpecialDaily = 890000005;
    public const int TeachingID_WorldBoss = 890000006;
    public const int TeachingID_PvP = 890000007;
    public const int TeachingID_Experiment = 890000008;
    public const int TeachingID_ActivitySection = 890000009;
    public const int TeachingID_EndBattleForMix = 890000010;
    public const int TeachingID_EndBattleForBreak = 890000011;
    public const int TeachingID_NewbieCeremony = 890000012;
    public const int TeachingID_EndBattleForInterup = 890000013;
    public const int TeachingID_EndFirstStageTeachFinish = 890000014;
    public const int TeachingID_Mail = 890000015;
    public const int TeachingID_DrawCard = 890000016;
    public const int TeachingID_WuDouPvP = 890000017;
    public const int TeachingID_AllianceOpen = 890000018;
    public const int TeachingID_Alliance = 890000019;
    public const int TeachingID_Yimo = 890000020;
    public const int TeachingID_Yimo_Tip = 890000021;
    public const int TeachingID_Stage_ReWard = 890000022; // v1.0是3星背景图不用,v1.3是在第一关胜利后提示通关奖励翻牌
    public const int TeachingID_Hero_View = 890000023;
    public const int TeachingID_Show_Fighting = 890000101;
    public const int TeachingID_Interup = 890000102;
    public const int TeachingID_Interup_After = 890000103;
    public const int TeachingID_Combo = 890000104;
    public const int TeachingID_Combo_Mid = 890000105;
    public const int TeachingID_Combo_After = 890000106;
    public const int TeachingID_Awake = 890000107;
    public const int TeachingID_Awake_After = 890000108;
    public const int TeachingID_Awake_Final = 890000109;
    #endregion

    #region 常驻的教学Index
    /// <summary>
    /// IDs run from 891000001 to 891000012 in declaration order, even though the Stage, Role and
    /// Backpack entries are interleaved.
    /// </summary>
    public const int TeachingContinueID_Stage_1 = 891000001;
    public const int TeachingContinueID_DrawCard_1 = 891000002;
    public const int TeachingContinueID_Role_1 = 891000003;
    public const int TeachingContinueID_Stage_2 = 891000004;
    public const int TeachingContinueID_Stage_3 = 891000005;
    public const int TeachingContinueID_Role_2 = 891000006;
    public const int TeachingContinueID_Role_3 = 891000007;
    public const int TeachingContinueID_Backpack_1 = 891000008;
    public const int TeachingContinueID_Role_4 = 891000009;
    public const int TeachingContinueID_Role_5 = 891000010;
    public const int TeachingContinueID_Role_6 = 891000011;
    public const int TeachingContinueID_Role_7 = 891000012;
    #endregion

    #region 奖励加载类型ID
    /// <summary>
    /// This is the only ID in its 892 block.
    /// </summary>
    public const int TeachingID_ActionID_System_Reward = 892000001;
    #endregion

    #region TeachingAction
    // ---SectionID
    public const int BattleTeach_SectionID = 102000001;
    /// <summary>
    /// The section IDs in this region are declared out of numeric order: 102000001, 102000002,
    /// 102000012, 102000052, 102000004 and 102000061.
    /// </summary>
    public const int BattleTeach2_SectionID = 102000002;
    // ---RoleID
    // -教学Section1
    public const int Teach1_ZaxID = 130000001;
    /// <summary>
    /// The Teach1 role IDs take 130000001 to 130000003. GLOBAL_NPC1_ID to GLOBAL_NPC5_ID further
    /// down take 130000005 to 130000009.
    /// </summary>
    public const int Teach1_AjilisID = 130000002;
    public const int Teach1_ZoeID = 130000003;
    // -教学Section2
    public const int Teach2_Selia = 130000010;
    public const int Teach2_Mamie = 130000011;
    public const int BattleTeach_ForMix_SectionID = 102000012;
    public const int BattleTeach_ForBreak_SectionID = 102000052;
    // -教学Section3
    public const int Teach2_FireStarDragon = 130000012;
    /// <summary>
    /// Teach2 role IDs run from 130000010 to 130000015, except Teach2_Zoe at 130000200.
    /// </summary>
    public const int Teach2_HaBi = 130000013;
    public const int Teach2_Zax = 130000014;
    public const int Teach2_Aji = 130000015;
    public const int Teach2_Zoe = 130000200;
    public const int BattleTeach_ForReward_SectionID = 102000004;

    //yimo1
    public const int BattleTeach_ForYimo_SectionID = 102000061;
    #endregion

    #region GlobalSearchButtonInputID
    /// <summary>
    /// "-1" is also the value of the static NullSetting field below, but the two are independent:
    /// reassigning NullSetting at run time leaves this const unchanged.
    /// </summary>
    public const string CLICKBTN_INPUTDEFAULTID = "-1";
    public const string Teaching_HomeDrawCardBtn_InputID = "25_03";
    /// <summary>
    /// These input IDs are underscore-joined pairs of two-digit strings, kept as text so that
    /// leading zeros survive.
    /// </summary>
    public const string Teaching_HomeNewbieCeremonyBtn_InputID = "25_09";
    #endregion

    public const int COUNTDOWN_TIME = 0;  // 等待时间，0为不等待
    public const string TUTORIAL_GODDESS = "g026_01";
    public const string STORYROLEMODEL = "_s";
    public const string ALMIGHTYINPUT = "1";    // 大教学万能ID 所有跳转计此0

    // [D]---------------- Display -----------------------------------------------
    public static string NullSetting = "-1";
    // [D-1]------- DrawCard-----------
    public static int GeneralDrawMachineID = 252000001;//基础抽卡机
    /// <summary>
    /// Unlike the const members, these draw machine IDs are mutable static fields, so any code can
    /// reassign them at run time, and readers see the current value rather than a compiled-in copy.
    /// </summary>
    public static int HeroDrawMachineID = 252000002;    // 英雄抽卡机
    public static int UnlimitedDrawMachineID = 252000021;// 限时抽卡机
    /// <summary>
    /// Each of the three name-length limits reads its own settings row, so changing one row does
    /// not affect the other two.
    /// </summary>
    public static int Player_Name_Length_Limit
    {
        get
        {
            return GetValue(eOtherSettings.Player_Name_Length_Limit);
        }
    }

    public static int Player_Name_Length_Limit_Jp
    {
        get
        {
            return GetValue(eOtherSettings.Player_Name_Length_Limit_Jp);
        }
    }
    public static int Player_Name_Length_Limit_En
    {
        get
        {
            return GetValue(eOtherSettings.Player_Name_Length_Limit_En);
        }
    }

    // [D-2]------- Roledata-----------
    public const char SKILL_HIDE = '1';    // 技能隐藏 
    /// <summary>
    /// These are char values, so they only match characters: '1' has code 49, and comparing it with
    /// the int 1 is false.
    /// </summary>
    public const char SKILL_DISPLAY = '2';    // 技能显示
    public const string NewRole_Background = "Goddess_GetChar";    //新增角色时背景图特效
    public const string NewRole_Foreground = "Gacha";    //新增角色时前景图特效

    // [D-3]------- portrait sort-----------
    public const string SORTTYPE = "CharacterGrowth.eSortType";
    /// <summary>
    /// These sort-type values are plain type-name strings, so renaming the referenced types does
    /// not update them.
    /// </summary>
    public const string SORTTYPE_TRAIN = "Training.eSortType";
    public const string SORTTYPE_BEHALF = "AccountInfo.eSortType";
    public const string SORTTYPE_TEAM = "EditorTeam.eSortType";

    /// <summary>
    /// PLUS and DIVIDE fetch localized game text from SettingsModule on every read, so they follow
    /// whatever text table is loaded at that moment.
    /// </summary>
    public static string PLUS
    {
        get { return Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.plus_text); }
    }

    public static string DIVIDE
    {
        get { return Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.fraction); }
    }

    /// <summary>
    /// Each of these three tutorial properties reads its own settings row on every access.
    /// </summary>
    public static int Teach_EquipImprove { get { return GetValue(eOtherSettings.Tutorial_Use_Equip); }//自动使用装备强化
    }
    public static int Teach_EquipBreakdown { get { return GetValue(eOtherSettings.Tutorial_Use_Equip_Break); } }//分解至10级 对应Actor消耗“分解N级装备”
    public static int Teach_EquipPromote { get { return GetValue(eOtherSettings.Tutorial_Use_Equip_StarUp); } }//自动使用装备升星配置

    /// <summary>
    /// These two effect names differ only in their final word, skill or hero.
    /// </summary>
    public const string VFX_HERO_USE_EXPBOOK_AND_IMPROVE_SKILL = "vfx_Heroupgrade_skill";
    public const string VFX_HERO_PROMOTE_QUALITY = "vfx_Heroupgrade_hero";

    /// <summary>
    /// Each quality code pairs with the resource name in the next block, in the same order: 101
    /// with Score_D, up to 501 with Score_S. Adding a tier means adding one constant to each block.
    /// </summary>
    public const int AbQuality_Black = 101;    // 不品质
    public const int AbQuality_Green = 201;    // 绿色品质
    public const int AbQuality_Blue = 301;    // 蓝色品质
    public const int AbQuality_Purple = 401;    // 紫色品质
    public const int AbQuality_Golden = 501;    // 金色品质

    public const string AbQuality_Black_Resource = "Score_D";
    public const string AbQuality_Green_Resource = "Score_C";
    public const string AbQuality_Blue_Resource = "Score_B";
    public const string AbQuality_Purple_Resource = "Score_A";
    public const string AbQuality_Golden_Resource = "Score_S";

    /// <summary>
    /// The in and out names differ only in their middle word.
    /// </summary>
    public const string ROLE_TRANSFER_ROOM_IN = "HeroSoul_in_Anima";    // Anima分解进  
    public const string ROLE_TRANSFER_ROOM_OUT = "HeroSoul_out_Anima";    // Anima分解出   

    // [D-4]------- equip season -----------
    public const string EQ_IMPROVE_EFFECT = "Global_Strengthen";    // 强化特效
    public const string EQ_PROMOTE_EFFECT = "Global_StarUP";    // 升星特效

    /// <summary>
    /// Unattributed and FighterJob share the string "fighters_s", so both resolve to the same
    /// resource. Changing one constant does not change the other.
    /// </summary>
    public const string Unattributed = "fighters_s";    // 无属性
    /// <summary>
    /// The element numbers here are Fire 1, Earth 2, Wind 3, Water 4, Holy 5 and Dark 6. The Ex_
    /// icons further down number the elements differently, so one set cannot be derived from the
    /// other.
    /// </summary>
    public const string FireAttributed = "battleelement_1-s";    // 火属性
    public const string EarthAttributed = "battleelement_2-s";    // 土属性
    public const string WindAttributed = "battleelement_3-s";    // 风属性
    public const string WaterAttributed = "battleelement_4-s";    // 水属性
    public const string HolyAttributed = "battleelement_5-s";    // 光属性
    public const string DarkAttributed = "battleelement_6-s";    // 暗属性
    public const string GuardJob = "guard_s";    // 守卫
    public const string FighterJob = "fighters_s";    // 战士
    public const string ArcherJob = "archer_s";    // 弓手
    public const string PriestJob = "priest_s";    // 牧师
    public const string MasterJob = "master_s";    // 法师
    /// <summary>
    /// PhysicsATK and MagicATK differ in their third digit as well as their last, unlike the
    /// consecutive ATTRIBUTE_ IDs from 140000001 further down.
    /// </summary>
    public const int PhysicsATK = 141000001;    // 物理攻击
    public const int MagicATK = 142000002;    // 魔法攻击
    /// <summary>
    /// These divisors are float, so dividing an int by them keeps the fraction. For example, 25 /
    /// PERCENT gives 0.25, where 25 / 100 in integer arithmetic gives 0.
    /// </summary>
    public const float RATE_ONE = 1.0f;    //倍率1
    public const float PERCENT = 100.0f;    //百分比
    public const float PERMILL = 1000.0f;   //千分比
    public const float PERTENMILL = 10000.0f;   //万分比

    public const string Default_pic_Name = "default_pic";
    public const string Default_Qualitybox_Name = "Qualitybox_default";

    #region  PvP与物品赠送有关
    /// <summary>
    /// These two log type IDs are consecutive.
    /// </summary>
    public const int LOG_TYPE_CHANGE_VOCATION = 692000006;
    public const int LOG_TYPE_GIVE_BOX = 692000007;
    #endregion

    #region  系统公告所需物品ID
    public const int CO_BATTLE_OPEN_LV = 691000018;
    #endregion

    #region 武斗计数BTM
    /// <summary>
    /// The WuDou item IDs 200000042 and 200000043 follow the same pattern as the PvP pair 200000023
    /// and 200000024, and its store ID 570000009 shares a block with PvP_StepTollStoreID 570000001.
    /// </summary>
    public const int WuDou_StepTollStoreID = 570000009;
    public const int WuDou_CoinItemID = 200000042;
    public const int WuDou_ChallengeItemID = 200000043;
    #endregion

    #region PvP相关
    public const int CeremonyBonusReceiveDay = 1;   // 新人典礼领取奖励天数
    public const int CeremonyMissionCompleteCount = 100;   // 新人典礼活动达成次数
    public const int CeremonyBonusExtraReceiveHours = 24;   // 新人典礼领取额外的时间(以1小时为单位)
    /// <summary>
    /// 5000 is a rank count, unlike the nine-digit IDs around it.
    /// </summary>
    public const int PvP_LastBonusRank = 5000;  // pvp领取发奖名次限制 
    public const int PvP_StepTollStoreID = 570000001;   // pvp阶段挑战消耗store表（getlabelName以获取对应的描述）
    public const int PvP_Coin_ItemID = 200000023;   // pvp阶段挑战 挑战基础组页消耗币种（getlabelName以获取对应的描述）
    public const int PvP_ChallengeCountItemID = 200000024;   // pvp阶段挑战 挑战次数购买（getlabelName以获取对应的描述）
    /// <summary>
    /// Both key strings equal their constant names, so renaming the constant does not change the
    /// stored key.
    /// </summary>
    public const string PVPFakeData = "PVPFakeData"; // 扫荡状态的所有假数据KEY
    public const string PVPLastEnterDay = "PVPLastEnterDay"; // 当前时间是的日期

    #endregion

    // [E]---------------- Sound -----------------------------------------------

    public const string SE_ClickInto = "01_ClickInto";
    /// <summary>
    /// The numeric prefixes in these sound names do not follow declaration order, so the next free
    /// number cannot be found by reading down the list.
    /// </summary>
    public const string SE_ClickBack = "02_ClickBack";
    public const string SE_SwitchPage = "03_SwitchPage";
    public const string SE_ClickToUse1 = "04_ClickToUse1";
    public const string SE_ClickToUse2 = "05_ClickToUse2";
    public const string SE_Celebration = "07_Celebration";
    public const string SE_HomeRight = "28_EnterRightSide";
    public const string SE_HomeRole = "21_EnterRole";
    public const string SE_HomeBag = "22_EnterBag";
    public const string SE_HomeQuest = "23_EnterQuest";
    public const string SE_HomeGacha = "24_EnterGacha";
    public const string SE_HomeTraining = "25_EnterTraining";
    public const string SE_HomeRoleLibrary = "26_EnterRoleLibrary";
    public const string SE_HomeCostumes = "27_EnterCostumes";
    public const string SE_HomeIAP = "33_Benefits";
    public const string SE_HomeRank = "35_Ranking";
    public const string SE_HomeAlliance = "29_Alliance";
    public const string SE_HomeMail = "38_Mailbox";
    public const string SE_HomeFriend = "39_Friends";
    public const string SE_HomeStore = "34_Store";
    public const string SE_HomeAchievement = "30_achievement";
    public const string SE_HomeColiseum = "37_Combat";
    public const string SE_HomeStage = "36_Adventure";
    public const string SE_HomeCeremony = "32_Ceremony";
    public const string SE_HomeCompose = "31_Compose";
    public const string SE_HomeNotice = "40_Notice";
    public const string SE_HomeAccountInfo = "41_Accountinfo";
    public const string SE_Adventure_Stage = "50_battle_game_start"; //冒险主线
    public const string SE_Adventure_DayStage = "51_EenterLimitedChallenge";    //限时挑战
    public const string SE_Adventure_Experiment = "52_EenterTrial";   //试炼
    public const string SE_Adventure_Activity = "53_EenterEvent";   //活动
    public const string SE_Stage_Level = "54_EenterStage";   //主线段落切入
    public const string SE_Stage_Next = "08_ChapterSwitch"; //主线段落切换
    public const string SE_Stage_Fight = "55_StageStart";   //主线开始战斗
    public const string SE_Coliseum_WuDou = "57_EenterWuDou";   //切入武斗
    public const string SE_Coliseum_PVP = "58_EenterPVP";   //切入竞技场
    public const string SE_Coliseum_Yimo = "59_EenterYimo"; //切入谊剿
    public const string SE_PVP_Reward = "61_PVPReward"; //PVP领取奖励
    public const string SE_PVP_Challenge = "60_PVPStart";   //PVP挑战开始
    #endregion

    #region NPCData

    /// <summary>
    /// The NPC setting IDs in this class run from 397000007 to 397000010 across several regions.
    /// </summary>
    public const int NPC_SETTING_ID = 397000007;
    #endregion

    // -------------------Freindship Adventure-------------
    public const int SPECIAL_STAGEID = 129000000;

    // -------------------Attribute-------------
    public const string MATK_ICON = "Attributes_mAtk";
    public const string PATK_ICON = "Attributes_pAtk";
    public const string GENERAL_ICON = "Attributes_No";
    /// <summary>
    /// These three attribute definition IDs are consecutive, from 140000001 to 140000003.
    /// </summary>
    public const int ATTRIBUTE_ATKDefindID = 140000001;
    public const int ATTRIBUTE_MIGDefindID = 140000002;
    public const int ATTRIBUTE_GENDefindID = 140000003;

    public const string SEX_MALE = "Sex_male";
    public const string SEX_FEMALE = "Sex_female";
    public const string SEX_NONE = "Sex_none";

    public const string Ex_InterupIcon = "interruption_0";
    /// <summary>
    /// Each element has a starter and a chase icon sharing one digit: Earth 1, Water 2, Fire 3,
    /// Wind 4, Light 5 and Dark 6. The interruption icon uses 0.
    /// </summary>
    public const string Ex_FireStart = "starter_3";
    public const string Ex_FireCombo = "chase_3";
    public const string Ex_WaterStart = "starter_2";
    public const string Ex_WaterCombo = "chase_2";
    public const string Ex_WindStart = "starter_4";
    public const string Ex_WindCombo = "chase_4";
    public const string Ex_EarthStart = "starter_1";
    public const string Ex_EarthCombo = "chase_1";
    public const string Ex_LightStart = "starter_5";
    public const string Ex_LightCombo = "chase_5";
    public const string Ex_DarkStart = "starter_6";
    public const string Ex_DarkCombo = "chase_6";

    /// <summary>
    /// These three are mutable static fields, not const, so their current values can be changed at
    /// run time by any code.
    /// </summary>
    public static int COS_PROPERTY_LENGTH = 4;
    public static int RANK_SPECIAL_MARK_NUM = 9999;

    // ------------------StarMark_it
    public static float ROLE_STAR_HIEGH_FUNC_VALUE = 120;
    #region HomeData
    /// <summary>
    /// STORE_SETTINGS_ID sits in the 398 block, one above the 397 NPC setting IDs.
    /// </summary>
    public const int NPC_IAPSTORE_SETTING_ID = 397000008;
    public const int STORE_SETTINGS_ID = 398000001;

    public const int GLOBAL_NPC1_ID = 130000005;
    public const int GLOBAL_NPC2_ID = 130000006;
    public const int GLOBAL_NPC3_ID = 130000007;
    public const int GLOBAL_NPC4_ID = 130000008;
    public const int GLOBAL_NPC5_ID = 130000009;

    #endregion
    #region settingsData

    /// <summary>
    /// These are lookup keys for stored data. Changing a key string means values saved under the
    /// old string are no longer found by lookups that use the new one.
    /// </summary>
    public const string GiveFiveStar_PlayerPrefsKey = "GiveFiveStar_PlayerPrefsKey_x";
    public const string GiveFiveStar_KeyByItemBox = "GiveFiveStar_KeyByItemBox";
    public const string ScreenQuality_PlayerPrefsKey = "ScreenQuality_PlayerPrefsKeyss";
    public const string ScreenSaveEnergy_PlayerPrefsKey = "ScreenSaveEnergy_PlayerPrefsKeyeew";
    public const string Encrytion_RoleLV = "RoleLV";
    public const string Encrytion_RoleStar = "RoleStar";
    public const string EnterActivityStageTimeKey = "EnterActivityStageTimeKey";

    /// <summary>
    /// These key strings are mutable static fields. Reassigning one at run time redirects later
    /// reads and writes to a different stored entry.
    /// </summary>
    public static string PlayerBGM_Settings_Key = "GameBGM";
    public static string PlayerSE_AndVoice_Settings_Key = "GameSE_AndVoice";
    public static string SDK_Notify_Settings_Key = "SDK_Notify_Settings_Key_kse";
    public static string isShowSocialPic_Key = "isShowSocialPic_Keysdfsdf";
    public static string isShowStory_Key = "isisShowStory_Key_Keysdfsdf";
    public static string isOpPlayState_Key = "isOpPlayState";
    #endregion

    #region HomeData for GiftPackage
    /// <summary>
    /// This value falls between NPC_IAPSTORE_SETTING_ID 397000008 and NPC_GROWNUP_SETTING_ID
    /// 397000010.
    /// </summary>
    public const int NPC_GIFTPACKAGE_SETTING_ID = 397000009;
    #endregion
    #region  for GrowUp GiftPackage
    /// <summary>
    /// 用于成长福利功能的NPC  策亚
    /// </summary>
    public const int NPC_GROWNUP_SETTING_ID = 397000010;
    /// <summary>
    /// 用于成长福利功能的Act资源  小天使女神魔像   心愿发射器=g026_01
    /// </summary>
    public const string NPC_Goddess_Wish_Pool_ID = "g026_01";

    /// <summary>
    /// SECOND_GIFTPACKAGE_RECOMMEND_NAME is a plain name string, while the type ID next to it is
    /// numeric.
    /// </summary>
    public const int SECOND_GIFTPACKAGE_TYPE_ID = 797010000;
    public const string SECOND_GIFTPACKAGE_RECOMMEND_NAME = "ReceiveFirstIAPGift";
    #endregion

    #region 活动数据字段
    /// <summary>
    /// These four field names share the suffix Data, apart from the loading tip name, which has a
    /// longer suffix.
    /// </summary>
    public const string Activity_TipLoading = "TipLoadingPictureData";
    public const string Activity_InGameBanner = "InGameBannerData";
    public const string Activity_RoleLibrary = "RoleLibraryData";
    public const string Activity_BBQ = "BBQData";
    #endregion

    #region 其他配置信息

    /// <summary>
    /// 战队最大等级（应用功能自定义设置ID：1，对应其他设置表）
    /// </summary>
    public static int MAX_PlAYER_LEVEL
    {
        // Like every property in this region, this getter makes a new table lookup through
        // GetValue on each read rather than keeping the result.
        get
        {
            return GetValue(eOtherSettings.PlayerLvUpperbound);
        }
    }
    /// <summary>
    /// 技能点数量（应用功能自定义设置ID：300000，对应其他设置表）
    /// </summary>
    public static int MAX_SKILLPOINT
    {
        get
        {
            return GetValue(eOtherSettings.SkillPointAmount);
        }
    }

    /// <summary>
    /// 角色可提升等级上限（应用功能自定义设置ID：800000，对应其他设置表）
    /// </summary>
    public static int LimitRoleLvByOtherSetting
    {
        get
        {
            return GetValue(eOtherSettings.RoleLvUpperbound);
        }
    }
    /// <summary>
    /// 装备可提升等级上限（应用功能自定义设置ID：390000，对应其他设置表）
    /// </summary>
    public static int LimitEquipLvByOtherSetting
    {
        get
        {
            return GetValue(eOtherSettings.Equip_MaxLevel);
        }
    }
    /// <summary>
    /// 技能隐藏值（应用功能自定义设置ID：7040000011，对应其他设置表）
    /// </summary>
    public static int SkillDisplayMask
    {
        get
        {
            return GetValue(eOtherSettings.SkillDisplayMask);
        }
    }
    /// <summary>
    /// 角色显示装备数值设定（应用功能自定义设置ID：3070000015，对应其他设置表）
    /// </summary>
    public static int AmountLimit_Equip
    {
        get
        {
            return GetValue(eOtherSettings.EquipBpUpperbound);
        }
    }
    /// <summary>
    /// 物品界面显示装备上限（应用功能自定义设置ID： 90000001，对应其他设置表）
    /// </summary>
    public static int PACKLIMIT_AMOUNT
    {
        get
        {
            return GetValue(eOtherSettings.ItemBpUpperbound);
        }
    }
    /// <summary>
    /// 批量使用物品数量（应用功能自定义设置ID：90000006，对应其他设置表）
    /// </summary>
    public static int PACKBATCHITEM_AMOUNT
    {
        get
        {
            return GetValue(eOtherSettings.BACKPACK_MULTISALE_NUM);
        }
    }
    /// <summary>
    /// This and the following properties each read one settings row on every access, and return the
    /// row's value unchanged.
    /// </summary>
    public static int ALLIANCE_LETTER_CONTENT_LENGTH
    {
        get
        {
            return GetValue(eOtherSettings.AllianceLetter_WordsLimit);
        }
    }

    public static int EQUIPBROKEN_AMOUNT
    {
        get
        {
            return GetValue(eOtherSettings.EQUIPBROKEN_AMOUNT);
        }
    }
    /// <summary>
    /// The int setting is narrowed to byte. In C#'s default unchecked context, values outside 0 to
    /// 255 wrap: for example, 300 becomes 44.
    /// </summary>
    public static byte OthersettingID_MaxGemstoneLv
    {
        get
        {
            return (byte)(GetValue(eOtherSettings.OthersettingID_MaxGemstoneLv));
        }
    }
    /// <summary>
    /// The settings row is returned without any clamping.
    /// </summary>
    public static int MaxAstrolableLv
    {
        get
        {
            return GetValue(eOtherSettings.MaxAstrolableLv);
        }
    }
    public static int MAXBBQNUMBER
    {
        get
        {
            return GetValue(eOtherSettings.MAXBBQNUMBER);
        }
    }
    public static int CHATROOM_PRIVATE_NUM
    {
        get { return GetValue(eOtherSettings.CHATROOM_PRIVATE_NUM); }
    }
    public static int CHATROOM_MESSAGEWORD_NUM
    {
        get { return GetValue(eOtherSettings.CHATROOM_MESSAGEWORD_NUM); }
    }
    public static int GODDESS_MOOD_REFRESH_COST
    {
        get { return GetValue(eOtherSettings.GODDESS_MOOD_REFRESH_COST); }
    }
    public static int PvP_RankInTen
    {
        get { return GetValue(eOtherSettings.PvP_RankInTen); }
    }
    public static int NullDataOnSetting
    {
        get { return GetValue(eOtherSettings.NullDataOnSetting); }
    }
    public static int ROLE_COUNT_IN_PVE_TEAM
    {
        get { return GetValue(eOtherSettings.ROLE_COUNT_IN_PVE_TEAM); }
    }
    public static int ROLE_STAR_COUNT
    {
        get { return GetValue(eOtherSettings.ROLE_STAR_COUNT); }
    }
    public static int ROLE_DESTINY_COUNT
    {
        get { return GetValue(eOtherSettings.ROLE_DESTINY_COUNT); }
    }
    /// <summary>
    /// MAIL_ANNEX_COUNT, MAIL_GETALLANNEX_COUNT and MAIL_COUNT each come from a separate settings
    /// row.
    /// </summary>
    public static int MAIL_ANNEX_COUNT
    {
        get { return GetValue(eOtherSettings.MAIL_ANNEX_COUNT); }
    }
    public static int MAIL_GETALLANNEX_COUNT
    {
        get { return GetValue(eOtherSettings.MAIL_GETALLANNEX_COUNT); }
    }
    public static int MAIL_COUNT
    {
        get { return GetValue(eOtherSettings.MAIL_COUNT); }
    }
    /// <summary>
    /// 装备碎片 type short
    /// </summary>
    public static int PhyFrgmtItemID { get { return GetValue(eOtherSettings.EquipStarUp_Common_Physical); } }
    /// <summary>
    /// 阿卡达碎片 type short
    /// </summary>
    public static int MagFrgmtItemID { get { return GetValue(eOtherSettings.EquipStarUp_Common_Magic); } }
    /// <summary>
    /// 稀有碎片 type short
    /// </summary>
    public static int RareFrgmtItemID { get { return GetValue(eOtherSettings.EquipStarUp_Rare); } }
    /// <summary>
    /// 史诗碎片 type short
    /// </summary>
    public static int UltFrgmtItemID { get { return GetValue(eOtherSettings.EquipStarUp_Ultra); } }


    /// <summary>
    /// 武斗打荷CD时间
    /// </summary>
    public static int WUDOU_REFRESH_CD_TIME
    {
        // The value is returned in whatever unit the settings row stores; no conversion happens
        // here.
        get { return GetValue(eOtherSettings.WuDou_RankRefresh_Time); }
    }
    /// <summary>
    /// 武斗战斗打荷CD时间
    /// </summary>
    public static int WUDOU_BATTLE_CD_TIME
    {
        get { return GetValue(eOtherSettings.WuDou_BattleCD_Time); }
    }
    /// <summary>
    /// 武斗每日挑战次数
    /// </summary>
    public static int WUDOU_CHALLENGE_COUNT
    {
        get { return GetValue(eOtherSettings.WuDou_BattleCount); }
    }
    /// <summary>
    /// 武斗Beta
    /// </summary>
    public static bool WUDOU_ISBETA
    {
        // The result is true only when the stored value is exactly 1, so 0, 2 or any negative
        // value all give false.
        get { return GetValue(eOtherSettings.WuDou_BETA_Open) == 1; }
    }
    public static int YIMO_CHALLENGE_COUNT
    {
        get { return GetValue(eOtherSettings.YimoDailyCountMax); }
    }

    /// <summary>
    /// 装备分解回收提升粉末折损比率
    /// </summary>
    public static double RateOfImproveDustForBackdown
    {
        get
        {
            // The int divided by the float PERTENMILL yields a float, which is then widened to
            // double, so the result carries float precision. For example, a stored 2500 gives
            // 0.25.
            return GetValue(eOtherSettings.EquipSalvage_PowderRefundRate) / PERTENMILL;
        }
    }

    /// <summary>
    /// 装备分解回收进化碎片折损比率
    /// </summary>
    public static double RateOfFragmentForBackdown
    {
        get
        {
            // The same ten-thousandths scaling applies as above: a stored 10000 gives 1.0.
            return GetValue(eOtherSettings.EquipStarUp_RefundRate) / PERTENMILL;
        }
    }

    /// <summary>
    /// 装备分解回收进化碎片折损比率
    /// </summary>
    public static double RateOfUltFragForBackdown
    {
        get
        {
            // This reads the ultra-gain refund row, a different row from
            // RateOfFragmentForBackdown, even though both share the same summary.
            return GetValue(eOtherSettings.EquipSalvage_UltraGainRefundRate) / PERTENMILL;
        }
    }

    /// <summary>
    /// 体力回满默认值
    /// </summary>
    public static int ENERGYMAXVALUE
    {
        // This is returned unscaled, unlike the rate properties above.
        get { return GetValue(eOtherSettings.EnergyMaxValue); }
    }
    /// <summary>
    /// 体力购买数
    /// </summary>
    public static int EACHBUYENERGY
    {
        get { return GetValue(eOtherSettings.StaminaBuyAmount); }
    }

    /// <summary>
    /// 抽卡高概率起算点
    /// </summary>
    public static int DrawEffProbability_SSR
    {
        // The three draw thresholds map in reverse: Step3 feeds the SSR property, Step2 feeds LR,
        // and Step1 feeds Sign.
        get { return GetValue(eOtherSettings.DrawCardShow_Step3); }
    }

    /// <summary>
    /// 抽卡紫色卡起算点
    /// </summary>
    public static int DrawEffProbability_LR
    {
        get { return GetValue(eOtherSettings.DrawCardShow_Step2); }
    }

    /// <summary>
    /// 抽卡标记起算点
    /// </summary>
    public static int DrawEffProbability_Sign
    {
        get { return GetValue(eOtherSettings.DrawCardShow_Step1); }
    }

    /// <summary>
    /// 特殊段落表RegionID
    /// </summary>
    public static int SpecialRegionID
    {
        get { return GetValue(eOtherSettings.SpecialRegionID); }
    }

    /// <summary>
    /// This returns only the value field of the row found by GetOtherSetting. It is the single path
    /// every table-backed property here uses.
    /// </summary>
    private static int GetValue(eOtherSettings iType)
    {
        return GetOtherSetting(iType).value;
    }

    /// <summary>
    /// The enum member is cast to int and used as the primary key on the otherSettingsID column.
    /// The enum's numeric values must therefore match the table's IDs exactly.
    /// </summary>
    private static OtherSettingsData GetOtherSetting(eOtherSettings iType)
    {
        // Each call queries the SettingsModule singleton directly; there is no local cache between
        // calls.
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)iType);
    }
    #endregion

    /// <summary>
    /// The string value equals the constant's name.
    /// </summary>
    public const string IapProductType = "IapProductType";
    /// <summary>
    /// Two constants are declared in one statement, and each string equals its own name.
    /// </summary>
    public const string Dialog_Happy = "Dialog_Happy", Dialog_2 = "Dialog_2";
    /// <summary>
    /// "Default" is the name of Unity's built-in sorting layer.
    /// </summary>
    public const string normalSortingLayerName = "Default";
    /// <summary> Camera2D depth kept free beyond the UI layers; GetPlaneDistance_ByOrderInLayerNum takes these 500 off again. </summary>
    public const int Default_ReservedCameraSpaceInLayers = 500;
    /// <summary> MixItemsPacket.actionType: 1 mixes equipment fragments (as RoleGrowthNetWorkModule.Request_ComposeEquipFragment sends). </summary>
    public enum ComposeNextState { toComplete = 0, toReview = 1 }
}
