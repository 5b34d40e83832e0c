/*
 * Shows a banner for one activity area and opens the activity area view when it is tapped.
 * AdventureSystem_UIView adds this component to its "Banner" object and calls SetupActivityData.
 * Awake caches the banner image and the two text components. SetupActivityData then either picks
 * an activity and fills the banner, or hides the object. On click, the chosen activity is written
 * to StageModule.NowActiviyArea unless teaching is active, and the activity view is created.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AdventureSystem_Banner : SubUIBase
{
    #region
    /// <summary>
    /// Set only by SetupActivityData. Read by the click handler and by UpdateBanner and UpdateText
    /// when they fill the banner.
    /// </summary>
    private StageModule.ActivityAreaMember activityData;
    private Image banner;
    private Text titleText;
    private Text timeText;
    #endregion

    #region Unity Functions
    
    void Awake()
    {
        GameObject iGO;
        // Each child lookup is optional, so a missing child leaves its field null.
        if((iGO = GetGO("banner1")) != null)
        {
            banner = iGO.GetComponent<Image>();
        }
        if ((iGO = GetGO("Text_Title")) != null) {
            titleText = iGO.GetComponent<Text>();
        }
        if ((iGO = GetGO("Text_Time")) != null) {
            timeText = iGO.GetComponent<Text>();
        }
        
    }
    
    void Start()
    {
        BtnClickEvent mBtnClickEvent = gameObject.GetComponent<BtnClickEvent>();

        // Reuses a BtnClickEvent already on the object, or adds one, so the banner has a single
        // click component carrying this handler.
        if(mBtnClickEvent == null) mBtnClickEvent = gameObject.AddComponent<BtnClickEvent>();
        mBtnClickEvent.OnBtnClickCall = OnBannerClick;
        mBtnClickEvent.GetComponent<BtnClickEvent>().InputID = "10_16";
    }
    
    void OnBannerClick()
    {
        // While teaching status is on, the current activity area is cleared instead of being set
        // to this banner's activity.
        if (Singleton<TeachingModule>.Ins.GetTeachingStatus())
        {
            Singleton<StageModule>.Ins.NowActiviyArea = null;
        }
        else
        {
            Singleton<StageModule>.Ins.NowActiviyArea = this.activityData;
        }
        // The loading overlay is shown before the view is created and hidden in the creation
        // callback, so it covers the time until the view exists.
        if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.ActivitySection, true))
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<ActivityArea_UIVIew_New>("Level_Activity_OB_New"
                , delegate (ActivityArea_UIVIew_New area)
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                });
        }
    }
    
    void Update()
    {
        
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }
    #endregion

    public void SetupActivityData() 
    {
        var mAvtivityList = Singleton<StageModule>.Ins.ActivityAreaList;
        if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.ActivitySection, false))
        {
            if (mAvtivityList != null && mAvtivityList.Count > 0)
            {
                // Entries are key/value pairs. When nothing matches, FirstOrDefault yields a
                // default pair whose Value is null, and the banner is hidden below. "First"
                // follows the list's own enumeration order.
                activityData = mAvtivityList.FirstOrDefault(
                    x => x.Value.ClientAreaData.switchBanner == "2" && 
                    x.Value.IsActivityTime() == true).Value; //<-- 取第一個符合的活動
                if (activityData != null)
                {
                    UpdateBanner();
                    UpdateText();
                }
                else {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else {
            gameObject.SetActive(false);
        }
    }

    private void UpdateBanner() 
    {
        // The sprite arrives through a callback, so the image is switched on and assigned only
        // once the download completes.
        Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(activityData.ServerAreaData.banner,
            bannerSprite =>
            {
                if (banner != null && !banner.gameObject.activeInHierarchy) {
                    banner.gameObject.SetActive(true);
                }
                banner.sprite = bannerSprite;
            });
    }

    private void UpdateText()
    {
        titleText.text = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.activity_running_title);
        // Produces "start~end" from the activity's server start and end times, each formatted by
        // TimeModule.
        timeText.text = Singleton<TimeModule>.Ins.GetTimeString_General(activityData.ServerAreaData.startTime) 
            + "~" + Singleton<TimeModule>.Ins.GetTimeString_General(activityData.ServerAreaData.endTime);
    }
}
