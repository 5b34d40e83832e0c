/*
 * Shows a recommended gift package window for the RecommendProgram passed in OnCreateUISend, which
 * must arrive before Start because Start and every later method read it. Start picks one of two
 * prefab roots by frame type, fills a list of GiftPackageLayout elements, and asynchronously
 * builds a render-texture camera whose NPC model greets the player and refreshes its talk text.
 * Update refreshes the countdown label, and OnUpdateUI re-fills elements, replays NPC animation
 * and closes the window once a ChoiceOne or Mix program is bought. GiftPackageLayout renders one
 * package (texts, price, conditions, preview icons, banner) and opens the store when clicked.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using GiftPackage = GiftPackageNetModule.GiftPackage;

public class Recommend_UIView : MainUIBase
{
    /// <summary>
    /// Indices into m_layout_MainGO; the order must match the names given to GetGOs in
    /// CreateObject, e.g. Click_Close is 0 for "Btn_Close" and Text_Time is 4 for "Text_Time".
    /// </summary>
    enum eMain
    { 
        Click_Close,
        Root_GiftPackageElmt,
        UI_GiftPackageLayout,
        Txt_Recommend,
        Text_Time,
    }

    /// <summary>
    /// Shared module queried for buy state and for the second-promote and normal countdown timers.
    /// </summary>
    RecommendModule m_recommendModule = Singleton<RecommendModule>.Ins;

    RecommendProgram m_recommend;
    GameObject[] m_layout_MainGO;
    LayoutElmtCtrler<GiftPackage> m_giftLayoutElmtCtrler;

    //NPC
    GameObject m_role3DCamera;
    /// <summary>
    /// The "root" child of the RT camera; the NPC model is parented here, and it stays null until
    /// the CreateRTCamera callback runs.
    /// </summary>
    GameObject m_role3DCameraRoot;
    GameObject mRenderTextureGo;
    GameObject m_npcTalkText;

    // Animator
    Animator m_Animator;
    UISpace.AnimatorController m_AnimatorController;
    GameObject m_UiTypeRoot;

    // Message
    public override void OnCreateUISend(params object[] iObject)
    {
        // Because of the as cast, an argument of another type leaves m_recommend null, and Start
        // then throws on its first dereference.
        m_recommend = iObject[0] as RecommendProgram;
    }
    public override void OnDirectlyCloseThisUI()
    {
        // The RT camera is created separately through UIPrefabCreatorModule, so it is destroyed
        // explicitly besides this view.
        DestroyRTCamera();
        GameObject.Destroy(gameObject);
    }
    public override void OnEscKeyCalled()
    {
        DestroyRTCamera();
        DesrtoyUIView_MySelf();
    }
    void DestroyRTCamera()
    {
        // The loaded model is a child of the camera root, so it goes with the camera.
        if (m_role3DCamera != null)
            GameObject.Destroy(m_role3DCamera);
    }
    public override void OnUIMessage(params object[] iObject)
    {
    }
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
        // Re-applies OnElememtUpdate_GiftPackageLayout to the existing elements so prices, counts
        // and flags reflect current data.
        if (m_giftLayoutElmtCtrler != null)
            m_giftLayoutElmtCtrler.ReLoopElement(OnElememtUpdate_GiftPackageLayout);
        // When the shared IAPModule state is NoAnimator, NpcStatesUpdate plays that state's
        // animation and then switches to StantBy.
        if (Singleton<IAPModule>.Ins.m_NPCStatesType == (byte)eNpcStates.NoAnimator)
            NpcStatesUpdate();
        if(m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.ChoiceOne || m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.Mix)
        {
            // A bought ChoiceOne or Mix program closes the window; for Mix with a running normal
            // countdown, the countdown is also reset.
            if (m_recommendModule.GetBuyState(m_recommend.ID))
            {
                OnClick_Exit();

                if(m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.Mix && m_recommendModule.IsNormalCountDownState())
                    m_recommendModule.ReSetCountDownEndTime();
            }                
        }
    }
    GameObject Layout(eMain ieMain)
    { return m_layout_MainGO[(int)ieMain]; }
    
    void Start()
    {
        // CreateObject must run first: it sets m_UiTypeRoot for Create3DModelCamera and builds
        // m_layout_MainGO and m_giftLayoutElmtCtrler used on the next lines.
        CreateObject();
        Create3DModelCamera();

        m_giftLayoutElmtCtrler.SetDateToElement(m_recommend.List_GiftPackage);
        Layout(eMain.Txt_Recommend).SetText(m_recommend.Introduce);

        UIInitEnd();
    }
    void Update()
    {
        // ReceiveFirstIAPGift shows the second-promote span only while that state holds;
        // CountdownTime and Mix show the normal countdown; ChoiceOne never shows time, so the
        // label stays hidden from CreateObject.
        if(m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.ReceiveFirstIAPGift)
        {
            if (m_recommendModule.IsSecondPromoteState())
                SetTimeUI(m_recommendModule.IsSecondPromoteTimeSpan());
        }
        else if (m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.CountdownTime || m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.Mix)
            SetTimeUI(m_recommendModule.IsNormalCountDownTimeSpan());
    }
    void SetTimeUI(TimeSpan iTimeSpan)
    {
        Layout(eMain.Text_Time).SetActive(true);

        // Two game texts are joined into one format string whose placeholders receive hours,
        // minutes and seconds.
        string time = GetGameText(eGameText.UIPhrase.GiftPackageUI.time_count) + GetGameText(eGameText.UIPhrase.Global.formt_countdown_time);
        TimeSpan ts = iTimeSpan;

        // ts.Hours is the 0–23 component, so a span of 1 day 3 h 5 min passes 3, 5 and 0.
        string txt = string.Format(time, ts.Hours, ts.Minutes, ts.Seconds);
        Layout(eMain.Text_Time).SetText(txt);
    }

    #region CreateObject
    void CreateObject()
    {
        // Both roots start hidden; ChoiceOne and Mix use Alternative_Gift, every other frame type
        // uses Activity_Gift.
        GameObject _UI_Alternative = GetGO("Alternative_Gift");
        _UI_Alternative.SetActive(false);

        GameObject _UI_Activity = GetGO("Activity_Gift");
        _UI_Activity.SetActive(false);

        if (m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.ChoiceOne || m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.Mix)
        {
            m_UiTypeRoot = _UI_Alternative;

            string _textTip = GetGameText(eGameText.UIPhrase.GiftPackageUI.choiceone);

            // With zero or one package ID the tip reads buyone, otherwise choiceone; OnClick_Close
            // chooses its dialog title the same way.
            if (m_recommend.GiftPackageIDs.Count() <= 1)
                _textTip = GetGameText(eGameText.UIPhrase.GiftPackageUI.buyone);

            GetGO(m_UiTypeRoot.transform, "Text_Tip").SetText(_textTip);
        }
        else
            m_UiTypeRoot = _UI_Activity;

        m_UiTypeRoot.SetActive(true);
        
        // Names are listed in eMain order so that Layout(eMain.X) resolves to the right object.
        m_layout_MainGO = GetGOs(m_UiTypeRoot.transform, "Btn_Close", "List", "List_copy", "Text_Recommend", "Text_Time");
        m_giftLayoutElmtCtrler = new LayoutElmtCtrler<GiftPackage>(Layout(eMain.Root_GiftPackageElmt), Layout(eMain.UI_GiftPackageLayout), OnElememtUpdate_GiftPackageLayout);
        // OnElememtUpdate_GiftPackageLayout fetches GiftPackageLayout from each element, so the
        // component is added before Start fills data.
        Layout(eMain.UI_GiftPackageLayout).AddComponent<GiftPackageLayout>();
        Layout(eMain.Click_Close).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Close;
        Layout(eMain.Click_Close).GetComponent<BtnClickEvent>().InputID = "1"; // For新手教學

        m_npcTalkText = GetGO(m_UiTypeRoot.transform, "Talk_frame/Text");
        Utility.CloseBestFit(m_npcTalkText.GetComponent<Text>());
        m_npcTalkText.SetActive(false);

        // Hidden until Update first calls SetTimeUI.
        Layout(eMain.Text_Time).SetActive(false);
    }
    void Create3DModelCamera()
    {
        // Takes the model of the NPCDialogData entry with this dialog ID; IAPModule is later
        // queried with the same ID for animations and dialog.
        var _npc = Singleton<SettingsModule>.Ins.GetSettingsData<NPCDialogData>().ToList()
                                             .FirstOrDefault(_iData => _iData.systemNPCDialogId == 397000009).systemNPCModel;



        // The plane that shows the render texture stays hidden until the model is attached.
        mRenderTextureGo = GetGO(m_UiTypeRoot.transform, "Model_Plane");
        mRenderTextureGo.gameObject.SetActive(false);
        mRenderTextureGo.AddComponent<ModelRotateComponent>();

        /// 因為Camera會Duplicate, 所以用別的方式Create permantently Camera.
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Gift_new", (GameObject iRTCameraGObj) =>
        {
            m_role3DCamera = iRTCameraGObj;
            m_role3DCameraRoot = GetGO(m_role3DCamera.transform, "root");

            /// Get型號.
            GameObject targetCamera = GetGO(m_role3DCamera.transform, "RTCamera");
            mRenderTextureGo.GetComponent<RawImage>().texture = targetCamera.GetComponent<Camera>().targetTexture;

            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_npc, (GameObject i3DModelObj) =>
            {
                // If the camera root is null when the model arrives, the model is destroyed rather
                // than attached.
                if (m_role3DCameraRoot == null && i3DModelObj != null)
                {
                    GameObject.DestroyObject(i3DModelObj);
                    return;
                }

                Utility.AddChild(i3DModelObj, m_role3DCameraRoot, false);
                mRenderTextureGo.GetComponent<ModelRotateComponent>().SetRotateModel(i3DModelObj);
                mRenderTextureGo.gameObject.SetActive(true);

                // The greeting starts only once the model is parented and visible.
                StartCoroutine(PlayNpcHelloAnimator(i3DModelObj));
            });
        });
    }
    /// <summary>
    /// Sequence: talk text shown at once, a 0.5 s wait, then the animator controller is built, the
    /// state becomes GreetExceptNoob, its animation plays, and its end switches the state to
    /// StantBy.
    /// </summary>
    IEnumerator PlayNpcHelloAnimator(GameObject i3DModelObj)
    {
        // NPC初始化
        m_npcTalkText.SetActive(true);
        SetNpcTalkText();

        yield return new WaitForSeconds(.5f);

        m_Animator = i3DModelObj.GetComponent<Animator>();

        m_AnimatorController = new UISpace.AnimatorController(m_Animator, (Singleton<IAPModule>.Ins.GetTypeNpcAnimatorList(397000009).ToArray()));

        Singleton<IAPModule>.Ins.m_NPCStatesType = (byte)eNpcStates.GreetExceptNoob;

        string _strAnimator = Singleton<IAPModule>.Ins.GetTypeNpcAnimatorName(397000009, Singleton<IAPModule>.Ins.m_NPCStatesType);

        m_AnimatorController.PlayListOf(_strAnimator);
        m_AnimatorController.DoOverAction += delegate (string iName, byte iPlayListIdx)
        {
            if (iName == _strAnimator)
                 Singleton<IAPModule>.Ins.m_NPCStatesType = (byte)eNpcStates.StantBy;

        };

        // Started by name so OnClick_Exit can stop it with StopCoroutine("PlayNpcTalk"); Unity
        // stops string-started coroutines only by that name.
        StartCoroutine("PlayNpcTalk");
    }
    IEnumerator PlayNpcTalk()
    {
        // The first refresh comes 6 s after start (1 s plus 5 s), then every 5 s until stopped or
        // the object is destroyed.
        yield return new WaitForSeconds(1.0f);

        while (true)
        {
            yield return new WaitForSeconds(5.0f);
            SetNpcTalkText();
        }
    }
    void NpcStatesUpdate()
    {
        // The current shared NPC state chooses the animation; when the NoAnimator animation
        // finishes, StantBy's animation is played.
        string _strAnimator = Singleton<IAPModule>.Ins.GetTypeNpcAnimatorName(397000009, Singleton<IAPModule>.Ins.m_NPCStatesType);

        SetNpcTalkText();

        m_AnimatorController.PlayListOf(_strAnimator);
        m_AnimatorController.DoOverAction += delegate (string iName, byte iPlayListIdx)
        {
            if (iName == Singleton<IAPModule>.Ins.GetTypeNpcAnimatorName(397000009, (byte)eNpcStates.NoAnimator))
            {
                Singleton<IAPModule>.Ins.m_NPCStatesType = (byte)eNpcStates.StantBy;
                _strAnimator = Singleton<IAPModule>.Ins.GetTypeNpcAnimatorName(397000009, Singleton<IAPModule>.Ins.m_NPCStatesType);

                m_AnimatorController.PlayListOf(_strAnimator);
            }
        };
    }
    void SetNpcTalkText()
    {
        // The dialog follows the current NPC state, but ChoiceOne and Mix always replace it with
        // one fixed sentence.
        string _strText = Singleton<IAPModule>.Ins.GetTypeNpcAnimatorDialog(397000009, Singleton<IAPModule>.Ins.m_NPCStatesType);

        if (m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.ChoiceOne || m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.Mix)
            _strText = GetGameText(eGameText.DialogSentence.message_buy_choiceone_npctalk);

        m_npcTalkText.SetText(_strText);
    }
    #endregion

    #region OnElememtUpdate
    /// <summary>
    /// Per-element callback from LayoutElmtCtrler; hands the package, frame type and recommend ID
    /// to the element's GiftPackageLayout.
    /// </summary>
    void OnElememtUpdate_GiftPackageLayout(GameObject iElmtGO, GiftPackage iGiftPackage)
    {
        if (iElmtGO.activeSelf == false)
            iElmtGO.SetActive(true);

        iElmtGO.GetComponent<GiftPackageLayout>().OnSettingLayout(iGiftPackage, m_recommend.eGiftPackageFrameType, m_recommend.ID);
    }
    #endregion 

    #region Button Click
    void OnClick_Close()
    {
        // Computed before exiting: the packages among this program's IDs that can still be bought,
        // used below to decide timer resets.
        var _ListGiftPackage = Singleton<GiftPackageNetModule>.Ins.GetList_CanBuyGiftPackageBy(m_recommend.GiftPackageIDs);

        // Unbought ChoiceOne asks for confirmation and exits only on OK; bought ChoiceOne does
        // nothing here; OnUpdateUI closes it.
        if (m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.ChoiceOne)
        {
            if (m_recommendModule.GetBuyState(m_recommend.ID) == false)
            {
                string _textTip = GetGameText(eGameText.UIPhrase.GiftPackageUI.choiceone);

                if (m_recommend.GiftPackageIDs.Count() <= 1)
                    _textTip = GetGameText(eGameText.UIPhrase.GiftPackageUI.buyone);

                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(_textTip, GetGameText(eGameText.DialogSentence.message_buy_choiceone), delegate { OnClick_Exit(); }, delegate { });
            }
        }
        else
        {
            OnClick_Exit();

            if (m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.ReceiveFirstIAPGift)
            {
                // With the second promotion running and nothing left to buy, setting -1 ends that
                // promotion.
                if (m_recommendModule.IsSecondPromoteState() && _ListGiftPackage.Count <= 0)
                    m_recommendModule.IsSecondPromoteEndTime = -1;
            }
            else if(m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.CountdownTime)
            {
                // 推薦禮包畫面有設定類型的 登入或是關閉畫面都會重新設定
                if (m_recommendModule.IsNormalCountDownState() && _ListGiftPackage.Count <= 0)
                    m_recommendModule.ReSetCountDownEndTime();
            }
            else if(m_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.Mix && m_recommendModule.IsNormalCountDownState() && m_recommendModule.GetBuyState(m_recommend.ID))
            {
                // Mix resets its countdown only if the program was bought and the countdown is
                // running.
                m_recommendModule.ReSetCountDownEndTime();
            }
        }
    }
    /// <summary>
    /// Closes the view through OnEscKeyCalled, hides the render plane if the camera still exists,
    /// and stops the talk loop.
    /// </summary>
    void OnClick_Exit()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();

        if (m_role3DCamera != null)
        {
            mRenderTextureGo.gameObject.SetActive(false);
            GameObject.Destroy(m_role3DCamera);
        }

        StopCoroutine("PlayNpcTalk");
    }
    #endregion
}

#region LocalMoudle
public class GiftPackageLayout : SubUIBase
{
    /// <summary>
    /// Indices into m_layout_MainGO; the order must match the names passed to GetGOs in Awake.
    /// </summary>
    enum eMain
    {
        Click_CheckGiftPackage,
        Icon_Banner,
        Group_PreviewObj,
        Group_RemainDays,
        UI_VipOrLvLimit,
        Txt_GiftName,
        Txt_CanBuyCount,
        TxtBtn_CheckGift,
        Txt_CurrencyType,
        Txt_Price,
        Txt_RemainDays,
        Txt_VIPorLvLimit,
        Txt_Promote,
        Txt_New
    }

    GameObject[] m_layout_MainGO;
    /// <summary>
    /// Kept from OnSettingLayout so clicks open the store for the package shown.
    /// </summary>
    GiftPackage m_review_GiftPackage;
    int m_recommendID;

    // Initialize
    GameObject Layout(eMain ieMain)
    { return m_layout_MainGO[(int)ieMain]; }

    void Awake()
    {
        // Both the button and the banner open the store; each preview child gets a CacheIcon_SubUI
        // that OnSettingPreviewObjIcon requires later.
        m_layout_MainGO = GetGOs("btn_on", "IconRoot", "Item_Icon", "Tip", "VIPorLV", "Title_Text", "InfoText", "btn_Text", "Currency_Text", "Num_Text", "RemainDays_Text", "Text_VIPorLV","Tip_Text","NewText");
        Layout(eMain.Click_CheckGiftPackage).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_CheckGiftPackage;
        Layout(eMain.Icon_Banner).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_CheckGiftPackage;

        foreach (Transform _iObjTransform in Layout(eMain.Group_PreviewObj).transform)
            _iObjTransform.gameObject.AddComponent<CacheIcon_SubUI>();
    }

    #region UI Click

    void OnClick_CheckGiftPackage()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        // The loading overlay stays until the store's creation callback runs; m_recommendID is
        // passed along with the request.
        Singleton<LoadingViewModule>.Ins.Loading(true);

        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Activity_Store>("Global_MainUI_Activity_Store", delegate (Global_MainUI_Activity_Store iStore)
        {
            Singleton<LoadingViewModule>.Ins.Loading(false);

            
            Singleton<GiftPackageNetModule>.Ins.SetNoShowNewGiftIDListInPlayerPrefs(m_review_GiftPackage);

            iStore.SetUIContent(m_review_GiftPackage);
        }, m_recommendID);
    }

    void OnPreviewObjIconCreated(IconBase iIconBase)
    {
        // Created preview icons open the same store view as the button.
        iIconBase.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_CheckGiftPackage;
    }

    // Setting OnelementLayout
    void OnSettingPreviewObjIcon()
    {
        // Child at sibling index i is shown only if i is below the preview count; with 4 slots and
        // 2 previews, slots 0 and 1 are set and 2 and 3 hidden.
        var _ListPreviewObj = Singleton<PreviewModule>.Ins.GetList_PreviewBaseBy(m_review_GiftPackage.GetPreviewObjID());

        foreach (Transform _iObjTransform in Layout(eMain.Group_PreviewObj).transform)
        {
            var _go = _iObjTransform.gameObject;
            int _iIdx = _iObjTransform.GetSiblingIndex();

            _go.SetActive(_iIdx < _ListPreviewObj.Count);

            if (_go.activeSelf)
                _go.GetComponent<CacheIcon_SubUI>().SetIcon(_ListPreviewObj[_iIdx], OnPreviewObjIconCreated);
        }
    }

    /// <summary>
    /// Needs Awake to have run, since every Layout call reads m_layout_MainGO.
    /// </summary>
    public void OnSettingLayout(GiftPackage iGiftPackage, RecommendModule.eFrameType iFrameType , int iRecommendID)
    {
        m_review_GiftPackage = iGiftPackage;
        m_recommendID = iRecommendID;

        OnSettingPreviewObjIcon();

        #region Setting Data Value
        /// 文字.

        //標題
        Layout(eMain.Txt_GiftName).SetText(iGiftPackage.GetName());

        //購買上限
        Layout(eMain.Txt_CanBuyCount).SetText(iGiftPackage.GetTxt_CanBuyCount());

        //優惠期限
        Layout(eMain.Group_RemainDays).SetActive(iGiftPackage.IsExistActivityTime());
        Layout(eMain.TxtBtn_CheckGift).SetText(eGameText.UIPhrase.GiftPackageUI.package_content);

        //Vip /需求等級

        Layout(eMain.UI_VipOrLvLimit).SetActive(iGiftPackage.IsExistBuyCondition());
        if(Layout(eMain.UI_VipOrLvLimit).activeSelf)
        {
            // The format is chosen by whether the condition is VIP or level; either way it
            // receives GetLV_BuyCondition.
            Layout(eMain.Txt_VIPorLvLimit).SetText(iGiftPackage.IsVIPConditition() ? eGameText.UIPhrase.Global.format_vip_in_giftpackage : eGameText.UIPhrase.Global.format_levelin_giftpackaage, iGiftPackage.GetLV_BuyCondition());

            // A VIP condition is shown only when the project settings enable VIP.
            if (iGiftPackage.IsVIPConditition())
                Layout(eMain.Txt_VIPorLvLimit).SetActive(RPS_ProjectSettings.Get_VipState);
        }

        //支付幣值 +多少魔石
        var _iapModule = Singleton<IAPModule>.Ins;

        // Currency label and price text both depend on the package's store identifier.
        string _moneyType = _iapModule.GetMoneyTypeToShow(iGiftPackage.GetIdentifier(), GetGameText(eGameText.UIPhrase.Global.JPMoneyUseType), GetGameText(eGameText.UIPhrase.Global.money_type_usd));
        string _iPrice = _iapModule.GetPriceToShow(iGiftPackage.GetPrice(), iGiftPackage.GetIdentifier());
   
        Layout(eMain.Txt_CurrencyType).SetText(_moneyType);
        Layout(eMain.Txt_Price).SetText(_iPrice);

        //倒數天數
        Layout(eMain.Group_RemainDays).SetActive(iGiftPackage.IsExistActivityTime());

        if (Layout(eMain.Group_RemainDays).activeSelf)
            Layout(eMain.Txt_RemainDays).SetText(eGameText.UIPhrase.GiftPackageUI.format_remain_days, iGiftPackage.GetRemainDays());


        // Banner
        Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(iGiftPackage.GetResource_Banner(), (Sprite iSpri) =>
        {
            if (Layout(eMain.Icon_Banner) != null)
            {
                var _Image = Layout(eMain.Icon_Banner).GetComponent<Image>();

                if (_Image != null)
                   _Image.sprite = iSpri;
            }
            else
                GameObject.Destroy(Layout(eMain.Icon_Banner));
        });

        // 推薦文
        Layout(eMain.Txt_Promote).SetText(iGiftPackage.GetDescription());
        // The description is hidden when it equals RPS_Const.NullDataOnSetting as text.
        Layout(eMain.Txt_Promote).SetActive(iGiftPackage.GetDescription().Equals(RPS_Const.NullDataOnSetting.ToString()) == false);

        // NEW
        Layout(eMain.Txt_New).SetActive(iGiftPackage.IsShowNew);
        #endregion
    }

    #endregion
}
#endregion
