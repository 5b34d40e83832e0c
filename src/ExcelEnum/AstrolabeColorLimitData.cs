/*
 * Declares a single constant, colorID, whose implicit value is 0.
 */
namespace ExcelEnum
{
     public enum AstrolabeColorLimitData{
        colorID,
    }
}
