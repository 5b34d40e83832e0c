using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Backpack and compose from the home screen, on the shipped tables and the project's fake server VirtualPacket:
// the backpack's pages, using a gift box, a selection box, selling, composing an equipment from its fragments; the
// compose screen's recipes; where a material comes from.
[Collection("engine")]
public class BackpackTests : IDisposable
{
    const int Coins = 200000050, Energy = 200000002, GiftBox = 200000007, SelectionBox = 200000009, Ore = 200000030, RefinedOre = 200000031,
        Fragment = 200000040, RareFragment = 200000041;

    public void Dispose() { Player.Stop(); }

    static int Amount(int itemID) { return Singleton<ItemModule>.Ins.GetItem(itemID).amount; }

    static GameObject Cell(int itemID)
    {
        Backpack_MainUI.ItemElement cell = UnityEngine.Object.FindObjectsOfType<Backpack_MainUI.ItemElement>()
            .Single(c => c.gameObject.activeInHierarchy && c.Item != null && c.Item.itemID == itemID);
        return cell.GetComponentInChildren<ItemIcon>().gameObject;
    }

    [Fact]
    public void The_backpack_lists_the_function_page_opens_a_gift_box_and_a_chosen_item_of_a_selection_box()
    {
        Scene.Home();
        Player.Tap("backpack_Btn");
        Assert.Subset(UnityEngine.Object.FindObjectsOfType<Backpack_MainUI.ItemElement>().Where(c => c.gameObject.activeInHierarchy)
            .Select(c => c.Item.itemID).ToHashSet(), new HashSet<int> { SelectionBox, GiftBox });

        // More than one box: the dialog asks how many; "use 10" (the third of cancel, use 1, use 10).
        int boxes = Amount(GiftBox), coins = Amount(Coins), energy = Amount(Energy);
        HomeScreens.Touch(Cell(GiftBox));
        Player.Tap("UseMide_Btn");
        Player.Tap("ManyBtn_ok(Clone)", 3);
        Assert.Equal(boxes - 10, Amount(GiftBox));
        // Each box gives 200 coins and 2 energy, added to what is held; the gifts' window shows the counts.
        Assert.Equal(new[] { coins + 2000, energy + 20 }, new[] { Amount(Coins), Amount(Energy) });
        Assert.Equal(new[] { "x20", "x2000" }, UnityEngine.Object.FindObjectOfType<Global_CongratulationGet_UIView>()
            .GetComponentsInChildren<Text>().Where(t => t.name == "chip_Text_NormalNum").Select(t => t.text).OrderBy(t => t));
        // Closing the gifts asks again how many boxes to open; cancel (it has no action of its own) only closes.
        Player.Tap("black");
        Player.Tap("ManyBtn_ok(Clone)");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Global_TextDialog_UIView>());
        Assert.Contains("NumTotal_Text: " + (boxes - 10), Player.Screen());

        int ore = Amount(Ore), selectionBoxes = Amount(SelectionBox);
        HomeScreens.Touch(Cell(SelectionBox));
        Player.Tap("UseMide_Btn");
        Player.Tap("ManyBtn_ok(Clone)", 2);
        Assert.Contains("Title_Text: 自選材料箱", Player.Screen());
        // Confirming with nothing chosen: the code's hint.
        Player.Tap("btn_yes");
        Assert.Equal("請選擇一個獎勵", Scene.LastHint());
        Player.Tap("Toggle");
        Player.Tap("btn_yes");
        Assert.Equal(ore + 50, Amount(Ore));
        Assert.Equal(selectionBoxes - 1, Amount(SelectionBox));
    }

    // A box's gifts of one item show as one count; asking again, or for the gifts one by one, gives the same amounts.
    [Fact]
    public void Gifts_of_one_item_from_a_box_merge_into_their_sum_and_stay_as_they_were()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame());
        GetObjClass gifts = new GetObjClass();
        gifts.itemList.Add(new ItemClass { itemID = Coins, itemAmount = 200 });
        gifts.itemList.Add(new ItemClass { itemID = Coins, itemAmount = 50 });
        UnknowBoxGetNewRole box = new UnknowBoxGetNewRole(gifts, new List<int>());
        Assert.Equal(250, box.ToMergeGetObj().itemList.Single().itemAmount);
        Assert.Equal(250, box.ToMergeGetObj().itemList.Single().itemAmount);
        Assert.Equal(new[] { 200, 50 }, box.ToGetObj().itemList.Select(i => i.itemAmount));
    }

    [Fact]
    public void Selling_materials_brings_coins_and_an_equipment_is_composed_from_enough_fragments_only()
    {
        Scene.Home();
        Player.Tap("backpack_Btn");
        Player.Tap("Btn_Item03");
        int ore = Amount(Ore), coins = Amount(Coins);
        HomeScreens.Touch(Cell(Ore));
        Player.Tap("Add_Btn");
        Player.Tap("Add_Btn");
        Player.Tap("Add_Btn");
        Assert.Contains("sellMoney_Text: 15", Player.Screen());
        Player.Tap("sellMide_Btn");
        Assert.Equal(ore - 3, Amount(Ore));
        Assert.Equal(coins + 15, Amount(Coins));

        Player.Tap("black");
        Player.Tap("Btn_Item06");
        int fragments = Amount(Fragment), equipment = Singleton<EquipModule>.Ins.GetPlayerEquipAmount(150000001);
        // Held, a fragment shows the tip of the equipment it makes: the fragments held and how many make one.
        LongPressEvent press = Cell(Fragment).GetComponentInParent<LongPressEvent>();
        press.OnPointerDown(new PointerEventData(EventSystem.current));
        Player.Wait(30);
        string tip = Player.Screen();
        Assert.Contains("Global_MainUI_LongPress_Tip_Equip (ClickTip(Clone))", tip);
        Assert.Contains("Fragment_num: 擁有：" + fragments + "\n  Fragment_info: 集滿10個可合成", tip);
        press.OnPointerUp(new PointerEventData(EventSystem.current));
        Player.Tap("Btn_close");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Global_MainUI_LongPress_Tip_Equip>());
        HomeScreens.Touch(Cell(Fragment));
        Player.Tap("combine_Btn");
        Assert.Contains("Num02_Text: /10", Player.Screen());
        Player.Tap("Combine_Btn");
        Assert.Equal(fragments - 10, Amount(Fragment));
        Assert.Equal(equipment + 1, Singleton<EquipModule>.Ins.GetPlayerEquipAmount(150000001));

        // 100000 fragments make the rare one's equipment: more than the player holds, the code's hint, nothing sent.
        Player.Tap("black");
        int rare = Amount(RareFragment);
        HomeScreens.Touch(Cell(RareFragment));
        Player.Tap("combine_Btn");
        Player.Tap("Combine_Btn");
        Assert.Equal("精良裝備碎片不足，無法合成", Scene.LastHint());
        Assert.Equal(rare, Amount(RareFragment));
    }

    [Fact]
    public void The_compose_screen_makes_a_recipe_times_over_and_a_recipe_short_of_materials_shows_the_codes_hint()
    {
        Scene.Home();
        Player.Tap("Combine_Btn");
        Compose_MainUI.ReviewIcon[] recipes = UnityEngine.Object.FindObjectsOfType<Compose_MainUI.ReviewIcon>().Where(r => r.gameObject.activeInHierarchy).ToArray();
        Assert.Equal(new[] { 1, 2 }, recipes.Select(r => r.ComposeObj.ID).OrderBy(i => i));

        // Recipe 1: three ore make a refined ore; twice over.
        int ore = Amount(Ore), refined = Amount(RefinedOre);
        HomeScreens.Touch(recipes.Single(r => r.ComposeObj.ID == 1).GetComponentInChildren<IconBase>().gameObject);
        Assert.Contains("ItemName_Text: 精煉石", Player.Screen());
        Player.Tap("Add_Btn");
        Assert.Contains("sellAmount_Text: 2", Player.Screen());
        Player.Tap("Combine_Btn");
        Assert.Equal(ore - 6, Amount(Ore));
        Assert.Equal(refined + 2, Amount(RefinedOre));
        Assert.Contains("NumTotal_Text: " + (refined + 2), Player.Screen());

        // The improve page's recipe wants 100000 refined ore.
        Player.Tap("Btn_Item03");
        HomeScreens.Touch(UnityEngine.Object.FindObjectsOfType<Compose_MainUI.ReviewIcon>().Single(r => r.gameObject.activeInHierarchy)
            .GetComponentInChildren<IconBase>().gameObject);
        Player.Tap("Combine_Btn");
        Assert.Equal("合成素材不足", Scene.LastHint());
        Assert.Equal(refined + 2, Amount(RefinedOre));
    }

    // Without any ComposeData rows for a page, its tab shows no red dot; role transfer never does.
    [Fact]
    public void A_compose_page_shows_a_dot_only_while_a_recipe_has_enough_materials_and_never_for_role_transfer()
    {
        Dictionary<string, string> tables = new Dictionary<string, string>
        {
            ["ItemData"] = "itemID┤\n200000017┤\n200000048┤\n200000050┤\n200000001┤\n200000002┤\n200000014┤\n210000001┤\n",
            ["ComposeData"] = "composeID|type|materialID1|equipID1|materialAmount1|materialID2|equipID2|materialAmount2|materialID3|equipID3|materialAmount3|outputTargetItem|outputTargetEquip|outputTargetAmount┤\n"
                + "1|0|NULL|NULL|3|NULL|NULL|0|NULL|NULL|0|NULL|NULL|1┤\n2|1|NULL|NULL|3|NULL|NULL|0|NULL|NULL|0|NULL|NULL|1┤\n",
        };
        FeatureTables.LoadOnFakeServer(tables, "ComposeData|materialID1|ItemData|itemID\n210000001|210000001\n"
            + "ComposeData|outputTargetItem|ItemData|itemID\n200000002|200000002\n");
        ItemModule items = Singleton<ItemModule>.Ins;
        items.AddItemInLogin(new ItemClass { itemSid = 701, itemID = 210000001, itemAmount = 3 });
        ComposeModule compose = Singleton<ComposeModule>.Ins;
        Assert.True(compose.IsRedDotBy(eComposeType.General));
        Assert.True(((ComposeResult)Assert.Single(compose.GetList_ComposeReviewBy(eComposeType.RoleTransfer))).IsCanCompose());
        Assert.False(compose.IsRedDotBy(eComposeType.RoleTransfer));
        Assert.True(compose.IsRedDot());

        items.SetItemAmmount(701, 210000001, 2);
        Assert.False(compose.IsRedDotBy(eComposeType.General));
        Assert.False(compose.IsRedDot());
    }
}

// What the roles-and-items tests share: the active objects of a name (the cells of a list repeat their names) and a
// touch on one given object.
static class HomeScreens
{
    // The active objects of that name, in hierarchy order.
    public static List<GameObject> Named(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name && t.gameObject.activeInHierarchy)
            .OrderBy(t => t.GetSiblingIndex()).Select(t => t.gameObject).ToList();
    }

    public static void Touch(GameObject target)
    {
        PointerEventData touch = new PointerEventData(EventSystem.current);
        foreach (IPointerClickHandler handler in target.GetComponents<Component>().OfType<IPointerClickHandler>())
            handler.OnPointerClick(touch);
        Player.RunUntilIdle();
    }
}
