/*
 * The private-chat panel, extending the public chat panel. It adds a partner list
 * (ChatPlayerIconList_SubUI on Frame_Friends), a header with the current partner's icon and name,
 * a warning when no partner exists, and a delete button. The list's change event and the deletion
 * result drive the header. Update rebuilds the list and messages whenever ChatroomModule flags the
 * private list as changed, then runs the inherited message refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatroomPrivate_SubUI : ChatroomPublic_SubUI
{
    #region - Variables - 
    private GameObject m_friends;
    private GameObject m_btn_Deleted;

    private GameObject m_now_chatPlayerIcon_Parent;
    private GameObject m_now_chatPlayerName;

    private ChatPlayerIconList_SubUI m_chatIconListUI;

    #endregion // Variables

    #region - Method Dispatch - 
    private void Awake()
    {
        // This class declares its own Awake, Start and Update, so the base setup is called here
        // explicitly: AwakeObj first, then Init, which needs the objects AwakeObj found. Init also
        // assigns m_chatroomModule, which OnEnable reads before Start runs.
        AwakeObj();
        m_friends = this.transform.GetGO("Frame_Friends");
        // AwakeObj skips Img_warning when the current channel is Private, so it is looked up here
        // regardless.
        m_warning = this.transform.GetGO("Img_warning");
        m_btn_Deleted = this.transform.GetGO("Btn_Cancel");

        var _go_FriendInfo = this.transform.GetGO("FriendInfo");
        m_now_chatPlayerIcon_Parent = _go_FriendInfo.transform.GetGO("PlayerIcon_root").gameObject;
        m_now_chatPlayerName = _go_FriendInfo.transform.GetGO("Text_name").gameObject; m_now_chatPlayerName.SetActive(false);

        m_chatIconListUI = m_friends.AddComponent<ChatPlayerIconList_SubUI>();
        m_chatIconListUI.OnChangeChatPlayerEvent += ChangePlayerIconAndName;
        

        Init();
    }

    // Use this for initialization
    void Start () {
        // Clears any pending list-rebuild request at start; the list component builds itself in
        // its own Start.
        m_chatroomModule.m_isPrivateChatPlayerListNeedUpdata = false;
        m_btn_Deleted.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, (iBool,iInt) =>
        {
            OnChatPlayerDeletedEvent(iBool, iInt);
        });


       

    }
	
	// Update is called once per frame
	void Update () {
        if (m_chatroomModule.m_isPrivateChatPlayerListNeedUpdata)
        {
            m_chatroomModule.m_isPrivateChatPlayerListNeedUpdata = false;
            m_chatIconListUI.SetFriendsContent();
            // The limit tip is shown once the stored partner count reaches
            // RPS_Const.CHATROOM_PRIVATE_NUM.
            m_tipText.gameObject.SetActive(m_chatroomModule.privatePlayers.Count >= RPS_Const.CHATROOM_PRIVATE_NUM);
            m_tipWindow.SetActive(m_chatroomModule.privatePlayers.Count >= RPS_Const.CHATROOM_PRIVATE_NUM);
            m_content.GetComponent<ChatMessageList_SubUI>().SetMessageContent();
        }

        UpdateChatMessage();

    }

    private void OnEnable()
    {
        OnCheckChatPlayerSetting();
    }

    private void OnCheckChatPlayerSetting()
    {
        bool _isExistChatPlayer = IsExistChatPlayer();
        // The delete button starts hidden every time the panel is enabled, and the warning shows
        // only when no partner is stored.
        m_btn_Deleted.SetActive(false);
        m_warning.SetActive(!_isExistChatPlayer);
    }


    /// <summary>
    /// 當刪除好友清單中成員時觸發
    /// </summary>
    private void OnChatPlayerDeletedEvent(bool iBool, int iInt)
    {
        ChatMember _autoNextChatPlayer;
        var _isSuccess = m_chatIconListUI.OnDeletedEvent(out _autoNextChatPlayer);

        if (_isSuccess)
        {
            // A successful delete either empties the header when no partner remains or moves it to
            // the first remaining partner.
            if (_autoNextChatPlayer == null)
                ShowEmptyChatPlayerLayout();
            else
            {
                ChangePlayerIconAndName(_autoNextChatPlayer);
            }
        }

    }


    /// <summary>
    /// 切換對話對象的名字及放置預設
    /// </summary>
    /// <param name="iChatMember"></param>
    private void ChangePlayerIconAndName(ChatMember iChatMember)
    {
        ShowChattingLayout();
        m_now_chatPlayerName.SetText( iChatMember.playerIcon.accNickName);
        // An existing header icon is reinitialized in place; a new icon is fetched and parented
        // only when none is present yet.
        if (m_now_chatPlayerIcon_Parent.transform.childCount > 0)
        {
            m_now_chatPlayerIcon_Parent.transform.GetChild(0).GetComponent<PlayerIcon>().InitPlayerIcon(iChatMember.playerIcon, PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, (iIconClass, iPlayerIcon) =>
            {
            });
        }
        else
        {
            Singleton<GlobalIconModule>.Ins.GetPlayerIcon(iChatMember.playerIcon, PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, (iIconClass, iPlayerIcon) =>
            {
                Utility.AddChild(iPlayerIcon.gameObject, m_now_chatPlayerIcon_Parent);
            });
        }
    }

    private void ShowEmptyChatPlayerLayout()
    {
        SetPrivateRoomLayoutState(false);
    }

    private void ShowChattingLayout()
    {
        SetPrivateRoomLayoutState(true);
    }

    /// <summary>
    /// 設定聊天室狀態
    /// </summary>
    /// <param name="iIsOnState">true顯示有對象，false顯示沒有</param>
    private void SetPrivateRoomLayoutState(bool iIsOnState)
    {
        m_btn_Deleted.SetActive(false);
        // The header icon is added only from a GetPlayerIcon callback, so it may not exist yet and
        // is toggled only when present.
        if (m_now_chatPlayerIcon_Parent.transform.childCount > 0)
            m_now_chatPlayerIcon_Parent.transform.GetChild(0).gameObject.SetActive(iIsOnState);
        m_now_chatPlayerName.SetActive(iIsOnState);
        m_warning.SetActive(!iIsOnState);
    }

    private bool IsExistChatPlayer()
    {
        return m_chatroomModule.privatePlayers.Count > 0;
    }

    #endregion
}
