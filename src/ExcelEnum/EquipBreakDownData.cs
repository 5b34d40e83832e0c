/*
 * Names seven constants, from equipTier at 0 to dismantleGold at 6.
 */
namespace ExcelEnum
{
     public enum EquipBreakDownData{
        equipTier,
        enhnLV,
        dismantleWhite,
        dismantleGreen,
        dismantleBlue,
        dismantlePurp,
        dismantleGold,
    }
}
