/*
 * Names seventeen constants. The elite percentages run from eliteScale_per at 2 to
 * eliteCdHaste_per at 11, the four switches take 12 to 15, and aiNum is 16.
 */
namespace ExcelEnum
{
     public enum EnemyTypeData{
        enemyTypeID,
        eliteDisplay,
        eliteScale_per,
        eliteHp_per,
        eliteDmgAmp_per,
        eliteDmgRdc_per,
        eliteHeal_per,
        eliteBarrier_per,
        eliteManaAmp_per,
        eliteCcRes_per,
        eliteAtkHaste_per,
        eliteCdHaste_per,
        normalAtkSwitch,
        loopSkillSwitch,
        awakeningSkillSwitch,
        roleElementSwitch,
        aiNum,
    }
}
