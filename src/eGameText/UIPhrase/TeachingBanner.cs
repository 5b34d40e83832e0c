/*
 * Lists five banner text keys, valued 0 through 4 in order.
 */
namespace eGameText.UIPhrase
{
    public enum TeachingBanner
    {
        growup,             // 成长
        fight_tip,          // 戰力提示
        stage_tip,          // 關卡掃蕩
        pvp_tip,            // 勇者挑戰
        tip,
    }
}
