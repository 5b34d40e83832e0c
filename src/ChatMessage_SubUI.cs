/*
 * Chat cells that each show one message. ChatMessagePlayerCell_SubUI shows a player's name,
 * avatar, text, time and channel title, and ChatMessageSystemCell_SubUI shows plain system text.
 * Both find their child objects in Awake, so they must be active when added and before SetMessage
 * is called. The player cell loads the avatar asynchronously and fills its ChatMember in that
 * callback. The avatar click and the apply button then read that member to open player info or
 * send a friend request.
 */
using UnityEngine;
using System.Globalization;
using com.teldatia.game.protobuf;
using UnityEngine.UI;
public class ChatMessagePlayerCell_SubUI : SubUIBase
{
    /// <summary>
    /// Btn_apply is the only value; it is handed back to OnBtnClick to identify the pressed button.
    /// </summary>
    enum eChatMessagePlayerGroup
    {
        None = -1, Btn_apply, MAX
    }

    Text m_playerName;
    Text m_message;
    Text m_time;
    GameObject m_icon;
    GameObject m_iconParent;
    GameObject m_channelTypeName;
    GameObject Btn_apply;

    ChatMessageClass m_chatMessage;
    ChatroomModule m_chatroomModule;

    ChatMember m_chatMember;

    void Awake()
    {
        m_playerName = GetGO(transform, "Text_playerID").GetComponent<Text>();
        m_message = GetGO(transform, "Text_Player").GetComponent<Text>();
        m_time = GetGO(transform, "Text_time").GetComponent<Text>();
        m_iconParent = GetGO(transform, "PlayerIcon_root");
        m_channelTypeName = GetGO(transform, "Text_Channel");
        Btn_apply = GetGO(transform, "Btn_apply");
        // The apply button starts hidden; its click handler is still attached in SetMessage.
        Btn_apply.SetActive(false);
        m_chatroomModule = Singleton<ChatroomModule>.Ins;
        m_chatMember = new ChatMember();
    }

    void Start()
    {
    }

    public void SetMessage(ChatMessageClass iData, bool iAddBtnClickEvent)
    {
        if (iData == null)
        {
            Debug.LogError("ChatMember Prefab，SetData傳入物品資料是Null");
        }

        m_chatMessage = iData;
        // m_chatMember is filled inside the avatar callback from the stored message, at the same
        // time as the icon is parented under the icon root.
        Singleton<GlobalIconModule>.Ins.GetPlayerIcon(iData.iconClass, PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, (IconClass iIconClass, PlayerIcon iPlayerIcon) =>
        {
            m_chatMember.m_playerID = m_chatMessage.playerID;
            m_chatMember.playerIcon = m_chatMessage.iconClass;
            m_chatMember.m_guildName = m_chatMessage.allianceName;
            Utility.AddChild(iPlayerIcon.gameObject, m_iconParent);
            if (iAddBtnClickEvent)
            {
                iPlayerIcon.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
                {
                    Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                    // The handler looks up the ChatMessagePlayerCell_SubUI on the icon root's
                    // parent and asks it to open the player info panel.
                    m_iconParent.transform.parent.GetComponent<ChatMessagePlayerCell_SubUI>().SetPlayerInfo();
                };
            }
        });

        // The channel title comes from the chatroom's current channel, not from the message
        // itself.
        m_channelTypeName.SetText(GetChannelTypeName());
        m_playerName.text = iData.iconClass.accNickName;
        m_message.text = Utility.JsonConvert2Language(iData.message);
        // The server time is converted and formatted with the first short-time ('t') pattern of
        // the es-ES culture, giving 24-hour hours and minutes such as 14:05.
        m_time.text = Utility.ServerLongToDateTime(iData.messageTime).GetDateTimeFormats('t', new CultureInfo("es-ES", true))[0];
        // The enum value is passed back to OnBtnClick with each click so the switch there can tell
        // which button fired.
        Btn_apply.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(eChatMessagePlayerGroup.Btn_apply, OnBtnClick);
        InitPosScale();
    }

    public void SetPlayerInfo()
    {
        // Sends the stored ChatMember to the active Chatroom_UIView as an OpenPlayerInfo message.
        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Chatroom_UIView>(Chatroom_UIView.eChatroomUIMessage.OpenPlayerInfo, m_chatMember);
    }

    void OnBtnClick(bool iBtnStatus, eChatMessagePlayerGroup iEnumOnBtnClick)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        switch (iEnumOnBtnClick)
        {
            case eChatMessagePlayerGroup.Btn_apply:
                Singleton<FriendNetWorkModule>.Ins.RequestMakeFriend(m_chatMember.m_playerID, () => { });
                break;
        }
    }

    void InitPosScale()
    {
        transform.localPosition = Vector3.zero;
        transform.GetComponent<RectTransform>().localScale = Vector3.one;
    }

    string GetChannelTypeName()
    {
        string _channelTitle = string.Empty;
        // Team and Teamates share the same text; any channel type not listed yields an empty
        // title.
        switch (m_chatroomModule.m_nowChannelType)
        {
            case ChatroomModule.eChatChannelType.World:
                _channelTitle = GetGameText(eGameText.UIPhrase.ChatroomUI.world);
                break;
            case ChatroomModule.eChatChannelType.Private:
                _channelTitle = GetGameText(eGameText.UIPhrase.ChatroomUI.privates);
                break;
            case ChatroomModule.eChatChannelType.Team:
                _channelTitle = GetGameText(eGameText.UIPhrase.ChatroomUI.team);
                break;
            case ChatroomModule.eChatChannelType.Alliance:
                _channelTitle = GetGameText(eGameText.UIPhrase.ChatroomUI.alliance);
                break;
            case ChatroomModule.eChatChannelType.System:
                _channelTitle = GetGameText(eGameText.UIPhrase.ChatroomUI.system);
                break;
            case ChatroomModule.eChatChannelType.Teamates:
                _channelTitle = GetGameText(eGameText.UIPhrase.ChatroomUI.team);
                break;
        }
        return _channelTitle;
    }
}

public class ChatMessageSystemCell_SubUI : SubUIBase
{
    Text m_message;

    void Awake()
    {
        m_message = GetGO(transform, "Text_SystemContent").GetComponent<Text>();
    }

    void Start()
    {
    }

    public void SetMessage(string iMessage)
    {
        // The text is shown as given, without the JsonConvert2Language step the player cell
        // applies to its message.
        m_message.text = iMessage;
    }
}
