/*
 * Names four int constants in declaration order, from astrolabeBuffID as 0 to triggerSkill as 3.
 */
namespace ExcelEnum
{
     public enum AstrolabeBuffData{
        astrolabeBuffID,
        astrolabeBuffGroupID,
        starRankC,
        triggerSkill,
    }
}
