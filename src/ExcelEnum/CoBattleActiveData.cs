/*
 * Names nine constants, from activeID at 0 to special_EnemyType at 8.
 */
namespace ExcelEnum
{
     public enum CoBattleActiveData{
        activeID,
        groupID,
        bannerName,
        restrainDesc,
        roleInfoIDs,
        sex,
        attributeType,
        element,
        special_EnemyType,
    }
}
