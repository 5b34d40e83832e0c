/*
 * Shows a battle power change hint. It plays a sound effect and creates the Global_BattlePower
 * view on first use, then caches the view and reuses it. Start reports init completion through
 * InitComplete_OutCallBack when that callback is set.
 */
using System;
using UnityEngine;
using Object = System.Object;

public sealed class HintForceViewModule : DataModuleBase
{
    private Global_BattlePower_uiView m_Global_MainUI_Simple_Hint;

    // Start is called before the first frame update
    void Start()
    {
        if (InitComplete_OutCallBack != null)
        {
            InitComplete_OutCallBack();
        }
    }

    public override void OnDataModuleMessage(params Object[] iObjects)
    {

    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {

    }

    public void ShowFightingForce(int iBeforeForce, int iAfterForce)
    {
        // Equal values play no sound and show no view.
        if (iBeforeForce == iAfterForce)
        {
            return;
        }

        //播放數值異動的音效
        Singleton<SoundModule>.Ins.PlaySE("43_Champion_Bpup", string.Empty);
        // The field is set only inside the creation callback, so the values are shown once the
        // created view is handed back.
        if (m_Global_MainUI_Simple_Hint == null)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_BattlePower_uiView>(
                "Global_BattlePower",
                (iGlobal_MainUI_Simple_Hint) =>
                {
                    m_Global_MainUI_Simple_Hint = iGlobal_MainUI_Simple_Hint;
                    m_Global_MainUI_Simple_Hint.ShowFightingForce(iBeforeForce,iAfterForce);
                }
            );
        }
        else
        {
            // Later calls reuse the cached view and make no new one.
            m_Global_MainUI_Simple_Hint.ShowFightingForce(iBeforeForce, iAfterForce);
        }
    }
}
