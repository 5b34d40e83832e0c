/*
 * Shows a web page inside this Unity UI panel and turns deeplink callbacks from that page into
 * navigation to other game screens. Awake finds the close button, the canvas and the web area, and
 * loads the default title. OnCreateUISend reads an optional URL and title, and the Start coroutine
 * then opens the web view on either that URL or the project default. Disabling the panel closes
 * the web view, and enabling it again reopens the view through Start. onDeeplink parses incoming
 * links, dispatches on their system_id, and uses isPress to block another navigation until the
 * target screen's creation callback finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WebPlacard_MainUI : MainUIBase
{
    /// <summary>
    /// Awake sets this to true each time a panel instance wakes; nothing in this class clears it.
    /// </summary>
    public static bool IsOpenThisDay = false;

    /// <summary>
    /// Records that OnDisable ran, so OnEnable reopens the web view only after a real disable and
    /// not on the first enable.
    /// </summary>
    private bool isDisable = false;
    /// <summary>
    /// Gate for deeplink navigation: it is set before a target screen opens and cleared in that
    /// screen's creation callback, or at once when nothing opens.
    /// </summary>
    private bool isPress = false;

    private string m_rewardPushUrl = string.Empty;
    private string m_titleStr = string.Empty;
    private GameObject m_returnBackGo;
    private GameObject m_titleGo;
    private Canvas m_canvas;
    private RectTransform m_webRectTransform;

    /// <summary>
    /// iObject[0] is an optional URL and iObject[1] an optional title; a non-string argument makes
    /// the cast throw InvalidCastException.
    /// </summary>
    public override void OnCreateUISend(params object[] iObject)
    {
        m_returnBackGo.AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        m_returnBackGo.GetComponent<BtnClickEvent>().InputID = "1";
        
        if (iObject.Length > 0)
        {
            m_rewardPushUrl = (string)iObject[0];
        }

        if (iObject.Length > 1)
        {
            m_titleStr = (string)iObject[1];
        }

        // The label is written only for a non-empty title, which may be the passed title or the
        // one Awake loaded.
        if (m_titleStr != string.Empty)
        {
            m_titleGo = GetGO("Text_title");
            m_titleGo.GetComponent<Text>().text = m_titleStr;
        }

        UIInitEnd();
    }

    public override void OnDirectlyCloseThisUI()
    {
        OnEscKeyCalled();
    }

    public override void OnEscKeyCalled()
    {
        // The web view closes first, and the panel destroys itself only inside the dismiss
        // callback.
        PlaySE("02_ClickBack");
        TeldatiaInlineWebViewController.CloseWebView();
        OnUIDismiss
        (
            delegate ()
            {
                DesrtoyUIView_MySelf();
            }
        );
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
    }

    void Awake()
    {
        m_returnBackGo = GetGO("Btn_Close");
        m_titleStr = GetGameText(eGameText.UIPhrase.WebPlacardUI.web_placard_title);
        m_canvas = GetComponent<Canvas>();
        m_webRectTransform = GetGO("web_size").GetComponent<RectTransform>();
        IsOpenThisDay = true;
    }

    /// <summary>
    /// Waits one frame and then opens the web view on the passed URL, or on the project default
    /// when none was given. It passes this object's name and "onDeeplink" as the target for link
    /// callbacks.
    /// </summary>
    IEnumerator Start()
    {
        if (m_rewardPushUrl != string.Empty)
        {
            yield return null;
            TeldatiaInlineWebViewController.Show(m_rewardPushUrl, m_canvas, m_webRectTransform, gameObject.name, "onDeeplink");
        }
        else
        {
            yield return null;
            TeldatiaInlineWebViewController.Show(RPS_ProjectSettings.HomeActivityWebViewURL, m_canvas, m_webRectTransform, gameObject.name, "onDeeplink");
        }
    }

    private void OnEnable()
    {
        if (isDisable)
        {
            // StartCoroutine gets a new iterator from Start(), so the wait-then-show sequence runs
            // in full again.
            StartCoroutine(Start());
            isDisable = false;
        }
    }

    private void OnDisable()
    {
        isDisable = true;
		TeldatiaInlineWebViewController.CloseWebView();
    }

    /// <summary>
    /// Coroutines started on this object stop when it is destroyed, so the delayed close is handed
    /// to an outside runner.
    /// </summary>
    void OnDestroy()
    {
        TeldatiaThread.Start(DelayClose());
    }

    IEnumerator DelayClose()
    {
        // Closes the web view again one frame after destruction.
        yield return null;
		TeldatiaInlineWebViewController.CloseWebView();
    }

    /// <summary>
    /// Turns escaped ampersands back into plain ones so the query splits correctly:
    /// "...system_id=DrawCard&amp;amp;parameter1=5" becomes
    /// "...system_id=DrawCard&amp;parameter1=5". Links that do not start with the deeplink scheme
    /// are ignored, and so is every link while the newbie teaching ceremony is on.
    /// </summary>
    public void onDeeplink(string url)
    {
        url = url.Replace("&amp;", "&");
        if (url.StartsWith(RPS_ProjectSettings.UrlDeeplinkScheme))
        {
            if (Singleton<HomeModule>.Ins.isTeachingNewbieCeremonyOn())
                return;
            
            Dictionary<string, string> urlParameter = TeldatiaInlineWebViewController.ParseUrl(url);
            if (urlParameter.ContainsKey("system_id"))
            {
                string sendToData = string.Empty;

                if (urlParameter.ContainsKey("parameter1"))
                {
                    sendToData = urlParameter["parameter1"];
                }

                // Checked after parsing, so a repeated tap while a screen is still loading is
                // dropped.
                if (isPress == true)
                    return;
                
                // Enum.Parse throws ArgumentException for a name it does not know. A numeric
                // string still parses, and a value with no matching case reaches default, which
                // closes the panel.
                switch ((eSystemIDData)Enum.Parse(typeof(eSystemIDData), urlParameter["system_id"]))
                {
                    case eSystemIDData.DrawCard:
						isPress = true;
						int drawCardID = -1;
						// int.TryParse writes 0 when parameter1 is missing or not numeric, which
						// replaces the -1 set just above.
						int.TryParse(sendToData, out drawCardID);
						Debug.Log("召換ID:" + drawCardID);
                            Singleton<LoadingViewModule>.Ins.Loading(true, false);
                            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<DrawCard_New2UIView>("Drawcard_Main_new", (iUIView) =>
                            {
								Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);
								Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);
								Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);
                                Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(iUIView, eSettingState.OnStart, this);
                                Singleton<LoadingViewModule>.Ins.Loading(false, false);
								isPress = false;
                            }, drawCardID);
                        break;
                    case eSystemIDData.ActivitySection:
						isPress = true;
                        if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.ActivitySection, true))
                        {
							int areaId = -1;
							int.TryParse(sendToData, out areaId);
							Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
							Singleton<LoadingViewModule>.Ins.Loading(true, true);
							// An area id that is not in ActivityAreaList sets the current area to
							// null before the screen opens.
							Singleton<StageModule>.Ins.NowActiviyArea = Singleton<StageModule>.Ins.ActivityAreaList.ContainsKey(areaId) ? Singleton<StageModule>.Ins.ActivityAreaList[areaId] : null;
							Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<ActivityArea_UIVIew_New>("Level_Activity_OB_New", (area) =>
							{
								Singleton<Home_UIView>.Ins.ChangeViewThenCloseChatAndBtnGroup();
	                            Singleton<LoadingViewModule>.Ins.Loading(false, false);
								isPress = false;
							});
                        }
                        else
                        {
	                        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
	                        Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.UIPhrase.LoginReward.stage_close));
							// The system is closed and no screen opens, so the gate is reset right
							// away.
							isPress = false;
                        }
                        break;
					case eSystemIDData.IAPStore:
						isPress = true;
						Singleton<LoadingViewModule>.Ins.Loading(true, false);
						Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<IAPStore_UIView>("Gift_Main", (iUIView) =>
						{
							Singleton<LoadingViewModule>.Ins.Loading(false, false);
							isPress = false;
						});
						break;
						
					case eSystemIDData.GiftPackage:
	                    isPress = true;
	                    // When parameter1 does not parse, the id stays 0.
	                    int giftPackageTypeId = 0;
	                    int.TryParse(sendToData, out giftPackageTypeId);

	                    GiftPackageNetModule.GiftPackage _giftData =
		                    Singleton<GiftPackageNetModule>.Ins.GetList_GiftPackageDataByGiftPackageID(giftPackageTypeId);
	                    // A known package opens the store screen and then destroys this web panel
	                    // through the view stack. Otherwise the activity screen opens on its gift
	                    // package tab.
	                    if (_giftData != null)
	                    {
		                    Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		                    Singleton<LoadingViewModule>.Ins.Loading(true, true);
		                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Activity_Store>(
			                    "Global_MainUI_Activity_Store",
			                    delegate(Global_MainUI_Activity_Store iUIView)
			                    {
				                    iUIView.SetUIContent(_giftData);
				                    Singleton<GiftPackageNetModule>.Ins.SetNoShowNewGiftIDListInPlayerPrefs(_giftData);
				                    Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>()
					                    {typeof(WebPlacard_MainUI)});
				                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
				                    isPress = false;
			                    });
	                    }
	                    else
	                    {
		                    Singleton<LoadingViewModule>.Ins.Loading(true, false);
		                    // Passes the selected type id through the module field; the callback
		                    // sets it back to 0 once the screen has been set up.
		                    Singleton<LoginReWardModule>.Ins.m_SelectGiftPackageTypeId = giftPackageTypeId;
		                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<ActivityMain_UIView>("Activity_Main",
								(iActivityMainView) =>
								{
                                    iActivityMainView.OnGlobalSetting_forInitialSubUI();
			                        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(
				                        Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);
			                        Singleton<LoginReWardModule>.Ins.m_SelectGiftPackageTypeId = 0;
			                        Singleton<LoadingViewModule>.Ins.Loading(false, false);
			                        isPress = false;
								}, eActivityType.GiftPackage);
	                    }
	                    
						break;
					// Any other system id closes the panel.
					default:
						OnEscKeyCalled();
						break;
				}
            }
            else
            {
				OnEscKeyCalled();
            }
        }
    }
}
