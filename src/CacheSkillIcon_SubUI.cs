/*
 * Shows one skill icon under this object: the icon is made through the global icon module on the
 * first call and then re-initialised in place, and the caller's callback gets it once ready.
 */
using UnityEngine;

public class CacheSkillIcon_SubUI : SubUIBase
{
    SkillIcon m_skillIcon;

    public void SetSkill(RoleMain iSkillMasterRole,
        Skill iSkill,
        System.Action<SkillIcon> iCreateOverCallbackAction)
    {
        // Unity's bool check on objects: false when the icon was never created or has been
        // destroyed.
        if (m_skillIcon)
        {
            m_skillIcon.InitSkillIcon(iSkill, iSkillMasterRole, (iiSkill, iSkillIcon) =>
            {
                iCreateOverCallbackAction(m_skillIcon);
            });
        }
        else
        {
            Singleton<GlobalIconModule>.Ins.GetSkillIcon(iSkill, iSkillMasterRole, (iiSkill, iSkillIcon) =>
            {
                m_skillIcon = iSkillIcon;
                Utility.AddChild_OnlyMe(m_skillIcon.gameObject, gameObject);
                iCreateOverCallbackAction(m_skillIcon);
            }, true);
        }
    }
}
