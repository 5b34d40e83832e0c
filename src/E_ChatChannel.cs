/// <summary>
/// Chat channel numbers as the server sends them; the same numbers as ChatroomModule.eChatChannelType.
/// </summary>
public enum E_ChatChannel
{
    World = 0,
    Alliance = 3,
    System = 4,
}
