/*
 * Fetches the astrolabe list from the server, stores it in AstrolabeModule, and then signals the
 * caller. Awake caches the network, loading-view, dialog and astrolabe singletons, so it must run
 * before RequestAstrolabeList or any dialog helper uses those fields. The dialog helpers build
 * one-button system dialogs whose title and body both come from SettingsModule game text.
 */
using UnityEngine;
using com.teldatia.game.protobuf;


public class AstrolabeNetModule : DataModuleBase
{
 
    NetWorkModule m_net;
    LoadingViewModule m_loadView;
    GlobalUIModule m_dialogue;
    AstrolabeModule m_astrolabeM;
    public override void OnDataModuleMessage(params object[] iObjects)
    {
        // 在Derived()之後接受DataModule指令時執行
    }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
        // 執行遊戲重置時需要的事項
    }
    #region 對話系統
    /// <summary>
    /// 系統對話抬頭
    /// </summary>
    /// <returns></returns>
    string SystemTitle()
    {
        return DialogTxt(eGameText.DialogSentence.title_system);
    }
    /// <summary>
    /// 顯示中文
    /// </summary>
    /// <param name="iDialog"></param>
    /// <returns></returns>
    string DialogTxt(eGameText.DialogSentence iDialog)
    {
        return Singleton<SettingsModule>.Ins.GetGameText(iDialog);
    }
    /// <summary>
    /// 顯示系統對話
    /// </summary>
    /// <param name="iDialog_Content"></param>
    void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content)
    {
        // Passes a null callback, so pressing OK only closes the dialog.
        m_dialogue.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(iDialog_Content), null);
    }
    /// <summary>
    /// 正常結束
    /// </summary>
    void ShowSystemOnDeadline()
    {
        // Uses the same dialog path as ShowSystemDialogView, but with a fixed activity-closed
        // sentence.
        m_dialogue.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(eGameText.DialogSentence.message_activity_close_backhome), null);
    }
    #endregion
    private void Awake()
    {
        m_net = Singleton<NetWorkModule>.Ins;
        m_loadView = Singleton<LoadingViewModule>.Ins;
        m_dialogue = Singleton<GlobalUIModule>.Ins;
        m_astrolabeM = Singleton<AstrolabeModule>.Ins;
    }

    #region 發送封包
    /// <summary>
    /// 發送封包
    /// </summary>
    /// <param name="iPacket">封包</param>
    /// <param name="iCallBackResponse">回應事件</param>
    /// <param name="iIsUseVirtualPacket">是否使用假封包 : 若不使用則預設會啟動LoadingView動畫(封包結束後關閉)</param>
    void SendPacket<T>(T iPacket, System.Action<RootPacket> iCallBackResponse, bool iIsUseVirtualPacket = true)
    {
        // The lambda only forwards the response unchanged, and iIsUseVirtualPacket is handed
        // straight to NetWorkModule.
        m_net.SendPacket(iPacket, (RootPacket iResRootPacket) =>
        {
            iCallBackResponse(iResRootPacket);
        }, iIsUseVirtualPacket);
    }
    #endregion

    #region === 明時學校 ===

    public void RequestAstrolabeList(System.Action iResCallback)
    {
        // The list is stored before iResCallback runs, so the callback sees the server's list in
        // AstrolabeModule.
        SendPacket(new AstrolabePacket(), (RootPacket iResRoot) =>
        {
            m_astrolabeM.SetAstrolabeListFromSever(iResRoot.AstrolabeRes);
            iResCallback();

        }, true);
    }

    #endregion
}
