/*
 * Wraps one buff setting and its trigger skill. It counts as launching once the star rank pushed
 * in by its astrolabe reaches the setting's starRankC.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AstrolabeSkill {
    Skill m_skill;

    AstrolabeBuffData m_astrolabeBuffSetting;
    public AstrolabeSkill(AstrolabeBuffData iAstrolabeBuffSetting) {
        this.m_astrolabeBuffSetting = iAstrolabeBuffSetting;

        m_skill = this.m_astrolabeBuffSetting.triggerSkill.ToAstrolableSkill();
    }

    public void SetCurrentStarRank(int iStarRank) {
        m_starRank_Current = iStarRank;
    }

    public int LaunchingStarRank {
        get {
            return m_astrolabeBuffSetting.starRankC;
        }
    }

    /// <summary>
    /// Example: a threshold of 5 launches at star rank 5, not at 4.
    /// </summary>
    public bool IsLaunching() {
        return m_starRank_Current >= LaunchingStarRank;
    }

    public string GetSkillDes() {
        return m_skill.SkillData.desc;
    }

    int m_starRank_Current;
}
