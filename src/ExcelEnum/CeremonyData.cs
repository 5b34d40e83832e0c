/*
 * Names eleven constants; questGroupID1 through questGroupID5 take the consecutive values 2 to 6,
 * and ceremonyBanner is 10.
 */
namespace ExcelEnum
{
     public enum CeremonyData{
        ceremonyID,
        ceremonyTitle,
        questGroupID1,
        questGroupID2,
        questGroupID3,
        questGroupID4,
        questGroupID5,
        rewardItem,
        perPhasePercent,
        perPhaseIncrease,
        ceremonyBanner,
    }
}
