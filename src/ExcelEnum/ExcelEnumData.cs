/*
 * Declares enums whose members have no explicit values, so each member's value is its zero-based
 * position in its list. Inserting, removing or reordering a member shifts the value of every
 * member after it, which changes any integer stored or compared against these enums. Member names
 * repeat across enums without clashing because each enum scopes its own names, but the same name
 * can carry different values in different enums. The default of each enum, as for an unset field,
 * is its first member.
 */
namespace ExcelEnum
{
  /// <summary>
  /// Fifteen members, so values run from effectTypeID at 0 to skillHitAssort at 14.
  /// </summary>
  public enum SkillEffectTypeData
  {
    effectTypeID,
    effect,
    effectEnum,
    effectGroupID,
    content,
    showWord,
    effectVfx,
    effectEndVfx,
    vfxAnchor,
    vfxDelTime,
    actionBreak,
    skillGroup,
    skillStackType,
    buffIcon,
    skillHitAssort,
  }
  /// <summary>
  /// phase2 comes last here at 9, after awakeningSubSkill at 8, while SkillOpenStateData puts
  /// phase2 at 6, before awakeningSkill at 7.
  /// </summary>
  public enum SkillGroupData
  {
    skillGroupID,
    normalAtk,
    critAtk,
    activeSkill,
    loopSkill,
    passive1Skill,
    passive2Skill,
    awakeningSkill,
    awakeningSubSkill,
    phase2,
  }
  public enum SkillOpenStateData
  {
    skillOpenID,
    normalAtk,
    /// <summary>
    /// activeSkill is 2 here but 3 in SkillGroupData, because this list has no critAtk.
    /// </summary>
    activeSkill,
    loopSkill,
    passive1Skill,
    passive2Skill,
    phase2,
    awakeningSkill,
  }
  /// <summary>
  /// After skillNowLv at 0, the cost members take 1 to 5 in order: activeSkillCost is 1 and
  /// awakeningSkillCost is 5.
  /// </summary>
  public enum SkillUpgradeCostData
  {
    skillNowLv,
    activeSkillCost,
    loopSkillCost,
    passive1SkillCost,
    passive2SkillCost,
    awakeningSkillCost,
  }
  public enum SkillVFXData
  {
    vfxID,
    decideTarget,
    vfxSpell,
    vfxBeforeSkill,
    vfxMyself,
    vfxTarget1,
    vfxTarget2,
    vfxTarget3,
    vfxFlying,
    vfxFlyingSpeed,
    vfxHitEffect,
    vfxSkillHurt,
  }
  /// <summary>
  /// Has one _Vfx member for each skill slot in SkillGroupData. Here phase2_Vfx sits at 7, before
  /// awakening_Vfx at 8, while SkillGroupData places phase2 at 9, after the awakening members.
  /// </summary>
  public enum SkillVfxGroupData
  {
    vfxGroupID,
    normalAtk_Vfx,
    critAtk_Vfx,
    active_Vfx,
    loop_Vfx,
    passive1_Vfx,
    passive2_Vfx,
    phase2_Vfx,
    awakening_Vfx,
    awakeningSub_Vfx,
  }
  public enum SocialQuestData
  {
    socialQuestID,
    socialPlatform,
    socialConditionText,
    socialCondition,
    reward,
  }
  public enum SocialShareData
  {
    socialID,
    socialPlatform,
    assetID,
    msg,
    link,
    picture,
    name,
    description,
    quests,
  }
  /// <summary>
  /// Thirty-two members, 0 to 31. Each star and reward pair follows starCountN = 21 + 2N and
  /// rewardDataN = 22 + 2N, so starCount2 is 25 and rewardData2 is 26.
  /// </summary>
  public enum SpecialAreaData
  {
    areaID,
    areaType,
    regionID,
    restrainID,
    activityScheduleType,
    activityScheduleStartHour,
    activityScheduleEndHour,
    activityScheduleStartDate,
    activityScheduleEndDate,
    weekDay,
    activityScheduleStartMonth,
    activityScheduleEndMonth,
    areaName,
    mapAssetID,
    tagName,
    tagResource,
    rewardObj,
    arealimit,
    resetPrice,
    wipeoutAble,
    areaDescribe,
    clubBannerID,
    switchBanner,
    starCount1,
    rewardData1,
    starCount2,
    rewardData2,
    starCount3,
    rewardData3,
    energyItemRequire,
    priority,
    url,
  }
  public enum SpecialRestrainData
  {
    restrainID,
    people,
    sex,
    attributeType,
    roleInfoIDs,
  }
  public enum SpecialSectionData
  {
    sectionID,
    sectionName,
    areaID,
    next,
    unlockSectionID,
    /// <summary>
    /// LVRequire at 5 has no counterpart in StageSectionData, so each member after it up to
    /// enemyGroup3 is one higher here. For example, mapBonus is 6 here and 5 there.
    /// </summary>
    LVRequire,
    mapBonus,
    sectionBubbleTip,
    sectionIcon,
    mapAssetID,
    beforeMovieID,
    beforeMovieEasterEggID,
    beforeMovieEasterEgg2ID,
    afterMovieID,
    afterMovieEasterEggID,
    afterMovieEasterEgg2ID,
    useMapPath,
    enemyGroup1,
    enemyGroup2,
    enemyGroup3,
    energyItemRequir,
    energyCost,
    rewardID,
    chgToObjID,
    limitItemMax,
    /// <summary>
    /// Here sweepRequireItem is 25 and sweepRequireItemAmount is 26. StageSectionData lists the
    /// pair in the opposite order, giving 26 and 25.
    /// </summary>
    sweepRequireItem,
    sweepRequireItemAmount,
    sweepRewardID,
    bonusGroupExp,
    bonusExp,
    starCondition1,
    starCondition2,
    starCondition3,
    camera,
    bgm,
    sectionPassTip,
    beneficial,
    adverse,
    sectionPassRoleRCMD,
    bossDefHp,
    partNum,
  }
  /// <summary>
  /// The star and reward pairs start at 5: starCount1 is 5 and rewardData1 is 6, up to rewardData3
  /// at 10. Then areaDescribe is 11 and url is 12.
  /// </summary>
  public enum StageAreaData
  {
    areaID,
    regionID,
    areaName,
    mapAssetID,
    unlockLV,
    starCount1,
    rewardData1,
    starCount2,
    rewardData2,
    starCount3,
    rewardData3,
    areaDescribe,
    url,
  }
  /// <summary>
  /// Because limitRefreshID takes 0, each refreshCostTimes suffix equals its value, 1 to 5.
  /// </summary>
  public enum StageLimitRefreshData
  {
    limitRefreshID,
    refreshCostTimes1,
    refreshCostTimes2,
    refreshCostTimes3,
    refreshCostTimes4,
    refreshCostTimes5,
  }
  public enum StageRegionData
  {
    regionID,
    difficultyType,
    regionName,
    bgAssetID,
    bgm,
  }
  public enum StageRewardData
  {
    rewardID,
    chgToObjID,
    maxAmount,
  }
  public enum StageSectionData
  {
    sectionID,
    sectionName,
    areaID,
    next,
    unlockSectionID,
    mapBonus,
    sectionBubbleTip,
    sectionIcon,
    mapAssetID,
    beforeMovieID,
    beforeMovieEasterEggID,
    beforeMovieEasterEgg2ID,
    afterMovieID,
    afterMovieEasterEggID,
    afterMovieEasterEgg2ID,
    useMapPath,
    enemyGroup1,
    enemyGroup2,
    enemyGroup3,
    suggestCP,
    energyCost,
    rewardID,
    chgToObjID,
    limitItemMax,
    limitRefresh,
    sweepRequireItemAmount,
    sweepRequireItem,
    sweepRewardID,
    bonusGroupExp,
    bonusExp,
    starCondition1,
    starCondition2,
    starCondition3,
    camera,
    bgm,
    sectionPassTip,
    /// <summary>
    /// The last three members are sectionPassRoleRCMD at 36, beneficial at 37 and adverse at 38.
    /// SpecialSectionData orders them beneficial, adverse, sectionPassRoleRCMD.
    /// </summary>
    sectionPassRoleRCMD,
    beneficial,
    adverse,
  }
  public enum StageStarConditionData
  {
    starConditionID,
    conditionType,
    depiction,
    value,
  }
  /// <summary>
  /// Same layout as StoreRefreshData except that member 1 is purchaseTimes rather than
  /// refreshTimes. In both enums itemID is 2 and itemCost is 3.
  /// </summary>
  public enum StepTollSystemData
  {
    storeID,
    purchaseTimes,
    itemID,
    itemCost,
  }
  public enum StoreProductListData
  {
    productID,
    listOrder,
    productPromo,
    limitPromo,
  }
  public enum StoreRefreshData
  {
    storeID,
    refreshTimes,
    itemID,
    itemCost,
  }
  public enum StoreSettingsData
  {
    storeID,
    storePageOrder,
    storePageName,
    storeOpenState,
    storeRefreshState,
    systemNPCDialogId,
    dailySpeicialOfferTimes,
    speicialOfferRequire,
    dailySpeicialOfferBase,
    dailySpeicialOfferIncrease,
    time,
    coinsRequireVisible,
  }
  /// <summary>
  /// Twenty-two members; charSound, the last, is 21.
  /// </summary>
  public enum StoryData
  {
    id,
    bg,
    sceneEffect,
    left,
    right,
    speaker,
    specailName,
    admissions,
    admissionDirection,
    exits,
    exitDirection,
    textBg,
    text,
    expression,
    mood,
    dynamic,
    extraEffect,
    extraEffectType,
    otherExpression,
    music,
    sceneSound,
    charSound,
  }
  public enum SubscribeData
  {
    subscribeID,
    subscribeLV,
    subscribeTitle,
    depiction,
    pic,
    depositBonus,
    dailyReward,
    nextSubscribeRight,
    extraEnergyLimit,
    summonCostDown,
    enhanceCostDown,
    costumeAmplification,
    trainingBonusEXP,
    extraADTaping,
    giftName,
    depictionTitle,
    exchangeStoreItem,
  }
  public enum SysBanWordData
  {
    banWordsID,
    banWords,
  }
  public enum SystemIDData
  {
    systemID,
    systemName,
    uiName,
    openSystemLimit,
    systemUnlockPlayerLv,
    systemIcon,
    launchBarNumber,
    barSectionNumber,
    sequenceNumber,
    banner,
  }
  public enum TeachingContinueData
  {
    teachingAction_ID,
    teachingTriggerCheck_ID,
    takeName,
    talkStr,
    talkVoice,
    /// <summary>
    /// range is 5 and touchSmallTalkStr is 6 here. TeachingData swaps them, giving
    /// touchSmallTalkStr 5 and range 6. The first five members match in both enums.
    /// </summary>
    range,
    touchSmallTalkStr,
    enableInputID,
  }
  public enum TeachingData
  {
    teachingAction_ID,
    teachingTriggerCheck_ID,
    takeName,
    talkStr,
    talkVoice,
    touchSmallTalkStr,
    range,
    enableInputID,
    /// <summary>
    /// repeatable, continuePoint and reward take 8 to 10 and have no counterpart in
    /// TeachingContinueData, which ends at enableInputID 7.
    /// </summary>
    repeatable,
    continuePoint,
    reward,
  }
  public enum TeachingPreBattleData
  {
    teachPreBattle_ID,
    needTrigger_ID,
    needRunSection,
    checkTeachingID,
  }
  public enum TipLoadingPictureData
  {
    loadingPictureID,
    prefabPicName,
    tip,
    type,
    chance,
    condition,
  }
  public enum TipTextData
  {
    tipGroup,
    tip,
  }
  public enum TrainingBaseData
  {
    trainingLV,
    trainingExp,
    coinType,
    amount,
    nextunlockPlayerLV,
    woodenDummy,
    trainingName,
  }
  public enum TrainingData
  {
    trainingID,
    trainingName,
    coolDown,
    trainingExpMultiple,
    useItemID,
    itemAmount,
    ratio,
    maxToll,
  }
  public enum TrainingSetData
  {
    trainingID,
    unlockPlayerLv,
    vipLv,
  }
  /// <summary>
  /// startRanking is 1 and endRanking is 2 here. WorldBossSeasonRewardData,
  /// WorldBossSingleRewardData, WuDouRankRewardData and YimoRankRewardData put a type member at 1,
  /// so they place the pair at 2 and 3.
  /// </summary>
  public enum TreasureRankRewardData
  {
    rewardID,
    startRanking,
    endRanking,
    group,
    rewardItem,
  }
  /// <summary>
  /// Seventeen members, from vipLV at 0 to wuDouBuyTimes at 16. The four buy-times members run from
  /// 13 to 16.
  /// </summary>
  public enum VipData
  {
    vipLV,
    vipName,
    depiction,
    vipGiftReward,
    price,
    sellPrice,
    vipExp,
    pvpChallengeTimes,
    storeRefreshLimit,
    trainingSpeedUpTimes,
    limitsItemResetTimes,
    speicialStageExtraTimes,
    speicialStageExtraDrops,
    staminaBuyTimes,
    coinBuyTimes,
    skillPointBuyTimes,
    wuDouBuyTimes,
  }
  public enum WorldBossBuffData
  {
    bossBuffID,
    buff,
    buffVfx,
  }
  /// <summary>
  /// The boss1_ members occupy 7 to 12, between baseScore at 6 and bossBuff at 13.
  /// </summary>
  public enum WorldBossData
  {
    bossID,
    bossType,
    description,
    bossDesc1,
    bossDesc2,
    timeLimit,
    baseScore,
    boss1_LimitLv,
    boss1_LvDesc,
    boss1_Info,
    boss1_StarRank,
    boss1_Lv,
    boss1_EnemyType,
    bossBuff,
    battleStage,
    battleRoomInCamera,
    bgm,
  }
  public enum WorldBossFightRewardData
  {
    otherRewardID,
    itemID,
    modelId,
  }
  public enum WorldBossFriendBuffData
  {
    friendBuffID,
    buff_Currency,
    buff_CurAmount,
    buff,
    buffVfx,
    buffRank,
  }
  public enum WorldBossGroupData
  {
    bossGroupID,
    bossID,
    restrainID,
    restrainDesc,
    special_EnemyType,
    dropItems,
    bossBuff,
    friendBuff,
    bannerName,
  }
  public enum WorldBossInfoData
  {
    bossInfoID,
    bossName,
    bossNickname,
    quality,
    adviceJob,
    bossModel,
    bossIcon,
    skillGroup,
    skillVfxGroup,
  }
  public enum WorldBossIntegralRewardData
  {
    integralID,
    integration,
    fromItemID,
  }
  public enum WorldBossRankData
  {
    rankID,
    worldBossRankLV,
    worldBossRankName,
    worldBossRankExp,
    worldBossFriBuff,
    attachReward,
    rankBuffDesc,
  }
  public enum WorldBossRankPointData
  {
    bossBuffID,
    star,
    rankPoint,
    condition_1,
  }
  public enum WorldBossRankRewardData
  {
    rankRewardID,
    rankInterval,
    reward,
  }
  /// <summary>
  /// WorldBossSingleRewardData has the same five members in the same order, so each name has the
  /// same value, 0 to 4, in both enums.
  /// </summary>
  public enum WorldBossSeasonRewardData
  {
    seasonRewardID,
    type,
    startRanking,
    endRanking,
    attachReward,
  }
  public enum WorldBossSingleRewardData
  {
    seasonRewardID,
    type,
    startRanking,
    endRanking,
    attachReward,
  }
  public enum WuDouRankRewardData
  {
    wudouRewardID,
    wudouRewardType,
    startRanking,
    endRanking,
    attachReward,
  }
  public enum WuDouTrainerData
  {
    trainerID,
    rank,
    energyCost,
    sectionReward,
  }
  public enum YimoActiveData
  {
    groupID,
    startDate,
    endDate,
    bannerName,
    restrainDesc,
    /// <summary>
    /// roleInfoIDs, sex and attributeType are 5, 6 and 7 here, but SpecialRestrainData holds them
    /// as 4, 2 and 3.
    /// </summary>
    roleInfoIDs,
    sex,
    attributeType,
    element,
    special_EnemyType,
  }
  public enum YimoBossData
  {
    bossID,
    bossName,
    type,
    model,
    partGroup,
    uiPartRootStr,
    sceneName,
    uiRTCamera,
    startDate,
    endDate,
    chance,
    hideBOSSID,
    url,
    dailyRewardGroup,
  }
  public enum YimoDailyRewardData
  {
    dailyRewardID,
    killCount,
    killReward,
    battleRoomInCamera,
    /// <summary>
    /// dailyRewardGroup is 4 here and 13 in YimoBossData.
    /// </summary>
    dailyRewardGroup,
  }
  /// <summary>
  /// displayNpcNum is both value 0 and the enum's default.
  /// </summary>
  public enum YimoNpcData
  {
    displayNpcNum,
    needNpcCount,
    needNpcPos,
    needShowNpcID,
    needRealNpcID,
  }
  /// <summary>
  /// Twenty-three members, ending with needNPCID at 22. partGroup is 1 here and 4 in YimoBossData.
  /// </summary>
  public enum YimoPartData
  {
    partID,
    partGroup,
    partName,
    boss_ID,
    boss_Lv,
    boss_StarRank,
    boss_EnemyType,
    lvPlus,
    basePartHp,
    partDescription,
    partUIPosition,
    partUIIcon,
    battleOpenDesc_1,
    battleOpenDesc_2,
    battleStage,
    battlePath,
    fadeInUIName,
    battleRoomInCamera,
    battleCamera,
    bgm,
    partModelName,
    breakPartModelName,
    needNPCID,
  }
  public enum YimoRankRewardData
  {
    yimoRankRewardID,
    rewardType,
    startRanking,
    endRanking,
    attachReward,
  }

}
