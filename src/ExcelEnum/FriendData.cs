/*
 * Names two constants: friendDataID is 0 and value is 1.
 */
namespace ExcelEnum
{
     public enum FriendData{
        friendDataID,
        value,
    }
}
