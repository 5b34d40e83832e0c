using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J33: the astrolabe (star charts): the chart list the fake server sends, kept sorted in AstrolabeModule, and the
// chart the login reply names as the one in use.
[Collection("engine")]
public class AstrolabeTests
{
    // Two charts, listed out of id order: 404000002 with one inlay hole (group 2), 404000001 with two (group 1).
    // Each has one bonus skill that launches at star rank 3.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["AstrolabeListData"] = "astrolabeID|astrolabeName|resource|icon|quality|itemID|triggerSkill|buffDesc|inlayHoleGroupID|buffGroupID┤\n"
            + "404000002|Bear|r2|i2|2|NULL|NULL|d2|NULL|NULL┤\n404000001|Swan|r1|i1|1|NULL|NULL|d1|NULL|NULL┤\n",
        ["AstrolabeBuffData"] = "astrolabeBuffID|astrolabeBuffGroupID|starRankC|triggerSkill┤\n1|7|3|NULL┤\n",
        // The bonus skill's own row, with no real effect (id 0).
        ["SkillData"] = "skillID|skillName|desc|descDetail|targetDetail|remind|cooldown|mainCost|subCost|startType|singingTime|keepCount|keepTime|targetTeam|mainTarget|mainCount|subTarget|subCount|skillEffects┤\n"
            + "5|s|d|dd|td|r|0|0|0|0|0|0|0|0|0|0|0|0|0┤\n",
        ["DataRelative"] = "AstrolabeInlayData|colorID|AstrolabeColorLimitData|colorID\n2|3|9\n"
            + "AstrolabeListData|inlayHoleGroupID|AstrolabeInlayData|inlayHoleGroupID\n2|1\n"
            + "AstrolabeListData|buffGroupID|AstrolabeBuffData|astrolabeBuffGroupID\n7|7\n"
            + "AstrolabeBuffData|triggerSkill|SkillData|skillID\n5\n",
    };

    static AstrolabeModule Astrolabes { get { return Singleton<AstrolabeModule>.Ins; } }

    static void BootOnFakeServer()
    {
        SettingsTables.LoadOnFakeServer(s_Tables);
    }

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
    public void The_chart_list_from_the_fake_server_is_kept_sorted_by_id_with_an_empty_socket_per_inlay_hole()
    {
        BootOnFakeServer();
        Astrolabes.SetLoginUseAstrolabe(new LoginRes());
        bool answered = false;
        List<string> errors = ErrorsWhile(() =>
        {
            Singleton<AstrolabeNetModule>.Ins.RequestAstrolabeList(() => answered = true);
            EngineHost.Run(FrameLimit, () => answered);
        });
        Assert.True(answered);

        List<Astrolabe> charts = Astrolabes.GetLanrerel_Astrolabe();
        Assert.Equal(new[] { 404000001, 404000002 }, charts.Select(c => c.ID));
        Assert.Equal(new[] { 2, 1 }, charts.Select(c => c.EqGem.Length));
        Assert.True(charts.All(c => c.EqGem.All(g => g == Gem.Empty) && c.CurrentStarRank == 0 && c.MaxStarRank == 3));
        // The login's chart (404000001) is in the list.
        Assert.DoesNotContain(errors, e => e.Contains("星盤庫中沒有該筆對應資料"));
    }

    [Fact]
    public void Only_unlocked_charts_are_owned_and_a_login_chart_missing_from_the_list_is_only_logged()
    {
        BootOnFakeServer();
        Astrolabes.SetLoginUseAstrolabe(new LoginRes());
        AstrolabeRes res = new AstrolabeRes();
        res.astrolabeList.Add(new AstrolabeClass { id = 404000002, isOpen = 1 });

        List<string> errors = ErrorsWhile(() => Astrolabes.SetAstrolabeListFromSever(res));
        Assert.Contains(errors, e => e.Contains("星盤庫中沒有該筆對應資料"));
        Assert.Equal(new[] { 404000002 }, Astrolabes.GetLanrerel_Astrolabe_Owned().Select(c => c.ID));

        res.astrolabeList.Add(new AstrolabeClass { id = 404000001, isOpen = 0 });
        Astrolabes.SetAstrolabeListFromSever(res);
        Assert.Equal(2, Astrolabes.GetLanrerel_Astrolabe().Count);
        Assert.Equal(new[] { 404000002 }, Astrolabes.GetLanrerel_Astrolabe_Owned().Select(c => c.ID));
    }
}
