/*
 * Names nine constants; the two material ID and amount pairs occupy 5–6 and 7–8.
 */
namespace ExcelEnum
{
     public enum EquipBreakOreData{
        equipTier,
        equipQuality,
        starNow,
        armorPart,
        attributeType,
        materialItemID1,
        materialItemAmount1,
        materialItemID2,
        materialItemAmount2,
    }
}
