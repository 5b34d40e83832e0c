/*
 * Builds a Unity gem-compose panel and its nested sub-panels. Each panel's Awake looks up named
 * child GameObjects into an array, and a nested eMain enum indexes that array. Awake also wires up
 * buttons and initial visibility, and Start fills in the display texts. The main panel sets up a
 * looping vertical scroll list. It attaches Element_ComposeResult to that list's element template,
 * and its return button plays a sound before closing the panel through the UI stack. All
 * Element_ComposeResult instances share one static click callback and one static last-clicked
 * index.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;


public class GemCompose_MainUI : MainUIBase
{
    //=====================================
    #region 寶石合成
    //=====================================

    #region define
    enum eMain
    {
        Anima_ComposeSuccess,
        Scroll_ComposeResult,
        Layout_GemInfo,
        Elemt_ComposeResult,
        Txt_ComposeTip,
        Txt_NoComposeResult,
    }


    GameObject[] m_arr_MainGOs;
    #endregion

    #region Override
    public override void OnCreateUISend(params object[] iObject)
    {

    }

    //使用於 DestroyAllUI 
    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        Destroy(gameObject);
    }

    public override void OnEscKeyCalled()
    {
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
    }
    #endregion

    LoopScrollRect m_loopScroll_ComposeResult;


    #region Logic
    void OnCloseSetting() { }

    void DestroyThisUIFromUIStack()
    {
        OnCloseSetting();
        DesrtoyUIView_MySelf();
    }

    /// <summary>
    /// Gives back the cached child whose position in m_arr_MainGOs matches the enum's integer
    /// value.
    /// </summary>
    GameObject Layout(eMain ieMain)
    {
        return m_arr_MainGOs[(int)ieMain];
    }

    void Awake()
    {
        // The names must be listed in the same order as eMain, because Layout() indexes this array
        // by the enum's integer value. For example, Scroll_ComposeResult is 1, so it maps to
        // "Scroll_compose_type".
        m_arr_MainGOs = GetGOs(

            "Combine_Effect",
            "Scroll_compose_type",
            "Layout_bg_right",
            "content_copy",
            "Text_Tip",
            "Text_type_empty"
            );

        // The return button is created before the scroll list is set up, and a click on it runs
        // OnClick_Return.
        CreateReturnButton(eSystemIDData.GemCompose, OnClick_Return);

        //Init ComposeResult
        m_loopScroll_ComposeResult =
            Layout(eMain.Scroll_ComposeResult).GetorAddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(
                Layout(eMain.Elemt_ComposeResult),
                OnScrollElement_Update);

        // The template passed to InitLoopScrollRect is also given an Element_ComposeResult
        // component.
        Layout(eMain.Elemt_ComposeResult).AddComponent<Element_ComposeResult>();

        //Material Gem Info
        Layout(eMain.Layout_GemInfo).SetActive(false);
    }

    void Start()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_ComposeTip),   "合成出的寶石為同色，但屬性為該色隨機");
        ExtendFunction.SetText(Layout(eMain.Txt_NoComposeResult),   "無合成種類");

        // UIInitEnd is called only after both texts have been set.
        UIInitEnd();
    }
    #endregion

    #region Button Function
    /// <summary>
    /// 回到上層
    /// </summary>
    private void OnClick_Return()
    {
        PlaySE("02_ClickBack");
        // Runs the shared close step and then removes the panel through DesrtoyUIView_MySelf.
        DestroyThisUIFromUIStack();
    }

    private void OnClick_ScrlResultIcon(int iLastClickIdx, Element_ComposeResult iCurrentElement)
    {
    }

    #region Call Para. function
    private void OnScrollElement_Update(Transform iTrans_Elemt, int iIdx)
    {
        
    }

    #endregion

    #endregion

    #endregion

    #region Layout_ComposeResurce

    /// <summary>
    /// 合成資訊欄位
    /// </summary>
    private class Layout_ComposeResurce : SubUIBase
    {
        enum eMain
        {
            Layout_GemInfo,
            Scroll_Resource,
            Click_AutoChoose,
            Click_Compose,

            Txt_ComposeInfo,
            Txt_Tag,
            Txt_Plz_ChooseType,
        }


        #region Layout

        GameObject[] m_arr_MainGOs;


        GameObject Layout(eMain ieMain)
        {
            return m_arr_MainGOs[(int)ieMain];
        }

        /// <summary>
        /// Unity's Transform.Find returns null for a missing name, so reading .gameObject here
        /// throws if the button layout has no child with that name.
        /// </summary>
        GameObject Child(eMain ieMain, string iName_Child)
        {
            return Layout(ieMain).transform.Find(iName_Child).gameObject;
        }


        #endregion

        #region 基礎
        void Awake()
        {
            // The names follow this class's own eMain order. For example, Click_Compose is 3, so
            // it maps to "Compose_Btn".
            m_arr_MainGOs = GetGOs(
                //主要
                "Layout_gem_info",
                "Scroll_material",
                "Choose_Btn",
                "Compose_Btn",
                "Text_title",
                "Text_tag",
                "Text_plz_choose"
                );


            OnInitialSetting_Click(eMain.Click_AutoChoose, OnClick_AutoChoose, "自動選擇");
            OnInitialSetting_Click(eMain.Click_Compose, OnClick_Compose, "合成");
            // Each button starts in a different state: the auto-choose button shows its
            // "off_strong_img" child, and the compose button hides it.
            OnState_AutoChoose();
            OffState_Compose();
        }

        void Start()
        {
            ExtendFunction.SetText(Layout(eMain.Txt_ComposeInfo),   "合成資訊");
            ExtendFunction.SetText(Layout(eMain.Txt_Tag),           "合成素材");
            ExtendFunction.SetText(Layout(eMain.Txt_Plz_ChooseType),"請先選擇合成種類");
        }
        #endregion

        #region 按鈕
        /// <summary>
        /// 初始化與設定標準參數 for SetClickComponent, Set Child : Btn_Text
        /// </summary>
        /// <param name="ieMain"></param>
        /// <param name="iOnClickAction"></param>
        /// <param name="iStr"></param>
        /// <param name="iInputID"></param>
        private void OnInitialSetting_Click(eMain ieMain, Action iOnClickAction, string iStr, string iInputID = "-1")
        {
            // Every button set up here needs "Btn_Text" and "Global_RedPoint" children. The red
            // point always starts hidden, and iInputID passes to SetClickComponent unchanged, with
            // "-1" as the default.
            ExtendFunction.SetText(Child(ieMain, "Btn_Text"), iStr);
            Child(ieMain, "Global_RedPoint").SetActive(false);
            SetClickComponent(     Layout(ieMain), iOnClickAction, iInputID);
        }

        private void SetClickOffState(eMain ieMain , bool iIsActive)
        {
            // A true value shows the "off_strong_img" overlay and a false value hides it, so the
            // On and Off helpers below only toggle this one child.
            Child(ieMain, "off_strong_img").SetActive(iIsActive);
        }

        private void OnState_AutoChoose() { SetClickOffState(eMain.Click_AutoChoose, true); }
        private void OnState_Compose() { SetClickOffState(eMain.Click_Compose, true); }
        private void OffState_AutoChoose() { SetClickOffState(eMain.Click_AutoChoose, false); }
        private void OffState_Compose() { SetClickOffState(eMain.Click_Compose, false); }

        /// <summary>
        /// 自動選擇
        /// </summary>
        private void OnClick_AutoChoose() { }

        /// <summary>
        /// 合成寶石
        /// </summary>
        private void OnClick_Compose() { }
        #endregion

    }
    #endregion

    #region Element_ComposeResult
    private class Element_ComposeResult : SubUIBase
    {
        private GameObject m_iconRoot;
        private GameObject m_redDot;


        private int m_idx;
        /// <summary>
        /// Static fields are shared by every element, so each call to SetClickEvent_IconClick
        /// replaces the handler for all of them.
        /// </summary>
        private static Action<Element_ComposeResult> m_stc_IconClick;
        private static int m_stc_lastClickIdx;

        private void Awake()
        {
            m_iconRoot =    transform.Find("Icon_root").gameObject;
            m_redDot =      transform.Find("Global_RedPoint").gameObject;
            m_iconRoot.AddComponent<CacheItemIcon_SubUI>();

            m_redDot.SetActive(false);
        }

        public void OnSettingLayout()
        {
        }


        public static void SetClickEvent_IconClick(Action<int, Element_ComposeResult> iIconClick)
        {
            // The last index goes back to -1 first, so the first click after a new handler is set
            // reports -1 as the previous index.
            SetLastClick(-1);
            m_stc_IconClick = iElement =>
            {
                // The callback gets the earlier index, and the index is updated only after the
                // callback returns. For example, if elements 3 and then 5 are clicked, the calls
                // get (-1, element 3) and then (3, element 5).
                iIconClick(m_stc_lastClickIdx, iElement);
                SetLastClick(iElement.m_idx);   //確實最後設置，避免Callback中使用LastValue時就是該值
            };
        }

        public static void SetLastClick(int iLastClick) { m_stc_lastClickIdx = iLastClick; }

    }
    #endregion

    #region ResourceControl
    private class ResourceControl : SubUIBase
    {
        enum eMain
        {
            Layout_ScrollContent,
            Root_Materail,
        }



        #region Layout

        GameObject[] m_arr_MainGOs;


        GameObject Layout(eMain ieMain)
        {
            return m_arr_MainGOs[(int)ieMain];
        }

        #endregion

        #region 基礎
        void Awake()
        {
            // Four names are looked up here, but eMain has only two values, so Layout can reach
            // only "content" and "Layout_material".
            m_arr_MainGOs = GetGOs(
                //主要
                "content",
                "Layout_material",
                "LineImage_center1",
                "LineImage_horizon_cover"
                );

            OnInitialResourceIcon();
        }

        private void OnInitialResourceIcon()
        {
            var __Root_Materail = Layout(eMain.Root_Materail).transform;
            // This goes through only the direct children of "Layout_material". Each child is
            // hidden and gets a new ResourceIcon, so the method should run only once for each
            // instance.
            foreach (Transform _trans in __Root_Materail)
            {
                var go_GemInfo = _trans.gameObject;
                go_GemInfo.SetActive(false);
                go_GemInfo.AddComponent<ResourceIcon>();
            }
        }

        private void OnState_Resource() { Layout(eMain.Layout_ScrollContent).SetActive(true); }
        private void OffState_Resource() { Layout(eMain.Layout_ScrollContent).SetActive(false); }
        #endregion

        #region Logic
        public void OnSettingComposeProgram()
        {
            // Showing the "content" layout is the only step taken here.
            OnState_Resource();
        }

        #endregion
    }

    #endregion

    #region ResourceIcon
    private class ResourceIcon : SubUIBase
    {
        void Awake()
        {
        }

    }
    #endregion
}
