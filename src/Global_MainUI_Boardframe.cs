/*
 * Shows a single-field text input board with a title, a confirm button and a live character-count
 * tip, and returns the entered text to an action the caller supplies. Awake resolves the four
 * layout objects, hides the input area and wires the back button, the confirm button and the
 * input's change listener. ShowBoardView must run before confirm is clicked: it stores the action
 * and tip text, fills the placeholder and labels, and shows the input area. Each edit redraws the
 * tip. Confirming sends the typed text, or the placeholder text when nothing was typed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 參照：
/// 敘述性文章-變數輸入表單框
/// </summary>

public class Global_MainUI_Boardframe : MainUIBase
{
	//Reference
	private enum eMain
    {
        /// <summary>
        /// The values index m_layout_MainGOs and must follow the name order passed to GetGOs in
        /// Awake.
        /// </summary>
        Bg_content_post = 0,
        Btn_back = 1,
        Btn_confirm = 2,
        Bg_board = 3,
    }
    private GameObject[] m_layout_MainGOs;
    
    private InputField m_now_InputField;
    private string m_txt_TipContent;
    private Action<string> m_ClickAction;

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {
        PlaySE("02_ClickBack");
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

    GameObject Layout(eMain ieLayout)
    {
        return m_layout_MainGOs[(int)ieLayout];
    }
	
	//Method
	void Awake()
	{
		m_layout_MainGOs = GetGOs(new string[]{"Bg_content_post","Btn_back","Btn_confirm","Bg_board"});
		//Init
		Layout(eMain.Bg_content_post).SetActive(false);

		Layout(eMain.Btn_back).AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(0, OnLeftView, "-1");
		Layout(eMain.Btn_confirm).AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(0, OnConfirmBtnClick, "-1");

		//Get Prefab Component
		m_now_InputField = Layout(eMain.Bg_content_post).GetComponent<InputField>();

		//Listener
        m_now_InputField.onValueChanged.AddListener(OnEdit_InputField);
	}

    void Start () 
    {
        UIInitEnd();
	}

    //[..]4.2.3 於編輯欄位輸入時，及時更換字數
    void OnEdit_InputField(string iTxt_Content)
    {
        OnUpdateTip(iTxt_Content);
    }
	
	void OnLeftView(bool ibool, int iValue)
	{
		OnEscKeyCalled();
	}

	void OnConfirmBtnClick(bool ibool, int iValue)
	{
        PlaySE("01_ClickInto");
        
        // An empty field falls back to the placeholder. For example, with nothing typed and
        // placeholder "Hello", the action receives "Hello".
        m_ClickAction(!string.IsNullOrEmpty(m_now_InputField.text) ? m_now_InputField.text : ((this.m_now_InputField.placeholder as Text)).text);
	}
	

    /// 文章-表單輸入發生的條件 - 函式：顯示輸入表格
    public void ShowBoardView(string iTitle, string iTxt_ConfirmBtn, string iTxt_DefaultContent, string iTxt_TipContent, Action<string> iClickAction)
    {
        if (iClickAction != null)
        {
            m_ClickAction = iClickAction;
        }
        else
        {
            // Only logs the error. m_ClickAction keeps whatever it held before, so confirm may
            // have nothing to call.
            Debug.LogError("Need to delegate action when Btn is be Clicked");
        }

        Layout(eMain.Bg_content_post).SetActive(true);
        (m_now_InputField.placeholder as Text).text = iTxt_DefaultContent;
        m_txt_TipContent = iTxt_TipContent;

        // m_txt_TipContent is stored just above, so the first tip already includes it. An empty
        // default gives a count of 0, because the fallback reads the same placeholder text.
        OnUpdateTip(iTxt_DefaultContent);

        SetText_GObjChildWithTxtComponent(Layout(eMain.Bg_board), iTitle);
        SetText_GObjChildWithTxtComponent(Layout(eMain.Btn_confirm), iTxt_ConfirmBtn);
    }
    void SetText_GObjChildWithTxtComponent(GameObject iParentGObj, string iTxt)
    {
        GetGO(iParentGObj.transform, "Text").SetText(iTxt);
    }
    void OnUpdateTip(string iTxt_tip)
    {
        // The count comes from the typed text. When that is empty, it uses the placeholder length
        // instead: empty input with placeholder "Hello" shows 5.
        int nowPlaceHolder_TextCount = iTxt_tip.Length;
        if (nowPlaceHolder_TextCount == 0)
        {
            nowPlaceHolder_TextCount = (m_now_InputField.placeholder as Text).text.Length;
        }

        GetGO(Layout(eMain.Bg_content_post).transform, "Text_tip").SetText(
            GetGameText(eGameText.UIPhrase.Global.format_board_tip, 
            m_txt_TipContent, nowPlaceHolder_TextCount.ToString()));
    }
}
