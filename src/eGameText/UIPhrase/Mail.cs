namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for mail read state and claiming.
    /// </summary>
    public enum Mail
    {
        not_read,               // 未讀
        is_read,                // 已讀
        receive,                // 領取
        all_receive,        // 全部領取
    }
}
