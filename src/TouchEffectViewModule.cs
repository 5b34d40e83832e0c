/*
 * Creates the TouchEffectManager UI in Awake and reports module initialization from the creation
 * callback, so readiness waits until that UI exists.
 */
using UnityEngine;

/// <summary>
/// ☆--建立點擊特效管理UI，建立完成後通知模組初始化結束
/// </summary>
public class TouchEffectViewModule : DataModuleBase
{
    void Awake()
    {
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<TouchEffectManager>("TouchEffectManager", (TouchEffectManager iloadingView) =>
        {
            if (InitComplete_OutCallBack != null)
            {
                InitComplete_OutCallBack();
            }
        });
       
    }

    /// <summary>
    /// Messages and restart preparation are ignored, and the restart callback is never invoked.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects)
    {

    }


    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {

    }
}
