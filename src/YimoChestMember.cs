
/// <summary>
/// Pairs a daily reward entry with its claim status.
/// </summary>
public class YimoChestMember
{
    public enum eStatus
    {
        None,
        CanGetNotOpen,
        Get,
    }
    public YimoDailyRewardData Reward;
    public YimoChestMember.eStatus Status;
}
