/*
 * Names five constants, from starLV at 0 to moneyCost at 4.
 */
namespace ExcelEnum
{
     public enum RoleStarUpData{
        starLV,
        roleQualification,
        costItemID,
        costItemAmount,
        moneyCost,
    }
}
