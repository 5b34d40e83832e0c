/*
 * A demo page for icons. Confirm closes the page through OnEscKeyCalled, and Clear destroys every
 * child of icon_content. AddIcon wraps a given object in a fresh clone of a template and appends
 * it to the content area. The other overrides do nothing.
 */
using System;
using UnityEngine;

/// <summary>
/// ICON展示頁
/// </summary>
public class IconDemo_UIView : MainUIBase
{
    /// <summary>
    /// 建立介面時相關事件
    /// </summary>
    /// <param name="iObject">[0]=kind of click,[1]...不定</param>
    public override void OnCreateUISend(params object[] iObject)
    {
    }

    /// <summary>
    /// 推疊關閉介面功能鍵的動作(例如ESC)
    /// </summary>
    public override void OnEscKeyCalled()
    {
        DesrtoyUIView_MySelf();
    }

    public override void OnDirectlyCloseThisUI()
    {
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// 接收來自UIManager的廣播
    /// </summary>
    /// <param name="iObject">自動的廣播,會先讀取[0],古定為string</param>
    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
    }

    // Use this for initialization
    void Start()
    {
        GetGO("Btn_confirm").AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        // Unity's Destroy is deferred to the end of the frame, so destroying children while
        // iterating the transform does not change the loop.
        GetGO("Btn_clear").AddComponent<BtnClickEvent>().OnBtnClickCall = () => {
            var iTransContent = GetGO("icon_content").transform;
            foreach (Transform item in iTransContent)
            {
                GameObject.Destroy(item.gameObject);
            }
        };

        // Called after both button handlers are bound.
        UIInitEnd();
    }

    public void AddIcon(GameObject iGo)
    {
        // The template is cloned rather than used directly, so it stays unchanged for the next
        // call.
        GameObject iNewGo = GameObject.Instantiate<GameObject>(GetGO("icon_content_copy").gameObject);
        Utility.AddChild(iGo, iNewGo);
        Utility.AddChild(iNewGo, GetGO("icon_content").gameObject);
    }
}
