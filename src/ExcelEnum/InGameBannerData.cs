/*
 * Names ten constants: activityIntervalID is 0, goToInfoID 8 and order 9.
 */
namespace ExcelEnum
{
     public enum InGameBannerData{
        activityIntervalID,
        bannerAssetID,
        detailBtnShow,
        detailBtnName,
        detailBtnUrl,
        goToBtnShow,
        goToBtnName,
        goToType,
        goToInfoID,
        order,
    }
}
