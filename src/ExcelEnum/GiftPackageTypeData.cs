/*
 * Names two constants, typeID as 0 and name as 1.
 */
namespace ExcelEnum
{
     public enum GiftPackageTypeData{
        typeID,
        name,
    }
}
