/*
 * Names eight constants, from bossGroupID at 0 to paidExtraBuff at 7.
 */
namespace ExcelEnum
{
     public enum CoBattleBossGroupData{
        bossGroupID,
        bossGroupType,
        activityRoleIntervalGroupID,
        times,
        paidExtraTimes,
        coinType,
        amount,
        paidExtraBuff,
    }
}
