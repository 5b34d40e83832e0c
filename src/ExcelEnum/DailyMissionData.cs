/*
 * Names seventeen constants, from dmID at 0 to goToParameter at 16; for example, actionID is 6 and
 * reward is 10.
 */
namespace ExcelEnum
{
     public enum DailyMissionData{
        dmID,
        misTitle,
        misDescription,
        misSubSorting,
        nextMisSub,
        icon,
        actionID,
        actionTarget,
        count,
        addPoint,
        reward,
        rewardTipItem,
        itemAmount,
        missionVIPRequie,
        activeMissionType,
        goTo,
        goToParameter,
    }
}
