/*
 * Names seven constants; after ID at 0, each starGrowN equals N, running from 1 to 6.
 */
namespace ExcelEnum
{
     public enum RoleStarGrowData{
        ID,
        starGrow1,
        starGrow2,
        starGrow3,
        starGrow4,
        starGrow5,
        starGrow6,
    }
}
