/*
 * Gives the Gameroom platform the same calls as IapAndroidManager without a store SDK. Initialize
 * reports success at once, and GetAllProductList fills IAPModule's shared product list from
 * m_cashItemClassList with NTD as the currency. BuyProduct only records the id that
 * GetJustBuyProductId returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IapGameroomManager
{
    string m_currentPurchaseId = string.Empty;

    public IEnumerator Initialize(Action<bool> iCompleteCallBack)
    {
        iCompleteCallBack(true);
        yield break;
    }


    public void GetAllProductList(string[] productIds, Action<bool> iCompleteCallBack)
    {
        IAPModule _module = Singleton<IAPModule>.Ins;
        _module.ProductList.Clear();

        var _itemList = _module.m_cashItemClassList;

        foreach (var skuInfo in _itemList)
        {
            Debug.Log(skuInfo.ToString());
            // Price comes from double.Parse on the price string, which throws FormatException if
            // it is not numeric.
            productInfo _info = new productInfo()
            {
                productId = skuInfo.identifier,
                MoneyType = "NTD",
                Money = skuInfo.price,
                Currency = "NTD",
                Price = double.Parse(skuInfo.price)
            };
            _module.ProductList.Add(_info);
        }

        // Descending sort by the Money string compared as text, matching the Android list order.
        _module.ProductList.Sort((x, y) => { return -(x.Money.CompareTo(y.Money)); });

        iCompleteCallBack(true);
    }


    public void BuyProduct(string iProductId, Action<IapProductData> iBuyProductCallBack)
    {

        m_currentPurchaseId = iProductId;

        try
        {
        }
        catch (Exception e)
        {
            Debug.Log("BuyProduct Error：" + e.ToString());
            iBuyProductCallBack(IapProductData.CreateFailureIapProduct(e.ToString().Substring(0, 255), string.Empty));
        }
    }

    public string GetJustBuyProductId()
    {
        return m_currentPurchaseId;
    }

    public void Remove()
    {
    }
}
