using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Equipment, on the role window's equip page (RoleGrowth_Equip) from the home's role button, on the project's fake
// server: wear and unload a piece, strengthen it, wear the best pieces, break pieces down, rank a piece up; the inherit
// request that the page sends.
[Collection("engine")]
public class EquipmentTests
{
    const int Dust = 200200049, Material = 200200050;

    // The list's cells, as the page fills them from the bag.
    static RoleGrowth_Equip.EquipElement[] Listed(RoleGrowth_UIView view)
    {
        return Child(view, "Equip_Content").GetComponentsInChildren<RoleGrowth_Equip.EquipElement>();
    }

    static void Pick(RoleGrowth_Equip.EquipElement cell)
    {
        RoleScreens.Tap(cell, "EquipIcon(Clone)");
    }

    static int Worn(RoleMain role) { return role.WearedEquips.Count(e => e != null); }

    [Fact]
    public void Wearing_a_picked_piece_fills_its_slot_and_strengthening_it_costs_dust_and_coins()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            int power = RoleScreens.Role.RolePower;
            RoleGrowth_Equip.EquipElement cell = Listed(view)[0];
            Equip piece = cell.Equip;
            Pick(cell);
            RoleScreens.Tap(view, "SmallB_Equipment_Btn2");
            Assert.Same(piece, RoleScreens.Role.GetRoleEquip(piece.eEquipPart));
            Assert.True(RoleScreens.Role.RolePower > power);
            Assert.Equal(RoleScreens.Role.RolePower.ToString(), RoleScreens.Text(view, "Txt_FightingPower"));

            // The slot's piece, then its strengthen page: one level for the cost it shows.
            RoleScreens.Tap(view, piece.eEquipPart + "_hole");
            RoleScreens.Tap(Child(view, "SmallBDefaul").transform, "SmallB_Strengthen_Btn");
            Transform page = Child(view, "Bclass_Equip_Strengthen").transform;
            int dust = RoleScreens.Amount(Dust), coins = Singleton<PlayerModule>.Ins.coins.amount;
            Assert.Equal("+3", RoleScreens.Text(page, "Preview_LV_Text"));
            Assert.Equal("300", RoleScreens.Text(page, "strongNum_Text"));
            RoleScreens.Tap(page, "on_strong_Btn");

            Assert.Equal(3, piece.equipLV);
            Assert.Equal(dust - 30, RoleScreens.Amount(Dust));
            Assert.Equal(coins - 300, Singleton<PlayerModule>.Ins.coins.amount);
        });
    }

    [Fact]
    public void Unloading_the_worn_piece_empties_its_slot()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            RoleGrowth_Equip.EquipElement cell = Listed(view)[0];
            Equip piece = cell.Equip;
            Pick(cell);
            RoleScreens.Tap(view, "SmallB_Equipment_Btn2");
            RoleScreens.Tap(view, piece.eEquipPart + "_hole");

            RoleScreens.Tap(Child(view, "SmallBDefaul").transform, "SmallB_ChangeEquip_Btn");

            Assert.Null(RoleScreens.Role.GetRoleEquip(piece.eEquipPart));
            Assert.False(piece.IsEquipped);
        });
    }

    [Fact]
    public void Wear_best_puts_the_best_piece_of_every_part_on_the_role()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            Assert.Equal(0, Worn(RoleScreens.Role));

            RoleScreens.Tap(view, "Equip_Select_Button");

            Assert.Equal(6, Worn(RoleScreens.Role));
            Assert.Equal(6, Child(view, "Equip_HeroRig").GetComponentsInChildren<EquipIcon>().Length);
            // The pieces worn fulfil a destiny: its frame shows it until the background is touched.
            Assert.Contains("ElementGO_Fate (together_fate(Clone))\n  together_Name_Text: 名劍之主", Player.Screen());
            Player.Tap("LeaveBlackBG");
            Assert.Null(RoleScreens.Find<Global_Congratulation_UIView>());
            Assert.False(Singleton<LoadingViewModule>.Ins.isSystemGlobalDialog_AlphaLoading);
        });
    }

    [Fact]
    public void Breaking_down_picked_pieces_removes_them_for_dust_and_with_none_picked_shows_the_codes_message()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            RoleScreens.Tap(view, "Strengthen_Button");
            RoleScreens.Tap(view, "on_breakdown_Btn");
            Assert.Equal("請選擇要分解的裝備", LastHint());

            RoleGrowth_Equip.EquipElement[] cells = Listed(view);
            Equip first = cells[0].Equip, second = cells[1].Equip;
            int count = Singleton<EquipModule>.Ins.GetEquipAmount(), dust = RoleScreens.Amount(Dust);
            Pick(cells[0]);
            Pick(cells[1]);
            Assert.Equal("2", RoleScreens.Text(view, "tip_Text2"));
            RoleScreens.Tap(view, "on_breakdown_Btn");

            Assert.Equal(count - 2, Singleton<EquipModule>.Ins.GetEquipAmount());
            Assert.Null(Singleton<EquipModule>.Ins.GetEquip(first.equipID, first.numberSerialID));
            Assert.Null(Singleton<EquipModule>.Ins.GetEquip(second.equipID, second.numberSerialID));
            Assert.Equal(dust + 20, RoleScreens.Amount(Dust));
        });
    }

    // Two pieces picked, then a batch breakdown of their qualities takes them: none is left counted as picked.
    [Fact]
    public void A_batch_breakdown_that_takes_the_picked_pieces_leaves_none_counted_as_picked()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            RoleScreens.Tap(view, "Strengthen_Button");
            RoleGrowth_Equip.EquipElement[] cells = Listed(view);
            Equip first = cells[0].Equip, second = cells[1].Equip;
            Pick(cells[0]);
            Pick(cells[1]);
            RoleScreens.Tap(view, "batch_breakdown_Btn");
            var groups = new Dictionary<eQualityTypeData, string> { [eQualityTypeData.White] = "General", [eQualityTypeData.Green] = "Great", [eQualityTypeData.Blue] = "Rare" };
            foreach (eQualityTypeData quality in new[] { first.eQuality, second.eQuality }.Distinct())
                RoleScreens.Tap(Child(Child(view, "Window_Equip_breakdown").transform, groups[quality]).transform, "Btn");
            RoleScreens.Tap(view, "Breakdown_Btn");

            Assert.Null(Singleton<EquipModule>.Ins.GetEquip(first.equipID, first.numberSerialID));
            Assert.Equal("0", RoleScreens.Text(view, "tip_Text2"));
        });
    }

    [Fact]
    public void Ranking_up_a_one_star_piece_makes_it_its_next_rank_and_uses_up_a_piece_of_its_group()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            // The list shows the strongest first: scrolled to its end for the weakest, one-star pieces.
            LoopVerticalScrollRect list = Child(view, "Equip_mask").GetComponent<LoopVerticalScrollRect>();
            list.RefillCells(list.totalCount - 1);
            RoleGrowth_Equip.EquipElement cell = Listed(view).First(c => c.Equip.EquipDataSetting.nextRankID > 0
                && Singleton<EquipModule>.Ins.GetCount_SameGroup(c.Equip.EquipDataSetting) > 1);
            Equip piece = cell.Equip;
            int nextRank = piece.EquipDataSetting.nextRankID, count = Singleton<EquipModule>.Ins.GetEquipAmount();
            int material = RoleScreens.Amount(Material), coins = Singleton<PlayerModule>.Ins.coins.amount;
            Pick(cell);
            RoleScreens.Tap(Child(view, "SmallB2").transform, "SmallB_Up_Btn");

            RoleScreens.Tap(view, "on_StarUp_Btn_Btn");
            // The piece used up has been strengthened: the code asks first.
            Assert.Equal("素材裝備已強化或升星，確定消耗？", DialogText());
            RoleScreens.Tap(RoleScreens.Find<Global_TextDialog_UIView>(), "Btn_ok");

            Assert.Equal(nextRank, piece.equipID);
            // Its power is the new rank's, not the one held from before.
            Assert.Equal(new Equip(nextRank, piece.equipLV).GetFightingPower(), piece.GetFightingPower());
            Assert.Equal(count - 1, Singleton<EquipModule>.Ins.GetEquipAmount());
            Assert.Equal(material - 5, RoleScreens.Amount(Material));
            Assert.Equal(coins - 500, Singleton<PlayerModule>.Ins.coins.amount);
        });
    }

    // The inherit page sends this request (RoleGrowth_Equip.OnRequestInherit), though nothing on the page opens it.
    [Fact]
    public void Inheriting_moves_the_worn_piece_onto_the_new_one_and_the_old_piece_leaves_the_bag()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            RoleGrowth_Equip.EquipElement[] cells = Listed(view);
            Equip worn = cells[0].Equip;
            Equip next = cells.Select(c => c.Equip).First(e => e != worn && e.eEquipPart == worn.eEquipPart);
            Pick(cells[0]);
            RoleScreens.Tap(view, "SmallB_Equipment_Btn2");

            bool done = false;
            Singleton<RoleGrowthNetWorkModule>.Ins.RequestInheritEquip(RoleScreens.Role, worn, next, () => done = true);
            // The material's returns show in the "you got" frame; the request's caller goes on when it is closed.
            EngineHost.Run(FrameLimit, () => RoleScreens.Find<Global_CongratulationGet_UIView>() != null);
            RoleScreens.Idle();
            RoleScreens.Tap(RoleScreens.Find<Global_CongratulationGet_UIView>(), "black");
            Assert.True(done);

            Assert.Same(next, RoleScreens.Role.GetRoleEquip(worn.eEquipPart));
            Assert.Null(Singleton<EquipModule>.Ins.GetEquip(worn.equipID, worn.numberSerialID));
        });
    }
}
