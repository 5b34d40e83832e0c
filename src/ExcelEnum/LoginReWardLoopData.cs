/*
 * Names three constants: dayID is 0, reward 1 and amount 2.
 */
namespace ExcelEnum
{
     public enum LoginReWardLoopData{
        dayID,
        reward,
        amount,
    }
}
