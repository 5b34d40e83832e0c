/*
 * Names two constants, dailyDiamond as 0 and picture as 1.
 */
namespace ExcelEnum
{
     public enum MonthlyPassData{
        dailyDiamond,
        picture,
    }
}
