using System.Collections;
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using Newtonsoft.Json;
using UnityEngine;

public partial class VirtualPacket : MonoBehaviour
{
    /// <summary> The player's equipment as the login handed it out, changed by the equipment requests. </summary>
    private List<EquipClass> m_OwnEquipClass = new List<EquipClass>();

    /// <summary> What is left of the player's item after paying iCost (a negative cost is a gain). </summary>
    private ItemClass ItemLeft(int iItemID, int iCost)
    {
        Item _item = Singleton<ItemModule>.Ins.GetItem(iItemID);
        return new ItemClass() { itemSid = _item.serialID, itemID = iItemID, itemAmount = _item.amount - iCost };
    }

    /// <summary> The reply after the network delay, as every handler sends it. </summary>
    private IEnumerator Answer(object[] iObjs, RootPacket iRootPacket, object iRes)
    {
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        Debug.Log(iRes.GetType().Name + "(VirtualServer) = " + JsonConvert.SerializeObject(iRes));
        ((NetWorkModule)iObjs[1]).OnReceive_Virtual_RootPacket(iRootPacket);
    }

    private Equip ToEquip(EquipClass iEquipClz)
    {
        return new Equip(iEquipClz.equipID, iEquipClz.equipSid, iEquipClz.equipLV, iEquipClz.roleSid);
    }

    /// <summary>
    /// Puts the listed pieces on the role: -3 when one of them is not in the bag.
    /// </summary>
    private IEnumerator Get_WearAllEquipRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        WearAllEquipRes _res = new WearAllEquipRes();
        foreach (EquipClass _wear in _rootPacket.WearAllEquipPacket.equipClass)
        {
            EquipClass _equipClz = m_OwnEquipClass.Find(iEq => iEq.equipSid == _wear.equipSid);
            if (_equipClz == null) { _res.errorCode = -3; }
            else { _equipClz.roleSid = _rootPacket.WearAllEquipPacket.roleSid; }
        }
        _rootPacket.WearAllEquipRes = _res;
        return Answer(iObjs, _rootPacket, _res);
    }

    /// <summary>
    /// Ranks the main piece up to its next rank (EquipData.nextRankID) for the coins, items and fragments of its
    /// star (EquipStarUpData); the pieces used up leave the bag. -2 for an unknown piece or one at its top rank.
    /// </summary>
    private IEnumerator Get_RankUpEquipRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        RankUpEquipRes _res = new RankUpEquipRes();
        RankUpEquipPacket _request = _rootPacket.RankUpEquipPacket;
        EquipClass _main = m_OwnEquipClass.Find(iEq => iEq.equipSid == _request.mainEquipSid);
        Equip _equip = _main == null ? null : ToEquip(_main);
        if (_equip == null || _equip.IsMaxStar()) { _res.errorCode = -2; }
        else
        {
            // Costs summed per item, as an item may be both the material and a fragment.
            Dictionary<int, int> _costs = new Dictionary<int, int>() { { 200000050, _equip.GetPromoteCost() } };
            PromoteFragment _frag = Singleton<EquipModule>.Ins.GetPromoteReqItemAmount(_equip);
            List<Item> _needs = new List<Item>() { new Item(RPS_Const.PhyFrgmtItemID, _frag.PhyFragAmount),
                new Item(RPS_Const.MagFrgmtItemID, _frag.MagFragAmount), new Item(RPS_Const.RareFrgmtItemID, _frag.RareFragAmount),
                new Item(RPS_Const.UltFrgmtItemID, _frag.UltFragAmount) };
            foreach (BagGoods _need in Singleton<EquipModule>.Ins.GetPromoteReqItem(_equip).List_Request)
                if (_need is Item) _needs.Add((Item)_need);
            foreach (Item _need in _needs)
                _costs[_need.itemID] = (_costs.ContainsKey(_need.itemID) ? _costs[_need.itemID] : 0) + _need.amount;
            GetObjClass _get = new GetObjClass();
            foreach (KeyValuePair<int, int> _cost in _costs)
                if (_cost.Value > 0) _get.itemList.Add(ItemLeft(_cost.Key, _cost.Value));
            m_OwnEquipClass.RemoveAll(iEq => _request.useEquipSids.Contains(iEq.equipSid));
            _main.equipID = _equip.GetPromoteEquipId();
            _get.equipList.Add(_main);
            _res.getList.Add(_get);
        }
        _rootPacket.RankUpEquipRes = _res;
        return Answer(iObjs, _rootPacket, _res);
    }

    /// <summary>
    /// The main piece takes the material's levels and stars (EquipModule.GetIneritSurplusItem) and its wearer; the
    /// material leaves the bag and gives back its surplus items, and the coins are paid. -2 for an unknown piece.
    /// </summary>
    private IEnumerator Get_InheritEquipRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        InheritEquipRes _res = new InheritEquipRes();
        EquipClass _main = m_OwnEquipClass.Find(iEq => iEq.equipSid == _rootPacket.InheritEquipPacket.mainEquipSid);
        EquipClass _material = m_OwnEquipClass.Find(iEq => iEq.equipSid == _rootPacket.InheritEquipPacket.materialEquipSid);
        if (_main == null || _material == null) { _res.errorCode = -2; }
        else
        {
            InheritItemAmout _inherit = Singleton<EquipModule>.Ins.GetIneritSurplusItem(ToEquip(_material), ToEquip(_main));
            _main.equipID = _inherit.PromoteEqID;
            _main.equipLV += _inherit.ImproveLv;
            _main.roleSid = _material.roleSid;
            m_OwnEquipClass.Remove(_material);
            GetObjClass _get = new GetObjClass();
            _get.equipList.Add(_main);
            _get.itemList.Add(ItemLeft(200200049, -_inherit.ImproveDustAmout));
            foreach (Item _item in _inherit.List_SurplusItem) _get.itemList.Add(ItemLeft(_item.itemID, -_item.amount));
            GetObjClass _cost = new GetObjClass();
            _cost.itemList.Add(ItemLeft(200000050, _inherit.PromoteCost + _inherit.ImproveCost));
            _res.getList.Add(_get);
            _res.costList.Add(_cost);
        }
        _rootPacket.InheritEquipRes = _res;
        return Answer(iObjs, _rootPacket, _res);
    }
}
