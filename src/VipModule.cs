/*
 * Manages VIP tiers and VIP-based purchase limits, queues the VIP level-up popup, and drives the
 * dialogs for buying coin, energy and diamond. m_vipList is filled from settings, updated through
 * SetVipGiftStatus and scanned by SetHomeBtnRedDot. GetVipLimitData reads the player's current VIP
 * row for per-feature caps. BuyPointGoldDataList caches purchase counters from the server. It is
 * requested through VipNetWorkModule when empty and cleared on a VIP level-up. Purchase flows
 * chain callbacks: eligibility checks, a price looked up from a step-toll table by times already
 * bought, a diamond confirmation, then the network request.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class VipModule : DataModuleBase
{
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
    public static new VipModule Ins => Singleton<VipModule>.Ins;
	/// <summary>
	/// Tiers are kept in the order they were added. Lookups go by vipLV, not by index.
	/// </summary>
	private List<Vip> m_vipList = new List<Vip>();

    /// <summary>
    /// Only element 0 is read. Its pointGoldCount and buyEnergyCount are treated as the remaining
    /// purchases for coin and energy.
    /// </summary>
    public List<BuyPointGoldData> BuyPointGoldDataList = new List<BuyPointGoldData>();

    /// <summary>
    /// Closures queued by CheckVipLevelUpView stay here until ShowVipLevelUp runs and clears them.
    /// </summary>
    private List<Action> ActionList = new List<Action>();

	/// <summary>
	/// Counts VIP gifts whose pictures have all loaded. SetLoadFinishCount raises it.
	/// </summary>
	public int mLoadTotal{
		get;
		set;
	}

    /// <summary>
    /// 設定單一vip禮包下載進度
    /// </summary>
    public void SetLoadFinishCount(int iLoadPicNum, int iLoadPicTotal)
    {
        // The count rises only when the last picture of a gift reports (index total-1) and the
        // count is at most the tier count minus one, so it can reach but not pass the tier count.
        // Example: with 3 pictures, only iLoadPicNum 2 counts.
        if (iLoadPicNum == iLoadPicTotal - 1 && mLoadTotal <= GetVipList().Count - 1)
            ++mLoadTotal;
        ++iLoadPicNum;
    }

	#region Function
	public void AddVipList(int iVipLV, string iVipName, string iDepiction, OtherRewardData iVipGiftReward, int iPrice, int iSellPrice, int iVipExp, int iBuyState)
	{
		// Each call appends a tier without checking for an existing level. Running
		// SetSettingsVipList twice therefore leaves every level in the list twice.
		Vip _vip = new Vip (iVipLV, iVipName, iDepiction, iVipGiftReward, iPrice, iSellPrice, iVipExp, iBuyState);
		m_vipList.Add (_vip);
	}

	public void SetSettingsVipList()
	{
		List<VipData> _list = Singleton<SettingsModule>.Ins.GetSettingsData<VipData> ();
		for (int i = 0; i < _list.Count; i++) {
			// Every tier starts with buyState 0, which is the state SetHomeBtnRedDot counts as not
			// yet bought.
			AddVipList (_list [i].vipLV, _list [i].vipName, _list [i].depiction, _list [i].vipGiftReward, _list [i].price, _list [i].sellPrice, _list [i].vipExp, 0);
		}
	}

	public List<Vip> GetVipList()
	{
		return m_vipList;
	}

	public void SetVipGiftStatus(int iVipGiftID, int eStatus)
	{
		// iVipGiftID is matched against vipLV. If no tier has that level, FirstOrDefault yields
		// null and the assignment throws.
		m_vipList.FirstOrDefault (_iItem => _iItem.vipLV == iVipGiftID).buyState = eStatus;
	}

	public int GetVipLimitData(eVipLimitType iType)
	{
		int _playerNowVip = Singleton<PlayerModule>.Ins.vip;
		List<VipData> _VipDataList = Singleton<SettingsModule> .Ins.GetSettingsData<VipData> ().ToList ();
		// The row for the player's current VIP level. If settings have no such row, the switch
		// below throws on the null row.
		VipData _thisVipData = _VipDataList.FirstOrDefault (_iList => _iList.vipLV == _playerNowVip);
		int _isNumber = 0;
		switch (iType) 
		{
		case eVipLimitType.PvP:
			_isNumber = _thisVipData.pvpChallengeTimes;
			break;
		case eVipLimitType.Store:
			_isNumber = _thisVipData.storeRefreshLimit;
			break;
		case eVipLimitType.Energy:
			_isNumber = _thisVipData.staminaBuyTimes;
			break;
		case eVipLimitType.Money:
			_isNumber = _thisVipData.coinBuyTimes;
			break;
		case eVipLimitType.Stage:
			_isNumber = _thisVipData.limitsItemResetTimes;
			break;
		case eVipLimitType.Training:
			_isNumber = _thisVipData.trainingSpeedUpTimes;
			break;
		case eVipLimitType.Skill:
			_isNumber = _thisVipData.skillPointBuyTimes;
			break;
		case eVipLimitType.WuDou:
			_isNumber = _thisVipData.wuDouBuyTimes;
			break;
		}
		// An eVipLimitType not listed in the switch returns 0.
		return _isNumber;
	}

	public void SetHomeBtnRedDot()
	{
		int _redDotCount = 0;
		for(int i = 0; i < m_vipList.Count; i++)
		{
			// A tier counts when it is unbought, the player's VIP level has reached it, and the
			// diamonds held cover its sellPrice. For example, VIP 3 with 500 diamonds counts an
			// unbought tier 2 priced at 300.
			if(m_vipList[i].buyState == 0 && Singleton<PlayerModule>.Ins.vip >= m_vipList[i].vipLV 
			   && Singleton<PlayerModule>.Ins.diamond.amount >= m_vipList[i].sellPrice)
				_redDotCount++;
		}

		// The home-page VIP red dot is shown if any tier qualifies and removed otherwise.
		if (_redDotCount == 0) {
			Singleton<RedDotModule> .Ins.RemoveHomePageRedDot (eSystemIDData.Vip);
		} else {
			Singleton<RedDotModule> .Ins.AddHomePageRedDot (eSystemIDData.Vip);
		}
	}

	public void CheckVipLevelUpView(int iOldVipLv, int iNewVipLv)
	{
        // Nothing happens when the VIP feature is off or a server-list login view exists in the
        // scene.
        if (!RPS_ProjectSettings.Get_VipState)
        {
            return;
        }

		Login_Main_serverlist_UIView _login_Open = GameObject.FindObjectOfType<Login_Main_serverlist_UIView>();
		if (_login_Open != null)
		{
			return;
		}

		// Only a rise in level acts. Clearing the cache makes the next coin or energy window
		// request fresh counters from the server.
		if (iNewVipLv > iOldVipLv) {
			BuyPointGoldDataList.Clear ();
		    Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Vip);

			// The popup is only queued here. It appears when ShowVipLevelUp is called, and the
			// loading overlay covers the time until the view is created.
			AddAction (new Action(()=>
				{
					Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
					Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_VIPLevelUp_UIView>("Global_VipUP_Frame", (Global_VIPLevelUp_UIView iVIPlevelUpView) =>
					{
							Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
                        });
				}));
		}
	}

	public void AddAction(Action iAction)
	{
		ActionList.Add (iAction);
	}

	public void ShowVipLevelUp()
	{
		// An action must not call AddAction, because changing the list during foreach throws.
		foreach(Action iAction in ActionList) 
		{
			iAction.Invoke();
		}
		ActionList.Clear ();
	}

	// 顯示購買貨幣窗
	public void OpenBuyCurrencyWindow(eCurrencyType iCurrencyType)
	{
		var _settingsModule = Singleton<SettingsModule>.Ins;
		switch (iCurrencyType)
		{
			case eCurrencyType.Coin:
                // Coin purchases are gated by a project setting. When the counter cache is empty
                // it is fetched first, with LoadingCount_Add and LoadingCount_Sub bracketing the
                // request.
                if (RPS_ProjectSettings.Get_BuyCoinState)
                {
				    if(BuyPointGoldDataList.Count <= 0)
				    {
					    Singleton<LoadingViewModule>.Ins.LoadingCount_Add ();
					    Singleton<VipNetWorkModule>.Ins.RequestVIPDetailPacket(()=>
					    {
							SetCoinContent();
						    Singleton<LoadingViewModule>.Ins.LoadingCount_Sub ();
					    });
				    }
				    else 
				    {
					    SetCoinContent ();
				    }
                }
                else
                {
                    Singleton<SoundModule>.Ins.PlaySE("20_BuyingFail");

                    Singleton<HintViewModule>.Ins.ShowText(_settingsModule.GetGameText(eGameText.UIPhrase.HintTip.tip_coin_failure));
                }
				break;
			case eCurrencyType.Energy:
				// The energy flow runs three steps in order: offer owned recovery items, warn if
				// the purchase would reach the energy cap, then fetch counters or use the cache.
				CheckUseRecoverItemForEnergy (() =>
					{
						// 檢查是否結晶能到達最大值 // 是就顯示提示不能購買
						CheckAndSetEnergyOverMessage(RPS_Const.EACHBUYENERGY, eEnergyMessageType.Buy,()=>
							{
								if(BuyPointGoldDataList.Count <= 0)
								{
									Singleton<LoadingViewModule>.Ins.LoadingCount_Add ();
									Singleton<VipNetWorkModule>.Ins.RequestVIPDetailPacket(()=>
										{
											SetEnergyContent();
											Singleton<LoadingViewModule>.Ins.LoadingCount_Sub ();
										});
								}
								else 
								{
									SetEnergyContent ();
								}
							});
					});
				break;
			case eCurrencyType.Diamond:
				// The diamond case buys nothing here. Confirming the dialog opens the IAP store
				// view, and cancelling does nothing.
				Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog_full(false, _settingsModule.GetGameText(eGameText.DialogSentence.title_system),
					_settingsModule.GetGameText(eGameText.UIPhrase.HintTip.tip_diamond_failure), 
					_settingsModule.GetGameText((eGameText.UIPhrase.Global.Cancel_text)), 
					_settingsModule.GetGameText((eGameText.UIPhrase.SpecialWord.value)), ()=>
				{
					Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");

					Singleton<LoadingViewModule>.Ins.Loading(true, true);
					Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<IAPStore_UIView>("Gift_Main", (IAPStore_UIView iap) =>
					{
						Singleton<LoadingViewModule>.Ins.Loading(false, false);
					});
				}, ()=>
				{});
				break;
		}
	}

	private void SetCoinContent()
	{
		var _settingsModule = Singleton<SettingsModule>.Ins;

		// The player-level row's coinBuyAmount fills the third slot of the coin message.
		int _isCoinBuyNumber = _settingsModule.GetSettingsObj_ByPrimaryKey<PlayerLevelData>(ExcelEnum.PlayerLevelData.playerLV, Singleton<PlayerModule>.Ins.lv).coinBuyAmount;
		int _nowCanBuyTimes = BuyPointGoldDataList[0].pointGoldCount;
		int _vipMaxBuyTimes = GetVipLimitData (eVipLimitType.Money);
		// Maximum minus remaining gives the times already bought, which indexes the step-toll
		// table so the price climbs step by step.
		int _isBuyNumber = _vipMaxBuyTimes - BuyPointGoldDataList [0].pointGoldCount;
		string _content = string.Empty;
        if (RPS_ProjectSettings.Get_VipState)
        {
            _content = string.Format(_settingsModule.GetGameText(eGameText.DialogSentence.message_content_buy_coin), _nowCanBuyTimes, _vipMaxBuyTimes, _isCoinBuyNumber);
        } 
        else 
        {
            _content = string.Format(_settingsModule.GetGameText(eGameText.DialogSentence.message_content_buy_coin_novip), _nowCanBuyTimes, _vipMaxBuyTimes, _isCoinBuyNumber);
        }
		int _storeIDA = _settingsModule.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.CoinProduceSTSD).value;
		int _storeIDB = _settingsModule.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.CoinProduceSTSD_10).value;
		List<StepTollSystemData> _diamondStepOneA = _settingsModule.GetSettingsList_ByKey<List<StepTollSystemData>>(ExcelEnum.StepTollSystemData.storeID, _storeIDA);
		List<StepTollSystemData> _diamondStepOneB = _settingsModule.GetSettingsList_ByKey<List<StepTollSystemData>>(ExcelEnum.StepTollSystemData.storeID, _storeIDB);

		// Both indices hold the same value. Example: maximum 10 and remaining 7 give index 3, the
		// fourth row. An index past the end of a table is clamped to its last row.
		int _cost_1_TimesIndex = _isBuyNumber;
		int _cost_10_TimesIndex = _vipMaxBuyTimes - _nowCanBuyTimes;
		if(_cost_10_TimesIndex >= _diamondStepOneB.Count)
		{
			_cost_10_TimesIndex = _diamondStepOneB.Count - 1;
		}
		if(_cost_1_TimesIndex >= _diamondStepOneA.Count)
		{
			_cost_1_TimesIndex = _diamondStepOneA.Count - 1;
		}
		// The first button buys 10 at the table B price. The second button buys 1 at the table A
		// price.
		int _cost_10 = _diamondStepOneB [_cost_10_TimesIndex].itemCost;
		int _cost_1 = _diamondStepOneA [_cost_1_TimesIndex].itemCost;
		string _title_1 = string.Format(_settingsModule.GetGameText(( eGameText.UIPhrase.Global.buyTimes )), 10);
		string _title_2 = string.Format(_settingsModule.GetGameText(( eGameText.UIPhrase.Global.buyTimes )), 1);
		Singleton<GlobalUIModule>.Ins.OneOrTwoBtn_MessageWithDiamond_TextDialog(true, true, _settingsModule.GetGameText(eGameText.DialogSentence.message_title_buy_coin), _content,
			_title_1, _title_2, _cost_10.ToString(), _cost_1.ToString(), ()=>
			{
				// These closures capture the remaining count at the moment the window opened, not
				// at the moment of the click.
				OnBuyCoinAction(10, _nowCanBuyTimes, _cost_10);
			}, ()=>
			{
				OnBuyCoinAction(1, _nowCanBuyTimes, _cost_1);
			}, _nowCanBuyTimes, _vipMaxBuyTimes);
	}

	private void OnBuyCoinAction(int iBuyTimes, int iCanBuyTimes, int iCost)
	{
		var _settingsModule = Singleton<SettingsModule>.Ins;
		string _buyTimesOver = _settingsModule.GetGameText(eGameText.DialogSentence.message_buy_time_max);
		// The 10-purchase case uses a "not enough" message instead of the "maximum reached"
		// message.
		if (iBuyTimes == 10) 
		{
			_buyTimesOver = _settingsModule.GetGameText(eGameText.DialogSentence.message_buy_time_not_enough);
		}
		
		// Example: with 6 purchases remaining, choosing 10 fails with the not-enough message.
		if (iCanBuyTimes < iBuyTimes) 
		{
			Singleton<SoundModule>.Ins.PlaySE("20_BuyingFail");
			Singleton<HintViewModule>.Ins.ShowText (_buyTimesOver);
		}
		else if (iCost > Singleton<ItemModule>.Ins.GetItem (200000001).amount) 
		{
			OpenBuyCurrencyWindow (eCurrencyType.Diamond);
		}
		else 
		{
			CheckUseDiamondWindow(200000001, iCost, ()=>
				{
					Singleton<LoadingViewModule>.Ins.LoadingCount_Add ();
					// The success sound and the loading decrement happen only in the server
					// callback.
					Singleton<VipNetWorkModule>.Ins.RequestPointGoldPacket (iBuyTimes, ()=>
						{
							Singleton<SoundModule>.Ins.PlaySE("19_BuyingSuccess");
							Singleton<LoadingViewModule>.Ins.LoadingCount_Sub ();
						});
				});
		}
	}

	private void SetEnergyContent()
	{
		var _settingsModule = Singleton<SettingsModule>.Ins;

		int _nowCanBuyTimes = BuyPointGoldDataList[0].buyEnergyCount;
		int _vipMaxBuyTimes = GetVipLimitData (eVipLimitType.Energy);
		string _content = string.Empty;
        if (RPS_ProjectSettings.Get_VipState)
        {
            _content = string.Format(_settingsModule.GetGameText(eGameText.DialogSentence.message_content_buy_energy), RPS_Const.EACHBUYENERGY, _nowCanBuyTimes, _vipMaxBuyTimes);
        }
        else
        {
            _content = string.Format(_settingsModule.GetGameText(eGameText.DialogSentence.message_content_buy_energy_novip), RPS_Const.EACHBUYENERGY, _nowCanBuyTimes, _vipMaxBuyTimes);
        }
		// This is the same used-count index scheme as the coin flow, but with a single table and a
		// single price.
		int _isBuyNumber = _vipMaxBuyTimes - BuyPointGoldDataList [0].buyEnergyCount;

		int _storeID = _settingsModule.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.StaminaProduceSTSD).value;
		List<StepTollSystemData> _diamondStepOne = _settingsModule.GetSettingsList_ByKey<List<StepTollSystemData>>(ExcelEnum.StepTollSystemData.storeID, _storeID);
		if(_isBuyNumber >= _diamondStepOne.Count)
		{
			_isBuyNumber = _diamondStepOne.Count - 1;
		}

		int _cost = _diamondStepOne [_isBuyNumber].itemCost;
		// Only the second button acts. The first button has an empty label and an empty callback.
		Singleton<GlobalUIModule>.Ins.OneOrTwoBtn_MessageWithDiamond_TextDialog(true, false, _settingsModule.GetGameText(eGameText.DialogSentence.message_title_buy_energy), 
			_content, string.Empty, Singleton<SettingsModule>.Ins.GetGameText((eGameText.UIPhrase.Global.buy)), string.Empty, _cost.ToString(), ()=>
			{
			}, ()=>
			{
				OnBuyEnergyAction(_nowCanBuyTimes, _cost);
			}, _nowCanBuyTimes, _vipMaxBuyTimes);
	}

	private void OnBuyEnergyAction(int iCanBuyTimes, int iCost)
	{
		var _settingsModule = Singleton<SettingsModule>.Ins;
		// Any remaining count of 1 or more allows one energy purchase.
		if (iCanBuyTimes <= 0) 
		{
			Singleton<SoundModule>.Ins.PlaySE("20_BuyingFail");
			Singleton<HintViewModule>.Ins.ShowText (_settingsModule.GetGameText (eGameText.DialogSentence.message_buy_time_max));
		}
		else if (iCost > Singleton<ItemModule>.Ins.GetItem (200000001).amount) 
		{
			OpenBuyCurrencyWindow (eCurrencyType.Diamond);
		}
		else 
		{
			CheckUseDiamondWindow(200000001, iCost, ()=>
				{
					Singleton<LoadingViewModule>.Ins.LoadingCount_Add ();
					Singleton<VipNetWorkModule>.Ins.RequestBuyEnergyPacket (()=>
						{
							Singleton<SoundModule>.Ins.PlaySE("19_BuyingSuccess");
							Singleton<LoadingViewModule>.Ins.LoadingCount_Sub ();
						});
				});
		}
	}

	private void CheckUseRecoverItemForEnergy(Action iEvent_BuyDiamond)
	{
        // If recovery potions are owned, a three-button dialog offers to continue buying, open the
        // backpack, or cancel. Cancel has no callback.
        if (Singleton<ItemModule>.Ins.GetOwnCurePotion().Count > 0)
        {
            var _manyBtnContent = new List<ManyBtnInfo>(){ 
                new ManyBtnInfo(){btnName = RPSUtility.Logic.GetGameTxt(eGameText.UIPhrase.Global.format_append_word, eGameText.UIPhrase.Global.buy, eGameText.UIPhrase.Global.energy), btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal, ClickCallBack = iEvent_BuyDiamond}, 
                new ManyBtnInfo(){btnName = RPSUtility.Logic.GetGameTxt(eGameText.UIPhrase.Global.format_append_word, eGameText.UIPhrase.Global.open, eGameText.UIPhrase.SpecialWord.backpack), btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal, ClickCallBack = () =>
                    {
						// 檢查是否開啟背包
						bool _alreadyID = Singleton<UIViewStackModule>.Ins.isExistThisUiType(typeof(Backpack_MainUI));
						// The backpack opens only if it is not already on the UI view stack.
						if(_alreadyID == false) 
						{
							Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Backpack, (MainUIBase iMainUI) =>
								{
									Singleton<LoadingViewModule>.Ins.Loading (false, false);
								});
						}
                    }}, 
                new ManyBtnInfo(){btnName = RPSUtility.Logic.GetGameTxt(eGameText.UIPhrase.Global.Cancel_text), btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal}
            };
			var _settingsModule = Singleton<SettingsModule>.Ins;
			Singleton<GlobalUIModule>.Ins.ManyBtn_TextDialog(_settingsModule.GetGameText(eGameText.DialogSentence.title_system),_settingsModule.GetGameText(eGameText.DialogSentence.message_exist_energy_item), _manyBtnContent);
        }
        else
        {
            // With no potions owned, the flow continues straight to the purchase callback.
            if (iEvent_BuyDiamond != null)
            {
                iEvent_BuyDiamond();
            }
        }
	}

	public void CheckAndSetEnergyOverMessage(int iAddEnergy, eEnergyMessageType iType, Action iCallBack)
	{
		PlayerModule _iPlayerModule = Singleton<PlayerModule> .Ins;
		SettingsModule _settingsModule = Singleton<SettingsModule>.Ins;
		string _message = string.Empty;

		// At or above the cap, the code only shows an information dialog and never invokes
		// iCallBack.
		if (_iPlayerModule.energy.amount >= RPS_Const.ENERGYMAXVALUE) 
		{
			if (iType == eEnergyMessageType.Item) {
				_message = string.Format(_settingsModule.GetGameText(eGameText.DialogSentence.message_item_energy_over), RPS_Const.ENERGYMAXVALUE);
			} else {
				_message = string.Format(_settingsModule.GetGameText(eGameText.DialogSentence.message_buy_energy_over), RPS_Const.ENERGYMAXVALUE);
			}
			Singleton<GlobalUIModule> .Ins.OneBtnOK_Message_TextDialog (_settingsModule.GetGameText(eGameText.DialogSentence.title_energy_full), _message, null);
		} else {
			// If the maximum were 100, energy 90 plus 20 would give 110. That reaches the cap, so
			// a confirm dialog appears and iCallBack runs only on OK. Landing exactly on the cap
			// also asks.
			int _nowEnergy = _iPlayerModule.energy.amount + iAddEnergy;
			if (_nowEnergy >= RPS_Const.ENERGYMAXVALUE) 
			{
				if (iType == eEnergyMessageType.Item) {
					_message = string.Format(_settingsModule.GetGameText(eGameText.DialogSentence.message_item_energy_limit), RPS_Const.ENERGYMAXVALUE);
				} else {
					_message = string.Format(_settingsModule.GetGameText(eGameText.DialogSentence.message_buy_energy_limit), RPS_Const.ENERGYMAXVALUE);
				}
				Singleton<GlobalUIModule> .Ins.TwoBtnOKorNot_TextDialog (_settingsModule.GetGameText(eGameText.DialogSentence.title_energy_full), _message, iCallBack, null);
			} else {
				// Below the cap after the addition, the callback runs at once.
				iCallBack.Invoke ();
			}
		}
	}

    public void CheckUseDiamondWindow(int iItemID, int iUseItemCount, Action iOkAction)
    {
        // A confirmation view appears only when this version flag is set. Otherwise iOkAction runs
        // immediately.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            var _itemModule = Singleton<ItemModule>.Ins;
            Item _diamond = _itemModule.GetItem(200000001);
            int _DiamondAmount = _diamond.amount;

            // The code asks only for item 200000001 when the balance covers a positive count. Any
            // other case proceeds without asking.
            if (iItemID == 200000001 && _DiamondAmount >= iUseItemCount && iUseItemCount > 0)
            {
                Singleton<LoadingViewModule>.Ins.LoadingCount_Add();

                var _settingsModule = Singleton<SettingsModule>.Ins;
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_UseItemAsk_UIView>("Store_BuyCoin", (Global_UseItemAsk_UIView iUIView) =>
                    {
                        iUIView.SetUI(_settingsModule.GetGameText(eGameText.DialogSentence.title_system),_settingsModule.GetGameText(eGameText.DialogSentence.message_confirm_use_diamond), iUseItemCount, iOkAction);
                        // This decrement balances the LoadingCount_Add above once the view exists.
                        // iOkAction is then left to the view.
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                    }, iItemID);
            }
            else
            {
                iOkAction();
            }
        }
        else
        {
            iOkAction();
        }
    }
	#endregion
}
