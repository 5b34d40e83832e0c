/*
 * Client-side request and response handling for VIP purchases: buying VIP gift packs, loading gift
 * purchase states, querying remaining VIP buy quotas, and buying energy, point gold and skills.
 * Each Request method sends a packet through NetWorkModule and handles the reply in a callback
 * that branches on the server error code. On success it applies the reward and cost lists to the
 * data modules and shows a reward frame. On failure it opens the diamond shop or a text dialog, or
 * defers to the universal error handler. The remaining quotas live in
 * VipModule.BuyPointGoldDataList, where RequestVIPDetailPacket appends an entry and the buy
 * handlers decrement entry 0.
 */
using System;
using System.Collections.Generic;
using com.teldatia.game.protobuf;

public class VipNetWorkModule : DataModuleBase
{
    /// <summary>
    /// Both lifecycle hooks from DataModuleBase are empty, so this module keeps no state of its own
    /// to reset when the game restarts.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
	public VipNetWorkModule ()
	{
	}

	// 購買VIP禮包
	public void RequestBuyVipGiftPacket (int iVipGiftID, Action iUpdateUiCallBack, Action iCloseLoadingCallBack)
	{
		Singleton<NetWorkModule>.Ins.SendPacket (new BuyVipGiftPacket {
			vipGiftID = iVipGiftID
		}, delegate(RootPacket iResPackt) {
			// The result is handled first, and then the loading indicator is closed. Because that
			// close call comes after the switch and outside every case, it runs for every error
			// code.
			SetBuyVipGiftPacketRes (iResPackt, iVipGiftID, iUpdateUiCallBack);
			iCloseLoadingCallBack ();
		}, false);
	}

	public void SetBuyVipGiftPacketRes (RootPacket iRootPacket, int iVipGiftID, Action iUpdateUiCallBack)
	{
		// The raw int error code is cast to the private enum, so any value without a named case
		// falls through to default. That includes -5 (buyTimeMax) and -6 (stillHavePoint), which
		// have no case here.
		eBuyVipGiftResErrorCode res = (eBuyVipGiftResErrorCode)iRootPacket.BuyVipGiftPacketRes.errorCode;
		switch (res) {
		case eBuyVipGiftResErrorCode.complete:
			Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame (
				RPSUtility.Convert.GetObjClassMany_to_One (iRootPacket.BuyVipGiftPacketRes.addList), 
				true, iUpdateUiCallBack);
			// 設定扣到的DM
			foreach (GetObjClass iGOC in iRootPacket.BuyVipGiftPacketRes.costList) {
				// Each cost entry is applied on its own here, while the energy and skill handlers
				// first merge their cost list with GetObjClassMany_to_One.
				RPSUtility.Logic.SetToDataModule_ReturnDiff (iGOC);
			}
			// 設定VIP禮包已購買
			Singleton<VipModule>.Ins.SetVipGiftStatus (iVipGiftID, 1);
			break;

		case eBuyVipGiftResErrorCode.moneyNotEnough:
			Singleton<VipModule>.Ins.OpenBuyCurrencyWindow (eCurrencyType.Diamond);
			break;

		case eBuyVipGiftResErrorCode.buyVipLimit:
			Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog (
				Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.title_system), 
				Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.message_vip_not_enough), null);
			break;

		case eBuyVipGiftResErrorCode.haveBuy:
			Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog (
				Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.title_system), 
				Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.message_have_buy), null);
			break;

		case eBuyVipGiftResErrorCode.notExist:
			Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog (
				Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.title_system), 
				Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.message_no_this_gift), null);
			break;
			
		default:
			// Codes that no case handles are cast to eErrorCodeType and passed to the shared error
			// handler.
			RPSUtility.Logic.UniversalErrorCode ((eErrorCodeType)res);
			break;
		}
	}

	// 取得VIP禮包資訊
	public void RequestGetVipGiftInfoPacket (Action iCallBack)
	{
		// Inside the reply callback, the settings VIP list is set before any gift status is
		// written, and the caller's callback runs only after both steps.
		Singleton<NetWorkModule>.Ins.SendPacket (new GetVipGiftInfoPacket (), delegate(RootPacket iResPackt) {
			// 取得設定檔VIP資訊表
			Singleton<VipModule>.Ins.SetSettingsVipList ();
			// 設定封包內容
			SetGetVipGiftInfoPacketRes (iResPackt);

			iCallBack ();
		}, false);
	}

	public void SetGetVipGiftInfoPacketRes (RootPacket iRootPacket)
	{
		// Each gift in the reply gets its buyState stored under its vipGiftID. Gifts missing from
		// the reply are not touched.
		List<VipGiftClass> vipGiftList = iRootPacket.GetVipGiftInfoPacketRes.VipGiftList;
		for(int index = 0; index < vipGiftList.Count; index++) {
			Singleton<VipModule>.Ins.SetVipGiftStatus (vipGiftList[index].vipGiftID, vipGiftList[index].buyState);
		}
	}

	// 查詢VIP可購買的體力，點金，技能額度
	public void RequestVIPDetailPacket (Action iCallBack)
	{
		Singleton<NetWorkModule>.Ins.SendPacket (new VIPDetailPacket (), delegate(RootPacket iResPackt) {
			// Each remaining quota is the VIP limit minus the server's used count. For example, an
			// energy limit of 5 with buyEnergyCount 2 stores 3.
			int energyTimes = Singleton<VipModule>.Ins.GetVipLimitData (eVipLimitType.Energy) - iResPackt.VIPDetailRes.buyEnergyCount;
			int pointGoldTimes = Singleton<VipModule>.Ins.GetVipLimitData (eVipLimitType.Money) - iResPackt.VIPDetailRes.pointGoldCount;
			int skillTimes = Singleton<VipModule>.Ins.GetVipLimitData (eVipLimitType.Skill) - iResPackt.VIPDetailRes.buySkillCount;
			// The entry is appended rather than replaced. The buy handlers only ever read or
			// decrement index 0.
			Singleton<VipModule>.Ins.BuyPointGoldDataList.Add (new BuyPointGoldData (energyTimes, pointGoldTimes, skillTimes));
			iCallBack ();
		}, false);
	}

	// 購買體力
	public void RequestBuyEnergyPacket (Action iCloseCallBack)
	{
		Singleton<NetWorkModule>.Ins.SendPacket (new BuyEnergyPacket (), delegate(RootPacket iResPackt) {
			int resCode = iResPackt.BuyEnergyRes.errorCode;
			if (resCode == 0) {
				// If no quota entry exists yet, a detail request fetches one, and the decrement
				// runs in that later callback. In the meantime the reward frame and cost update
				// below run at once, without waiting.
				if (Singleton<VipModule>.Ins.BuyPointGoldDataList.Count <= 0) {
					Singleton<LoadingViewModule>.Ins.AlphaLoading (true);
					Singleton<VipNetWorkModule>.Ins.RequestVIPDetailPacket (delegate() {
						Singleton<VipModule>.Ins.BuyPointGoldDataList [0].buyEnergyCount--;
						Singleton<LoadingViewModule>.Ins.AlphaLoading (false);
					});
				} else {
					Singleton<VipModule>.Ins.BuyPointGoldDataList [0].buyEnergyCount--;
				}
				Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame (
					RPSUtility.Convert.GetObjClassMany_to_One (iResPackt.BuyEnergyRes.addList), 
					true);
				// 設定扣到的DM
				RPSUtility.Logic.SetToDataModule_ReturnDiff (RPSUtility.Convert.GetObjClassMany_to_One (iResPackt.BuyEnergyRes.costList));
			} else if (resCode == -1) {
				Singleton<VipModule>.Ins.OpenBuyCurrencyWindow (eCurrencyType.Diamond);
			} else if (resCode == -5) {
				Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog (
					Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.title_system), 
					Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.message_buy_time_max), null);
			} else {
				RPSUtility.Logic.UniversalErrorCode ((eErrorCodeType)resCode);
			}
			// The close callback runs on every branch, including after the async detail request
			// has started but before it returns.
			iCloseCallBack ();
		}, false);
	}

	// 購買點金，參數— iBuyTimes 1:單次購買	10:連續購買10次
	public void RequestPointGoldPacket (int iBuyTimes, Action iCloseCallBack)
	{
		// iBuyTimes is sent as actionType and also used below as the amount to take off the
		// remaining point-gold quota. For example, a batch of 10 reduces it by 10.
		Singleton<NetWorkModule>.Ins.SendPacket (new PointGoldPacket {
			actionType = iBuyTimes
		}, delegate(RootPacket iResPackt) {
			int resCode = iResPackt.PointGoldRes.errorCode;
			if (resCode == 0) {
				if (Singleton<VipModule>.Ins.BuyPointGoldDataList.Count <= 0) {
					Singleton<LoadingViewModule>.Ins.AlphaLoading (true);
					Singleton<VipNetWorkModule>.Ins.RequestVIPDetailPacket (delegate() {
						Singleton<VipModule>.Ins.BuyPointGoldDataList [0].pointGoldCount -= iBuyTimes;
						Singleton<LoadingViewModule>.Ins.AlphaLoading (false);
					});
				} else {
					Singleton<VipModule>.Ins.BuyPointGoldDataList [0].pointGoldCount -= iBuyTimes;
				}
				// The add and cost lists are both applied here directly. The reward frame further
				// down is called with false and gets a hand-built item list, unlike the energy and
				// skill handlers.
				RPSUtility.Logic.SetToDataModule_ReturnDiff (RPSUtility.Convert.GetObjClassMany_to_One (iResPackt.PointGoldRes.addList));
				RPSUtility.Logic.SetToDataModule_ReturnDiff (RPSUtility.Convert.GetObjClassMany_to_One (iResPackt.PointGoldRes.costList));
				// One item is built per entry in the reply's amount list, all with the same fixed
				// itemID, and each has a matching flag in lb.
				GetObjClass g = new GetObjClass ();
				List<bool> lb = new List<bool> ();
				// This is the coinBuyAmount for the player's current level, taken from the
				// PlayerLevelData settings row keyed by level.
				int lvMaxBuyAmount = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PlayerLevelData> (ExcelEnum.PlayerLevelData.playerLV, Singleton<PlayerModule>.Ins.lv).coinBuyAmount;
				foreach (int iAmount in iResPackt.PointGoldRes.amount) {
					g.itemList.Add (new ItemClass () {
						itemID = 200000050,
						itemAmount = iAmount
					});
					// An amount is flagged only if it is strictly greater than the level amount.
					// With coinBuyAmount 1000, amounts [1000, 2000] give flags [false, true].
					lb.Add (iAmount > lvMaxBuyAmount);
				}
				// The static flag is set before the frame is opened, and the flag list is passed
				// along with the items.
				GlobalUIModule.IsShowCriticalUI=true;
				Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame (
					g, false, delegate() {
					}, lb);
			} else if (resCode == -1) {
				Singleton<VipModule>.Ins.OpenBuyCurrencyWindow (eCurrencyType.Diamond);
			} else if (resCode == -5) {
				// Error -5 shows the general limit text by default. The batch of 10 swaps in a
				// different message, so any other batch size keeps the default.
				string sentence = Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.message_buy_time_max);
				// 連續購買十次的次數上限文字
				if (iBuyTimes == 10) {
					sentence = Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.message_buy_time_not_enough);
				}
				Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog (
					Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.title_system), sentence, null);
			} else {
				RPSUtility.Logic.UniversalErrorCode ((eErrorCodeType)resCode);
			}
			iCloseCallBack ();
		}, false);
	}

	// 購買技能
	public void RequestBuySkillPacket (Action iCloseCallBack)
	{
		Singleton<NetWorkModule>.Ins.SendPacket (new BuySkillPacket (), delegate(RootPacket iResPackt) {
			int resCode = iResPackt.BuySkillRes.errorCode;
			if (resCode == 0) {
				if (Singleton<VipModule>.Ins.BuyPointGoldDataList.Count <= 0) {
					Singleton<LoadingViewModule>.Ins.AlphaLoading (true);
					Singleton<VipNetWorkModule>.Ins.RequestVIPDetailPacket (delegate() {
						// Error handling here matches energy, with an extra -6 branch that shows
						// the skill-purchase tip dialog.
						Singleton<VipModule>.Ins.BuyPointGoldDataList [0].buySkillCount--;
						Singleton<LoadingViewModule>.Ins.AlphaLoading (false);
					});
				} else {
					Singleton<VipModule>.Ins.BuyPointGoldDataList [0].buySkillCount--;
				}
				Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame (
					RPSUtility.Convert.GetObjClassMany_to_One (iResPackt.BuySkillRes.addList), 
					true);
				// 設定扣到的DM
				RPSUtility.Logic.SetToDataModule_ReturnDiff (RPSUtility.Convert.GetObjClassMany_to_One (iResPackt.BuySkillRes.costList));
			} else if (resCode == -1) {
				Singleton<VipModule>.Ins.OpenBuyCurrencyWindow (eCurrencyType.Diamond);
			} else if (resCode == -5) {
				Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog (
					Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.title_system), 
					Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.message_buy_time_max), null);
			} else if (resCode == -6) {
				Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog (
					Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.title_system), 
					Singleton<SettingsModule>.Ins.GetGameText (eGameText.DialogSentence.message_buy_skill_tip), null);
			} else {
				RPSUtility.Logic.UniversalErrorCode ((eErrorCodeType)resCode);
			}
			// The close callback runs after every branch, the same as in the energy and point-gold
			// handlers.
			iCloseCallBack ();
		}, false);
	}

	/// <summary>
	/// These are the gift purchase result codes. The energy, point-gold and skill handlers compare
	/// the same numbers (0, -1, -5, -6) as raw ints, without using this enum.
	/// </summary>
	private enum eBuyVipGiftResErrorCode
	{
		complete = 0,
		moneyNotEnough = -1,
		buyVipLimit = -2,
		haveBuy = -3,
		notExist = -4,
		buyTimeMax = -5,
		stillHavePoint = -6
	}
}
