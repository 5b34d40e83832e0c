/*
 * Names four constants valued 0 to 3, from inlayHoleID to colorID.
 */
namespace ExcelEnum
{
     public enum AstrolabeInlayData{
        inlayHoleID,
        inlayHoleGroupID,
        order,
        colorID,
    }
}
