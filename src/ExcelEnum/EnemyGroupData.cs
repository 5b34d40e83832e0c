/*
 * Names ten constants; each enemyNPowerCoef equals N+4, so enemy1PowerCoef is 5 and
 * enemy5PowerCoef is 9.
 */
namespace ExcelEnum
{
     public enum EnemyGroupData{
        groupID,
        lineupID,
        enemyLV,
        enemyStar,
        enemyQuality,
        enemy1PowerCoef,
        enemy2PowerCoef,
        enemy3PowerCoef,
        enemy4PowerCoef,
        enemy5PowerCoef,
    }
}
