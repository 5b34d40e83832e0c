/*
 * Builds and runs the in-app purchase store screen. Start hides home-screen elements and wires
 * buttons found by child name, then requests the cash item list; once that arrives it builds the
 * product rows and month card, then requests the subscription list and builds that block. Normal
 * products and the month card share one buy-detail window, whose buy button is rebound on each
 * open to the item shown. A purchase goes through IAPModule.BuyProduct, then a server request,
 * then refreshes the affected UI and clears cached deposit and month card data. Rows under the
 * list container must keep the same order as the sorted cash item list, because several refresh
 * methods read both by one shared index. A 3D shopkeeper is shown through a render camera, and its
 * animation and speech follow the NPC state kept on IAPModule.
 */
using UnityEngine;
using UnityEngine.UI;
using UISpace;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using com.teldatia.game.protobuf;
using eGameText;
using ExcelEnum;
using UIPhrase = eGameText.UIPhrase;

/// <summary>
/// Screen view. Most fields start null and are filled either in Start or in the network callbacks
/// it registers, so a method that uses a field must not run before the step that fills it.
/// </summary>
public class IAPStore_UIView : MainUIBase {

    /// <summary>
    /// Return button created in Start; its close event is wired to OnEscKeyCalled, so it behaves
    /// like the Esc key.
    /// </summary>
    private GameObject m_backHomeBtn;

    #region 商店人物
    /// <summary>
    /// Render camera created asynchronously by Create3DModelCamera; it stays null until that
    /// callback runs, which is why exit checks it before destroying.
    /// </summary>
    private GameObject m_role3DCamera = null;
    private GameObject m_role3DCameraRoot = null;
    private GameObject m_npcTalkText = null;
    /// <summary>
    /// Animator and AnimatorController are only assigned inside PlayNpcHelloAnimator, after its 0.5
    /// second wait, so NpcStatesUpdate relies on that having happened first.
    /// </summary>
    private Animator m_Animator;
    private AnimatorController m_AnimatorController;
    #endregion

    #region 購買資訊視窗
    /// <summary>
    /// Shared by normal products and the month card; whichever detail opened last decides what the
    /// buy button purchases.
    /// </summary>
    private GameObject m_buyDetail_Window;//購買資訊視窗
    private GameObject m_buyDetail_CancelBtn;// 取消購買
    private GameObject m_buyDetail_BuyBtn;//確認購買
    private GameObject m_buyDetail_MoneyText;// 購買款項
    private GameObject m_buyDetail_RewardText;// 購買獎勵
    /// <summary>
    /// Banner holder inside the buy-detail window; SetIconUI clears it before each new banner is
    /// loaded.
    /// </summary>
    private GameObject m_item_IconRoot;//Items
    #endregion

    /// <summary>
    /// Cached in Start. Until then it is null, which the guard in UpdateRewardStateUI covers for
    /// the first frames.
    /// </summary>
    private IAPModule m_IAPModule;

    #region iap清單
    /// <summary>
    /// Container whose children are the cloned product rows; each child index i maps to
    /// m_cashItemClassList[i].
    /// </summary>
    private GameObject m_listMain;
    /// <summary>
    /// Templates that are cloned per item. Text set on them in Start is copied into every clone.
    /// </summary>
    private GameObject m_listSample;
    private GameObject m_listSample_Ad;
    #endregion

    #region 月卡
    /// <summary>
    /// Month card controls, looked up in Start and bound in SetMonthCardUI once the cash list has
    /// arrived.
    /// </summary>
    private GameObject m_monthCard_OpenBtn;
    private GameObject m_monthCard_CloseBtn;
    private GameObject m_monthCard_Window;
    private GameObject m_monthCard_RewardText;
    private GameObject m_monthCard_DaysText;
    private GameObject m_monthCard_BuyDetailBtn;
    private GameObject m_monthCard_BuyMoneyText;
    private GameObject m_monthCard_IconRoot;
    /// <summary>
    /// May be missing from the prefab, so every use checks it for null first.
    /// </summary>
    private GameObject monthTipText;//提示用
    #endregion

    #region 訂閱
    /// <summary>
    /// Subscription references are only looked up in SetSubscriptionObjectUI, and only when the
    /// subscription list is non-empty.
    /// </summary>
    private GameObject m_subscription_UIObj;// 訂閱玩法的ui區塊
    private GameObject m_subscription_Banner;// 訂閱玩法的icon橫幅
    private GameObject m_subscription_window_Btn;// 特效購買按鈕
    private GameObject m_subscription_window_BtnText;// 特效購買按鈕的文字區塊
    private GameObject m_subscription_not_buyText;//未擁有特效的提示文字
    private GameObject m_subscription_tip_infoUI;// 提示資訊的ui區域
    private GameObject m_subscription_idText;//特效名稱
    private GameObject m_subscription_giftName;//得到物品的名稱
    private GameObject m_subscription_detail_window;// 訂閱玩法的詳細視窗
    private GameObject m_subscription_listMain;// 訂閱玩法清單的生成點
    private GameObject m_subscription_listSample;// 訂閱玩法清單的參照點
    /// <summary>
    /// Decides whether the subscription detail window starts open; read in SetSubscriptionObjectUI
    /// after the subscription list arrives.
    /// </summary>
    private Boolean m_subscription_open_state = false;// 判斷訂閱玩法的狀態
    /// <summary>
    /// 約定式遞迴  由接續式帶入或出場式傳出的資料(有需要才編寫之)
    /// ++每個畫面都有基本的隱藏與再出現，此約定式遞迴是提供帶入資料與取回時所需要的東西++
    /// </summary>
    /// <param name="iObject"></param>
    public override void OnCreateUISend(params object[] iObject)
    {
        // Only the first argument is read, and it must be a boxed bool or the cast throws. It has
        // to be sent before the subscription callback runs to take effect.
        if (iObject.Length > 0)
        {
            m_subscription_open_state = (Boolean)iObject[0];
        }
    }
    #endregion

    /// <summary>
    /// Immediate close: destroys the view without the dismiss transition, then runs exit to restore
    /// the home scene and clear module data.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        Destroy(gameObject);
        exit();
    }

    /// <summary>
    /// Starts the dismiss transition, which destroys the view when it finishes. exit runs at once
    /// rather than waiting for the transition.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        OnUIDismiss(() => DesrtoyUIView_MySelf());
        exit();
    }

    /// <summary>
    /// Re-activates the view so the loading screen parented under it can show, then destroys the
    /// view.
    /// </summary>
    public override void OnUIMessage(params object[] iObject)
    {
        gameObject.SetActive(true);//載入畫面存在於本UIView下
        DesrtoyUIView_MySelf();
    }

    /// <summary>
    /// OnUpdateUI replays the happy animation only while the state set by a purchase callback is
    /// still Idle_Happy_Done. The VIP level-up check runs on every update.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
        if (m_IAPModule.m_NPCStatesType == eNpc_IAPStore_Type.Idle_Happy_Done)
        {
            NpcStatesUpdate();
        }

        Singleton<VipModule>.Ins.ShowVipLevelUp();
    }

    /// <summary>
    /// Order matters here: m_IAPModule is cached before Create3DModelCamera, whose callback reads
    /// it. Both list requests are issued last, and their callbacks fill every list-dependent field.
    /// </summary>
    private void Start()
    {
        //關閉主畫面背景
        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
        {
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
        }

        //關閉Home畫面可能出現的物件
        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);
        ///關閉角色换装用的3D角色
        EditTeamUIView_Base.CloseRTCamera();
        //關閉Global UI的  角色訊息與聊天窗(不desdroy) 因為此畫面會UIView位置，造成這兩個UIView的模型跑出畫面上
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);
        //關閉Global UI的  聊天窗的小便便(不desdroy)   因為此畫面會UIView位置，造成聊天窗打開時會看到便便
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);


        //建立Return按鈕
        m_backHomeBtn = CreateReturnButton_AndAutoAddParent();
        // The component is added once and then fetched again for each setup call.
        m_backHomeBtn.AddComponent<ReturnBtnScript>();
        m_backHomeBtn.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.IAPStore);
        m_backHomeBtn.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled);
        CreateHomeButton_AndAutoAddParent();
        m_IAPModule = Singleton<IAPModule>.Ins;

        #region 商店人物相關
        Create3DModelCamera();
        // The speech bubble stays hidden until PlayNpcHelloAnimator shows it with the greeting
        // line.
        m_npcTalkText = GetGO(GetGO("Talk_frame").transform, "Text");
        Utility.CloseBestFit(m_npcTalkText.GetComponent<Text>());
        m_npcTalkText.SetActive(false);
        #endregion

        #region 購物詳細視窗
        m_buyDetail_Window = GetGO("Window");

        // 購物取消按鈕
        m_buyDetail_CancelBtn = GetGO(m_buyDetail_Window.transform, "Cancel_btn");
        ExtendFunction.SetText(GetGO(m_buyDetail_CancelBtn.transform, "Text"), GetGameText(UIPhrase.Global.Cancel_text));

        // 確認購買按鈕
        m_buyDetail_BuyBtn = GetGO(m_buyDetail_Window.transform, "Buy_btn");
        ExtendFunction.SetText(GetGO(m_buyDetail_BuyBtn.transform, "Text"), GetGameText(UIPhrase.Global.buy));

        m_buyDetail_MoneyText = GetGO(GetGO(m_buyDetail_Window.transform, "Cost").transform, "Text");

        m_buyDetail_RewardText = GetGO(m_buyDetail_Window.transform, "GoodsText");

        m_item_IconRoot = GetGO(m_buyDetail_Window.transform, "ItemRoot");

        //==============取消購買
        m_buyDetail_CancelBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            SoundModule.Ins.PlaySE("02_ClickBack");
            m_buyDetail_Window.SetActive(false);
        };

        //==============購買項目
        m_buyDetail_BuyBtn.AddComponent<BtnClickEvent>();
        #endregion

        #region iap清單
        //儲存清單的位置
        m_listMain = GetGO(GetGO("ItemListUI").transform, "content");
        //清單範例
        m_listSample = GetGO(GetGO("ItemListUI").transform, "list_Copy");
        //廣告清單範例
        m_listSample_Ad = GetGO(GetGO("ItemListUI").transform, "list_Copy_Ad");

        #region 初回第一次購買
        ExtendFunction.SetText(GetGO(GetGO("Favorable").transform, "Text"), eGameText.UIPhrase.Iap.firstIAP_text);

        // Set on the template before any row is cloned, so every product row inherits the tag
        // text.
        ExtendFunction.SetText(GetGO(GetGO(m_listSample.transform, "Tag").transform, "Text"), eGameText.UIPhrase.Iap.activity_tip);

        ExtendFunction.SetText(GetGO(GetGO(m_listSample_Ad.transform, "Tag").transform, "Text_Tag_Ad"), eGameText.UIPhrase.Iap.iap_ad_product_tag);

        #endregion
        #endregion

        #region 月卡/訂閱
        //打開月卡按鈕
        m_monthCard_OpenBtn = GetGO("MonCard_btn");
        ExtendFunction.SetText(GetGO(m_monthCard_OpenBtn.transform, "Text"), GetGameText(UIPhrase.MonthCard.buy_iap));

        //月卡詳細視窗
        m_monthCard_Window = GetGO("MonCard_window");

        m_monthCard_RewardText = GetGO(m_monthCard_Window.transform, "Get_Text");

        ExtendFunction.SetText(GetGO(m_monthCard_Window.transform, "days_Tip_Text"), GetGameText(UIPhrase.MonthCard.use_days));
        ExtendFunction.SetText(GetGO(m_monthCard_Window.transform, "Tip_Text"), GetGameText(UIPhrase.MonthCard.buy_again));

        m_monthCard_DaysText = GetGO(m_monthCard_Window.transform, "days_Text");

        m_monthCard_BuyDetailBtn = GetGO(m_monthCard_Window.transform, "Recover_btn");

        m_monthCard_BuyMoneyText = GetGO(m_monthCard_BuyDetailBtn.transform, "Text");

        m_monthCard_CloseBtn = GetGO(m_monthCard_Window.transform, "Btn_Close");

        m_monthCard_IconRoot = GetGO(m_monthCard_Window.transform, "monIconRoot");

        //關閉月卡的詳細資訊
        m_monthCard_CloseBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            SoundModule.Ins.PlaySE("02_ClickBack");
            m_monthCard_Window.SetActive(false);
        };

        // Opens the month card rule page through OnClick_IntoSystemTutorial.
        GetGO(m_monthCard_Window.transform, "Info_Btn").AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_IntoSystemTutorial;


        //月卡/訂閱才顯示的提示文字
        monthTipText = GetGO("RewardTipText");
        if (monthTipText != null)
        {
            ExtendFunction.SetText(monthTipText, GetGameText(UIPhrase.Iap.monthTip));
        }

        // 訂閱玩法的橫幅創建
        m_subscription_UIObj = GetGO("Subscribe");
        // Kept hidden until SetSubscriptionObjectUI confirms there is at least one subscription.
        m_subscription_UIObj.SetActive(false);
        #endregion

        // The same platform value is passed to both the cash list request and the subscription
        // request.
        int _platform = RPS_ProjectSettings.ClientOS_Platform();
        // 網路初始化
        Singleton<IAPStoreNetWorkModule>.Ins.RequestCashItemListPacket(1, _platform, Singleton<IAPStoreNetWorkModule>.Ins.IAP_CashType(), RPS_ProjectSettings.PurchaseChannelType, () =>
        {
            SetIAPListUI();
            UpdateFirstBuyUI();
            SetRewardIcon();
            SetMonthCardUI();
            UpdateMonthCardUI();

            //抓取訂閱相關資料
            Singleton<IAPStoreNetWorkModule>.Ins.RequestSubscriptionListPacket(_platform, Singleton<IAPStoreNetWorkModule>.Ins.IAP_CashType(), RPS_ProjectSettings.PurchaseChannelType, () =>
            {
                SetSubscriptionObjectUI();
                SetSubscriptionUI();
                SetSubscriptionDetailUI();
                UIInitEnd();
            });
        });

        #region 日本客製化
        // Shown only when the JP flag is set; each of its two buttons opens a rule URL read from
        // other settings.
        GameObject jpOnlyBtn = GetGO("JpOnly_Btn");
        //依照地區 顯示規章按鈕 UI
        jpOnlyBtn.SetActive(RPS_ProjectSettings.isVersion_JpOnlyJ);
        if (jpOnlyBtn.activeSelf)
        {
            GameObject btn1 = GetGO("JpOnly_btn1");
            ExtendFunction.SetText(GetGO(btn1.transform, "Text"), GetGameText(UIPhrase.Iap.ruleBtnName1));
            btn1.AddComponent<BtnClickEvent>().OnBtnClickCall = () => Application.OpenURL(GetOtherSettingJpStr(eOtherSettings.Jp_IAP_RuleUrl_1));

            GameObject btn2 = GetGO("JpOnly_btn2");
            ExtendFunction.SetText(GetGO(btn2.transform, "Text"), GetGameText(UIPhrase.Iap.ruleBtnName2));
            btn2.AddComponent<BtnClickEvent>().OnBtnClickCall = () => Application.OpenURL(GetOtherSettingJpStr(eOtherSettings.Jp_IAP_RuleUrl_2));
        }

        //按鈕列，公司規範：台灣商店用
        if (RPS_ProjectSettings.isVersion_TwOnlyR)
        {
            // The TW build reuses the same button bar: it forces the bar visible, hides the second
            // button and the talk frame, and makes the first button open a warning dialog instead
            // of a URL.
            jpOnlyBtn.SetActive(true);
            GetGO(jpOnlyBtn.transform, "JpOnly_btn2").SetActive(false);
            GetGO(jpOnlyBtn.transform, "Talk_frame").SetActive(false);
            GameObject btn1 = GetGO("JpOnly_btn1");
            ExtendFunction.SetText(GetGO(btn1.transform, "Text"), GetGameText(UIPhrase.Iap.iap_warring_title));
            btn1.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                    GetGameText(UIPhrase.Iap.iap_warring_title),
                    GetGameText(GuideSentence.iap_warring_context)
                    );
            };
        }
        #endregion
    }

    /// <summary>
    /// Runs every frame; UpdateRewardStateUI returns early until the module and the list have
    /// loaded.
    /// </summary>
    private void Update()
    {
        UpdateRewardStateUI();
    }

    /// <summary>
    /// 讀取TB_CashItem中的資料，並建立商品清單
    /// </summary>
    private void SetIAPListUI()
    {
        // Sorting by ascending sequence fixes the row order. The later index-based refresh methods
        // depend on this order matching the children of m_listMain.
        m_IAPModule.m_cashItemClassList.Sort((x, y) => x.sequence.CompareTo(y.sequence));
        for (int i = 0; i < m_IAPModule.m_cashItemClassList.Count; i++)
        {
            CashItemClass _cashItemClz = m_IAPModule.m_cashItemClassList[i];
            // A negative serialID marks an ad-reward entry, which uses a different template and
            // behaviour than a paid product.
            if (IsAdReward(_cashItemClz))
            {
                OnCreateAdReward(_cashItemClz);
            }
            else
            {
                OnCreateGeneralProduct(_cashItemClz);
            }
        }
    }

    bool IsAdReward(CashItemClass iCashItemClz)
    {
        // For example, serialID -1 is treated as an ad reward, while 0 or any positive ID is a
        // normal product.
        return iCashItemClz.serialID < 0;
    }

    /// <summary>
    /// 一般类型商品建立
    /// </summary>
    void OnCreateGeneralProduct(CashItemClass iCashItemClz)
    {
        // Clones the template into the list container in sorted order, so row i matches list entry
        // i.
        GameObject _listui = Instantiate(m_listSample);
        Utility.AddChild(_listui, m_listMain);
        _listui.SetActive(true);

        #region IAP插圖
        // A banner of "-1" or an empty string means no illustration, so nothing is loaded.
        if (iCashItemClz.iconbanner != "-1" && !string.IsNullOrEmpty(iCashItemClz.iconbanner))
        {
            // The loading count goes up before the async prefab load and down in its callback,
            // keeping the loading view up until the banner is attached.
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iCashItemClz.iconbanner, _obj =>
            {
                Utility.AddChild(_obj, GetGO(_listui.transform, "ItemRoot"));
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
            });
        }
        #endregion IAP插圖

        #region IAP按鈕設定
        GameObject _btn_gameObject = _listui.transform.Find("Btn_Buy").gameObject;

        //價格顯示
        GameObject _textObj = GetGO(_btn_gameObject.transform, "Text_Buy");
        SetMoneyUI(iCashItemClz.price, iCashItemClz.identifier, _textObj);

        // The whole row is the click target, and it passes this item to the detail handler.
        _listui.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iCashItemClz, OnGoodsDetailBtnClick);
        #endregion IAP按鈕設定

        #region 贈送物設定
        //如果沒有啟動贈送物功能則隱藏
        if (iCashItemClz.refillActiveID == -1)
        {
            _listui.transform.Find("Tag").gameObject.SetActive(false);
            _listui.transform.Find("Box").gameObject.SetActive(false);
        }
        #endregion 贈送物設定
    }

    void OnCreateAdReward(CashItemClass iCashItemClz)
    {
        // Ad rows take the same list container as products, so they still take up an index
        // position in it.
        GameObject _adUI = Instantiate(m_listSample_Ad);
        Utility.AddChild(_adUI, m_listMain);
        // The clone is activated before GetorAddComponent, so AdRewardUI.Awake resolves its child
        // references before OnSettingLayout uses them.
        _adUI.SetActive(true);
        AdRewardUI _adRewardUI = _adUI.GetorAddComponent<AdRewardUI>();
        _adRewardUI.OnSettingLayout(iCashItemClz);
        _adRewardUI.SetClickEvent_ReceiveReward(OnClick_AdReward);
    }

    /// <summary>
    /// 僅執行一次僅抓取FirstBuy的狀態再顯示UI，省略在update中需要重複抓取資訊
    /// </summary>
    private void UpdateFirstBuyUI()
    {
        // Run once after loading and again after purchases, not every frame. It shows the
        // first-purchase badge and the diamond total for each non-ad row.
        for (int i = 0; i < m_listMain.transform.childCount; i++)
        {
            CashItemClass _cashItemClz = m_IAPModule.m_cashItemClassList[i];
            if (!IsAdReward(_cashItemClz))
            {
                GameObject _goSelf = m_listMain.transform.GetChild(i).gameObject;
                GetGO(_goSelf.transform, "Favorable").SetActive(m_IAPModule.OnFirstBuyStates(_cashItemClz.serialID));

                // Example: amount 100, extra_amount 20 and first_amount 100 with the
                // first-purchase bonus available gives 220, followed by the first-purchase suffix
                // text. Without the bonus it shows 120.
                int _diamondAmount = _cashItemClz.amount + _cashItemClz.extra_amount;
                string _str_firstIAP_add_text = string.Empty;
                if (m_IAPModule.OnFirstBuyStates(_cashItemClz.serialID))
                {
                    _diamondAmount += _cashItemClz.first_amount;
                    _str_firstIAP_add_text = GetGameText(UIPhrase.Iap.firstIAP_add_text);
                }
                string _diamond_total = string.Format(GetGameText(UIPhrase.Iap.diamond_total), _diamondAmount) + _str_firstIAP_add_text;
                ExtendFunction.SetText(GetGO(_goSelf.transform, "DiamondText"), _diamond_total);
            }
        }

        // Also refreshes the gift usage counts, since those can change after a purchase.
        SetRewardUseTime();
    }

    /// <summary>
    /// 每秒更新商品的狀態
    /// </summary>
    private void UpdateRewardStateUI()
    {
        // Guards against running before Start has cached the module or before the cash list has
        // arrived.
        if (m_IAPModule == null || m_listMain == null || m_IAPModule.m_cashItemClassList.Count <= 0)
            return;

        for (int i = 0; i < m_listMain.transform.childCount; i++)
        {
            CashItemClass _cashItemClz = m_IAPModule.m_cashItemClassList[i];
            // Only rows with a gift activity are toggled. Tag and Box follow OnActivityStates on
            // every frame, so they appear or disappear as the activity starts or ends.
            if (_cashItemClz.refillActiveID != -1)
            {
                GameObject _goSelf = m_listMain.transform.GetChild(i).gameObject;

                bool _bool = m_IAPModule.OnActivityStates(_cashItemClz.serialID);

                //控制特殊標籤
                _goSelf.transform.Find("Tag").gameObject.SetActive(_bool);

                //控制贈送物的顯隱
                _goSelf.transform.Find("Box").gameObject.SetActive(_bool);
            }
        }
    }

    /// <summary>
    /// 設定贈送物的使用次數
    /// </summary>
    public void SetRewardUseTime()
    {
        // For each non-ad row the count text is hidden first, and shown again only when the
        // activity is on and it has a limited reward amount.
        for (int i = 0; i < m_listMain.transform.childCount; i++)
        {
            CashItemClass _cashItemClz = m_IAPModule.m_cashItemClassList[i];
            if (!IsAdReward(_cashItemClz))
            {
                GameObject _goSelf = m_listMain.transform.GetChild(i).gameObject;

                GameObject _numtext = GetGO(GetGO(_goSelf.transform, "Box").transform, "Text");
                _numtext.SetActive(false);

                if (m_IAPModule.OnActivityStates(_cashItemClz.serialID))
                {
                    RefillActiveDataClass _refillActiveData = m_IAPModule.GetRefillActiveData(_cashItemClz.refillActiveID);

                    int _rewardItemAmount = _refillActiveData.rewardItemAmount;
                    if (_rewardItemAmount != -1)
                    {
                        // Example: rewardItemAmount 5 and refillActiveTime 2 show 3 remaining out
                        // of 5. A rewardItemAmount of -1 leaves the text hidden.
                        int _use_time = _rewardItemAmount - _cashItemClz.refillActiveTime;
                        string _str = string.Format(GetGameText(eGameText.UIPhrase.Global.can_ues_time), _use_time, _rewardItemAmount);
                        ExtendFunction.SetText(_numtext, _str);
                        _numtext.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 設定贈送物的icon
    /// </summary>
    public void SetRewardIcon()
    {
        // For each non-ad row, clears the gift icons and, if the activity is on, loads the gift
        // item icon and makes it open the reward detail dialog.
        for (int i = 0; i < m_listMain.transform.childCount; i++)
        {
            CashItemClass _cashItemClz = m_IAPModule.m_cashItemClassList[i];
            if (!IsAdReward(_cashItemClz))
            {
                GameObject _goSelf = m_listMain.transform.GetChild(i).gameObject;

                GameObject _iconRoot = GetGO(_goSelf.transform, "Box_Root");

                //先清空贈送物的icon
                for (int childNum = 0; childNum < _iconRoot.transform.childCount; childNum++)
                {
                    // Unity's Destroy is deferred to the end of the frame, so childCount stays the
                    // same during this loop and every old icon is visited.
                    Destroy(_iconRoot.transform.GetChild(childNum).gameObject);
                }

                //依照每個商品的項目設行設定設定贈送物的icon
                if (m_IAPModule.OnActivityStates(_cashItemClz.serialID))
                {
                    RefillActiveDataClass _refillActiveData = m_IAPModule.GetRefillActiveData(_cashItemClz.refillActiveID);
                    Item _rewardItem = new Item(_refillActiveData.rewardItemChangeID, _refillActiveData.rewardItemAmount);

                    // This return leaves the whole method, so rows after one whose reward item has
                    // no setting data get no icon on this call.
                    if (_rewardItem.ItemDataSetting == null)
                        return;

                    Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                    Singleton<GlobalIconModule>.Ins.GetItemIcon(_rewardItem, (Item item_item, ItemIcon _itemIcon) =>
                    {
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();

                        // The row's icon root can be destroyed before the icon finishes loading,
                        // for example when the screen closes. Unity's null check catches that, and
                        // the stray icon is destroyed instead of attached.
                        if (_iconRoot == null && _itemIcon.gameObject != null)
                        {
                            DestroyObject(_itemIcon.gameObject);
                            return;
                        }

                        Utility.AddChild_OnlyMe(_itemIcon.gameObject, _iconRoot);

                        // The icon object may already carry a click component, so it is reused
                        // rather than added twice.
                        if (_itemIcon.gameObject.GetComponent<BtnClickEvent>() == null)
                        {
                            _itemIcon.gameObject.AddComponent<BtnClickEvent>();
                        }
                        _itemIcon.gameObject.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(_refillActiveData, OnReWardDetailBtnClick);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Public refresh of both the gift counts and the gift icons.
    /// </summary>
    public void UpdateRewardUI()
    {
        SetRewardUseTime();
        SetRewardIcon();
    }

    #region 設定購買項目的詳細資訊
    /// <summary>
    /// Always clears m_item_IconRoot, whatever iconRoot is passed. iOpenView runs only after the
    /// banner is attached, or at once when there is no banner, so windows open with their art
    /// already in place.
    /// </summary>
    private void SetIconUI(string iIconAssetId, GameObject iconRoot, Action iOpenView)
    {
        //先清空商品的icon
        for (int childNum = 0; childNum < m_item_IconRoot.transform.childCount; childNum++)
        {
            Destroy(m_item_IconRoot.transform.GetChild(childNum).gameObject);
        }

        if (iIconAssetId != "-1" && !string.IsNullOrEmpty(iIconAssetId))
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iIconAssetId, _obj =>
            {
                Utility.AddChild_OnlyMe(_obj, iconRoot);

                iOpenView.Invoke();
            });
        }
        else
        {
            iOpenView.Invoke();
        }
    }

    /// <summary>
    /// Builds the price label from the module's currency label, which picks between the JP and USD
    /// texts, and its formatted price, combined through the money_format text.
    /// </summary>
    private void SetMoneyUI(string iPrice, string identifier, GameObject iText)
    {
        string _moneyTypeStr = m_IAPModule.GetMoneyTypeToShow(identifier, GetGameText(eGameText.UIPhrase.Global.JPMoneyUseType), GetGameText(UIPhrase.Global.money_type_usd));
        string _priceStr = m_IAPModule.GetPriceToShow(iPrice, identifier);
        ExtendFunction.SetText(iText, string.Format(GetGameText(UIPhrase.Global.money_format), _moneyTypeStr, _priceStr));
    }

    private void SetBuyDetailUI(string iRewardStr, CashItemClass iData)
    {
        ExtendFunction.SetText(m_buyDetail_RewardText, iRewardStr);

        SetMoneyUI(iData.price, iData.identifier, m_buyDetail_MoneyText);
    }
    #endregion

    #region 按鈕功能設定
    /// <summary>
    /// Fills the shared detail window for a normal product. The diamond description includes the
    /// first-purchase free amount only while that bonus is still available.
    /// </summary>
    private void OnGoodsDetailBtnClick(bool iBtnStatus, CashItemClass iData)
    {
        SoundModule.Ins.PlaySE("01_ClickInto");

        string _firstIAP_free_text = string.Empty;
        if (m_IAPModule.OnFirstBuyStates(iData.serialID))
        {
            _firstIAP_free_text = string.Format(GetGameText(UIPhrase.Iap.firstIAP_free_text), iData.first_amount);
        }
        //狀態 x本購買獲得鑽石資訊
        string _des = string.Format(GetGameText(GuideSentence.rule_diamond_tip_get_detail), iData.amount, iData.extra_amount, _firstIAP_free_text);
        SetBuyDetailUI(_des, iData);

        // The window is shown from SetIconUI's callback, after the banner has loaded.
        SetIconUI(iData.iconbanner, m_item_IconRoot, () => m_buyDetail_Window.SetActive(true));

        // The buy target is rebound on every open, so the button always buys the item the window
        // is showing.
        m_buyDetail_BuyBtn.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iData, OnIAPBuyBtnClick, "-1");// Callback要在這裡在加，不然會與IPA開窗功能衝突
    }

    /// <summary>
    /// Asks AdModule for the reward only while uses remain, and hands it OnRemainCountUpdate so the
    /// row refreshes afterwards. Otherwise it shows the used-up hint.
    /// </summary>
    void OnClick_AdReward(AdRewardUI iAdRewardUI)
    {
        if (iAdRewardUI.IsRemainCount())
        {
            Singleton<AdModule>.Ins.Request_IapStoreAdReward(iAdRewardUI.OnRemainCountUpdate);
        }
        else
        {
            HintViewMessge(eGameText.UIPhrase.Iap.count_have_been_used);
        }
    }

    /// <summary>
    /// Looks up the ItemChangeData entries for the reward's change ID and shows them as an icon
    /// list dialog. If the lookup returns null, nothing is shown.
    /// </summary>
    private void OnReWardDetailBtnClick(bool iBtnStatus, RefillActiveDataClass iData)
    {
        SoundModule.Ins.PlaySE("01_ClickInto");

        string _titel = Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.title_system);
        string _content = Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.message_box_item);
        List<ItemChangeData> _rewardItemList = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<ItemChangeData>>(ExcelEnum.ItemChangeData.fromItemID, iData.rewardItemChangeID, true);
        if (_rewardItemList == null)
        {
            return;
        }
        GetObjClass _getObjClass = RPSUtility.Convert.ToGetObjClass(_rewardItemList);
        Singleton<GlobalUIModule>.Ins.OneBtnOK_TextDialogWithIconList(_titel, _content, _getObjClass, () => { });
    }
    /// <summary>
    /// Purchase flow: loading on, save the IAP type, then BuyProduct with the identifier, price_nt
    /// parsed as an integer, and amount plus extra_amount. int.Parse throws if price_nt is not an
    /// integer string.
    /// </summary>
    private void OnIAPBuyBtnClick(bool iBtnStatus, CashItemClass iData)
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        Singleton<IAPModule>.Ins.SaveIapType(iData);

        //執行iap商品購買            
        m_IAPModule.BuyProduct(iData.identifier, int.Parse(iData.price_nt), (iData.amount + iData.extra_amount), iIapProductData =>
        {
            // Setting Idle_Happy_Done here is what makes OnUpdateUI play the happy NPC reaction.
            // The first-purchase display is refreshed both after the store purchase and again
            // after the server reply.
            m_IAPModule.m_NPCStatesType = eNpc_IAPStore_Type.Idle_Happy_Done;
            UpdateFirstBuyUI();

            //成功購買後 重發購物Request
            Singleton<IAPStoreNetWorkModule>.Ins.RequestPurchasePacket(iData, iIapProductData, () =>
            {
                m_IAPModule.m_NPCStatesType = eNpc_IAPStore_Type.Idle_Happy_Done;
                UpdateFirstBuyUI();

                // 购买了礼包之后   需要清除一下数据   重新拉取
                Singleton<DepositModule>.Ins.DepositDataList.Clear();
                Singleton<MonthCardModule>.Ins.RestMonthInfoClassList();
                Singleton<NewIAPModule>.Ins.NewIAPDepositDataList.Clear();
            },
            () =>
            {
                // The second callback passed to RequestPurchasePacket is the one that closes the
                // detail window and turns loading off.
                m_buyDetail_Window.SetActive(false);
                Singleton<LoadingViewModule>.Ins.Loading(false);
            });

        });
    }
    #region 特殊點擊功能
    /// <summary>
    /// 開啟系統教學
    /// </summary>
    void OnClick_IntoSystemTutorial()
    {
        // The loading count is released in the callback after the rule page has received its month
        // card title and body.
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Rule>("Global_MainUI_rule", iUIView =>
        {
            iUIView.ShowRuleView(GetGameText(eGameText.GuideSentence.rule_monthCard_title), GetGameText(eGameText.GuideSentence.rule_monthCard));
            Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
        });
    }
    #endregion 特殊點擊功能
    #endregion


    #region 月卡
    #region 一般顯示設定
    /// <summary>
    /// 設定月卡Ui相關資料
    /// </summary>
    private void SetMonthCardUI()
    {
        // Only the first month card entry is used. Both click handlers are added only when that
        // entry exists, and the open button is hidden otherwise.
        if (m_IAPModule.m_cashMonthCardDataList.Count > 0)
        {
            CashItemClass _data = m_IAPModule.m_cashMonthCardDataList[0];
            string _price = _data.price;
            SetMoneyUI(_data.price, _data.identifier, m_monthCard_BuyMoneyText);

            #region 建立購買資訊彈跳
            // SetMonthCardUI runs once, from the cash list callback, so this component is added a
            // single time.
            m_monthCard_BuyDetailBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                SoundModule.Ins.PlaySE("01_ClickInto");
                // dailyDiamond is formatted into the free-info text, which then fills the third
                // slot of the same diamond description used by normal products.
                string monCard_Formula = string.Format(GetGameText(eGameText.UIPhrase.MonthCard.freeInfo), _data.dailyDiamond);
                string _des = string.Format(GetGameText(GuideSentence.rule_diamond_tip_get_detail), _data.amount, _data.extra_amount, monCard_Formula);
                SetBuyDetailUI(_des, _data);

                SetIconUI(
                    _data.iconbanner,
                    m_item_IconRoot,
                    () => m_buyDetail_Window.SetActive(true)
                );
                m_buyDetail_BuyBtn.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(_data, OnBuyMonthCardBtnClick, "-1");
            };
            #endregion 建立購買資訊彈跳

            m_monthCard_OpenBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                SoundModule.Ins.PlaySE("01_ClickInto");
                // The card window opens only when status info is present; without it the click
                // just plays the sound.
                if (m_IAPModule.m_cashMonthCardInfoList.Count > 0)
                {
                    SetIconUI(
                        _data.iconbanner,
                        m_monthCard_IconRoot,
                        () => m_monthCard_Window.SetActive(true)
                    );
                }
            };
        }

        //設定月卡按鈕的顯隱
        m_monthCard_OpenBtn.SetActive(m_IAPModule.m_cashMonthCardDataList.Count > 0);

        //月卡/訂閱才顯示的提示文字
        if (monthTipText != null)
        {
            monthTipText.SetActive(m_IAPModule.m_cashMonthCardDataList.Count > 0);
        }
    }
    #endregion 一般顯示設定

    #region 設定月卡狀態改變會動態更新的項目
    /// <summary>
    /// Needs both the card data and the status info. When days is 0 or less the buy_non text is
    /// shown and the buy button stays visible; when days is above 0 the remaining days are shown
    /// and the button is hidden, for example days 12.
    /// </summary>
    private void UpdateMonthCardUI()
    {
        if (m_IAPModule.m_cashMonthCardDataList.Count > 0 && m_IAPModule.m_cashMonthCardInfoList.Count > 0)
        {
            CashItemClass _data = m_IAPModule.m_cashMonthCardDataList[0];

            //設定剩餘時間
            int days = m_IAPModule.m_cashMonthCardInfoList[0].days;
            string _daysStr = GetGameText(eGameText.UIPhrase.MonthCard.buy_non);
            m_monthCard_BuyDetailBtn.SetActive(true);
            if (days > 0)
            {
                _daysStr = string.Format(GetGameText(eGameText.UIPhrase.MonthCard.own_days), days);
                m_monthCard_BuyDetailBtn.SetActive(false);
            }
            ExtendFunction.SetText(m_monthCard_DaysText, _daysStr);

            //設定月卡的獲得資訊
            int _total_diamond = _data.amount + _data.extra_amount;
            int _daily_diamond = _data.dailyDiamond;
            string _rewardStr = string.Format(GetGameText(GuideSentence.rule_monthCard_tip_get), _total_diamond, _daily_diamond);
            ExtendFunction.SetText(m_monthCard_RewardText, _rewardStr);
        }
    }
    #endregion 設定月卡狀態改變會動態更新的項目

    #region 按鈕功能區
    /// <summary>
    /// 開啟購買視窗
    /// </summary>
    /// <param name="iBtnStatus"></param>
    /// <param name="iData"></param>
    private void OnBuyMonthCardBtnClick(bool iBtnStatus, CashItemClass iData)
    {
        // Same purchase sequence as OnIAPBuyBtnClick, except that after the server reply it
        // refreshes the month card status instead of the first-purchase display.
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        Singleton<IAPModule>.Ins.SaveIapType(iData);
        // 遊戲原生後台設定名稱identifier, 商品代碼serial_id, 人民幣金額整數price_nt, 發送驗證需要amount(顯示)、extra_amount(隱藏電賣方連續購買中), 
        //执行iap商品购买   
        m_IAPModule.BuyProduct(iData.identifier, 
            int.Parse(iData.price_nt), 
            (iData.amount + iData.extra_amount), 
                 iIapProductData =>
        {
             m_IAPModule.m_NPCStatesType = eNpc_IAPStore_Type.Idle_Happy_Done;
            //成功購買後 重發購物Request
            Singleton<IAPStoreNetWorkModule>.Ins.RequestPurchasePacket(iData, iIapProductData, () =>
            {
                m_IAPModule.m_NPCStatesType = eNpc_IAPStore_Type.Idle_Happy_Done;
                UpdateMonthCardUI();

                        // 购买了礼包之后   需要清除一下数据   重新拉取
                        Singleton<DepositModule>.Ins.DepositDataList.Clear();
                Singleton<MonthCardModule>.Ins.RestMonthInfoClassList();
                Singleton<NewIAPModule>.Ins.NewIAPDepositDataList.Clear();
            },
            () =>
            {
                m_buyDetail_Window.SetActive(false);
                Singleton<LoadingViewModule>.Ins.Loading(false);
            });

        });
    }
    #endregion 按鈕功能區
    #endregion 月卡


    #region 商店人物
    private void Create3DModelCamera()
    {
        // Two nested async steps: the camera prefab first, then the NPC model under its hero_root.
        // The greeting coroutine starts only after the model is attached.
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Gift", iRTCameraGObj =>
        {
            m_role3DCamera = iRTCameraGObj;
            m_role3DCameraRoot = GetGO(m_role3DCamera.transform, "hero_root");
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(m_IAPModule.GetTypeNpcModuleName(397000008), i3DModelObj =>
            {
                Utility.AddChild(i3DModelObj, m_role3DCameraRoot);
                StartCoroutine(PlayNpcHelloAnimator(i3DModelObj));
            });
        });
    }
    /// <summary>
    /// Shows the line for the current state, waits 0.5 s, then builds the AnimatorController and
    /// plays the short hello. When that clip ends, the state becomes Idle_Idle_Done.
    /// </summary>
    private IEnumerator PlayNpcHelloAnimator(GameObject i3DModelObj)
    {
        #region 打招呼 ===================
        //顯示打招呼踱步台詞
        m_npcTalkText.SetActive(true);
        ExtendFunction.SetText(m_npcTalkText, m_IAPModule.GetTypeNpcAnimatorDialog(397000008, m_IAPModule.m_NPCStatesType));
        yield return new WaitForSeconds(0.5f);

        //打招呼
        m_Animator = i3DModelObj.GetComponent<Animator>();
        m_AnimatorController = new AnimatorController(m_Animator, m_IAPModule.GetTypeNpcAnimatorList(397000008).ToArray());
        m_IAPModule.m_NPCStatesType = eNpc_IAPStore_Type.Idle_HelloShort_Go;
        string _strAnimator = m_IAPModule.GetTypeNpcAnimatorName(397000008, m_IAPModule.m_NPCStatesType);
        m_AnimatorController.PlayListOf(_strAnimator);
        // This handler stays subscribed for the controller's lifetime and reacts only when the
        // hello clip finishes.
        m_AnimatorController.DoOverAction += (iName, iPlayListIdx) =>
        {
            if (iName == _strAnimator)
            {
                m_IAPModule.m_NPCStatesType = eNpc_IAPStore_Type.Idle_Idle_Done;
            }
        };
        #endregion 打招呼 ===================

        // Started by its string name, because exit stops it with StopCoroutine("PlayNpcTalk"),
        // which only matches coroutines started that way.
        StartCoroutine("PlayNpcTalk");
    }

    /// <summary>
    /// Endless loop: the first refresh comes at 6 s, then every 5 s the bubble text is taken from
    /// whatever NPC state is current. It ends only when stopped by name or when the object is
    /// destroyed.
    /// </summary>
    private IEnumerator PlayNpcTalk()
    {
        yield return new WaitForSeconds(1f);
        while (true)
        {
            yield return new WaitForSeconds(5f);
            ExtendFunction.SetText(m_npcTalkText, m_IAPModule.GetTypeNpcAnimatorDialog(397000008, m_IAPModule.m_NPCStatesType));
        }
    }

    /// <summary>
    /// 更新人物的訊息與狀態
    /// </summary>
    private void NpcStatesUpdate()
    {
        #region 開心通知目前訂單已經成功通知之後
        // Plays the clip for the current state, normally Idle_Happy_Done after a purchase. Each
        // call adds another DoOverAction handler that switches back to idle when the happy clip
        // ends.
        string _strAnimator = m_IAPModule.GetTypeNpcAnimatorName(397000008, m_IAPModule.m_NPCStatesType);
        ExtendFunction.SetText(m_npcTalkText, m_IAPModule.GetTypeNpcAnimatorDialog(397000008, m_IAPModule.m_NPCStatesType));
        m_AnimatorController.PlayListOf(_strAnimator);
        m_AnimatorController.DoOverAction += (iName, iPlayListIdx) =>
        {
            if (iName == m_IAPModule.GetTypeNpcAnimatorName(397000008, eNpc_IAPStore_Type.Idle_Happy_Done))
            {
                m_IAPModule.m_NPCStatesType = eNpc_IAPStore_Type.Idle_Idle_Done;
                _strAnimator = m_IAPModule.GetTypeNpcAnimatorName(397000008, m_IAPModule.m_NPCStatesType);
                m_AnimatorController.PlayListOf(_strAnimator);
            }
        };
        #endregion 開心通知目前訂單已經成功通知之後
    }
    #endregion


    #region 訂閱----------------
    /// <summary>
    /// 設定訂閱玩法的基本設定
    /// </summary>
    void SetSubscriptionObjectUI()
    {
        // Does nothing when there are no subscriptions. In that case the subscription fields stay
        // null and the block stays hidden.
        if (m_IAPModule.m_subscriptionClassList.Count > 0)
        {
            // 開啟訂閱玩法的ui區塊
            m_subscription_UIObj.SetActive(true);
            ExtendFunction.SetText(GetGO(m_subscription_UIObj.transform, "Title_Text"), eGameText.UIPhrase.Iap.subscription_zone);
            // 橫幅圖示的生成點
            m_subscription_Banner = GetGO(m_subscription_UIObj.transform, "IconRoot");
            m_subscription_not_buyText = GetGO(m_subscription_UIObj.transform, "Tip_Text");
            ExtendFunction.SetText(m_subscription_not_buyText, eGameText.UIPhrase.Iap.not_buy_subscription_tip);
            // 已購買特效的資訊ui區塊
            m_subscription_tip_infoUI = GetGO(m_subscription_UIObj.transform, "Identity");
            ExtendFunction.SetText(GetGO(m_subscription_tip_infoUI.transform, "Text_1"), eGameText.UIPhrase.Iap.subscription_now_lv);
            ExtendFunction.SetText(GetGO(m_subscription_tip_infoUI.transform, "Text_2"), eGameText.UIPhrase.Iap.subscription_day_get);
            m_subscription_idText = GetGO(m_subscription_tip_infoUI.transform, "Identity_Text");
            m_subscription_giftName = GetGO(m_subscription_tip_infoUI.transform, "Get_Text");

            // 開啟訂閱玩法的詳細視窗
            m_subscription_window_Btn = GetGO(m_subscription_UIObj.transform, "Subscribe_btn");
            m_subscription_window_Btn.SetActive(true);
            m_subscription_window_BtnText = GetGO(m_subscription_window_Btn.transform, "Text");
            m_subscription_detail_window = GetGO("Subscribe_window");
            // Whether the detail window starts open depends on the flag passed in through
            // OnCreateUISend.
            m_subscription_detail_window.SetActive(m_subscription_open_state);
            m_subscription_window_Btn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                m_subscription_detail_window.SetActive(true);
            };
            // 關閉訂閱玩法的詳細視窗
            GameObject m_subscription_detail_window_close = GetGO(m_subscription_detail_window.transform, "Close_Btn");
            m_subscription_detail_window_close.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                m_subscription_detail_window.SetActive(false);
            };
            // 儲存清單的位置
            m_subscription_listMain = GetGO(m_subscription_detail_window.transform, "content");
            // 清單範例
            m_subscription_listSample = GetGO(m_subscription_detail_window.transform, "list_Copy");
            // The template row is hidden so only its clones appear in the list.
            m_subscription_listSample.SetActive(false);
        }
    }
    /// <summary>
    /// 設定訂閱玩法的UI顯示
    /// </summary>
    void SetSubscriptionUI()
    {
        // Only the first owned subscription ID is shown in the banner. The old banner children are
        // destroyed first so that repeated calls do not stack images.
        if (m_IAPModule.m_subscriptionClassList.Count > 0)
        {
            // 先清空項目
            for (int i = 0; i < m_subscription_Banner.transform.childCount; i++)
            {
                GameObject banner = m_subscription_Banner.transform.GetChild(i).gameObject;
                Destroy(banner);
            }
            // 資料顯示
            if (m_IAPModule.m_haveSubscriptionIDList.Count > 0)
            {
                m_subscription_not_buyText.SetActive(false);
                m_subscription_tip_infoUI.SetActive(true);
                ExtendFunction.SetText(m_subscription_window_BtnText, eGameText.UIPhrase.Iap.subscription_detail);

                SubscribeData subscribeData = 
                m_IAPModule.GetSubscribeSettingsDataBySubscribeID(m_IAPModule.m_haveSubscriptionIDList[0]);
                Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(subscribeData.pic, iCreatePrefabGObj =>
                {
                    Utility.AddChild(iCreatePrefabGObj, m_subscription_Banner);
                });
                ExtendFunction.SetText(m_subscription_idText, subscribeData.subscribeTitle);
                ExtendFunction.SetText(m_subscription_giftName, subscribeData.giftName);
                // Owning the top tier changes the button text to the check wording. For example,
                // with 3 subscription entries and an owned level of 3, subscription_check is
                // shown.
                if (subscribeData.subscribeLV == m_IAPModule.m_subscriptionClassList.Count)
                {
                    ExtendFunction.SetText(m_subscription_window_BtnText, eGameText.UIPhrase.Iap.subscription_check);
                }
            }
            else
            {
                m_subscription_not_buyText.SetActive(true);
                m_subscription_tip_infoUI.SetActive(false);
                ExtendFunction.SetText(m_subscription_window_BtnText, eGameText.UIPhrase.Iap.subscription_add);
            }
            
        }
    }
    /// <summary>
    /// 設定訂閱玩法的詳細資訊
    /// </summary>
    void SetSubscriptionDetailUI()
    {
        // One row per subscription, in list order. UpdateSubscriptionBuyUI later matches rows to
        // list entries by the same index.
        for (int i = 0; i < m_IAPModule.m_subscriptionClassList.Count; i++)
        {
            GameObject _listui = null;

            #region 將範例物生出來並設定位置
            _listui = Instantiate(m_subscription_listSample);
            Utility.AddChild(_listui, m_subscription_listMain);
            _listui.SetActive(true);
            #endregion

            SubscriptionClass subscriptionClass = m_IAPModule.m_subscriptionClassList[i];
            SubscribeData subscribeData = m_IAPModule.GetSubscribeSettingsDataBySubscribeID(subscriptionClass.subscriptionID);

            #region 生成icon
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(subscribeData.pic, iCreatePrefabGObj =>
            {
                Utility.AddChild(iCreatePrefabGObj, GetGO(_listui.transform, "IconRoot"));
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
            });
            #endregion

            ExtendFunction.SetText(GetGO(_listui.transform, "Title_Text"), subscribeData.subscribeTitle);

            #region 生成價格提示
            GameObject priceText = GetGO(_listui.transform, "RealMoney_Text");
            SetMoneyUI(subscriptionClass.price, subscriptionClass.identifier, priceText);
            priceText.SetActive(true);
            #endregion

            #region 生成訂閱介紹
            // The description text is cloned from the InfoText template into InfoContent, so the
            // template itself stays unchanged.
            string depictionStr = Utility.GetTextByNewLineSymbol(subscribeData.depictionTitle + subscribeData.depiction);
            GameObject infoText = GetGO(_listui.transform, "InfoText");
            GameObject allInfoRoot = GetGO(_listui.transform, "InfoContent");
            GameObject clone_infoText = Instantiate(infoText);
            Utility.AddChild(clone_infoText, allInfoRoot);
            ExtendFunction.SetText(clone_infoText, depictionStr);
            clone_infoText.SetActive(true);
            #endregion

            GameObject buyBtn = GetGO(_listui.transform, "Btn_Buy");
            GameObject buyBtnText = GetGO(buyBtn.transform, "Text_Buy");
            ExtendFunction.SetText(buyBtnText, eGameText.UIPhrase.Iap.subscription_add);
            // The buy button starts visible only when the entry's state is 0.
            buyBtn.SetActive(subscriptionClass.state == 0 ? true : false);
            // The handler receives the index, not the entry, so it reads the list entry when the
            // button is clicked.
            buyBtn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, OnBuySubscriptionBtnClick);

            #region 是否有購買過訂閱
            // With an owned subscription at level 2: the level 1 row hides both the button and the
            // price, the level 2 row hides the button and shows the have_subscription text in
            // place of the price, and the level 3 row keeps the button according to its state.
            if (Singleton<IAPModule>.Ins.m_haveSubscriptionIDList.Count > 0)
            {
                SubscribeData haveSubscriptionData = m_IAPModule.GetSubscribeSettingsDataBySubscribeID(m_IAPModule.m_haveSubscriptionIDList[0]);
                // 與訂閱的物品相同
                if (subscriptionClass.subscriptionID == haveSubscriptionData.subscribeID)
                {
                    ExtendFunction.SetText(priceText, GetGameText(eGameText.UIPhrase.Iap.have_subscription));
                }
                if (subscribeData.subscribeLV <= haveSubscriptionData.subscribeLV)
                {
                    buyBtn.SetActive(false);
                    // 隱藏價格
                    if (subscribeData.subscribeLV < haveSubscriptionData.subscribeLV)
                    {
                        priceText.SetActive(false);
                    }
                }
                ExtendFunction.SetText(buyBtnText, eGameText.UIPhrase.Iap.subscription_detail);
            }
            #endregion
        }
    }
    // 更新訂閱的購買按鈕後狀態
    void UpdateSubscriptionBuyUI()
    {
        // 外觀訂閱顯示的圖片與資訊
        SetSubscriptionUI();

        // Reapplies the per-row ownership rules to the existing rows without re-creating them or
        // adding new click handlers.
        for (int i = 0; i < m_subscription_listMain.transform.childCount; i++)
        {
            GameObject _goSelf = m_subscription_listMain.transform.GetChild(i).gameObject;
            SubscriptionClass subscriptionClass = Singleton<IAPModule>.Ins.m_subscriptionClassList[i];
            SubscribeData subscribeData = Singleton<IAPModule>.Ins.GetSubscribeSettingsDataBySubscribeID(subscriptionClass.subscriptionID);

            GameObject priceText = GetGO(_goSelf.transform, "RealMoney_Text");
            SetMoneyUI(subscriptionClass.price, subscriptionClass.identifier, priceText);

            GameObject buyBtn = GetGO(_goSelf.transform, "Btn_Buy");
            GameObject buyBtnText = GetGO(buyBtn.transform, "Text_Buy");
            ExtendFunction.SetText(buyBtnText, eGameText.UIPhrase.Iap.subscription_add);
            buyBtn.SetActive(subscriptionClass.state == 0 ? true : false);

            #region 是否有購買過訂閱
            if (Singleton<IAPModule>.Ins.m_haveSubscriptionIDList.Count > 0)
            {
                SubscribeData haveSubscriptionData = m_IAPModule.GetSubscribeSettingsDataBySubscribeID(m_IAPModule.m_haveSubscriptionIDList[0]);
                // 與訂閱的物品相同
                if (subscriptionClass.subscriptionID == haveSubscriptionData.subscribeID)
                {
                    ExtendFunction.SetText(priceText, GetGameText(eGameText.UIPhrase.Iap.have_subscription));
                }
                if (subscribeData.subscribeLV <= haveSubscriptionData.subscribeLV)
                {
                    buyBtn.SetActive(false);
                    // 隱藏價格
                    if (subscribeData.subscribeLV < haveSubscriptionData.subscribeLV)
                    {
                        priceText.SetActive(false);
                    }
                }
                ExtendFunction.SetText(buyBtnText, eGameText.UIPhrase.Iap.subscription_detail);
            }
            #endregion
        }
    }
    /// <summary>
    /// 訂閱點擊購物確認後
    /// </summary>
    /// <param name="iBtnStatus"></param>
    /// <param name="iIndex"></param>
    private void OnBuySubscriptionBtnClick(bool iBtnStatus, int iIndex)
    {
        // Loading is turned off again as soon as the contract page has been created, before the
        // user acts on it. The purchase itself runs only inside the page's subscription action.
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Contract_Page_UIView>("Login_Contract_Page", iGO =>
        {
            // 執行動畫
            iGO.OnBuySubscriptionAction(() =>
            {
                // Account type is taken from the last login packet sent; guest accounts must bind
                // before they can subscribe.
                eAccountType _accountType = (eAccountType)Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType;
                switch (_accountType)
                {
                    // 非三方綁定帳號 先提示綁定
                    case eAccountType.Guest:

                        #region 訊息視窗是 否要綁定
                        Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog_full(false, Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.title_system),
                        Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.message_subscription_not_bind),
                        Singleton<SettingsModule>.Ins.GetGameText(UIPhrase.Global.Cancel_text),
                        Singleton<SettingsModule>.Ins.GetGameText(UIPhrase.Iap.go_bind),
                        () => {
                            // 再提示是否確定要綁定
                            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.title_system),
                            Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.login_bind_facebook),
                            () => {
                                // 再執行Fb綁定
                                GameProgressModule.Last_ReLoginKind = eAccountType.CustomSelect;
                                // Binding is done by restarting the game with a relogin kind of
                                // CustomSelect, so nothing is purchased on this path.
                                Singleton<GameProgressModule>.Ins.ReStartGame();
                            },
                            () => { return; });
                        },
                        () => { return; });
                        #endregion
                        break;
                    // 已是三方綁定帳號 直接購買
                    default:
                        Singleton<LoadingViewModule>.Ins.Loading(true);
                        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                        // The entry is read from the list by the index captured at row creation.
                        SubscriptionClass _iData = Singleton<IAPModule>.Ins.m_subscriptionClassList[iIndex];
                        Singleton<IAPModule>.Ins.SaveIapType(_iData);

                        Singleton<IAPModule>.Ins.BuyProduct(_iData.identifier, 
                        int.Parse(_iData.price_nt), 
                        0, 
                        iIapProductData => {

                            //設定客戶端發送訂閱USER_Promotion_GetShop_Subscription	1969
                            Singleton<IAPStoreNetWorkModule>.Ins.RequestSubscriptionPacket(_iData, iIapProductData, () => {

                                m_IAPModule.m_NPCStatesType = eNpc_IAPStore_Type.Idle_Happy_Done;
                                // After the server confirms, both the product first-purchase
                                // display and the subscription rows are refreshed.
                                UpdateFirstBuyUI();
                                // 訂閱購買完成
                                UpdateSubscriptionBuyUI();

                                // 购买了礼包之后   需要清除一下数据   重新拉取
                                Singleton<DepositModule>.Ins.DepositDataList.Clear();
                                Singleton<MonthCardModule>.Ins.RestMonthInfoClassList();
                                Singleton<NewIAPModule>.Ins.NewIAPDepositDataList.Clear();
                            }, () => {
                                Singleton<LoadingViewModule>.Ins.Loading(false);
                            });
                        });
                        break;
                }
            });
            Singleton<LoadingViewModule>.Ins.Loading(false);
        }, eShowContractType.Subscription);
    }
    #endregion

    #region 退場與釋放記憶體
    private void exit()
    {
        // Restores the home background, destroys the NPC camera, stops the talk loop and clears
        // the module's cash, month card and activity lists, so the next open starts from an empty
        // cache.
        SoundModule.Ins.PlaySE("02_ClickBack");

        //開啟主畫面背景
        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
        {
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
        }

        #region 商店NPC相關
        if (m_role3DCamera != null)
        {
            Destroy(m_role3DCamera);
        }
        StopCoroutine("PlayNpcTalk");
        #endregion

        m_IAPModule.m_cashItemClassList.Clear();
        m_IAPModule.m_cashMonthCardDataList.Clear();
        m_IAPModule.m_cashMonthCardInfoList.Clear();
        m_IAPModule.m_refillActiveDataList.Clear();
        m_IAPModule.m_activityRewardSerialIDList.Clear();
        m_IAPModule.m_activityRewardIDList.Clear();
    }
    #endregion

    /// <summary>
    /// Behaviour for one ad-reward row: shows the icon, the diamond amount and the remaining count,
    /// and greys out the button when no uses remain.
    /// </summary>
    class AdRewardUI : SubUIBase
    {
        SimpleIcon m_icon;
        GameObject m_txt_GetDiamond, m_txt_RemainCount, m_img_Gray, m_txt_Receive;
        Action<AdRewardUI> m_action_OnClickReceive;

        void Awake()
        {
            // Child references are resolved in Awake, so they exist before OnSettingLayout is
            // called right after the component is added.
            m_icon = transform.Find("ItemRoot").gameObject.GetorAddComponent<SimpleIcon>();
            m_txt_GetDiamond = transform.Find("DiamondText").gameObject;
            m_txt_RemainCount = transform.Find("NumText").gameObject;
            GameObject btn = transform.Find("Free_btn").gameObject;
            m_img_Gray = btn.transform.Find("Img_gray").gameObject;
            m_txt_Receive = btn.transform.Find("Text_free").gameObject;
            // Clicks go through OnClick_ReceiveAdReward, which forwards to the handler set by
            // SetClickEvent_ReceiveReward.
            SetClickComponent(btn, OnClick_ReceiveAdReward);
        }

        void Start()
        {
            ExtendFunction.SetText(m_txt_Receive, eGameText.UIPhrase.Store.freeGet);
        }

        public void OnSettingLayout(CashItemClass iCashClz)
        {
            m_icon.SetIcon(iCashClz.iconbanner);
            // Shows only amount, with no extra or first-purchase bonus, formatted through the
            // diamond_total text.
            ExtendFunction.SetText(m_txt_GetDiamond, eGameText.UIPhrase.Iap.diamond_total, iCashClz.amount.ToString());
            OnRemainCountUpdate();
        }

        public void OnRemainCountUpdate()
        {
            ExtendFunction.SetText(m_txt_RemainCount, Singleton<AdModule>.Ins.GetStr_RemainAndLimit(eGameText.UIPhrase.Iap.format_ad_reward_count, eAdReward.IapStore));
            // The grey overlay is shown exactly when AdModule reports no remaining uses.
            m_img_Gray.SetActive(!IsRemainCount());
        }

        public void SetClickEvent_ReceiveReward(Action<AdRewardUI> iAction_OnClickReceive)
        {
            m_action_OnClickReceive = iAction_OnClickReceive;
        }

        public bool IsRemainCount()
        {
            return Singleton<AdModule>.Ins.IsRemainCount(eAdReward.IapStore);
        }

        /// <summary>
        /// The handler field is cleared while the callback runs and restored afterwards, so a
        /// second click during the callback finds it null and does nothing.
        /// </summary>
        void OnClick_ReceiveAdReward()
        {
            PlaySE("05_ClickToUse2");
            if (m_action_OnClickReceive != null)
            {
                Action<AdRewardUI> _action = m_action_OnClickReceive;
                m_action_OnClickReceive = null;
                _action.Invoke(this);
                m_action_OnClickReceive = _action;
            }
        }
    }
}
