/*
 * Shows the alliance activity log in a recycled vertical scroll list. Awake turns "Members_Mask"
 * into a LoopVerticalScrollRect that uses "content_copy_log" as its cell template and
 * OnUpdateElement_Log as its fill callback. It also stores two row heights derived from the
 * template in Element_Log. OnSettingLayout asks the lobby for entries only while the lobby reports
 * the log as stale. Its callback stores the list, sets totalCount and refills the cells, and each
 * cell then shows either a date row or a message row.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 聯盟大廳動態資訊的底層資料處理
/// </summary>
public class Alliance_SubUI_Lobby_Log : SubUIBase
{
    /// <summary>
    /// 顯示狀態的物件
    /// </summary>
    GameObject[] m_layout_MainGOs;

    UnityEngine.UI.LoopVerticalScrollRect m_loop_logList;//聯盟動態清單

    List<AllianceNetWorkModule.LogDetl> m_list_logDetl = null;//聯盟動態資料

    #region 取得元件
    GameObject Layout(eMain ieLayout) { return m_layout_MainGOs[(int)ieLayout]; }

    #endregion 取得元件

    #region Unity 生命週期
    void Awake()
    {
        m_layout_MainGOs = GetGOs(new string[] { "Members_Mask",   // 顯示聯盟動態的信箱
                                                 "content_copy_log" }); // 聯盟動態列表的資料單元

        m_loop_logList = Layout(eMain.Scroll_LogLanrerel).AddComponent<UnityEngine.UI.LoopVerticalScrollRect>()
                                                   .InitLoopScrollRect(Layout(eMain.Elmt_Log),
                                                                       OnUpdateElement_Log);
        // The template is hidden so only filled cells show; Element_Log.OnSettingLayout
        // reactivates each cell it fills.
        Layout(eMain.Elmt_Log).SetActive(false);

        #region 設置動態資料單元
        // OnUpdateElement_Log fetches Element_Log from every cell, so the template must carry it.
        Layout(eMain.Elmt_Log).AddComponent<Element_Log>();
        UnityEngine.UI.LayoutElement iLayoutElement = Layout(eMain.Elmt_Log).GetComponent<UnityEngine.UI.LayoutElement>();
        // Date rows get the template height plus 9 and message rows the template height; for
        // example, a template height of 40 gives 49 for dates and 40 for messages.
        Element_Log.SetHeight(iLayoutElement.preferredHeight + 9, iLayoutElement.preferredHeight);
        #endregion
    }
    #endregion Unity 生命週期
    
    #region OnUpdateAction更新
    void OnUpdateElement_Log(Transform iElementTrans, int iIdx)
    {
        // The index comes from the scroll list, so it stays within totalCount set from
        // m_list_logDetl.Count.
        iElementTrans.GetComponent<Element_Log>().OnSettingLayout(m_list_logDetl[iIdx]);
    }
    #endregion OnUpdateAction更新

    #region 初始設置
    public void OnSettingLayout(Alliance_SubUI_Lobby iLobbySubUI)
    {
        if (iLobbySubUI.IsNeedUpdateLog())
        {
            // The stale flag is cleared before the request, so further calls send nothing until
            // the lobby marks the log stale again.
            iLobbySubUI.SetNotUpdateLog();

            iLobbySubUI.Require_Log((List<AllianceNetWorkModule.LogDetl> ilzt_LogDetl) =>
            {
                m_list_logDetl = ilzt_LogDetl;

                // totalCount is set before RefillCells, so the list asks only for indices below
                // the entry count.
                m_loop_logList.totalCount = m_list_logDetl.Count;
                m_loop_logList.RefillCells();
            });
        }
    }
    #endregion 初始設置

    #region Enum列舉
    private enum eMain
    {
        Scroll_LogLanrerel,      // 聯盟動態列表
        Elmt_Log,           // 聯盟動態的資料單元
    }
    #endregion

    public class Element_Log : SubUIBase
    {
        /// <summary>
        /// 日期類型動態物件
        /// </summary>
        GameObject m_dateLogGO;
        
        GameObject m_dateLog_TxtGO;

        
        /// <summary>
        /// 訊息類型動態物件
        /// </summary>
        GameObject m_msgLogGO;

        GameObject m_msgLog_TxtGO;

        /// <summary>
        /// Shared by every cell and set once through SetHeight from the owner's Awake; until then
        /// both heights are 0.
        /// </summary>
        static float m_stc_dateLogHight, m_stc_msgLogHight;

        #region Unity 生命週期
        void Awake()
        {
            m_dateLogGO = transform.Find("Date").gameObject;
            // Indices follow this name order: 0 date row, 1 message row, 2 date text, 3 message
            // text.
            GameObject[] iGOs = GetGOs(new string[] { "Date", "Log", 
                                                      "Text_Date", "Text_Log"});
            m_dateLogGO = iGOs[0];
            m_msgLogGO = iGOs[1];

            m_dateLog_TxtGO = iGOs[2];
            m_msgLog_TxtGO = iGOs[3];

            // Both rows start hidden, and a cell shows nothing until an entry is assigned.
            m_dateLogGO.SetActive(false);
            m_msgLogGO.SetActive(false);
        }
        #endregion
        
        #region 初始設置
        /// <summary>
        /// 設置動態資料
        /// </summary>
        public void OnSettingLayout(AllianceNetWorkModule.LogDetl iLogDetl)
        {
            gameObject.SetActive(true);
            // Exactly one of the two rows is visible, chosen by IsDateLog.
            m_dateLogGO.SetActive(iLogDetl.IsDateLog());    // 日期文字
            m_msgLogGO.SetActive(!iLogDetl.IsDateLog());    // 訊息文字

            if (iLogDetl.IsDateLog()) // 如果是發表訊息的日期
            {
                ExtendFunction.SetText(m_dateLog_TxtGO, iLogDetl.LogDate);

                // The height is reset for every entry because a recycled cell may switch between
                // date and message rows.
                GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight = m_stc_dateLogHight;
            }
            else
            {
                ExtendFunction.SetText(m_msgLog_TxtGO, iLogDetl.ToString());
                
                GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight = m_stc_msgLogHight;
            }
        }

        /// <summary>
        /// 設置聯盟動態最適當的高度
        /// </summary>
        public static void SetHeight(float iDateLogHeight, float iMsgLogHeight)
        {
            m_stc_dateLogHight = iDateLogHeight;
            m_stc_msgLogHight = iMsgLogHeight;
        }
        #endregion
    }
}
