/// <summary>
/// The store NPC's animation states: NPCDialogData.dialogType values, kept in IAPModule.m_NPCStatesType (an int).
/// </summary>
public static class eNpc_IAPStore_Type
{
    public const int Idle_Idle_Done = 0;
    public const int Idle_Happy_Done = 1;
    public const int Idle_HelloShort_Go = 2;
}
