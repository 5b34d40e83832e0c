/*
 * Names four constants, from costumesVfxID at 0 to p2skillVfxGroup at 3.
 */
namespace ExcelEnum
{
     public enum CostumesVfxData{
        costumesVfxID,
        modelID,
        skillVfxGroup,
        p2skillVfxGroup,
    }
}
