using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.teldatia.game.protobuf;

public partial class VirtualPacket : MonoBehaviour {

	/// <summary>
	/// Every handler here has one shape: build the response into the request's root packet, wait,
	/// then hand the root to the NetWorkModule in iObjs[1]. Item amounts in costList and addList
	/// carry the balance after the change, not the change itself.
	/// </summary>
	private IEnumerator Get_OpenTrainingRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		OpenTrainingRes _OpenTrainingRes = new OpenTrainingRes();
		_rootPacket.OpenTrainingRes = _OpenTrainingRes;
		// The stakes are the server's state: made on the first open, kept as roles train and stakes are used.
		if (m_openStake == null) m_openStake = new StakeClass[]{
			new StakeClass(){
				// TimeSpan(long) counts 100 ns ticks, so the three busy stakes finish 10 seconds,
				// 3 minutes and 1 hour after the first open (1e8, 1.8e9 and 3.6e10 ticks). The
				// fourth, with roleSID 0 and no finish time, is an empty stake, the state a
				// collect leaves.
				stakeLV = 6,
				roleSID = 1222325,
				nextTrainingTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(100000000L)),
				trainingType = 110000001,
				trainingSetDataID = 112000001
			},
			new StakeClass(){
				stakeLV = 2,
				roleSID = 1222323,
				nextTrainingTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(1800000000L)),
				trainingType = 110000002,
				trainingSetDataID = 112000002
			},
			new StakeClass(){
				stakeLV = 4,
				roleSID = 1222327,
				nextTrainingTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(36000000000L)),
				trainingType = 110000003,
				trainingSetDataID = 112000003
			},
			new StakeClass(){
				stakeLV = 6,
				roleSID = 0,
				trainingType = -1,
				trainingSetDataID = 112000004
			}
		};
		_OpenTrainingRes.stakeData.AddRange(m_openStake);
		// Half a second, where the other handlers wait TeldatiaDefineStatic.delaySecNetWork.
		yield return new WaitForSeconds(0.5f);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	/// <summary>
	/// actionType 3 collects the trained role, 1 upgrades the stake, and any other value clears the
	/// finish time for 100 diamonds. The stake must already be in m_openStake, so an open has to
	/// come first.
	/// </summary>
	private IEnumerator Get_UseStakeRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		UseStakePacket _packet = _rootPacket.UseStakePacket;
		UseStakeRes _UseStakeRes = new UseStakeRes();
		_rootPacket.UseStakeRes = _UseStakeRes;
		_UseStakeRes.errorCode = 0;
		_UseStakeRes.costList.Add(new GetObjClass());
		StakeClass _stake = Array.Find(m_openStake, _each => _each.trainingSetDataID == _packet.trainingSetDataID);
		if (_packet.actionType == 3) {
			// The trained role, in addList as a collect reads it, with the exp its course gave: the course's minutes times
			// the stake's exp a minute times the course's multiple, as the hall showed it.
			TrainingData _course = Singleton<TrainingModule>.Ins.GetTrainingSetting(_stake.trainingType);
			RoleClass _trained = RPSUtility.Convert.ToRoleClass(Singleton<RoleMainModule>.Ins.GetRoleBySerialID(_stake.roleSID));
			// trainingExpMultiple is a percentage. 60 minutes at 5 exp a minute with a multiple of
			// 150 gives 60 * 5 * 150 / 100 = 450 exp.
			_trained.roleExp += Mathf.RoundToInt(_course.coolDown * Singleton<TrainingModule>.Ins.GetTrainingBaseSetting(_stake.stakeLV).trainingExp * _course.trainingExpMultiple / 100.0f);
			_UseStakeRes.addList.Add(new GetObjClass());
			_UseStakeRes.addList[0].roleList.Add(_trained);
			// roleSID 0 and a zero finish time mark the stake empty again.
			_stake.roleSID = 0;
			_stake.nextTrainingTime = 0;
		} else if (_packet.actionType == 1) {
			// The upgrade costs what the stake's level asks, in its coin.
			TrainingBaseData _base = Singleton<TrainingModule>.Ins.GetTrainingBaseSetting(_stake.stakeLV);
			// itemAmount is the coin balance after paying, so 1000 held and a cost of 300 send
			// 700.
			_UseStakeRes.costList[0].itemList.Add(new ItemClass(){ itemID = _base.coinType.itemID, itemAmount = Singleton<ItemModule>.Ins.GetItem(_base.coinType.itemID).amount - _base.amount });
			// Raised only after the cost is read, so the price is the old level's.
			_stake.stakeLV++;
		} else {
			// The price is a fixed 100 diamonds, sent as the balance left.
			int _diamondAmount = Singleton<ItemModule>.Ins.GetItem(200000001).amount - 100;
			_UseStakeRes.costList[0].itemList.Add(new ItemClass(){ itemID = 200000001, itemAmount = _diamondAmount });
			_stake.nextTrainingTime = 0;
		}
		yield return new WaitForSeconds(0.5f);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_RoleTrainingRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		RoleTrainingPacket _packet = _rootPacket.RoleTrainingPacket;
		RoleTrainingRes _RoleTrainingRes = new RoleTrainingRes();
		TrainingData _data = Singleton<TrainingModule>.Ins.GetTrainingSetting(_packet.trainingType);
		RoleMain _trainingRole = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(_packet.roleSID);
		_rootPacket.RoleTrainingRes = _RoleTrainingRes;
		_RoleTrainingRes.errorCode = 0;
		_RoleTrainingRes.costList.Add(new GetObjClass());
		// The price scales with the role's level: level 12 on a course with itemAmount 50 costs
		// 600 coins, and the balance after it is sent.
		int _coinAmount = Singleton<PlayerModule>.Ins.coins.amount - _trainingRole.Level * _data.itemAmount;
		_RoleTrainingRes.costList[0].itemList.Add(new ItemClass(){ itemID = 200000050, itemAmount = _coinAmount });
		// The stake is found by trainingSetDataID and must exist in m_openStake. It takes the
		// role, the course and a finish time coolDown minutes from now.
		StakeClass _stake = Array.Find(m_openStake, _each => _each.trainingSetDataID == _packet.trainingSetDataID);
		_stake.roleSID = _packet.roleSID;
		_stake.trainingType = _packet.trainingType;
		_stake.nextTrainingTime = Utility.DateTimeToServerLong(DateTime.Now.AddMinutes(_data.coolDown));
		yield return new WaitForSeconds(0.5f);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_BuyVipGiftPacketRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		BuyVipGiftPacketRes _getBuyVipGiftPacketRes = new BuyVipGiftPacketRes();
		_getBuyVipGiftPacketRes.errorCode = 0;
		// The gift of the VIP tier asked for: its rewards added to what the player holds, its sale price taken.
		VipData _vipData = Singleton<SettingsModule>.Ins.GetSettingsData<VipData>().Find(_iVip => _iVip.vipLV == ((BuyVipGiftPacket)iObjs[0]).vipGiftID);
		GetObjClass _gift = new GetObjClass();
		// Each reward becomes its own item with a fresh itemSid from m_itemSid. Its amount is the
		// holding plus the reward's maxAmount, so 20 held and 5 given send 25.
		foreach (OtherRewardData _reward in Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<OtherRewardData>>(ExcelEnum.OtherRewardData.otherRewardID, _vipData.vipGiftReward.otherRewardID))
			_gift.itemList.Add(new ItemClass(){ itemSid = m_itemSid++, itemID = _reward.chgToObjID, itemAmount = Singleton<ItemModule>.Ins.GetItem(_reward.chgToObjID).amount + _reward.maxAmount });
		_getBuyVipGiftPacketRes.addList.Add(_gift);
		_getBuyVipGiftPacketRes.costList.Add(new GetObjClass());
		// Balance after the tier's sellPrice in diamonds.
		int _diamondAmount = Singleton<ItemModule>.Ins.GetItem(200000001).amount - _vipData.sellPrice;
		_getBuyVipGiftPacketRes.costList[0].itemList.Add(new ItemClass(){ itemID = 200000001, itemAmount = _diamondAmount });
		_rootPacket.BuyVipGiftPacketRes = _getBuyVipGiftPacketRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_GetVipGiftInfoPacketRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		GetVipGiftInfoPacketRes _getVipGiftInfoPacketRes = new GetVipGiftInfoPacketRes();
		_rootPacket.GetVipGiftInfoPacketRes = _getVipGiftInfoPacketRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_VIPDetailRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		VIPDetailRes _getVIPDetailRes = new VIPDetailRes();
		// Nothing bought yet: all three day counts are zero on every request.
		_getVIPDetailRes.buyEnergyCount = 0;
		_getVIPDetailRes.pointGoldCount = 0;
		_getVIPDetailRes.buySkillCount = 0;
		_rootPacket.VIPDetailRes = _getVIPDetailRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_ServerCloseBC (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		ServerCloseBC _getServerCloseBC = new ServerCloseBC();
		// serverMsg is a JSON object of texts keyed by language code, not a plain string.
		_getServerCloseBC.serverMsg = "{\"zhtw\": \"非常抱歉, 伺服器即將進入維護, 請準備下線.\", \"enus\": \"We are shutting down servers for maintenance.\"}";
		_rootPacket.ServerCloseBC = _getServerCloseBC;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_BuyEnergyRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		BuyEnergyRes _getBuyEnergyRes = new BuyEnergyRes();
		List<GetObjClass> _getObjClassList = new List<GetObjClass>();
		GetObjClass _getObjClass = new GetObjClass();
		List<ItemClass> _itemList = new List<ItemClass>();
		ItemClass _item = new ItemClass();
		// Reward items draw their sid from m_rewardItemSid, a separate counter from the m_itemSid
		// the VIP gift uses.
		_item.itemSid = m_rewardItemSid++;
		_item.itemID = 200000002;
		// 100 of item 200000002 for 100 diamonds, both sent as balances after the trade.
		_item.itemAmount = Singleton<ItemModule>.Ins.GetItem(200000002).amount + 100;
		_itemList.Add(_item);
		_getObjClass.itemList.AddRange(_itemList);
		_getObjClassList.Add(_getObjClass);
		_getBuyEnergyRes.errorCode = 0;
		_getBuyEnergyRes.addList.AddRange(_getObjClassList);
		_getBuyEnergyRes.costList.Add(new GetObjClass());
		int _moneyAmount = Singleton<ItemModule>.Ins.GetItem(200000001).amount - 100;
		_getBuyEnergyRes.costList[0].itemList.Add(new ItemClass(){ itemID = 200000001, itemAmount = _moneyAmount });
		_rootPacket.BuyEnergyRes = _getBuyEnergyRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_PointGoldRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		PointGoldRes _getPointGoldRes = new PointGoldRes();
		List<GetObjClass> _getObjClassList = new List<GetObjClass>();
		GetObjClass _getObjClass = new GetObjClass();
		List<ItemClass> _itemList = new List<ItemClass>();
		ItemClass _item = new ItemClass();
		_item.itemSid = m_rewardItemSid++;
		_item.itemID = 200000050;
		// Same trade shape as energy: 100 of item 200000050 gained, 100 diamonds spent.
		_item.itemAmount = Singleton<ItemModule>.Ins.GetItem(200000050).amount + 100;
		_itemList.Add(_item);
		_getObjClass.itemList.AddRange(_itemList);
		_getObjClassList.Add(_getObjClass);
		_getPointGoldRes.errorCode = 0;
		_getPointGoldRes.addList.AddRange(_getObjClassList);
		_getPointGoldRes.costList.Add(new GetObjClass());
		int _moneyAmount = Singleton<ItemModule>.Ins.GetItem(200000001).amount - 100;
		_getPointGoldRes.costList[0].itemList.Add(new ItemClass(){ itemID = 200000001, itemAmount = _moneyAmount });
		_getPointGoldRes.amount.AddRange(new int[]{ 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 });
		_rootPacket.PointGoldRes = _getPointGoldRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_BuySkillRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		BuySkillRes _getBuySkillRes = new BuySkillRes();
		List<GetObjClass> _getObjClassList = new List<GetObjClass>();
		GetObjClass _getObjClass = new GetObjClass();
		List<ItemClass> _itemList = new List<ItemClass>();
		ItemClass _item = new ItemClass();
		_item.itemSid = m_rewardItemSid++;
		_item.itemID = 200000014;
		// Gain and price come from OtherSettingsData (PuchaseSkillPoint_Gain and
		// PuchaseSkillPoint), not fixed numbers.
		_item.itemAmount = Singleton<ItemModule>.Ins.GetItem(200000014).amount + Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.PuchaseSkillPoint_Gain).value;
		_itemList.Add(_item);
		_getObjClass.itemList.AddRange(_itemList);
		_getObjClassList.Add(_getObjClass);
		_getBuySkillRes.errorCode = 0;
		_getBuySkillRes.addList.AddRange(_getObjClassList);
		_getBuySkillRes.costList.Add(new GetObjClass());
		int _moneyAmount = Singleton<ItemModule>.Ins.GetItem(200000001).amount - Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.PuchaseSkillPoint).value;
		_getBuySkillRes.costList[0].itemList.Add(new ItemClass(){ itemID = 200000001, itemAmount = _moneyAmount });
		_rootPacket.BuySkillRes = _getBuySkillRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_VIPResetBC (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		VIPResetBC _getVIPResetBC = new VIPResetBC();
		_rootPacket.VIPResetBC = _getVIPResetBC;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	// The world boss's fights left today, when the last used one began to come back, and the player's total score this week.
	int m_WorldBossRemainCount = 1;
	long m_WorldBossRecoverTime = 0;
	int m_WorldBossTotalScore = 0;

	private IEnumerator Get_GetWorldBossStateRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		GetWorldBossStateRes _getWorldBossStateRes = new GetWorldBossStateRes();
		_getWorldBossStateRes.remainCount = m_WorldBossRemainCount;
		_getWorldBossStateRes.recoverTime = m_WorldBossRecoverTime;
		// Priced from the current remaining count, so it matches what a purchase would charge now.
		_getWorldBossStateRes.nextDiamondCost = WorldBossExtraCost();
		// The boards' week totals: the attack board's (power) and the defence board's (tank), the player's place on each.
		_getWorldBossStateRes.powerRank.AddRange(WorldBossRanks(0));
		_getWorldBossStateRes.tankRank.AddRange(WorldBossRanks(1));
		_getWorldBossStateRes.powerScoreClass = WorldBossScore(0);
		_getWorldBossStateRes.tankScoreClass = WorldBossScore(1);
		_getWorldBossStateRes.hasIntegralReward = WorldBossBoxesWaiting();
		_rootPacket.GetWorldBossStateRes = _getWorldBossStateRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	// The world boss's week: from a day ago to six days on, as the coliseum's count gives the Yimo week; the shipped enemy
	// type, no restraint.
	private IEnumerator Get_GetWorldBossActivityRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		GetWorldBossActivityRes _getWorldBossActivityRes = new GetWorldBossActivityRes();
		WorldBossActivityClass _activity = new WorldBossActivityClass() {
			groupID = 1,
			startDate = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime.AddDays(-1)),
			endDate = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime.AddDays(6)),
			bannerUrl = "-1",
			restrainDesc = "全角色皆可出戰",
			sex = 0,
			attributeType = -1,
			specialEnemyType = 1,
		};
		_activity.roleInfoIDs.Add(-1);
		_getWorldBossActivityRes.worldBossActivityClass.Add(_activity);
		_rootPacket.GetWorldBossActivityRes = _getWorldBossActivityRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	// An extra fight costs 50 diamonds; none is sold while all the day's fights are left (a price of 0: the count is full).
	ItemClass WorldBossExtraCost () {
		// With a maximum of 3, 2 fights left costs 50, while 3 left costs 0 and no purchase goes
		// through. Purchases stop at the maximum, and only fights lower the count.
		int _max = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.WorldBossMaxFightNum).value;
		return new ItemClass() { itemID = 200000001, itemAmount = m_WorldBossRemainCount < _max ? 50 : 0 };
	}

	// The purchase takes the price from the diamonds held (-1: too few); the fight comes back at once.
	private IEnumerator Get_BuyExtraCountRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		ItemClass _cost = WorldBossExtraCost();
		Item _diamond = Singleton<ItemModule>.Ins.GetItem(_cost.itemID);
		// A price of 0 also fails, because the count is full and nothing is for sale.
		bool _bought = _cost.itemAmount > 0 && _diamond.amount >= _cost.itemAmount;
		// Counted before nextCost is priced, so nextCost reflects the new count. With a maximum of
		// 3 and 2 left, 50 is paid, 3 remain and nextCost is 0.
		if (_bought) m_WorldBossRemainCount++;
		_rootPacket.BuyExtraCountRes = new BuyExtraCountRes() {
			errorCode = _bought ? 0 : -1,
			diamondCost = _bought ? WorldBossPaid(_cost.itemID, _cost.itemAmount) : null,
			remainCount = m_WorldBossRemainCount,
			nextCost = WorldBossExtraCost(),
		};
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_InvitedListRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		InvitedListRes _invitedListRes = new InvitedListRes();
		_invitedListRes.canInviteList.AddRange(new List<WorldBossInvitedClass>());
		_rootPacket.InvitedListRes = _invitedListRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_WorldBossRewardStateRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		WorldBossRewardStateRes _worldBossRewardStateRes = new WorldBossRewardStateRes();
		_worldBossRewardStateRes.topRanking = 5;
		_worldBossRewardStateRes.stateList.AddRange(new int[]{ 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 0 });
		_rootPacket.WorldBossRewardStateRes = _worldBossRewardStateRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_ReceiveWorldBossRewardRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		ReceiveWorldBossRewardRes _receiveWorldBossRewardRes = new ReceiveWorldBossRewardRes();
		_receiveWorldBossRewardRes.errorCode = 0;
		_receiveWorldBossRewardRes.rewardList.Add(SetReward());
		_rootPacket.ReceiveWorldBossRewardRes = _receiveWorldBossRewardRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_ChallegneRequestRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		ChallegneRequestRes _challegneRequestRes = new ChallegneRequestRes();
		_challegneRequestRes.errorCode = 0;
		_challegneRequestRes.fightToken = 50;
		// The mode is kept because the later result credits its score to the board the latest
		// request stored here.
		m_WorldBossMode = _rootPacket.ChallegneRequest.mode;
		// The fighters are the player's roles the request names (the client builds its team from this list).
		foreach (int _roleSid in _rootPacket.ChallegneRequest.roleSid) {
			RoleMain _role = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(_roleSid);
			// Serials with no role are skipped, so the list can be shorter than the request.
			if (_role != null) _challegneRequestRes.worldBossAssistsList.Add(new WorldBossAssistsClass() { battleClass = Fighter(_role) });
		}
		_rootPacket.ChallegneRequestRes = _challegneRequestRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_ChallegneResultRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		ChallegneResultRes _challegneResultRes = new ChallegneResultRes();
		_challegneResultRes.rewardList.Add(SetReward());
		_challegneResultRes.rank = 5;
		// A fight uses one of the day's fights and adds its score to the week's total and to its mode's.
		m_WorldBossRemainCount = Mathf.Max(m_WorldBossRemainCount - 1, 0);
		m_WorldBossRecoverTime = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime);
		m_WorldBossTotalScore += _rootPacket.ChallegneResult.totalValue;
		// m_WorldBossMode indexes both score arrays. Week scores add up and top scores keep the
		// best single fight: 300 then 200 give a week of 500 and a top of 300.
		m_WorldBossWeekScore[m_WorldBossMode] += _rootPacket.ChallegneResult.totalValue;
		m_WorldBossTopScore[m_WorldBossMode] = Mathf.Max(m_WorldBossTopScore[m_WorldBossMode], _rootPacket.ChallegneResult.totalValue);
		_challegneResultRes.remainCount = m_WorldBossRemainCount;
		_challegneResultRes.recoverTime = m_WorldBossRecoverTime;
		_challegneResultRes.totalValue = m_WorldBossTotalScore;
		_rootPacket.ChallegneResultRes = _challegneResultRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_WorldBossBuffNoticeBC (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		WorldBossBuffNoticeBC m_WorldBossBuffNoticeBC = new WorldBossBuffNoticeBC(){
			battlePlayerID = 1,
			battlePlayerName = "測試一號",
			buffGroup = 11111,
			token = 567
		};
		_rootPacket.WorldBossBuffNoticeBC = m_WorldBossBuffNoticeBC;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_WuDouHomeRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		WuDouHomeRes _wuDouHomeRes = new WuDouHomeRes();
		_wuDouHomeRes.team = new TeamClass();
		_wuDouHomeRes.team.teamID = 14;
		List<RoleMain> _list_AllRole = Singleton<RoleMainModule>.Ins.GetAllRole();
		// Five slots hold the first three roles in GetAllRole order, with -1 marking the rest as
		// empty. Two roles give [a, b, -1, -1, -1].
		List<RoleMain> _list_MyOwnedRole = _list_AllRole.GetRange(0, Mathf.Min(3, _list_AllRole.Count));
		for (int i = 0; i < 5; i++) {
			_wuDouHomeRes.team.rolesSid.Add(i < _list_MyOwnedRole.Count ? _list_MyOwnedRole[i].serialID : -1);
		}
		_rootPacket.WuDouHomeRes = _wuDouHomeRes;
		WuDouWeekRankClass[] _ary_lastWeekRankPlayer = new WuDouWeekRankClass[20];
		for (int i = 0; i < _ary_lastWeekRankPlayer.Length; i++) {
			// Random.Range with ints excludes the maximum: fighting runs 10000 to 9999998,
			// server_id 1 to 14, team size 2 to 5 and stars 1 to 6. m_ary_RoleMainID must not be
			// empty.
			WuDouWeekRankClass _rankPlayer = new WuDouWeekRankClass(){
				ranking = i + 1,
				fighting = UnityEngine.Random.Range(10000, 9999999),
				name = "金正恩複製人_" + i,
				server_id = UnityEngine.Random.Range(1, 15)
			};
			int _teamCount = UnityEngine.Random.Range(2, 6);
			for (int j = 0; j < _teamCount; j++) {
				_rankPlayer.team.Add(new FriendTeamClass(){
					roleID = m_ary_RoleMainID[UnityEngine.Random.Range(0, m_ary_RoleMainID.Length)],
					roleLV = UnityEngine.Random.Range(1, 50),
					starLV = UnityEngine.Random.Range(1, 7)
				});
			}
			_ary_lastWeekRankPlayer[i] = _rankPlayer;
		}
		PVPListClass[] _ary_TopListClz = new PVPListClass[20];
		for (int i = 0; i < _ary_TopListClz.Length; i++) {
			_ary_TopListClz[i] = new PVPListClass(){
				playerID = i,
				fighting = UnityEngine.Random.Range(10000, 9999999),
				integral = UnityEngine.Random.Range(1, 15),
				name = "金正恩複製人Top_" + i,
				ranking = i + 1,
				icon = new IconClass(){
					accLV = UnityEngine.Random.Range(20, 50),
					leaderRole = new RoleClass(){
						roleID = m_ary_RoleMainID[UnityEngine.Random.Range(0, m_ary_RoleMainID.Length)],
						roleLV = UnityEngine.Random.Range(10, 50),
						roleStar = UnityEngine.Random.Range(1, 7),
						skillsLV = RPSUtility.Convert.ToDefaultSkillClz()
					}
				}
			};
		}
		_wuDouHomeRes.topList.AddRange(_ary_TopListClz);
		_wuDouHomeRes.weekRanking.AddRange(_ary_lastWeekRankPlayer);
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_WuDouChallengeHomeRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		WuDouChallengeHomeRes _WuDouChallengeHomeRes = new WuDouChallengeHomeRes();
		_rootPacket.WuDouChallengeHomeRes = _WuDouChallengeHomeRes;
		_WuDouChallengeHomeRes.myRanking = UnityEngine.Random.Range(1, 500);
		_WuDouChallengeHomeRes.npc_times = 2;
		_WuDouChallengeHomeRes.challenge_times = 2;
		_WuDouChallengeHomeRes.challenge_time = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime);
		_WuDouChallengeHomeRes.reflash_time = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime);
		// Twenty-one opponents with random rankings from 100 to 500; myRanking runs 1 to 499.
		PVPListClass[] _ary_pvpListClz = new PVPListClass[21];
		for (int i = 0; i < _ary_pvpListClz.Length; i++) {
			PVPListClass _pvpPlayer = new PVPListClass(){
				playerID = i,
				fighting = UnityEngine.Random.Range(10000, 9999999),
				integral = UnityEngine.Random.Range(1, 15),
				name = "金正恩複製人2_" + i,
				ranking = UnityEngine.Random.Range(100, 501),
				icon = new IconClass(){
					accLV = UnityEngine.Random.Range(20, 50),
					leaderRole = new RoleClass(){
						roleID = m_ary_RoleMainID[UnityEngine.Random.Range(0, m_ary_RoleMainID.Length)],
						roleLV = UnityEngine.Random.Range(10, 50),
						roleStar = UnityEngine.Random.Range(1, 7),
						skillsLV = RPSUtility.Convert.ToDefaultSkillClz()
					}
				}
			};
			_pvpPlayer.icon.accNickName = _pvpPlayer.name;
			_ary_pvpListClz[i] = _pvpPlayer;
		}
		_WuDouChallengeHomeRes.challengeList.AddRange(_ary_pvpListClz);
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	private IEnumerator Get_WuDouReflashRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		WuDouReflashRes _WuDouReflashRes = new WuDouReflashRes();
		_rootPacket.WuDouReflashRes = _WuDouReflashRes;
		// The next refresh opens WUDOU_REFRESH_CD_TIME seconds after this one. The opponents are
		// drawn anew, so a refresh need not keep anyone.
		_WuDouReflashRes.reflash_time = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime.AddSeconds(RPS_Const.WUDOU_REFRESH_CD_TIME));
		_WuDouReflashRes.myRanking = UnityEngine.Random.Range(1, 500);
		PVPListClass[] _ary_pvpListClz = new PVPListClass[21];
		for (int i = 0; i < _ary_pvpListClz.Length; i++) {
			_ary_pvpListClz[i] = new PVPListClass(){
				playerID = i,
				fighting = UnityEngine.Random.Range(10000, 9999999),
				integral = UnityEngine.Random.Range(1, 15),
				name = "金正恩複製人R2" + i,
				ranking = UnityEngine.Random.Range(100, 501),
				icon = new IconClass(){
					accLV = UnityEngine.Random.Range(20, 50),
					leaderRole = new RoleClass(){
						roleID = m_ary_RoleMainID[UnityEngine.Random.Range(0, m_ary_RoleMainID.Length)],
						roleLV = UnityEngine.Random.Range(10, 50),
						roleStar = UnityEngine.Random.Range(1, 7),
						skillsLV = RPSUtility.Convert.ToDefaultSkillClz()
					}
				}
			};
		}
		_WuDouReflashRes.challengeList.AddRange(_ary_pvpListClz);
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}
	// The arena's fights today (a bought challenge takes one back): the free ones left make its count.
	int m_pvpFightsToday;
	int PvpChallengesLeft () {
		OtherSettingsData _free = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.PVPFreeChallengeNum);
		// Never negative: 5 free with 2 fought leaves 3, and with 7 fought leaves 0.
		return Math.Max(0, _free.value - m_pvpFightsToday);
	}

	// The coliseum's daily counts: the arena's challenges left, the world boss's as its state gives it, WuDou's
	// and Yimo's full; the Yimo event runs from yesterday for a week.
	private IEnumerator Get_GetColiseumCountRes (object[] iObjs) {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		GetColiseumCountRes _getColiseumCountRes = new GetColiseumCountRes();
		_getColiseumCountRes.pvp_Count = PvpChallengesLeft();
		// A fixed 1 here, not read from m_WorldBossRemainCount.
		_getColiseumCountRes.wb_Count = 1;
		_getColiseumCountRes.wudou_Count = RPS_Const.WUDOU_CHALLENGE_COUNT;
		_getColiseumCountRes.yimo_Count = RPS_Const.YIMO_CHALLENGE_COUNT;
		_getColiseumCountRes.yimo_StartDate = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime.AddDays(-1));
		_getColiseumCountRes.yimo_EndDate = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime.AddDays(6));
		_rootPacket.GetColiseumCountRes = _getColiseumCountRes;
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}
}
