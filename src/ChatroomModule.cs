using System;
using System.Collections.Generic;
using com.teldatia.game.protobuf;

/// <summary>
/// Chat data: the messages of each channel, the private partners, and the flags the chat views
/// poll to know when to rebuild. History comes from ChatHistoryPacket, sent lines go out as
/// ChatPacket, and broadcast lines arrive through AddNewMessage.
/// </summary>
public class ChatroomModule : DataModuleBase
{
    /// <summary>
    /// The server's channel numbers: BroadcastResNetWorkModule casts ChatBC.chatChannel to this
    /// enum, and the system history is asked for with channel 4.
    /// </summary>
    public enum eChatChannelType
    {
        World = 0,
        Private = 1,
        Team = 2,
        Alliance = 3,
        System = 4,
        Teamates = 5,
    }

    /// <summary>
    /// The lines of one channel (or of one private partner) and whether its history was synced.
    /// </summary>
    public class ChatMessages
    {
        public List<ChatMessageClass> chatMessageClassList = new List<ChatMessageClass>();
        public bool m_bSync;

        public void Clear()
        {
            chatMessageClassList.Clear();
        }
    }

    public ChatMessages m_worldChatMessages = new ChatMessages();
    public ChatMessages m_teamChatMessages = new ChatMessages();
    public ChatMessages m_clubChatMessages = new ChatMessages();
    public ChatMessages m_systemChatMessages = new ChatMessages();
    // Private lines are kept per partner ID; -1 is the room with no partner chosen.
    private Dictionary<int, ChatMessages> m_privateChatMessages = new Dictionary<int, ChatMessages>();

    public List<ChatMember> privatePlayers = new List<ChatMember>();

    public eChatChannelType m_nowChannelType = eChatChannelType.World;
    public int m_nowPrivatePlayerID = -1;

    public bool m_isChatMessageNeedUpdata;
    public bool m_isPrivateChatPlayerListNeedUpdata;
    public bool m_messageLock;
    public bool m_isLockHasNewMessage;

    public bool Private_RedMode_Status;
    public bool AllianceChat_RedMode_Status;
    public bool SystemChat_RedMode_Status;

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// The lines of the current channel; for Private, those of the current partner.
    /// </summary>
    public ChatMessages GetMessage()
    {
        return GetMessage(m_nowChannelType, m_nowPrivatePlayerID);
    }

    public ChatMessages GetMessage(eChatChannelType iChannel, int iPrivatePlayerID)
    {
        switch (iChannel)
        {
            case eChatChannelType.Private:
                ChatMessages _messages;
                if (!m_privateChatMessages.TryGetValue(iPrivatePlayerID, out _messages))
                {
                    _messages = new ChatMessages();
                    m_privateChatMessages.Add(iPrivatePlayerID, _messages);
                }
                return _messages;
            case eChatChannelType.Team:
            case eChatChannelType.Teamates:
                return m_teamChatMessages;
            case eChatChannelType.Alliance:
                return m_clubChatMessages;
            case eChatChannelType.System:
                return m_systemChatMessages;
            default:
                return m_worldChatMessages;
        }
    }

    public bool IsExistChattingMessage()
    {
        return GetMessage().chatMessageClassList.Count > 0;
    }

    /// <summary>
    /// Makes iChatMember the current private partner, adding it first in the partner list when it
    /// is not listed yet.
    /// </summary>
    public void OpenPrivateChatroom(ChatMember iChatMember)
    {
        ChatMember _listed = privatePlayers.Find(_p => _p.m_playerID == iChatMember.m_playerID);
        if (_listed == null)
        {
            privatePlayers.Insert(0, iChatMember);
            _listed = iChatMember;
        }
        _listed.m_bHasNewMessage = false;
        m_nowChannelType = eChatChannelType.Private;
        m_nowPrivatePlayerID = _listed.m_playerID;
        m_isPrivateChatPlayerListNeedUpdata = true;
        m_isChatMessageNeedUpdata = true;
    }

    /// <summary>
    /// Stores a line that arrived from the server. A private line from another player files under
    /// that player and lists them as a partner. Lines for another channel than the one on view
    /// raise that channel's red dot; lines for the one on view ask the views to rebuild.
    /// </summary>
    public void AddNewMessage(eChatChannelType iChannel, ChatMessageClass iMessage)
    {
        int _privatePlayerID = -1;
        if (iChannel == eChatChannelType.Private)
        {
            _privatePlayerID = (iMessage.playerID == Singleton<PlayerModule>.Ins.playerID) ? m_nowPrivatePlayerID : iMessage.playerID;
            ChatMember _member = privatePlayers.Find(_p => _p.m_playerID == _privatePlayerID);
            if (_member == null)
            {
                _member = new ChatMember()
                {
                    m_playerID = _privatePlayerID,
                    playerIcon = iMessage.iconClass,
                    m_guildName = iMessage.allianceName,
                };
                privatePlayers.Add(_member);
                m_isPrivateChatPlayerListNeedUpdata = true;
            }
            if (!(m_nowChannelType == eChatChannelType.Private && m_nowPrivatePlayerID == _privatePlayerID))
            {
                _member.m_bHasNewMessage = true;
                Private_RedMode_Status = true;
            }
        }

        GetMessage(iChannel, _privatePlayerID).chatMessageClassList.Add(iMessage);

        bool _isOnView = iChannel == m_nowChannelType && (iChannel != eChatChannelType.Private || _privatePlayerID == m_nowPrivatePlayerID);
        if (_isOnView)
        {
            m_isChatMessageNeedUpdata = true;
        }
        else if (iChannel == eChatChannelType.Alliance)
        {
            AllianceChat_RedMode_Status = true;
        }
        else if (iChannel == eChatChannelType.System)
        {
            SystemChat_RedMode_Status = true;
        }
    }

    /// <summary>
    /// Asks the server for a channel's history (iPlayerID is the partner for the private channel,
    /// -1 otherwise) and replaces the stored lines with it. iCallBack gets the reply's error code;
    /// a negative code leaves the stored lines as they were.
    /// </summary>
    public void SyncGetChatHistory(int iChannel, int iPlayerID, Action<int> iCallBack)
    {
        ChatHistoryPacket _packet = new ChatHistoryPacket();
        _packet.chatChannel = iChannel;
        _packet.targetPlayerID = iPlayerID;
        Singleton<NetWorkModule>.Ins.SendPacket(_packet, (RootPacket iRes) =>
        {
            ChatHistoryRes _res = iRes.ChatHistoryRes;
            if (_res.errorCode >= 0)
            {
                ChatMessages _messages = GetMessage((eChatChannelType)iChannel, iPlayerID);
                _messages.Clear();
                _messages.chatMessageClassList.AddRange(_res.chatMessage);
            }
            iCallBack(_res.errorCode);
        });
    }

    /// <summary>
    /// Sends one line on the current channel (to the current partner for Private). The server
    /// echoes the line back in ChatRes, which is then stored on that channel.
    /// </summary>
    public void SendChatMessage(string iText, Action<int> iCallBack)
    {
        PlayerModule _player = Singleton<PlayerModule>.Ins;
        eChatChannelType _channel = m_nowChannelType;
        int _privatePlayerID = m_nowPrivatePlayerID;

        ChatPacket _packet = new ChatPacket();
        _packet.chatChannel = (int)_channel;
        _packet.targetPlayerID = (_channel == eChatChannelType.Private) ? _privatePlayerID : -1;
        _packet.message = new ChatMessageClass()
        {
            message = iText,
            messageTime = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime),
            playerID = _player.playerID,
            iconClass = new IconClass() { accNickName = _player.Name, accLV = _player.lv, accVip = _player.vip, roleMainID = _player.iconID },
            allianceName = Singleton<AllianceModule>.Ins.AllianceName,
        };
        Singleton<NetWorkModule>.Ins.SendPacket(_packet, (RootPacket iRes) =>
        {
            ChatRes _res = iRes.ChatRes;
            if (_res.errorCode >= 0)
            {
                GetMessage(_channel, _privatePlayerID).chatMessageClassList.Add(_res.message);
                m_isChatMessageNeedUpdata = true;
            }
            iCallBack(_res.errorCode);
        });
    }
}
