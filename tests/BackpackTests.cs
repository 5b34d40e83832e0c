using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J31: backpack, items and compose: using an item as the backpack's "Use" does, answered by the project's fake server
// VirtualPacket, and the compose pages (ComposeModule) that the compose view and the home red dot read.
[Collection("engine")]
public class BackpackTests
{
    const int Energy = 200000002, Coins = 200000050, GiftBox = 200000007, Stone = 210000001;

    // The base currencies plus a gift box and a stone; recipe 1 (general page) makes 1 energy from 3 stones, recipe 2
    // (role transfer page) the same.
    static readonly Dictionary<string, string> s_Items = new Dictionary<string, string>
    {
        ["ItemData"] = "itemID┤\n200000017┤\n200000048┤\n200000050┤\n200000001┤\n200000002┤\n200000014┤\n200000007┤\n210000001┤\n",
        ["ComposeData"] = "composeID|type|materialID1|equipID1|materialAmount1|materialID2|equipID2|materialAmount2|materialID3|equipID3|materialAmount3|outputTargetItem|outputTargetEquip|outputTargetAmount┤\n"
            + "1|0|NULL|NULL|3|NULL|NULL|0|NULL|NULL|0|NULL|NULL|1┤\n2|1|NULL|NULL|3|NULL|NULL|0|NULL|NULL|0|NULL|NULL|1┤\n",
    };
    const string ItemLinks = "ComposeData|materialID1|ItemData|itemID\n210000001|210000001\n"
        + "ComposeData|outputTargetItem|ItemData|itemID\n200000002|200000002\n";

    // As LoginModule stores the login reply's backpack (energy under the level-1 cap of 3).
    static ItemModule LoadWithItems(int stones)
    {
        FeatureTables.LoadOnFakeServer(s_Items, ItemLinks);
        ItemModule items = Singleton<ItemModule>.Ins;
        items.AddItemInLogin(new ItemClass { itemSid = 701, itemID = Stone, itemAmount = stones });
        items.AddItemInLogin(new ItemClass { itemSid = 702, itemID = Energy, itemAmount = 1 });
        items.AddItemInLogin(new ItemClass { itemSid = 703, itemID = Coins, itemAmount = 100 });
        items.AddItemInLogin(new ItemClass { itemSid = 704, itemID = GiftBox, itemAmount = 1 });
        return items;
    }

    [Fact]
    public void Using_a_gift_box_on_the_fake_server_adds_its_contents_to_the_backpack()
    {
        ItemModule items = LoadWithItems(5);
        UseItemGetObj use = new UseItemGetObj { UseItem = items.GetItem(GiftBox) };
        bool done = false;
        Singleton<RoleGrowthNetWorkModule>.Ins.RequestUseItem(use, 1, () => done = true);
        EngineHost.Run(FrameLimit, () => done);

        Assert.True(done);
        // The reply's item amounts are the new stock, not what is added.
        Assert.Equal(200, items.GetItem(Coins).amount);
        Assert.Equal(2, items.GetItem(Energy).amount);
        Assert.NotNull(use.UnknowBox);
        Assert.False(use.UnknowBox.IsGetNewRole());
    }

    [Fact]
    public void A_compose_page_shows_a_dot_only_while_a_recipe_has_enough_materials_and_never_for_role_transfer()
    {
        ItemModule items = LoadWithItems(3);
        ComposeModule compose = Singleton<ComposeModule>.Ins;
        ComposeResult recipe = (ComposeResult)Assert.Single(compose.GetLanrerel_ComposeReviewBy(eComposeType.General));
        Assert.Equal(1, recipe.ID);
        Assert.Equal(1, recipe.GetMaxComposeCount());
        Assert.True(compose.IsRedDotBy(eComposeType.General));
        Assert.True(((ComposeResult)Assert.Single(compose.GetLanrerel_ComposeReviewBy(eComposeType.RoleTransfer))).IsCanCompose());
        Assert.False(compose.IsRedDotBy(eComposeType.RoleTransfer));
        Assert.True(compose.IsRedDot());

        items.SetItemAmmount(701, Stone, 2);
        Assert.False(compose.IsRedDotBy(eComposeType.General));
        Assert.False(compose.IsRedDot());
    }

    [Fact]
    public void A_compose_request_spends_the_owned_materials_times_the_count_and_runs_its_answer_on_the_fake_server()
    {
        LoadWithItems(7);
        ComposeResult recipe = (ComposeResult)Singleton<ComposeModule>.Ins.GetLanrerel_ComposeReviewBy(eComposeType.General)[0];
        Assert.Equal(2, recipe.GetMaxComposeCount());

        ComposeReq request = new ComposeReq(recipe, 2);
        ItemClass spent = Assert.Single(request.Packet.useItemList);
        Assert.Equal(new[] { 701, Stone, 6 }, new[] { spent.itemSid, spent.itemID, spent.itemAmount });
        Assert.Equal(1, request.Packet.mixID);
        Assert.Equal(2, request.Packet.times);
        Assert.Equal((int)RPS_Const.ComposeNextState.toComplete, request.Packet.actionType);

        // As the compose view does: the congratulation waits for its compose animation.
        request.SetAnimaEvent_Compose(new GameObject("UI_ComposeAnima").AddComponent<AnimaEvent_Compose>());
        bool answered = false;
        request.ResponseAction += () => answered = true;
        Singleton<RoleGrowthNetWorkModule>.Ins.Request_Compose(request);
        EngineHost.Run(FrameLimit, () => answered);
        Assert.True(answered);
    }
}
