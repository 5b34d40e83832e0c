/// <summary>
/// The recommend NPC's animation states (NPCDialogData.dialogType values).
/// </summary>
public enum eNpcStates
{
    NoAnimator = 0,
    StantBy = 1,
    GreetExceptNoob = 2,
}
