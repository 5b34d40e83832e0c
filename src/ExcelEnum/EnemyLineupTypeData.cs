/*
 * Names two constants, enemyLineupTypeID as 0 and enemyLineupTypeName as 1.
 */
namespace ExcelEnum
{
     public enum EnemyLineupTypeData{
        enemyLineupTypeID,
        enemyLineupTypeName,
    }
}
