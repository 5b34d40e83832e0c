/*
 * Shows a congratulation popup for obtained items or a plain message, then routes the player's
 * taps to callbacks supplied by the caller. Awake finds the child objects and Start hides the
 * optional buttons. The caller then picks one setup method: SetData with items and a text packet,
 * SetDataByCost with receive and again buttons for a draw, or SetData with text only. The item
 * setups hand the item list to Dialog_CongratulationIcon_Sub and finish the layout in its
 * completion callback. Each setup stores the callbacks in fields, and OnBtnClick later reads them
 * to decide what runs and whether the view destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

using com.teldatia.game.protobuf;

public class Global_CongratulationGet_UIView : MainUIBase
{
    /// <summary>
    /// Filled in Awake and indexed by casting an eCongratulationViewGroup member to int, so its
    /// order must match the name order passed to GetGOs.
    /// </summary>
    GameObject[] m_gameObjectGroup;

    /// <summary>
    /// Each member's position is its index into m_gameObjectGroup, so adding or reordering a member
    /// needs the same change to the name list in Awake. Buttons also pass their member to
    /// OnBtnClick as the click ID.
    /// </summary>
    enum eCongratulationViewGroup
    {
        Obj_IconView,
        Obj_TenIcon,
        Obj_Text,
        Obj_TextPacket,
        Btn_BG,
        Btn_EggReceive,
        Btn_EggAgain,
		Txt_Tips,
        ShowParticle,
        Click_FBshare
    }

    /// <summary>
    /// Title images under the icon view. SetData shows only the one whose index equals the
    /// congratulation type's value.
    /// </summary>
    GameObject[] mTitleGroup;

    //要在按下 OK 之後要做什麼事情，可能是關閉自己或是什麼其他功能，依據各個功能的不同會有不同的使用方式
    Action m_commandConfirm;

    /// <summary>
    /// Runs when the receive button is tapped. Only SetDataByCost sets it; if it is null the tap
    /// only plays the sound and may close the view.
    /// </summary>
    Action m_commandEggReceive;

    /// <summary>
    /// Callback of 'ReDraw'.
    /// </summary>
    Action<object> m_commandEggAgain;

    /// <summary>
    /// Parameter of 'ReDraw'.
    /// </summary>
    object m_customObj = null;

    /// <summary>
    /// False only when SetDataByCost was given -1 as the price. It is assigned inside the
    /// icon-finished callback, so it keeps its earlier value, initially true, until the icons are
    /// done.
    /// </summary>
    bool m_isGeneralDraw = true;

    public override void OnCreateUISend(params object[] iObject)
    {

    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {

    }
    /// <summary>
    /// Escape behaves like tapping the background: it runs m_commandConfirm and then destroys the
    /// view.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        OnBtnClick(true, eCongratulationViewGroup.Btn_BG);

    }

    public override void OnUIMessage(params object[] iObject)
    {
        // iObject[0] must be an eDialogUIMessage; an empty array throws here.
        eDialogUIMessage iUIMessageEnum = (eDialogUIMessage)iObject[0];
        switch (iUIMessageEnum)
        {
            case eDialogUIMessage.CloseUI:
                DesrtoyUIView_MySelf();
                break;
                
            default:break;
        }
    }


    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Raises the loading count here; the coroutine started in Start lowers it one frame later, so
    /// the loading state covers creation through the first frame.
    /// </summary>
    void Awake()
    {
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
        
        // Names are listed in enum order, so "black" is the fifth name and becomes Btn_BG at index
        // 4.
        m_gameObjectGroup = GetGOs(transform, "ten", "Club_Reward", "Club_Skin", "message_content_Text", "black", "Btn_confirm", "Btn_again", "Text_Tips", "FinalResult__Particle_all", "Btn_Fb");

        // Title images are searched for only under the icon view object.
        mTitleGroup = GetGOs(m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_IconView].transform, "Img_Text01", "Img_Text02", "Img_Text03", "Img_Text04", "Img_Text05");

    }

    /// <summary>
    /// The tip, the receive and again buttons and the share button start hidden; setup methods show
    /// what they need. The background click handler is added only by the SetData overloads.
    /// </summary>
    void Start()
    {
        m_gameObjectGroup[(int)eCongratulationViewGroup.Txt_Tips].SetActive(false);

        m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggReceive].SetActive(false);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggAgain].SetActive(false);

        m_gameObjectGroup[(int)eCongratulationViewGroup.Click_FBshare].SetActive(false);

        // Both buttons route to OnBtnClick, each carrying its own enum member as the ID.
        m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggReceive].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eCongratulationViewGroup>(eCongratulationViewGroup.Btn_EggReceive, OnBtnClick);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggReceive].GetComponent<BtnClickEvent>().InputID = "05_07";
        // Default label; SetDataByCost replaces it once the icons finish.
        ExtendFunction.SetText(GetGO(m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggReceive].transform, "Text_one"), GetGameText(eGameText.UIPhrase.Global.Confirm_text));

        m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggAgain].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eCongratulationViewGroup>(eCongratulationViewGroup.Btn_EggAgain, OnBtnClick);

        Singleton<SoundModule>.Ins.PlaySE("07_Celebration", string.Empty);

        UIInitEnd();

        StartCoroutine(DelayCloseLoading());
    }

    /// <summary>
    /// yield return null waits one frame before lowering the loading count that Awake raised.
    /// </summary>
    IEnumerator DelayCloseLoading()
    {
        yield return null;

        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
    }

    /// <summary>
    /// Shows the items, the text packet and the title for iType. When the icons finish it shows a
    /// tip and runs iSetAllIcon_EndCallback. A background tap runs the close callback and then
    /// destroys the view.
    /// </summary>
    public void SetData(GetObjClass iGetObjClass, string iShowString,
                        Action iSetAllIcon_EndCallback,
                        Action iClickScreen_or_ClickOkBtn_To_CloseWindows_CallBack,
                        List<bool> iItemUpStautsList = null,
                        GlobalUIModule.eCongratutualType iType = GlobalUIModule.eCongratutualType.CongratutualGet,
                        bool iIsShowGacha = false, string iGachaTip = "")
    {
        m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_BG].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eCongratulationViewGroup>(eCongratulationViewGroup.Btn_BG, OnBtnClick);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_BG].GetComponent<BtnClickEvent>().InputID = "1";
        m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_IconView].SetActive(true);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_TenIcon].SetActive(true);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_TextPacket].SetActive(true);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_Text].SetActive(false);

        ExtendFunction.SetText(m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_TextPacket],iShowString);

        for (int i = 0; i < mTitleGroup.Length; i++)
        {
            mTitleGroup[i].SetActive(false);
        }

        // For an enum, GetHashCode yields its underlying value; a value of 2 shows Img_Text03, and
        // values outside 0–4 leave every title hidden.
        int typeIndex = iType.GetHashCode();

        if (typeIndex >= 0 && typeIndex < mTitleGroup.Length)
            mTitleGroup[typeIndex].SetActive(true);

        // The rest of the layout waits in the completion callback passed to SetIcon.
        Dialog_CongratulationIcon_Sub mCongratulationIconComponent = m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_IconView].AddComponent<Dialog_CongratulationIcon_Sub>();
        mCongratulationIconComponent.SetIcon(iGetObjClass, () =>
        {
            // The gacha tip is shown only when iIsShowGacha is true and the tip is neither empty
            // nor "-1"; otherwise the tap-anywhere hint replaces it.
            if (iIsShowGacha && iGachaTip != "-1" &&
                !string.IsNullOrEmpty(iGachaTip))
            {
                m_gameObjectGroup[(int)eCongratulationViewGroup.Txt_Tips].SetActive(false);
                GetGO("Gacha_Tips").SetActive(iIsShowGacha);
                if (GetGO("Gacha_Tips").activeSelf)
                {
                    ExtendFunction.SetText(GetGO("Gacha_Tips"),iGachaTip);
                }
            }
            else
            {
                ExtendFunction.SetText(m_gameObjectGroup[(int)eCongratulationViewGroup.Txt_Tips], eGameText.UIPhrase.Global.click_Anywhere);
                m_gameObjectGroup[(int)eCongratulationViewGroup.Txt_Tips].SetActive(true);
                GetGO("Gacha_Tips").SetActive(false);
            }

            // The receive and again buttons stay hidden in this flow; closing happens through the
            // background.
            m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggReceive].SetActive(false);
            m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggAgain].SetActive(false);

            if(iSetAllIcon_EndCallback != null)
                iSetAllIcon_EndCallback.Invoke();
        }, iItemUpStautsList);

        //設定用完之後要做什麼的 Function
        m_commandConfirm = iClickScreen_or_ClickOkBtn_To_CloseWindows_CallBack;

        // Particles are turned on right away, not after the icons finish.
        m_gameObjectGroup[(int)eCongratulationViewGroup.ShowParticle].SetActive(true);
    }


    /// <summary>
    /// Lays out a draw result with receive and again buttons. The again callback is stored as
    /// Action&lt;object&gt; together with iCustomObj, so OnBtnClick can pass the same object back
    /// to iAgain when the player taps again.
    /// </summary>
    public void SetDataByCost<T>( GetObjClass iGetObjClass,
                                  List<bool> iList_ItemHighlightFrame,
                                  int iTimes, int iItemIDForReDrawCostKind, int iDiamond_or_Gold,
                                  Action iCallback, T iCustomObj, Action<T> iAgain, Action iCommand,
                                  bool iIsShowGacha = false, string iGachaTip = "")
    {
        m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_IconView].SetActive(true);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_TenIcon].SetActive(true);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_TextPacket].SetActive(false);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_Text].SetActive(false);

        Dialog_CongratulationIcon_Sub mCongratulationIconComponent = m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_IconView].AddComponent<Dialog_CongratulationIcon_Sub>();
        mCongratulationIconComponent.SetIcon(iGetObjClass, () =>
        {
            
            m_gameObjectGroup[(int)eCongratulationViewGroup.Txt_Tips].SetActive(false);

            m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggReceive].SetActive(true);
            m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggAgain].SetActive(true);

            // A price of -1 selects the loop-draw mode: other labels, no cost bar or icon, and a
            // receive tap that leaves the view open.
            m_isGeneralDraw = iDiamond_or_Gold != -1;
            if (m_isGeneralDraw)
            {
                ExtendFunction.SetText(GetGO(m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggReceive].transform, "Text_one"), eGameText.UIPhrase.Global.Confirm_text);
                // The repeat count fills the label's format argument, so iTimes = 10 passes "10".
                ExtendFunction.SetText(GetGO(m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggAgain].transform, "Text_again"), eGameText.UIPhrase.DrawCardUI.drawbuyagain, iTimes.ToString());
                GetGO(m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggAgain].transform, "Bg_bar").SetActive(true);

                // The cost icon prefab arrives through a callback from CreateSimplePrefab and is
                // parented under ItemCostIcon from there.
                ItemData ItemData_CostItem = Singleton<ItemModule>.Ins.GetItem(iItemIDForReDrawCostKind).ItemDataSetting;
                GameObject _iconObj = GetGO(m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggAgain].transform, "ItemCostIcon");

                // Without item data or with uiAssetID "-1", an error is logged and the icon slot
                // is hidden, but the price number is still written.
                if (ItemData_CostItem != null && ItemData_CostItem.uiAssetID != "-1")
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(ItemData_CostItem.uiAssetID, (_obj) =>
                    {
                        Utility.AddChild(_obj, _iconObj);
                    });

                    _iconObj.SetActive(true);
                }
                else
                {
                    Debug.LogError("ItemData=>沒有對應此ID的資料或uiAssetID = -1 : " + iItemIDForReDrawCostKind);
                    _iconObj.SetActive(false);
                }

                ExtendFunction.SetText(GetGO(m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggAgain].transform, "Text_number"), iDiamond_or_Gold.ToString());
            }
            else
            {
                ExtendFunction.SetText(GetGO(m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggReceive].transform, "Text_one"), eGameText.UIPhrase.DrawCardUI.loopDraw_Confirm);
                ExtendFunction.SetText(GetGO(m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggAgain].transform, "Text_again"), eGameText.UIPhrase.DrawCardUI.loopDraw_Again);
                GetGO(m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggAgain].transform, "Bg_bar").SetActive(false);

                GameObject _iconObj = GetGO(m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_EggAgain].transform, "ItemCostIcon");

                _iconObj.SetActive(false);
            }

            // iCallback runs only after the buttons and labels have been set.
            if (iCallback != null)
                iCallback.Invoke();
        }, iList_ItemHighlightFrame);

        m_commandEggReceive = iCommand;
        m_customObj = iCustomObj;
        // Converting to Action<object> lets a non-generic field hold the callback for any T.
        m_commandEggAgain = Utility.ConvertActionToActionObj<T>(iAgain);

        m_gameObjectGroup[(int)eCongratulationViewGroup.ShowParticle].SetActive(true);

        // Unlike SetData, this shows the gacha tip whenever iIsShowGacha is true, without checking
        // the tip's content.
        if (iIsShowGacha)
        {
            GetGO("Gacha_Tips").SetActive(iIsShowGacha);
            if (GetGO("Gacha_Tips").activeSelf)
            {
                ExtendFunction.SetText(GetGO("Gacha_Tips"), iGachaTip);
            }
        }
        else
        {
            GetGO("Gacha_Tips").SetActive(false);
        }
    }

    /// <summary>
    /// Text-only variant: the icon grid is hidden and Obj_Text is shown. Since there are no icons
    /// to wait for, iCallback runs at once, and iCommand runs on a background tap.
    /// </summary>
    public void SetData(string iTextContent, Action iCallback = null, Action iCommand = null)
    {
        m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_IconView].SetActive(true);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_TenIcon].SetActive(false);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_Text].SetActive(true);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_BG].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eCongratulationViewGroup>(eCongratulationViewGroup.Btn_BG, OnBtnClick);
        m_gameObjectGroup[(int)eCongratulationViewGroup.Btn_BG].GetComponent<BtnClickEvent>().InputID = "1";

        ExtendFunction.SetText(GetGO(m_gameObjectGroup[(int)eCongratulationViewGroup.Obj_Text].transform, "Text_Content"),
                               iTextContent);

        //設定用完之後要做什麼的 Function
        m_commandConfirm = iCommand;

        //將特效 GameObject 開啟
        m_gameObjectGroup[(int)eCongratulationViewGroup.ShowParticle].SetActive(true);

        if (iCallback != null)
            iCallback.Invoke();
    }


    /// <summary>
    /// Acts only when the project flag is set: it attaches the share handler to Click_FBshare but
    /// leaves that object inactive.
    /// </summary>
    public void OnSetting_FBShare()
    {
        if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
        {
            GameObject _clickObject = m_gameObjectGroup[(int)eCongratulationViewGroup.Click_FBshare];

            _clickObject.SetActive(false);
            _clickObject.AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_FBshare;
        }

    }

    /// <summary>
    /// Every tap plays the click sound first. Background runs the confirm callback and then
    /// destroys the view. Receive runs its command and destroys only in general-draw mode. Again
    /// passes m_customObj to the stored callback and keeps the view open.
    /// </summary>
    private void OnBtnClick(bool iBtnStatus, eCongratulationViewGroup iEnumOnClick)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        switch (iEnumOnClick)
        {
            case eCongratulationViewGroup.Btn_BG:
                if (m_commandConfirm != null)
                    m_commandConfirm.Invoke();
                DesrtoyUIView_MySelf();
                break;
            case eCongratulationViewGroup.Btn_EggReceive:   // Get
                if (m_commandEggReceive != null)
                    m_commandEggReceive.Invoke();

                if (m_isGeneralDraw)
                    DesrtoyUIView_MySelf();
                break;
            case eCongratulationViewGroup.Btn_EggAgain:
                if (m_commandEggAgain != null)
                    m_commandEggAgain.Invoke(m_customObj);
                break;
            default:
                break;
        }


    }
    /// <summary>
    /// Plays a sound and asks PlayerModule to capture the current texture for sharing.
    /// </summary>
    private void OnClick_FBshare()
    {
        PlaySE("04_ClickToUse1");
        Singleton<PlayerModule>.Ins.OnCaptureCurrentTextureForFBshare();

    }

}
