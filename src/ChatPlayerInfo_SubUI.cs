/*
 * A player info popup for one ChatMember, showing the icon, nickname, level and guild, with close,
 * private chat and add-friend buttons. SetChatMemberData fills the fields, then InitBtn wires the
 * buttons and asks the friend network module whether the player is already a friend. The UI base
 * overrides are empty except direct close, which destroys the GameObject.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ChatPlayerInfo_SubUI : MainUIBase
{
    #region - Variables - 

    private enum eChatPlayerInfoBtnGroup
    {
        None = -1,
        Btn_Delete,
        Btn_PrivateChat,
        Btn_Addfriend,
        MAX
    }

    private GameObject[] m_chatPlayerInfoBtnGroup;

    private GameObject m_icon;
    private GameObject m_iconParent;
    private Text       m_heroName;
    private Text       m_heroLv;
    private Text       m_guild;
    private ChatMember m_chatMember;
    private ChatroomModule m_chatroomModule;

    public Action m_command;
    #endregion  // Variables

    #region - implement - 
    public override void OnCreateUISend(params object[] iObject)
    {
      
    }
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        
    }

    public override void OnEscKeyCalled()
    {
        
    }
    public override void OnUIMessage(params object[] iObject)
    {
    }

    /// <summary>
    /// 當被建立出來時不走換頁流程，直接把自己刪除
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }

    #endregion

    #region - Method Dispatch - 
    // Use this for initialization
    private void Awake()
    {
        // The order of these names matches eChatPlayerInfoBtnGroup: Close_Btn is index 0
        // (Btn_Delete), Btn_Private is 1 and Btn_Addfriend is 2. InitBtn indexes this array by
        // those values.
        m_chatPlayerInfoBtnGroup  = this.transform.GetGOs("Close_Btn",
                                                          "Btn_Private",
                                                          "Btn_Addfriend");

        m_iconParent = this.transform.GetGO("Player_Icon_root").gameObject;
        m_heroName   = this.transform.GetGO("Text_name").GetComponent<Text>();
        m_heroLv     = this.transform.GetGO("Text_lv").GetComponent<Text>();
        m_guild      = this.transform.GetGO("Text_guild").GetComponent<Text>();

        m_chatroomModule = Singleton<ChatroomModule>.Ins;


     }

    void Start()
    {
        this.transform.GetGO("Text_Addfriend").SetText(eGameText.UIPhrase.ChatroomUI.make_friend);
        this.transform.GetGO("Text_Private").SetText(eGameText.UIPhrase.ChatroomUI.privates);
    }


    /// <summary>
    /// 當設定了聊天對象玩家時會回調
    /// </summary>
    /// <param name="iData"></param>
    public void SetChatMemberData(ChatMember iData)
    {
        if (iData == null)
            Debug.LogError("ChatMember Prefab，SetData傳入物品資料是Null");


        m_chatMember = iData;

        Singleton<GlobalIconModule>.Ins.GetPlayerIcon(iData.playerIcon, PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, (iIconClass, iPlayerIcon) =>
        {
            Utility.AddChild(iPlayerIcon.gameObject, m_iconParent);
        });

        m_heroName.text = iData.playerIcon.accNickName;
        // The localized level text is a format string whose first placeholder receives the account
        // level.
        m_heroLv.text = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.lv_text),iData.playerIcon.accLV.ToString());
        m_guild.text = iData.m_guildName;
        

        // InitBtn runs after m_chatMember is set, because its friend check reads the member's
        // player ID.
        InitBtn();
        InitPosScale();
    }

    private void InitBtn()
    {
        // The loop runs up to MAX, so the array from Awake must hold one object per enum value.
        // Each button passes its own enum value back to OnBtnClick.
        for (int i = 0; i < (int)eChatPlayerInfoBtnGroup.MAX; i++)
        {
            m_chatPlayerInfoBtnGroup[i].AddComponent<BtnClickEvent>()
                          .SetBtnClick_CallWithCustomObj<eChatPlayerInfoBtnGroup>((eChatPlayerInfoBtnGroup)i, (iBtnStatus, iEnumOnBtnClick) =>
                          {
                              OnBtnClick(iBtnStatus, iEnumOnBtnClick);
                          });
        }

        // The add-friend button is hidden once the reply says the two players are already friends;
        // until the reply arrives it keeps its current state.
        Singleton<FriendNetWorkModule>.Ins.Request_IsMadeFriend(m_chatMember.m_playerID, (iIsFriend) =>
        {
            m_chatPlayerInfoBtnGroup[(int)eChatPlayerInfoBtnGroup.Btn_Addfriend].SetActive(!iIsFriend);
        });
    }

    private void OnBtnClick(bool iBtnStatus, eChatPlayerInfoBtnGroup iEnumOnBtnClick)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        // Each handled case ends by calling DesrtoyUIView_MySelf.
        switch (iEnumOnBtnClick)
        {
            case eChatPlayerInfoBtnGroup.Btn_Delete:
                DesrtoyUIView_MySelf();
                break;

            case eChatPlayerInfoBtnGroup.Btn_PrivateChat:
                
                // The private chatroom is opened for this member before the active Chatroom_UIView
                // is sent the SetChatChannelType message.
                m_chatroomModule.OpenPrivateChatroom(m_chatMember);
                Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Chatroom_UIView>(Chatroom_UIView.eChatroomUIMessage.SetChatChannelType);
                DesrtoyUIView_MySelf();
                break;

            case eChatPlayerInfoBtnGroup.Btn_Addfriend:
                // The request's completion callback is empty, and the popup closes without waiting
                // for the reply.
                Singleton<FriendNetWorkModule>.Ins.RequestMakeFriend(m_chatMember.m_playerID, () => { });
                DesrtoyUIView_MySelf();
                break;
            default:

                break;
        }
    }

    private void InitPosScale()
    {
        this.transform.localPosition = Vector3.zero;
        this.GetComponent<RectTransform>().localScale = Vector3.one;
    }
    #endregion // Initail

}
