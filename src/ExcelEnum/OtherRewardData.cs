/*
 * Names four constants, from otherRewardID at 0 to maxAmount at 3.
 */
namespace ExcelEnum
{
     public enum OtherRewardData{
        otherRewardID,
        chgToObjID,
        minAmount,
        maxAmount,
    }
}
