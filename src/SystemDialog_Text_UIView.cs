/*
 * A system dialog with a title, content and one of two button layouts: a single middle confirm
 * (SetContent with one action, or SetContentSimple) or a cancel/ok pair (SetContent with two
 * actions, or SetContentFull). Awake caches the children, hides every button and clears the
 * callbacks. Start wires all buttons to OnBtnClick, and callers fill the content after creation.
 * Each button press plays a sound, runs the matching stored callback if any, then destroys the
 * dialog. Escape is read in Update once the init flag is set. It runs the ok callback in the
 * two-button layout, and in the single layout it only closes, because m_ESC_Call is set only by
 * SetContentFull.
 */
using ExcelEnum;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 系統Dialog
/// </summary>
public sealed class SystemDialog_Text_UIView : MainUIBase
{
    /// <summary>
    /// Txt_Tilte through Btn_OK index m_gameObjectGroup in the order of the names in Awake.
    /// ESC_CallFunction has no object and is only a tag passed to OnBtnClick.
    /// </summary>
    private enum eDialogTextGroup
    {
        None = -1,
        Txt_Tilte,
        Txt_Content,
        Btn_Back,
        Btn_Confirm,
        Btn_Cancel,
        Btn_OK,
        ESC_CallFunction,
        MAX,
    }

    private GameObject[] m_gameObjectGroup;

    private System.Action m_MiddleCommand;
    private System.Action m_LeftBtnCommand;
    private System.Action m_RightBtnCommand;
    /// <summary>
    /// Escape is ignored until this becomes true.
    /// </summary>
    private bool isInitEnd;

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {
        OnBtnClick(true, eDialogTextGroup.ESC_CallFunction);
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (isInitEnd)
            {
                OnEscKeyCalled();
            }
        }
    }

    public override void OnUIMessage(params object[] iObject)
    {
        // iObject[0] must be an eDialogUIMessage. Only CloseUI acts, destroying the dialog without
        // running any callback.
        eDialogUIMessage _msgType = (eDialogUIMessage)iObject[0];
        switch (_msgType)
        {
            case eDialogUIMessage.CloseUI:
                DesrtoyUIView_MySelf();
                break;
            default:
                break;
        }
    }

    public override void OnDirectlyCloseThisUI()
    {
        GameObject.Destroy(gameObject);
    }

    private System.Action m_ESC_Call;

    private void Awake()
    {
        m_gameObjectGroup = GetGOs(transform, new string[]
        {
            "Tilte",
            "Text_content",
            "Btn_back",
            "Btn_confirm",
            "Btn_cancel",
            "Btn_ok",
        });

        // Every button stays hidden until a SetContent variant shows the ones its layout needs.
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_Back].SetActive(false);
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_Confirm].SetActive(false);
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_Cancel].SetActive(false);
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_OK].SetActive(false);

        m_MiddleCommand = null;
        m_LeftBtnCommand = null;
        m_RightBtnCommand = null;
    }

    private void Start()
    {
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_Back].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eDialogTextGroup>(eDialogTextGroup.Btn_Back, OnBtnClick, "1");
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_Confirm].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eDialogTextGroup>(eDialogTextGroup.Btn_Confirm, OnBtnClick, "1");
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_Cancel].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eDialogTextGroup>(eDialogTextGroup.Btn_Cancel, OnBtnClick, "1");
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_OK].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eDialogTextGroup>(eDialogTextGroup.Btn_OK, OnBtnClick, "1");
        UIInitEnd();
        // The flag is set later by Invoke instead of in Start, so the Update in the starting frame
        // still sees it as false.
        Invoke("SetInitEndBool", 0.0f);
    }

    private void SetInitEndBool()
    {
        isInitEnd = true;
    }

    /// <summary>
    /// 設置 這的Text可以送進來 直接設定而不需到表定義
    /// </summary>
    public void SetContent(bool iShowBackBtn, string iTextTitle, string iTextContent, System.Action iCommand)
    {
        // The empty button text keeps the middle button's prefab label.
        SetContentSimple(iShowBackBtn, iTextTitle, iTextContent, string.Empty, iCommand);
    }

    //Dialog_Confirm
    /// <summary>
    /// 設置中間只有一個按鈕的
    /// </summary>
    /// <param name="iShowBackBtn">右上角是否顯示關閉按鈕 true為顯示</param>
    /// <param name="iTextTitle">對話框表題</param>
    /// <param name="iTextContent">對話視窗內容</param>
    /// <param name="iBtnText">中間按鈕文字　不填值則維持原文字</param>
    /// <param name="iCommand">如果內部有需要執行的function ex.跳獎勵動畫</param>
    public void SetContentSimple(bool iShowBackBtn, string iTextTitle, string iTextContent, string iBtnText, System.Action iCommand)
    {
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_Back].SetActive(iShowBackBtn);
        m_gameObjectGroup[(int)eDialogTextGroup.Txt_Tilte].GetComponent<Text>().text = iTextTitle;
        // Only this layout passes the content through GetTextByNewLineSymbol. SetContentFull sets
        // the text as given.
        m_gameObjectGroup[(int)eDialogTextGroup.Txt_Content].GetComponent<Text>().text = Utility.GetTextByNewLineSymbol(iTextContent);
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_Confirm].SetActive(true);
        m_MiddleCommand = iCommand;

        //為了維持原先文字排版進入到此處要覆寫
        if (iBtnText == string.Empty)
            return;

        GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Confirm].transform, "ConfrimBtn_Text").GetComponent<Text>().text = iBtnText;
    }

    /// <summary>
    /// 設置左右兩個按鈕的
    /// </summary>
    /// <param name="iShowBackBtn">右上角是否顯示關閉按鈕 true為顯示</param>
    /// <param name="iTextTitle">對話框表題</param>
    /// <param name="iTextContent">對話視窗內容</param>
    /// <param name="iLeftBtnCommand">左邊按鈕要做的指令 cancel</param>
    /// <param name="iRightBtnCommand">右邊方框要做的指令 ok</param>
    public void SetContent(bool iShowBackBtn, string iTextTitle, string iTextContent, System.Action iLeftBtnCommand, System.Action iRightBtnCommand)
    {
        // Empty texts keep both buttons' prefab labels.
        SetContentFull(iShowBackBtn, iTextTitle, iTextContent, string.Empty, string.Empty, iLeftBtnCommand, iRightBtnCommand);
    }

    //Dialog_Cancel_OK
    public void SetContentFull(bool iShowBackBtn, string iTextTitle, string iTextContent, string iLeftBtnText, string iRightBtnText, System.Action iLeftBtnCommand, System.Action iRightBtnCommand)
    {
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_Back].SetActive(iShowBackBtn);
        m_gameObjectGroup[(int)eDialogTextGroup.Txt_Tilte].GetComponent<Text>().text = iTextTitle;
        m_gameObjectGroup[(int)eDialogTextGroup.Txt_Content].GetComponent<Text>().text = iTextContent;
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_Cancel].SetActive(true);
        if (iLeftBtnText != string.Empty)
            GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Cancel].transform, "Text").GetComponent<Text>().text = iLeftBtnText;
        m_LeftBtnCommand = iLeftBtnCommand;
        m_gameObjectGroup[(int)eDialogTextGroup.Btn_OK].SetActive(true);
        if (iRightBtnText != string.Empty)
            GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_OK].transform, "Text").GetComponent<Text>().text = iRightBtnText;

        m_RightBtnCommand = iRightBtnCommand;
        // Escape runs the same action as the ok button.
        m_ESC_Call = iRightBtnCommand;
    }

    /// <summary>
    /// The callback runs before the dialog is destroyed. The back button runs no callback and just
    /// closes.
    /// </summary>
    private void OnBtnClick(bool iBtnStatus, eDialogTextGroup iEnumOnClick)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty); //放按鈕播放音效
        switch (iEnumOnClick)
        {
            case eDialogTextGroup.Btn_Back:
                break;

            case eDialogTextGroup.Btn_Confirm:
                if (m_MiddleCommand != null)
                    m_MiddleCommand();
                break;

            case eDialogTextGroup.Btn_Cancel:
                if (m_LeftBtnCommand != null)
                    m_LeftBtnCommand();
                break;

            case eDialogTextGroup.Btn_OK:
                if (m_RightBtnCommand != null)
                    m_RightBtnCommand();
                break;

            case eDialogTextGroup.ESC_CallFunction:
                if (m_ESC_Call != null)
                    m_ESC_Call();
                break;

            default:
                break;
        }
        DesrtoyUIView_MySelf();
    }

    /// <summary>
    /// 關閉該UI
    /// </summary>
    public void CloseUI()
    {
        DesrtoyUIView_MySelf();
    }
}
