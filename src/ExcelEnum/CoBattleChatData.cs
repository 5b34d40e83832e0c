/*
 * Names five constants, from chatIconID at 0 to chatWords at 4.
 */
namespace ExcelEnum
{
     public enum CoBattleChatData{
        chatIconID,
        chatGroup,
        chatIcon,
        chatDesc,
        chatWords,
    }
}
