/*
 * Shows the element-effect tip panel. On creation it hides the active children of Role1 and shows
 * Job_Tip. Awake looks up the close button and the text objects under Job_Tip. Start fills in the
 * localized texts and then reports that setup is done. The close button destroys this UI, and the
 * other UI hooks do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RoleGrowth_ElementEffect : MainUIBase
{
    /// <summary>
    /// Order must match the names passed to GetGOs in Awake, since Layout indexes the returned
    /// array by this enum's value.
    /// </summary>
    enum eMain
    {
        Click_Close,
        Txt_Title,
        Txt_Buff_Nerf,
        Txt_Fire,
        Txt_Wind,
        Txt_Earth,
        Txt_Water,
        Txt_Holy,
        Txt_Dark,
    }
    GameObject[] m_layout_Main;

    public override void OnCreateUISend(params object[] iObject)
    {
        // Only children that are active are switched off; Role1 itself keeps its state.
        foreach (Transform go in GetGO("Role1").transform)
        {
            if (go.gameObject.activeSelf)
            {
                go.gameObject.SetActive(false);
            }
        }
        GetGO("Job_Tip").SetActive(true);
    }

    public override void OnDirectlyCloseThisUI() { }
    public override void OnEscKeyCalled() {}
    public override void OnUIMessage(params object[] iObject) {}
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject) { }
    GameObject Layout(eMain ieMain) { return m_layout_Main[(int)ieMain]; }

    void Awake()
    {
        // Names are looked up under Job_Tip, one per eMain value in the same order.
        m_layout_Main = GetGOs(GetGO("Job_Tip").transform,
            "Close_Btn",
            "Title_Text",
            "Text_Element_Buff_Nerf",
            "Text_fire",
            "Text_wind",
            "Text_earth",
            "Text_water",
            "Text_holy",
            "Text_dark");

        //關閉按鈕
        Layout(eMain.Click_Close).AddComponent<BtnClickEvent>().OnBtnClickCall
            = () =>
        {
            DesrtoyUIView_MySelf();
        };                  
    }

    void Start()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_Title),
            eGameText.UIPhrase.ElementEffectUI.tutorial);
        ExtendFunction.SetText(Layout(eMain.Txt_Buff_Nerf),
            eGameText.UIPhrase.ElementEffectUI.element_buff_nerf);
        ExtendFunction.SetText(Layout(eMain.Txt_Fire),
            eGameText.UIPhrase.ElementEffectUI.fire);
        ExtendFunction.SetText(Layout(eMain.Txt_Wind),
            eGameText.UIPhrase.ElementEffectUI.wind);
        ExtendFunction.SetText(Layout(eMain.Txt_Earth),
            eGameText.UIPhrase.ElementEffectUI.earth);
        ExtendFunction.SetText(Layout(eMain.Txt_Water),
            eGameText.UIPhrase.ElementEffectUI.water);
        ExtendFunction.SetText(Layout(eMain.Txt_Holy),
            eGameText.UIPhrase.ElementEffectUI.holy);
        ExtendFunction.SetText(Layout(eMain.Txt_Dark),
            eGameText.UIPhrase.ElementEffectUI.dark);

        // Runs last; Unity calls Awake before Start, so the Layout lookups used above are already
        // in place.
        UIInitEnd();
    }

}
