/// <summary>
/// Reply error codes of the daily mission and month card packets. The replies hold them as int
/// and the modules switch on that int, so these are int constants. The values follow the mail
/// and bag codes (0 done, -1 not there, -2 already received, -197..-199 bag full).
/// </summary>
public static class eErrorCode
{
    public const int SUCCEED = 0;
    public const int complete = 0;
    public const int notExist = -1;
    public const int haveGet = -2;
    public const int notComplete = -3;
    public const int timeUp = -4;
    public const int vipLvNotEnough = -5;
    public const int gemBagFull = -197;
    public const int equipBagFull = -198;
    public const int itemBagFull = -199;
}
