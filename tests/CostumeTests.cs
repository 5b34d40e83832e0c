using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J34: costumes (skins): the owned and worn costumes the fake server sends, what goes on sale, buying one, and the
// costumes shown for preview.
[Collection("engine")]
public class CostumeTests
{
    // The five costumes the fake server says the player holds (189000001..05, no price), one more with a price
    // (06) and one without (07).
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["CostumesData"] = "costumesID|name|belongRoleInfo|qualityStar|iconID|assetID|battleAssetID|unlockPrice|unlockCredit0|unlockPrice0|unlockCredit1|unlockPrice1|productSalesType|unlockConditon|propertyID|costumesCPBonusPercent|costumesCPBonus┤\n"
            + string.Concat(Enumerable.Range(1, 5).Select(i => "18900000" + i + "|c" + i + "|1|1|i|a|b|-1|-1|-1|-1|-1|0|NULL|NULL|0|0┤\n"))
            + "189000006|c6|1|1|i|a|b|300|200000001|300|-1|-1|0|NULL|NULL|0|0┤\n"
            + "189000007|c7|1|1|i|a|b|-1|-1|-1|-1|-1|0|NULL|NULL|0|0┤\n",
    };

    static CostumeModule Costumes { get { return Singleton<CostumeModule>.Ins; } }

    static void BootOnFakeServer()
    {
        SettingsTables.LoadOnFakeServer(s_Tables);
    }

    static void GetAll()
    {
        bool done = false;
        Singleton<CostumeNetworkModule>.Ins.GetAllCostume(() => done = true);
        EngineHost.Run(FrameLimit, () => done);
        Assert.True(done);
    }

    [Fact]
    public void The_servers_costumes_are_worn_or_owned_a_priced_missing_one_goes_on_sale_and_buying_it_owns_it()
    {
        BootOnFakeServer();
        GetAll();
        Assert.Equal(eCostumeState.used, Costumes.GetCostume(189000001).costumeState);
        Assert.Equal(2501, Costumes.GetCostume(189000001).costumeSID);
        Assert.Equal(eCostumeState.have, Costumes.GetCostume(189000002).costumeState);
        Assert.Equal(eCostumeState.onsale, Costumes.GetCostume(189000006).costumeState);
        Assert.Equal(eCostumeState.locked, Costumes.GetCostume(189000007).costumeState);
        Assert.Equal(-1, Costumes.GetCostume(189000007).costumeSID);

        bool bought = false;
        Singleton<CostumeNetworkModule>.Ins.BuyCostume(Costumes.GetCostume(189000006), () => bought = true);
        EngineHost.Run(FrameLimit, () => bought);
        Assert.True(bought);
        Costume costume = Costumes.GetCostume(189000006);
        Assert.Equal(eCostumeState.have, costume.costumeState);
        Assert.InRange(costume.costumeSID, 2506, 2598);
        Assert.False(Singleton<LoadingViewModule>.Ins.isGameLogicLoading);

        // The next full list (which now holds the bought costume) leaves one entry per costume.
        GetAll();
        Assert.Equal(1, Costumes.GetPlayerCostumeAmount(189000006));
        Assert.Equal(eCostumeState.have, Costumes.GetCostume(189000006).costumeState);
    }

    [Fact]
    public void The_preview_list_keeps_the_servers_order_with_null_for_a_costume_the_tables_lack()
    {
        BootOnFakeServer();
        bool done = false;
        Singleton<CostumeNetworkModule>.Ins.GetCostumeShow(() => done = true);
        EngineHost.Run(FrameLimit, () => done);
        Assert.True(done);
        // The fake server shows 189000002, 04, 06, 08, ... 14; the tables know only up to 07.
        List<Costume> shown = Costumes.GetCostumeShowList();
        Assert.Equal(7, shown.Count);
        Assert.Equal(new[] { 189000002, 189000004, 189000006 }, shown.Take(3).Select(c => c.costumeID));
        Assert.True(shown.Skip(3).All(c => c == null));
    }

    // The role's model under the role window's model root.
    static string Model(RoleGrowth_UIView view)
    {
        return Child(view, "Root_RoleModel").transform.GetChild(0).name;
    }

    static void Wear(RoleMain role, int costumeID)
    {
        bool worn = false;
        Singleton<CostumeNetworkModule>.Ins.UseCostume(role, Costumes.GetCostume(costumeID), () => worn = true);
        RoleScreens.Idle();
        Assert.True(worn || DialogText() != null);
    }

    // On the role side, with the shipped tables from the start's way in: the wardrobe's list (GetAllCostume, as the
    // costume shop opens it), then wearing as its wear button does (SpecialSkin_UIView: UseCostume on the role): the
    // role window shows the worn costume's model; another role's costume is refused with the code's message.
    [Fact]
    public void The_role_window_shows_the_worn_costumes_model_and_another_roles_costume_is_refused()
    {
        using (RoleScreens screens = new RoleScreens())
        {
            GetAll();
            RoleMain role = RoleScreens.Role;
            Assert.Equal("Costume_Blank1", role.RoleModelID);

            Wear(role, 189000002);
            Assert.Equal(eCostumeState.used, Costumes.GetCostume(189000002).costumeState);
            Assert.Equal(eCostumeState.have, Costumes.GetCostume(189000001).costumeState);
            RoleGrowth_UIView view = screens.Open<RoleGrowth_UIView>("Role_Btn");
            Assert.Same(role, RoleScreens.Role);
            Assert.Equal("Costume_Blank2(Clone)", Model(view));

            Wear(role, 189000003);
            Assert.Equal("這件時裝不屬於此角色", DialogText());
            Assert.Equal(eCostumeState.used, Costumes.GetCostume(189000002).costumeState);
        }
    }
}
