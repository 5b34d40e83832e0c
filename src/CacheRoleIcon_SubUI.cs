/*
 * Keeps one role icon parented under this object. The first SetRole asks the global icon module
 * for an icon asynchronously and adopts it. Later calls re-initialize the cached icon in place,
 * and the callback receives the icon once it is ready.
 */
using UnityEngine;

public class CacheRoleIcon_SubUI : SubUIBase
{
    RoleMain m_roleMain;
    RoleMainIcon m_roleIcon;
    public void SetRole(RoleMain iRole, System.Action<RoleMainIcon> iCreateOverCallbackAction)
    {
        m_roleMain = iRole;
        if (m_roleIcon != null)
        {
            m_roleIcon.InitRoleMainIcon(iRole, (iiRole, iRoleIcon) => 
            {
                iCreateOverCallbackAction(iRoleIcon);
            }, false);
        }
        else
        {
            Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iRole, (iiRole, iRoleIcon) =>
            {
                // The async result is kept only if the requested role is still the latest one
                // given to SetRole and this component still exists (Unity's bool check). If
                // SetRole runs again before the icon arrives, the earlier icon is destroyed
                // instead of being attached.
                if (iiRole == m_roleMain && this)
                {
                    m_roleIcon = iRoleIcon;
                    Utility.AddChild_OnlyMe(iRoleIcon.gameObject, gameObject);
                    iCreateOverCallbackAction(iRoleIcon);
                }
                else
                {
                    Destroy(iRoleIcon.gameObject);
                }
            }, false, true);
        }
    }
}
