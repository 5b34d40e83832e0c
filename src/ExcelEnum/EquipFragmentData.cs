/*
 * Names three constants: itemID is 0, materialAmount 1 and outputTargetEquip 2.
 */
namespace ExcelEnum
{
     public enum EquipFragmentData{
        itemID,
        materialAmount,
        outputTargetEquip,
    }
}
