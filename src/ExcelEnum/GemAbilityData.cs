/*
 * Names six constants, from gemAbilityID at 0 to compoundWeight at 5.
 */
namespace ExcelEnum
{
     public enum GemAbilityData{
        gemAbilityID,
        name,
        gemTypeGroup,
        skillID,
        skillDescrip,
        compoundWeight,
    }
}
