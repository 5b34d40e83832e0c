/*
 * Names four constants; equipAttributeAllow1 is 2 and equipAttributeAllow2 is 3.
 */
namespace ExcelEnum
{
     public enum RoleAttributeTypeData{
        roleAttributeTypeID,
        roleAttributeTypeName,
        equipAttributeAllow1,
        equipAttributeAllow2,
    }
}
