/// <summary>
/// Platform ID, the first field of IAPModule.GamePayInfo.
/// </summary>
public enum ePlatformId
{
    Elbenia = 1,
}
