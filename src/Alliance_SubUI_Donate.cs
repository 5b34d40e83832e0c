/*
 * Runs the alliance donation panel. It shows the alliance level, an experience bar, the number of
 * donations left, a horizontal looping list of donation options and a popup that compares current
 * and next-level stats. Awake finds the layout objects by name, registers a static click callback
 * on the nested Element_Donate and builds the looping scroll from the donate settings.
 * OnSettingLayout must be called with an Alliance_SubUI_Domain before any handler that reads
 * SubUI_Domain. A donate click passes an eligibility check and then CheckUseDiamondWindow. The
 * request is then sent through the domain, and its response refreshes the texts, every visible
 * cell's state and the red dot.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class Alliance_SubUI_Donate : SubUIBase
{
    /// <summary>
    /// Filled in Awake in the same order as the eMain members. Layout casts the enum to an index,
    /// so reordering either the enum or the name list breaks every lookup.
    /// </summary>
    GameObject[] m_layout_MainGOs;
    private GameObject Layout(eMain ieMain) { return m_layout_MainGOs[(int)ieMain]; }
    enum eMain
    {
        Root_BadgeIcon,
        UI_Bar_EXP,
        Scroll_Donates,
        Elmt_Donate,
        Txt_Name,
        Txt_Lv,
        Txt_Count_Donate,
        Txt_Exp_PromoteLv,
        Click_ReviewUpgrade,
        Click_CloseUpgradeView,
        Txt_BtnUpgrade,
        View_ReviewUpgrade,
        Txt_Title_ReviewUpgrade,
        Txt_ReviewUpgrade_Lv,
        Txt_ReviewUpgrade_Member,
        Txt_ReviewUpgrade_Pit
    }
    AllianceModule m_allianceModule;
    LoopScrollRect m_loopScroll_Donates;
    List<AllianceDonateData> m_list_DonateData;

    /// <summary>
    /// Experience span of the current level, cached by SetExpText. RefreshExpText divides by it, so
    /// SetExpText must run before RefreshExpText.
    /// </summary>
    int m_nextLvExp;
    Alliance_SubUI_Domain m_subUI_Domain;
    private Alliance_SubUI_Domain SubUI_Domain { get { return m_subUI_Domain; } }

    private void Awake()
    {
        // Sixteen names, one per eMain member, in the same positions.
        m_layout_MainGOs = GetGOs("Badge_Root","Bar","contribution","contribution_copy","Text_name","Text_LV","Txt_DonateCount","Txt_Exp","BtnUpgrade","Btn_Close","Text_BtnUpgrade", "Upgrade_Window", "Txt_Window_Tilte","Text_Lv","Text_Member","Text_Pit");

        m_allianceModule = Singleton<AllianceModule>.Ins;

        // The callback is static, so it is shared by every Element_Donate, and the last panel
        // whose Awake runs decides where clicks go.
        Element_Donate.SetClickDonateEvent(OnEvent_DonateClick);
        // The template is hidden and given Element_Donate before InitLoopScrollRect receives it,
        // so every cloned cell carries the component that OnUpdateScrollElmt_Donate fetches.
        Layout(eMain.Elmt_Donate).SetActive(false);
        Layout(eMain.Elmt_Donate).AddComponent<Element_Donate>();
        m_loopScroll_Donates = Layout(eMain.Scroll_Donates).AddComponent<LoopHorizontalScrollRect>().InitLoopScrollRect(Layout(eMain.Elmt_Donate), OnUpdateScrollElmt_Donate);
        // Fetched once here; the scroll's totalCount is only set later, in SetScrollTotalCount.
        m_list_DonateData = m_allianceModule.GetDonateSettings();

        Layout(eMain.Click_ReviewUpgrade).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_ReviewUpgradeInfo;
        Layout(eMain.Click_CloseUpgradeView).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_CloseUpgradeView;
    }
    void Start()
    {
        Layout(eMain.Txt_BtnUpgrade).SetText(eGameText.UIPhrase.AllianceUI.upgrade_info);
        Layout(eMain.Txt_Title_ReviewUpgrade).SetText(eGameText.UIPhrase.AllianceUI.upgrade_info);
        Layout(eMain.Txt_ReviewUpgrade_Lv).SetText(eGameText.UIPhrase.AllianceUI.lv);
        Layout(eMain.Txt_ReviewUpgrade_Member).SetText(eGameText.UIPhrase.AllianceUI.members);
        Layout(eMain.Txt_ReviewUpgrade_Pit).SetText(eGameText.UIPhrase.AllianceUI.times_pit);
    }
    private void OnUpdateScrollElmt_Donate(Transform iElmt_Donate, int iIdx)
    {
        // iIdx indexes m_list_DonateData, which holds as long as totalCount equals the list's
        // Count.
        iElmt_Donate.GetComponent<Element_Donate>().OnSettingLayout(m_list_DonateData[iIdx]);
    }
    private void OnEvent_DonateClick(AllianceDonateData iDonateSetting) 
    {
        // The lambda given to CheckUseDiamondWindow builds the request, passing the cost item and
        // amount it needs.
        if (IsCanDonateCheck(iDonateSetting))
        {
            Singleton<VipModule>.Ins.CheckUseDiamondWindow(iDonateSetting.costItemID.itemID, iDonateSetting.costAmount, () =>
            {
                var _donateData = new AllianceNetWorkModule.DonateReq(iDonateSetting);
                _donateData.ResponseAction += () =>
                {
                    // On a level-up, the level text and the cached next-level span are refreshed
                    // before RefreshExpText reads m_nextLvExp.
                    if (_donateData.IsAlliancePromoteLV)
                    {
                        SetLvText();
                        SetExpText();
                    }

                    SetDonateCount();
                    RefreshExpText();

                    // Only cells currently under the scroll content are visited; each one re-reads
                    // the remaining count to toggle its overlay.
                    foreach (Transform trans in m_loopScroll_Donates.content)
                    {
                        trans.GetComponent<Element_Donate>().OnUpdateState_Donate();
                    }

                    // The domain's red dot is closed once no donations remain.
                    if (SubUI_Domain.GetRemainCount_Donate() == 0)
                    {
                        SubUI_Domain.OnRedDotClose_Donate();
                    }
                };
                SubUI_Domain.Require_Donate(_donateData);
           });
        }
    }
    /// <summary>
    /// Returns true only when the remaining count is above zero and IsCantDonate is false.
    /// Otherwise it guides the player: coin or diamond costs open the matching buy window, any
    /// other item shows a hint naming that item, and zero remaining shows the failure tip.
    /// </summary>
    private bool IsCanDonateCheck(AllianceDonateData iDonateSetting)
    {
        if(SubUI_Domain.GetRemainCount_Donate() > 0)
        {
            if(iDonateSetting.IsCantDonate())
            {
                if (iDonateSetting.IsDonateByCoin())
                {
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                }
                else if(iDonateSetting.IsDonateByDiamond())
                {
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                }
                else
                {
                    HintViewMessge(GetGameText(eGameText.UIPhrase.HintTip.tip_sth_failure, iDonateSetting.costItemID.name));
                }
            }
            else
            {
                return true;
            }
        }
        else
        {
            HintViewMessge(eGameText.UIPhrase.AllianceUI.tip_donate_failure);
        }
        return false;
    }

    private void OnClick_CloseUpgradeView()
    {
        PlaySE("02_ClickBack");
        Layout(eMain.View_ReviewUpgrade).SetActive(false);
    }
    private void OnClick_ReviewUpgradeInfo()
    {
        PlaySE("01_ClickInto");
        Layout(eMain.View_ReviewUpgrade).SetActive(true);

        AllianceNetWorkModule.Alliance _allianceInfo = SubUI_Domain.MyAlliance;

        // At full level every row shows its current value with "(MAX)" and its arrow hidden,
        // instead of a current-to-next comparison.
        if(_allianceInfo.IsFullLv())
        {
            ToMaxState(eMain.Txt_ReviewUpgrade_Lv, _allianceInfo.Lv);
            ToMaxState(eMain.Txt_ReviewUpgrade_Member, _allianceInfo.MaxMembers);
            ToMaxState(eMain.Txt_ReviewUpgrade_Pit, _allianceInfo.MinePits);
        }
        else
        {
            SetReviewUpgradeProgramValue(eMain.Txt_ReviewUpgrade_Lv, _allianceInfo.Lv.ToString(), _allianceInfo.Lv_NextLv.ToString());
            SetReviewUpgradeProgramValue(eMain.Txt_ReviewUpgrade_Member, _allianceInfo.MaxMembers.ToString(), _allianceInfo.MaxMembers_NextLv.ToString());
            SetReviewUpgradeProgramValue(eMain.Txt_ReviewUpgrade_Pit, _allianceInfo.MinePits.ToString(), _allianceInfo.MinePits_NextLv.ToString());
        }
   }
    private void SetExpText()
    {
        m_nextLvExp = m_allianceModule.GetExp_ToNextLv(SubUI_Domain.AllianceLV);
    }
    private void RefreshExpText()
    {
        // Experience earned within the current level. For example, with AllianceExp 1250,
        // GetExpBy(Lv - 1) 1000 and m_nextLvExp 500, this gives 250, a fill of 0.5 and a text of
        // 250 over 500.
        int _fix_ExpValue = (SubUI_Domain.AllianceExp - m_allianceModule.GetExpBy(SubUI_Domain.AllianceLV - 1));
        string _nextTotal = m_nextLvExp.ToString();
        float _fillmentCount = ((float)_fix_ExpValue / (float)m_nextLvExp);
        // int.MaxValue means there is no next level: the bar is shown full and the total is
        // replaced by the max text.
        if (m_nextLvExp == int.MaxValue)
        {
            _fillmentCount = 1;
            _nextTotal = GetGameText(eGameText.UIPhrase.Global.max_text);
        }

        SetImageFillment(Layout(eMain.UI_Bar_EXP).GetComponent<Image>(), _fillmentCount, false);
        Layout(eMain.Txt_Exp_PromoteLv).SetText(GetGameText(eGameText.UIPhrase.Global.fraction, _fix_ExpValue, _nextTotal));
    }
    private void SetLvText()
    {
        Layout(eMain.Txt_Lv).SetText(eGameText.UIPhrase.Global.lv_text, SubUI_Domain.AllianceLV.ToString());
    }
    private void SetDonateCount()
    {
        // The maximum comes from AllianceModule and the remaining count from the domain.
        int _maxCount = Singleton<AllianceModule>.Ins.Amount_ToDonate();
        Layout(eMain.Txt_Count_Donate).SetText(GetGameText(eGameText.UIPhrase.AllianceUI.format_donate, SubUI_Domain.GetRemainCount_Donate().ToString(), _maxCount.ToString()));
    }
    private void ChangeBadgeIcon()
    {
        // GetorAddComponent lets repeated OnActive calls reuse one BadgeIcon.
        Layout(eMain.Root_BadgeIcon).GetorAddComponent<Alliance_MainUI.BadgeIcon>().SetIcon(SubUI_Domain.Badge);
    }
    private void SetScrollTotalCount()
    {
        m_loopScroll_Donates.totalCount = m_list_DonateData.Count;
    }

    private void ToMaxState(eMain ieMain,  int iMaxValue)
    {
        SetReviewUpgradeProgramValue(ieMain, iMaxValue.ToString(), "(MAX)");
        // Must come after SetReviewUpgradeProgramValue, which turns the arrow back on.
        GetGO(Layout(ieMain).transform,"Img_arraw").SetActive(false);
    }
    private void SetReviewUpgradeProgramValue(eMain ieMain, string iValue_Original, string iValue_Upgrade)
    {
        Transform _txt_Upgrade = Layout(ieMain).transform;
        // Reactivated every time, so a row whose arrow was hidden by an earlier full-level view
        // shows it again.
        GetGO(Layout(ieMain).transform, "Img_arraw").SetActive(true);
        GetGO(_txt_Upgrade, "Text_origin_number").SetText(iValue_Original);
        GetGO(_txt_Upgrade, "Text_evolution_number").SetText(iValue_Upgrade);
    }

    public void OnSettingLayout(Alliance_SubUI_Domain iSubUI_Domain)
    {
        // Stored first, because OnActive and every setter below read the domain.
        m_subUI_Domain = iSubUI_Domain;
        OnActive();

        SetLvText();
        SetDonateCount();
        SetExpText();
        RefreshExpText();
        // Sets the scroll's cell count to the number of donate settings.
        SetScrollTotalCount();

        Layout(eMain.Txt_Name).SetText(m_subUI_Domain.MyAlliance.Name);
    }

    public void OnActive()
    {
        gameObject.SetActive(true);
        ChangeBadgeIcon();
        // Hands this panel to the domain as its second layer.
        m_subUI_Domain.SetToSecondLayer(this);
    }
    public void OffActive()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// One per scroll cell. It shows a donation option's name, cost, gains and icons, and forwards
    /// clicks to the shared static callback.
    /// </summary>
    class Element_Donate : SubUIBase
    {
        enum eMain
        {
            Click_Donate,
            Root_Photo_Banner,
            Root_Icon_Cost,
            Group_GetObj,
            UI_Cant_Donate,
            Txt_Name,
            Txt_Donate,
            Txt_Donate_Value
        }
        GameObject[] m_layout_MainGOs;
        private GameObject Layout(eMain ieMain) { return m_layout_MainGOs[(int)ieMain]; }

        AllianceDonateData m_donateSetting;

        /// <summary>
        /// Static and shared by all cells. OnClick_Donate calls it directly, so SetClickDonateEvent
        /// must run first, which the outer Awake does.
        /// </summary>
        static System.Action<AllianceDonateData> m_stc_lickEvent_Donate;

        private void Awake()
        {
            // Eight names, one per eMain member, in the same positions.
            m_layout_MainGOs = GetGOs("Btn_contribution","Icon_root_Banner","Icon_root_Cost","Info","Img_contribution_off","Text_title","Text_contribution", "Text_contribution_value");
            Layout(eMain.Click_Donate).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Donate;
        }

        private void OnClick_Donate()
        {
            PlaySE("01_ClickInto");
            m_stc_lickEvent_Donate(Setting);
        }

        private AllianceDonateData Setting { get { return m_donateSetting; } }
        private void SetDonateSetting(AllianceDonateData iDonateSetting)
        {
            m_donateSetting = iDonateSetting;
        }

        public void OnSettingLayout(AllianceDonateData iDonateSetting)
        {
            SetDonateSetting(iDonateSetting);

            Layout(eMain.Txt_Name).SetText(Setting.name);
            Layout(eMain.Txt_Donate).SetText(eGameText.UIPhrase.AllianceUI.donate);
            Layout(eMain.Txt_Donate_Value).SetText(Setting.costAmount.ToString());

            SetTxt_GetObj();
            SetResourceLoad();
            OnUpdateState_Donate();
        }
        public void OnUpdateState_Donate()
        {
            // The overlay shows when AllianceNetWorkModule reports no remaining donations; this
            // reads the network module, not the domain.
            Layout(eMain.UI_Cant_Donate).SetActive(!Singleton<AllianceNetWorkModule>.Ins.IsRemainCount_Donate());
        }

        private void SetTxt_GetObj()
        {
            // Each child of the gain group is one row. Its sibling index selects the gain entry,
            // child 0 gets the name and child 1 gets the value returned through the out parameter.
            foreach (Transform child in Layout(eMain.Group_GetObj).transform)
            {
                string _value;
                child.GetChild(0).gameObject.SetText(m_donateSetting.GetGainObjName_outValue(child.GetSiblingIndex(), out _value));
                child.GetChild(1).gameObject.SetText(_value);
            }
        }
        private void SetResourceLoad()
        {
            // The banner is only set when icon differs from the string form of
            // RPS_Const.NullDataOnSetting; the cost icon is always set.
            if (!m_donateSetting.icon.Equals(RPS_Const.NullDataOnSetting.ToString()))
            {
                Layout(eMain.Root_Photo_Banner).GetorAddComponent<SimpleIcon>().SetIcon(m_donateSetting.icon);
            }
            Layout(eMain.Root_Icon_Cost).GetorAddComponent<SimpleIcon>().SetIcon(m_donateSetting.costItemID.uiAssetID);
        }

        public static void SetClickDonateEvent(System.Action<AllianceDonateData> iClickEvent_Donate)
        {
            m_stc_lickEvent_Donate = iClickEvent_Donate;
        }
    }
}
