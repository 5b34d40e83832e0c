using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J30: equipment: strengthening a piece as the equipment view (RoleGrowth_Equip) asks it, answered by the project's
// fake server VirtualPacket, and what the reply changes in the piece and the backpack.
[Collection("engine")]
public class EquipmentTests
{
    const int Powder = 200000050;

    // One weapon (part 1, quality 1) of the blade kind, which the roles may wear.
    static readonly Dictionary<string, string> s_Equips = new Dictionary<string, string>
    {
        ["EquipData"] = "equipID|equipGroup|name|descriptionText|armorPart|partCPPercent|equipTier|quality┤\n"
            + "300000100|1|Sword|sharp|1|100|1|1┤\n",
        ["EquipAttributeTypeData"] = "equipAttributeTypeID|equipAttributeTypeName┤\n1|Blade┤\n",
        ["RoleAttributeTypeData"] = "roleAttributeTypeID|roleAttributeTypeName|equipAttributeAllow1|equipAttributeAllow2┤\n1|Fighter|1|1┤\n",
    };
    const string EquipLinks = "EquipData|attributeType|EquipAttributeTypeData|equipAttributeTypeID\n1\n"
        + "RoleInfoData|roleAttributeType|RoleAttributeTypeData|roleAttributeTypeID\n1|1\n";

    // As LoginModule stores the login reply: the backpack, the roles, then the equipment: one piece worn by role 11,
    // one in the bag.
    static Equip LoadWithEquip()
    {
        FeatureTables.LoadOnFakeServer(s_Equips, EquipLinks);
        Singleton<ItemModule>.Ins.AddItemInLogin(new ItemClass { itemSid = 601, itemID = Powder, itemAmount = 1000 });
        Singleton<RoleMainModule>.Ins.InitialAllRole(new List<RoleClass>
        {
            new RoleClass { roleSid = 11, roleID = 130002600, roleLV = 1, roleStar = 1, skillsLV = RPSUtility.Convert.ToDefaultSkillClz() },
        });
        Singleton<EquipModule>.Ins.InitialAllEquip(new List<EquipClass>
        {
            new EquipClass { equipSid = 71, equipID = 300000100, equipLV = 5, roleSid = 11 },
            new EquipClass { equipSid = 72, equipID = 300000100, equipLV = 1, roleSid = -1 },
        });
        // The role growth window works on the role picked before it opens.
        Singleton<UIPreferecneModule>.Ins.setClickRoleMainData(Singleton<RoleMainModule>.Ins.GetRoleBySerialID(11));
        return Singleton<EquipModule>.Ins.GetEquip(300000100, 71);
    }

    [Fact]
    public void Strengthening_a_piece_on_the_fake_server_raises_its_level_and_stores_the_new_powder_stock()
    {
        Equip sword = LoadWithEquip();
        Assert.Equal(5, sword.equipLV);

        bool? done = null;
        Singleton<RoleGrowthNetWorkModule>.Ins.RequestEquipImprove(sword, 3, refreshed => done = refreshed);
        EngineHost.Run(FrameLimit, () => done != null);

        Assert.NotNull(done);
        Assert.Equal(8, sword.equipLV);
        Assert.Equal(1300, Singleton<ItemModule>.Ins.GetItem(Powder).amount);
    }

    [Fact]
    public void The_login_puts_a_worn_piece_on_its_role_and_unloading_the_role_takes_it_off()
    {
        Equip sword = LoadWithEquip();
        RoleMain role = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(11);
        Assert.Contains(sword, role.WearedEquips);

        bool done = false;
        Singleton<RoleGrowthNetWorkModule>.Ins.RequestUnloadRoleEquips(role, () => done = true);
        EngineHost.Run(FrameLimit, () => done);

        Assert.True(done);
        Assert.All(role.WearedEquips, e => Assert.Null(e));
    }

    [Fact]
    public void Breaking_down_a_piece_on_the_fake_server_removes_it_and_an_empty_choice_sends_nothing()
    {
        LoadWithEquip();
        EquipModule equips = Singleton<EquipModule>.Ins;
        bool done = false;
        Singleton<RoleGrowthNetWorkModule>.Ins.RequestEquipsBreakdown(new List<Equip>(), () => done = true);
        EngineHost.Run(300);
        Assert.False(done);

        Singleton<RoleGrowthNetWorkModule>.Ins.RequestEquipsBreakdown(new List<Equip> { equips.GetEquip(300000100, 72) }, () => done = true);
        EngineHost.Run(FrameLimit, () => done);

        Assert.True(done);
        Assert.Null(equips.GetEquip(300000100, 72));
        Assert.NotNull(equips.GetEquip(300000100, 71));
    }
}
