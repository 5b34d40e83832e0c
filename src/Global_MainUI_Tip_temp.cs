/*
 * Shows a tooltip with a title, a description and a copy of an icon at a given position, and stays
 * hidden until SetData runs. UI messages either do nothing (AutohideInfo) or close the tooltip
 * (HideInfo). Esc closes it after the dismiss transition finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Global_MainUI_Tip_temp : MainUIBase
{

    GameObject m_obj;
    GameObject m_iconRoot;
    Text m_text_title;
    Text m_txt_describe;
    public float Tip_width;
    public float Tip_heigh;

    public override void OnCreateUISend(params object[] iObject)
    {

    }

    public override void OnEscKeyCalled()
    {
        OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
        });
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
        // The first argument must be an eGlobalTip; any other type makes this cast throw.
        eGlobalTip _eGlobalTip = (eGlobalTip)iObject[0];
        switch (_eGlobalTip)
        {
            case eGlobalTip.AutohideInfo:
                //若呼叫需顯示Tip則必須提供Name Des obj vector3
                break;
            case eGlobalTip.HideInfo:
                DesrtoyUIView_MySelf();
                break;
        }
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
    }

    void Awake()
    {
        m_obj = GetGO("Tip_animation");
        m_iconRoot = GetGO("icon_root");
        m_text_title = GetGO("NameText").GetComponent<Text>();
        m_txt_describe = GetGO("TipText").GetComponent<Text>();

        // Stays hidden until SetData fills it and places it.
        m_obj.SetActive(false);
    }

    void Start()
    {
        UIInitEnd();
    }
    public void SetData(string iname, string ides, GameObject iIcon, Vector3 iPosition)
    {
        m_text_title.text = iname;
        m_txt_describe.text = ides;
        // Adds a clone, so the caller's icon object is left where it was.
        Utility.AddChild(Instantiate(iIcon), m_iconRoot, false);
        Vector3 _iPosition = iPosition;
        // x and y are taken as local coordinates, while z keeps the current world z of the tip
        // object.
        m_obj.transform.localPosition = new Vector3(_iPosition.x, _iPosition.y, m_obj.transform.position.z);
        m_obj.SetActive(true);
    }
}
