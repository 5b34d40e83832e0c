/*
 * Names seven constants in the same order as EquipBreakDownData, from equipTier at 0 to
 * dismantleGold at 6.
 */
namespace ExcelEnum
{
     public enum EquipBreakPowderData{
        equipTier,
        enhnLV,
        dismantleWhite,
        dismantleGreen,
        dismantleBlue,
        dismantlePurp,
        dismantleGold,
    }
}
