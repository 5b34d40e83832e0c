/*
 * Names four constants, from gemCompoundID at 0 to compoundGem at 3.
 */
namespace ExcelEnum
{
     public enum GemCompoundData{
        gemCompoundID,
        materialGem,
        amount,
        compoundGem,
    }
}
