namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for the ranking tabs and columns.
    /// </summary>
    public enum Ranking
    {
        // 排行 主頁面的 分頁按紐 名稱
        ranking_title,                  // 排行
        battle_force,                   // 戰力
        role_collection,                // 英靈
        player_level,                   // 等級
        worldboss_point,                // 世界王
        pvp_point,                      // 勇者挑戰
        alliance_force,                 // 聯盟戰力

        // 部隊
        ranking,                        // 排名
        player_icon,                    // 大頭照
        player_name,                    // 名稱

        main_role,                      // 主角
        role_collection_num,            // NN/NN英靈

        pvp_rank_title,
        
        team_icons,           // 隊伍角色
        
        worldboss_title,        // 輸入字樣
            
        alliance_icon_title,    //圖示
        alliance_name_title,     //名稱
        alliance_members_title, //成員數
        total_force, //合計戰力
        
        no_alliance,//沒有所屬聯盟

        RANK,//(當前全球排行)

        no_player_enter_world_boss_battle,//目前無人參加世界王戰役

        donate, // 捐款
        exp, // 經驗
    }
}
