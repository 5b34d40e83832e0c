/*
 * Names twenty-one constants. Enemy slot N holds three consecutive values starting at 3N+3, in the
 * order enemyID_N, enemyQuality_N, enemyType_N. So slot 2 covers 9 to 11 and slot 5 covers 18 to
 * 20.
 */
namespace ExcelEnum
{
     public enum EnemyLineupData{
        enemyLineupID,
        elementType,
        jobType,
        otherType,
        mainEnemy,
        bossOrNot,
        enemyID_1,
        enemyQuality_1,
        enemyType_1,
        enemyID_2,
        enemyQuality_2,
        enemyType_2,
        enemyID_3,
        enemyQuality_3,
        enemyType_3,
        enemyID_4,
        enemyQuality_4,
        enemyType_4,
        enemyID_5,
        enemyQuality_5,
        enemyType_5,
    }
}
