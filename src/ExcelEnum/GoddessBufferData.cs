/*
 * Names four constants, from buffID at 0 to growthValue at 3.
 */
namespace ExcelEnum
{
     public enum GoddessBufferData{
        buffID,
        properityID,
        baseValue,
        growthValue,
    }
}
