/*
 * Names four constants: fromItemID is 0, chgToObjID 1, minAmount 2 and maxAmount 3.
 */
namespace ExcelEnum
{
     public enum ItemChangeData{
        fromItemID,
        chgToObjID,
        minAmount,
        maxAmount,
    }
}
