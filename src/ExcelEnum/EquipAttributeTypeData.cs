/*
 * Names ten constants; salvage pair N sits at 2N and 2N+1, so salvageGainItem3 is 6 and
 * itemGainRate3 is 7.
 */
namespace ExcelEnum
{
     public enum EquipAttributeTypeData{
        equipAttributeTypeID,
        equipAttributeTypeName,
        salvageGainItem,
        itemGainRate,
        salvageGainItem2,
        itemGainRate2,
        salvageGainItem3,
        itemGainRate3,
        salvageGainItem4,
        itemGainRate4,
    }
}
