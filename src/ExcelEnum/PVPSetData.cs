/*
 * Names three constants: pvpSetID is 0, victoryScore 1 and failScore 2.
 */
namespace ExcelEnum
{
     public enum PVPSetData{
        pvpSetID,
        victoryScore,
        failScore,
    }
}
