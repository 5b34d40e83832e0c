/*
 * Names thirty-one int constants numbered 0 to 30 in declaration order, with bossID first and
 * rankReward last. Each value depends on every member above it, so moving or inserting one
 * renumbers all the members that follow.
 */
namespace ExcelEnum
{
     public enum CoBattleBossData{
        bossID,
        coBattleBossGroupID,
        allianceLvLimit,
        coinType,
        amount,
        timeLimit,
        bonusTimeLimit,
        jointAttackGroupID,
        jointAttackCondition,
        weaknessStatus,
        finishDesc,
        Lvdescription,
        bossdescription,
        coBattleBanner,
        bossbaDesc1,
        bossbaDesc2,
        battleRoomInCamera,
        battleStage,
        bgm,
        bossDesc1,
        boss1_Info,
        boss1_StarRank,
        boss1_Lv,
        boss1_EnemyType,
        rewardtime,
        randomRewardView,
        randomReward,
        bonusTimeRewardView,
        bonusTimeReward,
        finishTeamReward,
        rankReward,
    }
}
