/*
 * Names seven constants; the two property pairs occupy 2–3 and 4–5.
 */
namespace ExcelEnum
{
     public enum RoleMoodBuffData{
        moodBuffID,
        name,
        propertyTypeId,
        propertyBuffPercent,
        propertyTypeId2,
        propertyBuffPercent2,
        buffIcon,
    }
}
