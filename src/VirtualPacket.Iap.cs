using System.Collections;
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using UnityEngine;

public partial class VirtualPacket : MonoBehaviour
{
    /// <summary>
    /// Lists the store products this fake server sells, under the identifiers its lists give them: the
    /// diamond packs and the month card as consumables (type 0), the subscriptions as subscriptions (type 2),
    /// the gift packages as consumables.
    /// </summary>
    IEnumerator Get_AllProductRes(object[] iObjs)
    {
        RootPacket rootPacket = GetDefault_RootPacket(iObjs[0]);
        AllProductRes getAllProductRes = new AllProductRes();
        getAllProductRes.errorCode = 0;
        List<string> consumables = new List<string> { "pack.monthcard" };
        for (int price = 100; price <= 800; price += 100)
            consumables.Add("pack.diamond_" + price);
        foreach (int giftID in new[] { 796000601, 796000202, 796000057, 796000077, 796000095, 796000119, 796000068, 796000055, 796000058, 796000078, 796000199, 796000200 })
            consumables.Add("pack.gift_" + giftID);
        foreach (string identifier in consumables)
            getAllProductRes.iapProductList.Add(new IAPProductClass { identifier = identifier, type = 0, productName = identifier });
        foreach (int subscriptionID in new[] { 745000005, 745000004 })
            getAllProductRes.iapProductList.Add(new IAPProductClass { identifier = "pack.subscribe_" + subscriptionID, type = 2, productName = "pack.subscribe_" + subscriptionID });
        rootPacket.AllProductRes = getAllProductRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);
    }

    /// <summary>
    /// A purchase packet's billing data is the store's purchase record only when the store took the payment
    /// (its json names the order); a failed purchase carries its failure reason instead. The server grants
    /// only on a record (0) and refuses anything else as failLog (-3).
    /// </summary>
    static int ReceiptErrorCode(string iBillingData)
    {
        return iBillingData != null && iBillingData.Contains("\"orderId\"") ? 0 : -3;
    }
}
