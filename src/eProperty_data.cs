/// <summary>
/// Indexes of a role's value lists.
/// </summary>
public enum eProperty_data
{
    Blood = 0,
    Strength = 1,
    Defend_Phy = 2,
    Defend_Mag = 3,
}
