/*
 * Runs the invite-code panel of the friend screen. It shows the player's own code, lays out the
 * reward item icons, and sends a code redemption through the parent Friend_MainUI. Awake binds the
 * child objects and buttons, and Start fills the fixed labels. The parent must call
 * OnSettingInvitationView before the enter button is used, because that call supplies the parent
 * view and the bound-code list that the click handlers read. Once that list holds a code, the
 * input is locked for good.
 */
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;

public class Friend_SubUI_Invitation : SubUIBase
{
    /// <summary>
    /// Child objects are looked up by name in Awake and indexed by the integer value of eMain, so
    /// the first names in Awake must follow the enum order.
    /// </summary>
    private GameObject[] m_ary_rootGameObjs;
    private InputField m_inputObj_exchangeInviteCode;
    private GetObjClass m_GetObjClass;
    private Friend_MainUI m_grandParentView;
    /// <summary>
    /// Codes already bound to this player, taken from the parent in OnSettingInvitationView; any
    /// entry locks redemption.
    /// </summary>
    private System.Collections.Generic.List<string> m_list_BindingCode;

    /// <summary>
    /// Each member's integer value is its slot in m_ary_rootGameObjs, so TxtTitle maps to "Tilte"
    /// and TxtMyInvation to "text" purely by position.
    /// </summary>
    private enum eMain
    {
        Btn_back,
        Share_Btn, Clup_btns,
        Invitation_EnterBtn, Invitation_InputField, Invitation_Text_num,
        TxtTitle, TxtMyInvation, TxtTipEnterFriendInvation, TxtInputFieldPlaceholder
    }

    private GameObject Layout(eMain ieMain)
    {
        return m_ary_rootGameObjs[ieMain.GetHashCode()];
    }

    private void Awake()
    {
        m_ary_rootGameObjs = GetGOs(transform, new string[]{
            "Btn_back",
            "Share_Btn", "Clup_btns",
            "Invitation_EnterBtn", "Invitation_InputField", "Invitation_Text_num", 
            "Tilte", "text", "Title_EnterFriendsNum_Text", "Invitation_Placeholder", "Invitation_EnterText"});
        m_inputObj_exchangeInviteCode = Layout(eMain.Invitation_InputField).GetComponent<InputField>();
        m_inputObj_exchangeInviteCode.onValueChanged.AddListener(OnValueChangedEvent);
        SettingClickObjDelegate();
        Layout(eMain.Share_Btn).SetActive(false);//禁用推廣邀請碼
    }

    private void Start()
    {
        // 此段文字，表示 "你的邀請碼"
        ExtendFunction.SetText(Layout(eMain.TxtTitle), eGameText.UIPhrase.FriendUI.Invitation_title);
        // 此段文字，表示 "輸入邀請碼"
        ExtendFunction.SetText(Layout(eMain.TxtMyInvation), eGameText.UIPhrase.FriendUI.Invitation_tip_user);
        // 此段文字，表示 "輸入好友邀請碼"
        ExtendFunction.SetText(Layout(eMain.TxtTipEnterFriendInvation), eGameText.UIPhrase.FriendUI.Invitation_tip_enter);
        // 此段文字，表示 "分享"
        ExtendFunction.SetText(GetGO(Layout(eMain.Share_Btn).transform, "Share_Text"), eGameText.UIPhrase.FriendUI.Invitation_share);
        // 此段文字，表示 "確定"
        ExtendFunction.SetText(GetGO(Layout(eMain.Invitation_EnterBtn).transform, "Invitation_EnterText"), eGameText.UIPhrase.Global.Confirm_text);
    }

    private bool IsBindingInvitationCode()
    {
        // This only works after OnSettingInvitationView has set m_list_BindingCode; one entry is
        // enough to count as bound.
        return m_list_BindingCode.Count > 0 ? true : false;
    }

    private bool IsExchangeCodeLengthBiggerThan_3(string iInputStr)
    {
        // Codes of four or more characters pass: "abc" fails and "abcd" passes.
        return iInputStr.Length > 3 ? true : false;
    }

    public void OnSettingInvitationView(Friend_MainUI iGrandParentView)
    {
        m_grandParentView = iGrandParentView;

        // A fresh GetObjClass is made on each call, so its item list is rebuilt rather than
        // appended to.
        m_GetObjClass = new GetObjClass();
        m_list_BindingCode = m_grandParentView.GetList_BindingCode();

        // The value column of this FriendData row is used as the key for the OtherRewardData rows
        // shown as rewards.
        FriendData _data_friendData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<FriendData>(ExcelEnum.FriendData.friendDataID, 690000009);
        System.Collections.Generic.List<OtherRewardData> _list_otherRewardData = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<System.Collections.Generic.List<OtherRewardData>>(ExcelEnum.OtherRewardData.otherRewardID, _data_friendData.value, true);
        int _back_count = _list_otherRewardData.Count;

        Transform _iconRootTrans = Layout(eMain.Clup_btns).transform;
        int _transform_counter = _iconRootTrans.childCount;
        // Rewards fill the child slots of Clup_btns in list order. With 4 rewards and 3 slots,
        // three icons are placed and one error is logged.
        for (byte count = 0; count < _back_count; count++)
        {
            if (count < _transform_counter)
            {
                OtherRewardData _reward = _list_otherRewardData[count];
                ItemData _data_item = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, _reward.chgToObjID);
                Item _item = new Item(_data_item.itemID, _reward.maxAmount);
                // The loop counter is copied because a for-loop variable is shared by all
                // iterations, and the icon callback may run after the loop has moved on; without
                // the copy, icons could land in the wrong slot.
                byte _cacheIdx = count;
                Singleton<GlobalIconModule>.Ins.GetItemIcon(_item, (Item iItem, ItemIcon iItemIcon) =>
                {
                    // The fetched icon goes under the slot whose index matches the reward's
                    // position in the list.
                    Utility.AddChild(iItemIcon.gameObject, _iconRootTrans.GetChild(_cacheIdx).gameObject);
                    iItemIcon.SetNum(_reward.maxAmount);
                });
                m_GetObjClass.itemList.Add(new ItemClass() { itemID = _item.itemID, itemAmount = _item.amount });
            }
            else
            {
                Debug.LogError("邀請碼獎勵道具種類的數量異常，請檢查表 FriendData 中邀請碼好禮ID : " + 690000009 + " 所對應到表 OtherRewardData 有無異常");
            }
        }

        ExtendFunction.SetText(Layout(eMain.Invitation_Text_num), m_grandParentView.MyInviteCode());//輸入自己邀請碼
        ExtendFunction.SetText(Layout(eMain.TxtInputFieldPlaceholder), eGameText.UIPhrase.FriendUI.Invitation_enter);//輸入別人好友邀請碼

        // Restores the locked state when the player already has a bound code.
        if (IsBindingInvitationCode()) { OnUpdate_BindingCode(); }
    }

    private void SettingClickObjDelegate()
    {

        // The invite type given to AddBtnDelegate is handed back to these lambdas, which ignore it
        // and call fixed handlers.
        AddBtnDelegate(Layout(eMain.Share_Btn), FriendNetWorkModule.eInviteType.BroadcastToAssociation,
        (FriendNetWorkModule.eInviteType ieInviteType) =>
        {
            PlaySE("01_ClickInto");
            OnClick_BroadcastInviteCode();
        });

        AddBtnDelegate(Layout(eMain.Invitation_EnterBtn), FriendNetWorkModule.eInviteType.ExchangeCodeForGift,
        (FriendNetWorkModule.eInviteType ieInviteType) =>
        {
            PlaySE("01_ClickInto");
            OnClick_ExchangeInviteCode();
        });

        // Back clears the typed code, lets the parent run CheckNullText, then hides this panel.
        Layout(eMain.Btn_back).AddComponent<BtnClickEvent>().OnBtnClickCall = () => {
            PlaySE("02_ClickBack");
            m_inputObj_exchangeInviteCode.text = string.Empty;
            m_grandParentView.CheckNullText();
            gameObject.SetActive(false);
        };

        
    }

    /// <summary>
    /// Wraps a BtnClickEvent so that a click passes the given invite type to iClickAction and drops
    /// the bool argument.
    /// </summary>
    private void AddBtnDelegate(GameObject iClickObj, FriendNetWorkModule.eInviteType ieInviteType, System.Action<FriendNetWorkModule.eInviteType> iClickAction)
    {
        iClickObj.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<FriendNetWorkModule.eInviteType>(ieInviteType, (bool iBool, FriendNetWorkModule.eInviteType jeInviteType) =>
        {
            iClickAction(jeInviteType);
        });
    }

    private void OnUpdate_BindingCode()
    {
        // Shows the Off_btn overlay on the enter button and disables the input field; the
        // placeholder then shows the first bound code.
        GetGO(Layout(eMain.Invitation_EnterBtn).transform, "Off_btn").SetActive(true);
        m_inputObj_exchangeInviteCode.interactable 
            = false;
        ExtendFunction.SetText(Layout(eMain.TxtInputFieldPlaceholder),
            eGameText.UIPhrase.FriendUI.tip_have_bound_invite_code, m_list_BindingCode[0]);
    }

    private void OnValueChangedEvent(string iInputStr)
    {
        // Off_btn stays visible while the text has three or fewer characters, so typing a fourth
        // character hides it.
        GetGO(Layout(eMain.Invitation_EnterBtn).transform, "Off_btn").SetActive(!IsExchangeCodeLengthBiggerThan_3(iInputStr));
    }

    private void OnClick_ExchangeInviteCode()
    {
        // A player with any bound code gets a hint, and no request is sent.
        if (IsBindingInvitationCode())
        {
            // 此段文字，表示 "已使用過邀請碼"
            HintViewMessge(GetGameText(eGameText.DialogSentence.message_have_received_invite_code));
            return;
        }
        string _str_InviteCode = m_inputObj_exchangeInviteCode.text;
        if (IsExchangeCodeLengthBiggerThan_3(_str_InviteCode))
        {
            FriendNetWorkModule.InvitationData _itvDatta
            = new FriendNetWorkModule.InvitationData(FriendNetWorkModule.eInviteType.ExchangeCodeForGift, _str_InviteCode);
            // The code is added to the bound list, and the panel locked, only inside the response
            // handler.
            _itvDatta.ResponseAction += () =>
            {
                m_list_BindingCode.Add(_str_InviteCode);
                OnUpdate_BindingCode();
            };
            m_grandParentView.OnRequest_InviteCode(_itvDatta);
        }
        else
        {
            // 此段文字，表示 "輸入邀請碼只有數字與英文"
            HintViewMessge(GetGameText(eGameText.DialogSentence.message_error_format_invitation));
            return;
        }
    }

    private void OnClick_BroadcastInviteCode()
    {
        // Sends a default-constructed InvitationData to the parent. The share button that calls
        // this is hidden in Awake.
        m_grandParentView.OnRequest_InviteCode(new FriendNetWorkModule.InvitationData());
    }
}
