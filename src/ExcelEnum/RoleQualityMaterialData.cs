/*
 * Names seven constants; each itemN is 2N−1 and each countN is 2N, so count3 is 6.
 */
namespace ExcelEnum
{
     public enum RoleQualityMaterialData{
        ID,
        item1,
        count1,
        item2,
        count2,
        item3,
        count3,
    }
}
