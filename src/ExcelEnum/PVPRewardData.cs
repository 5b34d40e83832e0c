/*
 * Names five constants, from pvpRewardID at 0 to attachReward at 4.
 */
namespace ExcelEnum
{
     public enum PVPRewardData{
        pvpRewardID,
        pvpRewardType,
        startRanking,
        endRanking,
        attachReward,
    }
}
