/*
 * Names twenty-eight int constants numbered 0 to 27. Each radarDMG_starN equals N+16, so the six
 * star members span 17 to 22, with radarHP at 16 before them and radarPATK at 23 after.
 */
namespace ExcelEnum
{
     public enum RoleMainData{
        roleMainID,
        qualityUpMaterial,
        info,
        tipInfo,
        roleAbility,
        element,
        quality,
        miniLvQualityUp,
        maxiLvQualityUp,
        miniStarQualityUp,
        qualityUpRoleSubID,
        givingSkin,
        roleModelID,
        roleModelID_Battle,
        roleModelID_Story,
        qualityTitle,
        radarHP,
        radarDMG_star1,
        radarDMG_star2,
        radarDMG_star3,
        radarDMG_star4,
        radarDMG_star5,
        radarDMG_star6,
        radarPATK,
        radarPDEF,
        radarMDEF,
        roleQualification,
        bonusCPPercent,
    }
}
