/*
 * Names five constants, from coBattleRankRewardID at 0 to attachReward at 4.
 */
namespace ExcelEnum
{
     public enum CoBattleRankRewardData{
        coBattleRankRewardID,
        rankRewardGroupID,
        startRanking,
        endRanking,
        attachReward,
    }
}
