/*
 * One entry in the private-chat player list, showing a ChatMember's icon, nickname and new-message
 * marker. SetChatMemberData binds the member and fetches the icon asynchronously. Once the icon
 * arrives, the callback wires a click that passes this cell to the list's callback and checks
 * whether this member is the current private partner. The selected property ties the cell to
 * shared ChatroomModule state: selecting clears the member's new-message flag, records its player
 * ID as the current partner and hides the cell.
 */
using UnityEngine;
using UnityEngine.UI;


public class ChatPlayerCell_SubUI : SubUIBase
{
    #region - Variables - 

    private enum eChatPlayerBtnGroup
    {
        None =-1,
        Btn_Delete,
        MAX
    }

    private GameObject m_icon;
    private GameObject m_iconParent;
    private Text       m_heroName;
    private GameObject m_newTip;
    private ChatMember m_chatMember;

    private ChatroomModule m_chatroomModule;
    private bool m_selected;
    private PlayerIcon m_playerIcon;

    System.Action<ChatPlayerCell_SubUI> m_command;

    #endregion  // Variables

    #region - Global Properties - 
    /// <summary>
    /// 設定為true時將關閉此物件
    /// </summary>
    public bool selected
    {
        get { return m_selected; }
        // Only a real change has any effect, so assigning the same value again touches neither the
        // module nor visibility. Deselecting just shows the cell again; the member's flag and the
        // module's current ID are left as they were.
        set { if (value != m_selected)
            {
                m_selected = value;

                if (m_selected) { 
                    m_newTip.SetActive(false);
                    m_chatMember.m_bHasNewMessage = false;
                    m_chatroomModule.m_nowPrivatePlayerID = m_chatMember.m_playerID;
                }
                this.gameObject.SetActive(!m_selected);
            }
        }
    }
    #endregion //Global Properties

    #region - Initail - 
    // Use this for initialization
    private void Awake()
    {
        m_iconParent = this.transform.GetGO("PlayerIcon_root").gameObject;
        m_heroName = this.transform.GetGO("Text_name").GetComponent<Text>();
        m_newTip = this.transform.GetGO("Img_tip"); m_newTip.SetActive(false);

        m_chatroomModule = Singleton<ChatroomModule>.Ins;

    }

    void Start()
    {

    }


    public void SetChatMemberData(ChatMember iData, System.Action<ChatPlayerCell_SubUI> iClickCommand, System.Action<ChatMember> iResetOverCallBack)
    {

        if (iData == null)
            Debug.LogError("ChatMember Prefab，SetData傳入物品資料是Null");

        m_chatMember = iData;
        m_command = iClickCommand;

        Singleton<GlobalIconModule>.Ins.GetPlayerIcon(iData.playerIcon, PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, (iIconClass, iPlayerIcon) => {

            Utility.AddChild(iPlayerIcon.gameObject, m_iconParent);
            iPlayerIcon.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                OnPlayIconClick(iPlayerIcon);
            };

            // Selection is decided here, after the icon exists, by matching the member against the
            // module's current private partner ID. A match also reports the member back through
            // iResetOverCallBack.
            selected = iData.m_playerID == m_chatroomModule.m_nowPrivatePlayerID;
            if (selected)
            {
                iResetOverCallBack.Invoke(iData);

            }
        });

        m_heroName.text = iData.playerIcon.accNickName;

        // m_selected holds the value set by the icon callback if that callback has already run;
        // otherwise it is still the cell's earlier state.
        m_newTip.SetActive(!m_selected && iData.m_bHasNewMessage);
        InitPosScale();
    }

    private void OnPlayIconClick(PlayerIcon iPlayerIcon)
    {
        m_command(this);
    }
    

    private void InitPosScale()
    {
        this.GetComponent<RectTransform>().localScale = Vector3.one;
    }



    #endregion // Initail

    #region - Public Function -
    public ChatMember GetChatMember()
    {
        return m_chatMember; 
    }

    #endregion // Public Function

}
