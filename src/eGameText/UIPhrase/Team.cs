namespace eGameText.UIPhrase
{
    /// <summary>
    /// Keys for team editing checks and role info labels.
    /// </summary>
    public enum Team
    {

        team_not_null,       //尚有空位一個
        team_countError,   //至少一人喔
        role_not_contain,       //不符合配戴條件
        team_not_man,    //隊伍中沒有魔王
        not_team_number, //目前無TeamInfo_Enum這個編組號碼
                           
        qualified_team, //符合條件隊伍
        sex_team,       //包含性別隊伍
        attribute_team, //包含屬性隊伍
        people_team,    //包含指定規格(魔/男/女)  
        EDITORTEAM,     //編輯編組        

        TeamFull,       //編組已滿
        WB_TeamLimit,          //使用3人隊伍參與世界王戰鬥
        FullPower,      //最強隊伍
        allPower,       //戰力配比
        WB_FriendTeamLimit,    //是否前往支援好友隊？
              
        info_element,       //此角色的屬性
        info_type,  // ex)攻擊型
        info_defense,// ex)減傷60%
        /// <summary>
        /// The fightoption numbers 2, 3 and 5 pair each label with its attack option value.
        /// </summary>
        info_attack_front,      //fightoption:2 單
        info_attack_select,     //fightoption:3 多
        info_attack_range,      //fightoption:5 範圍
        info_help,          //輔助
 
        tip_worldBossTip,               //只顯示可使用的角色
        tip_normalTip,                    //推薦隊伍
        recommended,                   // 存檔後當天可重新編成推薦隊伍
		
    }
}
