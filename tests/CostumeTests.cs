using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The skin shop and costumes, from the home screen. The home's Fashion_Btn is wired to nothing in this edition
// (Home_UIView.OnBtnClick has no case for it and CallSystem(Costumes) is empty); the game opens the skin shop from a
// home banner (a system banner of value 6), which calls CostumeModule.GoToCostumeView.
// The shipped tables give 席拉 (the team's third role, the fake server's 1222325) her worn 制服 and two costumes on
// sale, 女僕裝 for 300 diamonds and 禮服 for 500000.
[Collection("engine")]
public class CostumeTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    static int Diamonds { get { return Singleton<ItemModule>.Ins.GetItem(200000001).amount; } }

    // The model on the home screen's third stand, where 席拉 stands.
    static string ThirdStand()
    {
        return GameObject.Find("hero_03").transform.GetChild(0).name;
    }

    // From the home screen, the skin shop as the costume banner opens it, then 席拉's page (the role list's first cell).
    static void OpenHerPage(bool fromTheStart = true)
    {
        if (fromTheStart)
        {
            Scene.Home();
            Scene.ClosePopUps();
        }
        // The carousel's banners are all banner1(Clone), placed as their pictures arrive: the costume one is told by its data.
        ActivityArea_Banner costumes = UnityEngine.Object.FindObjectsOfType<ActivityArea_Banner>().First(b => b.isActiveAndEnabled && b.activityData.value == 6);
        costumes.GetComponent<BtnClickEvent>().OnPointerClick(new PointerEventData(EventSystem.current));
        Player.RunUntilIdle();
        string roles = Player.Screen();
        Assert.Contains("SkinShop_UIView", roles);
        Assert.Contains("Role_name: 艾琳", roles);
        Assert.Contains("Role_name: 布蘭", roles);
        Player.Tap("Btn_skinshop_hero");
        string page = Player.Screen();
        Assert.Contains("Text_name: 席拉", page);
        Assert.Contains("RoleName: 制服", page);
        Assert.Contains("Text_number: 300", page);
        Assert.Contains("Text_number: 500000", page);
    }

    [Fact]
    public void A_skin_bought_with_diamonds_is_worn_and_the_home_shows_it_too_few_diamonds_offer_the_diamond_store()
    {
        OpenHerPage();
        int diamonds = Diamonds;
        // The amount held counts owned costumes only, not one on sale.
        Assert.Equal(0, Singleton<CostumeModule>.Ins.GetPlayerCostumeAmount(189000007));

        Player.Tap("Btn_Buy");
        Assert.Equal("要花費300鑽石購買時裝「女僕裝」嗎？", Scene.DialogText());
        Player.Tap("Btn_ok");
        Assert.Equal(diamonds - 300, Diamonds);
        Assert.Equal(1, Singleton<CostumeModule>.Ins.GetPlayerCostumeAmount(189000007));
        string bought = Player.Screen();
        Assert.Contains("Text_Apply: 穿上", bought);
        // The wardrobe adds up the abilities of what she holds: 制服's and 女僕裝's 生命 +100 each.
        Assert.Contains("Text_ability1: 生命\n  Text_ability1_num: +200", bought);

        Player.Tap("Btn_Buy");
        Player.Tap("Btn_ok");
        Assert.Equal("鑽石不足，要前往儲值嗎？", Scene.DialogText());
        Player.Tap("Btn_cancel");
        Assert.Equal(diamonds - 300, Diamonds);

        Player.Tap("Btn_Apply");
        Assert.Equal(eCostumeState.used, Singleton<CostumeModule>.Ins.GetCostume(189000007).costumeState);
        Assert.Equal(eCostumeState.have, Singleton<CostumeModule>.Ins.GetCostume(189000005).costumeState);
        Assert.Contains("Text_skinname: 女僕裝", Player.Screen());
        Player.Tap("Return_Btn");
        Player.Tap("Return_Btn");
        Assert.Equal("Costume_Blank2(Clone)", ThirdStand());
    }

    // Once the shop has fetched the costumes, the home shows her in her worn 制服; its 脫下 takes it off
    // (UseCostumePacket's take-off) and she stands in her own model again.
    [Fact]
    public void A_costume_taken_off_leaves_the_role_in_her_own_model()
    {
        OpenHerPage();
        Player.Tap("Return_Btn");
        Player.Tap("Return_Btn");
        Assert.Equal("Costume_Blank1(Clone)", ThirdStand());
        OpenHerPage(false);
        Player.Tap("Img_Using");
        Assert.Equal(eCostumeState.have, Singleton<CostumeModule>.Ins.GetCostume(189000005).costumeState);
        Assert.DoesNotContain("Text_Using", Player.Screen());
        Player.Tap("Return_Btn");
        Player.Tap("Return_Btn");
        Assert.Equal("hero_blank(Clone)", ThirdStand());
    }

    // A press held on a costume's icon tips the costume itself, with no role pressed before on that icon.
    [Fact]
    public void A_press_held_on_a_costume_tips_its_name()
    {
        Scene.Home();
        GameObject icon = new GameObject("CostumeIcon");
        icon.AddComponent<Global_MainUI_LongPress_Tip>().SetData(189000005, -1);
        icon.GetComponent<LongPressEvent>().OnPointerDown(new PointerEventData(EventSystem.current));
        EngineHost.Run(15);
        Assert.Contains("Item_name: 制服", Player.Screen());
    }
}
