/*
 * Shows one role as a clickable icon entry. It displays the role's name, a new or on-sale ribbon
 * chosen by CostumeModule, a "not owned" overlay decided by RoleMainModule, and a role icon
 * requested once from GlobalIconModule and reused afterwards. SetupRoleData stores the role and
 * the click callback, then UpdateRoleData refreshes the visuals. Clicks on this object or on the
 * nested icon both reach OnSelectClick, which plays a sound and passes the stored role to the
 * callback. Awake must run before SetupRoleData, because it resolves the child objects that
 * UpdateRoleData writes to.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RoleIcon_UIView : SubUIBase
{
    /// <summary>
    /// Member order matters: the names are passed to GetGOs and each member's integer value indexes
    /// the returned list, so reordering or inserting a member shifts every lookup in Awake.
    /// </summary>
    private enum enumObjects
    {
        ribbon_onsale
        , ribbon_new
        , Job_name
        , Role_name
        , hero_icon_root
        , off
    }
    GameObject SaleTip;
    GameObject NewTip;
    Text RoleName;
    Text RoleJob;
    GameObject RoleIcon;

    RoleMain m_setRole;

    System.Action<RoleMain> clickEvent;

    /// <summary>
    /// Overlay shown while the role is not owned, and hidden once RoleMainModule reports ownership
    /// of the role's info ID.
    /// </summary>
    GameObject m_noHaveEffect;
    /// <summary>
    /// Null until the first icon load calls back; after that the same icon instance is
    /// re-initialised instead of requesting a new one.
    /// </summary>
    RoleMainIcon roleIcon;

    void Awake() //代換Start
    {
        var objList = GetGOs(Enum.GetNames(typeof(enumObjects)));
        RoleName = objList[(int)enumObjects.Role_name].GetComponent<Text>();
        RoleJob = objList[(int)enumObjects.Job_name].GetComponent<Text>();
        SaleTip = objList[(int)enumObjects.ribbon_onsale];
        NewTip = objList[(int)enumObjects.ribbon_new];
        RoleIcon = objList[(int)enumObjects.hero_icon_root];

        m_noHaveEffect = objList[(int)enumObjects.off];

        if (RoleJob != null)
            RoleJob.gameObject.SetActive(false);

        // Reuses an existing click component if there is one; plain assignment replaces any
        // handler set earlier.
        var btnScript = GetComponent<BtnClickEvent>();
        if (btnScript == null)
            btnScript = gameObject.AddComponent<BtnClickEvent>();
        btnScript.OnBtnClickCall = OnSelectClick;
    }

    public void SetupRoleData(RoleMain role, Action<RoleMain> _clickEvent)
    {
        m_setRole = role;
        clickEvent = _clickEvent;
        UpdateRoleData();
    }

    /// <summary>
    /// Reads m_setRole immediately, so SetupRoleData must have run first.
    /// </summary>
    public void UpdateRoleData()
    {
        RoleName.text = m_setRole.Name;
        if (roleIcon == null)
        {
            // First refresh: the icon arrives asynchronously, is parented under hero_icon_root,
            // and gets its own click handler so tapping the icon acts like tapping the entry.
            Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(
                    m_setRole
                    , (iRoleMain, iRoleMainIcon) =>
                    {
                        roleIcon = iRoleMainIcon;
                        iRoleMainIcon.SetIconType_Role(true);
                        Utility.AddChild(iRoleMainIcon.gameObject, RoleIcon, false);

                        var btnScript = iRoleMainIcon.GetComponent<BtnClickEvent>();
                        if (btnScript == null)
                            btnScript = iRoleMainIcon.gameObject.AddComponent<BtnClickEvent>();
                        btnScript.OnBtnClickCall = OnSelectClick;
                    }
            );
        }
        else
        {
            roleIcon.InitRoleMainIcon(m_setRole,
                    (iRoleMain, iRoleMainIcon) =>
                    {
                        iRoleMainIcon.SetIconType_Role(true);
                    }
            );
        }


        // New and Sale ribbons are mutually exclusive; any other type hides both.
        switch (Singleton<CostumeModule>.Ins.CheckRoleCustomeType(m_setRole))
        {
            case CostumeModule.RoleCustomeType.New:
                NewTip.SetActive(true);
                SaleTip.SetActive(false);
                break;
            case CostumeModule.RoleCustomeType.Sale:
                NewTip.SetActive(false);
                SaleTip.SetActive(true);
                break;
            default:
                NewTip.SetActive(false);
                SaleTip.SetActive(false);
                break;
        }
        if (Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(m_setRole.RoleInfoID))
        {
            m_noHaveEffect.SetActive(false);
        }
        else
        {
            m_noHaveEffect.SetActive(true);
        }
    }

    void OnSelectClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

        // Invoked without a null check, so a callback must have been supplied through
        // SetupRoleData before any click.
        clickEvent(m_setRole);
    }
}
