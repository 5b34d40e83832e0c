/*
 * Names sixteen constants; the six starUp costs are 5 to 10, the material pairs 11 to 14, and
 * maxUPAmount is 15.
 */
namespace ExcelEnum
{
     public enum EquipStarUpData{
        equipTier,
        equipQuality,
        starNow,
        armorPart,
        attributeType,
        starUpMoneyCost,
        starUpPhysicalCost,
        starUpMagicalCost,
        starUpCommonCost,
        starUpRareCost,
        starUpUltraCost,
        materialItemID1,
        materialItemAmount1,
        materialItemID2,
        materialItemAmount2,
        maxUPAmount,
    }
}
