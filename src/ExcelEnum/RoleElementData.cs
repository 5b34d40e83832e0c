/*
 * Names sixteen constants; the six Atk_per members take 4 to 9, and the matching Def_per members
 * take 10 to 15 in the same element order.
 */
namespace ExcelEnum
{
     public enum RoleElementData{
        elementID,
        elementType,
        elementName,
        elementAssetId,
        windAtk_per,
        earthAtk_per,
        waterAtk_per,
        fireAtk_per,
        lightAtk_per,
        darkAtk_per,
        windDef_per,
        earthDef_per,
        waterDef_per,
        fireDef_per,
        lightDef_per,
        darkDef_per,
    }
}
