/*
 * Names nine constants; each enemyNPowerCoef equals N+3, running from 4 for enemy1 to 8 for
 * enemy5.
 */
namespace ExcelEnum
{
     public enum ExperimentLineupData{
        experimentLineupID,
        enemyLineupID,
        lineupType,
        lineupGroup,
        enemy1PowerCoef,
        enemy2PowerCoef,
        enemy3PowerCoef,
        enemy4PowerCoef,
        enemy5PowerCoef,
    }
}
