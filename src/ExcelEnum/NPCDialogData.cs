/*
 * Names five constants, from systemNPCDialogId at 0 to npcAction at 4.
 */
namespace ExcelEnum
{
     public enum NPCDialogData{
        systemNPCDialogId,
        systemNPCModel,
        dialogType,
        dialogText,
        npcAction,
    }
}
