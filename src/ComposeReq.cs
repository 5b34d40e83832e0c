/*
 * Builds the mix-items request packet from a compose result and a count, then forwards
 * material-state updates and result counts to that same compose result. The constructor copies the
 * mix ID and count and adds each equipment resource to the equipment list and each item resource
 * to the item list. SetAnimaEvent_Compose must be called before SetEvent_GetCongratulationDialoge,
 * which otherwise dereferences a null animation.
 */
using com.teldatia.game.protobuf;
using System;

public class ComposeReq : PacketDataBase<MixItemsPacket>
{
    ComposeResult m_composeResult;
    AnimaEvent_Compose m_animaEvent_Compose;

    public ComposeReq(ComposeResult iComposeResult, int iComposeCount) : base()
    {
        m_composeResult = iComposeResult;
        Packet.mixID = iComposeResult.ID;
        Packet.times = iComposeCount;
        // Starts as toComplete; the loop switches it to toReview once any item resource is a
        // compose equipment fragment, and nothing switches it back, so one fragment decides the
        // whole request.
        Packet.actionType = (int)RPS_Const.ComposeNextState.toComplete;
        foreach (ComposeResult.ResourceObj item in iComposeResult.GetList_ResourceObj())
        {
            item.SetObjSettingFromModule();
            if (item.IsEquip())
            {
                Packet.useEquipList.Add(item.ToEquip().ToPacketClz());
            }

            else if (item.IsItem())
            {
                if (item.IsComposeEqFragment())
                {
                    Packet.actionType = (int)RPS_Const.ComposeNextState.toReview;
                }
                Packet.useItemList.Add(item.ToItem(iComposeCount).ToPacketClz());
            }
        }
    }

    /// <summary> 重置所有被使用到的素材狀態 </summary>
    public void OnSetResourceObjs()
    {
        m_composeResult.OnSetResourceObjs();
    }

    /// <summary> 送出封包後不管有沒有成功,只要有改到資料庫就要更新所有被使用到的素材狀態 </summary>
    public void OnUpdateCount_ResultObj()
    {
        m_composeResult.OnUpdateCount_ResultObj();
    }

    /// <summary> 取得合成後的次數 </summary>
    public int GetCount_ResultObj()
    {
        return m_composeResult.GetCount_ResultObj();
    }

    /// <summary> 設置合成動畫 </summary>
    public void SetAnimaEvent_Compose(AnimaEvent_Compose iAnimaEvent_Compose)
    {
        m_animaEvent_Compose = iAnimaEvent_Compose;
    }

    /// <summary> 設置合成慶賀彈窗是當合成動畫結束後啟動 </summary>
    public void SetEvent_GetCongratulationDialoge(Action iAction)
    {
        m_animaEvent_Compose.SetPlayOverEvent(iAction);
    }
}
