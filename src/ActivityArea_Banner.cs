/*
 * Drives one banner tile on the home or dragon-event carousel. It takes a server banner record,
 * loads that record's image into the tile's Image, and on click sends the player somewhere based
 * on the record's bannerType and value. The controller calls SetupActivityData and passes a
 * callback so it learns when the image step is done. OnBannerClick reads activityData, so setup
 * has to run before the first click. Most click paths follow the same pattern: show a loading
 * overlay, open a stacked UI view, then hide the overlay in that view's creation callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivityArea_Banner : MonoBehaviour
{
    /// <summary>
    /// Server record for this tile. It is public so the controller can read it back when it clones
    /// tiles and when it picks the Go button state and title. It is null until SetupActivityData
    /// runs.
    /// </summary>
    public com.teldatia.game.protobuf.HomeBannerClass activityData;
    private Image banner;

    private void Awake()
    {
        // Cached so the download callback can swap the sprite. The tile must carry an Image
        // component.
        banner = GetComponent<Image>();
    }

    private void Start()
    {
        // A tile cloned from a template may already have a BtnClickEvent, so that one is reused;
        // otherwise one is added. Either way its click is routed to OnBannerClick.
        var clickEvent = gameObject.GetComponent<BtnClickEvent>();
        if (clickEvent == null)
        {
            clickEvent = gameObject.AddComponent<BtnClickEvent>();
        }
        clickEvent.OnBtnClickCall = OnBannerClick;
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    public void SetupActivityData(com.teldatia.game.protobuf.HomeBannerClass data, System.Action<GameObject> callback = null)
    {
        // Stored before the image request, because the download callback and the click handler
        // both read it.
        activityData = data;
        UpdateBanner(callback);
    }

    private void UpdateBanner(System.Action<GameObject> callback = null)
    {
        // The image is fetched by homeBannerId. A non-null sprite replaces the template's sprite;
        // a null sprite hides the whole tile instead. In both cases the callback receives this
        // GameObject, never null. So a caller that counts completions sees every tile, including
        // hidden ones.
        Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(activityData.homeBannerId,
            (bannerSprite) =>
            {
                if (bannerSprite != null)
                {
                    banner.sprite = bannerSprite;
                }
                else
                {
                    gameObject.SetActive(false);
                }
                if (callback != null)
                {
                    callback(gameObject);
                }
            });
    }

    private void OnBannerClick()
    {
        // The sound plays before any branch. Banners with no action still give feedback:
        // BannerOnly records, and System values missing from the switch below.
        Singleton<SoundModule>.Ins.PlaySE("04_ClickToUse1", string.Empty);

        // For Activity banners, value is a key into StageModule.ActivityAreaList. The lookup below
        // depends on FindOutBannerList having let through only activity banners whose key is
        // present.
        if (activityData.bannerType == (int)ActivityArea_Banner_AutoController.HomeBanerType.Activity)
        {
            if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.ActivitySection, true))
            {
                // The overlay goes on before the current area is set and the view is created. It
                // goes off only inside the creation callback, after the home view has switched.
                Singleton<LoadingViewModule>.Ins.Loading(true, false);
                Singleton<StageModule>.Ins.NowActiviyArea = Singleton<StageModule>.Ins.ActivityAreaList[activityData.value];
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<ActivityArea_UIVIew_New>("Level_Activity_OB_New", (area) =>
                {
                    Singleton<Home_UIView>.Ins.ChangeViewThenCloseChatAndBtnGroup();
                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                });
            }
        }
        else if (activityData.bannerType == 4)
        {
            // Type 4 is the WWWUrl value of HomeBanerType, and stringValue holds the address to
            // open. For the record whose id is 39, a reward request follows. When it returns, the
            // tile asks the controller to remove it, and then the overlay is turned off.
            Application.OpenURL(activityData.stringValue);
            if (activityData.id.Equals(39))
            {
                Singleton<LoadingViewModule>.Ins.Loading(true, false);
                Singleton<AccountNetworkModule>.Ins.RequireLineAtReward(() =>
                {
                    // The controller is looked up two levels above this tile: the tile's parent is
                    // the content object, and that object's parent holds
                    // ActivityArea_Banner_AutoController.
                    var parent1 = transform.parent;
                    var parent2 = parent1.parent;
                    parent2.GetComponent<ActivityArea_Banner_AutoController>().RemoveBanner(gameObject);
                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                });

            }
        }
        else if (activityData.bannerType == (int)ActivityArea_Banner_AutoController.HomeBanerType.System)
        {
            // Value picks the destination, and the two named cases use the controller's constants.
            // A value not listed here does nothing beyond the click sound.
            switch (activityData.value)
            {
                case 13:
                    JumpToIAPStore();
                    break;
                case 45:
                    JumpToIAPGiftPackage();
                    break;
                case 35:
                    JumpToTreasure();
                    break;
                case 5:
                    JumpToDrawCard();
                    break;
                case 6:
                    JumpToCostumes();
                    break;
                case ActivityArea_Banner_AutoController.FirstIap:
                    JumpFirstIap();
                    break;
                case ActivityArea_Banner_AutoController.SevenDayType:
                    JumpToSevenDay();
                    break;
            }
        }
    }

    private void JumpToIAPStore()
    {
        // Nothing is shown when the system is closed, so no overlay is left behind. This path uses
        // TipLoading instead of Loading, and it is switched off in the creation callback.
        if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.IAPStore, true))
        {
            Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<IAPStore_UIView>("Gift_Main", (vip) =>
            {
                Singleton<Home_UIView>.Ins.ChangeViewThenCloseChatAndBtnGroup();
                Singleton<LoadingViewModule>.Ins.TipLoading(false, -1);
            });
        }
    }

    private void JumpToIAPGiftPackage()
    {
        if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.IAPGiftPackage, true))
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
            // eActivityType.GiftPackage is passed to the view creation. The view's sub-UI setup
            // runs only after the home view has switched.
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<ActivityMain_UIView>("Activity_Main", (iActivityMainView) =>
            {
                Singleton<Home_UIView>.Ins.ChangeViewThenCloseChatAndBtnGroup();
                iActivityMainView.OnGlobalSetting_forInitialSubUI();
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            },eActivityType.GiftPackage);
        }
    }

    private void JumpToTreasure()
    {
        // Skips when a DragonMain_UIView already exists, which keeps the dragon view from being
        // stacked twice. Two requests run one after the other, the second with argument 1. The
        // view is created only after both answer, and the overlay stays up across all three steps.
        if (GameObject.FindObjectOfType<DragonMain_UIView>() == null && Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.Treasure, true))
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
            Singleton<DragonNetWorkModule>.Ins.RequestWholeServerCPList(() =>
            {
                Singleton<DragonNetWorkModule>.Ins.RequestGetExchangeList(1, () =>
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<DragonMain_UIView>("ActivityDragon", (iDragon) =>
                    {
                        Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.Treasure, eHaveState.HaveOpen);
                        Singleton<LoadingViewModule>.Ins.Loading(false, false);
                    });
                });
            });
        }
    }

    private void JumpToDrawCard()
    {
        if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.DrawCard, true))
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<DrawCard_New2UIView>("Drawcard_Main_new", (iUIView) =>
            {
                // The global settings payload carries OnStart together with this banner component.
                // The record's stringValue is passed to the view creation as an extra argument.
                Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(iUIView, new object[] { eSettingState.OnStart ,this});
                Singleton<Home_UIView>.Ins.ChangeViewThenCloseChatAndBtnGroup();
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            },activityData.stringValue);
        }
    }

    private void JumpFirstIap()
    {
        // No system-open check here. FindOutBannerList shows this banner only while
        // isReceiveFristGift is 0.
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_FirstIAP_Banner>
            ("Global_MainUI_FirstIAP_Banner", (dm) =>
             {
                 Singleton<Home_UIView>.Ins.ChangeViewThenCloseChatAndBtnGroup();
                 Singleton<LoadingViewModule>.Ins.Loading(false, false);
             }
            );
    }

    private void JumpToSevenDay()
    {
        // Also has no open check; whether this banner appears depends on loginDays in
        // FindOutBannerList. The callback hides the home background scene if one exists, sends the
        // home view its close message, calls CloseRTCamera, and closes info, chat and chat bounce
        // through the global UI. Only then does it drop the overlay. The trailing 1 is passed to
        // the view creation.
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<LoginReWardNewPlayer_Main_UIview>("CheckIn_7day_Main",
            (iActivityMainView) =>
            {
                if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
                {
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
                }
                Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>
                    (Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);
                EditTeamUIView_Base.CloseRTCamera();
                Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);
                Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            }
         , 1);
    }

    private void JumpToCostumes()
    {
        // Hands everything to CostumeModule with a null argument. This path has no overlay and no
        // open check.
        Singleton<CostumeModule>.Ins.GoToCostumeView(null);
    }
}
