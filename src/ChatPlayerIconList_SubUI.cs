/*
 * Builds and manages the scrolling list of private-chat partners from
 * ChatroomModule.privatePlayers. Each row is a clone of a template cell that carries
 * ChatPlayerCell_SubUI. Clicking a row deselects every row, selects the clicked one and raises
 * OnChangeChatPlayerEvent with its member. The remembered current member is what OnDeletedEvent
 * removes from the module's list; it then picks the next partner and flags the list for
 * rebuilding.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ChatPlayerIconList_SubUI : SubUIBase
{
    public event Action<ChatMember> OnChangeChatPlayerEvent;

    #region - Variables - 
  

    private GameObject m_cell;
    private GameObject m_content;

    private ChatroomModule m_chatroomModule;
    private List<ChatMember> m_privatePlayers;

    private ChatMember m_now_chatMemeber;


    #endregion // Variables


    #region - Method Dispatch - 

    private void Awake()
    {
        m_content = this.transform.GetGO("content");
        m_cell = this.transform.GetGO("Chat_FriendIcon");
        // The component is added to the template, so every clone made in SetFriendsContent already
        // carries ChatPlayerCell_SubUI.
        m_cell.AddComponent<ChatPlayerCell_SubUI>();
    }

    void Start()
    {
        m_chatroomModule = Singleton<ChatroomModule>.Ins;
        m_privatePlayers = m_chatroomModule.privatePlayers;
        SetFriendsContent();
    }


    /// <summary>
    /// 設定SCrollView上的名單
    /// </summary>
    public void SetFriendsContent()
    {
        Debug.Log("---------------m_chatMessageClassList.Count(" + m_privatePlayers.Count);
        // Old rows are removed before rebuilding. Unity's Destroy takes effect at the end of the
        // frame, so childCount stays stable while this loop runs.
        for (int i = 0; i < m_content.transform.childCount; i++)
        {
            Destroy(m_content.transform.GetChild(i).gameObject);
            Debug.Log("---------------------------iObj.transform.GetChild("+i);
        }

        if (m_privatePlayers.Count <= 0)
            return;

        for (int i = 0; i < m_privatePlayers.Count; i++)
        {
            // At most RPS_Const.CHATROOM_PRIVATE_NUM rows are created; members beyond that stay in
            // the list but get no row.
            if (i >= RPS_Const.CHATROOM_PRIVATE_NUM)
                break;

            GameObject _instClassRow = Instantiate(m_cell);
            _instClassRow.SetActive(true);
            Utility.AddChild(_instClassRow, m_content);
            ChatPlayerCell_SubUI _instCell = _instClassRow.GetComponent<ChatPlayerCell_SubUI>();

            _instCell.SetChatMemberData(m_privatePlayers[i], (_cell)=> { OnPlayerIconClick(_cell); }, OnSettingChatPlayer);
        }
    }

  
    /// <summary>
    /// 重新設定NowChatPlayer的成員
    /// </summary>
    /// <param name="iChatPlayer"></param>
    private void OnSettingChatPlayer(ChatMember iChatPlayer)
    {
        m_now_chatMemeber = iChatPlayer;
        OnChangeChatPlayerEvent(m_now_chatMemeber);
    }


    private void OnPlayerIconClick(ChatPlayerCell_SubUI iChatPlayerCell)
    {
        // Flags the module so the message view reloads for the newly chosen partner. Every row is
        // deselected first, which shows any hidden row again, and then the clicked row is selected
        // and hidden.
        m_chatroomModule.m_isChatMessageNeedUpdata = true;
        int _count = m_content.transform.childCount;
        for (int i = 0; i < _count; i++)
        {
            var _ChatPlayerCell_SubUI = m_content.transform.GetChild(i).GetComponent<ChatPlayerCell_SubUI>();
            _ChatPlayerCell_SubUI.selected = false;
        }

        iChatPlayerCell.selected = true;
        OnSettingChatPlayer(iChatPlayerCell.GetChatMember());
    }


    public bool OnDeletedEvent(out ChatMember iAutoNextChatPlayer)
    {
        var _chatmModule = m_chatroomModule;
        List<ChatMember> _privatePlayers = _chatmModule.privatePlayers;

        // Removal fails when the current member is not in the list, for example when it is null.
        // The out value is then the unchanged current member.
        bool _isSuccess = _privatePlayers.Remove(m_now_chatMemeber);
        if (_isSuccess)
        {
            m_now_chatMemeber = null;
            int _count = _privatePlayers.Count;
            // The first remaining member becomes the current partner and its ID becomes the
            // module's current ID; an empty list gives -1 and leaves the current member null.
            // Example: with A, B and C stored and B current, B is removed and A becomes current.
            _chatmModule.m_nowPrivatePlayerID = _count == 0 ? -1 : (m_now_chatMemeber = _privatePlayers[0]).m_playerID;
            _chatmModule.m_isPrivateChatPlayerListNeedUpdata = true;

            Debug.Log("eChatPlayerBtnGroup.Btn_Delete");
        }
        iAutoNextChatPlayer = m_now_chatMemeber;
        return _isSuccess;
    }

    #endregion
}
