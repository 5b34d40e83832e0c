/*
 * Adds two status flags to the cached equip icon before the caller's callback runs: whether the
 * equip beats what the review role now wears, and whether it belongs to that role's fate group.
 * The role is static and shared by every instance, so SetReviewRole must be called before icons
 * finish loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleEquipIcon_OnSubUI : CacheEquipIcon_SubUI {

    static RoleMain m_stc_ReviewRole;                    // 所有 RoleEquipment_SubUI 共用同一個Role

    public override void SetEquip(Equip iEquip, System.Action<EquipIcon> iCreateOverCallbackAction) {

        // Both flags are computed when the icon arrives, using whichever review role is set at
        // that moment.
        base.SetEquip(iEquip, (iEquipIcon) => {
            iEquipIcon.Set_UpStatus(IsBetterEqThanNowRoleWear());
            iEquipIcon.Set_FateStatus(IsFateEquip());
            iCreateOverCallbackAction(iEquipIcon);
        });
    }

    public bool IsBetterEqThanNowRoleWear() {
        return Singleton<EquipModule>.Ins.IsBetterThanNowRoleWearBy(m_stc_ReviewRole, Equip);
    }

    public bool IsFateEquip() {
        return m_stc_ReviewRole.IsFateGroupEquip(Equip);
    }

    public static void SetReviewRole(RoleMain iTargetRole) {
        m_stc_ReviewRole = iTargetRole;
    }

    public static RoleMain Stc_ReviewRole { get { return m_stc_ReviewRole; } }
}
