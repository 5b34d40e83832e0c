/*
 * Shows the daily PvP reward panel as two lists, wins and win streak, that share one scroll view.
 * Awake looks up the layout objects, clones the scroll view's own content object twice to make one
 * hidden container per tab, and prepares a hidden reward template. Start wires the two tab labels
 * so that each click swaps which container the scroll view drives. OnSet_WinningReward creates one
 * element per reward on its first call and rewrites those elements in place on later calls, which
 * m_isRefresh tracks. SetMainUI_PvP must run before OnSet_WinningReward, because that method reads
 * counts and red-dot state from the main UI.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using System;



public partial class PvP_MainUI_Reward : MainUIBase
{
    public void SetMainUI_PvP(PvP_MainUI iPvP_MainUI)
    {
        m_PvP_MainUI = iPvP_MainUI;
    }

    void Awake()
    {
        // The names must stay in the same order as eMain, because Layout indexes this array by the
        // enum's integer value: "mask" is the scroll view, "List" the reward template, and the
        // last two are the wins and win-streak tabs.
        m_layout_MainGObjs = GetGOs(transform,
                                 "mask",
                                 "List",
                                 "Wins_Btn_information",
                                 "Btn_information");

        m_scroll_Reward = Layout(eMain.ScrollObj_Reward).GetComponent<ScrollRect>();
        // The scroll view's original content object serves only as a template for the two per-tab
        // containers cloned below.
        m_instanceObj_content = m_scroll_Reward.content.gameObject;

        m_winsRewardBtn = CreateLableBtn(Layout(eMain.ClickObj_WinningLable));
        m_winningRewardBtn = CreateLableBtn(Layout(eMain.ClickObj_ContinueWinningLable));

        // The template is hidden and given its handler before any clone is made, so every reward
        // element starts with RewardElementHandler_UIComp attached.
        Layout(eMain.InstanceObj_Reward).SetActive(false);
        Layout(eMain.InstanceObj_Reward).AddComponent<RewardElementHandler_UIComp>();

        InstantiateContentObj(out m_winsRewardContent);
        InstantiateContentObj(out m_winningRewardContent);

    }

    /// <summary>
    /// Clones the content template under the scroll view object and pins its pivot to the top
    /// centre. The clone stays hidden until a tab click or the first reward load activates it.
    /// </summary>
    private void InstantiateContentObj(out GameObject iOut_InstantiateGObj)
    {
        iOut_InstantiateGObj = Instantiate(m_instanceObj_content);

        Utility.AddChild(iOut_InstantiateGObj, Layout(eMain.ScrollObj_Reward), false);
        iOut_InstantiateGObj.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1f);

        iOut_InstantiateGObj.SetActive(false);
    }

    void Start()
    {
        // These bindings run in Start, after Awake has created the containers they capture; each
        // tab passes its own container back to OnLableClick through a LayoutData.
        Layout(eMain.ClickObj_WinningLable).AddComponent<BtnClickEvent>().
                                            SetBtnClick_CallWithCustomObj<LayoutData>(CreateLableData(m_winsRewardContent, m_winsRewardBtn),
                                                                                      OnLableClick);

        Layout(eMain.ClickObj_ContinueWinningLable).AddComponent<BtnClickEvent>().
                                            SetBtnClick_CallWithCustomObj<LayoutData>(CreateLableData(m_winningRewardContent, m_winningRewardBtn),
                                                                                      OnLableClick);
        // The texts are set on the template, so clones made from it afterwards carry them.
        ExtendFunction.SetText(GetGO(GetGO(Layout(eMain.InstanceObj_Reward).transform, "Open").transform,
                                                        "Exchange_Text"),
                                                                        eGameText.UIPhrase.Mail.receive);
        ExtendFunction.SetText(GetGO(GetGO(Layout(eMain.InstanceObj_Reward).transform, "Close").transform,
                                                        "Exchange_Text"),
                                                                        eGameText.UIPhrase.Mail.receive);


        OnSettingSystemLeave();
        UIInitEnd();
    }

    /// <summary>
    /// Creates the return and home buttons; closing through the return button plays a sound and
    /// then goes through OnEscKeyCalled.
    /// </summary>
    void OnSettingSystemLeave()
    {
        ReturnBtnScript lReturnBtn = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        lReturnBtn.SetReturnBtnTitleName(eSystemIDData.PVP);
        lReturnBtn.AddReturnBtnCloseEvent(OnClick_LeaveUI);
        CreateHomeButton_AndAutoAddParent();
    }

    /// <summary>
    /// Shows only the clicked tab's container, hides the other one, and points the scroll view at
    /// the shown container so scrolling acts on the visible list.
    /// </summary>
    void OnLableClick(bool iBool, LayoutData iLableData)
    {
        m_winsRewardContent.SetActive(iLableData.ScrollObj == m_winsRewardContent);
        m_winningRewardContent.SetActive(iLableData.ScrollObj == m_winningRewardContent);

        m_scroll_Reward.content = iLableData.ScrollObj.GetComponent<RectTransform>();
    }

    void OnClick_LeaveUI()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    public void OnSet_WinningReward(PvPNetWorkModule.PvP_RewardInfo[] iAry_WinningReward)
    {
        m_winsRewardBtn.SetLableTxt(GetGameText(eGameText.UIPhrase.PvPUI.today_wins) + m_PvP_MainUI.Get_Wins());
        m_winningRewardBtn.SetLableTxt(GetGameText(eGameText.UIPhrase.PvPUI.today_straight_wins) + m_PvP_MainUI.Get_Winning());

        OnUpdateRetDot();

        // The amounts of all rewards are summed before any element is touched and handed to the
        // shared element handler.
        int lreceved = 0;
        foreach (PvPNetWorkModule.PvP_RewardInfo lR_Info in iAry_WinningReward)
        {
            lreceved += lR_Info.GetRewardAmount();
        }

        RewardElementHandler_UIComp.SetIconAmount(lreceved);

        // On later calls each reward goes to the next unused child of its category's container, in
        // array order. For entries [wins, streak, wins], the wins entries fill children 0 and 1 of
        // the wins container and the streak entry fills child 0 of the streak container. The array
        // must therefore keep the per-category counts and order it had on the first call.
        if (m_isRefresh)
        {
            int lWinsIdx = 0; int lWinningIdx = 0;
            foreach (PvPNetWorkModule.PvP_RewardInfo lIt_R_Info in iAry_WinningReward)
            {
                Transform lChildTrans;
                if (lIt_R_Info.IsWins)
                {
                    lChildTrans = m_winsRewardContent.transform.GetChild(lWinsIdx++);
                }
                else
                {
                    lChildTrans = m_winningRewardContent.transform.GetChild(lWinningIdx++);
                }

                OnSettingRewardElement(lIt_R_Info, lChildTrans.GetComponent<RewardElementHandler_UIComp>());
            }
        }
        else
        {
            // First call: the handler gets the main UI, one element is cloned per reward into its
            // category's container, and the wins list becomes the visible content by default.
            RewardElementHandler_UIComp.Set_PvP_SubUI_Main(m_PvP_MainUI);
            foreach (PvPNetWorkModule.PvP_RewardInfo lIt_R_Info in iAry_WinningReward)
            {
                OnCreateScrollElement(lIt_R_Info, lIt_R_Info.IsWins ? m_winsRewardContent : m_winningRewardContent);

            }

            m_scroll_Reward.content = m_winsRewardContent.GetComponent<RectTransform>();
            m_scroll_Reward.content.gameObject.SetActive(true);

            m_isRefresh = true;
        }
    }
    public void OnUpdateRetDot()
    {
        OnUpdateRetDot(m_winsRewardBtn, m_PvP_MainUI.IsShowRedDot_Wins());
        OnUpdateRetDot(m_winningRewardBtn, m_PvP_MainUI.IsShowRedDot_Winning());
    }
    void OnUpdateRetDot(OnOffBtnLayout iLableBtn, bool iIsShowRedDot)
    {
        if (iIsShowRedDot)
        {
            iLableBtn.OnRedPoint();
        }
        else
        {
            iLableBtn.OffRedPoint();
        }
    }

    /// <summary>
    /// Clones the hidden template under the given container and activates the clone before filling
    /// it.
    /// </summary>
    void OnCreateScrollElement(PvPNetWorkModule.PvP_RewardInfo iReward, GameObject iScrollParentGObj)
    {
        GameObject lRewardElementObject = Instantiate(Layout(eMain.InstanceObj_Reward));

        Utility.AddChild(lRewardElementObject, iScrollParentGObj, false);

        lRewardElementObject.SetActive(true);

        OnSettingRewardElement(iReward, lRewardElementObject.GetComponent<RewardElementHandler_UIComp>());
    }

    void OnSettingRewardElement(PvPNetWorkModule.PvP_RewardInfo iReward, RewardElementHandler_UIComp iRewardElementHandler)
    {
        iRewardElementHandler.Set_RewardInfo(iReward);
        iRewardElementHandler.OnSettingLayout();
    }

    LayoutData CreateLableData(GameObject iScrollObj, OnOffBtnLayout iLableBtn)
    {
       return new LayoutData()
        {
            ScrollObj = iScrollObj,
            LableBtn = iLableBtn
        };
    }

    OnOffBtnLayout CreateLableBtn(GameObject iOnOffBtnGObj)
    {
        return new OnOffBtnLayout(GetGO(iOnOffBtnGObj.transform, "ability_Text"),
                                  GetGO(iOnOffBtnGObj.transform, "Global_RedPoint"));
    }

    public override void OnCreateUISend(params object[] iObject)
    {

    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {

    }
    /// <summary>
    /// Runs before both close paths, so the handler's static counter is reverted whether the panel
    /// goes through OnUIDismiss or is destroyed at once.
    /// </summary>
    void OnCloseSetting()
    {
        RewardElementHandler_UIComp.OnRevertCounter();
    }
    public override void OnEscKeyCalled()
    {
        OnCloseSetting();
        OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
        });
    }
    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        Destroy(this.gameObject);
    }
    public override void OnUIMessage(params object[] iObject)
    {
    }
}



//Logic///////////////
public partial class PvP_MainUI_Reward
{
    GameObject[] m_layout_MainGObjs;
    GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGObjs[(int)ieMain];
    }

    enum eMain
    {
        ScrollObj_Reward,
        InstanceObj_Reward,
        ClickObj_WinningLable,
        ClickObj_ContinueWinningLable,
    };
}
//UI///////////////
public partial class PvP_MainUI_Reward
{
    PvP_MainUI m_PvP_MainUI;

    ScrollRect m_scroll_Reward;
    GameObject m_instanceObj_content;

    GameObject m_winsRewardContent;
    GameObject m_winningRewardContent;

    OnOffBtnLayout m_winsRewardBtn;
    OnOffBtnLayout m_winningRewardBtn;

    /// <summary>
    /// False until the first OnSet_WinningReward creates the elements; after that, rewards are
    /// written into the existing children.
    /// </summary>
    bool m_isRefresh;
}
//Helper/////////////
public partial class PvP_MainUI_Reward
{
    class LayoutData
    {
        public GameObject ScrollObj;
        public OnOffBtnLayout LableBtn;
    }

    /// <summary>
    /// Holds a tab's label text object and its red point object so the text and red-dot state can
    /// be changed without looking the children up again.
    /// </summary>
    class OnOffBtnLayout
    {
        GameObject m_redPointGobj;
        GameObject m_txtGobj;

        public OnOffBtnLayout(GameObject iTxtGobj, GameObject iRedPointGobj)
        {
            m_txtGobj = iTxtGobj;
            m_redPointGobj = iRedPointGobj;
        }
        public void SetLableTxt(string iTxt)
        {
            m_txtGobj.SetText(iTxt);
        }
        public void OnRedPoint()
        {
            m_redPointGobj.SetActive(true);
        }
        public void OffRedPoint()
        {
            m_redPointGobj.SetActive(false);
        }
    }
}
