/*
 * Names thirteen constants; each base stat takes an odd value and its Grow member the next even
 * one, for example HP is 3 and HPGrow is 4.
 */
namespace ExcelEnum
{
     public enum RoleAbilityData{
        ID,
        baseDmg,
        baseDmgGrow,
        HP,
        HPGrow,
        physicalAtk,
        physicalAtkGrow,
        magicAtk,
        magicAtkGrow,
        physicalDef,
        physicalDefGrow,
        magicDef,
        magicDefGrow,
    }
}
