/*
 * Shows the alliance reward-box page as a second layer of the domain view. The page holds a shared
 * list of boxes and displays it in a looping scroll. Each row, Element_RewardBox, reports clicks
 * through one static callback to this page. Claiming a single box or all boxes sends a request
 * through the domain's AllianceNet, then shrinks the list and the scroll count together and
 * refreshes the one-key button and the red dot. Expired boxes are dropped in Update. The send-box
 * section and its NPC render camera are configured from AllianceModule settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;





// 聯盟獎勵箱子
public class Alliance_SubUI_Box : SubUIBase
{
    public class Element_RewardBox : SubUIBase
    {                
        /// <summary>
        /// Order must match the six names passed to GetGOs in Awake. For example, index 4
        /// (Txt_Time_Remain) is "Text_time".
        /// </summary>
        enum eMain
        {
            Click_Receive,
            Root_ItemIcon,
            Txt_Name_Box,
            Txt_Name_Donor,
            Txt_Time_Remain,

            Txt_Receive,
        }
        GameObject[] m_layout_MainGOs;
        GameObject Layout(eMain ieMain) { return m_layout_MainGOs[(int)ieMain]; }

        string             m_txt_formatTime_Remain;
        AllianceNetWorkModule.RewardBox m_rewardBox;
        CacheItemIcon_SubUI m_itemIcon;                                           // itme 顯示 icon

        void Awake()
        {
            m_layout_MainGOs = GetGOs("Btn_receive", "ItemIcon_root", "Text_titlebox", "Text_ID", "Text_time", "Strengthen_Text");

            m_txt_formatTime_Remain = GetGameText(eGameText.UIPhrase.AllianceUI.format_remain_time);
            Layout(eMain.Click_Receive).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Receive;
            m_itemIcon = Layout(eMain.Root_ItemIcon).AddComponent<CacheItemIcon_SubUI>();
        }

        void Start()
        {
            ExtendFunction.SetText(Layout(eMain.Txt_Receive), eGameText.UIPhrase.AllianceUI.receive);
        }

        /// <summary>
        /// Updates every frame while time remains; once the remaining time reaches zero the last
        /// text stays. TimeSpan.Hours excludes whole days, so 26h 5m 3s is shown with hours = 2.
        /// m_rewardBox must be set by OnSettingLayout before the first LateUpdate.
        /// </summary>
        void LateUpdate()
        {
            System.TimeSpan tTimeSpan = m_rewardBox.RemainTime;
            if (0 < tTimeSpan.Ticks)
            {
                ExtendFunction.SetText(Layout(eMain.Txt_Time_Remain),
                                       string.Format(m_txt_formatTime_Remain, tTimeSpan.Hours, tTimeSpan.Minutes, tTimeSpan.Seconds));
            }
        }

        /// <summary>
        /// Static, so every row shares one handler, and the last call to SetClickReceiveEvent wins;
        /// the page registers it in its Awake.
        /// </summary>
        static System.Action<AllianceNetWorkModule.RewardBox> m_stc_clickEvent;
        void OnClick_Receive()
        {
            PlaySE("04_ClickToUse1");

            // A click before any handler is registered does nothing.
            if (m_stc_clickEvent != null)
                m_stc_clickEvent(m_rewardBox);
        }

        // 設定布局
        public void OnSettingLayout(AllianceNetWorkModule.RewardBox iRewardBox)
        {
            this.m_rewardBox = iRewardBox;
            ExtendFunction.SetText(Layout(eMain.Txt_Name_Box), iRewardBox.Reward.Name);
            ExtendFunction.SetText(Layout(eMain.Txt_Name_Donor), eGameText.UIPhrase.AllianceUI.format_send_player, iRewardBox.Name_Donor);
            m_itemIcon.SetItem(iRewardBox.Reward, iItemIcon => { });
        }

        public static void SetClickReceiveEvent(System.Action<AllianceNetWorkModule.RewardBox> iClickEvent)
        {
            m_stc_clickEvent = iClickEvent;
        }
    }



    /// <summary>
    /// Order must match the 18 names passed to GetGOs in Awake. For example, index 5
    /// (Scroll_RewardBoxList) is "SteamStart_Mask"; insert new names at the same position as new
    /// entries.
    /// </summary>
    enum eMain
    {
        Click_OneKeyReceive,
        Click_SendRewardBox,
        Root_ItemIcon,
        Root_SendBonusItemIcon,

        Group_Info,
        Scroll_RewardBoxList,
        Elmt_RewardBox,
        UI_OffState_SendBox,
        UI_OffState_OneKey,

        Txt_Hv,
        Txt_Hv_Value,
        Txt_Name_SendBoxBonus,
        Txt_Gain,
        Txt_Gain_Value,
        Txt_Remain_SendCount,
        Txt_SendBox,
        Txt_OneKeyToReceive,
        Txt_Tip_Need_Hv,
    }
    GameObject[] m_layout_MainGOs;
    GameObject Layout(eMain ieMain) { return m_layout_MainGOs[(int)ieMain]; }

    LoopVerticalScrollRect  m_loop_RewardBoxList;
    GameObject              m_RTCamera_NPC;
    Alliance_SubUI_Domain   m_subUI_Domain;
    /// <summary>
    /// Holds the caller's list reference, not a copy, so every removal here also changes the list
    /// the domain passed in.
    /// </summary>
    List<AllianceNetWorkModule.RewardBox>   m_list_RewardBox;


    void Awake()
    {
        m_layout_MainGOs = GetGOs("Btn_Allreceive", "Btn_send", "Box_root", "Coin_root", "Info", "SteamStart_Mask", "Frame_dailymission", "Btn_sendoff", "Btn_Allreceiveoff", 
                                  "hvText", "VIPText", "Text_name", "Text_gat", "Text_number", "Text_day", "Text_Btn_send", "Text_Btn_Allreceive", "Text_Tip_Need_Hv");

        // The scroll uses Elmt_RewardBox as its template and calls OnUpdateScrollElement_RewardBox
        // to fill each cell from its data index.
        m_loop_RewardBoxList = Layout(eMain.Scroll_RewardBoxList)
            .AddComponent<LoopVerticalScrollRect>()
            .InitLoopScrollRect(Layout(eMain.Elmt_RewardBox), OnUpdateScrollElement_RewardBox);
        // OnUpdateScrollElement_RewardBox fetches Element_RewardBox from each cell, so cells are
        // expected to carry this component.
        Layout(eMain.Elmt_RewardBox).SetActive(false);
        Layout(eMain.Elmt_RewardBox).AddComponent<Element_RewardBox>();
        Layout(eMain.Click_OneKeyReceive).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_OneKeyToReceive;
        Layout(eMain.Click_SendRewardBox).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_SendBox;

        // Every row's receive click is routed to OnEvent_ClickReceive on this page.
        Element_RewardBox.SetClickReceiveEvent(OnEvent_ClickReceive);
    }

    void Start()
    {
        // "聲望："
        ExtendFunction.SetText(Layout(eMain.Txt_Hv), eGameText.UIPhrase.VipHonor.honorvip);
        // The VIP label, its value and the hv tip show only when the project VIP state is on.
        Layout(eMain.Txt_Hv).SetActive((RPS_ProjectSettings.Get_VipState));
        // "等級的數字"
        ExtendFunction.SetText(Layout(eMain.Txt_Hv_Value), Singleton<PlayerModule>.Ins.vip.ToString());
        Layout(eMain.Txt_Hv_Value).SetActive((RPS_ProjectSettings.Get_VipState));

        // "可以送出的禮物"
        AllianceBoxData tCanSendBox = Singleton<AllianceModule>.Ins.GetSetting_CanSendBox();
        ExtendFunction.SetText(Layout(eMain.Txt_Tip_Need_Hv), eGameText.UIPhrase.AllianceUI.format_tip_need_hv, tCanSendBox.hvLv);
        Layout(eMain.Txt_Tip_Need_Hv).SetActive((RPS_ProjectSettings.Get_VipState));

        ExtendFunction.SetText(Layout(eMain.Txt_Name_SendBoxBonus), tCanSendBox.boxID.name);
        ExtendFunction.SetText(Layout(eMain.Txt_Gain_Value), tCanSendBox.sendRewardAmount.ToString());
        ExtendFunction.SetText(Layout(eMain.Txt_Gain), eGameText.UIPhrase.AllianceUI.send_box_to_gain);

        // "照片文字"
        ExtendFunction.SetText(Layout(eMain.Txt_SendBox), eGameText.UIPhrase.AllianceUI.send_box);
        // "一鍵全收"
        ExtendFunction.SetText(Layout(eMain.Txt_OneKeyToReceive), eGameText.UIPhrase.AllianceUI.one_key_receive);
        // 聯盟贈送的 itme
        Layout(eMain.Root_ItemIcon).AddComponent<CacheItemIcon_SubUI>().SetItem(new Item(tCanSendBox.boxID.itemID, 1), iItemIcon => { });
        // 獎勵 icon
        Layout(eMain.Root_SendBonusItemIcon).AddComponent<SimpleIcon>().SetIcon(tCanSendBox.sendRewardID.uiAssetID);

        // 建立 聯盟領取獎勵箱子 元件
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Box", iCameraGO => {
            m_RTCamera_NPC = iCameraGO;
            // NPC
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("g026_01", iNpcGO =>
            {
                Utility.AddChild(iNpcGO, GetGO(m_RTCamera_NPC.transform, "root"), false);
            });
        });
    }


    void Update()
    {
        // Only the first box is checked, so at most one expired box is removed per frame.
        // m_list_RewardBox must already be set by OnActive.
        if (0 < m_list_RewardBox.Count && 
            m_list_RewardBox[0].IsOverRemainTime())
        {
            // 移除獎勵箱
            RemoveTargetRewardBox();
            // Cells are refilled only if the cell for data index 0 is on screen; otherwise only
            // the count decrement in RemoveTargetRewardBox applies.
            ScrollObjectOnScreen tScrollObjectOnScreen = m_loop_RewardBoxList.GetDataIndexObject(0);
            if (tScrollObjectOnScreen.IsExistOnScreen())
            {
                m_loop_RewardBoxList.RefillCells(0);
            }
        }
    }

    void OnDestroy()
    {
        // The camera is not a child of this page, so it must be destroyed explicitly.
        Destroy(m_RTCamera_NPC);
    }




    void OnUpdateScrollElement_RewardBox(Transform iElmtTrans, int iIdx)
    {
        iElmtTrans.GetComponent<Element_RewardBox>().OnSettingLayout(m_list_RewardBox[iIdx]);
    }

    // 當獎勵箱子收到時
    void OnEvent_ClickReceive(AllianceNetWorkModule.RewardBox iRewardBox)
    {
        // On response the box is removed by reference and the visible cells are refilled in place.
        AllianceNetWorkModule.ReceiveBoxReq tReceiveBoxReq = new AllianceNetWorkModule.ReceiveBoxReq(iRewardBox);
        tReceiveBoxReq.ResponseAction += () => {
            RemoveTargetRewardBox(iRewardBox);
            m_loop_RewardBoxList.RefillCells_Current();

            if (m_list_RewardBox.Count == 0)
                OnUpdateState_OneKeyToReceive();
        };

        m_subUI_Domain.AllianceNet.Request_ReceiveBonusBox(tReceiveBoxReq);
    }

    // 一鍵獲取
    void OnClick_OneKeyToReceive()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

        // The off-state object is active only when the list is empty, so the click is then
        // ignored.
        if (false == Layout(eMain.UI_OffState_OneKey).activeSelf)
        {
            // The OneKeyReceive box requests all boxes at once; on response the whole list and
            // every cell are cleared and the red dot is closed.
            AllianceNetWorkModule.ReceiveBoxReq tReceiveBoxReq = new AllianceNetWorkModule.ReceiveBoxReq(AllianceNetWorkModule.RewardBox.OneKeyReceive);
            tReceiveBoxReq.ResponseAction += () => {
                m_list_RewardBox.Clear();
                m_loop_RewardBoxList.ClearCells();

                OnUpdateState_OneKeyToReceive();
                m_subUI_Domain.OnRedDotClose_Box();
            };

            m_subUI_Domain.AllianceNet.Request_ReceiveBonusBox(tReceiveBoxReq);
        }
    }

    // 送出獎勵
    void OnClick_SendBox()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        // With a remaining count above zero, the request is sent and the count text refreshes in
        // its callback; at zero or below only a hint is shown.
        if (0 < m_subUI_Domain.RemainCount_SendBox)
            m_subUI_Domain.AllianceNet.Request_SendBonusBox(OnUpdate_SendRemainCount);
        else
            HintViewMessge(eGameText.UIPhrase.AllianceUI.tip_cant_send_box);
    }

    void OnUpdateState_OneKeyToReceive()
    {
        // For example, with 3 boxes the off-state is hidden, the tip is shown and the red dot is
        // added; with 0 the opposite happens.
        Layout(eMain.UI_OffState_OneKey).SetActive(0 == m_list_RewardBox.Count);
        GetGO(Layout(eMain.Click_OneKeyReceive).transform, "Globle_tip").SetActive(0 < m_list_RewardBox.Count);

        if (0 < m_list_RewardBox.Count)
            m_subUI_Domain.OnRedDotAdd_Box();
        else
            m_subUI_Domain.OnRedDotClose_Box();
    }





    /// <summary>
    /// The domain must be stored before OnActive, which calls SetToSecondLayer on it; later
    /// reopenings can call OnActive directly.
    /// </summary>
    public void OnSettingLayout(Alliance_SubUI_Domain iSubUI_HomeDomain, List<AllianceNetWorkModule.RewardBox> iList_RewardBox)
    {
        this.m_subUI_Domain = iSubUI_HomeDomain;
        this.OnActive(iList_RewardBox);
    }
    // 顯示出來啟用
    public void OnActive(List<AllianceNetWorkModule.RewardBox> iList_RewardBox)
    {
        gameObject.SetActive(true);

        // 切換為第二層
        this.m_subUI_Domain.SetToSecondLayer(this);

        // 接收核對
        this.m_list_RewardBox  = iList_RewardBox;

        // 滾動規則長度變更
        m_loop_RewardBoxList.totalCount = m_list_RewardBox.Count;
        // The scroll length is reset to the new list size and rebuilt from the first item.
        m_loop_RewardBoxList.RefillCells(0);

        // 更新 送出獎勵
        if (Singleton<AllianceModule>.Ins.IsCanSendBoxBonus())
        {
            OnUpdate_SendRemainCount();
        }
        else
        {
            // When sending is not allowed, the disabled state and the hv tip are forced visible
            // whatever the VIP setting, and the info group is hidden.
            Layout(eMain.UI_OffState_SendBox).SetActive(true);
            Layout(eMain.Txt_Tip_Need_Hv).SetActive(true);
            Layout(eMain.Group_Info).SetActive(false);
        }

        // 啟用 3D Camera
        if (m_RTCamera_NPC)
        {
            m_RTCamera_NPC.SetActive(true);
        }

        // 領取狀態是否可按
        OnUpdateState_OneKeyToReceive();
    }
    // 關閉
    public void OffActive()
    {
        gameObject.SetActive(false);
        if (m_RTCamera_NPC)
            m_RTCamera_NPC.SetActive(false);
    }

    // 送出獎勵剩餘次數
    void OnUpdate_SendRemainCount()
    {
        int tRemainCount = m_subUI_Domain.RemainCount_SendBox;
        // Fills the text with the remaining count and the total allowed for the alliance level,
        // for example 2 of 5; the button turns off at 0 or below.
        string tSendBoxMessage = GetGameText(eGameText.UIPhrase.AllianceUI.format_remain_send_count, tRemainCount, Singleton<AllianceModule>.Ins.GetCount_SendBoxBonus(m_subUI_Domain.AllianceLV));
        ExtendFunction.SetText(Layout(eMain.Txt_Remain_SendCount), tSendBoxMessage);
        Layout(eMain.UI_OffState_SendBox).SetActive(tRemainCount <= 0);
    }

    // 移除指定獎勵箱
    void RemoveTargetRewardBox(AllianceNetWorkModule.RewardBox iTargetBox)
    {
        // Matched by reference equality. If the box is already gone, FindIndex returns -1 and
        // nothing is removed.
        int tIdx = m_list_RewardBox.FindIndex(iBox => iBox == iTargetBox);
        if (tIdx < 0)
            return;
        m_list_RewardBox.RemoveAt(tIdx);
        // Kept in step with the list so the scroll never indexes past its end.
        m_loop_RewardBoxList.totalCount--;

        if (0 == m_list_RewardBox.Count)
            OnUpdateState_OneKeyToReceive();
    }
    // 移除第一個獎勵箱
    void RemoveTargetRewardBox()
    {
        // The list must not be empty; Update checks the count before calling this.
        RemoveTargetRewardBox(m_list_RewardBox[0]);
    }
}
