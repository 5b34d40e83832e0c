/*
 * Lists three lobby text keys, valued 0 through 2 in order.
 */
namespace eGameText.UIPhrase
{
    public enum Lobby
    {
        test_player,
        test_lv,
        test_exp,
    }
}
