/// <summary>
/// PitEditPacket.type, an int: AllianceNetWorkModule.MiningPitReq sends 0 to open a new pit (what the
/// fake server charges for), 1 to join the current one and 2 to open its chest.
/// </summary>
public static class ActionType
{
    public const int EnterMinePit = 0;
}
