/*
 * Tests chat against the fake server VirtualPacket: one test drives the real home screen by taps,
 * the others load the settings tables and modules through LoadOnFakeServer and then call
 * ChatroomModule directly or push broadcast packets into NetWorkModule. Each asynchronous call is
 * turned into a wait by running engine frames until its callback has set a code or a view has
 * appeared. What a panel shows is read back from the Text cells of its scroll content. The tests
 * share the engine collection and its singletons, so each one sets the channel it needs before
 * adding lines, and Dispose stops the player after each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Chat: the global bar's chat bubble from the home screen, through the taps the start takes; then ChatroomModule's
// history and sent lines on the project's fake server VirtualPacket, the private panel, and the lines that arrive by
// broadcast.
[Collection("engine")]
public class ChatTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test and disposes it afterwards, so
    /// Player.Stop runs after every test.
    /// </summary>
    public void Dispose() { Player.Stop(); }

    // A sent line carries the player's VIP level, read from VipData. OtherSettingsData: the base rows plus 19, the
    // lines a channel shows, 82, the private partners listed, and 83, the letters a line may have.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["VipData"] = "vipLV|vipExp┤\n0|100┤\n1|1000┤\n2|5000┤\n",
        ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n19|100|NULL|NULL|NULL┤\n21|360|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n"
            + "82|5|NULL|NULL|NULL┤\n83|50|NULL|NULL|NULL┤\n99|60|NULL|NULL|NULL┤\n",
    };

    /// <summary>
    /// Loads the tables above on the fake server with the modules started, then sets what a login
    /// would: an icon with a nickname and a leader role, a PVE1 team of five -1 seats, and player
    /// ID 7, which the world-line test reads back as the sender.
    /// </summary>
    static ChatroomModule LoadOnFakeServer()
    {
        SettingsTables.LoadOnFakeServer(s_Tables, startModules: true);
        // As the game login (LoginRes.myIconInfo) leaves it.
        Singleton<PlayerModule>.Ins.iconClass = new IconClass { accNickName = "Tester", leaderRole = new RoleClass() };
        Singleton<TeamModule>.Ins.AddPVETeam((int)TeamType.PVE1, new[] { -1, -1, -1, -1, -1 }, 1);
        Singleton<PlayerModule>.Ins.playerID = 7;
        return Singleton<ChatroomModule>.Ins;
    }

    /// <summary>
    /// Asks for a channel's history with -1 as its second argument and runs frames until the
    /// callback sets the code. A null return means no reply came within FrameLimit frames; 0 is the
    /// code the tests expect on success.
    /// </summary>
    static int? History(ChatroomModule chat, ChatroomModule.eChatChannelType channel)
    {
        int? code = null;
        chat.SyncGetChatHistory((int)channel, -1, c => code = c);
        EngineHost.Run(FrameLimit, () => code != null);
        return code;
    }

    /// <summary>
    /// Nickname is "p" plus the ID, so Line(11, ..) carries p11; the tests pass -1 as the ID for
    /// system lines.
    /// </summary>
    static ChatMessageClass Line(int playerID, string text)
    {
        return new ChatMessageClass { playerID = playerID, message = text, iconClass = new IconClass { accNickName = "p" + playerID } };
    }

    /// <summary>
    /// Fails the test at once when the slash path finds nothing under the view, instead of a null
    /// reference later.
    /// </summary>
    static GameObject Child(Component view, string path)
    {
        Transform found = view.transform.Find(path);
        Assert.NotNull(found);
        return found.gameObject;
    }

    static void Click(Component view, string path)
    {
        // Calls the button's click handler directly with a fresh pointer event, which skips
        // raycasting and Player's wait for an idle game.
        Child(view, path).GetComponent<BtnClickEvent>().OnPointerClick(new PointerEventData(EventSystem.current));
    }

    // The lines a panel shows: the message text of each cell in its list.
    static List<string> Shown(Component view, string panel)
    {
        Transform content = Child(view, "Main/" + panel + "/Bg_content_mask/Scroll/content").transform;
        List<string> lines = new List<string>();
        for (int i = 0; i < content.childCount; i++)
        {
            // Takes each cell's first Text named Text_Player or Text_SystemContent, inactive ones
            // included; First throws when a cell has neither, so a cell of any other layout fails
            // the test.
            Text text = content.GetChild(i).GetComponentsInChildren<Text>(true).First(t => t.name == "Text_Player" || t.name == "Text_SystemContent");
            lines.Add(text.text);
        }
        return lines;
    }

    // The home screen's global bar, made as Home_UIView makes it.
    static Global_NoneStackUI_All_UIView GlobalBar()
    {
        Global_NoneStackUI_All_UIView bar = null;
        // The view arrives through the callback on a later frame, hence the wait that follows.
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_NoneStackUI_All_UIView>("Global_NoneStackUI_All", v => bar = v);
        EngineHost.Run(FrameLimit, () => bar != null);
        Assert.NotNull(bar);
        // Registers the created bar as Singleton's instance, as the home screen would have.
        Singleton<Global_NoneStackUI_All_UIView>.InsertSingletonFromHierarchy<Global_NoneStackUI_All_UIView>();
        return bar;
    }

    [Fact]
    public void The_chat_bubble_shows_the_world_history_a_sent_line_and_a_players_box_asks_that_player_as_a_friend()
    {
        Scene.Home();
        Player.Tap("Chat_Btn");
        Chatroom_UIView view = UnityEngine.Object.FindObjectOfType<Chatroom_UIView>();
        // Through the home screen the chat opens on the world channel with the fake server's
        // twelve history lines, numbered 1 to 12 in order.
        Assert.Equal(Enumerable.Range(1, 12).Select(i => "測試" + i), Shown(view, "Chat_Public"));

        // A line from player 500, no friend: the player's box, then add friend; the fake server answers at random
        // (this seed: the other player's friend list is full).
        Player.Tap("PlayerIcon(Clone)");
        Assert.Contains("ChatPlayerInfo_SubUI (Chat_PlayerInfo(Clone))\n  Text_name: 玩家名字500", Player.Screen());
        // The fake server draws its reply to the friend request from UnityEngine.Random, so this
        // seed fixes which dialog appears.
        UnityEngine.Random.InitState(0);
        Player.Tap("Btn_Addfriend");
        Assert.Equal("對方的好友已滿。", DialogText());
        Player.Tap("Btn_confirm");

        // An empty line is not sent; a line is, and shows last.
        Player.Tap("Btn_Send");
        // Still twelve: tapping send with an empty field adds nothing.
        Assert.Equal(12, Shown(view, "Chat_Public").Count);
        Player.Type("InputField_Message", "hello");
        Player.Tap("Btn_Send");
        Assert.Equal("hello", Shown(view, "Chat_Public").Last());

        // The system channel takes no line: the code's hint.
        Player.Tap("Btn_System");
        // The system tab shows its own three-line history in the same Chat_Public panel.
        Assert.Equal(new[] { "測試1", "測試2", "測試3" }, Shown(view, "Chat_Public"));
        Player.Type("InputField_Message", "hi");
        Player.Tap("Btn_Send");
        Assert.Equal("系統頻道不能發言", LastHint());
    }

    [Fact]
    public void Chat_opened_on_a_friend_shows_the_private_panel_and_the_world_tab_then_shows_its_lines()
    {
        ChatroomModule chat = LoadOnFakeServer();
        GlobalBar();
        // Friend_MainUI's chat button.
        chat.m_nowChannelType = ChatroomModule.eChatChannelType.Private;
        // Channel is set to Private before the view exists; in the creation callback the room is
        // opened on player 11 and the view is told to apply the channel.
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Chatroom_UIView>("Chat_Main", v =>
        {
            chat.OpenPrivateChatroom(new ChatMember { m_playerID = 11, playerIcon = new IconClass { accNickName = "p11" }, m_guildName = "g" });
            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Chatroom_UIView>(Chatroom_UIView.eChatroomUIMessage.SetChatChannelType);
        });
        Chatroom_UIView view = null;
        // The assignment inside the condition keeps polling until the view exists and its private
        // panel holds twelve lines.
        EngineHost.Run(FrameLimit, () => (view = UnityEngine.Object.FindObjectOfType<Chatroom_UIView>()) != null && Shown(view, "Chat_Private").Count == 12);
        Assert.NotNull(view);
        Assert.True(Child(view, "Main/Chat_Private").activeSelf);
        Assert.False(Child(view, "Main/Chat_Public").activeSelf);
        // One partner cell, since only player 11's room has been opened.
        Assert.Equal(1, Child(view, "Main/Chat_Private/Frame_Friends/content").transform.childCount);
        // The header names the partner, and the no-partner warning is gone.
        Assert.True(Child(view, "Main/Chat_Private/FriendInfo/Text_name").activeSelf);
        Assert.Equal("p11", Child(view, "Main/Chat_Private/FriendInfo/Text_name").GetComponent<Text>().text);
        Assert.False(Child(view, "Main/Chat_Private/Img_warning").activeSelf);

        Click(view, "Main/Btn_World");
        // Waits for twelve world lines and a hidden warning; the asserts after the wait check both
        // again, so a timed-out wait still fails.
        EngineHost.Run(FrameLimit, () => Shown(view, "Chat_Public").Count == 12 && !Child(view, "Main/Chat_Public/Img_warning").activeSelf);
        Assert.True(Child(view, "Main/Chat_Public").activeSelf);
        Assert.False(Child(view, "Main/Chat_Private").activeSelf);
        Assert.Equal(12, Shown(view, "Chat_Public").Count);
        Assert.False(Child(view, "Main/Chat_Public/Img_warning").activeSelf);
    }

    [Fact]
    public void A_line_sent_on_the_world_channel_comes_back_from_the_server_after_its_history()
    {
        ChatroomModule chat = LoadOnFakeServer();
        chat.m_nowChannelType = ChatroomModule.eChatChannelType.World;
        // With the channel already World, the history fills m_worldChatMessages with its twelve
        // lines.
        Assert.Equal(0, History(chat, ChatroomModule.eChatChannelType.World));
        Assert.Equal(12, chat.m_worldChatMessages.chatMessageClassList.Count);

        int? code = null;
        chat.SendChatMessage("hello", c => code = c);
        EngineHost.Run(FrameLimit, () => code != null);
        Assert.Equal(0, code);
        // The sent line is appended to the world list with ID 7 from LoadOnFakeServer, which makes
        // thirteen with the history; GetMessage, read with the channel at World, gives the same
        // thirteen.
        ChatMessageClass sent = chat.m_worldChatMessages.chatMessageClassList.Last();
        Assert.Equal("hello", sent.message);
        Assert.Equal(7, sent.playerID);
        Assert.Equal(13, chat.GetMessage().chatMessageClassList.Count);
        Assert.True(chat.m_isChatMessageNeedUpdata);
    }

    [Fact]
    public void A_history_replaces_only_the_lines_of_its_own_channel()
    {
        ChatroomModule chat = LoadOnFakeServer();
        // One system line and one world line are added first; the system history then leaves only
        // its own three lines in the system list, while the world list keeps its single added
        // line.
        chat.AddNewMessage(ChatroomModule.eChatChannelType.System, Line(-1, "old"));
        chat.AddNewMessage(ChatroomModule.eChatChannelType.World, Line(3, "kept"));
        Assert.Equal(0, History(chat, ChatroomModule.eChatChannelType.System));
        Assert.Equal(new[] { "測試1", "測試2", "測試3" }, chat.m_systemChatMessages.chatMessageClassList.Select(m => m.message));
        Assert.Equal("kept", Assert.Single(chat.m_worldChatMessages.chatMessageClassList).message);
    }

    [Fact]
    public void A_private_line_lists_its_sender_and_raises_the_red_dot_unless_that_room_is_open()
    {
        ChatroomModule chat = LoadOnFakeServer();
        chat.m_nowChannelType = ChatroomModule.eChatChannelType.World;
        // With World showing, a private line from 11 lists 11 in privatePlayers marked with a new
        // message and raises the private red dot, but leaves the need-update flag down because the
        // channel shown is not Private.
        chat.AddNewMessage(ChatroomModule.eChatChannelType.Private, Line(11, "psst"));
        ChatMember sender = Assert.Single(chat.privatePlayers);
        Assert.Equal(11, sender.m_playerID);
        Assert.True(sender.m_bHasNewMessage);
        Assert.True(chat.Private_RedMode_Status);
        Assert.False(chat.m_isChatMessageNeedUpdata);

        // The player opens the room with that sender (ChatPlayerInfo_SubUI's private chat button); the chat view
        // clears the private red dot as it shows the private panel.
        chat.OpenPrivateChatroom(new ChatMember { m_playerID = 11, playerIcon = new IconClass() });
        chat.Private_RedMode_Status = false;
        // Opening the room on the same ID keeps the existing ChatMember, not the new one passed
        // in, and clears its new-message mark.
        Assert.Same(sender, Assert.Single(chat.privatePlayers));
        Assert.False(sender.m_bHasNewMessage);
        // Lowered so that the next assert sees only what the next line raises.
        chat.m_isChatMessageNeedUpdata = false;

        // Now that 11's room is open, its new line raises the need-update flag and leaves the red
        // dot down; GetMessage gives both of 11's lines in arrival order.
        chat.AddNewMessage(ChatroomModule.eChatChannelType.Private, Line(11, "again"));
        Assert.False(chat.Private_RedMode_Status);
        Assert.True(chat.m_isChatMessageNeedUpdata);
        Assert.Equal(new[] { "psst", "again" }, chat.GetMessage().chatMessageClassList.Select(m => m.message));
    }

    [Fact]
    public void Alliance_and_system_lines_off_view_raise_their_own_red_dots()
    {
        ChatroomModule chat = LoadOnFakeServer();
        chat.m_nowChannelType = ChatroomModule.eChatChannelType.World;
        // Each off-view channel raises only its own red dot; neither line reaches the world list
        // or the private dot.
        chat.AddNewMessage(ChatroomModule.eChatChannelType.Alliance, Line(3, "guild"));
        Assert.True(chat.AllianceChat_RedMode_Status);
        Assert.False(chat.SystemChat_RedMode_Status);
        chat.AddNewMessage(ChatroomModule.eChatChannelType.System, Line(-1, "notice"));
        Assert.True(chat.SystemChat_RedMode_Status);
        Assert.False(chat.Private_RedMode_Status);
        Assert.Empty(chat.m_worldChatMessages.chatMessageClassList);
    }

    [Fact]
    public void A_priority_marquee_becomes_a_system_line_and_lights_the_bars_chat_red_dot_while_the_chat_is_closed()
    {
        ChatroomModule chat = LoadOnFakeServer();
        Global_NoneStackUI_All_UIView bar = GlobalBar();
        // The bar's dot starts hidden: its private red-dot message, with nothing unread, leaves
        // ChatRedPoint off.
        bar.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.PrivateChat_RedDot);
        Assert.False(Child(bar, "Main/Chat_Btn/ChatRedPoint").activeSelf);

        // Broadcast handling is switched on before the packet is pushed in through NetWorkModule's
        // virtual receive, as a server packet would arrive.
        Singleton<BroadcastResNetWorkModule>.Ins.isEnableBroadcast = true;
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket
        {
            packetID = (int)ePacketFormat_RPS.Broadcast_MarqueesBC,
            MarqueesBC = new MarqueesBC { priority = 1, message = "maintenance", times = 1 },
        });
        // Within 30 frames the marquee becomes a system line with player ID -1, raises the system
        // red dot and turns on the bar's chat dot while no chat view is open.
        EngineHost.Run(30, () => chat.m_systemChatMessages.chatMessageClassList.Any(m => m.message == "maintenance"));
        ChatMessageClass line = chat.m_systemChatMessages.chatMessageClassList.Last();
        Assert.Equal("maintenance", line.message);
        Assert.Equal(-1, line.playerID);
        Assert.True(chat.SystemChat_RedMode_Status);
        Assert.True(Child(bar, "Main/Chat_Btn/ChatRedPoint").activeSelf);

        // The line has its glossary filled in, as the ticker has.
        MarqueesBC glossed = new MarqueesBC { priority = 1, message = "{0} opens", times = 1 };
        // The glossary entry fills the {0} slot, so the stored line reads "Arena opens".
        glossed.glossary.Add("Arena");
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket { packetID = (int)ePacketFormat_RPS.Broadcast_MarqueesBC, MarqueesBC = glossed });
        EngineHost.Run(30, () => chat.m_systemChatMessages.chatMessageClassList.Any(m => m.message.EndsWith("opens")));
        Assert.Equal("Arena opens", chat.m_systemChatMessages.chatMessageClassList.Last().message);
    }
}
