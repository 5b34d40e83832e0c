/*
 * Shows a store screen in which the player switches between store types, browses a looping product
 * list, buys a reset of the purchase counts and watches a rendered 3D NPC. Start first requests
 * the store type list from the network, then builds the camera, the widgets and the first selected
 * store, in that order. Each switch of store goes through SetStoreTypeData, which updates the
 * currency bar, the NPC model, the tab highlights and red dots, and then fills the product list
 * either from cached data or after a product request. m_storeID is the shared selection that
 * almost every method reads, and the NPC coroutines read and write the dialog state kept in
 * StoreModule.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UISpace;

/// <summary>
/// 商店畫面
/// </summary>                                                                                                                                                                           
public class Store_UIView : MainUIBase
{
    GameObject m_backHomeBtn;                          //回化妝間按鈕
    /// <summary>
    /// Parallel arrays sized in SetUIObject from m_storeSettingsList, so index i in each array
    /// refers to the same store setting.
    /// </summary>
    GameObject[] m_tabBtn;                             //所有的下方選單的各個時間按鈕
    GameObject[] m_tabOnBg;                            //所有的下方選單的各個時間按鈕的背景(被選擇的)
    GameObject[] m_tabRedDot;                          //所有的下方選單的各個時間按鈕紅點

    GameObject m_listUIContent;                        //商品列表UIContent 

    GameObject m_tab_MainBtn;                          //商店類型選單按鈕
    GameObject m_tab_Main;                             //商店類型選單 
    GameObject m_tab_MainRedDot;                       //商店類型選單 紅點
    GameObject m_tab_Sample;                           //商店類型選單 範本
    GameObject m_tab_Choice_TypeName;                  //所選的商店類型
    GameObject m_tab_Mask;                             //商店類型選單 Mask

    List<StoreSettingsData> m_storeSettingsList = new List<StoreSettingsData>();    //Store totalList 
    int m_storeID;                                     //商店ID
    List<Store> m_storeProductList;                    //單個商店內的商品清單
    /// <summary>
    /// Stays empty until SetResetBtnInfo fills it; while it is empty, Update does not run the
    /// countdown.
    /// </summary>
    string m_resetStoreListTime = string.Empty;        //刷新商店清單時間

    /// <summary>
    /// Index of the selected store within m_storeSettingsList; IndexOf gives -1 if the data is not
    /// in the list.
    /// </summary>
    int m_tempTab;                                     //用來給make tab 監測當下tab是誰

    GameObject m_role3DCamera = null;                  //npc RT專用的攝影機
    GameObject m_role3DCameraRoot = null;              //npc RT專用的攝影機Root
    GameObject mRenderTextureGo = null;                //3D模型的RawImage
    GameObject m_npcTalkText;                          //NPC台詞
    Animator m_Animator;
    AnimatorController m_AnimatorController;
    string str_3DNpcID; 

    GameObject m_resetBtn;                             //刷新商店清單的按鈕                                  
    GameObject m_resetOffBtn;                          //刷新商店不能Click的按鈕                                  
    GameObject m_resetBtnText;                         //刷新商店清單的按鈕Text                        
    GameObject m_resetIconRoot;                        //刷新商店清單的按鈕鈕底下的Icon
    GameObject m_resetTimeText;                        //刷新商店清單的按鈕鈕底下的時間

    GameObject m_listScrollRect;
    /// <summary>
    /// Created lazily on the first OnRefillScroll and then reused for every store switch.
    /// </summary>
    LoopHorizontalScrollRect m_loop_ListElmt;          //LoopV List

    /// <summary>
    /// Makes sure UIInitEnd runs only for the first store shown, whichever branch of
    /// SetStoreTypeData completes it.
    /// </summary>
    bool m_UIInitEnd = false;
    StoreModule m_storeModule = Singleton<StoreModule>.Ins;

    GameObject m_arrow_up;
    GameObject m_arrow_down;

    public override void OnCreateUISend(params object[] iObject)
    {
        // The incoming ID is optional; when none is passed, m_storeID stays 0 and Start falls back
        // to the first store.
        if (iObject.Length > 0)
        {
            int tempStrID = (int)iObject[0];

            //判斷是不是 StroeID 反推回 StoreProductID
            if (tempStrID < 398000001)
            {
                // IDs below this threshold are resolved through StoreModule into the store that
                // owns them; IDs at or above it are used as store IDs directly.
                m_storeID = m_storeModule.GetStoreID(tempStrID);
            }
            else
            {
                m_storeID = tempStrID;
            }
        }
    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        // Tears down what Start set up: the home background scene hidden there is shown again, and
        // the RT camera is destroyed.
        base.OnUIDismiss(() => { DesrtoyUIView_MySelf(); });
        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
        {
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
        }
        //存取當下一起看過的菜單
        m_storeModule.SetStoreHomeRedDotStatus();
        if (m_role3DCamera != null)
        {
            // Destroying the camera also destroys its hero_root child, so a model that finishes
            // loading later finds m_role3DCameraRoot equal to null and discards itself.
            mRenderTextureGo.gameObject.SetActive(false);
            Destroy(m_role3DCamera);
        }
        // Stopping by name works only because PlayNpcHelloAnimator starts this coroutine with its
        // string name.
        StopCoroutine("PlayNpcTalk");
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
        // Any child UI that closes re-applies the top currency bar, because the closed UI may have
        // changed it.
        SetTopCoin();
    }

    void Start()
    {
        //1.刷新GachaTab
        Singleton<StoreNetWorkModule>.Ins.RequestStoreTypeList(() =>
        {
            if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
            {
                Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
            }
            // The settings list must be filled before SetUIObject runs, because the tab arrays are
            // sized from it.
            m_storeSettingsList = m_storeModule.GetStoreSettingsDataList();
            //點商店時，如果沒有指定ID，預設進去為第一個
            if (m_storeID == 0)
            {
                // With no ID passed in, this needs at least one store setting in the list.
                m_storeID = m_storeSettingsList[0].storeID;
            }

            //開啟NPC的主題曲
            Create3DModelCamera();
            //初始化排版資料
            SetUIObject();
            //6.刷新第一個Tab資訊
            StoreSettingsData iData = m_storeModule.GetStoreSettingsData(m_storeID);
            // SetUIObject has to run first, because SetStoreTypeData uses the reset button and the
            // tab arrays that it creates.
            SetStoreTypeData(iData);
            m_tempTab = m_storeSettingsList.IndexOf(iData);
        });
    }

    void Update()
    {
        //倒數時間
        if (m_resetTimeText != null && m_resetStoreListTime != string.Empty)
        {
            // Puts the reset hour into the time template with zero minutes and seconds and parses
            // the result. Subtracting the server time of day gives the remaining time; for
            // example, 05:00:00 minus 03:20:10 shows 1:39:50.
            string tempTimeText = string.Format(GetGameText(eGameText.UIPhrase.Global.time_text), m_resetStoreListTime, 0, 0);
            System.DateTime tempDateTime = System.Convert.ToDateTime(tempTimeText);
            System.DateTime tempCountDownDate = tempDateTime - Singleton<TimeModule>.Ins.ServerTime.TimeOfDay;
            tempTimeText = string.Format(GetGameText(eGameText.UIPhrase.Global.time_text), tempCountDownDate.Hour, tempCountDownDate.Minute, tempCountDownDate.Second);
            ExtendFunction.SetText(m_resetTimeText, tempTimeText);
        }
    }

    void SetTopCoin()
    {
        //刷新頂部Coin資訊
        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);
        //關閉RT會影響主題曲
        EditTeamUIView_Base.CloseRTCamera();

        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);

        eCurrencyType tempActivityCurrencyType = eCurrencyType.Coin_Activity;
        // The activity currency slot follows the visible coin of the current store; when that item
        // ID equals the listed value, the slot shows the regular Coin instead of Coin_Activity.
        Singleton<PlayerModule>.Ins.activityCoinItemID = m_storeModule.GetStoreSettingsData(m_storeID).coinsRequireVisible.itemID;
        if (Singleton<PlayerModule>.Ins.activityCoinItemID == 200000050)
        {
            tempActivityCurrencyType = eCurrencyType.Coin;
        }
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency, tempActivityCurrencyType, eCurrencyType.Diamond, eCurrencyType.Energy, eCurrencyType.Hv, eCurrencyType.Lv);
    }

    void SetUIObject()
    {
        #region 建立BackButton
        m_backHomeBtn = CreateReturnButton_AndAutoAddParent();
        m_backHomeBtn.AddComponent<ReturnBtnScript>();
        // The return button runs the same teardown as the Escape key.
        m_backHomeBtn.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.Store);
        m_backHomeBtn.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled);
        #endregion

        m_resetBtn = GetGO("Reset_Btn");
        BtnClickEvent tempBtn = m_resetBtn.AddComponent<BtnClickEvent>();
        tempBtn.OnBtnClickCall = OnResetClick;
        m_resetOffBtn = GetGO(m_resetBtn.transform, "Unavailale");
        m_resetBtnText = GetGO(m_resetBtn.transform, "moneyText");
        m_resetIconRoot = GetGO(m_resetBtn.transform, "Coin_root");
        m_resetTimeText = GetGO("Time_Text");
        // Placeholder dashes are shown until SetResetBtnInfo supplies a reset time.
        ExtendFunction.SetText(m_resetTimeText, string.Format(GetGameText(eGameText.UIPhrase.Global.time_text), "--", "--", "--"));
        //NPC區
        m_npcTalkText = GetGO(GetGO("Talk_frame").transform, "Text");
        Utility.CloseBestFit(m_npcTalkText.GetComponent<Text>());
        m_npcTalkText.SetActive(false);

        #region SortListUI
        m_tab_MainBtn = GetGO("TitleProject");
        m_tab_MainRedDot = GetGO(m_tab_MainBtn.transform, "Rest_RedPoint_1");                        //商店類型選單 紅點
        m_tab_Main = GetGO(m_tab_MainBtn.transform, "SortingList");                                  //商店類型選單 
        m_tab_Sample = GetGO(m_tab_MainBtn.transform, "copy");                                       //商店類型選單 範本
        m_tab_Choice_TypeName = GetGO(m_tab_MainBtn.transform, "Text");                              //所選的商店類型
        m_tab_Mask = GetGO(m_tab_MainBtn.transform, "MenuMask");

        // The sorting list starts open, and the title button toggles it.
        m_tab_Main.SetActive(true);

        m_tab_MainBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            m_tab_Main.SetActive(!m_tab_Main.activeSelf);
        };

        m_tabBtn = new GameObject[m_storeSettingsList.Count];
        m_tabOnBg = new GameObject[m_storeSettingsList.Count];
        m_tabRedDot = new GameObject[m_storeSettingsList.Count];

        for (int i = 0; i < m_storeSettingsList.Count; i++)
        {
            m_tabBtn[i] = Instantiate(m_tab_Sample);
            Utility.AddChild(m_tabBtn[i], m_tab_Main);
            ExtendFunction.SetText(GetGO(m_tabBtn[i].transform, "Type_Text"), m_storeSettingsList[i].storePageName);
            m_tabBtn[i].SetActive(true);
            // Every tab passes its own StoreSettingsData to OnTabBtnClick, which compares that
            // data's storeID with the current selection.
            m_tabBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(m_storeSettingsList[i], OnTabBtnClick, "-1");
            m_tabRedDot[i] = GetGO(m_tabBtn[i].transform, "Rest_RedPoint_2");
            m_tabOnBg[i] = GetGO(m_tabBtn[i].transform, "Chosen_Image");
            m_tabOnBg[i].SetActive(false);
            m_tabRedDot[i].SetActive(m_storeModule.GetStoreRedDotState(m_storeSettingsList[i].storeID));
        }
        //選單可滑動遮罩
        m_arrow_up = GetGO("Arrow_Top");
        m_arrow_down = GetGO("Arrow_Bottom");
        // A normalized y of 1 is the top of the menu. Past the top only the down arrow shows, past
        // the bottom only the up arrow shows, and strictly between them both show; exactly 0 or 1
        // falls to the last branch and hides both.
        m_tab_Mask.GetComponent<ScrollRect>().onValueChanged.AddListener((Vector2 iVector) =>
        {
            if (iVector.y > 1)
            {
                m_arrow_up.SetActive(false);
                m_arrow_down.SetActive(true);
            }
            else if (iVector.y < 0)
            {
                m_arrow_up.SetActive(true);
                m_arrow_down.SetActive(false);
            }
            else if (iVector.y > 0 && iVector.y < 1)
            {
                m_arrow_up.SetActive(true);
                m_arrow_down.SetActive(true);
            }
            else
            {
                m_arrow_up.SetActive(false);
                m_arrow_down.SetActive(false);
            }
        });
        #endregion
        
        #region LoopV
        m_listScrollRect = GetGO("mask");
        m_listUIContent = GetGO(m_listScrollRect.transform, "List");
        // The hidden List object serves as the cell template for the loop scroll rect; every cell
        // carries a StoreContent_UIView.
        m_listUIContent.AddComponent<StoreContent_UIView>();
        m_listUIContent.SetActive(false);
        #endregion

        //屬於商品背景的資訊
        ExtendFunction.SetText(GetGO("day_Text"), GetGameText(eGameText.UIPhrase.Store.reset_time_text));
        ExtendFunction.SetText(GetGO(m_resetBtn.transform, "Text"), GetGameText(eGameText.UIPhrase.Store.reset_buy_count));
        ExtendFunction.SetText(GetGO("InfoText"), GetGameText(eGameText.UIPhrase.Store.tip));
    }

    private void OnRefillScroll()
    {
        //刷新產品清單
        m_storeProductList = m_storeModule.GetStoreTypeProductList(m_storeID);
        // The purchasable term is weighted by 2 so that it outweighs the order term. For example,
        // if x can be bought, y cannot and x.order > y.order, the sum is 1 + (-2) = -1, so x sorts
        // first; when both have the same purchasable state, order alone decides.
        m_storeProductList.Sort((Store x, Store y) => { return x.order.CompareTo(y.order) + -(x.IsProduct_CanBuy().CompareTo(y.IsProduct_CanBuy())) * 2; });

        if (m_loop_ListElmt == null)
        {
            SetLoopVerticalScrollRect();
        }
        // totalCount must be set before RefillCells so that the recycled cells are rebuilt for the
        // new product count.
        m_loop_ListElmt.totalCount = m_storeProductList.Count;
        m_loop_ListElmt.RefillCells();

         //重新整理Reset商店清單的按鈕狀態
        if (m_storeModule.GetStoreSettingsData(m_storeID).storeRefreshState == 1)
        {
            // The reset button info is refreshed only for stores whose refresh state is 1, the
            // same condition under which SetStoreTypeData shows the button.
            SetResetBtnInfo();
        }
    }

    void Create3DModelCamera()
    {
        str_3DNpcID = m_storeModule.GetStoreNpc(m_storeID);
        mRenderTextureGo = GetGO(this.transform, "Model_Plane");
        // The RawImage stays hidden until a model has been attached to the RT camera.
        mRenderTextureGo.gameObject.SetActive(false);
        mRenderTextureGo.AddComponent<ModelRotateComponent>();

        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Store", (iRTCameraGObj) =>
        {
            m_role3DCamera = iRTCameraGObj;
            m_role3DCameraRoot = GetGO(m_role3DCamera.transform, "hero_root");
            GameObject tempRTUIcamera = GetGO(m_role3DCamera.transform, "main_Camera");
            // The RawImage displays whatever the RT camera's main_Camera renders into its target
            // texture.
            mRenderTextureGo.GetComponent<RawImage>().texture = tempRTUIcamera.GetComponent<Camera>().targetTexture;
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(str_3DNpcID, (i3DModelObj) =>
            {
                //如果3Dmodele還沒創出來，卻離開Store，則取消創建這個3Dmodele
                if (m_role3DCameraRoot == null && i3DModelObj != null)
                {
                    DestroyObject(i3DModelObj);
                    return;
                }

                Utility.AddChild(i3DModelObj, m_role3DCameraRoot);
                mRenderTextureGo.GetComponent<ModelRotateComponent>().SetRotateModel(i3DModelObj);
                mRenderTextureGo.gameObject.SetActive(true);
                // The NPC's greeting animation and dialog start only after the model has been
                // parented under the camera root.
                StartCoroutine(PlayNpcHelloAnimator(i3DModelObj));
            }, false);
        });
    }

    void SetLoopVerticalScrollRect()
    {
        m_loop_ListElmt = m_listScrollRect.AddComponent<LoopHorizontalScrollRect>().InitLoopScrollRect(m_listUIContent, OnListUpdate);
    }

    void OnListUpdate(Transform iElmtTrans, int iScrollIdx)
    {
        // The index guard skips cells the loop scroll asks for beyond the current product list.
        if (iElmtTrans.gameObject != null && m_storeProductList.Count > iScrollIdx)
        {
            if (iElmtTrans.gameObject.activeSelf == false)
            {
                // A recycled cell may still be inactive from the hidden template, so it is
                // switched on before it is filled.
                iElmtTrans.gameObject.SetActive(true);
            }
            SetListContent(iElmtTrans.gameObject, m_storeProductList[iScrollIdx], iScrollIdx);
        }
    }

    IEnumerator PlayNpcHelloAnimator(GameObject i3DModelObj)
    {
        m_npcTalkText.SetActive(true);
        // The first line of dialog uses whatever NPC state StoreModule holds before the greeting
        // starts.
        ExtendFunction.SetText(m_npcTalkText, m_storeModule.GetStoreTypeNpcAnimatorDialog(m_storeID, m_storeModule.m_NPCStatesType));
        yield return new WaitForSeconds(0.5f);
        m_Animator = i3DModelObj.GetComponent<Animator>();
        m_AnimatorController = new AnimatorController(m_Animator, m_storeModule.GetStoreTypeNpcAnimatorList(m_storeID).ToArray());
        // State 1 selects the greeting animation. When it finishes, the callback below moves the
        // state to 2, which later dialog refreshes pick up.
        m_storeModule.m_NPCStatesType = 1; //只會執行一次的開場動畫 1       
        string _strAnimator = m_storeModule.GetStoreTypeNpcAnimatorName(m_storeID, m_storeModule.m_NPCStatesType);
        m_AnimatorController.PlayListOf(_strAnimator);
        m_AnimatorController.DoOverAction += delegate(string iName, byte iPlayListIdx)
        {
            if (iName == _strAnimator)
            {
                m_storeModule.m_NPCStatesType = 2; //會被++打斷的待機動畫 2
            }
        };
        // Started by name so that OnEscKeyCalled can stop it with StopCoroutine("PlayNpcTalk").
        StartCoroutine("PlayNpcTalk");
        yield break;
    }

    IEnumerator PlayNpcTalk()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            // Every 5 seconds the dialog is re-read from the current state, so the text follows
            // state changes that happen elsewhere.
            yield return new WaitForSeconds(5);
            ExtendFunction.SetText(m_npcTalkText, m_storeModule.GetStoreTypeNpcAnimatorDialog(m_storeID, Singleton<StoreModule>.Ins.m_NPCStatesType));
        }
    }

    void NpcStatesUpdate()
    {
        //動畫狀態有改時要變化
        string _strAnimator = m_storeModule.GetStoreTypeNpcAnimatorName(m_storeID, m_storeModule.m_NPCStatesType);
        ExtendFunction.SetText(m_npcTalkText, m_storeModule.GetStoreTypeNpcAnimatorDialog(m_storeID, m_storeModule.m_NPCStatesType));
        // Plays the animation for the current state. When the state-3 animation finishes, the
        // state returns to 2 and the idle animation is played again.
        m_AnimatorController.PlayListOf(_strAnimator);
        m_AnimatorController.DoOverAction += delegate(string iName, byte iPlayListIdx)
        {
            if (iName == m_storeModule.GetStoreTypeNpcAnimatorName(m_storeID, 3))
            {
                Singleton<StoreModule>.Ins.m_NPCStatesType = 2; //回到待機動畫 2
                _strAnimator = m_storeModule.GetStoreTypeNpcAnimatorName(m_storeID, m_storeModule.m_NPCStatesType);
                m_AnimatorController.PlayListOf(_strAnimator);
            }
        };
    }

    void Reset3DModel()
    {
        //重新設定NPC的3D主題曲
        if (str_3DNpcID != m_storeModule.GetStoreNpc(m_storeID) && m_role3DCameraRoot != null)
        {
            if (m_role3DCameraRoot.transform.childCount > 0)
            {
                // Only the first child is treated as the current model; the animator references
                // are cleared because they belonged to the destroyed model.
                Destroy(m_role3DCameraRoot.transform.GetChild(0).gameObject);
                m_Animator = null;
                m_AnimatorController = null;
            }
            str_3DNpcID = m_storeModule.GetStoreNpc(m_storeID);
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(str_3DNpcID, (i3DModelObj) =>
            {
                Utility.AddChild(i3DModelObj, m_role3DCameraRoot);
                mRenderTextureGo.GetComponent<ModelRotateComponent>().SetRotateModel(i3DModelObj);
                mRenderTextureGo.gameObject.SetActive(true);
                StartCoroutine(PlayNpcHelloAnimator(i3DModelObj));
            }, false);
        }        
    }
    
    void OnResetClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

        string tempCountMax = GetGameText(eGameText.DialogSentence.message_refresh_times_is_full);
        string tempCountLess = GetGameText(eGameText.DialogSentence.message_money_not_enough);
        // GetOpenResetCountOffStates returns true when a reset is unavailable, and it is given the
        // refresh-full and not-enough-money texts for that case; the purchase flow runs only when
        // it returns false.
        if (!m_storeModule.GetOpenResetCountOffStates(m_storeID, tempCountMax, tempCountLess))
        {
            //顯示花費的和使用hint      
            int tempCoinID = m_storeModule.GetStoreSettingsData(m_storeID).speicialOfferRequire.itemID;
            // The cost string is the same one shown on the reset button and must be numeric for
            // int.Parse.
            int tempResetCost = int.Parse(m_storeModule.GetResetCost(m_storeID));
            Singleton<VipModule>.Ins.CheckUseDiamondWindow(tempCoinID, tempResetCost, () =>
            {
                Singleton<LoadingViewModule>.Ins.Loading(true);
                // On success, OnRefillScroll re-reads the products and refreshes this button; the
                // second callback always turns the loading view off.
                Singleton<StoreNetWorkModule>.Ins.RequestResetStoreBuyCount(m_storeID, OnRefillScroll, () =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                });
            });
        }
    }

    void SetResetBtnInfo()
    {
        //刷新按鈕狀態
        if (m_resetIconRoot.transform.childCount > 0)
        {
            // The old cost icon is removed first so that the root keeps a single icon when the
            // store changes.
            Destroy(m_resetIconRoot.transform.GetChild(0).gameObject);
        }

        bool tempOpenResetOff = m_storeModule.GetOpenResetCountOffStates(m_storeID, null, null);
        m_resetOffBtn.SetActive(tempOpenResetOff);

        //建立Reset圖示
        string iconID = m_storeModule.GetResetIconID(m_storeID);
        if (iconID != string.Empty && iconID != null)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iconID, (iCreatePrefabGObj) =>
            {
                if (m_resetIconRoot == null && iCreatePrefabGObj != null)
                {
                    DestroyObject(iCreatePrefabGObj);
                    return;
                }
                Utility.AddChild_OnlyMe(iCreatePrefabGObj, m_resetIconRoot);
            }, false);
        }
        //刷新按鈕資訊
        ExtendFunction.SetText(m_resetBtnText, m_storeModule.GetResetCost(m_storeID));
        // Setting this value starts, or retargets, the countdown in Update.
        m_resetStoreListTime = m_storeModule.GetStoreResetTime(m_storeID);
    }

    public void SetListContent(GameObject iElmtGo, Store iStoreData, int iScrollIdx)
    {
        // The last valid index, Count - 1, is passed so that each cell can tell whether it is the
        // final entry.
        iElmtGo.GetComponent<StoreContent_UIView>().Init(iStoreData, iScrollIdx, m_storeProductList.Count - 1);
    }

    void OnTabBtnClick(bool iBtnStatus, StoreSettingsData iStoreSettingsData)
    {
        Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage");
        // Clicking the tab of the store already shown does nothing, so the list is not reloaded.
        if (m_storeID != iStoreSettingsData.storeID)
        {
            m_tempTab = m_storeSettingsList.IndexOf(iStoreSettingsData);
            SetStoreTypeData(iStoreSettingsData);
            for (int i = 0; i < m_tabBtn.Length; i++)
            {
                bool tempIsWitch = i == m_tempTab ? true : false;
                m_tabOnBg[i].SetActive(tempIsWitch);
            }
        }
    }

    /// <summary>
    /// 傳入相對應資料後，依據資料來設計相關ui
    /// </summary>
    public void SetStoreTypeData(StoreSettingsData iStoreSettingsData)
    {
        // Paired with LoadingCount_Sub in both branches below; in the network branch, the Sub runs
        // in the request's second callback.
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
        m_storeID = iStoreSettingsData.storeID;
        // The selection is written to StoreModule before SetTopCoin and Reset3DModel, both of
        // which read data for m_storeID.
        m_storeModule.SetIsStoreID(m_storeID);
        SetTopCoin();
        Reset3DModel();
        m_resetBtn.SetActive(iStoreSettingsData.storeRefreshState == 1);
        GetGO("Time").SetActive(iStoreSettingsData.storeRefreshState == 1);

        int tempTabIdx = m_storeSettingsList.IndexOf(iStoreSettingsData);
        ExtendFunction.SetText(m_tab_Choice_TypeName, iStoreSettingsData.storePageName);
        // The store is marked as read before the red dots are recalculated, so the selected tab's
        // dot reflects that it has been seen.
        m_storeModule.SetHaveReadStoreID(m_storeID);

        //檢查Tab Red Dot顯示狀態
        for (int i = 0; i < m_tabBtn.Length; i++)
        {
            bool tempIsWitch = i == tempTabIdx ? true : false;
            m_tabOnBg[i].SetActive(tempIsWitch);
            m_tabRedDot[i].SetActive(m_storeModule.GetStoreRedDotState(m_storeSettingsList[i].storeID));
        }
        m_tab_MainRedDot.SetActive(m_storeModule.CheckAllStoreRedDotState());

        //2.刷新GachaTab裡的UIContent
        if (m_storeModule.GetStoreTypeProductList(m_storeID).Count <= 0)
        {
            Singleton<StoreNetWorkModule>.Ins.RequestStoreProductList(m_storeID, () =>
            {
                OnRefillScroll();
            }, () =>
            {
                //初次呼叫要歸零flag
                if (m_UIInitEnd == false)
                {
                    UIInitEnd();
                    m_UIInitEnd = true;
                }
                if (m_storeModule.IsBCUpdateStore)
                {
                    m_storeModule.IsBCUpdateStore = false;
                }
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
            });
        }
        else
        {
            OnRefillScroll();
            //初次呼叫要歸零flag
            if (m_UIInitEnd == false)
            {
                UIInitEnd();
                m_UIInitEnd = true;
            }
            if (m_storeModule.IsBCUpdateStore)
            {
                m_storeModule.IsBCUpdateStore = false;
            }
            Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
        }
    }
}
