/*
 * Drives a two-sided draw-machine panel: Awake binds the layout objects and the flip buttons, and
 * OnSettingLayout pulls the bound DrawMachine from the base class and fills titles, icons, costs,
 * bonus tips, free-draw counts and guarantee text. The public SetClickEvent and SetClickInputID
 * methods wire the action buttons. A shared flag, m_isStartCountdownTime, is raised in
 * OnSettingLayout or OnDrawResEvent and polled in LateUpdate, which shows the free-draw countdown
 * each frame until it runs out and then restores the free-draw texts and red dots. OnSettingLayout
 * must run before the countdown, the draw callbacks or OnDrawResEvent use the machine.
 */
using System;
using UnityEngine;

public class GenericDrawMachine : DrawMachineUI
{
    /// <summary>
    /// Each member indexes m_layout_MainGOs, so the names passed to GetGOs in Awake must stay in
    /// this exact order; adding a member means adding its object name at the same position.
    /// </summary>
    enum eMain
    {
        #region Front
        Click_TurnToBack,       //線段式按鈕
        Click_IntoPreviewReward, //奬品預睸
        Root_Title_front,
        Root_Banner,
        Group_DrawCost_front, //抽取物品及數量
        UI_RedDot_front,
        Txt_DrawGainObjTip, //獲得沒物品
        Txt_RemainFreeCount_front, //剩下免費次數
        Txt_ResetTime_front, //重置時間
        Txt_CountdownTime_front, //倒數計時
        Click_Once_Draw,
        Click_N_Draw,
        #endregion

        #region Back
        Click_TurnToFront,      //線段式按鈕
        Root_Title_back,
        Group_OnceDraw_BonusTip, //買一送一
        Group_N_Draw_BonusTip, //買一送一
        Group_UseDrawItem_OnceDraw, //抽卡券
        Group_UseDrawItem_N_Draw, //抽卡券
        UI_RedDot_Single_back,
        UI_RedDot_N_Draw_back,
        Txt_DrawCouldGain, //可獲得
        Txt_Flagship, //Title
        Txt_RemainFreeCount_back, //剩下免費次數
        Txt_ResetTime_back,
        Txt_PlaneAGuarantee, //單次保證
        Txt_PlaneBGuarantee, //連抽保證
        #endregion
    }

    /// <summary>
    /// Filled once in Awake, with one entry per eMain member, 26 in all.
    /// </summary>
    GameObject[] m_layout_MainGOs;
    
    /// <summary>
    /// Animator on this object that plays the flip between the front and back faces.
    /// </summary>
    Animator m_anima_turnToBackOrFront;

    /// <summary>
    /// Cached copy of the base class machine, taken in OnSettingLayout; it stays null until then,
    /// and every method here that reads the machine depends on that call.
    /// </summary>
    DrawMachine m_drawMachine;

    /// <summary>
    /// True while the front face shows a running countdown to the next free draw; LateUpdate checks
    /// it every frame.
    /// </summary>
    bool m_isStartCountdownTime;

    public override bool IsGenericLayout()
    {
        return true;
    }

    /// <summary>
    /// Looks up by the enum's integer value, so it works only after Awake has filled the array.
    /// </summary>
    GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGOs[(int)ieMain];
    }

    Transform LayoutTrans(eMain ieMain)
    {
        return Layout(ieMain).transform;
    }

    void Awake()
    {
        // The strings are matched to eMain by position: the first is Click_TurnToBack, the
        // thirteenth is Click_TurnToFront, and so on.
        m_layout_MainGOs = GetGOs(new string[]{
            "FrontShow", //Click_TurnToBack
            "Btn_Reward", //Click_IntoPreviewReward
            "Root_Title_front",
            "Root_Photo",
            "Group_DrawCost_front", //抽取物品及數量
            "Global_RedPoint", //UI_RedDot_front
            "Text_DrawTip_front", //獲得沒物品
            "Text_RemainCount_front", //剩下免費次數
            "Text_ResetTime_front", //重置時間
            "Text_CountdownTime_front", //倒數計時
            "Btn_one",
            "Btn_ten",
            "Btn_return", //Click_TurnToFront
            "Root_Title_back",
            "OneDrawTip", //買一送一
            "TenDrawTip", //買一送一
            "Group_Single", //抽卡券
            "Group_Ten", //抽卡券
            "RedPoint_Single_back",
            "RedPoint_Ten_back",
            "Text_DrawCouldGain", //可獲得
            "Text_Flagship", //Title
            "Text_RemainFreeCount", //剩下免費次數
            "Text_RestTime", //重置時間
            "Text_OneDraw",
            "Text_TenDraw"
        });

        m_anima_turnToBackOrFront = base.GetComponent<Animator>();

        // Only the flip buttons are wired here; the draw and preview buttons get their handlers
        // later through the public SetClickEvent methods.
        SetClickComponent(eMain.Click_TurnToBack, OnClick_TurnToBack);
        SetClickComponent(eMain.Click_TurnToFront, OnClick_TurnToFront);
    }

    void Start()
    {
        // Labels the child named Text under the preview button with the review phrase.
        ExtendFunction.SetText(GetGO(LayoutTrans(eMain.Click_IntoPreviewReward), "Text"), eGameText.UIPhrase.DrawCardUI.review);
    }

    void LateUpdate()
    {
        // Does work only while a countdown is active.
        if ( m_isStartCountdownTime )
        {
            bool correctCountdownTime = m_drawMachine.IsExistNextFreeDrawTime();
            if (correctCountdownTime)
            {
                TimeSpan timeSpan, diff;
                // Remaining time is the next free draw time minus server time; for example, next
                // free at 12:05:30 with server time 12:00:00 gives 5 min 30 s, which is written to
                // both faces.
                diff = timeSpan = m_drawMachine.GetNextFreeDrawTime() - Singleton<TimeModule>.Ins.ServerTime;
                if (diff.Ticks > 0)
                {
                    string str = GetCountdownTimeStr(timeSpan);
                    ExtendFunction.SetText(Layout(eMain.Txt_CountdownTime_front), str);
                    ExtendFunction.SetText(Layout(eMain.Txt_ResetTime_back), eGameText.UIPhrase.DrawCardUI.format_count_down, str);
                }
                else
                {
                    // A zero or negative span means the free draw is available again, so it is
                    // handled the same as having no next free time.
                    correctCountdownTime = false;
                }
            }

            // The flag is cleared before the refresh calls, so the state refresh shows the
            // free-draw texts and the red-dot check counts free draws again.
            if (!correctCountdownTime)
            {
                m_isStartCountdownTime = false;
                OnUpdateCountdownTimeState();
                OnUpdateDrawMachineUIRedDot();
            }
        }
    }

    void OnUpdateCountdownTimeState()
    {
        // Machines configured with no free draws hide the countdown text and both reset-time texts
        // entirely.
        if (m_drawMachine.GetFreeDrawCountOnSetting() > 0)
        {
            Layout(eMain.Txt_CountdownTime_front).SetActive(m_isStartCountdownTime);

            if (m_isStartCountdownTime)
            {
                ExtendFunction.SetText(Layout(eMain.Txt_ResetTime_front), eGameText.UIPhrase.DrawCardUI.countdown_time_to_free_draw);
            }
            else
            {
                ExtendFunction.SetText(Layout(eMain.Txt_ResetTime_front), eGameText.UIPhrase.DrawCardUI.freetimestip);
                ExtendFunction.SetText(Layout(eMain.Txt_ResetTime_back), eGameText.UIPhrase.DrawCardUI.freetimestip);
            }
        }
        else
        {
            Layout(eMain.Txt_CountdownTime_front).SetActive(false);
            Layout(eMain.Txt_ResetTime_front).SetActive(false);
            Layout(eMain.Txt_ResetTime_back).SetActive(false);
        }
    }

    void OnUpdateDrawMachineUIRedDot()
    {
        // Free draws count toward the red dot only while no countdown is running.
        bool isHasFreeTimes = (m_drawMachine.GetRemainFreeDrawCount() > 0) && !m_isStartCountdownTime;

        // Dots are only switched on here, never off, so a dot already lit for a ticket in
        // OnSettingDrawUseItemIcon stays lit.
        if (!Layout(eMain.UI_RedDot_front).activeSelf)
        {
            Layout(eMain.UI_RedDot_front).SetActive(isHasFreeTimes);
        }

        if (!Layout(eMain.UI_RedDot_Single_back).activeSelf)
        {
            Layout(eMain.UI_RedDot_Single_back).SetActive(isHasFreeTimes);
        }

        // A free draw replaces the single-draw and front cost displays with the free phrase beside
        // the base item icon.
        if (isHasFreeTimes)
        {
            OnUseFirstItem(eMain.Group_UseDrawItem_OnceDraw, GetGameText(eGameText.UIPhrase.Global.free));
            OnUseFirstItem(eMain.Group_DrawCost_front, GetGameText(eGameText.UIPhrase.Global.free));
        }
    }

    string GetCountdownTimeStr(TimeSpan iTimeSpan)
    {
        // Only the Hours, Minutes and Seconds components of the span are passed to the game's
        // countdown format.
        return string.Format(GetGameText(eGameText.UIPhrase.Global.formt_countdown_time), iTimeSpan.Hours, iTimeSpan.Minutes, iTimeSpan.Seconds);
    }

    BtnClickEvent GetClickBtn_AndSetInputId( eMain ieMain_ClickGo , string iInputId)
    {
        // Reuses an existing BtnClickEvent or adds one, and writes InputID only when the value
        // differs.
        BtnClickEvent result = Layout(ieMain_ClickGo).GetorAddComponent<BtnClickEvent>();
        if ( result.InputID != iInputId )
        {
            result.InputID = iInputId;
        }
        return result;
    }

    void SetClickComponent(eMain ieMain_ClickGo, Action iClickAction)
    {
        // Registering a handler resets InputID to "-1" and replaces any earlier OnBtnClickCall, so
        // a SetClickInputID call must come after the matching handler registration to keep its id.
        GetClickBtn_AndSetInputId(ieMain_ClickGo, "-1").OnBtnClickCall = iClickAction;
    }

    private void OnClick_TurnToBack()
    {
        PlaySE("03_SwitchPage");

		// Plays the animator state by name, so that state must exist in this object's Animator
		// controller.
		m_anima_turnToBackOrFront.Play( "Animation_Drawcard_Turnon" );
    }

    private void OnClick_TurnToFront()
    {
        PlaySE("03_SwitchPage");

		m_anima_turnToBackOrFront.Play( "Animation_Drawcard_Turnoff" );
    }

    void OnCreateSimpleIcon(eMain ieMain, string iResourceName)
    {
        OnCreateSimpleIcon(Layout(ieMain), iResourceName);
    }

    void OnCreateDrawItemIcon(eMain ieMain, string iResourceName)
    {
        // Draw-item icons go on the IconRoot_Cost1 child of the group or button, which is the slot
        // OnUseFirstItem shows.
        OnCreateSimpleIcon(GetGO(LayoutTrans(ieMain), "IconRoot_Cost1"), iResourceName);
    }

    void OnCreateSimpleIcon( GameObject iGO , string iResourceName )
    {
        iGO.GetorAddComponent<SimpleIcon>().SetIcon(iResourceName);
    }

    /// <summary>
    /// The front summary and the single-draw button show the once-draw base item, and the N-draw
    /// button shows its own.
    /// </summary>
    void OnCreateBaseDrawItemIcon()
    {
        OnCreateDrawItemIcon(eMain.Group_DrawCost_front, m_drawMachine.GetUIRes_BaseItemIcon_OnceDraw());
        OnCreateDrawItemIcon(eMain.Click_Once_Draw, m_drawMachine.GetUIRes_BaseItemIcon_OnceDraw());
        OnCreateDrawItemIcon(eMain.Click_N_Draw, m_drawMachine.GetUIRes_BaseItemIcon_N_Draw());
    }

    void OnCreateBonusInfo( eMain ieMain, int iGainBonusAmount )
    {
        Transform tran_GroupBonusTip = LayoutTrans(ieMain);
        OnCreateSimpleIcon(GetGO(tran_GroupBonusTip, "Root_SpecificCoin"), m_drawMachine.GetUIRes_BonusIcon());
        // The machine's gain-item format string receives the bonus amount as its argument.
        ExtendFunction.SetText(GetGO(tran_GroupBonusTip, "Text_DrawBonusTip"), string.Format(m_drawMachine.GetStr_GainItem(), iGainBonusAmount));      
    }

    /// <summary>
    /// Both bonus tip groups share one flag: they are shown together with their amounts, or hidden
    /// together.
    /// </summary>
    void OnSettingBonusIconAndTxt()
    {
        bool iIsExistDrawBonusReward = m_drawMachine.IsExistDrawBonusReward();
        Layout(eMain.Group_OnceDraw_BonusTip).SetActive(iIsExistDrawBonusReward);
        Layout(eMain.Group_N_Draw_BonusTip).SetActive(iIsExistDrawBonusReward);
        if (iIsExistDrawBonusReward)
        {
            OnCreateBonusInfo(eMain.Group_OnceDraw_BonusTip, m_drawMachine.GetBonusAmount_OnceDraw());
            OnCreateBonusInfo(eMain.Group_N_Draw_BonusTip, m_drawMachine.GetBonusAmount_N_Draw());
        }
    }

    /// <summary>
    /// Switches a cost group to the ticket view: the ticket icon goes in IconRoot_Cost2, the base
    /// icon is hidden, and the text comes from the ticket's FormatCount.
    /// </summary>
    void OnUseSecondItem(eMain ieMain_GroupRoot, DrawMachine.UseDrawItem iUseDrawItem)
    {
        Transform tran_GroupRoot = LayoutTrans(ieMain_GroupRoot);
        GameObject iGO_Icon_Second = GetGO(tran_GroupRoot, "IconRoot_Cost2");
        OnCreateSimpleIcon(iGO_Icon_Second, iUseDrawItem.ItemSetting.uiAssetID);
        iGO_Icon_Second.SetActive(true);
        GetGO(tran_GroupRoot, "IconRoot_Cost1").SetActive(false);
        ExtendFunction.SetText(GetGO(tran_GroupRoot, "Text_Cost"), iUseDrawItem.FormatCount);
    }

    /// <summary>
    /// Switches a cost group back to the base item view with the given text, either a cost number
    /// or the free phrase.
    /// </summary>
    void OnUseFirstItem(eMain ieMain_GroupRoot, string iCostAmount)
    {
        Transform tran_GroupRoot = LayoutTrans(ieMain_GroupRoot);
        GetGO(tran_GroupRoot, "IconRoot_Cost1").SetActive(true);
        GetGO(tran_GroupRoot, "IconRoot_Cost2").SetActive(false);
        ExtendFunction.SetText(GetGO(tran_GroupRoot, "Text_Cost"), iCostAmount);
    }

    void OnSettingDrawUseItemIcon()
    {
        DrawMachine.UseDrawItem iUseDrawItem;
        // Each plan shows a ticket when the machine reports one as usable, otherwise its base cost
        // as a number.
        bool isOnceDraw_UseTicket = m_drawMachine.IsCanDrawUseRoll_OnceDraw(out iUseDrawItem);
        if (isOnceDraw_UseTicket)
        {
            OnUseSecondItem(eMain.Group_UseDrawItem_OnceDraw, iUseDrawItem);
        }
        else
        {
            OnUseFirstItem(eMain.Group_UseDrawItem_OnceDraw, m_drawMachine.GetCost_OnceDraw().ToString());
        }

        DrawMachine.UseDrawItem iUseDrawItem2;
        bool isN_Draw_UseTicket = m_drawMachine.IsCanDrawUseRoll_N_Draw(out iUseDrawItem2);
        if (isN_Draw_UseTicket)
        {
            OnUseSecondItem(eMain.Group_UseDrawItem_N_Draw, iUseDrawItem2);
        }
        else
        {
            OnUseFirstItem(eMain.Group_UseDrawItem_N_Draw, m_drawMachine.GetCost_N_Draw().ToString());     
        }

        // The front summary prefers the single-draw ticket, then the N-draw ticket, and otherwise
        // falls back to the single-draw base cost.
        if (isOnceDraw_UseTicket)
        {
            OnUseSecondItem(eMain.Group_DrawCost_front, iUseDrawItem);
        }
        else if (isN_Draw_UseTicket)
        {
            OnUseSecondItem(eMain.Group_DrawCost_front, iUseDrawItem2);
        }
        else
        {
            OnUseFirstItem(eMain.Group_DrawCost_front, m_drawMachine.GetCost_OnceDraw().ToString());
        }

        // Red dots are first set from tickets alone, which may turn them off; the call below can
        // then light the front and single-draw dots again for free draws and replace their cost
        // text with the free phrase.
        Layout(eMain.UI_RedDot_front).SetActive(isOnceDraw_UseTicket || isN_Draw_UseTicket);
        Layout(eMain.UI_RedDot_Single_back).SetActive(isOnceDraw_UseTicket);
        Layout(eMain.UI_RedDot_N_Draw_back).SetActive(isN_Draw_UseTicket);
        OnUpdateDrawMachineUIRedDot();
    }

    void OnTxtUpdate_FreeDrawCount()
    {
        // The front text is active only when the machine has free draws configured, as set in
        // OnSettingLayout, and that state controls the update for both faces.
        if (Layout(eMain.Txt_RemainFreeCount_front).activeSelf)
        {
            // Built from the remaining free draws and the configured total, for example 2 of 3.
            string newTxt = GetGameText(eGameText.UIPhrase.DrawCardUI.free_count_current, m_drawMachine.GetRemainFreeDrawCount(), m_drawMachine.GetFreeDrawCountOnSetting());
            ExtendFunction.SetText(Layout(eMain.Txt_RemainFreeCount_front), newTxt);
            ExtendFunction.SetText(Layout(eMain.Txt_RemainFreeCount_back), newTxt);
        }
    }

    public void OnTxtUpdate_GuaranteeCount()
    {
		// Only the plan A guarantee text changes after draws; the plan B text is set once in
		// OnSettingLayout.
		ExtendFunction.SetText(Layout(eMain.Txt_PlaneAGuarantee), m_drawMachine.GetStr_GainItemWhenDraw_N_times());
    }

    #region interface
    public void SetClickEvent_IntoPreviewReward(Action<DrawMachine> iClickAction)
    {
        // The machine is read at click time, so the callback gets whatever OnSettingLayout last
        // cached.
        SetClickComponent(eMain.Click_IntoPreviewReward, () =>
        {
            iClickAction(m_drawMachine);
        });
    }

    /// <summary>
    /// 抽卡機A次抽按鈕
    /// </summary>
    /// <param name="iClickAction">將抽卡機抽卡相關物件轉出一個結構， copy方案A 資料</param>
    public void SetClickEvent_Once_Draw(Action<DrawExpense> iClickAction)
    {
        // The expense is built once, at registration, from the current machine, so this must run
        // after OnSettingLayout and be called again if the machine's cost changes; every click
        // passes the same captured expense.
        DrawExpense _drawPlanA = DrawMachineUI.Create_OnceDrawExpense(m_drawMachine, this);
        SetClickComponent(eMain.Click_Once_Draw, () =>
        {
            iClickAction(_drawPlanA);
        });
    }

    /// <summary>
    /// 抽卡機B次抽按鈕
    /// </summary>
    /// <param name="iClickAction">將抽卡機抽卡相關物件轉出一個結構， copy方案B 資料</param>
    public void SetClickEvent_N_Draw(Action<DrawExpense> iClickAction)
    {
        // Same capture rule as the single-draw button, using the N-draw cost.
        DrawExpense _drawPlanB = DrawMachineUI.Create_N_DrawExpense(m_drawMachine, this);
        SetClickComponent(eMain.Click_N_Draw, () =>
        {
            iClickAction(_drawPlanB);
        });
    }

    /// <summary>
    /// Only changes the button's InputID; the click handler is left as it is.
    /// </summary>
    public void SetClickInputID_TurnToBack( string iInputID )
    {
        GetClickBtn_AndSetInputId(eMain.Click_TurnToBack, iInputID);
    }

	public void SetClickInputID_SingleDraw(string iInputID)
	{
		GetClickBtn_AndSetInputId( eMain.Click_Once_Draw , iInputID );
	}

    public void SetClickInputID_N_Draw(string iInputID)
    {
        GetClickBtn_AndSetInputId( eMain.Click_N_Draw , iInputID );
    }

    public void OnSettingLayout()
    {
        // Entry point after SetDrawMachine: the machine is fetched here and cached for all other
        // methods.
        m_drawMachine = GetDrawMachine();

        // A countdown starts only when a next free time exists and the free-draw cooldown has not
        // yet passed.
        m_isStartCountdownTime = m_drawMachine.IsExistNextFreeDrawTime() && !m_drawMachine.IsOverFreeDrawCDTime();
        Layout(eMain.Txt_CountdownTime_front).SetActive(m_isStartCountdownTime);
        Layout(eMain.Txt_RemainFreeCount_front).SetActive(m_drawMachine.GetFreeDrawCountOnSetting() > 0);
        Layout(eMain.Txt_RemainFreeCount_back).SetActive(m_drawMachine.GetFreeDrawCountOnSetting() > 0);

        // The gain-item format is filled with an empty argument here, whereas the bonus tips fill
        // it with an amount.
        ExtendFunction.SetText(Layout(eMain.Txt_DrawGainObjTip), string.Format(m_drawMachine.GetStr_GainItem(), string.Empty));
        ExtendFunction.SetText(Layout(eMain.Txt_DrawCouldGain), eGameText.UIPhrase.DrawCardUI.probability_to_get);
        ExtendFunction.SetText(Layout(eMain.Txt_Flagship), m_drawMachine.GetStr_FlagshipObj());

        ExtendFunction.SetText(Layout(eMain.Txt_PlaneBGuarantee), m_drawMachine.GetStr_GainItemWhenTenDraw());

        //eDrawPlane.SingleDraw
        ExtendFunction.SetText(GetGO(LayoutTrans(eMain.Click_Once_Draw), "Text_Btn"), eGameText.UIPhrase.DrawCardUI.drawbuy, m_drawMachine.GetDrawTimes_OnceDraw());

        //eDrawPlane.N_Draw
        ExtendFunction.SetText(GetGO(LayoutTrans(eMain.Click_N_Draw), "Text_Btn"), eGameText.UIPhrase.DrawCardUI.drawbuy, m_drawMachine.GetDrawTimes_N_Draw());

        OnCreateSimpleIcon(eMain.Root_Title_front, m_drawMachine.GetUIRes_MachineName());
        OnCreateSimpleIcon(eMain.Root_Title_back, m_drawMachine.GetUIRes_MachineName());
        OnCreateSimpleIcon(eMain.Root_Banner, m_drawMachine.GetUIRes_FlagshipBanner());
        OnCreateBaseDrawItemIcon();
        OnSettingBonusIconAndTxt();
        // Cost icons must be created before OnSettingDrawUseItemIcon switches between them, and
        // that call also sets the red dots.
        OnSettingDrawUseItemIcon();

        // These refreshes run last so they see the countdown flag and icons set above.
        OnUpdateCountdownTimeState();
        OnTxtUpdate_FreeDrawCount();
        OnTxtUpdate_GuaranteeCount();
    }

    public override void OnDrawResEvent()
    {
        OnTxtUpdate_FreeDrawCount();
        OnTxtUpdate_GuaranteeCount();
        // After a draw, a newly started cooldown raises the countdown flag once, and LateUpdate
        // then updates it; checking the flag keeps a running countdown from being restarted.
        if (m_drawMachine.IsExistFreeTimesCD() && !m_isStartCountdownTime)
        {
            m_isStartCountdownTime = true;
            OnUpdateCountdownTimeState();
        }     
    }

    public override void OnReturnToMainUI()
    {
        // Recomputes the cost displays and red dots from the machine's current ticket and
        // free-draw state.
        OnSettingDrawUseItemIcon();
    }
    #endregion
}
