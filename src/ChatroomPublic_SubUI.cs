/*
 * The public chat panel, and the base for the private one. AwakeObj finds the message area, the
 * limit tip and, outside the Private channel, the empty-chat warning. Init then attaches
 * ChatMessageList_SubUI to the message area and sets the tip text. Each frame, UpdateChatMessage
 * refreshes the message list while the module's message flag is set and, outside Private, shows
 * the warning only when there are no messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatroomPublic_SubUI : SubUIBase
{

    #region - Variables - 
    protected GameObject m_content;
    protected GameObject m_tipWindow;
    protected Text       m_tipText;
    protected GameObject m_warning;
    protected ChatroomModule m_chatroomModule;

   
    #endregion // Variables

    #region - Method Dispatch - 
    private void Awake()
    {

        AwakeObj();
    }

	void Start () {

        Init();
        // Clears the message flag after setup, so no refresh runs until something sets it again.
        m_chatroomModule.m_isChatMessageNeedUpdata = false;

    }


    protected void AwakeObj()
    {
        m_content = this.transform.GetGO("Bg_content_mask");
        m_tipWindow = this.transform.GetGO("Tip_NewMessage");
        // m_warning stays unset in the Private channel; UpdateChatMessage checks the same
        // condition before touching it.
        if (Singleton<ChatroomModule>.Ins.m_nowChannelType != ChatroomModule.eChatChannelType.Private)
        {
            m_warning = this.transform.GetGO("Img_warning");
        }

        m_tipText = m_tipWindow.transform.GetGO("SystemText").GetComponent<Text>();
    }

    protected void Init()
    {
        m_chatroomModule = Singleton<ChatroomModule>.Ins;
        m_content.AddComponent<ChatMessageList_SubUI>();
        m_tipText.text = GetGameText(eGameText.UIPhrase.ChatroomUI.too_much_chatroom);

        // The tip appears only when the stored private partner count has reached
        // RPS_Const.CHATROOM_PRIVATE_NUM, even on the public panel.
        m_tipText.gameObject.SetActive(m_chatroomModule.privatePlayers.Count >= RPS_Const.CHATROOM_PRIVATE_NUM);
        m_tipWindow.SetActive(m_chatroomModule.privatePlayers.Count >= RPS_Const.CHATROOM_PRIVATE_NUM);
    }


	// Update is called once per frame
	void Update () {

        UpdateChatMessage();
	
	}


    protected void UpdateChatMessage()
    {
        // The flag is not cleared here, so this rebuild repeats every frame for as long as it
        // stays set.
        if (m_chatroomModule.m_isChatMessageNeedUpdata)
        {
            m_tipText.gameObject.SetActive(m_chatroomModule.privatePlayers.Count >= RPS_Const.CHATROOM_PRIVATE_NUM);
            m_tipWindow.SetActive(m_chatroomModule.privatePlayers.Count >= RPS_Const.CHATROOM_PRIVATE_NUM);
            m_content.GetComponent<ChatMessageList_SubUI>().SetMessageContent();
        }

        if (m_chatroomModule.m_nowChannelType != ChatroomModule.eChatChannelType.Private)
        {
            if (Singleton<ChatroomModule>.Ins.GetMessage().chatMessageClassList.Count > 0)
            {
                m_warning.SetActive(false);
            }
            else
            {
                m_warning.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 清空聊天訊息介面目前的訊息
    /// </summary>
    public void ClearMessageList()
    {
        m_content.GetComponent<ChatMessageList_SubUI>().ClearMessageList();
    }
    #endregion

}
