/*
 * Names four constants, from moodID at 0 to barValue at 3.
 */
namespace ExcelEnum
{
     public enum GoddessMoodData{
        moodID,
        buffPercent,
        baseValue,
        barValue,
    }
}
