/*
 * Lists two login text keys: test_account is 0, test_pw is 1.
 */
namespace eGameText.UIPhrase
{
    public enum Login
    {
        test_account,
        test_pw,
    }
}
