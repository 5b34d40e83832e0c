/*
 * Holds two badge selection text keys, valued 0 and 1.
 */
namespace eGameText.UIPhrase
{
    public enum SelectBadgeUI
    {
        choice_behalf_role,
        choice_alliance_badge,
    }
}
