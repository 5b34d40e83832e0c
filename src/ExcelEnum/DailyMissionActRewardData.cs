/*
 * Names two constants: dmActRewardID is 0 and reward is 1.
 */
namespace ExcelEnum
{
     public enum DailyMissionActRewardData{
        dmActRewardID,
        reward,
    }
}
