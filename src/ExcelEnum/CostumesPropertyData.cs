/*
 * Names nine constants; for slot N, the Type member is 2N−1 and the Base member is 2N, so
 * property3Type is 5.
 */
namespace ExcelEnum
{
     public enum CostumesPropertyData{
        propertyID,
        property1Type,
        property1Base,
        property2Type,
        property2Base,
        property3Type,
        property3Base,
        property4Type,
        property4Base,
    }
}
