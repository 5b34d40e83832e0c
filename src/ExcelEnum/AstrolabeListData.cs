/*
 * Names ten constants numbered 0 to 9 in order; inserting one shifts every later value.
 */
namespace ExcelEnum
{
     public enum AstrolabeListData{
        astrolabeID,
        astrolabeName,
        resource,
        icon,
        quality,
        itemID,
        triggerSkill,
        buffDesc,
        inlayHoleGroupID,
        buffGroupID,
    }
}
