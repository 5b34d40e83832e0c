/*
 * Names eleven constants numbered 0 to 10; actionID is 5, reward 8 and goToParameter 10.
 */
namespace ExcelEnum
{
     public enum MainMissionData{
        mainMisID,
        misTitle,
        misDescription,
        mainMisSorting,
        nextMainMis,
        actionID,
        actionTarget,
        count,
        reward,
        goTo,
        goToParameter,
    }
}
