using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Dragon treasure, the whole-server exchange event, from the home's Dragon_Btn: the exchange list, an exchange, the
// refresh, the contribution ranking and the whole-server rewards (received all at once), answered by the project's fake server VirtualPacket.
[Collection("engine")]
public class DragonTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    static DragonModule Dragon { get { return Singleton<DragonModule>.Ins; } }

    // The text of the last short hint (HintViewModule), shown for a moment.
    static string HintText()
    {
        Global_MainUI_Simple_Hint_New hint = GameObject.Find("V_UIView/UI_None_Stack").GetComponentsInChildren<Global_MainUI_Simple_Hint_New>(true).Single();
        return Child(hint, "Text").GetComponent<UnityEngine.UI.Text>().text;
    }

    // The offers the screen shows with their exchange button.
    static int Offers() { return Player.Screen().Split("ExchangeBtnOn").Length - 1; }

    [Fact]
    public void An_exchange_marks_its_offer_takes_its_price_and_a_refresh_brings_new_offers()
    {
        Home();
        Player.Tap("Dragon_Btn");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<DragonMain_UIView>());
        Assert.Equal(new[] { 1, 2, 3 }, Dragon.GetNormalExchangeItemList().Select(i => i.sID));
        Assert.Equal(3, Offers());
        int coins = Singleton<ItemModule>.Ins.GetItem(200000050).amount;

        // The first offer: its reward of 3 coins shows, closing it marks the offer exchanged; the price is 100 coins.
        Player.Tap("ExchangeBtnOn");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Global_CongratulationGet_UIView>());
        Assert.Contains("chip_Text_NormalNum: x3\n", Player.Screen());
        Player.Tap("black");
        Assert.Equal(new[] { 1, 0, 0 }, Dragon.GetNormalExchangeItemList().Select(i => i.isExchanged));
        Assert.Equal(coins + 3 - 100, Singleton<ItemModule>.Ins.GetItem(200000050).amount);
        Assert.Equal(2, Offers());

        Player.Tap("HeandRefreshBtn");
        Assert.Equal(new[] { 4, 5, 6 }, Dragon.GetNormalExchangeItemList().Select(i => i.sID));
    }

    [Fact]
    public void The_reward_list_shows_the_whole_server_goals_and_the_ranking_and_an_unreached_goal_says_so()
    {
        Home();
        Player.Tap("Dragon_Btn");
        Player.Tap("RewardListBtn");
        string goals = Player.Screen();
        Assert.Contains("Text_titlemission: 全服貢獻達5000", goals);
        // The server total is 2000: two goals reached, three not; the receive-all button is on.
        Assert.Contains("buttons: Btn_On, Btn_On, Btn_On, Btn_Off, Btn_Off, Btn_Off", goals);

        Player.Tap("Btn_Off");
        Assert.Equal("全服貢獻值尚未達標。", HintText());
        // Receive all: the reached goals are received, their four rewards of 3 coins.
        int coins = Singleton<ItemModule>.Ins.GetItem(200000050).amount;
        Player.Tap("Btn_On");
        Assert.Equal(new[] { 1, 1, 0, 0, 0 }, Dragon.GetWholeServerCPExchangeList().Select(g => g.isExchanged));
        Assert.Equal(coins + 12, Singleton<ItemModule>.Ins.GetItem(200000050).amount);
        Assert.Contains("chip_Text_NormalNum: x12\n", Player.Screen());
        Player.Tap("black");
        Assert.Contains("buttons: Btn_Off, Btn_Off, Btn_Off\n", Player.Screen());

        Player.Tap("Btn_RetimeScore");
        Assert.Equal(5, Player.Screen().Split('\n').Count(l => l.Contains("Ranking_ListTitleName_Text: 我是玩家")));
    }

    [Fact]
    public void With_the_event_closed_the_home_button_sends_nothing_and_a_dialog_says_so()
    {
        Home();
        Singleton<ActivityModule>.Ins.RemoveTargetActivity(eActivityType.DragonTreasure);
        Player.Tap("Dragon_Btn");
        Assert.Equal("活動未開啟", DialogText());
        Assert.Null(UnityEngine.Object.FindObjectOfType<DragonMain_UIView>());
        Assert.Empty(Dragon.GetWholeServerCPExchangeList());
    }
}
