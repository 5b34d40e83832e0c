/// <summary>
/// Prefab names of main views, opened by their member name.
/// </summary>
public static class ReflectionMainUIEnum
{
    public enum eMainUI
    {
        AccountInfo_Main,
    }
}
