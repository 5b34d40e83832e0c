/*
 * Names seven constants, from drawID at 0 to rewardMark at 6.
 */
namespace ExcelEnum
{
     public enum DrawSingleData{
        drawID,
        groupID,
        groupPersent,
        objectPersent,
        objectID,
        amount,
        rewardMark,
    }
}
