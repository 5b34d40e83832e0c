using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chat window ("Chat_Main"). Channel tabs switch ChatroomModule's current channel; the public
/// panel shows World, Alliance and System lines, the private panel the partner list and its lines.
/// The input sends a line on the current channel.
/// </summary>
public class Chatroom_UIView : MainUIBase
{
    public enum eChatroomUIMessage
    {
        OpenPlayerInfo,
        SetChatChannelType,
        SystemMsg,
    }

    /// <summary>
    /// Child names; the tab buttons follow ChatroomModule.eChatChannelType.
    /// </summary>
    private enum eChatroomGroup
    {
        Btn_World,
        Btn_Alliance,
        Btn_Private,
        Btn_System,
        Chat_Public,
        Chat_Private,
        InputField_Message,
        Btn_Send,
        Btn_Close,
    }

    private GameObject[] m_chatroomGroup;
    private ChatroomModule m_chatroomModule;
    private ChatroomPublic_SubUI m_publicUI;
    private ChatroomPrivate_SubUI m_privateUI;

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        OnUIDismiss(() => { DesrtoyUIView_MySelf(); });
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// iObject[0] is the message; OpenPlayerInfo carries the ChatMember in iObject[1].
    /// </summary>
    public override void OnUIMessage(params object[] iObject)
    {
        switch ((eChatroomUIMessage)iObject[0])
        {
            case eChatroomUIMessage.OpenPlayerInfo:
                ChatMember _member = (ChatMember)iObject[1];
                // The player box never calls UIInitEnd: it is a plain prefab shown inside this window.
                Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("Chat_PlayerInfo", (GameObject iInfoGO) =>
                {
                    Utility.AddChild(iInfoGO, gameObject, false);
                    iInfoGO.AddComponent<ChatPlayerInfo_SubUI>().SetChatMemberData(_member);
                });
                break;
            case eChatroomUIMessage.SetChatChannelType:
                SetChatChannelType();
                break;
            case eChatroomUIMessage.SystemMsg:
                // The broadcast line is stored after this message is queued, so the list is only
                // flagged here and rebuilt on the panel's next Update.
                if (m_chatroomModule.m_nowChannelType == ChatroomModule.eChatChannelType.System)
                {
                    m_chatroomModule.m_isChatMessageNeedUpdata = true;
                }
                else
                {
                    m_chatroomModule.SystemChat_RedMode_Status = true;
                }
                break;
        }
    }

    private void Awake()
    {
        m_chatroomModule = Singleton<ChatroomModule>.Ins;
        m_chatroomGroup = GetGOs(this.transform, Enum.GetNames(typeof(eChatroomGroup)));

        SetTabBtn(eChatroomGroup.Btn_World, ChatroomModule.eChatChannelType.World, eGameText.UIPhrase.ChatroomUI.world);
        SetTabBtn(eChatroomGroup.Btn_Alliance, ChatroomModule.eChatChannelType.Alliance, eGameText.UIPhrase.ChatroomUI.alliance);
        SetTabBtn(eChatroomGroup.Btn_Private, ChatroomModule.eChatChannelType.Private, eGameText.UIPhrase.ChatroomUI.privates);
        SetTabBtn(eChatroomGroup.Btn_System, ChatroomModule.eChatChannelType.System, eGameText.UIPhrase.ChatroomUI.system);

        Group(eChatroomGroup.Btn_Send).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Send;
        Group(eChatroomGroup.Btn_Close).AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        Group(eChatroomGroup.InputField_Message).GetComponent<InputField>().characterLimit = RPS_Const.CHATROOM_MESSAGEWORD_NUM;
    }

    private void Start()
    {
        SetChatChannelType();
        UIInitEnd();
    }

    private GameObject Group(eChatroomGroup iGroup)
    {
        return m_chatroomGroup[(int)iGroup];
    }

    private void SetTabBtn(eChatroomGroup iGroup, ChatroomModule.eChatChannelType iChannel, eGameText.UIPhrase.ChatroomUI iTitle)
    {
        GameObject _tab = Group(iGroup);
        GetGO(_tab.transform, "Text").SetText(iTitle);
        _tab.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iChannel, (iBtnStatus, ieChannel) =>
        {
            PlaySE("01_ClickInto");
            m_chatroomModule.m_nowChannelType = ieChannel;
            SetChatChannelType();
        });
    }

    /// <summary>
    /// Shows the panel of the module's current channel, asks it to rebuild, and clears that
    /// channel's red dot.
    /// </summary>
    private void SetChatChannelType()
    {
        bool _isPrivate = m_chatroomModule.m_nowChannelType == ChatroomModule.eChatChannelType.Private;
        Group(eChatroomGroup.Chat_Public).SetActive(!_isPrivate);
        Group(eChatroomGroup.Chat_Private).SetActive(_isPrivate);
        // A panel reads the module's channel in its Awake (the public one leaves Img_warning to the
        // private one in the private channel), so each is added the first time it is shown.
        if (_isPrivate && m_privateUI == null)
        {
            m_privateUI = Group(eChatroomGroup.Chat_Private).AddComponent<ChatroomPrivate_SubUI>();
            m_privateUI.SetUnderWhichMainUI(this);
        }
        else if (!_isPrivate && m_publicUI == null)
        {
            m_publicUI = Group(eChatroomGroup.Chat_Public).AddComponent<ChatroomPublic_SubUI>();
            m_publicUI.SetUnderWhichMainUI(this);
        }

        switch (m_chatroomModule.m_nowChannelType)
        {
            case ChatroomModule.eChatChannelType.Private:
                m_chatroomModule.Private_RedMode_Status = false;
                m_chatroomModule.m_isPrivateChatPlayerListNeedUpdata = true;
                break;
            case ChatroomModule.eChatChannelType.Alliance:
                m_chatroomModule.AllianceChat_RedMode_Status = false;
                break;
            case ChatroomModule.eChatChannelType.System:
                m_chatroomModule.SystemChat_RedMode_Status = false;
                break;
        }
        m_chatroomModule.m_isChatMessageNeedUpdata = true;
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.PrivateChat_RedDot);
    }

    private void OnClick_Send()
    {
        PlaySE("04_ClickToUse1");
        InputField _input = Group(eChatroomGroup.InputField_Message).GetComponent<InputField>();
        if (string.IsNullOrEmpty(_input.text))
        {
            return;
        }

        switch (m_chatroomModule.m_nowChannelType)
        {
            case ChatroomModule.eChatChannelType.System:
                HintViewMessge(eGameText.UIPhrase.ChatroomUI.system_no_chat);
                return;
            case ChatroomModule.eChatChannelType.Alliance:
                if (Singleton<AllianceModule>.Ins.AllianceSID == -1)
                {
                    HintViewMessge(eGameText.UIPhrase.ChatroomUI.no_alliance_no_chat);
                    return;
                }
                break;
            case ChatroomModule.eChatChannelType.Private:
                if (m_chatroomModule.m_nowPrivatePlayerID == -1)
                {
                    HintViewMessge(eGameText.UIPhrase.ChatroomUI.no_player_no_chat);
                    return;
                }
                break;
        }

        string _text = _input.text;
        _input.text = string.Empty;
        m_chatroomModule.SendChatMessage(_text, (int iErrorCode) => { });
    }
}
