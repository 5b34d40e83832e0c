/*
 * Builds the chat message list for the chatroom's current channel. It looks up three template
 * cells, clones one per message, parents each clone under the content object and then scrolls to
 * the newest entry. SetMessageContent first checks the module's lock flag. When the channel's
 * history has not been synced, it requests the history and lets the response callback call
 * SetMessageContent again to fill the list. Start must run before SetMessageContent because the
 * templates are looked up there, and Start also does the first fill. The loading overlay is closed
 * directly, one frame later on the first call, or from the sync callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using UnityEngine.UI;

public class ChatMessageList_SubUI : SubUIBase
{
    /// <summary>
    /// Values index m_cellGroup, so their order must match the assignments in Start: system, own,
    /// other.
    /// </summary>
    enum eChatroomCellGroup
    {
        None = -1, Obj_SystemCell, Obj_MyCell, Obj_OtherCell, MAX
    }

    GameObject[] m_cellGroup;
    GameObject m_content;

    ChatroomModule m_chatroomModule;
    int m_myPlayerID;

    void Awake()
    {
        m_content = GetGO(transform, "content");
    }

    void Start()
    {
        m_myPlayerID = Singleton<PlayerModule>.Ins.playerID;
        m_chatroomModule = Singleton<ChatroomModule>.Ins;
        m_cellGroup = new GameObject[3];
        m_cellGroup[0] = GetGO(transform, "Chat_SystemContent");
        m_cellGroup[1] = GetGO(transform, "Chat_MyContent");
        m_cellGroup[2] = GetGO(transform, "Chat_Content");
        SetMessageContent(true);
    }

    public void SetMessageContent(bool isStart = false)
    {
        // Returns without touching the list or the loading overlay if any template cell was not
        // found.
        if (m_cellGroup[(int)eChatroomCellGroup.Obj_SystemCell] == null)
        {
            return;
        }

        if (m_cellGroup[(int)eChatroomCellGroup.Obj_MyCell] == null)
        {
            return;
        }

        if (m_cellGroup[(int)eChatroomCellGroup.Obj_OtherCell] == null)
        {
            return;
        }

        // The update flag is cleared before the lock check, so the module counts this refresh as
        // handled even when the lock branch returns early; that branch records instead that new
        // messages arrived while locked.
        m_chatroomModule.m_isChatMessageNeedUpdata = false;
        if (m_chatroomModule.m_messageLock)
        {
            Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.UIPhrase.ChatroomUI.tip_unlock_toReview));
            m_chatroomModule.m_isLockHasNewMessage = true;
            Singleton<LoadingViewModule>.Ins.Loading(false);
            return;
        }

        //是否要同步歷史訊息
        bool _isSendPacketSynchronizeMessage = false;
        // History is requested only when the current channel is not yet synced, and not for the
        // private channel while no partner is selected (partner ID -1).
        if (!m_chatroomModule.GetMessage().m_bSync &&
            !(m_chatroomModule.m_nowChannelType == ChatroomModule.eChatChannelType.Private && m_chatroomModule.m_nowPrivatePlayerID == -1))
        {
            _isSendPacketSynchronizeMessage = true;
            Singleton<LoadingViewModule>.Ins.Loading(true);
            int _playerID = (m_chatroomModule.m_nowChannelType == ChatroomModule.eChatChannelType.Private) ? m_chatroomModule.m_nowPrivatePlayerID : -1;
            // The callback marks the channel synced even when the error code is negative, so later
            // calls do not request again; only a non-negative result re-enters SetMessageContent,
            // which then takes the else branch.
            m_chatroomModule.SyncGetChatHistory((int)m_chatroomModule.m_nowChannelType, _playerID, (int _errorCode) =>
            {
                _isSendPacketSynchronizeMessage = false;
                m_chatroomModule.GetMessage().m_bSync = true;

                if (_errorCode >= 0)
                {
                    SetMessageContent();
                }

                Singleton<LoadingViewModule>.Ins.Loading(false);
            });
        }
        else
        {
            // On the first call from Start the overlay is closed a frame later through
            // DelayCloseLoading.
            if (isStart)
            {
                StartCoroutine(DelayCloseLoading());
            }
            else
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
        }

        // Old cells are cleared before deciding whether to fill, so while history is pending the
        // list stays empty until the callback refills it.
        ClearMessageList();
        if (!m_chatroomModule.IsExistChattingMessage() || _isSendPacketSynchronizeMessage)
        {
            return;
        }

        List<ChatMessageClass> _chatList = m_chatroomModule.GetMessage().chatMessageClassList;
        int _limitAmount = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 19).value;
        // Only the newest messages up to the configured limit are drawn; e.g. 120 messages with a
        // limit of 50 give a start index of 70, drawing messages 70 to 119.
        int _startIdx = (_chatList.Count > _limitAmount) ? _chatList.Count - _limitAmount : 0;
        for (int i = _startIdx; i < _chatList.Count; i++)
        {
            GameObject _tempCell = null;
            // Player ID -1 marks a system message; own and other players' messages use different
            // templates, and only other players' cells get a clickable avatar (second argument
            // true).
            if (_chatList[i].playerID == -1)
            { //System
                _tempCell = Instantiate(m_cellGroup[(int)eChatroomCellGroup.Obj_SystemCell]);
                // The clone is activated before AddComponent so the component's Awake runs at once
                // and finds its child objects before SetMessage is called.
                _tempCell.SetActive(true);
                _tempCell.AddComponent<ChatMessageSystemCell_SubUI>().SetMessage(_chatList[i].message);
            }
            else if (_chatList[i].playerID == m_myPlayerID)
            { //Player My	
                _tempCell = Instantiate(m_cellGroup[(int)eChatroomCellGroup.Obj_MyCell]);
                _tempCell.SetActive(true);
                _tempCell.AddComponent<ChatMessagePlayerCell_SubUI>().SetMessage(_chatList[i], false);
            }
            else
            {//Player Other
                _tempCell = Instantiate(m_cellGroup[(int)eChatroomCellGroup.Obj_OtherCell]);
                _tempCell.SetActive(true);
                _tempCell.AddComponent<ChatMessagePlayerCell_SubUI>().SetMessage(_chatList[i], true);
            }
            Utility.AddChild(_tempCell, m_content);
        }
        // A vertical normalized position of 0 is the bottom of the ScrollRect, where the newest
        // message sits.
        m_content.transform.parent.gameObject.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
    }

    public void ClearMessageList()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink during the
        // loop and every child is visited.
        for (int i = 0; i < m_content.transform.childCount; i++)
        {
            Destroy(m_content.transform.GetChild(i).gameObject);
        }
    }

    IEnumerator DelayCloseLoading()
    {
        yield return null;
        Singleton<LoadingViewModule>.Ins.Loading(false);
    }

}
