/*
 * Names two constants, LV as 0 and expSum as 1.
 */
namespace ExcelEnum
{
     public enum GoddessExpData{
        LV,
        expSum,
    }
}
