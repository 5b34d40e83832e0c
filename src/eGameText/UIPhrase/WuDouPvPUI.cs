namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the ranked battle arena, its store and its reports.
    /// </summary>
    public enum WuDouPvPUI
    {
        wu_dou_pvp,
        eliteype_player, // 強敵玩家
        wu_dou_store,

        challenge_top, // right title btn

        orignal_rank, // 原排名
        newly_rank, // 現排名
        
        tip_wu_dou_close,  //「 戰場 」維護中
        
        into_wu_dou_stage, // 進入「戰場」
        
        reward_rank, // 即時名次獎勵
        
        /// <summary>
        /// {0} is the opponent's name.
        /// </summary>
        challenge_player, // 挑戰 {0}
        top_rank, // 排名最高
        
        server, // 伺服器
        
        compose_team,  // 編組隊伍

        defence_fight_power, // 隊長戰鬥力
                
        count_down_settlement, // 結算倒數

        count_challenge, // 挑戰券
                
        refresh_opponent,       // 更新挑戰者
        count_down_challenge,   // 恢復挑戰次數倒計時
        
        rank, // 排名
        
        tip_click_to_continue, // 點擊任意處繼續
        


        tip_go_to_check_report, // 查看挑戰報告
        
        rank_downstair, // 前方未追趕到對手時，名次將會下降，請注意。

        tip_cd_refresh, // 更新按鈕冷卻秒數
        tip_cd_challenge, // 挑戰按鈕冷卻秒數

        report_numerical, // 數字表現
        
        name_npc, // 系統新對手，不會列出報告
        remain_count, // 剩餘次數
        
        tip_be_used_count_challenge_npc, // *已挑戰系統新對手，消耗1張挑戰券 
        
        tip_no_wu_dou_data, // 還無討伐資料，請進行2次討伐開啟！
        
        tip_beta, // 該戰場第二章正在進行內測中
        
        tip_content, // 敬請期待

        close_system, // 戰場開放請見公告。
        tip_cant_challenge, // 無法挑戰
        tip_challeng_count_full,// 挑戰次數達上限
        
        last_week_rank, //上周排名
    }
}
