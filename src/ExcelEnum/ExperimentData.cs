/*
 * Names seven constants, from experimentID at 0 to url at 6.
 */
namespace ExcelEnum
{
     public enum ExperimentData{
        experimentID,
        quantity,
        fallBackQuantity,
        sectionGroup,
        startTime,
        endTime,
        url,
    }
}
