/*
 * Names two constants, battleSettingsID as 0 and value as 1.
 */
namespace ExcelEnum
{
     public enum BattleSettingsData{
        battleSettingsID,
        value,
    }
}
