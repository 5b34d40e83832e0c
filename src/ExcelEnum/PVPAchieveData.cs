/*
 * Names eight constants, from pvpAchieveID at 0 to achieve at 7.
 */
namespace ExcelEnum
{
     public enum PVPAchieveData{
        pvpAchieveID,
        questOrder,
        questText,
        actionID,
        actionTarget,
        count,
        rewardPack,
        achieve,
    }
}
