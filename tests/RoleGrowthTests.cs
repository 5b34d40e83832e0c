using com.teldatia.game.protobuf;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// What the role tests share: the start's way in to the finished home screen on the project's fake server (Scene.Home,
// the taps the start takes), optionally on the shipped tables with some of the test's own, a tap on one of the home's
// buttons, and taps on the active objects of an open view.
sealed class RoleScreens : IDisposable
{
    readonly bool m_ownTables;

    public static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

    // tables: the test's own tables (name → text, "DataRelative" for their links) beside or in place of the shipped ones.
    public RoleScreens(IDictionary<string, string> tables = null)
    {
        m_ownTables = tables != null;
        if (m_ownTables) SettingsTables.UseTables(tables);
        Assert.NotNull(Scene.Home());
    }

    // The home's button, as the player taps it, and the view it opens.
    public T Open<T>(string homeButton) where T : Component
    {
        Player.Tap(homeButton);
        return Find<T>();
    }

    // The fake server's new player (50 exp) is level 1, below its roles' levels and its pieces' (level 2): no exp book,
    // no strengthening. The role tests' player levels are short, so that the same player is level 6.
    static readonly Dictionary<string, string> s_SeasonedPlayer = new Dictionary<string, string>
    {
        ["PlayerLevelData"] = "playerLV|playerEXPSum|maxEnergy|energyFeedback|roleLVMax┤\n"
            + string.Concat(Enumerable.Range(1, 60).Select(lv => lv + "|" + 10 * lv + "|30|0|60┤\n")),
    };

    // From the start to the home's role button, the player at level 6: the role window it opens, for the test to go on.
    public static void OnTheRoleWindow(Action<RoleGrowth_UIView> test)
    {
        using (RoleScreens screens = new RoleScreens(s_SeasonedPlayer)) test(screens.Open<RoleGrowth_UIView>("Role_Btn"));
    }

    public static void Idle()
    {
        Player.RunUntilIdle();
    }

    static GameObject Active(Component root, string name, int nth = 0)
    {
        return root.GetComponentsInChildren<Transform>(false).Where(t => t.name == name).Skip(nth).First().gameObject;
    }

    // A tap on the nth active object of that name under root, as a finger lands on it: every click handler it has.
    public static void Tap(Component root, string name, int nth = 0)
    {
        foreach (IPointerClickHandler handler in Active(root, name, nth).GetComponents<MonoBehaviour>().OfType<IPointerClickHandler>())
            handler.OnPointerClick(new PointerEventData(EventSystem.current));
        Idle();
    }

    public static string Text(Component root, string name, int nth = 0)
    {
        return Active(root, name, nth).GetComponent<Text>().text;
    }

    public static RoleMain Role { get { return Singleton<UIPreferecneModule>.Ins.getClickRoleMainData(); } }

    public static int Amount(int itemID) { return Singleton<ItemModule>.Ins.GetItem(itemID).amount; }

    public void Dispose()
    {
        Player.Stop();
        if (m_ownTables) SettingsTables.Restore();
    }
}

// Role growth, from the home's role button ("Role_Main", RoleGrowth_UIView) on the project's fake server: the first
// role of the team in use, its skills and the skill points bought, exp book, star-up and where its stones come from
// (Global_MainUI_GetMaterial), transfer, abilities and destinies.
[Collection("engine")]
public class RoleGrowthTests
{
    const int SkillPoints = 200000014, StarStone = 200200060, Badge = 200200070;

    // The exp books held, of every book the shipped ExpBooksData lists.
    static int Books() { return new[] { 200000020, 200100001, 200100002 }.Sum(RoleScreens.Amount); }

    [Fact]
    public void The_role_window_opens_from_the_home_button_and_a_skill_upgrade_spends_a_skill_point()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            Assert.NotNull(view);
            Assert.Equal(RoleScreens.Role.RolePower.ToString(), RoleScreens.Text(view, "Txt_FightingPower"));
            Assert.True(RoleScreens.Role.RolePower > 0);
            Assert.True(Child(view, "Equip_Content").transform.childCount > 1);

            RoleScreens.Tap(view, "Click_Skill");
            Transform skills = Child(view, "Skill_Content").transform;
            Assert.Equal(new[] { "[主動]Blast", "[循環]Rally" }, skills.GetComponentsInChildren<Text>().Where(t => t.name == "Skill_Name_Text").Select(t => t.text));
            int level = RoleScreens.Role.GetSkill(SkillEnum.eSkillType.active).Level, points = RoleScreens.Amount(SkillPoints);
            int coins = RoleScreens.Amount(200000050), cost = int.Parse(RoleScreens.Text(skills, "skillNum_Text"));
            // The active skill's cell is listed second (Screen: the later cell first).
            Player.Tap("Skill_Button", 2);

            Assert.Equal(level + 1, RoleScreens.Role.GetSkill(SkillEnum.eSkillType.active).Level);
            Assert.Equal(points - 1, RoleScreens.Amount(SkillPoints));
            Assert.Equal(coins - cost, RoleScreens.Amount(200000050));
            Assert.Equal("Lv." + (level + 1), RoleScreens.Text(skills, "Skill_LV_Text"));
        });
    }

    [Fact]
    public void With_no_skill_points_left_the_add_button_buys_them_for_diamonds()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            // The login gives every item 999 or more: the points are spent, as an upgrade's reply would leave them.
            RPSUtility.Logic.SetToDataModule_ReturnDiff(new GetObjClass { itemList = { new ItemClass { itemID = SkillPoints, itemAmount = 0 } } });
            RoleScreens.Tap(view, "Click_Skill");
            int diamonds = RoleScreens.Amount(200000001);
            Player.Tap("BtnAdd");
            Assert.StartsWith("花費鑽石購買10技能點？", DialogText());

            // The dialog's diamond button (50, OtherSettingsData 141) sends BuySkillPacket.
            Player.Tap("ManyBtn_item(Clone)");
            Assert.Equal(10, RoleScreens.Amount(SkillPoints));
            Assert.Equal(diamonds - 50, RoleScreens.Amount(200000001));
            Assert.NotNull(RoleScreens.Find<Global_CongratulationGet_UIView>());
        });
    }

    [Fact]
    public void The_star_pages_shard_icon_tells_where_the_shards_come_from_and_its_icon_tips_the_item()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            RoleScreens.Tap(view, "Click_PromoteStar");
            RoleScreens.Tap(RoleScreens.Find<RoleGrowth_PromoteStar>(), "ItemIcon(Clone)");
            // Global_MainUI_GetMaterial: no shipped stage, store or summon gives the stones, so the code's hint shows.
            string screen = Player.Screen();
            Assert.Contains("Global_MainUI_GetMaterial (Global_GetMaterial(Clone))", screen);
            Assert.Contains("ItemNameText: 升星石", screen);
            Assert.Contains("HaveNumText: " + RoleScreens.Amount(StarStone), screen);
            Assert.Contains("InfoText: 可從特殊途徑獲得", screen);
            // A press held on the icon (LongPressEvent, past its 0.3 s) tips the item: its name, the count held.
            RoleScreens.Find<Global_MainUI_GetMaterial>().GetComponentInChildren<LongPressEvent>().OnPointerDown(new PointerEventData(EventSystem.current));
            EngineHost.Run(15);
            Assert.Contains("Item_content: 擁有：" + RoleScreens.Amount(StarStone), Player.Screen());
        });
    }

    [Fact]
    public void The_ability_panel_and_the_fate_page_show_the_roles_stats_and_destinies()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            RoleScreens.Tap(view, "Click_AbilityDetail");
            Transform abilities = Child(view, "Property_Content").transform;
            Assert.Equal(RoleScreens.Role.InfoSetting.jobType.jobName, RoleScreens.Text(abilities, "ValueColume1"));
            // The role's base 2000 HP, with what its team's other boosts add shown as the gain.
            Assert.StartsWith(RoleScreens.Role.GetBattleNumber().TotalHP + (RoleScreens.Role.GetBattleNumber().TotalHP > 2000 ? " (+" : ""), RoleScreens.Text(abilities, "ValueColume1", 4));

            RoleScreens.Tap(view, "Click_Fate");
            Assert.Equal(new[] { "並肩作戰", "名劍之主" },
                Child(view, "Fate_Content").GetComponentsInChildren<Text>().Where(t => t.name == "together_Name_Text").Select(t => t.text));
        });
    }

    [Fact]
    public void An_exp_book_raises_the_roles_exp_and_level_as_the_fake_server_answers()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            RoleScreens.Tap(view, "Click_ExpBook");
            RoleGrowth_ExpBook book = RoleScreens.Find<RoleGrowth_ExpBook>();
            int exp = RoleScreens.Role.Exp, level = RoleScreens.Role.Level, books = Books();
            Assert.Equal("Lv." + level, RoleScreens.Text(book, "LV_Update_Text"));

            RoleScreens.Tap(Child(book, "Book_Content").transform, "ItemIcon(Clone)");

            Assert.Equal(exp + 100, RoleScreens.Role.Exp);
            Assert.Equal(level + 1, RoleScreens.Role.Level);
            Assert.Equal(books - 1, Books());
            Assert.Equal("Lv." + (level + 1), RoleScreens.Text(book, "LV_Update_Text"));
        });
    }

    [Fact]
    public void A_transfer_turns_the_role_into_its_next_quality_for_its_materials()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            int badges = RoleScreens.Amount(Badge);
            RoleScreens.Tap(view, "Click_Transfer");
            Assert.Equal("品質1", RoleScreens.Text(view, "Text_CurrentHeroJob"));
            Assert.Equal("品質2", RoleScreens.Text(view, "Text_NextHeroJob"));

            RoleScreens.Tap(Child(view, "Transfer_Btn").transform, "Btn");

            Assert.Equal(130000102, RoleScreens.Role.RoleMainID);
            Assert.Equal(badges - 5, RoleScreens.Amount(Badge));
            Assert.NotNull(RoleScreens.Find<Global_Congratulation_UIView>());
        });
    }

    [Fact]
    public void A_star_up_raises_the_star_and_one_past_the_stones_held_shows_the_codes_message()
    {
        RoleScreens.OnTheRoleWindow(view =>
        {
            RoleScreens.Tap(view, "Click_PromoteStar");
            RoleGrowth_PromoteStar star = RoleScreens.Find<RoleGrowth_PromoteStar>();
            int stones = RoleScreens.Amount(StarStone);

            RoleScreens.Tap(star, "PromoteStar_Btn");
            Assert.Equal(2, RoleScreens.Role.StarLv);
            Assert.Equal(stones - 10, RoleScreens.Amount(StarStone));
            // The star-up frame over the page: the role's two stars, its title; a tap closes it.
            Global_Congratulation_UIView frame = RoleScreens.Find<Global_Congratulation_UIView>();
            Assert.Equal("星級提升", RoleScreens.Text(frame, "Text_content_heroStarUP"));
            Assert.Equal(2, frame.GetComponentsInChildren<Transform>().Count(t => t.name == "Star"));
            Player.Tap("LeaveBlackBG");
            Assert.Null(RoleScreens.Find<Global_Congratulation_UIView>());
            Assert.Equal("3星", RoleScreens.Text(star, "Text_NextHeroStep"));

            // The second star costs more stones than the fake server hands out.
            RoleScreens.Tap(star, "PromoteStar_Btn");
            Assert.Equal(2, RoleScreens.Role.StarLv);
            Assert.Equal("角色碎片不足", DialogText());
        });
    }
}
