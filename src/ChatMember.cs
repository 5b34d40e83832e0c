using com.teldatia.game.protobuf;

/// <summary>
/// A chat partner: the player's icon data, ID and guild name, and whether unread private
/// messages from the partner wait.
/// </summary>
public class ChatMember
{
    public IconClass playerIcon;
    public int m_playerID;
    public string m_guildName;
    public bool m_bHasNewMessage;
}
