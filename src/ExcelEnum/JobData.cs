/*
 * Names ten constants; each jobFeaturePropertyN equals N+3, so the five run from 4 to 8, followed
 * by jobFeatureColor at 9.
 */
namespace ExcelEnum
{
     public enum JobData{
        jobID,
        enumNum,
        jobName,
        jobicon,
        jobFeatureProperty1,
        jobFeatureProperty2,
        jobFeatureProperty3,
        jobFeatureProperty4,
        jobFeatureProperty5,
        jobFeatureColor,
    }
}
