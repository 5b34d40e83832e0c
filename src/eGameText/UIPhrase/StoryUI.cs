/*
 * Lists eleven story text keys, valued 0 through 10; inserting one shifts every later value.
 */
namespace eGameText.UIPhrase
{
    public enum StoryUI
    {
        skip,
        wait_time_to_skip,
        strange_woman,
        vis_rida,
        goddess_Vanessa,
        orc_guard,
        orc_pawn,
        name_bruce,
        mysterious_beauty,
        queen_fishman,
        name_samantha,
    }
}
