/*
 * Names thirteen constants numbered 0 to 12; activityScheduleStartDate is 6,
 * activityScheduleEndDate 7, and URL_Demo closes the list at 12.
 */
namespace ExcelEnum
{
     public enum DrawMachineGroupData{
        drawMachineGroupID,
        groupIcon,
        activityName,
        activityTip,
        groupPriority,
        groupBackground,
        activityScheduleStartDate,
        activityScheduleEndDate,
        stringValue,
        reset,
        needItemID,
        URL,
        URL_Demo,
    }
}
