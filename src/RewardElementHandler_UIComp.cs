/*
 * A reward row in the PvP rewards list that shows a description, up to two item icons and one of
 * three states: claimable, not yet reached, or claimed. Set_RewardInfo stores the reward and
 * counts claimable rows in a static shared by all rows. OnSettingLayout then finds the child
 * objects and draws the row, so it must follow Set_RewardInfo. A claim sends a request through the
 * shared main UI, and each handled response lowers the count, closing the reward red dot on the
 * main UI when it reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardElementHandler_UIComp : SubUIBase
{
    private GameObject[] m_layout_MainGObjs;
    private static PvP_MainUI m_stc_pvp_MainUI = null;
    private PvPNetWorkModule.PvP_RewardInfo m_reward;
    /// <summary>
    /// Claimable rewards not yet claimed, summed over all rows.
    /// </summary>
    private static int m_stc_Non_Exchange;

    private enum eMain
    {
        TxtObj_Content,
        RootObj_ItemIcon1,
        RootObj_ItemIcon2,
        ClickObj_ExchangeReward,
        UI_HaveBeenGainedReward,
        Group_CanReceive,
        Group_CantReceive
    }

    private GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGObjs[(int)ieMain];
    }

    public static void Set_PvP_SubUI_Main(PvP_MainUI iPvP_MainUI)
    {
        m_stc_pvp_MainUI = iPvP_MainUI;
    }

    private void FindLayoutGObj()
    {
        // Every state object starts hidden, and SetRewardState then turns on only the ones for the
        // current state.
        m_layout_MainGObjs = GetGOs(base.transform, new string[] { "Content_Text", "Icon_01", "Icon_02", "Exchange_Btn", "Redeemed_Btn", "Open", "Close" });
        //ItemIcon
        Layout(eMain.RootObj_ItemIcon1).AddComponent<CacheItemIcon_SubUI>();
        Layout(eMain.RootObj_ItemIcon2).AddComponent<CacheItemIcon_SubUI>();

        //Open or Close
        Layout(eMain.ClickObj_ExchangeReward).SetActive(false);
        Layout(eMain.Group_CanReceive).SetActive(false);
        Layout(eMain.Group_CantReceive).SetActive(false);

        //Finished
        Layout(eMain.UI_HaveBeenGainedReward).SetActive(false);
    }

    void Start()
    {
        // Reads the layout array, so OnSettingLayout has to run before Start.
        Layout(eMain.ClickObj_ExchangeReward).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_ExchangeReward;
    }

    private void OnClick_ExchangeReward()
    {
        // Only rewards flagged IsNoReceive send a request; any other reward shows a hint and
        // nothing changes.
        if (m_reward.IsNoReceive)
        {
            PvPNetWorkModule.PvP_ReceiveReword _request = new PvPNetWorkModule.PvP_ReceiveReword(m_reward);

            _request.ResponseAction += () =>
            {
                OnMinusRetDotCounter();
                Layout(eMain.ClickObj_ExchangeReward).SetActive(false);
                Layout(eMain.UI_HaveBeenGainedReward).SetActive(true);
            };

            m_stc_pvp_MainUI.Request_ExchangeReward(_request);
        }
        else
        {
            HintViewMessge(eGameText.UIPhrase.HintTip.tip_cant_receive);
        }
    }

    /// <summary>
    /// With three claimable rows the count starts at 3, and after the third claim it reaches 0 and
    /// the red dot is closed.
    /// </summary>
    private void OnMinusRetDotCounter()
    {
        m_stc_Non_Exchange--;
        if (m_stc_Non_Exchange == 0)
        {
            m_stc_pvp_MainUI.OnRewardRedDotClose();
        }
    }

    public void OnSettingLayout()
    {
        FindLayoutGObj();
        OnSettingRewardItem();
        ExtendFunction.SetText(Layout(eMain.TxtObj_Content), m_reward.ToString());
        SetRewardState();
    }

    /// <summary>
    /// None_Finish shows the button with the can't-receive group, None_Gain shows it with the
    /// can-receive group, and Gained shows only the claimed mark; any other state leaves everything
    /// hidden.
    /// </summary>
    private void SetRewardState()
    {
        switch (m_reward.eState)
        {
            case PvPNetWorkModule.PvP_RewardInfo.eRewardState.None_Finish:
                Layout(eMain.ClickObj_ExchangeReward).SetActive(true);
                Layout(eMain.Group_CantReceive).SetActive(true);
                break;
            case PvPNetWorkModule.PvP_RewardInfo.eRewardState.None_Gain:
                Layout(eMain.ClickObj_ExchangeReward).SetActive(true);
                Layout(eMain.Group_CanReceive).SetActive(true);
                break;
            case PvPNetWorkModule.PvP_RewardInfo.eRewardState.Gained:
                Layout(eMain.UI_HaveBeenGainedReward).SetActive(true);
                break;
        }
    }

    public void Set_RewardInfo(PvPNetWorkModule.PvP_RewardInfo iReward)
    {
        m_reward = iReward;
        // Only claimable rewards add to the count; OnRevertCounter must run before a new list
        // is filled, or the counts build up across loads.
        if (m_reward.IsNoReceive)
        {
            m_stc_Non_Exchange++;
        }
    }

    /// <summary>
    /// An empty list leaves both icon roots untouched. One item hides the second root, and with
    /// more than two items only the first two are shown. Each amount is set in the load callback,
    /// once the icon exists.
    /// </summary>
    private void OnSettingRewardItem()
    {
        List<Item> _list_Rewards = m_reward.GetList_RewardItem();
        if (_list_Rewards.Count > 0)
        {
            Layout(eMain.RootObj_ItemIcon1).GetComponent<CacheItemIcon_SubUI>().SetItemWithLoading(_list_Rewards[0], (iItemIcon) =>
            {
                iItemIcon.SetNum(_list_Rewards[0].amount);
            });

            if (_list_Rewards.Count > 1)
            {
                Layout(eMain.RootObj_ItemIcon2).GetComponent<CacheItemIcon_SubUI>().SetItemWithLoading(_list_Rewards[1], (iItemIcon) =>
                {
                    iItemIcon.SetNum(_list_Rewards[1].amount);
                });
            }

            Layout(eMain.RootObj_ItemIcon2).SetActive(_list_Rewards.Count > 1);
        }
    }

    public static void OnRevertCounter()
    {
        m_stc_Non_Exchange = 0;
    }

    public static void SetIconAmount(int iIconAmount)
    {
        // Forwards the count to the item icon class as a static setting, so it holds for every
        // row.
        CacheItemIcon_SubUI.SetCreateIconAmount(iIconAmount);
    }
}
