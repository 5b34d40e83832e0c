using com.teldatia.game.protobuf;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class VirtualPacket : MonoBehaviour
{
    /// <summary> Role library rewards this fake server has already handed out. </summary>
    private HashSet<int> m_roleLibReceivedIDs = new HashSet<int>();

    /// <summary>
    /// Answers a role library reward claim: -1 for an unknown reward, -2 when it was handed out before, -3 when the
    /// player's star total (library type 1) or fighting power total (type 2) is below its count; otherwise the
    /// reward's items with the player's new amounts.
    /// </summary>
    private IEnumerator Get_GetRoleLibRewardRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        int _rewardID = _rootPacket.GetRoleLibRewardPacket.reward_id;
        RoleLibraryRewardData _setting = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<RoleLibraryRewardData>(ExcelEnum.RoleLibraryRewardData.libraryID, _rewardID);
        GetRoleLibRewardRes _res = new GetRoleLibRewardRes();
        foreach (RoleMain _role in Singleton<RoleMainModule>.Ins.GetAllRole())
        {
            _res.total_star += _role.StarLv;
            _res.total_fighting += _role.RolePower;
        }

        if (_setting == null)
        {
            _res.errorCode = -1;
        }
        else if (m_roleLibReceivedIDs.Contains(_rewardID))
        {
            _res.errorCode = -2;
        }
        else if ((_setting.libraryType == 1 ? _res.total_star : _res.total_fighting) < _setting.count)
        {
            _res.errorCode = -3;
        }
        else
        {
            m_roleLibReceivedIDs.Add(_rewardID);
            GetObjClass _getObj = new GetObjClass();
            foreach (OtherRewardData _reward in _setting.libraryreward)
            {
                _getObj.itemList.Add(new ItemClass() { itemID = _reward.chgToObjID, itemAmount = Singleton<ItemModule>.Ins.GetItem(_reward.chgToObjID).amount + _reward.minAmount });
            }
            _res.getList.Add(_getObj);
        }
        _rootPacket.GetRoleLibRewardRes = _res;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
}
