using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// Gacha (draw card): from the home's Egg_Btn, the machines, a single and a ten draw answered by the project's fake
// server VirtualPacket, the draw scene and the drawn role's showing, and a price the player can't pay.
[Collection("engine")]
public class GachaTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    const int HeroMachine = 252000002;

    static DrawCard_New2UIView ToTheDrawScreen()
    {
        Home();
        Player.Tap("Egg_Btn");
        DrawCard_New2UIView draw = UnityEngine.Object.FindObjectOfType<DrawCard_New2UIView>();
        Assert.NotNull(draw);
        return draw;
    }

    [Fact]
    public void A_single_draw_pulls_the_chain_shows_the_pools_role_and_uses_up_the_free_draw()
    {
        ToTheDrawScreen();
        string screen = Player.Screen();
        Assert.Contains("Txt_Name: 英雄召喚", screen);
        Assert.Contains("Txt_Name: 至尊召喚", screen);
        Assert.Contains("Txt_OneDrawCost: 免費", screen);
        Assert.Equal(1, Singleton<DrawCardModule>.Ins.GetDrawMachine(HeroMachine).GetRemainFreeDrawCount());

        // The draw scene and its effect overlay come up; a touch anywhere pulls the chain, then the skip shows.
        Player.Tap("Btn_OneDraw");
        Assert.NotNull(GameObject.Find("Goddess_3D"));
        Assert.Equal(0, Singleton<DrawCardModule>.Ins.GetDrawMachine(HeroMachine).GetRemainFreeDrawCount());
        Player.Tap("Bonus");
        Player.Tap("Btn_skip");

        // The drawn role (the pool's first, new to the player) is shown and joins the player's roles.
        Player.Wait(90);
        Assert.Contains("RoleShow_UIView (Gacha(Clone))\n  Text_Title: 艾琳", Player.Screen());
        Assert.Contains(Singleton<RoleMainModule>.Ins.GetAllRole(), r => r.RoleMainID == 130000100);
    }

    [Fact]
    public void A_ten_draw_with_a_repeated_role_promotes_it_and_takes_the_price()
    {
        ToTheDrawScreen();
        int diamonds = Singleton<ItemModule>.Ins.GetItem(200000001).amount;
        RoleMain repeated = Singleton<RoleMainModule>.Ins.GetAllRole()[0];
        int stars = repeated.StarLv;

        Player.Tap("Btn_TenDraw");
        Assert.Equal(diamonds - 900, Singleton<ItemModule>.Ins.GetItem(200000001).amount);
        Assert.Equal(stars + 1, Singleton<RoleMainModule>.Ins.GetRoleByMainID(repeated.RoleMainID).StarLv);
    }

    [Fact]
    public void A_ten_draw_above_the_players_diamonds_offers_the_store_and_sends_nothing()
    {
        ToTheDrawScreen();
        // The premium machine's row is the one with a tip.
        Player.Tap("Txt_Tip");
        Player.Tap("Btn_TenDraw");
        Assert.Equal("鑽石不足，要前往儲值嗎？", DialogText());
        Assert.Null(GameObject.Find("Goddess_3D"));
    }

    // The machine list from the server joined with its settings: a machine with no settings row is left out and
    // shows no dot on the home button.
    [Fact]
    public void A_machine_the_server_lists_without_a_settings_row_is_left_out_and_shows_no_dot()
    {
        Dictionary<string, string> tables = new Dictionary<string, string>
        {
            ["DrawMachineGroupData"] = "drawMachineGroupID|groupIcon|activityName|activityTip|groupPriority|groupBackground|activityScheduleStartDate|activityScheduleEndDate|stringValue|reset|needItemID┤\n"
                + "1|NULL|NULL|-1|1|NULL|NULL|NULL|NULL|0|-1┤\n",
            ["DrawMachineData"] = "drawMachineID|drawMachineGroupID┤\n252000099|1┤\n",
        };
        FeatureTables.LoadOnFakeServer(tables, "DrawMachineData|drawMachineGroupID|DrawMachineGroupData|drawMachineGroupID\n1\n");
        List<DrawMachine> machines = null;
        Singleton<DrawCardModule>.Ins.RequestDrawMachineData(list => machines = list);
        EngineHost.Run(FrameLimit, () => machines != null);
        Assert.Empty(machines);
        Assert.False(Singleton<RedDotModule>.Ins.IsNeedRedDot_HomePage(eSystemIDData.DrawCard));
    }
}
