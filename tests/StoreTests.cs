using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The shops' tests go from the home screen as the start reaches it (Scene.Home, or a new e-mail account's way for a
// subscription) and tap by name (the nth of several objects of one name, list cells and tier pages, by the start's tap).
public abstract class ShopTest : IDisposable
{
    public void Dispose()
    {
        Player.Stop();
        // The login page sets this process-wide flag from the settings (replay stories: on); tests of other areas
        // expect it off.
        StoryPlayModule.IsReplayStory = false;
    }
}

static class ShopHome
{
    public const int Diamond = 200000001, Coins = 200000050, Energy = 200000002, VipExp = 200000048;

    // The home screen as Scene.Home reaches it, with the pop-ups the login queues (check-ins, banners, the first-purchase
    // offer) closed in turn.
    public static void Home()
    {
        Scene.Home();
        Scene.ClosePopUps();
    }

    // The home screen of a new player logged in with a new e-mail account (registered on the sign-in stand-in).
    public static void ReachWithMailAccount()
    {
        PlayerPrefs.DeleteAll();
        Player.Start();
        foreach (string line in new[] { "tap Btn_Traditional", "tap Btn_yes", "tap Toggle_CheckBox", "tap Toggle_agree",
            "tap Btn_TeldatiaAccount", "tap Regist_Text", "type InputField_RegistNewTeldatiaAccount buyer@mail.example",
            "type InputField_NewTeldatiaAccount_PW secret", "type InputField_NewTeldatiaAccount_PW_confirm secret",
            "tap Button_NewTeldatiaAccOK", "tap Btn_confirm", "type InputField_TeldatiaAccount_PW secret", "tap Button_TeldatiaAccOK",
            "tap AlphaCoverBG", "tap Btn_EnterGame", "tap Btn_cancel" })
            Assert.Equal("", Player.Do(line));
        Assert.NotNull(Scene.Named("Buyer"));
        Scene.ClosePopUps();
    }

    // Reaches the home screen and taps the button of a screen, which opens and hides the loading view.
    public static void Open<T>(string button) where T : Component
    {
        Home();
        Tap(button);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<T>());
        Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
    }

    // The active objects of that name in the open views, topmost view first.
    static IEnumerable<GameObject> AllActive(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<UIViewBase>().Reverse()
            .Where(v => v.transform.parent == null || v.transform.parent.GetComponentInParent<UIViewBase>() == null)
            .SelectMany(v => v.GetComponentsInChildren<Transform>(false))
            .Where(t => t.name == name && t.gameObject.activeInHierarchy).Select(t => t.gameObject);
    }

    public static GameObject Active(string name, int nth = 0) { return AllActive(name).Skip(nth).FirstOrDefault(); }

    public static bool Shown(string name) { return Active(name) != null; }

    public static string TextOf(string name, int nth = 0) { return Active(name, nth).GetComponent<Text>().text; }

    static IEnumerable<IPointerClickHandler> Handlers(GameObject target)
    {
        return target.GetComponents<Component>().OfType<IPointerClickHandler>().Where(h => !(h is Behaviour) || ((Behaviour)h).enabled);
    }

    // A touch on the first object of that name that takes touches: its click handlers run as the EventSystem calls them;
    // then the frames run until idle.
    public static void Tap(string name)
    {
        GameObject target = AllActive(name).FirstOrDefault(g => Handlers(g).Any());
        Assert.True(target != null, "nothing named " + name + " is shown in " + string.Join(", ",
            UnityEngine.Object.FindObjectsOfType<MainUIBase>().Where(v => v.gameObject.activeInHierarchy).Select(v => v.name)));
        PointerEventData data = new PointerEventData(EventSystem.current);
        foreach (IPointerClickHandler handler in Handlers(target).ToList())
            handler.OnPointerClick(data);
        Idle();
    }

    static readonly System.Reflection.FieldInfo s_AwaitedRequest = typeof(NetWorkModule).GetField("m_LastSendRequestID_waittingReturn",
        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

    // As Player.RunUntilIdle (no loading view showing, no request awaiting its answer, for 30 frames on end), but blind to
    // the loading counter that a pop-up whose view is not shipped yet leaves raised.
    public static void Idle()
    {
        int idle = 0;
        EngineHost.Run(Player.FrameLimit, () => Paced((idle = !Singleton<LoadingViewModule>.Ins.isLoading
            && !Singleton<LoadingViewModule>.Ins.isSystemGlobalDialog_AlphaLoading
            && (int)s_AwaitedRequest.GetValue(Singleton<NetWorkModule>.Ins) == -1 ? idle + 1 : 0) > 30));
    }

    public static void Until(Func<bool> done)
    {
        EngineHost.Run(FrameLimit, () => Paced(done()));
        Assert.True(done());
    }

    public static int Amount(int itemID) { return Singleton<ItemModule>.Ins.GetItem(itemID).amount; }

    // Sets the player's holding of an item, as a server's reply would.
    public static void Hold(int itemID, int amount)
    {
        com.teldatia.game.protobuf.GetObjClass wallet = new com.teldatia.game.protobuf.GetObjClass();
        wallet.itemList.Add(new com.teldatia.game.protobuf.ItemClass { itemSid = 1, itemID = itemID, itemAmount = amount });
        RPSUtility.Logic.SetToDataModule_ReturnDiff(wallet);
    }

    // The text of the last short hint (HintViewModule shows it for two seconds, then hides it).
    public static string Hint()
    {
        Global_MainUI_Simple_Hint_New hint = UnityEngine.Object.FindObjectsOfType<GameObject>().Where(go => go.transform.parent == null)
            .SelectMany(go => go.GetComponentsInChildren<Global_MainUI_Simple_Hint_New>(true)).FirstOrDefault();
        return hint == null ? null : hint.GetComponentsInChildren<Text>(true).First().text;
    }
}

// The store from the home screen: its tabs and products, a buy, the refresh and their refusals.
[Collection("engine")]
public class StoreTests : ShopTest
{
    [Fact]
    public void The_store_lists_its_tabs_and_products_and_a_buy_takes_the_price_and_grants_the_product()
    {
        ShopHome.Open<Store_UIView>("Store_Btn");
        Assert.Equal(new[] { "General store", "Guild store" }, new[] { ShopHome.TextOf("Type_Text"), ShopHome.TextOf("Type_Text", 1) });
        // Buyable products first: the ad entry, the 800-diamond coin, then the subscribers' ones.
        Assert.Equal("800", ShopHome.TextOf("btn_Text", 1));
        int diamonds = ShopHome.Amount(ShopHome.Diamond), coins = ShopHome.Amount(ShopHome.Coins);

        Player.Tap("btn_on", 2);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<StoreBuyDetail_UIView>());
        Assert.Equal(diamonds.ToString(), ShopHome.TextOf("moneyText"));
        ShopHome.Tap("btn_on");
        Assert.Equal(diamonds - 800, ShopHome.Amount(ShopHome.Diamond));
        Assert.Equal(coins + 1, ShopHome.Amount(ShopHome.Coins));
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Global_CongratulationGet_UIView>());
        Assert.Equal("x1", ShopHome.TextOf("chip_Text_NormalNum"));
    }

    [Fact]
    public void A_buy_with_too_few_diamonds_takes_nothing_and_offers_the_diamond_store()
    {
        ShopHome.Open<Store_UIView>("Store_Btn");
        ShopHome.Hold(ShopHome.Diamond, 100);
        int coins = ShopHome.Amount(ShopHome.Coins);
        Player.Tap("btn_on", 2);
        ShopHome.Tap("btn_on");
        Assert.Equal("鑽石不足，要前往儲值嗎？", DialogText());
        Assert.Equal(100, ShopHome.Amount(ShopHome.Diamond));
        Assert.Equal(coins, ShopHome.Amount(ShopHome.Coins));
    }

    [Fact]
    public void A_refresh_takes_its_rising_cost_and_past_the_last_one_the_store_says_no_more()
    {
        ShopHome.Open<Store_UIView>("Store_Btn");
        int diamonds = ShopHome.Amount(ShopHome.Diamond);
        // Two daily offers (20, then 30), then the refresh table's 50 and 100, as many as the player's VIP allows;
        // the fake server counts its refreshes from 1.
        foreach (int cost in new[] { 20, 30, 50, 100 })
        {
            Assert.Equal(cost.ToString(), ShopHome.TextOf("moneyText"));
            ShopHome.Tap("Reset_Btn");
            Assert.Equal("The store has been refreshed.", DialogText());
            diamonds -= cost;
            Assert.Equal(diamonds, ShopHome.Amount(ShopHome.Diamond));
            ShopHome.Tap("Btn_confirm");
        }
        ShopHome.Tap("Reset_Btn");
        Assert.Equal("No more refreshes today.", ShopHome.Hint());
        Assert.Equal(diamonds, ShopHome.Amount(ShopHome.Diamond));
    }

    [Fact]
    public void When_the_refresh_tables_rows_are_all_used_the_store_shows_the_last_cost_and_opens_again()
    {
        // As many table rows (50, 100) as the player's VIP allows refreshes.
        SettingsTables.UseTables(new Dictionary<string, string>
        {
            ["StoreRefreshData"] = "storeID|refreshTimes|itemID|itemCost┤\n398000001|1|200000001|50┤\n398000001|2|200000001|100┤\n",
            ["DataRelative"] = "StoreRefreshData|itemID|ItemData|itemID\n200000001|200000001\n",
        });
        try
        {
            ShopHome.Open<Store_UIView>("Store_Btn");
            // The two daily offers, then both rows.
            for (int i = 0; i < 4; i++)
            {
                ShopHome.Tap("Reset_Btn");
                ShopHome.Tap("Btn_confirm");
            }
            Assert.Equal("100", ShopHome.TextOf("moneyText"));
            Assert.Equal(1, ShopHome.Active("Coin_root").transform.childCount);

            Player.Back();
            Player.Tap("Store_Btn");
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<Store_UIView>());
            Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
            Assert.Equal("100", ShopHome.TextOf("moneyText"));
        }
        finally { SettingsTables.Restore(); }
    }
}
