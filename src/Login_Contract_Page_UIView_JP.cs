/*
 * Shows a notice panel whose OK button runs the Action passed as the first creation argument and
 * then closes the view.
 */
using System;
using UnityEngine;

public class Login_Contract_Page_UIView_JP : MainUIBase
{
    private Action m_actionUiEnd;

    public override void OnCreateUISend(params object[] iObjects)
    {
        m_actionUiEnd = (Action)iObjects[0];
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {

    }

    public override void OnEscKeyCalled()
    {

    }

    public override void OnUIMessage(params object[] iObject)
    {

    }

    public override void OnDirectlyCloseThisUI()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    private void Start()
    {
        // The callback runs before the view destroys itself; OnCreateUISend must have supplied it,
        // or the click throws.
        GetGO("Btn_Ok").AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
        {
            m_actionUiEnd();
            DesrtoyUIView_MySelf();
        };

        UIInitEnd();
    }
}
