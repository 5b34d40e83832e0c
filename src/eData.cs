/// <summary>
/// Declares only enums, with no methods or state, each tying names to fixed int codes. Several
/// enums give one value a second name, so those names compare equal, cannot both be case labels in
/// one switch, and ToString on the shared value may return either. Some enums have no member at 0,
/// so a default or zero-filled field of that type names nothing. Casting an int to any of these
/// types never checks it against the members, so Enum.IsDefined is needed to reject unknown codes.
/// </summary>
public enum eOtherSettings
{
	/// <summary>
	/// Values run from 0 to 237 in declaration order with no gap, so a loop over 0..237 reaches
	/// each setting once, and an array of length 238 can be indexed by the int value.
	/// </summary>
	expBookImpPrecent = 0,
	ItemBpUpperbound = 1,
	GemBpUpperbound = 2,
	EquipBpUpperbound = 3,
	ItemHeapAmount = 4,
	SkillPointAmount = 5,
	RoleLvUpperbound = 6,
	StageMultiWipeVIPLV = 7,
	SeicialMultiWipeVIPLV = 8,
	ChargeSwitchToPlayerEXPRate = 9,
	CoinProduceSTSD = 10,
	StaminaProduceSTSD = 11,
	PlayerZodiacBuffCount = 12,
	RoleZodiacBuffCount = 13,
	ZodiacBuffPrice = 14,
	ZodiacBuffGift = 15,
	ZodiacBuffMinValue = 16,
	ZodiacBuffMaxValue = 17,
	ZodiacBuffAddRange = 18,
	ChatroomMessageMaxValue = 19,
	TreasureExtensionStay = 20,
	EnergyRefreshTime = 21,
	GemStarUpLimit = 22,
	GemMixBasicLv = 23,
	GemMixMaterialBasicLv = 24,
	GemStarMixBasicLv = 25,
	CurrencyMaxValue = 26,
	EnergyMaxValue = 27,
	DragonRefreshTime = 28,
	DragonRefreshMoney = 29,
	DragonContributePoint = 30,
	DragonRankContributePoint = 31,
	GoddessNormalExp = 32,
	GoddessGoodCritExp = 33,
	GoddessGoodCritChance = 34,
	GoddessExtremeCritExp = 35,
	GoddessExtremeCritChance = 36,
	GoddessMoodUpCost = 37,
	GoddessMoodUpFreeTimes = 38,
	DragonRefreshContributePoint = 39,
	AccountReName = 40,
	AccountQuestion = 41,
	WorldBossTeamNum = 42,
	WorldBossMaxFightNum = 43,
	DragonRefreshRankTime = 44,
	SkillReplySec = 45,
	PVPChallengeMoney = 46,
	PVPFreeChallengeNum = 47,
	PVPRefreshMoney = 48,
	PVPFreeRefreshNum = 49,
	PVPRefreshCDSec = 50,
	CostumesTurnTime = 51,
	SkillPointLimit = 52,
	PVPWorshipReward = 53,
	PVPBeWorshipedReward = 54,
	EquipDrawMachineFreeCounts = 55,
	RoleDrawMachineFreeCounts = 56,
	SoulDrawMachineFreeCounts = 57,
	ROLE_COUNT_IN_PVE_TEAM = 58,
	Binding_Reward = 59,
	ROLE_STAR_COUNT = 60,
	ROLE_DESTINY_COUNT = 61,
	MAIL_ANNEX_COUNT = 62,
	MAIL_GETALLANNEX_COUNT = 63,
	MAIL_COUNT = 64,
	ROLE_JOB_TYPE = 65,
	EXPBOOK_QUALITY_AMOUNT = 66,
	EQUIPBROKEN_AMOUNT = 67,
	OthersettingID_MaxGemstoneLv = 68,
	BackpackWidthAmount = 69,
	MaxAstrolableLv = 70,
	CoinBuyCri1Rate = 71,
	CoinBuyCri1Amp = 72,
	CoinBuyCri2Rate = 73,
	SOUL_DRAW_REWARD_NUM = 74,
	MAX_ZODIACFREEBUFF_TIMES = 75,
	ZodiacDiamondCost = 76,
	ZodiacLevel = 77,
	MAXBBQNUMBER = 78,
	EQUIP_BREAKDOWN_AMOUNT = 79,
	CoinBuyCri2Amp = 80,
	StaminaBuyAmount = 81,
	CHATROOM_PRIVATE_NUM = 82,
	CHATROOM_MESSAGEWORD_NUM = 83,
	GODDESS_MOOD_REFRESH_COST = 84,
	PvP_RankInTen = 85,
	NullDataOnSetting = 86,
	GoddessExpDecay = 87,
	SkillDisplayMask = 88,
	BACKPACK_MULTISALE_NUM = 89,
	OneWaveMaxEnemys = 90,
	PVP_MAPID = 91,
	SecondPromoteTimeRange = 92,
	MARQUEE_MOVELOCATION = 93,
	MARQUEE_QueuePickFromStack = 94,
	MARQUEE_ExistTimer = 95,
	GoddesLvUpperbound = 96,
	AllianceLvUpperbound = 97,
	HVUpperbound = 98,
	PlayerLvUpperbound = 99,
	MARQUEE_TempStack1Limit = 100,
	AllianceLetter_WordsLimit = 101,
	SOCIAL_SHARED_COUNT = 102,
	EquipSalvage_PowderRefundRate = 103,
	Player_Name_Length_Limit = 104,
	Tutorial_Use_Equip = 105,
	Tutorial_Use_Item = 106,
	Tutorial_Skip_ShowUp_Time = 107,
	Tutorial_Skip_ShowUp_Second = 108,
	Tutorial_Use_Equip_Break = 109,
	WorldBoss_Buff_Time = 110,
	WorldBoss_Report_Num = 111,
	PurpleEquipSalvage_UltraGainRate = 112,
	GoldEquipSalvage_UltraGainRate = 113,
	EquipSalvage_UltraGainAmount = 114,
	EquipSalvage_UltraGainRefundRate = 115,
	EquipStarUp_Common_Physical = 116,
	EquipStarUp_Common_Magic = 117,
	EquipStarUp_Rare = 118,
	EquipStarUp_Ultra = 119,
	EquipStarUp_RefundRate = 120,
	Experiment_RestoreCount = 121,
	Experiment_ResetTime = 122,
	Experiment_FinalTestCount = 123,
	Equip_MaxLevel = 124,
	Experiment_EnemyInitialMana = 125,
	WB_RankInfoSwitchTime = 126,
	ShopAdvertisementCD = 127,
	AskGiveFiveStar_DrawCardStarLv = 128,
	AskGiveFiveStar_AccountLv = 129,
	PVP_WinningStreak_Point = 130,
	PVP_WinningStreak_PointLimit = 131,
	Tutorial_Use_Role_1 = 132,
	Tutorial_Use_Role_2 = 133,
	Tutorial_Use_Role_3 = 134,
	Tutorial_Use_Role_4 = 135,
	WorldBossExtraTicket = 136,
	SpecialRegionID = 137,
	AutoBattle_EnableVip = 138,
	BattleSpeedUp2_EnableVip = 139,
	BattleSpeedUp4_EnableVip = 140,
	PuchaseSkillPoint = 141,
	PuchaseSkillPoint_Gain = 142,
	ExtraEnergy_GatheringGift = 143,
	RunIntoPVPTrainerUpperScore = 144,
	WorldBossIntegral_RefreshCount = 145,
	WorldBossIntegral_RefreshMoney = 146,
	WorldBossIntegral_storeID = 147,
	WorldBossMaxFightNum_Time = 148,
	CoBattleBoss_EnemyType = 149,
	CoBattleBoss_EnemyType_free = 150,
	CoBattleBossIntegral_storeID = 151,
	CoBattleBossRoomCD_Time = 152,
	Tutorial_Use_Equip_StarUp = 153,
	FirstIAP_rewardID = 154,
	WB_FriendLimit = 155,
	NewIAP_Time = 156,
	GetNewRolePush = 157,
	GetNewRolePushUrl = 158,
	FirstIAP_rewardID2 = 159,
	NewIAP_Banner = 160,
	CoinProduceSTSD_10 = 161,
	WuDou_RankRefresh_Time = 162,
	WuDou_BattleCD_Time = 163,
	prepareAutoBattleWaitTime = 164,
	WuDou_BattleCount = 165,
	WuDou_BETA_Open = 166,
	Tutorial_Use_SpecialArea = 167,
	WuDouExtraTicket = 168,
	WuDouPVP_MAPID = 169,
	GrowthCeremony_VIP = 170,
	GrowthCeremony_Cost = 171,
	DrawMachineShowGapTime = 172,
	BattleLogIP = 173,
	BattleLogPort = 174,
	StartSectionID = 175,
	WB_AtkNpcNum = 176,
	YimoDailyCountMax = 177,
	YimoStepPurchaseID = 178,
	YimoBattleTime = 179,
	YimoDailyStartTime = 180,
	YimoDailyEndTime = 181,
	Jp_RuleUrl_Test = 182,
	YimoPopUp_MinRandomTime = 183,
	YimoPopUp_MaxRandomTime = 184,
	DrawCardShow_Step1 = 185,
	DrawCardShow_Step2 = 186,
	DrawCardShow_Step3 = 187,
	ShowFirstIAP_TwR = 188,
	ShowFirstIAP_Jp = 189,
	ShowFirstIAP_SE_Asia = 190,
	Player_Name_Length_Limit_Jp = 191,
	Player_Name_Length_Limit_En = 192,
	Url_LineAt = 193,
	CoBattleContentUrl = 194,
	CoBattleActUrl = 195,
	YimoDailyLvDown = 196,
	YimoDailyStartLv = 197,
	Jp_IAP_RuleUrl_1 = 198,
	Jp_IAP_RuleUrl_2 = 199,
	LoginReward_Role = 200,
	Teaching_Ceremony_TwR = 201,
	Teaching_Ceremony_Jp = 202,
	Teaching_Ceremony_SE_Asia = 203,
	Url_Instagram = 204,
	Jp_RuleUrl_Official = 205,
	FirstIAP_rewardID_Jp = 206,
	FirstIAP_rewardID_SE_Asia = 207,
	MyCard_Url = 208,
	Pursuit_URL = 209,
	Pursuit_URL_JP = 210,
	Pursuit_URL_Asia = 211,
	FiveStar_URL = 212,
	FiveStar_URL_JP = 213,
	FiveStar_URL_Asia = 214,
	FiveStar_ItemBox = 215,
	FiveStar_ItemBox_JP = 216,
	FiveStar_ItemBox_Asia = 217,
	AdReward_GetDiamond = 218,
	Hami_Month_Reward = 219,
	Hami_Day_Reward = 220,
	LineAt_State = 221,
	LineAt_State_JP = 222,
	LineAt_State_Asia = 223,
	FBJoin_State = 224,
	FBJoin_State_JP = 225,
	FBJoin_State_Asia = 226,
	Instagram_State = 227,
	Instagram_State_JP = 228,
	Instagram_State_Asia = 229,
	FBJoin_URL = 230,
	UserLaw_URL = 231,
	Privacy_Law = 232,
	Hami_SendTime = 233,
	Hami_Url = 234,
	Hami_AppID = 235,
	Hami_Post = 236,
	DrawMachineFiveStarDialogMinRank = 237,
	/// <summary>
	/// Shares 218 with AdReward_GetDiamond, so the two names compare equal and ToString on 218 may
	/// return either of them.
	/// </summary>
	cashDiamondAdDailyExAmount = AdReward_GetDiamond,
}

/// <summary>
/// None (-1) lies outside 0..3, and Max (4) equals the count of members 0 to 3, so a loop written
/// as i &lt; Max starting at 0 skips both None and Max.
/// </summary>
public enum eP2TriggerType
{
	None = -1,
	CastAwkaeSub = 0,
	LessHp = 1,
	Timer = 2,
	DeadCast = 3,
	Max = 4,
    /// <summary>
    /// UseAwake is a second name for 0, which is also the default value of this type.
    /// </summary>
    UseAwake = CastAwkaeSub,
}

/// <summary>
/// Codes run from 0 to 65 with no gap, and none is at 0, so a zero-filled field reads as none. A
/// _per code is not a fixed offset from its base code: hpMax 1 pairs with hpMax_per 2, but pAtk 3
/// pairs with pAtk_per 7.
/// </summary>
public enum ePropertyTypeData
{
	none = 0,
	hpMax = 1,
	hpMax_per = 2,
	pAtk = 3,
	mAtk = 4,
	pDef = 5,
	mDef = 6,
	pAtk_per = 7,
	mAtk_per = 8,
	pDef_per = 9,
	mDef_per = 10,
	dmgAmp = 11,
	dmgRdc = 12,
	hit = 13,
	ddg = 14,
	hit_per = 15,
	ddg_per = 16,
	crit = 17,
	critAmp = 18,
	crit_per = 19,
	critDmg_per = 20,
	blk = 21,
	blkRdc = 22,
	blk_per = 23,
	blkRdc_per = 24,
	pDefPen = 25,
	mDefPen = 26,
	pDefPen_per = 27,
	mDefPen_per = 28,
	healAmp = 29,
	healAmp_per = 30,
	manaAmp = 31,
	manaAmp_per = 32,
	hpRcv = 33,
	mpRcv = 34,
	hprcv_per = 35,
	mprcv_per = 36,
	ccRes = 37,
	ccRes_per = 38,
	atkHaste = 39,
	atkHaste_per = 40,
	waterAtk_per = 41,
	earthAtk_per = 42,
	windAtk_per = 43,
	fireAtk_per = 44,
	lightAtk_per = 45,
	darkAtk_per = 46,
	waterRes_per = 47,
	earthRes_per = 48,
	windRes_per = 49,
	fireRes_per = 50,
	lightRes_per = 51,
	darkRes_per = 52,
	expgain_per = 53,
	goldgain_per = 54,
	auto_Atk = 55,
	dmgAmp_stat = 56,
	dmgRdc_stat = 57,
	cdHaste = 58,
	cdHaste_per = 59,
	allElemAtk_per = 60,
	allElemRes_per = 61,
	baseDmg = 62,
	depandBefore = 63,
	ccTimeRes = 64,
	roleStarPlus = 65,
}

/// <summary>
/// Values rise from 0 to 10 in declaration order, so &lt; and &gt; follow this order; for example,
/// Blue_Two (5) &lt; Purple (6).
/// </summary>
public enum eQualityTypeData
{
	White = 0,
	Green = 1,
	Green_One = 2,
	Blue = 3,
	Blue_One = 4,
	Blue_Two = 5,
	Purple = 6,
	Purple_One = 7,
	Purple_Two = 8,
	Purple_Three = 9,
	Gold = 10,
}

/// <summary>
/// WorldBattle_Attack and WorldBattle_Defense (6, 7) follow Alliance (5) rather than
/// WorldBattle_Best (4), so one numeric range cannot cover all the WorldBattle members.
/// </summary>
public enum eRankType
{
	TeamPower = 0,
	PlayerLv = 1,
	OwnedRole = 2,
	PvP = 3,
	WorldBattle_Best = 4,
	Alliance = 5,
	WorldBattle_Attack = 6,
	WorldBattle_Defense = 7,
}

public enum eReDrawCostKind
{
	diamond = 0,
	gold = 1,
}

/// <summary>
/// Default is 0 and the named grades start at 20, so the ints 1 to 19 name nothing. Subtracting 20
/// maps N..SP onto 0..6; for example, SSR (23) becomes 3.
/// </summary>
public enum eRear
{
	Default = 0,
	N = 20,
	R = 21,
	SR = 22,
	SSR = 23,
	LR = 24,
	UR = 25,
	SP = 26,
}

/// <summary>
/// Only two values exist. Hide, Disappear and NoMessageReceive equal Off (0), and Show, Visible,
/// New and HaveNewFunc equal On (1). Any two names in one group compare equal, and ToString may
/// print any name from the group.
/// </summary>
public enum eRedDotState
{
	Off = 0,
	On = 1,
    Hide = Off,
    Disappear = Off,
    NoMessageReceive = Off,
    Show = On,
    Visible = On,
    New = On,
    HaveNewFunc = On,
}

/// <summary>
/// CannotReceive is 0, so a default or zero-filled field starts as CannotReceive.
/// </summary>
public enum eRewardState
{
	CannotReceive = 0,
	CouldReceive = 1,
	HaveReceived = 2,
}

/// <summary>
/// Empty is -1, so a default field holds Rare (0), not Empty; testing value &gt;= 0 separates the
/// named criteria from Empty.
/// </summary>
public enum eRoleNorm
{
	Empty = -1,
	Rare = 0,
	FightingPower = 1,
	Level = 2,
	Quality = 3,
	Star = 4,
	Team = 5,
}

/// <summary>
/// No member is 0, so default(eRoleSort) is neither None (-1) nor any sort from 1 to 6.
/// </summary>
public enum eRoleSort
{
	None = -1,
	Knight_12 = 1,
	Hero = 2,
	Monstar_A = 3,
	Monstar_B = 4,
	Monstar_C = 5,
	Monstar_D = 6,
}

/// <summary>
/// MAX (5) equals the count of members 0 to 4, so i from 0 while i &lt; MAX visits Rear through
/// Star once each; a default field holds Rear, not None.
/// </summary>
public enum eSequenceCondition
{
	None = -1,
	Rear = 0,
	LV = 1,
	FightingPower = 2,
	Quality = 3,
	Star = 4,
	MAX = 5,
}

public enum eSequenceOrder
{
	Up = 0,
	Down = 1,
    /// <summary>
    /// Ascending is another name for Up (0), so it equals Up and cannot appear beside it as a
    /// second case label.
    /// </summary>
    Ascending = Up,
}

public enum eSequenceRoleView
{
	CharacterGrowth = 0,
	Costum = 1,
}

public enum eSettingState
{
	OnStart = 0,
	OnUpdate = 1,
	OnDestroy = 2,
}

/// <summary>
/// No member is 0, so default(eSexType) names nothing. Because the named values are 1 to 3, a loop
/// bounded by Max (4) has to start at 1.
/// </summary>
public enum eSexType
{
	None = -1,
	Male = 1,
	Female = 2,
	NoSex = 3,
	Max = 4,
}

public enum eShowContractType
{
	JustShow = 0,
	NeedAgree = 1,
	Subscription = 2,
	/// <summary>
	/// FirstLogin is another name for JustShow (0), the value that a default field holds.
	/// </summary>
	FirstLogin = JustShow,
}

public enum eSkillDmgTypeData
{
	TrueDmg = 0,
	PhyDmg = 1,
	MagicDmg = 2,
	/// <summary>
	/// NotDmg is -1 though declared last, so numerically it sorts below TrueDmg (0).
	/// </summary>
	NotDmg = -1,
}

/// <summary>
/// Members are not declared in value order. Each _Down member is the negation of its _Up member:
/// hp_Up is 101 and hp_Down is -101, and battleTime_Up is 18 and battleTime_Down is -18, so
/// negating the int maps across a pair. The sign alone does not mark a pair, since -8 is KnockDown
/// while 8 is Spelling.
/// </summary>
public enum eSkillEffectTypeData
{
	Buff_AoeSup = 10,
	HasCast = 11,
	None = 17,
	KnockAwayRes = 22,
	Awake = 50,
	Step2 = 9,
	Spelling = 8,
	/// <summary>
	/// CurseStatus shares 8 with Spelling, so the two compare equal and ToString on 8 may return
	/// either name.
	/// </summary>
	CurseStatus = Spelling,
	Health50_Per = 5,
	Health30_Per = 6,
	Health10_Per = 7,
	HitCast = 29,
	CriCast = 30,
	BlockCast = 31,
	DodgeCast = 32,
	HurtCast = 33,
	Deathrattle = 12,
	SetHpMaxPercent = 25,
	SetMpMaxPercent = 26,
	SetHpPercent = 27,
	SetMpPercent = 28,
	NoActive = 23,
	NoAwake = 24,
	EffectErase_Assign = 34,
	EffectErase_Buff = 35,
	EffectErase_Debuff = 36,
	battleTime_Up = 18,
	battleTime_Down = -18,
	HealCast = 52,
	HealBuff = 54,
	KillEnemyBuff = 55,
	PVPCast = 56,
	WuDouCast = 57,
	GlobalFightCast = 58,
	PVECast = 59,
	YIMOCast = 60,
	/// <summary>
	/// Dmg is 0, so a default or zero-filled field reads as Dmg.
	/// </summary>
	Dmg = 0,
	Heal = 1,
	Mana = 2,
	Dmg_Op = 20,
	Heal_Op = 21,
	ComboDmg = 46,
	ShareDmg = 19,
	Special_Dmg = 43,
	Thorn = 47,
	Taunt = 48,
	CriForStatus = 49,
	PhyBarrier = 13,
	PhyHpBarrier = 14,
	MagicBarrier = 15,
	MagicHpBarrier = 16,
	Barrier = 3,
	HpBarrier = 4,
	PhyBarrierOp = 39,
	PhyHpBarrierOp = 40,
	MagicBarrierOp = 41,
	MagicHpBarrierOp = 42,
	BarrierOp = 37,
	HpBarrierOp = 38,
	KnockDown = -8,
	KnockAway = -1,
	KnockFly = -7,
	Stun = -4,
	Silence = -6,
	Break = -3,
	Blooding = -2,
	Poison_S = -10,
	Poison_M = -11,
	Poison_L = -43,
	Poison_EL = -46,
	poisonhurt_S = -47,
	poisonhurt_M = -48,
	poisonhurt_L = -49,
	poisonhurt_EL = -50,
	Frostbite = -41,
	Violent = -42,
	SHOCK_S = -16,
	Overload = -17,
	STONE = -14,
	Obliterate = -15,
	BURN_S = -12,
	Explode = -13,
	Freeze = -5,
	BrokenFreeze = -9,
	LightStart = -19,
	LightCombo = -20,
	DarkStart = -21,
	DarkCombo = -22,
	Overload_M = -23,
	Obliterate_M = -24,
	Explode_M = -25,
	BrokenFreeze_M = -26,
	LightCombo_M = -27,
	DarkCombo_M = -28,
	Overload_L = -29,
	Obliterate_L = -30,
	Explode_L = -31,
	BrokenFreeze_L = -32,
	LightCombo_L = -33,
	DarkCombo_L = -34,
	Overload_EL = -35,
	Obliterate_EL = -36,
	Explode_EL = -37,
	BrokenFreeze_EL = -38,
	LightCombo_EL = -39,
	DarkCombo_EL = -40,
	BURN_M = -51,
	BURN_L = -52,
	BURN_EL = -53,
	SHOCK_M = -54,
	SHOCK_L = -55,
	SHOCK_EL = -56,
	Freeze_M = -57,
	Freeze_L = -58,
	Freeze_EL = -59,
	STONE_M = -60,
	STONE_L = -61,
	STONE_EL = -62,
	hp_Up = 101,
	pAtk_Up = 102,
	mAtk_Up = 103,
	pDef_Up = 104,
	mDef_Up = 105,
	dmgAmp_Up = 153,
	dmgRdc_Up = 154,
	hit_Up = 106,
	ddg_Up = 107,
	crit_Up = 108,
	critAmp_Up = 109,
	blk_Up = 110,
	blkRdc_Up = 111,
	pDefPen_Up = 112,
	mDefPen_Up = 113,
	healAmp_Up = 114,
	manaAmp_Up = 115,
	hpRcv_Up = 116,
	mpRcv_Up = 117,
	ccRes_Up = 118,
	atkSpd_Up = 119,
	cdHaste_Up = 155,
	/// <summary>
	/// wbAddScore_Up (44) and wbAddScore_Per_Up (45) lie outside the 101 to 169 block that holds
	/// the other _Up stat members, so a range test on 101..169 misses them. The same holds for
	/// their _Down members.
	/// </summary>
	wbAddScore_Up = 44,
	manaMax_Up = 159,
	mana_Up = 160,
	Awakemana_Up = 161,
	hp_Per_Up = 120,
	pDmgAmp_Per_Up = 121,
	mDmgAmp_Per_Up = 123,
	pDmgRdc_Per_Up = 122,
	mDmgRdc_Per_Up = 124,
	dmgAmp_Per_Up = 125,
	dmgRdc_Per_Up = 126,
	hit_Per_Up = 127,
	ddg_Per_Up = 128,
	crit_Per_Up = 129,
	critAmp_Per_Up = 130,
	blk_Per_Up = 131,
	blkRdc_Per_Up = 132,
	pDefPen_Per_Up = 133,
	mDefPen_Per_Up = 134,
	healAmp_Per_Up = 135,
	manaAmp_Per_Up = 136,
	hpRcv_Per_Up = 137,
	mpRcv_Per_Up = 138,
	ccRes_Per_Up = 139,
	atkSpd_Per_Up = 140,
	cdHaste_Per_Up = 156,
	wbAddScore_Per_Up = 45,
	comboAddDmg_Per_Up = 162,
	comboAddDmg_Fire_Per_Up = 163,
	comboAddDmg_Water_Per_Up = 164,
	comboAddDmg_Earth_Per_Up = 165,
	comboAddDmg_Wind_Per_Up = 166,
	comboAddDmg_Dark_Per_Up = 167,
	comboAddDmg_Light_Per_Up = 168,
	comboAddDmg_None_Per_Up = 169,
	windAtk_Per_Up = 143,
	earthAtk_Per_Up = 142,
	fireAtk_Per_Up = 144,
	waterAtk_Per_Up = 141,
	lightAtk_Per_Up = 145,
	darkAtk_Per_Up = 146,
	allElemAtk_Per_Up = 157,
	windRes_Per_Up = 149,
	earthRes_Per_Up = 148,
	fireRes_Per_Up = 150,
	waterRes_Per_Up = 147,
	lightRes_Per_Up = 151,
	darkRes_Per_Up = 152,
	allElemRes_Per_Up = 158,
	Invincible = 51,
	stateimmune = 53,
	hp_Down = -101,
	pAtk_Down = -102,
	mAtk_Down = -103,
	pDef_Down = -104,
	mDef_Down = -105,
	dmgAmp_Down = -153,
	dmgRdc_Down = -154,
	hit_Down = -106,
	ddg_Down = -107,
	crit_Down = -108,
	critAmp_Down = -109,
	blk_Down = -110,
	blkRdc_Down = -111,
	pDefPen_Down = -112,
	mDefPen_Down = -113,
	healAmp_Down = -114,
	manaAmp_Down = -115,
	hpRcv_Down = -116,
	mpRcv_Down = -117,
	ccRes_Down = -118,
	atkSpd_Down = -119,
	cdHaste_Down = -155,
	wbAddScore_Down = -44,
	manaMax_Down = -159,
	mana_Down = -160,
	Awakemana_Down = -161,
	hp_Per_Down = -120,
	pDmgAmp_Per_Down = -121,
	mDmgAmp_Per_Down = -123,
	pDmgRdc_Per_Down = -122,
	mDmgRdc_Per_Down = -124,
	dmgAmp_Per_Down = -125,
	dmgRdc_Per_Down = -126,
	hit_Per_Down = -127,
	ddg_Per_Down = -128,
	crit_Per_Down = -129,
	critAmp_Per_Down = -130,
	blk_Per_Down = -131,
	blkRdc_Per_Down = -132,
	pDefPen_Per_Down = -133,
	mDefPen_Per_Down = -134,
	healAmp_Per_Down = -135,
	manaAmp_Per_Down = -136,
	hpRcv_Per_Down = -137,
	mpRcv_Per_Down = -138,
	ccRes_Per_Down = -139,
	atkSpd_Per_Down = -140,
	cdHaste_Per_Down = -156,
	wbAddScore_Per_Down = -45,
	comboAddDmg_Per_Down = -162,
	comboAddDmg_Fire_Per_Down = -163,
	comboAddDmg_Water_Per_Down = -164,
	comboAddDmg_Earth_Per_Down = -165,
	comboAddDmg_Wind_Per_Down = -166,
	comboAddDmg_Dark_Per_Down = -167,
	comboAddDmg_Light_Per_Down = -168,
	comboAddDmg_None_Per_Down = -169,
	windAtk_Per_Down = -143,
	earthAtk_Per_Down = -142,
	fireAtk_Per_Down = -144,
	waterAtk_Per_Down = -141,
	lightAtk_Per_Down = -145,
	darkAtk_Per_Down = -146,
	allElemAtk_Per_Down = -157,
	windRes_Per_Down = -149,
	earthRes_Per_Down = -148,
	fireRes_Per_Down = -150,
	waterRes_Per_Down = -147,
	lightRes_Per_Down = -151,
	darkRes_Per_Down = -152,
	allElemRes_Per_Down = -158,
}

public enum eSocialPlatform
{
	Facebook = 0,
	Twitter = 1,
	Weibo = 2,
}

/// <summary>
/// No member is 0, so a default value names nothing. Daily and Activity are negative and Max is 4,
/// so the test value &gt; 0 &amp;&amp; value &lt; Max picks out exactly Normal, Elite and Hard.
/// </summary>
public enum eStageDifficulty
{
	Daily = -1,
	Activity = -2,
	Normal = 1,
	Elite = 2,
	Hard = 3,
	Max = 4,
}

/// <summary>
/// Codes form three runs, 0 to 14, 20 to 26 and 30 to 39, so the ints 15 to 19 and 27 to 29 name
/// nothing.
/// </summary>
public enum eStarConditionType
{
	PlayerSurvive = 0,
	PlayerDeadCount = 1,
	BattleTimeLessThen = 2,
	TeamNeedJob = 3,
	TeamNeedAtk = 4,
	TeamNeedEle = 5,
	TeamNeedAmount = 6,
	TeamNotNeedJob = 7,
	TeamNotNeedAtk = 8,
	TeamNotNeedEle = 9,
	NeedBreakTimes = 10,
	NeedComboTimes = 11,
	FinalSkillEle = 12,
	CounterCount = 13,
	DestinyEquip = 14,
	Combo_None_Count = 20,
	Combo_Fire_Count = 21,
	Combo_Earth_Count = 22,
	Combo_Wind_Count = 23,
	Combo_Water_Count = 24,
	Combo_Light_Count = 25,
	Combo_Dark_Count = 26,
	/// <summary>
	/// HeroStarN_Count equals 29 + N, so subtracting 29 gives N back; for example, HeroStar4_Count
	/// is 33, which gives 4.
	/// </summary>
	HeroStar1_Count = 30,
	HeroStar2_Count = 31,
	HeroStar3_Count = 32,
	HeroStar4_Count = 33,
	HeroStar5_Count = 34,
	HeroStar6_Count = 35,
	HeroStar7_Count = 36,
	HeroStar8_Count = 37,
	HeroStar9_Count = 38,
	HeroStar10_Count = 39,
}

public enum eStoreSettingsData
{
	MixStore = 0,
	PvPStore = 1,
	ActivityStore = 2,
	DrawcardStore = 3,
	ExperimentStore = 4,
	WorldBossStore = 5,
	WuDouStore = 6,
	AllianceStore = 7,
	YimoStore = 8,
}

/// <summary>
/// Close and Open are -1 and 1 with no 0, so a zero-filled field is neither, and the sign of the
/// int tells the two apart.
/// </summary>
public enum eSwitchType
{
	Close = -1,
	Open = 1,
}

/// <summary>
/// Values run from 1 to 65 with no gap and none is 0, so a default value names nothing, and an
/// array indexed by the raw int needs length 66.
/// </summary>
public enum eSystemIDData
{
	RoleMain = 1,
	Backpack = 2,
	DailyMission = 3,
	Achievement = 4,
	DrawCard = 5,
	Costumes = 6,
	Store = 7,
	Alliance = 8,
	Coliseum = 9,
	Stage = 10,
	Goddess = 11,
	MysteryShop = 12,
	IAPStore = 13,
	Vip = 14,
	Activity = 15,
	Ranking = 16,
	Mail = 17,
	Friend = 18,
	SocialShare = 19,
	Chatroom = 20,
	WorldBoss = 21,
	PVP = 22,
	Battle = 23,
	BattleResult = 24,
	Home = 25,
	Team = 26,
	Windows = 27,
	Newbie7DaysLogin = 28,
	NewbieCeremony = 29,
	Ceremony = 30,
	Experiment = 31,
	FifteenDaysLogin = 32,
	Traning = 33,
	ExtraEnergy = 34,
	Treasure = 35,
	SpecialDaily = 36,
	Adventure = 37,
	Deposit = 38,
	MonthCard = 39,
	GiftPackage = 40,
	NewIAP = 41,
	ActivitySection = 42,
	WorldBoss_Chest = 43,
	CoBattle = 44,
	IAPGiftPackage = 45,
	RoleLibrary = 46,
	BaHaWeb = 47,
	WuDouPVP = 48,
	GrowthUpCeremony = 49,
	GoddessWishPool = 50,
	YimoBattle = 51,
	Compose = 52,
	Astrolabe = 53,
	AstrolabeAssemble = 54,
	GemCompose = 55,
    /// <summary>
    /// Carnival and NewCarnival reuse 30 and 29 from Ceremony and NewbieCeremony and compare equal
    /// to them; new values then resume at 56 with Instance.
    /// </summary>
    Carnival = Ceremony,
    NewCarnival = NewbieCeremony,
    Instance = 56,
    Glory = 57,
    HolyLand = 58,
    ExploreNewArea = 59,
    TowerActivityEntrance = 60,
    TowerActivity = 61,
    TowerActivityWeek = 62,
    TowerActivityRush = 63,
    PremiumHand = 64,
    PremiumHand_SpecialAct = 65,
}

/// <summary>
/// MAX (3) equals the count of Our, Them and Both. None is declared last but holds -1, so a default
/// field holds Our, not None.
/// </summary>
public enum eTargetTeam
{
	Our = 0,
	Them = 1,
	Both = 2,
	MAX = 3,
	None = -1,
}

/// <summary>
/// Review is the only member and is also the default value of any eTo field.
/// </summary>
public enum eTo
{
	Review = 0,
}

/// <summary>
/// none is -1, so a default or zero-filled field holds Main_Root (0), not none.
/// </summary>
public enum eVfxAnchor
{
	none = -1,
	Main_Root = 0,
	Target_Root = 1,
	Head_Root = 2,
	UI_Root = 3,
}

/// <summary>
/// canBuy is 0, so a default field reads as canBuy.
/// </summary>
public enum eVipGiftStatus
{
	canBuy = 0,
	haveBuy = 1,
	buyVipLimit = 2,
	moneyNotEnough = 3,
}

/// <summary>
/// MAX (8) equals the count of members 0 to 7. None is -1, so a default field holds PvP (0), not
/// None.
/// </summary>
public enum eVipLimitType
{
	None = -1,
	PvP = 0,
	Store = 1,
	Energy = 2,
	Money = 3,
	Stage = 4,
	Training = 5,
	Skill = 6,
	WuDou = 7,
	MAX = 8,
}

/// <summary>
/// Each member's int equals the number spelled in its name, so (int)eVipNum.five is 5, and casting
/// 0..9 back gives the matching member.
/// </summary>
public enum eVipNum
{
	zero = 0,
	one = 1,
	two = 2,
	three = 3,
	four = 4,
	five = 5,
	six = 6,
	seven = 7,
	eight = 8,
	nine = 9,
}

/// <summary>
/// Mon to Sat use 1 to 6 like System.DayOfWeek, but Sun is 7 where DayOfWeek.Sunday is 0, so
/// casting DayOfWeek.Sunday directly gives 0, which names no member here.
/// </summary>
public enum eWeekType
{
	None = -1,
	Mon = 1,
	Tue = 2,
	Wed = 3,
	Thu = 4,
	Fri = 5,
	Sat = 6,
	Sun = 7,
}

/// <summary>
/// Normal is 0, so a default field reads as Normal; values rise from 0 to 2 in declaration order.
/// </summary>
public enum eZodiacBuffState
{
	Normal = 0,
	Good = 1,
	Great = 2,
}
