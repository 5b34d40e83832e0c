/*
 * Shows a system dialog by asking UIPrefabCreatorModule for a System_JumpFrame view and filling it
 * in inside the creation callback. The overloads funnel into a one-button and a two-button core
 * method. Each core method turns the global loading overlay on before the request and off once the
 * view is filled. Only the two-button path records m_TextView and sets m_UILoading, and
 * isShowDialogTextUIViewFull_exist and CloseUI read these fields.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

public sealed class SystemDialogModule : DataModuleBase
{
    /// <summary>
    /// 紀錄自身SystemDialogUIView
    /// </summary>
    private SystemDialog_Text_UIView m_TextView;

    /// <summary>
    /// 如果UI的部分是使用Async非同步方式創造出來的話,會導致UI還在loading的狀態,此時如果用ShowSystemDialogUIView會出現在Dialog後面的問題.
    /// 因為原本會判斷m_TextView是不是有值來進行lock,但是在loading過程中View是null,所以會走到show的部分,然後如果在真正show出來之前又被其他地方call到的話
    /// 就會出現同時show的問題.還沒有想到該如何better的方式處理,所以先異常處理
    /// </summary>
    private bool m_UILoading;

    public SystemDialogModule()
    {
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// 只有確認的情況下使用
    /// </summary>
    /// <param name="iTextTitle"></param>
    /// <param name="iTextContent"></param>
    /// <param name="iCommand"></param>
    public void ShowSystemDialogUIView(string iTextTitle,string iTextContent, Action iCommand = null)
    {
        // Passes no back button and an empty button text, so the confirm text is used.
        ShowSystemDialogUIView(false, iTextTitle,iTextContent,string.Empty, iCommand);
    }

    /// <summary>
    /// 只有確認的情況下使用
    /// </summary>
    /// <param name="iShowBackBtn"></param>
    /// <param name="iTextTitle"></param>
    /// <param name="iTextContent"></param>
    /// <param name="iCommand"></param>
    public void ShowSystemDialogUIView(bool iShowBackBtn, string iTextTitle, string iTextContent, Action iCommand = null)
    {
        ShowSystemDialogUIView(iShowBackBtn, iTextTitle, iTextContent, string.Empty, iCommand);
    }

    public void ShowSystemDialogUIView(bool iShowBackBtn, string iTextTitle, string iTextContent,string iBtnText, Action iCommand = null)
    {
        // The overlay stays on from the request until the creation callback has filled the view.
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);

        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<SystemDialog_Text_UIView>("System_JumpFrame",
            iTextView =>
            {
                // The default is chosen inside the callback, when the view exists, not when the
                // call is made.
                if (string.IsNullOrEmpty(iBtnText))
                {
                    iBtnText = GameText_BeforeLoadSettings.confirm_text;
                }

                iTextView.SetContentSimple(iShowBackBtn, iTextTitle, iTextContent, iBtnText, iCommand);

                Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
            });
    }

    /// <summary>
    /// 左右兩個選項都需指定callback的情況使用
    /// </summary>
    /// <param name="iTextTitle"></param>
    /// <param name="iTextContent"></param>
    /// <param name="iLeftBtnCommand"></param>
    /// <param name="iRightBtnCommand"></param>
    public void ShowSystemDialogUIView(string iTextTitle, string iTextContent, Action iLeftBtnCommand,Action iRightBtnCommand)
    {
        // This shorthand always shows the back button and uses the default cancel and confirm
        // texts.
        ShowSystemDialogUIView(true, iTextTitle, iTextContent, string.Empty, string.Empty, iLeftBtnCommand, iRightBtnCommand);
    }

    public void ShowSystemDialogUIView(bool iShowBackBtn, string iTextTitle, string iTextContent,
        Action iLeftBtnCommand, Action iRightBtnCommand)
    {
        ShowSystemDialogUIView(iShowBackBtn, iTextTitle, iTextContent, string.Empty, string.Empty, iLeftBtnCommand, iRightBtnCommand);
    }

    public void ShowSystemDialogUIView(bool iShowBackBtn, string iTextTitle, string iTextContent,
        string iLeftBtnText,string iRightBtnText, Action iLeftBtnCommand, Action iRightBtnCommand)
    {
        Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);

        // Set before the request so the dialog counts as present during loading, before m_TextView
        // has a value.
        m_UILoading = true;

        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<SystemDialog_Text_UIView>("System_JumpFrame",
            iTextView =>
            {
                // The one-button path does not record its view, so CloseUI and the existence check
                // ignore one-button dialogs.
                m_TextView = iTextView;
                m_UILoading = false;

                if (string.IsNullOrEmpty(iLeftBtnText))
                {
                    iLeftBtnText = GameText_BeforeLoadSettings.cancel_text;
                }

                if (string.IsNullOrEmpty(iRightBtnText))
                {
                    iRightBtnText = GameText_BeforeLoadSettings.confirm_text;
                }

                iTextView.SetContentFull(iShowBackBtn, iTextTitle, iTextContent, iLeftBtnText, iRightBtnText, iLeftBtnCommand, iRightBtnCommand);

                Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
            });
    }

    /// <summary>
    /// True while a two-button view is loading or once one has been recorded.
    /// </summary>
    public bool isShowDialogTextUIViewFull_exist()
    {
        if (m_TextView != null || m_UILoading)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Works only after a two-button dialog has set m_TextView.
    /// </summary>
    public void CloseUI()
    {
        m_TextView.CloseUI();
    }
}
