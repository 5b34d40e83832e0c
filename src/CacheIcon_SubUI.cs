/*
 * Builds or refreshes one icon for a reward on this GameObject. It picks an item, equip or role
 * cache component by the reward's object ID or preview type. When that component reports the icon
 * is ready, the stored completion action is run once. The created icon's GameObject is kept so its
 * visibility can be toggled later. A reward given as OtherRewardData is first stored as an ObjClz,
 * so its amount is available when the item icon is ready.
 */
using UnityEngine;  //using: 掛載 "Component" 類型的元件於 GameObject 上 
using System;   //using Action

public class CacheIcon_SubUI : SubUIBase
{
    /// <summary>
    /// Unset fields keep -1 from CreateObjClz, so -1 means "not given".
    /// </summary>
    private class ObjClz
    {
        public int ObjId;
        public int Sid;
        public int Amount;
        public int Lv;
        public int Exp;
    }

    GameObject m_iconGO;
    ObjClz m_objClz;
    Action<IconBase> m_createOverAction;
    bool m_isIconActive;

    /// <summary>
    /// The cache components live on this same GameObject, so repeated SetIcon calls reuse them
    /// instead of stacking new ones.
    /// </summary>
    T CacheIconComponent<T>() where T : MonoBehaviour
    {
        return gameObject.GetorAddComponent<T>();
    }

    /// <summary>建立並且設定物品 icon</summary>
    /// <param name="iItem">設定的物品 icon</param>
    /// <param name="iCallBackAction">該 icon 特性未定義時所執行的方法</param>
    void CreateOrUpdateItemIcon(Item iItem, Action<ItemIcon> iCallBackAction = null)
    {
        // The caller's extra setup runs before ExecuteOverAction, so a count such as SetNum is
        // already on the icon when the completion action sees it.
        this.CacheIconComponent<CacheItemIcon_SubUI>().SetItemWithFrameEnd(iItem, (ItemIcon iItemIcon) =>
        {
            if (iCallBackAction != null) { iCallBackAction(iItemIcon); }
            ExecuteOverAction(iItemIcon);
        });
    }

    void CreateOrUpdateEquipIcon(Equip iEquip)
    {
        this.CacheIconComponent<CacheEquipIcon_SubUI>().SetEquip(iEquip, (EquipIcon iEqIcon) =>
        {
            iEqIcon.SetLv(iEquip.equipLV);
            ExecuteOverAction(iEqIcon);
        });
    }

    void CreateOrUpdateRoleIcon(RoleMain iRoleMain)
    {
        this.CacheIconComponent<CacheRoleIcon_SubUI>().SetRole(iRoleMain, (RoleMainIcon iRoleIcon) =>
        {
            iRoleIcon.SetIconType_Role(false);
            ExecuteOverAction(iRoleIcon);
        });
    }

    /// <summary>
    /// The action is cleared before it is invoked, so it runs only once per SetIcon. A new action
    /// set inside the callback is not erased.
    /// </summary>
    void ExecuteOverAction(IconBase iIconBase)
    {
        m_iconGO = iIconBase.gameObject;

        if (m_createOverAction != null)
        {
            var mAction = m_createOverAction;
            m_createOverAction = null;
            mAction(iIconBase);
        }
    }

    ObjClz CreateObjClz(int iObjId, int iSid = -1, int iAmount = -1, int iLv = -1, int iExp = -1)
    {
        return new ObjClz()
        {
            ObjId = iObjId,
            Sid = iSid,
            Amount = iAmount,
            Lv = iLv,
            Exp = iExp
        };
    }

    void SetObjClz(ObjClz iObjClz)
    {
        m_objClz = iObjClz;
    }

    void SetObjClz(OtherRewardData iOtherRewardData)
    {
        // Sid is left at -1. For example, chgToObjID 5001 with maxAmount 10 gives ObjId 5001,
        // Amount 10, Lv 1, Exp 0.
        SetObjClz(CreateObjClz(iOtherRewardData.chgToObjID, iAmount: iOtherRewardData.maxAmount, iLv: 1, iExp: 0));
    }

    void SetIconData(OtherRewardData iOtherRewardData)
    {
        SetObjClz(iOtherRewardData);
    }

    void SetCreateOverAction(Action<IconBase> iCreateOverAction)
    {
        m_createOverAction = iCreateOverAction;
    }

    public void SetIcon(OtherRewardData iOtherRewardData, Action<IconBase> iAction = null)
    {
        SetIconData(iOtherRewardData);
        SetCreateOverAction(iAction);

        int objId = m_objClz.ObjId;

        // If the ID matches none of the three kinds, no icon is built and the pending action stays
        // stored until a later icon is created.
        if (objId.IsItem())
        {
            // The lambda reads m_objClz when the icon is ready, so it shows the Amount of the
            // latest SetIcon call.
            CreateOrUpdateItemIcon(new Item(objId, 0), (ItemIcon iItemIcon) => { iItemIcon.SetNum(m_objClz.Amount); });
        }
        else if (objId.IsEquip())
        {
            CreateOrUpdateEquipIcon(new Equip(objId, 1));
        }
        else if (objId.IsRoleMain())
        {
            CreateOrUpdateRoleIcon(new RoleMain(objId));
        }
    }

    /// <summary>
    /// This overload leaves m_objClz untouched. Rewards come from ToReward, and an item's count
    /// comes from whatever that Item carries.
    /// </summary>
    public void SetIcon(PreviewModule.PreviewBase iPreviewReward, Action<IconBase> iAction = null)
    {
        SetCreateOverAction(iAction);

        if (iPreviewReward is PreviewModule.PreviewItem)
        {
            CreateOrUpdateItemIcon((iPreviewReward as PreviewModule.PreviewItem).ToReward());
        }
        else if (iPreviewReward is PreviewModule.PreviewEq)
        {
            CreateOrUpdateEquipIcon((iPreviewReward as PreviewModule.PreviewEq).ToReward());
        }
        else if (iPreviewReward is PreviewModule.PreviewRole)
        {
            CreateOrUpdateRoleIcon((iPreviewReward as PreviewModule.PreviewRole).ToReward());
        }
    }

    /// <summary>
    /// If no icon exists yet, only the flag is recorded and the GameObject is not changed.
    /// </summary>
    public void OnSettingIconActive(bool iIsActive)
    {
        if (m_iconGO) { m_iconGO.SetActive(iIsActive); }

        m_isIconActive = iIsActive;
    }

    public bool IsIconActive() { return m_isIconActive; }
}
