/** 直接拉一個跟 UnknowBoxGetNewRole 同等級的類別來作.
   因此他也主要是拿來存數值給改造的 UI 使用的類別
 */
using com.teldatia.game.protobuf;
using UnityEngine;

/// <summary>
/// Holds a one-entry GetObjClass for the ID chosen from a selection box, exposed through
/// AassignObj.
/// </summary>
public class UseSelectBoxGetObj : UseItemGetObj
{
    GetObjClass m_assignObj = new GetObjClass();

    public UseSelectBoxGetObj(int iObjectID)
    {
        // The ID is tested as item, then equipment, then role; an ID that matches none of them
        // leaves the grant empty and logs an error.
        if (iObjectID.IsItem())
        {
            m_assignObj.itemList.Add(new ItemClass { itemID = iObjectID });
        }
        else if (iObjectID.IsEquip())
        {
            m_assignObj.equipList.Add(new EquipClass { equipID = iObjectID });
        }
        else if (iObjectID.IsRoleMain())
        {
            m_assignObj.roleList.Add(new RoleClass { roleID = iObjectID, skillsLV = new SkillClass() });
        }
        else
        {
            Debug.LogError("沒有 ID : " + iObjectID + " 的判定");
        }
    }

    public GetObjClass AassignObj
    {
        get
        {
            return m_assignObj;
        }
    }
}
