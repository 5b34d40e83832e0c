/*
 * Popup that previews the possible rewards of a draw machine as three tabbed pages: roles,
 * equipment and items. Awake finds the layout objects by enum name and sets up a looping scroll
 * list that uses the hidden Reward_item object as its cell template. It also binds the tab, close
 * and text elements. InitReviewObject must run after Awake. It fetches and caches the machine's
 * preview data, sets up the probability-URL button, and opens the first tab that has entries.
 * Switching tabs swaps the list the scroll reads from and refills its cells. Each visible cell
 * then asks its DrawRewardElement to build an icon and label.
 */
using UnityEngine;  //using: 掛載 "Component" 類型的元件於 GameObject 上 
using System.Collections;
using System;   //using:Action
using UnityEngine.UI; //using:TEXT
using System.Collections.Generic;
using System.Collections.Specialized;   //using ListDictionary

public class DrawCardReward_UIView : MainUIBase
{
    /// <summary>
    /// A scroll cell. Awake looks up its children, so each copy made from the template finds its
    /// own name text and icon root.
    /// </summary>
    public class DrawRewardElement : SubUIBase
    {
        CacheIcon_SubUI m_cacheIcon_SubUI;
        GameObject m_txt_Name;

        void Awake()
        {
            m_txt_Name = GetGO("Text_name");
            m_cacheIcon_SubUI = GetGO("Item_root").AddComponent<CacheIcon_SubUI>();
        }

        public void SetDrawReward(PreviewModule.PreviewBase iDrawReward)
        {
            // The name text is set only inside the completion callback, after the icon exists. If
            // the reward type matches none of the three preview kinds, the name stays unchanged.
            m_cacheIcon_SubUI.SetIcon(iDrawReward, (IconBase iIconBase) =>
            {
                //只有武將需要此功能，不然會報錯
                if (iIconBase is RoleMainIcon) { ((RoleMainIcon)iIconBase).LongPressEnterLibary(); } //若為角色是直接開啟武將圖鑑 (配合文件PDF調整)

                m_txt_Name.SetText(iDrawReward.ToString());
            });
        }
    }

    enum eRewardType
    {
        RoleReward,
        EquipReward,
        ItemReward,
        None,
    }

    public enum eRewardUI
    {
        Null = -1,
        Btn_Item,
        Btn_Equip,
        Btn_Hero,
        mask,
        Reward_item,
        Close_Btn,
        Club_Btns,
        Btn_Url,
        Max
    }
    GameObject[] m_layout_RewardUI;
    LoopVerticalScrollRect m_scroll_Reward;
    eRewardType m_lastRType = eRewardType.None;
    PreviewModule.PreviewObjData m_drawReward;
    List<PreviewModule.PreviewBase> m_list_PreviewRewardObj;
    ListDictionary m_listDic_rewardData;

    #region UIView的覆寫介面
    public override void OnCreateUISend(params object[] iObject) { }

    public override void OnEscKeyCalled()
    {
        OnUIDismiss(() => { DesrtoyUIView_MySelf(); });
    }

    public override void OnDirectlyCloseThisUI() {
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject) { }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject) { }
    #endregion

    /// <summary>
    /// Names come back in declaration order, without None, Max or Null. For eRewardUI this gives
    /// nine names, Btn_Item through Btn_Url, at indices 0 to 8. These match the enum values because
    /// Null is -1, so m_layout_RewardUI[(int)eRewardUI.X] finds the right object.
    /// </summary>
    string[] EnumToStringArray<T>()
    {
        List<string> mList_Result = new List<string>();

        foreach (var mItem in Enum.GetNames(typeof(T)))
        {
            if (mItem == null) { continue; }

            string mItemStr = mItem.ToString().ToLower();

            //不加入以下指定
            if (mItemStr != "none" && mItemStr != "max" && mItemStr != "null")
            {
                mList_Result.Add(mItem.ToString());
            }
        }

        return mList_Result.ToArray();
    }

    #region 播放時會呼叫的第一個方法
    // 用來初始化 ui 格局與事件綁定
    public void Awake()
    {
        // GetGOs finds objects by these names, so the object names in the prefab must match the
        // eRewardUI members.
        m_layout_RewardUI = GetGOs(EnumToStringArray<eRewardUI>());

        // The scroll is set up only once. The template row is blanked, hidden and given a
        // DrawRewardElement before the scroll is told to use it as its cell, so cells copied from
        // it carry that component.
        if (m_scroll_Reward == null)
        {
            GetGO(m_layout_RewardUI[(int)eRewardUI.Reward_item].transform, "Text_name").SetText(string.Empty);
            m_layout_RewardUI[(int)eRewardUI.Reward_item].SetActive(false);
            m_layout_RewardUI[(int)eRewardUI.Reward_item].GetorAddComponent<DrawRewardElement>();

            m_scroll_Reward = m_layout_RewardUI[(int)eRewardUI.mask].GetorAddComponent<LoopVerticalScrollRect>();
            if (m_scroll_Reward != null)
            {
                m_scroll_Reward.InitLoopScrollRect(m_layout_RewardUI[(int)eRewardUI.Reward_item], OnElementUpdate);
            }
        }

        // Each tab passes its eRewardType to OnClick_ChangeRewardPage, so a single handler serves
        // all three tabs.
        SetClickComponent<eRewardType>(m_layout_RewardUI[(int)eRewardUI.Btn_Hero], OnClick_ChangeRewardPage, eRewardType.RoleReward);
        SetClickComponent<eRewardType>(m_layout_RewardUI[(int)eRewardUI.Btn_Equip], OnClick_ChangeRewardPage, eRewardType.EquipReward);
        SetClickComponent<eRewardType>(m_layout_RewardUI[(int)eRewardUI.Btn_Item], OnClick_ChangeRewardPage, eRewardType.ItemReward);

        GetGO("Text_Title").SetText(eGameText.UIPhrase.DrawCardUI.reward_preview);
        GetGO(m_layout_RewardUI[(int)eRewardUI.Btn_Hero].transform, "Checkmark_Text").SetText(eGameText.UIPhrase.DrawCardUI.role_reward);
        GetGO(m_layout_RewardUI[(int)eRewardUI.Btn_Equip].transform, "Checkmark_Text").SetText(eGameText.UIPhrase.DrawCardUI.equip_reward);
        GetGO(m_layout_RewardUI[(int)eRewardUI.Btn_Item].transform, "Checkmark_Text").SetText(eGameText.UIPhrase.DrawCardUI.item_reward);
        GetGO( m_layout_RewardUI[(int)eRewardUI.Btn_Url].transform, "Text_ten").SetText(eGameText.UIPhrase.DrawCardUI.chanceList);

        if (TeldatiaDefineStatic.IsiPhoneXMode && m_scroll_Reward != null)
        {
            // Z scale stays 1 so the content transform remains invertible.
            m_scroll_Reward.content.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        }

        // Closing by button goes the same way as the escape key: dismiss first, then destroy.
        m_layout_RewardUI[(int)eRewardUI.Close_Btn].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;      // esc 關閉 UI 的按鍵事件綁定
    }

    // start 要做的事
    void Start()
    {
        UIInitEnd();
    }

    public void InitReviewObject(DrawMachine iDrawMachineData)
    {
        // Preview data is cached per DrawMachine, so reopening the same machine on this view does
        // not request it again.
        m_drawReward = GetPreviewObjDataBy(iDrawMachineData);

        DrawMachineGroupData _groupData = Singleton<SettingsModule>.Ins
                .GetSettingsObj_ByPrimaryKey<DrawMachineGroupData>(ExcelEnum.DrawMachineGroupData.drawMachineGroupID, iDrawMachineData.GroupID);

        if (_groupData != null)
        {
            // The button appears only when a group row exists for the machine's GroupID. The
            // handler reads the URL each time it is clicked.
            m_layout_RewardUI[(int)eRewardUI.Btn_Url].SetActive(true);
            m_layout_RewardUI[(int)eRewardUI.Btn_Url].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                string mUrl = _groupData.URL;
                if (RPS_ProjectSettings.isVersion_JpOnlyJ && !FunctionStatusForReview.isOfficial_Vse)
                {
                    mUrl = _groupData.URL_Demo;
                }
                // The stored URL is a format string whose {0} is filled with the current language
                // code.
                string url = string.Format(mUrl, LanguageModule.CurrentLanguageCodeString);
                Singleton<GlobalMainUIModule>.Ins.CallMainUI_WebBoard(url, (MainUIBase iWebPlacard)=> { },
                    GetGameText(eGameText.UIPhrase.DrawCardUI.chanceList));     // 機率說明
            };
        }
        else { m_layout_RewardUI[(int)eRewardUI.Btn_Url].SetActive(false); }

        // The call order sets tab priority. With 0 roles, 3 equips and 5 items, the hero tab is
        // hidden and off and false is passed on. The equip tab turns on and shows its page,
        // returning true. The item tab is then set off.
        bool isShowOn = false;
        isShowOn = OnSettingRewardTypeBtn(m_layout_RewardUI[(int)eRewardUI.Btn_Hero], m_drawReward.List_PreviewRole, eRewardType.RoleReward, isShowOn);
        isShowOn = OnSettingRewardTypeBtn(m_layout_RewardUI[(int)eRewardUI.Btn_Equip], m_drawReward.List_PreviewEq, eRewardType.EquipReward, isShowOn);
        isShowOn = OnSettingRewardTypeBtn(m_layout_RewardUI[(int)eRewardUI.Btn_Item], m_drawReward.List_PreviewItem, eRewardType.ItemReward, isShowOn);
    }

    /// <summary>
    /// Returns true once any earlier tab or this one has entries, so only the first non-empty tab
    /// is switched on and shown. A tab with no entries is hidden.
    /// </summary>
    bool OnSettingRewardTypeBtn(GameObject iSwitchRewardTypePageBtn, IList iList, eRewardType iRewardType, bool iIsShowOn)
    {
        bool isShow = iList.Count > 0;
        iSwitchRewardTypePageBtn.SetActive(isShow);

        if (iIsShowOn == false && isShow)
        {
            iSwitchRewardTypePageBtn.GetComponent<Toggle>().isOn = true;
            OnSettingRewardType(iRewardType);
        }
        else { iSwitchRewardTypePageBtn.GetComponent<Toggle>().isOn = false; }

        return (iIsShowOn) ? iIsShowOn : isShow;
    }

    //當 scroll rect 被滑動時做的事
    void OnElementUpdate(Transform iElmtTrans, int iIdx)
    {
        // The template starts inactive, so a cell copied from it must be switched on before it is
        // shown.
        if (iElmtTrans.gameObject.activeSelf == false) { iElmtTrans.gameObject.SetActive(true); }

        // iIdx ranges over totalCount, which OnSettingRewardType sets to the current list's Count.
        iElmtTrans.GetComponent<DrawRewardElement>().SetDrawReward(m_list_PreviewRewardObj[iIdx]);
    }
    #endregion

    void OnClick_ChangeRewardPage(eRewardType iRType)
    {
        PlaySE("01_ClickInto");
        // Clicking the tab that is already shown only plays the sound and does not refill the
        // list.
        if (m_lastRType != iRType) { OnSettingRewardType(iRType); }
    }

    void OnSettingRewardType(eRewardType iRType)
    {
        m_lastRType = iRType;
        m_list_PreviewRewardObj = GetPreviewList(iRType);
        // The scroll's cell count must match the new list before RefillCells, or OnElementUpdate
        // could index past its end.
        m_scroll_Reward.totalCount = m_list_PreviewRewardObj.Count;
        m_scroll_Reward.RefillCells();
    }

    PreviewModule.PreviewObjData GetPreviewObjDataBy(DrawMachine iDrawMachine)
    {
        // ListDictionary looks up keys by equality, so the same DrawMachine (or an equal one) gets
        // its first result back.
        if (m_listDic_rewardData == null) { m_listDic_rewardData = new ListDictionary(); }

        if (m_listDic_rewardData.Contains(iDrawMachine) == false)
        {
            PreviewModule.PreviewObjData mReuslt = Singleton<PreviewModule>.Ins.GetDrawCardReward(iDrawMachine.MachineID);

            m_listDic_rewardData.Add(iDrawMachine, mReuslt);

            return mReuslt;
        }

        return m_listDic_rewardData[iDrawMachine] as PreviewModule.PreviewObjData;
    }

    /// <summary>
    /// Returns the cached lists themselves, not copies. eRewardType.None gives a fresh empty list,
    /// which leaves the scroll with zero cells.
    /// </summary>
    List<PreviewModule.PreviewBase> GetPreviewList(eRewardType ieRewardType)
    {
        if (ieRewardType == eRewardType.ItemReward)
        {
            return m_drawReward.List_PreviewItem;
        }
        else if (ieRewardType == eRewardType.EquipReward)
        {
            return m_drawReward.List_PreviewEq;
        }
        else if (ieRewardType == eRewardType.RoleReward)
        {
            return m_drawReward.List_PreviewRole;
        }
        return new List<PreviewModule.PreviewBase>();
    }
}
