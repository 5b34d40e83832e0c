/*
 * Shows a long-press tip with a title and a two-line body (amount, then description) near the
 * touched object. SetData or SetDataForCurrency fills the texts and starts a coroutine. The
 * coroutine waits one frame, moves the tip onto the touched object, puts it above or below, and
 * clamps it horizontally. The currency variant also turns on a "Press" area that closes the tip.
 * Esc closes through OnUIDismiss before destroying the tip; a direct close destroys the GameObject
 * at once, and a CloseTip message also destroys the tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Global_MainUI_LongPress_Tip_Item : MainUIBase
{
    private GameObject m_obj;
    private GameObject m_iconRoot;
    private Text m_text_title;
    private Text m_txt_describe;


    public float Tip_width;
    public float Tip_heigh;
    #region 覆寫方法
    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {
        OnUIDismiss(() => { DesrtoyUIView_MySelf(); });
    }

    public override void OnDirectlyCloseThisUI()
    {
        GameObject.Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
        // The first argument must be an eGlobalTip; values other than CloseTip are ignored.
        eGlobalTip _eGtip = (eGlobalTip)iObject[0];

        switch (_eGtip)
        {
            case eGlobalTip.CloseTip:
                {
                    DesrtoyUIView_MySelf();
                }
                break;
        }
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {

    }
    #endregion

    private void Awake()
    {
        m_obj = GetGO("Tip");
        m_text_title = GetGO("Item_name").GetComponent<Text>();
        m_txt_describe = GetGO("Item_content").GetComponent<Text>();

        // The tip is active from Awake on, before it has been placed.
        m_obj.SetActive(true);
    }


    private void Start()
    {
        UIInitEnd();
    }

    public void SetDataForCurrency(string iname, string inum, string ides, GameObject iTouchedGameObj)
    {
        m_text_title.text = iname;
        // For example, inum "x5" and ides "Gold" give the body "x5" and "Gold" on two lines.
        string basic = inum + "\n" + ides;
        m_txt_describe.text = basic;

        // Only the currency tip gets a tap area, and tapping it closes the tip through
        // OnEscKeyCalled.
        GameObject _press = GetGO("Press");
        _press.SetActive(true);
        _press.AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;//關閉

        StartCoroutine(WaittingForTipReFresh(iTouchedGameObj));
    }
    public void SetData(string iname, string inum, string ides, GameObject iTouchedGameObj)
    {

        m_text_title.text = iname;
        string basic = inum + "\n" + ides;
        m_txt_describe.text = basic;

        StartCoroutine(WaittingForTipReFresh(iTouchedGameObj));

    }

    IEnumerator WaittingForTipReFresh(GameObject iTouchedGameObj)
    {
        // Waits one frame before reading RectTransform positions and sizes.
        yield return null;

        #region//toolTip 彈跳位置
        /* =========================
		 * 請注意
		 * 此參考 Anchor Position 僅適用 Scale Size  --> 皆在 1.0 倍情況下比較
		 * 且當  
		 * => Pivot 設為 (0, 0) 
		 * => Canvas (Resution 1280x720) 
		 * 時尤為好用。
		 * ========================= */

       m_obj.transform.position = iTouchedGameObj.transform.position;
		// Writing the Vector2 back through localPosition sets z to 0 while keeping x and y.
		Vector2 _newPosition = m_obj.transform.localPosition; 
		m_obj.transform.localPosition = _newPosition;

		float _touchedObj_Height_Half = iTouchedGameObj.GetComponent<RectTransform>().sizeDelta.y / 2; 
		float _tipObj_Height_Half = m_obj.GetComponent<RectTransform>().sizeDelta.y / 2;           
		Vector2 _tipOrgUI_PosV2 = m_obj.GetComponent<RectTransform>().anchoredPosition; 


		int _sign = 1; // 往上 
		// If placing the tip above would cross this limit, it goes below instead. For example,
		// with half heights 50 and 40: y = -200 gives -110, which is not above -40, so the tip
		// moves up to -110. y = -100 gives -10, which is above -40, so the tip moves down to -190.
		if(_tipOrgUI_PosV2.y + (_touchedObj_Height_Half + _tipObj_Height_Half) > -_tipObj_Height_Half ) // 會超出導致被 icon 遮蔽
		{
			_sign = -1; // 往下   
		}
		m_obj.GetComponent<RectTransform>().anchoredPosition = new Vector2( _tipOrgUI_PosV2.x, _tipOrgUI_PosV2.y + ( (_touchedObj_Height_Half + _tipObj_Height_Half) * _sign) );

		//處理左右邊界
        //檢查
        _tipOrgUI_PosV2 = m_obj.GetComponent<RectTransform>().anchoredPosition;
		float _tipObj_width_Half = m_obj.GetComponent<RectTransform>().sizeDelta.x / 2; 
		// Keeps the tip's centre at least half its width from each side. For example, with a half
		// width of 150 and x = 100, x becomes 150.
		if(_tipOrgUI_PosV2.x < _tipObj_width_Half)   //超出左邊界
		{
			m_obj.GetComponent<RectTransform>().anchoredPosition = new Vector2( _tipObj_width_Half, _tipOrgUI_PosV2.y );
		}
		else if(_tipOrgUI_PosV2.x > RPS_Const.defaulResolution.x - _tipObj_width_Half )  //超出右邊界
        {
			// The right bound is RPS_Const.defaulResolution.x minus half the tip's width.
			m_obj.GetComponent<RectTransform>().anchoredPosition = new Vector2( RPS_Const.defaulResolution.x - _tipObj_width_Half, _tipOrgUI_PosV2.y );
		}
        #endregion
        m_obj.SetActive(true);
    }
}
