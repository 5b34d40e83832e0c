/// <summary>
/// Section state numbers of activity sections, as StageModule.eSectionStateType numbers them
/// (0 newly open, 2 finished); Completed is a finished section with every star.
/// </summary>
public enum eSectionState
{
    NewSection = 0,
    PassSection = 2,
    Completed = 4,
}
