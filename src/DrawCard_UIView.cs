/*
 * Runs a card-draw screen in Unity. On Start it asks the draw-card module for machine data and
 * clones a generic or activity machine template into a scroll list for each entry. A draw click
 * checks bag space and cost, then hides the main layout. It loads or reactivates the "Goddess_3D"
 * scene object, plays the intro animation and requests the reward. OnDrawRes stores the result,
 * and a downward drag (first draw only) or the draw-again path plays the open animation. Each
 * click then reveals one drawn character until a summary panel with a draw-again option appears.
 * OnClick_ConfirmResult restores the layout, so m_nowDrawExpense and m_nowUseDrawMachine must be
 * set before the reward callbacks run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.teldatia.game.protobuf;

/// <summary>
/// 召喚 UIView
/// </summary>
public class DrawCard_UIView : MainUIBase
{
    /// <summary>
    /// 被哪個UIView呼叫過來的
    /// </summary>
    public MainUIBase BeCalledByMainUI;
    /// <summary>
    /// 戒指官光暈的並排顯示
    /// </summary>
    private enum eReward
    {
        /// <summary>
        /// Each value is an index into m_layout_RewardUI, so the order must match the names passed
        /// to GetGOs in Awake: btn_Item is "Btn_Item" and GroupObj_SwitchPage is "Club_Btns".
        /// </summary>
        btn_Item,
        btn_Equip,
        btn_Hero,
        Scroll_Reward,
        Elmt_RewardUI,
        closeBtn,
        GroupObj_SwitchPage
    }
    /// <summary>
    /// 戒指官動畫 (Enter完畢後要控制在Stage狀態)
    /// </summary>
    private enum eDrawAnima
    {
        /// <summary>
        /// Each value's integer is an index into m_tarAniNames, so standby reads "Standby" and
        /// walkout_lv5 (12) reads "walkout_Lv5". A new value needs a name at the same position. The
        /// DoOverAction handler compares play-list indexes 2, 4 and 5, which are the positions of
        /// "Open_One", "close_Lv1" and "Open_Ten" in that array.
        /// </summary>
        standby
        , interactive
        , Open_One
        , openstandby_lv1
        , close_lv1
        , Open_Ten
        , openstandby_lv2
        , close_lve2
        , walkout_lv1
        , walkout_lv2
        , walkout_lv3
        , walkout_lv4
        , walkout_lv5

    }
    /// <summary>
    /// Picks which preview list GetPreviewList returns. None is the starting m_lastRType, so the
    /// first tab click always loads a list.
    /// </summary>
    private enum eRewardType
    {
        RoleReward,
        EquipReward,
        ItemReward,
        None
    }
    /// <summary>
    /// Indexed by eDrawCard through Layout and filled in Awake, so Layout throws if it is called
    /// before Awake.
    /// </summary>
    private GameObject[] m_layout_MainUI;
    /// <summary>
    /// Indexed by eReward, and found under the Reward layout in Awake.
    /// </summary>
    private GameObject[] m_layout_RewardUI;
    /// <summary>
    /// The order must match the names in Awake: Reward is "Rewards", Draw3DPlane is "screen", and
    /// Element_GenericDrawMachine is "Drawcard_Generic_copy".
    /// </summary>
    private enum eDrawCard
    {
        Reward,
        Draw3DPlane,
        BgL,
        DrawMachines,
        Click_IntoSummonStore,
        Element_ActivityDrawMachine,
        Element_GenericDrawMachine
    }
    private DrawCardModule m_drawCardModule;
    /// <summary>
    /// 回到前個頁面
    /// </summary>
    private GameObject m_click_ReturnBack;
    /// <summary>
    /// 回到首頁
    /// </summary>
    private GameObject m_click_ReturnHomepage;
    /// <summary>
    /// 加入抽卡滾輸的物件
    /// </summary>
    private ScrollRect m_scroll_Machines;
    /// <summary>
    /// 現在有用的抽卡機
    /// </summary>
    private DrawMachine m_nowUseDrawMachine;
    /// <summary>
    /// 因為RPC回來要兩邊紀錄
    /// </summary>
    private DrawExpense m_nowDrawExpense;
    /// <summary>
    /// 因為UIView初始化的動畫會影響到戒指官，藉此判斷開啟寶箱(游標要碰觸戒指官)是否可接受
    /// </summary>
    private bool m_isTreasureOpen;
    /// <summary>
    /// 戒指官的Scene物件
    /// </summary>
    private GameObject m_sceneObj_Goddess;
    /// <summary>
    /// 戒指官的Animator
    /// </summary>
    private Animator m_goddessAnimator;
    /// <summary>
    /// 戒指官動畫狀態
    /// </summary>
    private string[] m_tarAniNames = new string[]
    {
        "Standby",
        "interactive",
        "Open_One",
        "openstandby_Lv1", "close_Lv1",
        "Open_Ten",
        "openstandby_Lv2", "close_Lv2",
        "walkout_Lv1",
        "walkout_Lv2",
        "walkout_Lv3",
        "walkout_Lv4",
        "walkout_Lv5"
    };
    /// <summary>
    /// 戒指官動畫狀態 Controller
    /// </summary>
    private UISpace.AnimatorController m_goddessAnimaCtrller;
    /// <summary>
    /// 顯示角色的 UIView
    /// </summary>
    private RoleShow_UIView m_showRoleUIView;
    /// <summary>
    /// 播放抽卡時，要等遊戲中那個光芒閃完的事件告知
    /// </summary>
    private bool m_isRolePlayVictoryAnimationOver;
    /// <summary>
    /// 當抽卡結果有角色，符合條件出現給點好評的對話框
    /// </summary>
    private bool m_IsShowGiveFiveStarDialog;
    /// <summary>
    /// 是否抽到新的角色
    /// </summary>
    private bool m_isGetNewRole;
    /// <summary>
    /// 是否有抽到高檔貨
    /// </summary>
    private bool m_isGetGrandReward;
    /// <summary>
    /// 所有抽到卡牌的背景顏色
    /// </summary>
    private List<BackGround> m_list_CardBackground;
    /// <summary>
    /// 結果要等動畫跑完才能確認條列出來(而且要稍等1秒，看到UIView)
    /// </summary>
    private GetObjClass m_getDrawResultObj;
    /// <summary>
    /// 抽卡音效連續鎖鏈到第幾鎖
    /// </summary>
    private byte m_counter_pullStep;
    /// <summary>
    /// 使用者拉著滑鼠的距離
    /// </summary>
    private float m_interPow;
    /// <summary>
    /// Set only by MouseInput. Both stay false until the first press, so Update neither follows a
    /// drag nor decays the pull before then.
    /// </summary>
    private bool isMouseDown;
    private bool isMouseUp;
    /// <summary>
    /// 播放連續音效的門檻，數字落在這區間就會連續播放
    /// </summary>
    private List<float> m_chain_Sound_Float = new List<float> { .01f, .2f, .4f, .6f, .8f, 1 };
    /// <summary>
    /// 滑鼠一開始按壓下的螢幕座標
    /// </summary>
    private Vector2 m_starPos = new Vector2();
    /// <summary>
    /// 用來計算滑鼠走過的距離，所生成的百分比
    /// </summary>
    private Vector2 m_screenPos = new Vector2();
    /// <summary>
    /// 拉到最遠可以走的距離，會影響使用者的出拳判定
    /// </summary>
    private float FingureOnDistance = Screen.height / 4f;

    /// <summary>
    /// OnSettingRewardType sets its totalCount from the chosen list and refills it from index 0.
    /// </summary>
    private LoopVerticalScrollRect m_scroll_Reward;
    private PreviewModule.PreviewObjData m_drawReward;
    private eRewardType m_lastRType = eRewardType.None;
    /// <summary>
    /// The list currently shown, which OnElementUpdate indexes by cell position.
    /// </summary>
    private List<PreviewModule.PreviewBase> m_list_PreviewRewardObj;
    /// <summary>
    /// 供抽卡機物件快速存取機率資料
    /// </summary>
    private System.Collections.Specialized.ListDictionary m_listDic_rewardData;
    /// <summary>
    /// 記錄顯示的角色
    /// </summary>
    private Queue<RoleMain> m_queue_DisplayRole = new Queue<RoleMain>();
    /// <summary>
    /// 記錄重複的角色
    /// </summary>
    private List<RoleMain> m_list_duplicatRoleMain = new List<RoleMain>();

    /// <summary>
    /// Empty, so creation arguments are ignored.
    /// </summary>
    public override void OnCreateUISend(params object[] iObject) { }

    /// <summary>
    /// 清除場景
    /// </summary>
    void OnCloseSetting()
    {
        // Unity's object-to-bool conversion also treats a destroyed view as absent, so only a live
        // role view is closed.
        if (m_showRoleUIView)
        {
            m_showRoleUIView.OnDirectlyCloseThisUI();
        }
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnDestroy);
        // Removes the scene object that OnCreateOrActiveTreasure loads under the same name.
        Singleton<SceneModule>.Ins.DeleteSceneObj("Goddess_3D");
    }

    /// <summary>
    /// Cleanup runs first; the view destroys itself only after the dismiss animation completes. The
    /// return button also ends up here through OnClick_LeaveDrawCard.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        /// <summary>
        /// 停止關閉設定
        /// </summary>
        OnCloseSetting();
        /// <summary>
        /// 等待動畫Complete
        /// </summary>
        OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
        });


    }

    /// <summary>
    /// The immediate counterpart of OnEscKeyCalled: the same cleanup without waiting for a dismiss
    /// animation.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        /// <summary>
        /// 停止關閉設定
        /// </summary>
        OnCloseSetting();
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject) { }
    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
        // When the view that just closed is the congratulation panel, global settings are not
        // refreshed. The draw-again path in OnClick_RequestDraw destroys that same type directly.
        if (iDestroyUIClassType != typeof(Global_CongratulationGet_UIView))
        {
            Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);
        }
    }
    #region LoadingView功能短接
    /// <summary>
    /// Paired with Closeloading; callers open it before an async UI creation and close it in the
    /// creation callback.
    /// </summary>
    private void GeneralLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
    }
    /// <summary>
    /// 觸發提示讀取畫面
    /// </summary>
    private void Tiploading()
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true);
    }
    /// <summary>
    /// 關閉讀取畫面
    /// </summary>
    private void Closeloading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false);
    }
    /// <summary>
    /// LoadingView是不是打開的
    /// </summary>
    /// <returns></returns>
    private bool IsLoading()
    {
        return Singleton<LoadingViewModule>.Ins.isLoading;
    }
    #endregion

    /// <summary>
    /// Layout
    /// </summary>
    /// <returns></returns>
    private GameObject Layout(eDrawCard ieDrawCard)
    {
        // Casts the enum straight to an array index, so the enum order and the name order in Awake
        // must agree.
        return m_layout_MainUI[(int)ieDrawCard];
    }
    private GameObject Layout(eReward ieReward)
    {
        return m_layout_RewardUI[(int)ieReward];
    }
    void Awake()
    {
        // The name order here defines the eDrawCard indexes.
        m_layout_MainUI = GetGOs("Rewards", "screen", "Bg_MainL", "DrawcardMachine", "Btn_Store","Drawcard_Activity_copy", "Drawcard_Generic_copy");
        // Looked up under the Reward layout, so it depends on the first GetGOs call; the name
        // order defines the eReward indexes.
        m_layout_RewardUI = GetGOs(Layout(eDrawCard.Reward).transform, "Btn_Item", "Btn_Equip", "Btn_Hero", "mask", "Reward_item", "Close_Btn", "Club_Btns");

        m_drawCardModule = Singleton<DrawCardModule>.Ins;
        
        /// <summary>
        /// Click事件功能化
        /// </summary>
        m_click_ReturnHomepage = CreateHomeButton_AndAutoAddParent();
        // Input ID strings such as this are opaque identifiers carried by the button components;
        // MouseInput checks the same kind of ID through TeachingModule.
        m_click_ReturnHomepage.GetComponent<BtnClickEvent>().InputID = "05_10";

        m_click_ReturnBack = CreateReturnButton_AndAutoAddParent();
        var returnBtn = m_click_ReturnBack.AddComponent<ReturnBtnScript>();
        returnBtn.SetReturnBtnTitleName(eSystemIDData.DrawCard);
        // The return button's close event calls OnClick_LeaveDrawCard, which plays a sound and
        // goes through OnEscKeyCalled.
        returnBtn.AddReturnBtnCloseEvent(OnClick_LeaveDrawCard, "05_06");

        Layout(eDrawCard.DrawMachines).AddComponent<ScrollPositionRevert>();
        m_scroll_Machines = Layout(eDrawCard.DrawMachines).GetComponent<ScrollRect>();

        // The store opens on the UI stack; the loading view stays up until the Store_UIView
        // creation callback closes it.
        Layout(eDrawCard.Click_IntoSummonStore).AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            GeneralLoading();
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Store_UIView>("Store_Main", (Store_UIView iUIView) =>
            {
                Closeloading();
            }, eStoreSettingsData.DrawcardStore);
        };
        // The two template elements get their machine components here, so the clones made in
        // OnSettingDrawMachineData already carry them and GetComponent finds them.
        Layout(eDrawCard.Element_ActivityDrawMachine).AddComponent<ActivityDrawMachine>();
        Layout(eDrawCard.Element_GenericDrawMachine).AddComponent<GenericDrawMachine>();
    }
    /// <summary>
    /// Runs after Awake, so every layout lookup below is filled.
    /// </summary>
    void Start()
    {
        Layout(eReward.closeBtn).AddComponent<BtnClickEvent>().OnBtnClickCall = OnRewardClose;
        SetClickComponent<eRewardType>(Layout(eReward.btn_Equip), OnClick_ChangeRewardPage, eRewardType.EquipReward);
        SetClickComponent<eRewardType>(Layout(eReward.btn_Item), OnClick_ChangeRewardPage, eRewardType.ItemReward);
        SetClickComponent<eRewardType>(Layout(eReward.btn_Hero), OnClick_ChangeRewardPage, eRewardType.RoleReward);

        // Kept hidden until an open animation finishes; the DoOverAction handler shows it for
        // play-list index 2 or 5.
        Layout(eDrawCard.Draw3DPlane).SetActive(false);

        GetGO(Layout(eDrawCard.Click_IntoSummonStore).transform, "Text").SetText(Singleton<StoreModule>.Ins.GetStoreTypeName(eStoreSettingsData.DrawcardStore));
        GetGO(Layout(eDrawCard.Reward).transform, "Text_Title").SetText(eGameText.UIPhrase.DrawCardUI.reward_preview);

        GetGO(GetGO("Btn_Hero").transform, "Checkmark_Text").SetText(eGameText.UIPhrase.DrawCardUI.role_reward);
        GetGO(GetGO("Btn_Equip").transform, "Checkmark_Text").SetText(eGameText.UIPhrase.DrawCardUI.equip_reward);
        GetGO(GetGO("Btn_Item").transform, "Checkmark_Text").SetText(eGameText.UIPhrase.DrawCardUI.item_reward);

        if (TeldatiaDefineStatic.IsiPhoneXMode)
        {
            m_scroll_Machines.content.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        }

        // The callback builds the machine list and ends with UIInitEnd, so the UI counts as ready
        // only after the data arrives.
        m_drawCardModule.RequestDrawMachineData(OnSettingDrawMachineData);
    }

    /// <summary>
    /// 動態決定重抽的建構子
    /// </summary>
    /// <returns></returns>
    private DrawExpense DrawAgain_DrawClz()
    {
        // Builds a new expense of the same draw type as the last draw. Any type other than N_Draw
        // is treated as a single draw. IsDrawAgain makes OnClick_RequestDraw keep the five-star
        // flag and take the draw-again path.
        DrawExpense _de;
        switch (m_nowDrawExpense.eDrawType)
        {
            case eDrawPlane.SingleDraw:
            default:
                _de = DrawMachineUI.Create_OnceDrawExpense(m_nowUseDrawMachine, GetNowUseMachineUI());
                break;
            case eDrawPlane.N_Draw:
                _de = DrawMachineUI.Create_N_DrawExpense(m_nowUseDrawMachine, GetNowUseMachineUI());
                break;
        }
        _de.IsDrawAgain = true;
        return _de;
    }

    /// <summary>
    /// Once Call , 設定抽卡的UI
    /// </summary>
    /// <param name="iList_DrawMachine">對UI來說，是一個放入抽卡機資料的List</param>
    private void OnSettingDrawMachineData(List<DrawMachine> iList_DrawMachine)
    {
        int dataCount = iList_DrawMachine.Count;
        int showCount = 0;
        GameObject scrollContentGO = m_scroll_Machines.content.gameObject;
        foreach (var drawMachineData in iList_DrawMachine)
        {
            // The template is chosen by IsGenericLayout, and SetActive(true) makes the clone
            // visible whatever the template's state.
            var cloneDrawMachine = GameObject.Instantiate(Layout(drawMachineData.IsGenericLayout() ? eDrawCard.Element_GenericDrawMachine : eDrawCard.Element_ActivityDrawMachine));
            cloneDrawMachine.SetActive(true);
            Utility.AddChild(cloneDrawMachine, scrollContentGO, false);

            if (drawMachineData.IsGenericLayout())
            {
                var generalMachineUI = cloneDrawMachine.GetComponent<GenericDrawMachine>();
                generalMachineUI.SetDrawMachine(drawMachineData);
                generalMachineUI.OnSettingLayout();

                /// <summary>
                /// 點擊了看預覽池
                /// </summary>
                generalMachineUI.SetClickEvent_IntoPreviewReward(OnClick_IntoReviewReward);
                /// <summary>
                /// 點擊了抽卡按鈕(單抽)
                /// </summary>
                generalMachineUI.SetClickEvent_Once_Draw(OnClick_RequestDraw);
                /// <summary>
                /// 點擊了抽卡按鈕(十抽)
                /// </summary>
                generalMachineUI.SetClickEvent_N_Draw(OnClick_RequestDraw);

                // Generic machines get input IDs only when they are general or teaching machines;
                // other generic machines get none, and only the teaching branch sets an N-draw ID.
                if (drawMachineData.IsGeneralDraw())
                {
                    generalMachineUI.SetClickInputID_TurnToBack("05_01");
                    generalMachineUI.SetClickInputID_SingleDraw("05_02");
                }
                else if (drawMachineData.IsTeachingUse())
                {
                    generalMachineUI.SetClickInputID_TurnToBack("05_04");
                    generalMachineUI.SetClickInputID_SingleDraw("05_05");
                    generalMachineUI.SetClickInputID_N_Draw("05_09");
                }
            }
            else
            {
                // Activity machines get the same three click events but no input IDs.
                var genericMachineUI = cloneDrawMachine.GetComponent<ActivityDrawMachine>();
                genericMachineUI.SetDrawMachine(drawMachineData);
                genericMachineUI.OnSettingLayoutInfo();

                /// <summary>
                /// 點擊了看預覽池
                /// </summary>
                genericMachineUI.SetClickEvent_IntoPreviewReward(OnClick_IntoReviewReward);
                /// <summary>
                /// 點擊了抽卡按鈕(單抽)
                /// </summary>
                genericMachineUI.SetClickEvent_Once_Draw(OnClick_RequestDraw);
                /// <summary>
                /// 點擊了抽卡按鈕(十抽)
                /// </summary>
                genericMachineUI.SetClickEvent_N_Draw(OnClick_RequestDraw);
            }

            // Incremented on every iteration, so it always equals the number of machines received.
            showCount++;
        }

        // 當顯示幾個以下時, content會往左移, 解決此問題. 所以顯示數少於4個時, 將scrollRect停用
        if (showCount < 4)
        {
            m_scroll_Machines.enabled = false;
        }

        // Called only once all machines are built.
        UIInitEnd();
    }

    /// <summary>
    /// 重抽的呼叫事件
    /// </summary>
    /// <param name="iDrawExpense"></param>
    private void OnClick_DrawAgainFromGlobalUI(DrawExpense iDrawExpense)
    {
        // iDrawExpense comes from DrawAgain_DrawClz through ShowFinalResult, so IsDrawAgain is
        // already true.
        OnClick_RequestDraw(iDrawExpense);
    }


    /// <summary>
    /// 發送抽卡需求
    /// </summary>
    /// <param name="iDrawExpense">攜帶參數</param>
    private void OnClick_RequestDraw(DrawExpense iDrawExpense)
    {
        // Only a first draw resets the flag, so a star trigger from an earlier round in a
        // draw-again chain survives until the confirm.
        if (!iDrawExpense.IsDrawAgain)
        {
            /// <summary>
            /// 第一次抽時 , 關閉"只顯示一次"的認定
            /// </summary>
            m_IsShowGiveFiveStarDialog = false;
        }
        PlaySE("01_ClickInto");
        // The bag checks come before any cost check. A full equipment or item bag only shows a
        // message and changes no state.
        if (Singleton<EquipModule>.Ins.IsEquipBagFull()) // 若裝備倉庫已滿
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.message_equip_bag_full),
                GetGameText(eGameText.DialogSentence.message_equip_bag_full));
        }
        else if (Singleton<ItemModule>.Ins.isItemBagFull()) // 若道具倉庫已滿
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.message_item_bag_full),
               GetGameText(eGameText.DialogSentence.message_item_bag_full));
        }
        else
        {
            // The machine is fetched again by id from the module, not taken from the expense.
            var drawMachieData = m_drawCardModule.GetDrawMachine(iDrawExpense.DrawMachineId);
            DrawMachine.UseDrawItem _outUsable;
            /// <summary>
            /// <para>
            /// 這裡的情況有兩種
            /// </para>
            /// <para>
            /// 1.抽 10 次時一定要有道具 , 所以進來不判斷免費
            /// </para>
            /// <para>
            /// 2.抽 1 次時 , 如果可以免費抽 , 就不應該判斷票券 , 然後走猜結果
            /// </para>
            /// </summary>
            int nowDrawTimes = drawMachieData.GetDrawTimes(iDrawExpense.eDrawType);

            // The cost check always runs for draws of more than one card, but for a single draw
            // only when no free draw is available. A draw that IsCanDrawUseRollBy allows skips the
            // amount comparison.
            if ((nowDrawTimes == 1 && drawMachieData.IsCanFreeDraw() == false) || nowDrawTimes > 1)
            {
                if (drawMachieData.IsCanDrawUseRollBy(iDrawExpense.eDrawType, out _outUsable) == false)
                {
                    // The comparison is strict: a cost of 300 with 250 held opens the purchase
                    // flow, while 300 held passes. Every failing branch returns before any state
                    // changes.
                    if (iDrawExpense.DrawCost > Singleton<ItemModule>.Ins.GetItem(iDrawExpense.CostItem.itemID).amount)
                    {
                        //儲值流程短接：如果是單抽且幣不足，為儲值幣或儲值鑽，則接儲值流程
                        ItemData costData = iDrawExpense.CostItem;
                        // Only diamond and coin costs open a currency purchase window; any other
                        // cost item gets a failure hint.
                        if (costData.IsDiamond())
                        {
                            Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                        }
                        else if (costData.IsCoin())
                        {
                            Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                        }
                        //不是鑽跟幣，流程非法
                        else
                        {
                            HintViewMessge(GetGameText(eGameText.UIPhrase.HintTip.tip_sth_failure, iDrawExpense.CostItem.name));
                        }
                        return;
                    }
                }
            }

            // A draw again closes the congratulation panel and uses general loading. A first draw
            // arms the drag input through m_isTreasureOpen and uses tip loading, so only first
            // draws go through the drag in Update.
            if (iDrawExpense.IsDrawAgain)
            {
                /// <summary>
                /// 抽卡了，不能退出戒指官畫面
                /// </summary>
                Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<System.Type> { typeof(Global_CongratulationGet_UIView) });
                GeneralLoading();
            }
            else
            {
                /// <summary>
                /// 抽卡了，不能退出戒指官畫面
                /// </summary>
                OpenTreasureSwitch();
                Tiploading();
            }

            /// <summary>
            /// 保存成紀錄
            /// </summary>
            m_nowUseDrawMachine = drawMachieData;
            m_nowDrawExpense = iDrawExpense;
            // Hides the main layout and both navigation buttons; OnClick_ConfirmResult shows them
            // again.
            SetDrawOpenOrClose(false);
            /// <summary>
            /// 關閉返回健
            /// </summary>
            Singleton<UIViewStackModule>.Ins.EscKeyEnable = false;
            /// <summary>
            /// 關閉廣播訊息
            /// </summary>
            Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = false;
            /// <summary>
            /// 關閉人物資訊與聊天泡泡
            /// </summary>
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);

            // The reward request goes out only once the scene object is ready and the intro
            // animation has started.
            OnCreateOrActiveTreasure(() =>
            {
                PlayStageInitialState();
                // OnDrawRes takes the result. OnClick_ConfirmResult is passed as the second
                // callback, the same method that restores the layout.
                m_drawCardModule.RequestDrawReward(iDrawExpense, OnDrawRes, OnClick_ConfirmResult);
            });
        }
    }
    /// <summary>
    /// 取得抽卡機的畫面呈現
    /// </summary>
    /// <returns>SubClass of DrawMachineUI</returns>
    private DrawMachineUI GetNowUseMachineUI()
    {
        // Read from m_nowDrawExpense, so it has no value before the first draw.
        return m_nowDrawExpense.MachineSubUI;
    }
    /// <summary>
    /// 取得 [戒指官] 的動畫名稱
    /// </summary>
    /// <param name="ieDrawAnima"></param>
    /// <returns></returns>
    private string GetPlayAnimaState(eDrawAnima ieDrawAnima)
    {
        return m_tarAniNames[(int)ieDrawAnima];
    }
    /// <summary>
    /// 播放 [戒指官] 動畫
    /// </summary>
    /// <param name="ieDrawAnima"></param>
    private void PlayAnimaState(eDrawAnima ieDrawAnima)
    {
        m_goddessAnimaCtrller.PlayListOf(GetPlayAnimaState(ieDrawAnima));
    }
    /// <summary>
    /// 播放 [戒指官] 走出來獲得物品 , 道具動畫
    /// </summary>
    /// <param name="ieQualityTypeData"></param>
    private void PlayGainRoleAnima(eQualityTypeData ieQualityTypeData)
    {
        // One lookup gives both the animation and the sound name; Blue gives walkout_lv3, which
        // plays "walkout_Lv3", and "03_blue".
        string _stringBuilder;
        m_goddessAnimaCtrller.PlayListOf(GetPlayAnimaState(GetWalkOutAnima(ieQualityTypeData, out _stringBuilder)));
        PlaySE(_stringBuilder);
    }
    /// <summary>
    /// 播放 [戒指官] 的收回動畫 , 表示結束抽卡
    /// </summary>
    private void PlayDrawOverAnima()
    {
        string _stringBuilder;
        // Uses the best quality across the whole card list, not the last role shown.
        m_goddessAnimaCtrller.PlayListOf(GetPlayAnimaState(GetBestWalkOutAnima(out _stringBuilder)));
        PlaySE(_stringBuilder);
    }
    /// <summary>
    /// 執行戒指官的生成帶動畫
    /// </summary>
    private void OnCreateOrActiveTreasure(System.Action iCreateDrawSceneOverCallBack)
    {
        // Unity's null check also treats a destroyed object as missing. The first draw loads the
        // scene and wires the animator and click plane; later draws only reactivate it.
        if (!m_sceneObj_Goddess)
        {
            Singleton<SceneModule>.Ins.LoadLevel_DrawCard("Goddess_3D", (GameObject iDrawGoddess) =>
            {
                m_sceneObj_Goddess = iDrawGoddess;
                // The Animator sits on the child named "Gacha".
                m_goddessAnimator = GetGO(iDrawGoddess.transform, "Gacha").GetComponent<Animator>();
                m_goddessAnimaCtrller = new UISpace.AnimatorController(m_goddessAnimator, m_tarAniNames);
                // Clicking the full-screen plane advances to the next drawn character.
                Layout(eDrawCard.Draw3DPlane).GetorAddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_DisplayNextDrawRole;
                Layout(eDrawCard.Draw3DPlane).GetComponent<BtnClickEvent>().InputID = "1";
                // An open animation finishing (index 2 or 5) shows the click plane and reveals the
                // first result; index 4 returns to the interactive state.
                m_goddessAnimaCtrller.DoOverAction += (string iName, byte iPlayListIdx) =>
                {
                    if (iPlayListIdx == 2 || iPlayListIdx == 5)
                    {
                        Layout(eDrawCard.Draw3DPlane).SetActive(true);
                        OnShowDrawResult();
                    }
                    else if (iPlayListIdx == 4)
                    {
                        PlayStageInitialState();
                    }
                };

                iCreateDrawSceneOverCallBack();
            });
        }
        else
        {
            // Reactivated because OnClick_ConfirmResult deactivates it rather than destroying it.
            m_sceneObj_Goddess.SetActive(true);
            iCreateDrawSceneOverCallBack();
        }
    }
    /// <summary>
    /// 播放 [戒指官] 的序幕動畫
    /// </summary>
    private void PlayStageInitialState()
    {
        /// <summary>
        /// 拉鎖撥動
        /// </summary>
        PlaySE("gache_approach");
        // Leaves the animator in the interactive state that the drag's "InterPower" value drives.
        PlayAnimaState(eDrawAnima.interactive);
    }
    /// <summary>
    /// 判斷是不是有抽到高檔貨
    /// </summary>
    /// <returns></returns>
    private bool IsGetGrandReward()
    {
        return m_isGetGrandReward;
    }
    /// <summary>
    /// 取得戒指官對應的出場動畫
    /// </summary>
    /// <param name="iOut_PlaySE"></param>
    /// <returns></returns>
    private eDrawAnima GetBestWalkOutAnima(out string iOut_PlaySE)
    {
        // Starts at White and walkout_lv1, and upgrades only on a strictly higher quality. For
        // Green, Purple, Blue it moves to lv2, then lv4, and Blue leaves lv4 with "04_purple". An
        // empty list gives lv1 and "01_white".
        eDrawAnima wAnima = eDrawAnima.walkout_lv1;
        iOut_PlaySE = "01_white";
        eQualityTypeData _wQualityTypeData = eQualityTypeData.White;
        foreach (var cardData in m_list_CardBackground)
        {
            var qualityTypeData = RPSUtility.Convert.GeteQualityDataBy(cardData.eQualityType);
            if (qualityTypeData > _wQualityTypeData)
            {
                _wQualityTypeData = qualityTypeData;
                wAnima = GetWalkOutAnima(qualityTypeData, out iOut_PlaySE);
            }
        }
        return wAnima;
    }
    /// <summary>
    /// 依照品質等級回傳戒指官出場的動畫名稱
    /// </summary>
    /// <param name="eQualityTypeData"></param>
    /// <param name="iOut_PlaySE"></param>
    /// <returns></returns>
    private eDrawAnima GetWalkOutAnima(eQualityTypeData eQualityTypeData, out string iOut_PlaySE)
    {
        eDrawAnima wAnima;
        switch (eQualityTypeData)
        {
            // The default case shares White, so any quality not listed maps to walkout_lv1 and
            // "01_white".
            case global::eQualityTypeData.White:
            default:
                wAnima = eDrawAnima.walkout_lv1;
                iOut_PlaySE = "01_white";
                break;
            case global::eQualityTypeData.Green:
                wAnima = eDrawAnima.walkout_lv2;
                iOut_PlaySE = "02_green";
                break;
            case global::eQualityTypeData.Blue:
                wAnima = eDrawAnima.walkout_lv3;
                iOut_PlaySE = "03_blue";
                break;
            case global::eQualityTypeData.Purple:
                wAnima = eDrawAnima.walkout_lv4;
                iOut_PlaySE = "04_purple";
                break;
            case global::eQualityTypeData.Gold:
                wAnima = eDrawAnima.walkout_lv5;
                iOut_PlaySE = "05_gold";
                break;
        }
        return wAnima;
    }

    /// <summary>
    /// 通知角色 UIView 更改 Layout
    /// </summary>
    private void OnSettingUIViewHidenEffect()
    {
        if (m_showRoleUIView)
        {
            m_showRoleUIView.HidenNameEffect();
        }
    }
    /// <summary>
    /// 顯示最終結果
    /// </summary>
    private void OnShowDrawResult()
    {
        // Each call reveals one queued character: the first after the open animation, and each
        // later one on a click. With 3 roles, the first shows after the animation, two clicks show
        // the rest, and a third click reaches the else branch.
        if (m_queue_DisplayRole.Count > 0)
        {
            // Hides the previous character's name effect before the next one shows.
            OnSettingUIViewHidenEffect();
            var wShowRole = m_queue_DisplayRole.Dequeue();
            eQualityTypeData _wEqualityTypeData = RPSUtility.Convert.GetQualityType_InitialRole(wShowRole.InfoSetting);
            PlayGainRoleAnima(_wEqualityTypeData);
            ShowDrawRoles(wShowRole);
        }
        else
        {
            PlayDrawOverAnima();
            // Hiding the plane stops further clicks from reaching OnClick_DisplayNextDrawRole.
            Layout(eDrawCard.Draw3DPlane).SetActive(false);
            /// <summary>
            /// 判斷 roleMainLanrerel 的每個角色編號是不是唯一
            /// 如果是唯一的，就算要顯示角色
            /// </summary>
            if (m_isGetNewRole)
            {
                Singleton<GlobalUIModule>.Ins.ShowNewDestiny(null, () =>
                {
                    /// <summary>
                    /// 再顯示結果
                    /// </summary>
                    ShowFinalResult();
                });
            }
            else
            {
                ShowFinalResult();
            }
        }
    }
    /// <summary>
    /// 設定整體 Layout 的關閉或打開
    /// </summary>
    /// <param name="iIsActive"></param>
    private void SetDrawOpenOrClose(bool iIsActive)
    {
        Layout(eDrawCard.BgL).SetActive(iIsActive);
        Layout(eDrawCard.DrawMachines).SetActive(iIsActive);
        Layout(eDrawCard.Click_IntoSummonStore).SetActive(iIsActive);
        m_click_ReturnBack.SetActive(iIsActive);
        m_click_ReturnHomepage.SetActive(iIsActive);
    }

    /// <summary>
    /// 執行角色 UIView 的勝利動畫
    /// </summary>
    /// <param name="iShowRole"></param>
    private void OnPlayNewRoleAnimaEffect(RoleMain iShowRole)
    {
        // The 3.5-second wait starts only once the role model is created, and clicks before the
        // flag turns true are ignored.
        m_showRoleUIView.CreateRole_AndPlayVictory(iShowRole, () =>
        {
            StartCoroutine(WaitRoleVictoryAnimationFinish());
        });
    }

    /// <summary>
    /// 顯示角色
    /// </summary>
    /// <param name="iShowRole"></param>
    private void ShowDrawRoles(RoleMain iShowRole)
    {
        // The role view is created on the first reveal with loading shown; its 3D root is
        // "Role_Root" under the scene object. Creation is asynchronous, so the duplicate check
        // below can run before the view exists.
        if (m_showRoleUIView == null)
        {
            GeneralLoading();
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<RoleShow_UIView>("Gacha", (RoleShow_UIView iUIView) =>
             {
                 m_showRoleUIView = iUIView;
                 m_showRoleUIView.SetOtherMainUI(this);
                 m_showRoleUIView.SetRootGo_for3DModle(GetGO(m_sceneObj_Goddess.transform, "Role_Root"));
                 OnPlayNewRoleAnimaEffect(iShowRole);
                 Closeloading();

             }, new object[] { });
        }
        else
        {
            OnPlayNewRoleAnimaEffect(iShowRole);
        }

        // A repeated character is taken off the duplicate list as it is shown and triggers the
        // role-piece hint. Any other character marks the round as having a new role, which leads
        // to ShowNewDestiny at the end.
        if (m_list_duplicatRoleMain.Contains(iShowRole))
        {
            m_list_duplicatRoleMain.Remove(iShowRole);
            HintViewMessge(eGameText.UIPhrase.DrawCardUI.conver_to_rolepiece);
        }
        else if (!m_isGetNewRole)
        {
            m_isGetNewRole = true;
        }
    }
    /// <summary>
    /// 冒個煙火的時間
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitRoleVictoryAnimationFinish()
    {
        yield return new WaitForSeconds(3.5f);
        m_isRolePlayVictoryAnimationOver = true;
    }
    /// <summary>
    /// 點擊事件 , 顯示更多角色畫面
    /// </summary>
    private void OnClick_DisplayNextDrawRole()
    {
        // The click is ignored until the victory wait is over. Rebind resets the animator and the
        // cached model is dropped before the next character.
        PlaySE("01_ClickInto");
        if (m_isRolePlayVictoryAnimationOver)
        {
            m_isRolePlayVictoryAnimationOver = false;
            m_goddessAnimator.Rebind();
            m_showRoleUIView.DestroyCacheModel();
            OnShowDrawResult();
        }
    }


    /// <summary>
    /// 顯示抽到的最終結果
    /// </summary>
    private void ShowFinalResult()
    {
        // The first drawn role whose StarLv reaches the value of the settings row with key 128
        // sets the five-star flag, and the scan stops there.
        int roleListCount = m_getDrawResultObj.roleList.Count;
        for (int i = 0; i < roleListCount; i++)
        {
            RoleMain roleMain = new RoleMain(m_getDrawResultObj.roleList[i].roleID);
            if (roleMain.StarLv >= Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 128).value)
            {
                //從資料庫中取得觸發星等數來判定是否會出現給點好評的訊息
                m_IsShowGiveFiveStarDialog = true;
                break;
            }
        }

        // Builds the draw-again expense now so the summary panel can offer it with the current
        // cost.
        DrawExpense _de = DrawAgain_DrawClz();

        DrawMachine.UseDrawItem _outData;
        // If the machine can draw with an item, the draw-again cost becomes that item and its
        // required amount instead of the currency.
        if (m_nowUseDrawMachine.IsCanDrawUseRollBy(_de.eDrawType, out _outData))
        {
            //如果有機票的話，重抽扣除的物品要改成機票
            _de.CostItem = _outData.ItemSetting;
            _de.DrawCost = _outData.RequireAmount;
        }

        // One entry per card, true for characters, in the same order as m_list_CardBackground.
        List<bool> rareRoleLIST = new List<bool>(10);
        /// <summary>
        /// 把真正是角色卡片的大小顏色背景顯示出來
        /// </summary>
        foreach (var _rContain in m_list_CardBackground)
        {
            // IsRole comes from each card's background entry, so the list lines up with the card
            // order in the result.
            rareRoleLIST.Add(_rContain.IsRole);
        }

        if (m_nowUseDrawMachine.IsExistDrawBonusReward())
        {
            // A static field set only when a bonus exists; otherwise whatever value it holds is
            // left unchanged.
            GlobalUIModule.SpecialItem_id = m_nowUseDrawMachine.GetBonusItem().itemID;
        }

        /// <summary>
        /// [unity : 恭喜獲得的抽卡面板]
        /// </summary>
        Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame_withCost<DrawExpense>(m_getDrawResultObj
            , m_nowUseDrawMachine.GetDrawTimes(_de.eDrawType)
            , _de.CostItem.itemID
            , _de.DrawCost
            , _de
            , OnClick_DrawAgainFromGlobalUI
            , OnClick_ConfirmResult
            , rareRoleLIST);
    }

    /// <summary>
    /// 開啟錢箱開關
    /// </summary>
    private void OpenTreasureSwitch()
    {
        // Update reads the pull only while this is true; MouseInput clears it once a release
        // reaches full power.
        m_isTreasureOpen = true;
    }


    /// <summary>
    /// 抽卡後的結果
    /// </summary>
    /// <param name="iGetDrawResultObj"></param>
    private void OnDrawRes(GetObjClass iGetDrawResultObj)
    {
        // The result is stored first, because the controller calls below read
        // m_list_CardBackground.
        SetDrawResultToList(iGetDrawResultObj);
        var goddessController = m_sceneObj_Goddess.GetorAddComponent<GoddessCardsController>();

        if (m_nowDrawExpense.eDrawType == eDrawPlane.SingleDraw)
        {
            GetNowUseMachineUI().OnDrawResEvent();
            // A single draw passes only the first card, so the list must hold at least one card.
            goddessController.SetSingleDrawQuailty(m_list_CardBackground[0], () => { });
        }
        else if (m_nowDrawExpense.eDrawType == eDrawPlane.N_Draw)
        {
            goddessController.SetTenDrawQuailty(m_list_CardBackground, () => { });
        }

        if (IsGetGrandReward())
        {
            // The "Sign" trigger fires only when the stored box reports a grand reward.
            m_goddessAnimator.SetTrigger("Sign");
        }
        // A draw again has no drag step, so the open animation plays straight away and the victory
        // flag is cleared for the new round.
        if (m_nowDrawExpense.IsDrawAgain)
        {
            m_isRolePlayVictoryAnimationOver = false;
            PlayOpenAnimatorState();
        }
    }

    /// <summary>
    /// 設定抽卡結果存入Array供後續抽卡面板使用
    /// </summary>
    /// <param name="iGetDrawResultObj"></param>
    private void SetDrawResultToList(GetObjClass iGetDrawResultObj)
    {
        // The new-role flag from the previous round is cleared before the new result is stored.
        // The card list, the characters to show (repeats also on the duplicate list) and the
        // grand-reward flag are taken from the current expense's box, so m_nowDrawExpense must
        // already belong to this draw.
        m_isGetNewRole = false;
        m_isGetGrandReward = m_nowDrawExpense.UnknowBox.IsGetGrandReward();
        m_getDrawResultObj = iGetDrawResultObj;
        m_list_CardBackground = m_nowDrawExpense.UnknowBox.GetList_BackGround();
        m_queue_DisplayRole.Clear();
        m_list_duplicatRoleMain.Clear();
        foreach (RoleMain role in m_nowDrawExpense.UnknowBox.ToRole_Display())
        {
            m_queue_DisplayRole.Enqueue(role);
            if (m_nowDrawExpense.UnknowBox.IsRepeatRole(role))
            {
                m_list_duplicatRoleMain.Add(role);
            }
        }
    }

    /// <summary>
    /// 確認忒雷瑟柚
    /// </summary>
    private void OnClick_ConfirmResult()
    {
        // Undoes what OnClick_RequestDraw set up: it tells the machine UI, deactivates the scene
        // object for reuse, restores the layout and currency info, and turns the Esc key and
        // broadcasts back on.
        PlaySE("02_ClickBack");
        GetNowUseMachineUI().OnReturnToMainUI();
        m_sceneObj_Goddess.SetActive(false);
        OnSettingUIViewHidenEffect();
        SetDrawOpenOrClose(true);
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.OpenCurrencyInfo);
        /// <summary>
        /// 開啟返回健
        /// </summary>
        Singleton<UIViewStackModule>.Ins.EscKeyEnable = true;
        /// <summary>
        /// 開啟廣播訊息
        /// </summary>
        Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
        if (m_IsShowGiveFiveStarDialog)
        {
            // Runs only if ShowFinalResult found a role at or above the configured star level.
            RPSUtility.Logic.Check_FiveStarDialog();
        }
    }

    /// <summary>
    /// 播放拉動抽卡桿聲音音效
    /// </summary>
    private void PlaySE_PullChain()
    {
        PlaySE("gacha_pullA");
    }
    /// <summary>
    /// m_counter_pullStep counts how many thresholds have been passed and moves one step per call.
    /// At counter 2, power .45 passes .4, so it becomes 3 and returns true. Power .45 again changes
    /// nothing and returns false. Power .35 drops below .4, so it goes back to 2.
    /// </summary>
    private bool IsPlaySE_PullChain(float iInterPow)
    {
        // Holds the step before this call; the return value compares against it.
        byte lEtter = m_counter_pullStep;
        // The bound check stops the index at the list length, 6. At the top, only the downward
        // branch can apply, and it compares against the last threshold, 1.
        if (m_counter_pullStep < m_chain_Sound_Float.Count && iInterPow >= m_chain_Sound_Float[m_counter_pullStep])
        {
            m_counter_pullStep++;
        }
        else if (m_counter_pullStep > 0 && iInterPow <= m_chain_Sound_Float[m_counter_pullStep - 1])
        {
            m_counter_pullStep--;
        }
        return lEtter != m_counter_pullStep;
    }

    void Update()
    {
        // Active only from a first draw until a full pull is released.
        if (m_isTreasureOpen)
        {
            MouseInput();

            // A draw again, or an open loading view, freezes the pull.
            if (!m_nowDrawExpense.IsDrawAgain && !IsLoading())
            {
                if (!isMouseUp)
                {
                    if (isMouseDown && m_goddessAnimator != null && m_sceneObj_Goddess.activeSelf)
                    {
                        // Start y minus current y is positive when dragging down, divided by a
                        // quarter of the screen height. On a 1600-pixel screen the distance is
                        // 400, so dragging from y 900 to 500 gives 1.0, a full pull.
                        m_interPow = (m_starPos.y - m_screenPos.y) / FingureOnDistance;
                        m_goddessAnimator.SetFloat("InterPower", m_interPow);
                    }
                }
                else
                {
                    // After a release short of full power, the pull decays by 0.05 per frame while
                    // it is at least 0. It can end slightly negative, for example 0.03 to -0.02,
                    // and then stops changing.
                    if (m_interPow < 1)
                    {
                        if (m_interPow >= 0)
                        {
                            m_interPow = m_interPow - 0.05f;
                        }
                        if (m_goddessAnimator != null && m_sceneObj_Goddess.activeSelf)
                        {
                            m_goddessAnimator.SetFloat("InterPower", m_interPow);
                        }
                    }
                }
                // A sound plays only when the pull crosses a threshold; reaching 1 plays
                // "gacha_pullB" instead of the chain sound.
                if (IsPlaySE_PullChain(m_interPow))
                {
                    /// <summary>
                    /// 有進入區間才撥放聲音
                    /// </summary>
                    if (m_interPow >= 1)
                    {
                        PlaySE("gacha_pullB");
                    }
                    else
                    {
                        PlaySE_PullChain();
                    }
                }
            }
        }
    }

    private void MouseInput()
    {
        // Start and current positions are set together on press, so the pull starts at 0.
        if (Input.GetMouseButtonDown(0))
        {
            isMouseDown = true;
            isMouseUp = false;
            m_screenPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            m_starPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        if (Input.GetMouseButton(0))
        {
            m_screenPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        if (Input.GetMouseButtonUp(0))
        {
            isMouseDown = false;
            isMouseUp = true;
            /// <summary>
            /// 播放動畫
            /// </summary>
            if (m_interPow >= 1)
            {
                m_isTreasureOpen = false;
                m_interPow = 0;
                //送出教學事件
                if (TeachingModule.InputID_Occur_GetTeachingInputResult_static("05_03"))
                {
                    PlayOpenAnimatorState();
                }
            }
        }
    }
    /// <summary>
    /// 播放寶箱打開的動畫
    /// </summary>
    private void PlayOpenAnimatorState()
    {
        // A single draw plays the one-card state and trigger; every other type plays the ten-card
        // ones. Their finish (index 2 or 5) starts the reveal.
        bool isSingleDraw = (m_nowDrawExpense.eDrawType == eDrawPlane.SingleDraw);
        if (isSingleDraw)
        {
            PlaySE("gacha_1card"); //卡牌直立聲
            PlayAnimaState(eDrawAnima.Open_One);
            m_goddessAnimator.SetTrigger("Summon_InOut-One");
        }
        else
        {
            PlaySE("gacha_10cards");
            PlayAnimaState(eDrawAnima.Open_Ten);
            m_goddessAnimator.SetTrigger("Summon_InOut-Ten");
        }
    }

    /// <summary>
    /// 點擊事件 , 機率預覽池
    /// </summary>
    /// <param name="iDrawMachineData">拉進來抽卡機的資料</param>
    private void OnClick_IntoReviewReward(DrawMachine iDrawMachineData)
    {
        PlaySE("01_ClickInto");
        Singleton<LoadingViewModule>.Ins.Loading(true);
        // Loading is closed in the creation callback, and the preview is filled only if a view
        // actually came back.
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<DrawCardReward_UIView>("Drawcard_Rewards", (DrawCardReward_UIView _drawReward) =>
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
                if (_drawReward != null)
                {
                    _drawReward.InitReviewObject(iDrawMachineData);
                }
            });
    }

    private void OnElementUpdate(Transform iElmtTrans, int iIdx)
    {
        // Cells are activated on reuse and then filled from the list at their index. The scroll's
        // totalCount comes from the same list, so indexes stay in range.
        if (!iElmtTrans.gameObject.activeSelf)
        {
            iElmtTrans.gameObject.SetActive(true);
        }

        iElmtTrans.GetComponent<DrawRewardElement>().SetDrawReward(m_list_PreviewRewardObj[iIdx]);
    }
    /// <summary>
    /// 透過將抽卡機拿到Dictionary存取
    /// </summary>
    /// <param name="iDrawMachine"></param>
    /// <returns></returns>
    private PreviewModule.PreviewObjData GetPreviewObjDataBy(DrawMachine iDrawMachine)
    {
        // The cache is created on first use and keyed by the DrawMachine object. The first request
        // per machine fetches preview data by MachineID, and later ones return the stored object.
        if (m_listDic_rewardData == null)
        {
            m_listDic_rewardData = new System.Collections.Specialized.ListDictionary();
        }
        if (!m_listDic_rewardData.Contains(iDrawMachine))
        {
            /// 這裡會針對傳進來的id取得預覽資料
            var _previewObjData = Singleton<PreviewModule>.Ins.GetDrawCardReward(iDrawMachine.MachineID);
            m_listDic_rewardData.Add(iDrawMachine, _previewObjData);
            return _previewObjData;
        }
        return m_listDic_rewardData[iDrawMachine] as PreviewModule.PreviewObjData;
    }
    private void OnSettingRewardTypeBtn(GameObject iSwitchRewardTypePageBtn, System.Collections.IList iList)
    {
        // A tab with an empty list is hidden, and each tab starts unchecked.
        iSwitchRewardTypePageBtn.SetActive(iList.Count == 0 ? false : true);
        /// <summary>
        /// 進來預設關閉
        /// </summary>
        iSwitchRewardTypePageBtn.GetComponent<Toggle>().isOn = false;
    }

    private void OnClick_LeaveDrawCard()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    private void OnClick_ChangeRewardPage(eRewardType iRType)
    {
        PlaySE("01_ClickInto");
        // Clicking the tab already shown only plays the sound; the list is not rebuilt.
        if (m_lastRType != iRType)
        {
            OnSettingRewardType(iRType);
        }
    }

    private void OnSettingRewardType(eRewardType iRType)
    {
        m_lastRType = iRType;
        m_list_PreviewRewardObj = GetPreviewList(iRType);
        m_scroll_Reward.totalCount = m_list_PreviewRewardObj.Count;
        m_scroll_Reward.RefillCells(0);
    }
    private List<PreviewModule.PreviewBase> GetPreviewList(eRewardType ieRewardType)
    {
        if (ieRewardType == eRewardType.ItemReward)
        {
            return m_drawReward.List_PreviewItem;
        }
        else if (ieRewardType == eRewardType.EquipReward)
        {
            return m_drawReward.List_PreviewEq;
        }
        else if (ieRewardType == eRewardType.RoleReward)
        {
            return m_drawReward.List_PreviewRole;
        }
        // Covers None, giving an empty list so the scroll shows zero cells.
        return new List<PreviewModule.PreviewBase>();
    }
    private void OnRewardClose()
    {
        PlaySE("02_ClickBack");
        Layout(eDrawCard.Reward).SetActive(false);
    }

    /// <summary>
    /// A cell component for the reward preview scroll. Awake finds the name text and adds an icon
    /// loader under "Item_root". SetDrawReward fills both from one preview entry.
    /// </summary>
    public class DrawRewardElement : SubUIBase
    {
        private CacheIcon_SubUI m_cacheIcon_SubUI;
        private GameObject m_txt_Name;

        void Awake()
        {
            m_txt_Name = GetGO("Text_name");
            m_cacheIcon_SubUI = GetGO("Item_root").AddComponent<CacheIcon_SubUI>();
        }

        public void SetDrawReward(PreviewModule.PreviewBase iDrawReward)
        {
            // The name is written only inside the icon callback, after the icon is set; role icons
            // also get the long-press handler.
            m_cacheIcon_SubUI.SetIcon(iDrawReward, (IconBase iIconBase) =>
            {
                if (iIconBase is RoleMainIcon)
                {
                    (iIconBase as RoleMainIcon).LongPressEnterLibary();
                }
                m_txt_Name.SetText(iDrawReward.ToString());
            });
        }
    }
}
