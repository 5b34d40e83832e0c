/*
 * Names four constants, from roleDialogId at 0 to roleVoive at 3.
 */
namespace ExcelEnum
{
     public enum RoleDialogData{
        roleDialogId,
        roleDialogText,
        roleAction,
        roleVoive,
    }
}
