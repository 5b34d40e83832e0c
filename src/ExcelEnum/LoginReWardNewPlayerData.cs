/*
 * Names six constants, from dayID at 0 to dayStr at 5.
 */
namespace ExcelEnum
{
     public enum LoginReWardNewPlayerData{
        dayID,
        reward,
        amount,
        showItemID,
        description,
        dayStr,
    }
}
