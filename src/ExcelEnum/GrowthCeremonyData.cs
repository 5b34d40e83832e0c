/*
 * Names five constants, from growthID at 0 to growthreward at 4.
 */
namespace ExcelEnum
{
     public enum GrowthCeremonyData{
        growthID,
        count,
        titleText,
        growthText,
        growthreward,
    }
}
