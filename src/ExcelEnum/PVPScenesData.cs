/*
 * Names five constants, from scenesID at 0 to camera at 4.
 */
namespace ExcelEnum
{
     public enum PVPScenesData{
        scenesID,
        scenesName1,
        scenesName2,
        mapAssetID,
        camera,
    }
}
