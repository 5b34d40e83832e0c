/*
 * Holds the create-alliance and quick-join buttons of the join page and passes both clicks to the
 * owning Alliance_SubUI_First. The first OnLayoutSetting stores that owner and sends one
 * recommended-alliance list request. Its response fills the scroll view and ends UI creation.
 * Later calls reuse the cached request to restore the filter toggle and the list without a new
 * request. The other public members read the stored owner and request, so they depend on
 * OnLayoutSetting having run once.
 */
using UnityEngine;

public class Alliance_SubUI_Join : SubUIBase
{
    enum eMain
    {
        Click_Create,
        Click_QuicklyJoin
    }

    GameObject[] m_layout_MainGOs;
    bool m_isInitail = false;
    AllianceNetWorkModule.CheckListReq m_checkListReq;
    Alliance_SubUI_First m_subUI_First;

    /// <summary>
    /// Indexes by the enum's integer value, matching the name order given in Awake.
    /// </summary>
    GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGOs[(int)ieMain];
    }
    GameObject Child(eMain ieMain, string iName_Child)
    {
        return GetGO(Layout(ieMain).transform, iName_Child);
    }
    void SetClickComponent(eMain ieMain, System.Action iClickAction, string iInputId = "-1")
    {
        SetClickComponent(Layout(ieMain), iClickAction, iInputId);
    }
    void Awake()
    {
        m_layout_MainGOs = GetGOs(new string[]{
                        "Btn_Create",
                        "Btn_fast"});

        SetClickComponent(eMain.Click_Create, OnClick_Create);
        SetClickComponent(eMain.Click_QuicklyJoin, OnClick_QuicklyJoin);
    }
    void Start()
    {
        Child(eMain.Click_Create, "Text").SetText(eGameText.UIPhrase.AllianceUI.create_alliance);
        Child(eMain.Click_QuicklyJoin, "Text").SetText(eGameText.UIPhrase.AllianceUI.auto_apply_alliance);
    }
    void OnClick_Create()
    {
        PlaySE("01_ClickInto");
        m_subUI_First.OnIntoCreateAlliancePage();
    }
    void OnClick_QuicklyJoin()
    {
        PlaySE("04_ClickToUse1");
        m_subUI_First.Require_QuicklyApply();
    }
    /// <summary>
    /// The owner's OnAllianceInfo runs on every call, before the first-time check.
    /// </summary>
    public void OnLayoutSetting(Alliance_SubUI_First iSubUI_First)
    {
        iSubUI_First.OnAllianceInfo();

        if (m_isInitail == false)
        {
            m_isInitail = true;
            m_subUI_First = iSubUI_First;

            // The request is created with the owner's non-full filter state at the time of the
            // first call.
            m_checkListReq = AllianceNetWorkModule.CheckListReq.ToCommend(m_subUI_First.IsNoneFullStrength());
            m_checkListReq.ResponseAction += () =>
                {
                    m_subUI_First.SetScrollElement(m_checkListReq);
                    m_subUI_First.OnUICreateEnd();
                };
            m_subUI_First.Require_AllianceList(m_checkListReq);
        }
        else
        {
            // Sets the toggle from the filter stored in the request, not from the current toggle,
            // so the view matches the cached list.
            m_subUI_First.SetToggleState_None_Full_Member(m_checkListReq.IsNoneFullMemberFilter());
            m_subUI_First.SetScrollElement(m_checkListReq);
        }
    }

    /// <summary>
    /// Takes the list for the current filter from the cached request, with no new server call.
    /// </summary>
    public void OnResetScroll_None_Full_Strength()
    {
        m_subUI_First.SetScrollElement(m_checkListReq.GetList_Alliance(IsNoneFullStrength()));
    }
    /// <summary>
    /// A null list for the current filter counts as no recommended list.
    /// </summary>
    public bool IsExistCommendList()
    {
        return (m_checkListReq.GetList_Alliance(IsNoneFullStrength()) != null);
    }
    bool IsNoneFullStrength()
    {
        return m_subUI_First.IsNoneFullStrength();
    }
    public AllianceNetWorkModule.CheckListReq GetCheckListReq()
    {
        return m_checkListReq;
    }
}
