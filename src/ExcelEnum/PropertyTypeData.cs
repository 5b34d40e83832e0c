/*
 * Names three constants: propertyTypeId is 0, name 1 and valueType 2.
 */
namespace ExcelEnum
{
     public enum PropertyTypeData{
        propertyTypeId,
        name,
        valueType,
    }
}
