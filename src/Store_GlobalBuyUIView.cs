/*
 * A shared purchase dialog with a quantity stepper. Awake caches the children by sBuyFrame and
 * wires the ±1 and ±10 buttons, cancel and confirm. After creating the view, the caller must call
 * BuySomething to set the icon, name, unit price and confirm callback. Confirm passes the current
 * quantity to that callback and leaves closing to the caller, while cancel destroys the view.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ExcelEnum;
/// <summary>
/// 通用購買介面
/// </summary>
public class Store_GlobalBuyUIView : MainUIBase
{
    /// <summary>
    /// Icon_InResource is the prefab path loaded for the icon, and Name becomes the title text.
    /// </summary>
    public class Good
    {
        public string Icon_InResource;
        public string Name;
    }

    /// <summary>
    /// The quantity starts at 1, and buyNumBtnClick never lets it drop below 1.
    /// </summary>
    int buyNum = 1;
    private enum eBuyFrame
    {
        titleNameText,
        buyNumText,
        buyAddBtn,
        buyMinusBtn,
        buyMultiAddBtn,
        buyMultiMinusBtn,
        buyPriceText,
        icon,
        confirmBtn,
        cancelBtn,
        Root_ItemIcon,
    }
    /// <summary>
    /// Each name's position must equal its eBuyFrame value, because GetGOs fills BuyFrame in this
    /// order.
    /// </summary>
    string[] sBuyFrame = new string[]{
        "BatchSell_TitleText",
        "BatchSell_NumText",
        "Backpack_addBtn",
        "Backpack_cutBtn",
        "Backpack_DoubleaddBtn",
        "Backpack_DoublecutBtn",
        "Text_price",
        "Image_icon",
        "Btn_confirm_ok",
        "Btn_confirm_cancel",
        "Backpack_Icon",
    };
    GameObject[] BuyFrame;
    private int m_singlePrice;
    private System.Action<int> m_OnConfirmClick;

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {
        DesrtoyUIView_MySelf();
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
        GameObject.Destroy(gameObject);
    }

    void Awake()
    {
        BuyFrame = GetGOs(transform, sBuyFrame);
        // Each button's custom value is the change it makes to buyNum.
        BuyFrame[(int)eBuyFrame.buyAddBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(1, buyNumBtnClick);
        BuyFrame[(int)eBuyFrame.buyMultiAddBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(10, buyNumBtnClick);
        BuyFrame[(int)eBuyFrame.buyMinusBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(-1, buyNumBtnClick);
        BuyFrame[(int)eBuyFrame.buyMultiMinusBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(-10, buyNumBtnClick);
        BuyFrame[(int)eBuyFrame.buyNumText].GetComponent<Text>().text = buyNum.ToString();
        BuyFrame[(int)eBuyFrame.cancelBtn].AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        BuyFrame[(int)eBuyFrame.confirmBtn].AddComponent<BtnClickEvent>().OnBtnClickCall = OnConfirmClick;
    }

    void Start()
    {
        UIInitEnd();
    }

    void OnConfirmClick()
    {
        // Confirm does not close the view. The callback receives the chosen quantity.
        if (m_OnConfirmClick != null)
            m_OnConfirmClick(buyNum);
    }

    /// <summary>
    /// 購買物品
    /// </summary>
    /// <param name="iGood">商品圖示與名稱</param>
    /// <param name="isinglePrice">單個價格</param>
    /// <param name="iOnConfirmClick">確認按鈕回應 回應購買數量 </param>
    public void BuySomething(Store_GlobalBuyUIView.Good iGood, int isinglePrice, System.Action<int> iOnConfirmClick)
    {
        // The icon loads asynchronously and is parented under Root_ItemIcon when ready.
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iGood.Icon_InResource, iGO =>
        {
            iGO.AddChild(BuyFrame[(int)eBuyFrame.Root_ItemIcon]);
        });
        m_singlePrice = isinglePrice;
        m_OnConfirmClick = iOnConfirmClick;
        ExtendFunction.SetText(BuyFrame[(int)eBuyFrame.titleNameText], iGood.Name);
        // The price shows unit price times quantity, for example 30 × 1 = 30.
        BuyFrame[(int)eBuyFrame.buyPriceText].GetComponent<Text>().text = (m_singlePrice * buyNum).ToString();
    }

    private void buyNumBtnClick(bool ib, int ii)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        // A decrease that would bring the quantity to 0 or below is ignored. For example, 5 − 10 =
        // −5 leaves 5, and 1 − 1 = 0 leaves 1. There is no upper limit here.
        if (buyNum + ii <= 0)
        {
            if (ii > 0)
                buyNum += ii;
            else
                Debug.Log("至少需購買1個");
        }
        else
        {
            buyNum += ii;
        }

        BuyFrame[(int)eBuyFrame.buyNumText].GetComponent<Text>().text = buyNum.ToString();
        // Both texts are refreshed after every click, even when the quantity did not change.
        BuyFrame[(int)eBuyFrame.buyPriceText].GetComponent<Text>().text = (m_singlePrice * buyNum).ToString();
    }
}
