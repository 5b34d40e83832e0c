/*
 * Shows a short text hint in the Global_MainUI_Simple_Hint_New view. The view is created on first
 * use and cached for later calls, and Start reports init completion when InitComplete_OutCallBack
 * is set.
 */
using System;
using UnityEngine;
using Object = System.Object;

public sealed class HintViewModule : DataModuleBase
{
    private Global_MainUI_Simple_Hint_New m_Global_MainUI_Simple_Hint;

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

    public void ShowText(string iText)
    {
        // The field is assigned only in the creation callback, and the first text is shown there
        // once the view arrives.
        if (m_Global_MainUI_Simple_Hint == null)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_MainUI_Simple_Hint_New>(
                "Global_MainUI_Simple_Hint_New",
                (iGlobal_MainUI_Simple_Hint) =>
                {
                    m_Global_MainUI_Simple_Hint = iGlobal_MainUI_Simple_Hint;
                    m_Global_MainUI_Simple_Hint.ShowText(iText);
                }
            );
        }
        else
        {
            // Later calls pass the text straight to the cached view.
            m_Global_MainUI_Simple_Hint.ShowText(iText);
        }
    }
}
