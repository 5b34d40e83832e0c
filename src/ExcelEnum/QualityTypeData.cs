/*
 * Names three constants: qualityTypeID is 0, qualityName 1 and qualityFrameAssetID 2.
 */
namespace ExcelEnum
{
     public enum QualityTypeData{
        qualityTypeID,
        qualityName,
        qualityFrameAssetID,
    }
}
