/*
 * Shows the growth-plan purchase banner. Awake wires the buy, close and "don't show again"
 * buttons, and hides some of them during the rebirth-ceremony tutorial or when a VIPGrownUp_UIView
 * exists. OnCreateUISend then sets whether the close button shows, fills the price text and ends
 * UI init. A buy click either opens a VIP-too-low dialog that can lead to the IAP store, or buys
 * the first entry of the GrownUpModule cash list. Once the plan is bought and canClose is set,
 * OnUpdateUI closes the banner.
 */
using UnityEngine;

public class Global_MainUI_GrownUp_Banner : MainUIBase
{
    private enum grown_up_ui
    {
        BannerBg,
        Iap_Btn,
        Text,
        Close_Btn,
        Text_Cost,
        MAX
    }

    /// <summary>
    /// True from Awake if the plan is already owned. After a purchase made here, it turns true only
    /// when the success dialog's callback runs. OnUpdateUI closes the banner only while this and
    /// IsAlreadyBuy are both true.
    /// </summary>
    bool canClose;

    private void Awake()
    {
        GetGO("Icon_diamond_Root").SetActive(false);
        canClose = Singleton<GrownUpModule>.Ins.IsAlreadyBuy;

        GameObject _iapObj = GetGO(grown_up_ui.Iap_Btn.ToString());
        if (_iapObj != null)
        {
            // Reuses a BtnClickEvent the prefab may already carry, so the buy handler is set on
            // that component rather than on a second one.
            BtnClickEvent _btnEvent = _iapObj.GetComponent<BtnClickEvent>();
            if (_btnEvent == null)
            {
                _btnEvent = _iapObj.AddComponent<BtnClickEvent>();
            }

            _btnEvent.OnBtnClickCall = OnBuyClick;
        }

        //文字
        ExtendFunction.SetText(GetGO(grown_up_ui.Text.ToString()), GetGameText(eGameText.UIPhrase.VIPGrownthUp.buy_now));
        GetGO(grown_up_ui.Close_Btn.ToString()).AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        GetGO(grown_up_ui.Close_Btn.ToString()).GetComponent<BtnClickEvent>().InputID = "1";
        #region 不再開啟
        //按鈕事件
        ExtendFunction.SetText(GetGO("Display_Text"), GetGameText(eGameText.UIPhrase.Global.today_not_show));
        GameObject _checkBtn = GetGO("Check");
        // The check mark is restored from the saved preference: 1 shows it, and any other value,
        // including the default 0, hides it.
        _checkBtn.SetActive(Singleton<PlayerPrefsModule>.Ins.GetInt("isLoginGroupUpBannerFristOpen", 0) == 1);
        GameObject _display = GetGO("Display");
        // Each click flips the check, saves 1 if it is now checked or 0 if not, and dismisses the
        // banner, so recording the choice and closing happen together.
        _display.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
        {
            _checkBtn.SetActive(!_checkBtn.activeSelf);
            int _IsDisplayAgain = _checkBtn.activeSelf ? 1 : 0;
            Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginGroupUpBannerFristOpen", _IsDisplayAgain);
            OnEscKeyCalled();
        };
        _display.GetComponent<BtnClickEvent>().InputID = "1";
        #endregion

        #region 新轉生流程中的轉生儀式
        // During the rebirth ceremony tutorial the buy button and the opt-out option are hidden,
        // leaving only close.
        if (Singleton<HomeModule>.Ins.isTeachingNewbieCeremonyOn())
        {
            _iapObj.SetActive(false);
            _display.SetActive(false);
        }
        #endregion

        //主介面打開時，不顯示不再開啟偏好設定
        if (FindObjectOfType<VIPGrownUp_UIView>() != null)
        {
            _display.SetActive(false);
        }
    }

    void OnOpenFinished()
    {
        UIInitEnd();
    }

    void OnBuyClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("05_ClickToUse2", string.Empty);
        // The value of the OtherSettingsData row keyed 170 is the minimum VIP level compared here.
        // It is also formatted into the not-enough message.
        OtherSettingsData _otherSetting_vip = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 170);
        if (Singleton<PlayerModule>.Ins.vip < _otherSetting_vip.value)
        {
            System.Action _okCallback = delegate
            {
            };
            // _okCallback does nothing. _confirmCallback shows loading, stacks the IAP store
            // prefab "Gift_Main" and clears loading once that view is created.
            System.Action _confirmCallback = delegate
            {
                Singleton<LoadingViewModule>.Ins.Loading(true, true);
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<IAPStore_UIView>("Gift_Main", delegate (IAPStore_UIView iap)
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                });
            };
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog_full(true, GetGameText(eGameText.UIPhrase.VIPGrownthUp.hv_not_enough_title), string.Format(GetGameText(eGameText.UIPhrase.VIPGrownthUp.hv_not_enough), _otherSetting_vip.value),
            GetGameText(eGameText.UIPhrase.VIPGrownthUp.goto_iap), _okCallback, _confirmCallback, -1);
        }
        else
        {
            // With no cash entry there is nothing to sell, so the click ends here.
            if (Singleton<GrownUpModule>.Ins.m_cashGrownUpDataList.Count <= 0)
            {
                return;
            }

            // Only the first entry is sold; SetMoneyUI shows the price of this same entry.
            com.teldatia.game.protobuf.CashItemClass _cashGrownUpData = Singleton<GrownUpModule>.Ins.m_cashGrownUpDataList[0];
            // Raises the loading counter; in this method it is lowered only inside the second
            // callback given to RequestPurchasePacket.
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            Singleton<IAPModule>.Ins.SaveIapType(_cashGrownUpData);
            // price_nt is parsed with int.Parse, and the granted amount passed is amount plus
            // extra_amount.
            Singleton<IAPModule>.Ins.BuyProduct(_cashGrownUpData.identifier, int.Parse(_cashGrownUpData.price_nt), _cashGrownUpData.amount + _cashGrownUpData.extra_amount, delegate (IapProductData iIapProductData)
            {
                Singleton<IAPStoreNetWorkModule>.Ins.RequestPurchasePacket(_cashGrownUpData, iIapProductData, delegate
                {
                    // The plan is marked bought here, but canClose waits for the success dialog's
                    // callback, so OnUpdateUI cannot close the banner before then.
                    Singleton<GrownUpModule>.Ins.IsAlreadyBuy = true;
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.UIPhrase.VIPGrownthUp.buy_success_title), GetGameText(eGameText.UIPhrase.VIPGrownthUp.buy_success_message), delegate
                    {
                        canClose = true;
                    });
                }, delegate
                {
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                });
            });
        }
    }
    
    #region override
    public override void OnCreateUISend(params object[] iObject)
    {
        if (iObject != null && iObject.Length > 0)
        {
            // The first argument, cast to bool, decides whether the close button shows; with no
            // arguments it keeps its prefab state.
            bool _isOpen01 = (bool)iObject[0];
            GetGO(grown_up_ui.Close_Btn.ToString()).SetActive(_isOpen01);
        }
        SetMoneyUI();

        OnOpenFinished();
    }

    /// <summary>
    /// Writes the currency label and displayed price of the first cash entry through the
    /// money_format phrase. An empty list leaves the text untouched.
    /// </summary>
    void SetMoneyUI()
    {
        if (Singleton<GrownUpModule>.Ins.m_cashGrownUpDataList.Count <= 0)
        {
            return;
        }

        com.teldatia.game.protobuf.CashItemClass _cashGrownUpData = Singleton<GrownUpModule>.Ins.m_cashGrownUpDataList[0];
        IAPModule _iapModule = Singleton<IAPModule>.Ins;

        //美元 USD
        string _moneyType = _iapModule.GetMoneyTypeToShow(_cashGrownUpData.identifier, GetGameText(eGameText.UIPhrase.Global.JPMoneyUseType), GetGameText(eGameText.UIPhrase.Global.money_type_usd));

        //價錢
        string _price = _iapModule.GetPriceToShow(_cashGrownUpData.price, _cashGrownUpData.identifier);

        ExtendFunction.SetText(GetGO(grown_up_ui.Text_Cost.ToString()), string.Format(GetGameText(eGameText.UIPhrase.Global.money_format), _moneyType, _price));
    }

    public override void OnDirectlyCloseThisUI()
    {
    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        // Plays the back sound, then destroys this view inside the OnUIDismiss callback.
        OnUIDismiss(delegate
        {
            DesrtoyUIView_MySelf();
        });
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    /// <summary>
    /// Ignores which UI was destroyed and the arguments; any update closes the banner once the plan
    /// is bought and canClose is set.
    /// </summary>
    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
    {
        if(Singleton<GrownUpModule>.Ins.IsAlreadyBuy && canClose)
        {
            OnEscKeyCalled();
        }
    }
    #endregion
}
