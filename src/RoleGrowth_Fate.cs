/*
 * Lists the destinies of the role picked in the UI preference module inside a scroll view, filling
 * each element through ElementGO_Fate, and opens an equip window for a clicked destiny. Awake
 * finds the three child objects, reads the role and builds the layout controller; Start fills it,
 * and ResetFateLayout reads the role again and refills. While enabled, the static
 * ElementGO_Fate.SubUI points to this instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class RoleGrowth_Fate : SubUIBase
{
    /// <summary>
    /// Values index m_layout_Fate, so their order must match the names passed to GetGOs in Awake.
    /// </summary>
    enum eFate
    {
        Scroll = 0,
        ElementGO,
        Root_FateEquipWindow,
    }

    GameObject[] m_layout_Fate;
    LayoutElmtCtrler<RoleDestiny> m_fateElement;
    RoleMain m_targetReviewRole;
    GameObject Layout(eFate ieFate)
    {
        return m_layout_Fate[(int)ieFate];
    }

    RoleGrowth_UIView MainUI
    {
        get { return m_underWhichMainUI as RoleGrowth_UIView; }
    }

    private void Awake()
    {
        m_layout_Fate = GetGOs(new string[] { "together_mask",
               "together",
               "Equip_window_Root" });

        SetTargetRole();
        // The element object is hidden and given ElementGO_Fate before it is handed to the layout
        // controller, which OnElementUpdate relies on when it fetches that component.
        Layout(eFate.ElementGO).SetActive(false);
        Layout(eFate.ElementGO).AddComponent<ElementGO_Fate>();
        m_fateElement = new LayoutElmtCtrler<RoleDestiny>(
            Layout(eFate.Scroll).GetComponent<ScrollRect>(),
            Layout(eFate.ElementGO),
            OnElementUpdate);
    }

    private void Start()
    {
        m_fateElement.SetDateToElement(GetList_RoleDestiny());
    }

    void SetTargetRole()
    {
        m_targetReviewRole = GetCurrentReviewRole();
    }

    RoleMain GetCurrentReviewRole()
    {
        return Singleton<UIPreferecneModule>.Ins.getClickRoleMainData();
    }

    List<RoleDestiny> GetList_RoleDestiny()
    {
        return m_targetReviewRole.GetAllRoleDestiny();
    }

    private void OnElementUpdate(GameObject iElementGobj, RoleDestiny iDestiny)
    {
        // Turns the element on in case it is still inactive.
        if (!iElementGobj.activeSelf)
        {
            iElementGobj.SetActive(true);
        }

        var fateGO = iElementGobj.GetComponent<ElementGO_Fate>();
        fateGO.OnSettingRoleDestiny(iDestiny);
    }

    public void ResetFateLayout()
    {
        SetTargetRole();
        m_fateElement.SetDateToElement(GetList_RoleDestiny());
    }

    public void OnClick_IntoFateEquipWindow(RoleDestiny iDestiny)
    {
        // The main view places the equip window root first; the FateEquipWindow component is added
        // on first use, then opened with the destiny.
        this.MainUI.SetChildUILayoutAfterHeroScroll(Layout(eFate.Root_FateEquipWindow).transform);
        Layout(eFate.Root_FateEquipWindow).GetorAddComponent<FateEquipWindow>().OpenWindow(iDestiny);
    }

    public void OnClick_FateRoleShredIcon(RoleMainWithShred iRoleShred)
    {
        (m_underWhichMainUI as RoleGrowth_UIView).OnClick_FateRoleShredIcon(iRoleShred.GetRole());
    }

    void OnDisable()
    {
        // Cleared while disabled so element clicks are not routed to this instance.
        ElementGO_Fate.SubUI = null;
    }

    void OnEnable()
    {
        ElementGO_Fate.SubUI = this;
    }
}
