/*
 * Names ten constants numbered 0 to 9; count is 7 and swichToSystem is 9.
 */
namespace ExcelEnum
{
     public enum CeremonyQuestData{
        ceremonyQuestID,
        questGroupID,
        ceremonyPage,
        questOrder,
        questText,
        actionID,
        actionTarget,
        count,
        rewardPack,
        swichToSystem,
    }
}
