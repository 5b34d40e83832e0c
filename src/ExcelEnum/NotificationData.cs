/*
 * Names nine constants; groupID is 0 and id is 1, then title through repeat take 2 to 8.
 */
namespace ExcelEnum
{
     public enum NotificationData{
        groupID,
        id,
        title,
        message,
        systemId,
        type,
        value,
        time,
        repeat,
    }
}
