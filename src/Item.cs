/*
 * Wraps one bag item: an item ID, a serial number and a count, plus the ItemData settings row that
 * the constructor looks up by item ID. Name, icon, sell price, use type, quality and the open and
 * piece checks all read from that row. Counts change through AddAmount and its Item overloads.
 * Batch-sale bookkeeping lives in BatchSellAmount, which RevertState clears after the base reset.
 */
using UnityEngine;
using com.teldatia.game.protobuf;

public class Item : BagGoods
{
    ItemData m_ItemDataSetting;
    string m_name;
    int m_amount;

    public Item(ItemClass iItemClass)
    {
        serialID = iItemClass.itemSid;
        itemID = iItemClass.itemID;
        m_amount = iItemClass.itemAmount;

        SetItemDataSetting(itemID);
    }

    public Item(int iSerialID, int i_ID, int iAmount)
    {
        this.serialID = iSerialID;
        itemID = i_ID;
        m_amount = iAmount;

        SetItemDataSetting(i_ID);
    }

    /// <summary>
    /// Items built without a serial number get -1.
    /// </summary>
    public Item(int i_ID, int iAmount) : this(-1, i_ID, iAmount)
    {}

    void SetItemDataSetting(int i_ID)
    {
        // The lookup runs only once. A failed lookup is logged and the field stays null, so the
        // ItemDataSetting getter logs again on every later read.
        if(null == m_ItemDataSetting)
        {
            m_ItemDataSetting = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, i_ID);
            if (null == m_ItemDataSetting) Debug.LogError("ItemData物件的欄位ItemDataSetting是null,  itemID = " + i_ID);
        }
    }


    public ItemData ItemDataSetting
    {
        get
        {
            if(null == m_ItemDataSetting) Debug.LogError("ItemData物件的欄位ItemDataSetting是null,  itemID = " + itemID);
            return m_ItemDataSetting;
        }
    }

    public void AddAmount(int serialID,int iAmount)
    {
        if ((m_amount + iAmount) > int.MaxValue)
        {
            Debug.LogError("itemID = " + itemID + "欲設定數量：[" + iAmount + "],數量設定過多，可能造成溢出錯誤  > 上限");
            return;
        }

        m_amount += iAmount;
    }

    public void AddAmount(Item iItem)
    {
        if (IsSameItemID(iItem))
        {
            AddAmount(this.serialID, iItem.amount);
        }
    }

    /// <summary>
    /// Subtracts by negating the other item's amount and adding it, e.g. a count of 10 minus an
    /// item of 3 leaves 7. Items with different IDs change nothing.
    /// </summary>
    public void DecreaseAmount(Item iItem)
    {
        if (IsSameItemID(iItem))
        {
            AddAmount(this.serialID, -1 * iItem.amount);
        }
    }

    public string Name
    {
        get
        {
            // The name is cached on first read. SetReplaceName overrides the cache, and replacing
            // it with null makes the next read load the settings name again.
            if (null == m_name)
                m_name = ItemDataSetting.name;
            return m_name;
        }
    }

    public bool IsCanSell
    {
        get { return ItemDataSetting.soldPrice > RPS_Const.NullDataOnSetting; }
    }

    public eItemUseType eUseType { get { return (eItemUseType)ItemDataSetting.useType; } }
    public eQualityTypeData eQuality { get { return (eQualityTypeData)ItemDataSetting.GetQuality(); } }

    public bool IsSelectedSelfBox()
    {
        return ItemDataSetting.IsSelectedSelfType();
    }

    public bool IsSameItemID(Item iItem)
    {
        return itemID == iItem.itemID;
    }

    public bool IsCanOpen()
    {
        return ItemDataSetting.IsCanOpen();
    }

    public bool IsEquipPieces()
    {
        return ItemDataSetting.IsEquipPieces();
    }

    public int serialID { get; private set; }
    public string Asset_UIIcon { get { return ItemDataSetting.uiAssetID; } }
    public int itemID { get; private set; }
    public int amount { get { return m_amount; } }
    public int BatchSellAmount { get; set; }

    public override void RevertState()
    {
        base.RevertState();
        BatchSellAmount = 0;
    }

    public int BatchSellGainMoney()
    {
        // E.g. a BatchSellAmount of 3 at a soldPrice of 50 gives 150.
        return (BatchSellAmount * ItemDataSetting.soldPrice);
    }

    public void SetReplaceName(string iReplaceName)
    {
        m_name = iReplaceName;
    }
}
