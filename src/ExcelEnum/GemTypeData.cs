/*
 * Names eleven constants; after ablittyAdjust at 6, the cost pairs sit at 7–8 and 9–10.
 */
namespace ExcelEnum
{
     public enum GemTypeData{
        gemTypeID,
        itemID,
        quality,
        color,
        starRank,
        gemTypeGroup,
        ablittyAdjust,
        costItem1,
        amount1,
        costItem2,
        amount2,
    }
}
