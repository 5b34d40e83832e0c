using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J36: dragon treasure, the whole-server exchange event: the lists the home button asks for, exchanges, and the
// event's closed state; answered by the fake server.
[Collection("engine")]
public class DragonTests
{
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["GameTextDialogSentence"] = "enumName|text┤\negametext.dialogsentence.msg_lv_not_enought_open|等級{0}開放┤\n"
            + "egametext.dialogsentence.message_title_dragon|龍之寶藏┤\n"
            + "egametext.dialogsentence.message_content_dragon_not_activity|活動未開啟┤\n",
    };

    static DragonModule Dragon { get { return Singleton<DragonModule>.Ins; } }
    static DragonNetWorkModule DragonNet { get { return Singleton<DragonNetWorkModule>.Ins; } }

    // The login reply lists the event (any start or end time counts as open) or not.
    static void BootOnFakeServer(bool eventOpen)
    {
        SettingsTables.LoadOnFakeServer(s_Tables);
        List<SystemActivitiesClass> activities = new List<SystemActivitiesClass>();
        if (eventOpen)
            activities.Add(new SystemActivitiesClass { activityID = (int)eActivityType.DragonBattle, startDateTime = 1, endDateTime = 2, number = 1 });
        Singleton<ActivityModule>.Ins.setSystemActivitiesList(activities);
    }

    [Fact]
    public void The_home_buttons_lists_arrive_and_an_exchange_marks_its_offer_or_takes_the_servers_count()
    {
        BootOnFakeServer(true);
        // What Btn_DragonTreasure asks for before it opens the event's view.
        Await(done => DragonNet.RequestWholeServerCPList(done));
        Await(done => DragonNet.RequestGetExchangeList(1, done));
        Assert.Equal(2000, Dragon.m_wholeServerTotalCP);
        Assert.Equal(new[] { 1000, 2000, 3000, 4000, 5000 }, Dragon.GetWholeServerCPExchangeList().Select(t => t.targetContributePoint));
        Assert.Equal(new[] { 1, 2, 3 }, Dragon.GetContributionExchangeItemList().Select(i => i.sID));
        // The fake server hides every icon (isShow -1).
        Assert.Empty(Dragon.GetContributionShowIconList());

        // The normal shop (type 0): the exchanged offer alone is marked.
        Await(done => DragonNet.RequestGetExchangeList(0, done));
        DragonNet.RequestExchangeItem(0, 2, () => { });
        EngineHost.Run(FrameLimit, () => Dragon.GetNormalExchangeItemList()[1].isExchanged == (int)eDragonExchangeStatus.haveExchange);
        Assert.Equal(new[] { 0, 1, 0 }, Dragon.GetNormalExchangeItemList().Select(i => i.isExchanged));

        // The contribution shop (type 1) keeps the count the server answers (it counts every exchange: 2).
        DragonNet.RequestExchangeItem(1, 3, () => { });
        EngineHost.Run(FrameLimit, () => Dragon.GetContributionExchangeItemList()[2].exchangeCount != 0);
        Assert.Equal(new[] { 0, 0, 2 }, Dragon.GetContributionExchangeItemList().Select(i => i.exchangeCount));
    }

    [Fact]
    public void A_refresh_replaces_the_normal_offers_with_the_servers_new_ones()
    {
        BootOnFakeServer(true);
        Await(done => DragonNet.RequestGetExchangeList(0, done));
        Await(done => DragonNet.RequestRefreshExchangeList(done));
        Assert.Equal(new[] { 4, 5, 6 }, Dragon.GetNormalExchangeItemList().Select(i => i.sID));
    }

    [Fact]
    public void With_the_event_closed_nothing_is_sent_and_a_dialog_says_so()
    {
        BootOnFakeServer(false);
        bool answered = false;
        DragonNet.RequestWholeServerCPList(() => answered = true);
        Func<Text> content = () =>
        {
            Global_TextDialog_UIView dialog = UnityEngine.Object.FindObjectOfType<Global_TextDialog_UIView>();
            return dialog == null ? null : dialog.GetComponentsInChildren<Text>(true).First(t => t.name == "Text_content");
        };
        EngineHost.Run(FrameLimit, () => content() != null && content().text != "");
        Assert.Equal("活動未開啟", content().text);
        EngineHost.Run(300);
        Assert.False(answered);
        Assert.Empty(Dragon.GetWholeServerCPExchangeList());
    }
}
