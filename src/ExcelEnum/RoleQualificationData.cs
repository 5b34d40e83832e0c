/*
 * Names eight constants, from roleQualificationID at 0 to returnItemAmount at 7, with
 * expDemandRate at 3.
 */
namespace ExcelEnum
{
     public enum RoleQualificationData{
        roleQualificationID,
        qualificationPrint,
        roleStatePowerRate,
        expDemandRate,
        skillCoinDemandRate,
        ui_AssetId,
        returnItemID,
        returnItemAmount,
    }
}
