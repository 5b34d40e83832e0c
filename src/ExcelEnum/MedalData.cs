/*
 * Names six constants, from medalID at 0 to variable1 at 5.
 */
namespace ExcelEnum
{
     public enum MedalData{
        medalID,
        name,
        requireAchievement,
        iconName,
        abilityID1,
        variable1,
    }
}
