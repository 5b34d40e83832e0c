/*
 * Names three constants: encourageID is 0, encourageGroup 1 and encourageWord 2.
 */
namespace ExcelEnum
{
     public enum BattleEncourangeData{
        encourageID,
        encourageGroup,
        encourageWord,
    }
}
