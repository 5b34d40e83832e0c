/*
 * Shows one equip icon inside this sub-UI and reuses it once it exists. The first SetEquip asks
 * GlobalIconModule for an icon; its callback keeps the icon only if the equip is still the latest
 * one set and this component still exists, parents it here and caches it, and otherwise destroys
 * it. Later calls re-initialise the cached icon in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class CacheEquipIcon_SubUI : SubUIBase {

    Equip m_equip;
    protected Equip Equip { get { return m_equip; } }

    EquipIcon m_equipIcon;

    public virtual void SetEquip(Equip iEquip, System.Action<EquipIcon> iCreateOverCallbackAction) {

        m_equip = iEquip;

        if (m_equipIcon != null) {
            m_equipIcon.InitEquipIcon(iEquip, (iiEquip, iEquipIcon) => iCreateOverCallbackAction(iEquipIcon));
        } else {
            Singleton<GlobalIconModule>.Ins.GetEquipIcon(iEquip, (iiEquip, iEquipIcon) => {
                // If SetEquip runs again before an earlier request returns, that older icon
                // arrives with a different equip and is destroyed; the `this` check is false once
                // this component has been destroyed.
                if (iiEquip == m_equip && this) {
                    m_equipIcon = iEquipIcon;
                    iEquipIcon.gameObject.AddChild_OnlyMe(gameObject);
                    iCreateOverCallbackAction(iEquipIcon);
                } else {
                    Destroy(iEquipIcon.gameObject);
                }
            });
        }
    }

    public void SetCheckState(bool iCheckState) {
        // Needs the icon from SetEquip to have arrived, because m_equipIcon stays null until the
        // first callback stores it.
        m_equipIcon.SetCheckStatus(iCheckState);
        m_equipIcon.SetSelectStatus(iCheckState);
    }
}
