/*
 * Names sixteen constants numbered 0 to 15; next is 3, lineupGroup 7, rewardID 12, and bgm ends
 * the list at 15.
 */
namespace ExcelEnum
{
     public enum ExperimentSectionData{
        experimentSectionID,
        sectionName,
        sectionGroup,
        next,
        mapAssetID,
        beforeMovieID,
        afterMovieID,
        lineupGroup,
        buffGroup,
        enemyLV,
        enemyStar,
        enemyQuality,
        rewardID,
        chgToObjID,
        camera,
        bgm,
    }
}
