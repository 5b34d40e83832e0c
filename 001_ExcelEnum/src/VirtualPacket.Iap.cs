using System.Collections;
using com.teldatia.game.protobuf;
using UnityEngine;

public partial class VirtualPacket : MonoBehaviour
{
    /// <summary>
    /// Lists the store products the client's IAP lists name: coin packs and month cards as
    /// consumables (type 0), subscriptions as subscriptions (type 2). Entries with no identifier
    /// are left out, so the packs this fake server lists give an empty list.
    /// </summary>
    IEnumerator Get_AllProductRes(object[] iObjs)
    {
        RootPacket rootPacket = GetDefault_RootPacket(iObjs[0]);
        IAPModule iapModule = Singleton<IAPModule>.Ins;
        AllProductRes getAllProductRes = new AllProductRes();
        getAllProductRes.errorCode = 0;
        foreach (CashItemClass item in iapModule.m_cashItemClassList)
            if (!string.IsNullOrEmpty(item.identifier))
                getAllProductRes.iapProductList.Add(new IAPProductClass { identifier = item.identifier, type = 0, productName = item.identifier });
        foreach (CashItemClass item in iapModule.m_cashMonthCardDataList)
            if (!string.IsNullOrEmpty(item.identifier))
                getAllProductRes.iapProductList.Add(new IAPProductClass { identifier = item.identifier, type = 0, productName = item.identifier });
        foreach (SubscriptionClass item in iapModule.m_subscriptionClassList)
            if (!string.IsNullOrEmpty(item.identifier))
                getAllProductRes.iapProductList.Add(new IAPProductClass { identifier = item.identifier, type = 2, productName = item.identifier });
        rootPacket.AllProductRes = getAllProductRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);
    }
}
