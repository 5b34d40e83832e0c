namespace eGameText.UIPhrase
{
    // 戰鬥結果
    public enum PVE_Result
    {
        total_dmg,  // 戰鬥結果的 累計總傷害
        total_recDmg,  // 總受傷
        total_heal, // 總回血
        get_score,  // 獲得積分
        info,       // 互動介面的 明細內容
    }
}
