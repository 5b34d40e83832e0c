/*
 * Holds one store product's fields as set at construction. Only nowBuyCount can change afterwards,
 * and IsProduct_CanBuy compares it with the purchase limit.
 */
using UnityEngine;

/// <summary>
/// 商店 各項欄位資料
/// </summary>
public class Store
{
    public Store(int iStoreID, int iProductSID, int iItemID, int iItemSet, int iNowBuyCount, int iMaxBuyCount, int iCurrencyType, int iPrice, string iCondition,
        int iShelfType, string iProductPromo, string iLimitPromo, int iOrder)
    {
        storeID = iStoreID;
        productSID = iProductSID;
        itemID = iItemID;
        itemSet = iItemSet;
        nowBuyCount = iNowBuyCount;
        maxBuyCount = iMaxBuyCount;
        currencyType = iCurrencyType;
        price = iPrice;
        condition = iCondition;
        shelfType = iShelfType;
        productPromo = iProductPromo;
        limitPromo = iLimitPromo;
        order = iOrder;
    }

    /// <summary>
    /// 判斷是否超過限購數量
    /// </summary>
    /// <returns></returns>
    public bool IsProduct_CanBuy()
    {
        bool iCount = true;
        // A maxBuyCount of -1 means no limit. Otherwise buying stops once nowBuyCount reaches the
        // limit: with a limit of 3, a count of 3 returns false and a count of 2 returns true.
        if (maxBuyCount != -1 && nowBuyCount >= maxBuyCount)
        {
            iCount = false;
        }

        return iCount;
    }

    public int storeID { get; private set; }
    public int productSID { get; private set; }
    public int itemID { get; private set; }
    public int itemSet { get; private set; }
    /// <summary>
    /// The only publicly settable property, so the purchase count can be updated without rebuilding
    /// the product.
    /// </summary>
    public int nowBuyCount { get; set; }
    public int maxBuyCount { get; private set; }
    public int currencyType { get; private set; }
    public int price { get; private set; }
    public string condition { get; private set; }
    public int shelfType { get; private set; }

    public string productPromo { get; private set; }

    public string limitPromo { get; private set; }
    public int order { get; private set; }
};
