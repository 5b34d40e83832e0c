using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J24: the store (in-game currency shop) on the fake server.
[Collection("engine")]
public class StoreTests
{
    const int Coins = 200000050;

    // Two stores whose page order is the reverse of their table order; promo texts for the 8 products the fake
    // server lists; the dialog texts of the refusals.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["StoreSettingsData"] = "storeID|storePageOrder|storePageName┤\n398000001|2|General┤\n398000002|1|Guild┤\n",
        ["StoreProductListData"] = "productID|listOrder|productPromo|limitPromo┤\n"
            + string.Concat(Enumerable.Range(1, 8).Select(i => (399000000 + i) + "|" + i + "|promo" + i + "|-1┤\n")),
        ["GameTextDialogSentence"] = "enumName|text┤\negametext.dialogsentence.msg_lv_not_enought_open|等級{0}開放┤\n"
            + "egametext.dialogsentence.title_system|System┤\negametext.dialogsentence.message_buy_time_max|Bought the most times┤\n",
    };

    // Settings loaded and on the fake server, with 1000 coins, the store tabs and the first tab's products fetched as
    // the store view fetches them.
    static StoreModule BootInStore()
    {
        SettingsTables.LoadThroughTheGame(moreTables: s_Tables);
        SettingsTables.ConnectToFakeServer(throughEndpoint: true);
        GetObjClass wallet = new GetObjClass();
        wallet.itemList.Add(new ItemClass { itemSid = 1, itemID = Coins, itemAmount = 1000 });
        RPSUtility.Logic.SetToDataModule_ReturnDiff(wallet);

        StoreModule store = Singleton<StoreModule>.Ins;
        bool tabs = false, listed = false;
        Singleton<StoreNetWorkModule>.Ins.RequestStoreTypeList(() => tabs = true);
        EngineHost.Run(FrameLimit, () => tabs);
        Assert.True(tabs);
        Singleton<StoreNetWorkModule>.Ins.RequestStoreProductList(store.GetStoreSettingsDataList()[0].storeID, () => listed = true);
        EngineHost.Run(FrameLimit, () => listed);
        Assert.True(listed);
        return store;
    }

    [Fact]
    public void The_tabs_follow_the_page_order_and_a_tab_lists_its_products_with_their_promo()
    {
        StoreModule store = BootInStore();
        Assert.Equal(new[] { 398000002, 398000001 }, store.GetStoreSettingsDataList().Select(s => s.storeID));
        List<Store> products = store.GetStoreTypeProductList(398000002);
        Assert.Equal(8, products.Count);
        Assert.Equal("promo3", products[2].productPromo);
        Assert.Equal(3, products[2].nowBuyCount);
        Assert.Empty(store.GetStoreTypeProductList(398000001));
        Assert.Equal(0, store.GetStoreHaveResetCount(398000002));
    }

    [Fact]
    public void A_buy_takes_the_cost_the_server_reports_and_sets_the_buy_count()
    {
        StoreModule store = BootInStore();
        Store product = store.GetStoreTypeProductList(398000002)[2];
        bool closed = false, done = false;
        Singleton<StoreNetWorkModule>.Ins.RequestStoreBuyProductPacket(product, () => done = true, () => { }, () => closed = true);
        EngineHost.Run(FrameLimit, () => closed);
        Assert.True(done);
        Assert.Equal(900, Singleton<ItemModule>.Ins.GetItem(Coins).amount);
        // The fake server counts its sales from 1.
        Assert.Equal(1, store.GetStoreTypeProductList(398000002)[2].nowBuyCount);
    }

    [Fact]
    public void A_refused_buy_changes_nothing_and_shows_the_reason()
    {
        StoreModule store = BootInStore();
        Store product = store.GetStoreTypeProductList(398000002)[2];
        bool closed = false, done = false;
        Singleton<StoreNetWorkModule>.Ins.RequestStoreBuyProductPacket(product, () => done = true, () => { }, () => closed = true);
        // The server's answer: bought the most times (-4); it comes before the fake server's own.
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket
        {
            packetID = (int)ePacketFormat_RPS.BuyProductRes,
            BuyProductRes = new BuyProductRes { errorCode = -4 },
        });
        EngineHost.Run(FrameLimit, () => closed && !string.IsNullOrEmpty(DialogText()));
        Assert.False(done);
        Assert.Equal("Bought the most times", DialogText());
        Assert.Equal(1000, Singleton<ItemModule>.Ins.GetItem(Coins).amount);
        Assert.Equal(3, store.GetStoreTypeProductList(398000002)[2].nowBuyCount);
    }
}
