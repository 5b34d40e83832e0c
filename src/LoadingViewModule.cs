/*
 * Tracks which loading overlays are showing and forwards show or hide requests to one LaowdingUI
 * view created in Awake. Each overlay kind has a boolean flag, and its toggle method returns early
 * when the flag already matches the request, so only real changes reach the view. Two counters
 * support nested callers: their overlays stay up until every Add has been matched by a Sub.
 * isGameLogicLoading folds most flags and both counters into one busy check for other modules.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System;

public sealed class LoadingViewModule : DataModuleBase
{
    public static new LoadingViewModule Ins => Singleton<LoadingViewModule>.Ins;
    // UI
    private LaowdingUI m_View; //讀取畫面

    // 是否完全讀取中
    private bool m_isLoading;

    // 是否帶空白(半透明)讀取中
    private bool m_isAlphaLoading;

    // 是否帶空白 (半透明)讀取中(共用彈跳視窗專用)
    private bool m_SystemGlobalDialog_IsAlphaLoading;

    // 是否帶空白(半透明)讀取中(共用icon專用)
    private bool m_SystemIcon_IsAlphaLoading;

    // 強制型讀取條(等待伺服器資料回傳使用)
    private bool m_IsAlphaLoading_Force;

    // 貝蒂對話專用讀取條
    private bool m_IsAlphaLoading_Betty;

    // 克拉克對話專用讀取條
    private bool m_IsAlphaLoading_Clark;

    // 次數式讀取圈圈的計數
    private int m_loadingCount;

    // Tip 次數式讀取圈圈的計數
    private int m_Tip_loadingCount;

    /// <summary>
    /// The view is created through a callback, so m_View stays null until that callback runs, and
    /// any toggle that reaches the view before then would fail. InitComplete_OutCallBack is raised
    /// only after m_View is set, which signals that the module is usable.
    /// </summary>
    private void Awake()
    {
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<LaowdingUI>("LoadingPage_Main", delegate(LaowdingUI iloadingView)
        {
            m_View = iloadingView;
            if (InitComplete_OutCallBack != null)
            {
                InitComplete_OutCallBack();
            }
        });
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }


    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    public bool isLoading
    {
        get { return m_isLoading; }
    }

    //  直接讀取 (根背景透明度)
    public void Loading(bool iShow = true, bool iIsAllBalck = false)
    {
        // Loading and TipLoading share m_isLoading. After either one shows an overlay, a show
        // request from the other is ignored. A hide from either one calls its own view method even
        // when the other one did the showing.
        Debug.Log("呼叫Loading：" + iShow + (iIsAllBalck ? "(背景全黑)" : string.Empty));
        // 如果已在目前的狀態，就不做呼叫UI
        if (m_isLoading == iShow)
        {
            return;
        }
        m_isLoading = iShow;
        m_View.Loading(iShow, iIsAllBalck); // 全透明
    }

    // Tip 讀取 (背景一定是黑色)
    public void TipLoading(bool iShow = true, int iCondition = -1)
    {
        Debug.Log("呼叫TipLoading：" + iShow + "  背景一定全黑");
        // 如果已在目前的狀態，就不做呼叫UI
        if (m_isLoading == iShow)
        {
            Debug.Log("呼叫TipLoading-->無效，已經是Loading狀態");
            return;
        }
        m_isLoading = iShow;
        m_View.TipLoading(iShow, iCondition);   // 背景一定是黑色，並有Tip提示
    }

    public bool isAlphaLoading
    {
        get { return m_isAlphaLoading; }
    }

    public void AlphaLoading(bool iShow = true)
    {
        Debug.Log("呼叫AlphaLoading：" + iShow);

        // 如果已在目前的狀態，就不做呼叫UI
        if (m_isAlphaLoading == iShow)
        {
            return;
        }
        m_isAlphaLoading = iShow;
        m_View.AlphaLoading(iShow);
    }

    //切換頁面時都要強制關閉
    public void CloseCountedLoading()
    {
        // Hides the counted overlay but leaves m_loadingCount untouched. isGameLogicLoading can
        // therefore still report busy, and the next LoadingCount_Add shows the overlay again.
        m_View.CountedLoading(false);
    }

    public bool isSystemGlobalDialog_AlphaLoading
    {
        get { return m_SystemGlobalDialog_IsAlphaLoading; }
    }

    /// <summary>
    /// Global dialog loading(共用彈跳窗專用)
    /// </summary>
    /// <param name="iShow">If set to <c>true</c> i show.</param>
    public void SystemGlobalDialogAlphaLoading(bool iShow)
    {
        Debug.Log("呼叫GlobalDialogLoading(共用彈跳窗專用)：" + iShow);

        // 如果已在目前的狀態，就不做呼叫UI
        if (m_SystemGlobalDialog_IsAlphaLoading == iShow)
        {
            return;
        }
        m_SystemGlobalDialog_IsAlphaLoading = iShow;
        m_View.SystemGlobalDialogAlphaLoading(iShow);
    }


    public bool isSystemIcon_AlphaLoading
    {
        get { return m_SystemIcon_IsAlphaLoading; }
    }

    public void SystemIcon_AlphaLoading(bool iShow)
    {
        // 如果已在目前的狀態，就不做呼叫UI
        if (m_SystemIcon_IsAlphaLoading == iShow)
        {
            return;
        }

        m_SystemIcon_IsAlphaLoading = iShow;
        m_View.SystemIcon_AlphaLoading(iShow);
    }

    public bool is_AlphaLoading_Force
    {
        get { return m_IsAlphaLoading_Force; }
    }

    public void AlphaLoading_Force(bool iShow)
    {
        Debug.Log("呼叫Force AlphaLoading：" + iShow);
        // 如果已在目前的狀態，就不做呼叫UI
        if (m_IsAlphaLoading_Force == iShow)
        {
            return;
        }
        m_IsAlphaLoading_Force = iShow;

        m_View.AlphaLoading_Force(iShow);
    }

    public bool is_AlphaLoading_Betty
    {
        get { return m_IsAlphaLoading_Betty; }
    }

    public void AlphaLoading_Betty(bool iShow)
    {
        Debug.Log("呼叫Betty AlphaLoading：" + iShow);
        // 如果已在目前的狀態，就不做呼叫UI
        if (m_IsAlphaLoading_Betty == iShow)
        {
            return;
        }
        m_IsAlphaLoading_Betty = iShow;

        m_View.AlphaLoading_Betty(iShow);
    }

    public void AlphaLoading_Bravelix(bool iShow)
    {
        Debug.Log("呼叫Gary AlphaLoading：" + iShow);
        // Unlike the other toggles, this one keeps no flag and has no early return, so every call
        // reaches the view, and it is not part of isGameLogicLoading.
        m_View.AlphaLoading_Bravelix(iShow);
    }

    public bool is_AlphaLoading_Clark
    {
        get { return m_IsAlphaLoading_Clark; }
    }

    public void AlphaLoading_Clark(bool iShow)
    {
        Debug.Log("呼叫Clark AlphaLoading：" + iShow);
        // 如果已在目前的狀態，就不做呼叫UI
        if (m_IsAlphaLoading_Clark == iShow)
        {
            return;
        }
        m_IsAlphaLoading_Clark = iShow;
        m_View.AlphaLoading_Force(iShow);
    }

    /// <summary>
    /// True while any tracked overlay or counter is active; the system-icon overlay and the Bravelix
    /// overlay are not part of this check.
    /// </summary>
    public bool isGameLogicLoading
    {
        get
        {
            if (!isLoading &&
                !isSystemGlobalDialog_AlphaLoading &&
                !isAlphaLoading &&
                !is_AlphaLoading_Force &&
                !is_AlphaLoading_Clark &&
                !is_AlphaLoading_Betty &&
                m_loadingCount <= 0 && 
                m_Tip_loadingCount <= 0)
            {
                return false;
            }
            return true;
        }
    }

    public void LoadingCount_Add()
    {
        Debug.Log("[Loading] Add  Loading count，現在數值：" + m_loadingCount);
        // The view is told to show on every Add while the count is at least 1, not only on the
        // first. The log above prints the value before the increment.
        m_loadingCount++;
        if (m_loadingCount >= 1)
        {
            m_View.CountedLoading(true);
        }
        if (m_loadingCount <= 0)
        {
            Debug.LogError("加上Loading count 之後，數值依然 <= 0，現在數值：" + m_loadingCount);
        }
    }

    public void LoadingCount_Sub()
    {
        m_loadingCount--;
        Debug.Log("[Loading] Sub  Loading count，現在數值：" + m_loadingCount);
        // Hides only on the exact step to 0. For example, Add, Add gives 2; Sub gives 1 and the
        // overlay stays; Sub gives 0 and it hides. An extra Sub goes to -1 and logs an error, and
        // the next Add returns the count to 0 without showing the overlay.
        if (m_loadingCount == 0)
        {
            m_View.CountedLoading(false);
        }
        if (m_loadingCount < 0)
        {
            Debug.LogError("Loading count 已經被扣到變成負的，現在數值：" + m_loadingCount);
        }
    }

    public void Tip_LoadingCount_Add (int iCondition = -1)
    {
        m_Tip_loadingCount++;
        Debug.Log("[Loading] Add  Tip Loading count，現在數值：" + m_Tip_loadingCount);
        // Unlike LoadingCount_Add, only the step from 0 to 1 shows the view, so an iCondition from
        // a later nested call is not passed on.
        if (m_Tip_loadingCount == 1)
        {
            m_View.Counted_TipLoading(true, iCondition);
        }
        if (m_Tip_loadingCount <= 0)
        {
            Debug.LogError("加上Tip Loading count 之後，數值依然 <= 0，現在數值：" + m_Tip_loadingCount);
        }
    }

    public void Tip_LoadingCount_Sub()
    {
        m_Tip_loadingCount--;
        Debug.Log("[Loading] Sub  Tip Loading count，現在數值：" + m_Tip_loadingCount);
        // Hides on the step to 0, passing condition -1. A count that went negative must climb back
        // past 0 to 1 before the view is shown again.
        if (m_Tip_loadingCount == 0)
        {
            m_View.Counted_TipLoading(false, -1);
        }
        if (m_Tip_loadingCount < 0)
        {
            Debug.LogError("Tip Loading count 已經被扣到變成負的，現在數值：" + m_Tip_loadingCount);
        }
    }
}
