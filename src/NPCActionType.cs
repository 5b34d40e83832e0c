/// <summary>
/// The NPC's starting action.
/// </summary>
public enum NPCActionType
{
    idle = 0,
}
