/// <summary>
/// MonthInfoClass.isActivity: 1 while the card is active (MonthCardModule tests isActivity == 1).
/// </summary>
public enum eCheckState
{
    END = 0,
    START = 1,
}
