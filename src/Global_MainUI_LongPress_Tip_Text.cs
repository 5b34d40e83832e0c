/**********************************************
 * class Global_MainUI_LongPress_Text
 * 
 *  按物件時，和該物件相絹的文字訊息及裝飾
 *********************************************/
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Global_MainUI_LongPress_Tip_Text : MainUIBase
{
    //=========================================================================
    // member definition area
    //=========================================================================
    private GameObject m_obj;
    private GameObject m_iconRoot;
    private Text m_text_title;
    private Text m_txt_describe;
    public float Tip_width;
    public float Tip_heigh;
    
    //=========================================================================
    // static event area
    //=========================================================================

    //=========================================================================
    // member function area
    //=========================================================================
    /**********************************************
     * public
     *********************************************/
    #region public logic function

    public override void OnCreateUISend(params object[] iObject) { }

   
    public override void OnEscKeyCalled()
    {
        // The view is destroyed only in the dismiss callback, after OnUIDismiss has run.
        OnUIDismiss(() => { DesrtoyUIView_MySelf(); });
    }
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }
    public override void OnUIMessage(params object[] iObject)
    {
        // The first argument must be an eGlobalTip. Only LongPressDownRelease is handled: it
        // destroys the tip when the press is released. Other values are ignored.
        switch ((eGlobalTip)iObject[0])
        {
            case eGlobalTip.LongPressDownRelease:
                DesrtoyUIView_MySelf();
                break;
        }
    }
    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject) { }
    #endregion

    /**********************************************
     * private
     *********************************************/
    #region PrivateFunction


    private void Awake()
    {
        m_obj = GetGO("Tip");
        m_text_title = GetGO("Item_name").GetComponent<Text>();
        m_txt_describe = GetGO("Item_content").GetComponent<Text>();
        GetGO("Item_content").GetComponent<TextWidthHeightFit>().Height_Space = 10f;
        m_obj.SetActive(true);
    }
    private void Start()
    {
        UIInitEnd();
    }
    #endregion
    #region Public Function

    /// <summary>
    /// Shows a tip with no title: the title is cleared and hidden. The content is wrapped at 300
    /// using the description font, and positioning is put off by one frame.
    /// </summary>
    public void SetDataForTextOnlyTip(string iContent, GameObject iTouchedGameObj)
    {
        m_text_title.text = string.Empty;
        m_text_title.gameObject.SetActive(false);

        int _textWPixel = 0;
        string _s = iContent.GetAutoNewLineString(300f, m_txt_describe.font ,out _textWPixel);
        m_txt_describe.text = _s;
        // Placement runs in a coroutine, one frame later, so the sizes it reads are taken after
        // this frame's updates.
        StartCoroutine(WaittingForTipReFresh(iTouchedGameObj));
    }
    #endregion

    /// <summary>
    /// Places the tip at the touched object's world position and sets local z to 0. It then moves
    /// the tip vertically by the sum of both half-heights so the two edges meet, and keeps it
    /// within the horizontal bounds.
    /// </summary>
    private IEnumerator WaittingForTipReFresh(GameObject iTouchedGameObj)
    {
        yield return null;
        m_obj.transform.position = iTouchedGameObj.transform.position;
        m_obj.transform.localPosition = new UnityEngine.Vector3(m_obj.transform.localPosition.x, m_obj.transform.localPosition.y, 0);
        // 超出上方屏幕時，改顯示在下方
        float _touchedObj_Height_Half = iTouchedGameObj.GetComponent<RectTransform>().sizeDelta.y / 2;
        float _tipObj_Height_Half = m_obj.GetComponent<RectTransform>().sizeDelta.y / 2;
        Vector2 _tipOrgUI_PosV2 = m_obj.GetComponent<RectTransform>().anchoredPosition;
        int _sign = 1;
        // The tip flips below the object when its top edge would pass anchored y 0. Take a tip
        // half-height of 50 and an object half-height of 40. At y -200, -110 is not above -50, so
        // the tip sits at -110. At y -100, -10 is above -50, so it moves to -190.
        if (_tipOrgUI_PosV2.y + (_touchedObj_Height_Half + _tipObj_Height_Half) > (-_tipObj_Height_Half))
        {
            _sign = -1;
        }
        m_obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(_tipOrgUI_PosV2.x, _tipOrgUI_PosV2.y + (_touchedObj_Height_Half + _tipObj_Height_Half) * _sign);
        // 超出左右屏幕時
        _tipOrgUI_PosV2 = m_obj.GetComponent<RectTransform>().anchoredPosition;
        float _tipObj_width_Half = m_obj.GetComponent<RectTransform>().sizeDelta.x / 2;
        // Clamps the centre between half the tip width and defaulResolution.x minus that half.
        // With a width of 200, x 30 becomes 100. With a resolution width of 1280, x 1250 becomes
        // 1180.
        if (_tipOrgUI_PosV2.x < _tipObj_width_Half)
        {
            m_obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(_tipObj_width_Half, _tipOrgUI_PosV2.y);
        }
        else if (_tipOrgUI_PosV2.x > (RPS_Const.defaulResolution.x - _tipObj_width_Half))
        {
            m_obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(RPS_Const.defaulResolution.x - _tipObj_width_Half, _tipOrgUI_PosV2.y);
        }
        m_obj.SetActive(true);
    }
}
