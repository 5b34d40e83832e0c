/*
 * Names five constants, from experimentBuffID at 0 to buffGroup at 4.
 */
namespace ExcelEnum
{
     public enum ExperimentBuffData{
        experimentBuffID,
        buff,
        buffVfx,
        sceneAnimaState,
        buffGroup,
    }
}
