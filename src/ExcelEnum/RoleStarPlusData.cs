/*
 * Names four constants, from roleStarValue at 0 to roleStarPlus_per at 3.
 */
namespace ExcelEnum
{
     public enum RoleStarPlusData{
        roleStarValue,
        roleStarGroup,
        roleNowStar,
        roleStarPlus_per,
    }
}
