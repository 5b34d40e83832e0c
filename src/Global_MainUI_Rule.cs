/*
 * A rule view that shows a title and body text. ShowRuleView fills both and then reveals the
 * content. The back button and the Esc key both destroy the view.
 */
using System;
using UnityEngine;

public class Global_MainUI_Rule : MainUIBase
{
    private GameObject[] m_layoutGO;
    /// <summary>
    /// These byte fields index m_layoutGO and must match the order of the names passed to GetGOs in
    /// Awake.
    /// </summary>
    private byte _btn_back = 1;
    private byte _text_Title = 2;
    private byte _content_Text = 3;

    #region Override Function
    public override void OnCreateUISend(params object[] iObject) 
    {
    }

    public override void OnEscKeyCalled()
    {
        DesrtoyUIView_MySelf();
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

     public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
    }

    #endregion

    #region Unity Function

    private void Awake()
    {
        m_layoutGO = GetGOs(new string[] { "mask", "Btn_back", "Text_Title", "content_Text"});
        // The content stays hidden until ShowRuleView has filled it.
        m_layoutGO[_content_Text].SetActive(false);
        m_layoutGO[_btn_back].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<byte>(_btn_back, OnLeftView, "-1");
    }

    private void Start()
    {
        UIInitEnd();
    }
    #endregion

    #region Function

    /// <summary>
    /// Plays the back sound, then closes through the same path as the Esc key.
    /// </summary>
    private void OnLeftView(bool ibool, byte iValue)
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    public void ShowRuleView(string iTitle, string iTxt_Content)
    {
        SetTitle(iTitle);
        SetContentText(iTxt_Content);
        m_layoutGO[_content_Text].SetActive(true);
    }

    private void SetTitle(string iTitle)
    {
        m_layoutGO[_text_Title].SetText(iTitle);
    }

    private void SetContentText(string iTxt_Content)
    {
       m_layoutGO[_content_Text].SetText(iTxt_Content);
    }

    #endregion
}
