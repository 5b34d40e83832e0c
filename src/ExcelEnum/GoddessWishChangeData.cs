/*
 * Names three constants: changeID is 0, minAmount 1 and maxAmount 2.
 */
namespace ExcelEnum
{
     public enum GoddessWishChangeData{
        changeID,
        minAmount,
        maxAmount,
    }
}
