/*
 * Static background view that signals UIInitEnd on Start and destroys itself on the first UI
 * message it receives, whatever that message contains.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Login_Main_BG_UIView : MainUIBase
{

    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {

    }

    public override void OnEscKeyCalled()
    {

    }

    public override void OnUIMessage(params object[] iObject)
    {
        OnDirectlyCloseThisUI();
    }

    public override void OnDirectlyCloseThisUI()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    private void Start()
    {
        UIInitEnd();
    }
}
