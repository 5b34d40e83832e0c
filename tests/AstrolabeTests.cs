using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The astrolabe (star charts) and the gems from the home screen on the shipped tables and the project's
// fake server: the chart list, a chart's assemble screen with its bonus skills and the gem bag (sorted by FilterGems),
// a gem's details, and the gem compose screen it leads to; then the chart list's rules in AstrolabeModule.
[Collection("engine")]
public class AstrolabeTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    static string TextOf(Component view, string name)
    {
        return view.GetComponentsInChildren<Text>().Where(t => t.name == name).Select(t => t.text).FirstOrDefault();
    }

    [Fact]
    public void The_chart_list_leads_to_a_charts_skills_and_the_gem_bag_and_a_gems_details_then_to_gem_compose()
    {
        Scene.Home();
        // The home screen switches its astrolabe button off (it makes that slot an achievement button), so the test
        // makes the button's call.
        Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Astrolabe, ui => Singleton<LoadingViewModule>.Ins.Loading(false));
        Player.RunUntilIdle();
        AstrolabeList_MainUI list = UnityEngine.Object.FindObjectOfType<AstrolabeList_MainUI>();
        Text[] names = list.GetComponentsInChildren<Text>().Where(t => t.name == "Text_Tittle_Name").ToArray();
        Assert.Equal(new[] { "大熊座", "天蠍座", "天鵝座" }, names.Select(t => t.text).OrderBy(n => n));

        // The bear's cell opens its assemble screen: one bonus skill (group 2, at 3 stars) and the gem bag.
        HomeScreens.Touch(names.Single(t => t.text == "大熊座").transform.parent.Find("content_copy_bg").gameObject);
        AstrolabeAssemble_MainUI assemble = UnityEngine.Object.FindObjectOfType<AstrolabeAssemble_MainUI>();
        Assert.Equal("大熊座", TextOf(assemble, "Text_Astrolabe_Name"));
        Assert.Equal(new[] { "+3" }, HomeScreens.Named("Text_ReqStarRank").Select(t => t.GetComponent<Text>().text));
        Assert.Equal("全隊生命提升5%", HomeScreens.Named("Text_SkillDescribe").Single().GetComponent<Text>().text);
        List<Gem> bag = Singleton<GemModule>.Ins.GetGem_All();
        Assert.Equal(100, bag.Count);
        Assert.Equal(bag.Select(g => g.Setting.color).OrderBy(c => c), bag.Select(g => g.Setting.color));

        HomeScreens.Touch(UnityEngine.Object.FindObjectsOfType<GemIcon>().First().gameObject);
        Assert.Matches("^(紅|藍|黃)寶石（.+）$", TextOf(assemble, "Text_Gem_Name"));
        Assert.Contains("星階：", TextOf(assemble, "Text_Gem_Property"));

        Player.Tap("Btn_Combine");
        GemCompose_MainUI compose = UnityEngine.Object.FindObjectOfType<GemCompose_MainUI>();
        Assert.Equal("合成出的寶石為同色，但屬性為該色隨機", TextOf(compose, "Text_Tip"));
        Assert.Equal("無合成種類", TextOf(compose, "Text_type_empty"));
        // The compose kinds scroll shows; the gem info waits, hidden, for a kind to be chosen.
        GameObject scroll = compose.transform.Find("Main/Scroll_compose_type").gameObject;
        Assert.True(scroll.activeSelf);
        Assert.NotNull(scroll.GetComponent<LoopVerticalScrollRect>());
        Assert.False(compose.transform.Find("Main/Layout_bg_right").gameObject.activeSelf);
    }

    static AstrolabeModule Astrolabes { get { return Singleton<AstrolabeModule>.Ins; } }

    static List<string> ErrorsWhile(Action action)
    {
        List<string> errors = new List<string>();
        Application.LogCallback keep = (condition, stack, type) => { if (type == LogType.Error) lock (errors) errors.Add(condition); };
        Application.logMessageReceivedThreaded += keep;
        try { action(); }
        finally { Application.logMessageReceivedThreaded -= keep; }
        return errors;
    }

    [Fact]
    public void Only_unlocked_charts_are_owned_and_a_login_chart_missing_from_the_list_is_only_logged()
    {
        SettingsTables.LoadOnFakeServer();
        Astrolabes.SetLoginUseAstrolabe(new LoginRes());
        AstrolabeRes res = new AstrolabeRes();
        res.astrolabeList.Add(new AstrolabeClass { id = 404000002, isOpen = 1 });

        List<string> errors = ErrorsWhile(() => Astrolabes.SetAstrolabeListFromSever(res));
        Assert.Contains(errors, e => e.Contains("星盤庫中沒有該筆對應資料"));
        Assert.Equal(new[] { 404000002 }, Astrolabes.GetList_Astrolabe_Owned().Select(c => c.ID));

        res.astrolabeList.Add(new AstrolabeClass { id = 404000001, isOpen = 0 });
        Astrolabes.SetAstrolabeListFromSever(res);
        Assert.Equal(2, Astrolabes.GetList_Astrolabe().Count);
        Assert.Equal(new[] { 404000002 }, Astrolabes.GetList_Astrolabe_Owned().Select(c => c.ID));
        // Each chart has a socket per inlay hole of its group, empty until a gem is set.
        Assert.Equal(new[] { 2, 1 }, Astrolabes.GetList_Astrolabe().Select(c => c.EqGem.Length));
    }
}
