namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the goddess devotion and unlock screens.
    /// </summary>
    public enum GoddessUI
    {
        dedicate,       // 奉獻
        dedicate_allin, // 全力奉獻
        todaystatus,    // 今日心情
        statusre_fresh, // 心情刷新

        unlock_goddess, // 解鎖
        change_goddess, // 轉換
        goddess_lv,     // 好感度

        palyer_lv,      // 需求
        taskprogress,   // 進度      

        goddess_name,

        goddess_tip,    // 可奉獻出道具
        goddess_one_tip,// 奉獻提示 - 1個
        goddess_allin_tip,// 奉獻提示 - n個

        congratulations_goddess_unseal, // 恭喜解鎖女神
        goddess_lv_txt, //Lv.{0}
    }
}
