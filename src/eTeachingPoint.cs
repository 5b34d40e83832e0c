/// <summary>
/// Teaching trigger points checked when a battle mode is entered from the coliseum.
/// </summary>
public enum eTeachingPoint
{
    Trigger_Battle_PVP = 1,
    Trigger_Battle_WuDou = 2,
    Trigger_Battle_Yimo = 3,
}
