using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J22: the alliance: creating one (paid in diamonds), the alliance ranking, and the alliance battle (CoBattle) state
// that the domain view shows; on the project's fake server VirtualPacket.
[Collection("engine")]
public class AllianceTests
{
    // Alliance settings 691000003/4: creating costs 300 of item 200000001 (diamonds). The texts of the buy-diamonds
    // dialog.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["AllianceData"] = "allianceDataID|value┤\n691000003|200000001┤\n691000004|300┤\n",
        ["GameTextDialogSentence"] = "enumName|text┤\negametext.dialogsentence.msg_lv_not_enought_open|等級{0}開放┤\n"
            + "egametext.dialogsentence.title_system|系統┤\n",
        ["GameTextUIPhrase"] = "enumName|text┤\negametext.uiphrase.global.online|在線上#現在┤\n"
            + "egametext.uiphrase.hinttip.tip_diamond_failure|鑽石不足┤\negametext.uiphrase.global.cancel_text|取消┤\n"
            + "egametext.uiphrase.specialword.value|儲值┤\n",
    };

    static AllianceNetWorkModule BootOnFakeServer(int diamonds)
    {
        SettingsTables.LoadOnFakeServer(s_Tables);
        Singleton<ItemModule>.Ins.SetItemAmmount(new ItemClass { itemID = 200000001, itemAmount = diamonds });
        return Singleton<AllianceNetWorkModule>.Ins;
    }

    [Fact]
    public void Creating_an_alliance_joins_it_and_takes_its_price_in_diamonds()
    {
        AllianceNetWorkModule alliance = BootOnFakeServer(500);
        AllianceNetWorkModule.CreateReq create = new AllianceNetWorkModule.CreateReq("Fox", 1);
        bool created = false;
        create.ResponseAction += () => created = true;
        alliance.Request_CreateAlliance(create);
        EngineHost.Run(FrameLimit, () => created);

        Assert.True(created);
        Assert.True(Singleton<AllianceModule>.Ins.IsJoinAlliance);
        Assert.Equal(200, Singleton<PlayerModule>.Ins.diamond.amount);
    }

    [Fact]
    public void Without_the_diamonds_the_alliance_is_not_created_nothing_is_taken_and_the_buy_diamonds_dialog_opens()
    {
        AllianceNetWorkModule alliance = BootOnFakeServer(299);
        AllianceNetWorkModule.CreateReq create = new AllianceNetWorkModule.CreateReq("Fox", 1);
        bool created = false;
        create.ResponseAction += () => created = true;
        alliance.Request_CreateAlliance(create);
        Func<Text> content = () =>
        {
            Global_TextDialog_UIView dialog = UnityEngine.Object.FindObjectOfType<Global_TextDialog_UIView>();
            return dialog == null ? null : dialog.GetComponentsInChildren<Text>(true).First(t => t.name == "Text_content");
        };
        EngineHost.Run(FrameLimit, () => content() != null && content().text != "");

        Assert.Equal("鑽石不足", content().text);
        Assert.False(created);
        Assert.False(Singleton<AllianceModule>.Ins.IsJoinAlliance);
        Assert.Equal(299, Singleton<PlayerModule>.Ins.diamond.amount);
    }

    [Fact]
    public void The_alliance_battle_state_is_kept_for_the_domain_view_and_a_battle_not_yet_started_is_not_running()
    {
        BootOnFakeServer(0);
        CoBattleModule coBattle = Singleton<CoBattleModule>.Ins;
        bool checkedState = false;
        Singleton<CoBattleNetWorkModule>.Ins.RequestCheckAllianceBattleState(() => checkedState = true);
        EngineHost.Run(FrameLimit, () => checkedState);

        Assert.True(checkedState);
        AllianceBattleState state = Assert.Single(coBattle.m_AllianceBattleStateList);
        Assert.Equal(610000001, state.bossId);
        Assert.Equal(0, state.bossState);
        Assert.False(coBattle.GetAllianceCoBattleState());

        // Asked again: the list is replaced, not added to.
        checkedState = false;
        Singleton<CoBattleNetWorkModule>.Ins.RequestCheckAllianceBattleState(() => checkedState = true);
        EngineHost.Run(FrameLimit, () => checkedState);
        Assert.Single(coBattle.m_AllianceBattleStateList);
    }

    [Fact]
    public void A_bosses_joint_attack_conditions_are_the_rows_of_its_linked_group()
    {
        // Boss 610000001 links joint-attack row 1, whose group 5 has rows 1 and 2; row 3 is another group.
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: new Dictionary<string, string>
        {
            ["CoBattleBossData"] = "bossID|coBattleBossGroupID|allianceLvLimit|coinType|amount|timeLimit|bonusTimeLimit|jointAttackGroupID┤\n"
                + "610000001|611000001|1|NULL|0|0|0|1┤\n",
            ["CoBattleJointAttackData"] = "jointAttackID|jointAttackGroupID|typeLimit|type|effectGroup|value|triggerSkill|jointAttackType|jointAttackPoint|restrainDesc|finishDesc┤\n"
                + "1|5|2|7|NULL|3|NULL|0|0|r|破甲┤\n2|5|0|1|NULL|2|NULL|0|0|r|擊破┤\n3|6|0|1|NULL|9|NULL|0|0|r|x┤\n",
            ["DataRelative"] = "CoBattleBossData|jointAttackGroupID|CoBattleJointAttackData|jointAttackID\n1\n",
        }));
        CoBattleModule coBattle = Singleton<CoBattleModule>.Ins;

        List<CoBattleComboConditionMember> conditions = coBattle.GetCoComditionList(610000001);
        Assert.Equal(new[] { 3, 2 }, conditions.Select(c => c.NeedCheckAmount));
        Assert.Equal(new[] { "破甲", "擊破" }, conditions.Select(c => c.SuccessMessage));
        Assert.Equal(new[] { (eAttributes)2, (eAttributes)0 }, conditions.Select(c => c.FromEle));
        Assert.Equal(new[] { 7 }, conditions[0].NeedCheckTypes);
        // No row names a skill to cast; a boss without settings has no conditions.
        Assert.Empty(coBattle.GetComboSkillList(610000001));
        Assert.Empty(coBattle.GetCoComditionList(610000002));
    }
}
