/*
 * Shows a purchase popup for one store entry, built from the entry and the owning store list view
 * it receives on creation. It fills the name, owned count, description and icon according to the
 * item type, and shows the price with its currency icon and the player's currency amount. Closing
 * waits until the icon step has finished, which sets m_canPressBtn. Buying goes through the
 * diamond-confirmation check and then a network request whose callbacks close the popup, update
 * the owning view's buy count, or hide the loading screen on failure.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class StoreBuyDetail_UIView : MainUIBase
{
    /// <summary>
    /// These values index m_scrollRectObj and line up position by position with
    /// str_scrollRectContent, which is passed to GetGOs, so both must stay in the same order. For
    /// example, buyMoney is 6 and matches "btn_Text".
    /// </summary>
    enum eScrollRectContent
    {
        itemName,
        itemIcon,
        buyBtn,
        cancelBtn,
        content,
        haveNum,
        buyMoney,
        moneyTypeIcon,
        coinTypeIcon,
        coinTotal,
    };

    enum eBuyLimitStatus
    {
        can_buy,            //可以購買
        vip_not_enough,     //vip等級不夠
        playerLv_not_enough,//玩家等級不夠
        money_not_enough,   //金錢不夠
        diamond_not_enough,  //鑽石不夠
        coin_not_enough     //代幣不夠
    }

    Store m_store;
    StoreContent_UIView m_storeContent_UIView;

    GameObject[] m_scrollRectObj;

    string[] str_scrollRectContent = new string[]{
        "ItemName_Text" , "Icon_root" , "btn_on" , "cancel_btn"
        ,"content" , "have_Text", "btn_Text" , "btn_root" , "CoinIcon_root" , "moneyText"
    };

    /// <summary>
    /// Set true only when SetIcon's callback runs; until then Esc and the cancel button do nothing.
    /// </summary>
    bool m_canPressBtn = false;

    public override void OnCreateUISend(params object[] iObjects)
    {
        // Expects the store entry first and the owning StoreContent_UIView second; any other order
        // fails at the cast.
        m_store = (Store)iObjects[0];
        m_storeContent_UIView = (StoreContent_UIView)iObjects[1];
    }

    public override void OnEscKeyCalled()
    {
        if (m_canPressBtn)
        {
            OnUIDismiss(() => { DesrtoyUIView_MySelf(new object[0]); });
        }
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {

    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {

    }

    // Use this for initialization
    void Start()
    {
        SetUIData();
        UIInitEnd();
    }

    void SetUIData()
    {
        m_scrollRectObj = GetGOs(str_scrollRectContent);

        SetIcon(m_store, m_scrollRectObj[(int)eScrollRectContent.itemIcon], () =>
        {
            m_canPressBtn = true;
        });

        ExtendFunction.SetText(m_scrollRectObj[(int)eScrollRectContent.buyMoney], m_store.price.ToString());

        // The currency item's uiAssetID names the icon prefab; "-1" or null means no icons and no
        // owned-amount text.
        string moneyType = Singleton<ItemModule>.Ins.GetItem(m_store.currencyType).ItemDataSetting.uiAssetID;
        if (moneyType != "-1" && moneyType != null)
        {
            // The same prefab is created twice, one copy beside the price and one beside the owned
            // amount. If the target slot is missing, the new copy is destroyed.
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(moneyType, (GameObject iCreatePrefabGObj) =>
            {
                if (m_scrollRectObj[(int)eScrollRectContent.moneyTypeIcon] == null && iCreatePrefabGObj != null)
                {
                    DestroyObject(iCreatePrefabGObj);
                    return;
                }
                Utility.AddChild(iCreatePrefabGObj, m_scrollRectObj[(int)eScrollRectContent.moneyTypeIcon], false);
            }, false);

            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(moneyType, (GameObject iCreatePrefabGObj) =>
            {
                if (m_scrollRectObj[(int)eScrollRectContent.coinTypeIcon] == null && iCreatePrefabGObj != null)
                {
                    DestroyObject(iCreatePrefabGObj);
                    return;
                }

                Utility.AddChild(iCreatePrefabGObj, m_scrollRectObj[(int)eScrollRectContent.coinTypeIcon], false);
                // The owned currency amount is written only after this second icon loads.
                ExtendFunction.SetText(m_scrollRectObj[(int)eScrollRectContent.coinTotal], Singleton<ItemModule>.Ins.GetItem(m_store.currencyType).amount.ToString());
            }, false);
        }

        #region 購買&離開 按鈕
        // Both buttons pass 1 as their custom value, and the handlers do not read it.
        m_scrollRectObj[(int)eScrollRectContent.cancelBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(1, OnDestroyClick, "-1");
        ExtendFunction.SetText(GetGO(m_scrollRectObj[(int)eScrollRectContent.cancelBtn].transform, "Text"), eGameText.UIPhrase.Global.Cancel_text);
        m_scrollRectObj[(int)eScrollRectContent.buyBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(1, OnBuyClick, "-1");
        ExtendFunction.SetText(GetGO("Tilte"), eGameText.UIPhrase.Global.buy);
        #endregion
    }

    private void SetIcon(Store iStoreData, GameObject iIconUI, Action callback)
    {
        int itemId = iStoreData.itemID;
        string have_num_color = GetGameText(eGameText.UIPhrase.TextColor.Fire);
        string have_num = string.Empty;
        string setText = string.Empty;
        string itemName = string.Empty;
        // Every path calls callback once, either at once or after its icon arrives, and that
        // unlocks closing. Paths that return early skip the text updates at the end and leave the
        // prefab's texts as they are.
        if (ExtendFunction.IsItem(itemId))     //道具
        {
            Item data = new Item(itemId, iStoreData.itemSet);
            if (data.ItemDataSetting == null)
            {
                Debug.LogWarning("Item=>沒有對應此ID的資料 : " + itemId);

                callback();
                return;
            }
            // have_num_color is a format string from game text, and the owned amount is formatted
            // into it.
            have_num = string.Format(have_num_color, Singleton<ItemModule>.Ins.GetItem(itemId).amount);
            setText = RPSUtility.Logic.GetItemDescription_byItemId(itemId);
            itemName = data.ItemDataSetting.name;
            Singleton<GlobalIconModule>.Ins.GetItemIcon(data, (Item iItem, ItemIcon iItemIcon) =>
            {
                iItemIcon.SetNum(data.amount);
                iItemIcon.Set_FateStatus(Singleton<RoleMainModule>.Ins.IsShowFateTip(data));
                Utility.AddChild(iItemIcon.gameObject, iIconUI);

                callback();
            });
        }
        else if (ExtendFunction.IsEquip(itemId))    //裝備
        {
            Equip data = new Equip(itemId, 1);
            if (data.EquipDataSetting == null)
            {
                Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + itemId);

                callback();
                return;
            }
            have_num = string.Format(have_num_color, Singleton<EquipModule>.Ins.GetPlayerEquipAmount(itemId));
            setText = data.EquipDataSetting.descriptionText;
            itemName = data.EquipDataSetting.name;
            Singleton<GlobalIconModule>.Ins.GetEquipIcon(data, (Equip iEquip, EquipIcon iEquipIcon) =>
            {
                iEquipIcon.Set_FateStatus(Singleton<RoleMainModule>.Ins.IsShowFateTip(data));
                Utility.AddChild(iEquipIcon.gameObject, iIconUI);

                callback();
            });
        }
        else if (ExtendFunction.IsGem(itemId))
        {
            Debug.LogWarning("目前無寶珠資料");

            callback();
            return;
        }
        else if (ExtendFunction.IsRoleMain(itemId))
        {
            Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");

            callback();
            return;
        }
        else if (ExtendFunction.IsCostumes(itemId))
        {
            Costume data = Singleton<CostumeModule>.Ins.GetCostume(itemId);
            if (data.CostumesDataSetting == null)
            {
                Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + itemId);

                callback();
                return;
            }
            have_num = string.Format(have_num_color, Singleton<CostumeModule>.Ins.GetPlayerCostumeAmount(itemId));
            itemName = data.CostumesDataSetting.name;

            Singleton<GlobalIconModule>.Ins.GetCostumeIcon(data, (Costume iCostume, CostumeIcon iCostumeIcon) =>
            {
                Utility.AddChild(iCostumeIcon.gameObject, iIconUI);

                callback();
            });
        }
        else
        {
            Debug.LogWarning("沒有對應此ID的資料 : " + itemId);
            callback();
        }

        #region 內容設置
        // Reached only on the item, equip, costume and unknown-ID paths. The costume path sets no
        // description, so content receives an empty string.
        ExtendFunction.SetText(m_scrollRectObj[(int)eScrollRectContent.haveNum], string.Format(GetGameText(eGameText.UIPhrase.Store.own_product), have_num));
        ExtendFunction.SetText(m_scrollRectObj[(int)eScrollRectContent.content], setText);
        ExtendFunction.SetText(m_scrollRectObj[(int)eScrollRectContent.itemName], itemName);
        #endregion
    }

    #region 按鈕
    void OnDestroyClick(bool iBtnStatus, int iEnumOnBtnClick)
    {
        if (m_canPressBtn)
        {
            Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
            // Closing goes through OnEscKeyCalled, so the same m_canPressBtn gate applies.
            OnEscKeyCalled();
        }
    }

    void OnBuyClick(bool iBtnStatus, int iEnumOnBtnClick)
    {
        // Unlike cancel, buying is not gated on m_canPressBtn.
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

        Singleton<VipModule>.Ins.CheckUseDiamondWindow(m_store.currencyType, m_store.price, () =>
        {
            // The loading screen is shown before the request, and the failure callback hides it.
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<StoreNetWorkModule>.Ins.RequestStoreBuyProductPacket(m_store,
                () =>
                {
                    //在購買成功api的回呼中回到商店
                    OnEscKeyCalled();
                },
                () =>
                {
                    OnBuySuccessUpdate();
                },
                () =>   //購買失敗
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                });
        });
    }

    void OnBuySuccessUpdate()
    {
        // Records the store NPC state as BuyButBtnGotoEnd, then has the owning list refresh this
        // entry's bought count.
        Singleton<StoreModule>.Ins.m_NPCStatesType = (int)StoreModule.eNPCStatesType.BuyButBtnGotoEnd;

        m_storeContent_UIView.updateNowBuyCount(m_store);
    }
    #endregion
}
