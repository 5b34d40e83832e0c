/// <summary>
/// HomeBannerClass.value of a jump-page banner: the page it opens.
/// </summary>
public enum eHomePageJumpType
{
    RANKING_REWARDS_PAGE = 1,
    FUNDRAISING_PACKAGE = 2,
    CUMULATIVE_REWARDS = 3,
    FIRST_CHARGE = 9901,
}
