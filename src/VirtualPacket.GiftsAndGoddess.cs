/*
 * Simulates server replies for gem, system-unlock, activity-time, gift, goddess, wish-pool,
 * growth-plan and version requests. Each coroutine receives iObjs with the request at index 0 and
 * a NetWorkModule at index 1. It builds a reply and attaches it to the RootPacket from
 * GetDefault_RootPacket, then hands that packet to OnReceive_Virtual_RootPacket. Most coroutines
 * wait delaySecNetWork seconds before handing it over, while the goddess ones hand it over first
 * and wait afterwards. Replies read live client state from the PlayerModule, GoddessModule,
 * TimeModule and SettingsModule singletons, and the fields wishCount and m_itemSid carry state
 * from one call to the next.
 */
using UnityEngine;
using System;
using System.Collections;
using Newtonsoft.Json;
using com.teldatia.game.protobuf;
using System.Collections.Generic;

public partial class VirtualPacket : MonoBehaviour
{
	/// <summary>
	/// 合成寵物(可連續合成)所需的資料
	/// </summary>
	/// <returns>The get gem evolution res.</returns>
	/// <param name="iObjs">0:Packet、1:NetWorkModule</param>
	private IEnumerator Get_GemEvolutionRes(object[] iObjs)
	{
		// The reply is attached with errorCode 0 regardless of the request, so the client always
		// sees success. iObjs[1] must be a NetWorkModule or the later cast throws.
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		GemEvolutionRes _gemEvolutionRes = new GemEvolutionRes();
		_rootPacket.GemEvolutionRes = _gemEvolutionRes;
		_gemEvolutionRes.errorCode = 0;

		// Yielding WaitForSeconds suspends the coroutine, so the reply is delivered
		// delaySecNetWork seconds later rather than inside the caller's frame.
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	/// <summary>
	/// 賣出寵物
	/// </summary>
	/// <returns>The get sell gem res.</returns>
	/// <param name="iObjs">0:Packet、1:NetWorkModule</param>
	private IEnumerator Get_SellGemRes(object[] iObjs)
	{
		// Same success-only pattern as the evolution reply, and nothing from the request is read.
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		SellGemRes _sellGemRes = new SellGemRes();
		_rootPacket.SellGemRes = _sellGemRes;
		_sellGemRes.errorCode = 0;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	/// <summary>
	/// 寶寶經驗升級 or 突破
	/// </summary>
	/// <returns>The get gem level up res.</returns>
	/// <param name="iObjs">0:Packet、1:NetWorkModule</param>
	private IEnumerator Get_GemLevelUpRes(object[] iObjs)
	{
		// Same pattern again: errorCode 0, then delay, then delivery, with no level or exp values
		// filled in.
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		GemLevelUpRes _gemLevelUpRes = new GemLevelUpRes();
		_rootPacket.GemLevelUpRes = _gemLevelUpRes;
		_gemLevelUpRes.errorCode = 0;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	/// <summary>
	/// 通知法陣寶寶等級
	/// </summary>
	/// <returns>The get gem plate level up res.</returns>
	/// <param name="iObjs">0:Packet、1:NetWorkModule</param>
	private IEnumerator Get_GemPlateLevelUpRes(object[] iObjs)
	{
		// Same pattern: only errorCode is set on the plate reply.
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		GemPlateLevelUpRes _gemPlateLevelUpRes = new GemPlateLevelUpRes();
		_rootPacket.GemPlateLevelUpRes = _gemPlateLevelUpRes;
		_gemPlateLevelUpRes.errorCode = 0;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	/// <summary>
	/// 取得開啟系統ID
	/// </summary>
	/// <returns>The get open system identifier res.</returns>
	/// <param name="iObjs">0:Packet、1:NetWorkModule</param>
	private IEnumerator Get_GetOpenSystemIDRes(object[] iObjs)
	{
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		GetOpenSystemIDRes _getOpenSystemIDRes = new GetOpenSystemIDRes();
		// The client is told these three system IDs are already open, and those whose level the player has reached.
		_getOpenSystemIDRes.SystemID.AddRange(new List<int>() { 9, 15, 42 });
		// The level gate keeps rows whose systemUnlockPlayerLv is above 0 and at most the player's
		// lv. For example, with lv 10, rows at 1 to 10 are appended after 9, 15 and 42, while rows
		// at 0 or 11 are not. Repeats are not removed.
		foreach (SystemIDData _system in Singleton<SettingsModule>.Ins.GetSettingsData<SystemIDData>())
			if (_system.systemUnlockPlayerLv > 0 && _system.systemUnlockPlayerLv <= Singleton<PlayerModule>.Ins.lv) _getOpenSystemIDRes.SystemID.Add(_system.systemID);
		_rootPacket.GetOpenSystemIDRes = _getOpenSystemIDRes;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	/// <summary>
	/// 解鎖系統ID
	/// </summary>
	/// <returns>The system open bc.</returns>
	/// <param name="iObjs">0:Packet、1:NetWorkModule、2:the level before、3:the level reached</param>
	private IEnumerator Get_SystemOpenBC(object[] iObjs)
	{
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		SystemOpenBC _getSystemOpenBC = new SystemOpenBC();
		// The systems whose level the player has just reached, as the open list at login picks them.
		foreach (SystemIDData _system in Singleton<SettingsModule>.Ins.GetSettingsData<SystemIDData>())
			if (_system.systemUnlockPlayerLv > (int)iObjs[2] && _system.systemUnlockPlayerLv <= (int)iObjs[3]) _getSystemOpenBC.SystemID.Add(_system.systemID);
		// The lower bound is exclusive and the upper is inclusive: before 4 and reached 6 pick
		// unlock levels 5 and 6. A level already covered by the open list is therefore not
		// broadcast again. With no match the coroutine ends here, so no packet field is set and
		// nothing is delivered. iObjs[2] and iObjs[3] must be boxed ints for the unboxing casts.
		if (_getSystemOpenBC.SystemID.Count == 0)
			yield break;
		_rootPacket.SystemOpenBC = _getSystemOpenBC;
		
		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	/// <summary>
	/// 取得指定活動時間
	/// </summary>
	/// <returns>The get_ get activity interval data res.</returns>
	/// <param name="iObjs">0:Packet、1:NetWorkModule</param>
	private IEnumerator Get_GetActivityIntervalDataRes(object[] iObjs)
	{
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

		// All eight times are built on today's local date from DateTime.Now, so the windows move
		// with each day. The trailing notes give the clock times, and the first start is 00:05.
		DateTime _startTime1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 5, 0);	//12:05
		DateTime _endTime1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 4, 59, 0);      //4:59
		DateTime _startTime2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 6, 0, 0);		//6:00
		DateTime _endTime2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 11, 59, 0);		//11:59
		DateTime _startTime3 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 12, 0, 0);		//12:00
		DateTime _endTime3 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 17, 59, 0);		//17:59
		DateTime _startTime4 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 18, 0, 0);     //18:00
		DateTime _endTime4 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 0);      //23:59

		GetActivityIntervalDataRes _getGetActivityIntervalDataRes = new GetActivityIntervalDataRes();
		// Each of the four groups gets one window: 00:05–04:59, 06:00–11:59, 12:00–17:59 and
		// 18:00–23:59, each converted by Utility.DateTimeToServerLong. The hour from 05:00 to
		// 05:59 falls in none of them.
		_getGetActivityIntervalDataRes.activityIntervalDataList.Add(new ActivityIntervalDataClass() { groupID = 501000001, startDateTime = Utility.DateTimeToServerLong(_startTime1), endDateTime = Utility.DateTimeToServerLong(_endTime1) });
		_getGetActivityIntervalDataRes.activityIntervalDataList.Add(new ActivityIntervalDataClass() { groupID = 501000002, startDateTime = Utility.DateTimeToServerLong(_startTime2), endDateTime = Utility.DateTimeToServerLong(_endTime2) });
		_getGetActivityIntervalDataRes.activityIntervalDataList.Add(new ActivityIntervalDataClass() { groupID = 501000003, startDateTime = Utility.DateTimeToServerLong(_startTime3), endDateTime = Utility.DateTimeToServerLong(_endTime3) });
		_getGetActivityIntervalDataRes.activityIntervalDataList.Add(new ActivityIntervalDataClass() { groupID = 501000004, startDateTime = Utility.DateTimeToServerLong(_startTime4), endDateTime = Utility.DateTimeToServerLong(_endTime4) });
		_rootPacket.GetActivityIntervalDataRes = _getGetActivityIntervalDataRes;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	/// <summary>
	/// 取得所有禮包清單
	/// </summary>
	/// <returns>The get gift list res.</returns>
	/// <param name="iObjs">0:Packet、1:NetWorkModule</param>
	private IEnumerator Get_GetGiftListRes(object[] iObjs)
	{
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		GetGiftListRes _getGiftListRes = new GetGiftListRes();
		_rootPacket.GetGiftListRes = _getGiftListRes;

		List<GiftInfoClass> _list_GiftInfoClz = new List<GiftInfoClass>();
		// The gift and type lists are read by the same index, so entry i of one pairs with entry i
		// of the other. The loop bound comes from the gift list, so the type list needs at least
		// as many entries; both hold 12.
		List<int> _giftIDList = new List<int>() {
			796000601,796000202,796000057,796000077,796000095,796000119,796000068,796000055,796000058,
			796000078,796000199,796000200
		};
		List<int> _typeIDList = new List<int>() {
			797010001,797000011,797000012,797000013,797000014,797000015,797000016,797000011,797000011,
			797000012,797010000,797010000
		};
		for(int i=0;i<_giftIDList.Count;i++)
		{
			// Times are read from the server clock on every pass. Each gift opens now and closes
			// one day and two hours later, from TimeSpan(1, 2, 0, 0).
			long _startTime = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime);
			long _endTime = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime + new TimeSpan(1, 2, 0, 0));
			// order runs from 1 to 12 in list position. identifier joins a fixed prefix to the
			// gift ID, giving for example pack.gift_796000601, and type carries the paired type ID
			// as text.
			GiftInfoClass _giftInfoClz = new GiftInfoClass 
			{
				giftID = _giftIDList[i],
				buyCount = 0,
				price = "1000",
				condition = "-1",
				startTime = _startTime,
				endTime = _endTime,
				price_nt = "1000",
				type = _typeIDList[i].ToString(),
				order = i + 1,
				name = "我是禮包名稱",
				explain = "我是禮包說明",
				banner = "Activity_Gift_03_Icon.png",
				buyLimit = 1,
				identifier = "pack.gift_" + _giftIDList[i]
			};
			// Every gift gets the same single goods entry: three amounts of item 200000050 (5000,
			// 10 and 30), each with itemSid -1.
			GetObjClass _getObjClz = new GetObjClass();
			_getObjClz.itemList.Add(new ItemClass() { itemID = 200000050, itemAmount = 5000, itemSid = -1 });
			_getObjClz.itemList.Add(new ItemClass() { itemID = 200000050, itemAmount = 10, itemSid = -1 });
			_getObjClz.itemList.Add(new ItemClass() { itemID = 200000050, itemAmount = 30, itemSid = -1 });
			_giftInfoClz.goodsList.Add(_getObjClz);
			_list_GiftInfoClz.Add(_giftInfoClz);
		}

		// AddRange appends the built gifts in loop order, so each gift's position in giftList
		// matches its order value minus one.
		_getGiftListRes.giftList.AddRange(_list_GiftInfoClz);

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		// The JSON is only written to the log. What the client receives is the root packet
		// delivered below.
		string _receiveStr = JsonConvert.SerializeObject(_getGiftListRes);
		Debug.Log("GetGiftListRes(VirtualServer) = " + _receiveStr);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

    /// <summary>
    /// 首儲彈跳視窗
    /// </summary>
    /// <param name="iObjs">I objects.</param>
    private IEnumerator Get_ReceiveFirstIAPGiftBC(object[] iObjs)
    {
        // The broadcast carries an empty ReceiveFirstIAPGiftBC, and nothing from the request is
        // read.
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ReceiveFirstIAPGiftBC m_ReceiveFirstIAPGiftBC = new ReceiveFirstIAPGiftBC();
        _rootPacket.ReceiveFirstIAPGiftBC = m_ReceiveFirstIAPGiftBC;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        string _receiveStr = JsonConvert.SerializeObject(m_ReceiveFirstIAPGiftBC);
        Debug.Log("GetFriendListRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }


    /// <summary>
    /// 購買禮包
    /// </summary>
    /// <param name="iObjs">I objects.</param>
    private IEnumerator Get_PurchaseGiftRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        PurchaseGiftRes _getPurchaseGiftRes = new PurchaseGiftRes();
        // iObjs[0] must be a PurchaseGiftPacket, since its billingData is read through a direct
        // cast. ReceiptErrorCode decides the error code, and the reward from SetGetObjItemData is
        // added only when that code is 0.
        _getPurchaseGiftRes.errorCode = ReceiptErrorCode(((PurchaseGiftPacket)iObjs[0]).billingData);
        if (_getPurchaseGiftRes.errorCode == 0)
            _getPurchaseGiftRes.gotList.Add(SetGetObjItemData());
        _rootPacket.PurchaseGiftRes = _getPurchaseGiftRes;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

	/// <summary>
	/// 取得指定系統住的推薦禮包清單
	/// </summary>
	/// <returns>The get home gift package res.</returns>
	/// <param name="iObjs">0:Packet、1:NetWorkModule</param>
	private IEnumerator Get_HomeGiftPackageRes(object[] iObjs)
	{
		// Two recommendation cards are returned, ordered by sid 1 and 2. Their giftPackageId
		// values, 796000601 and 796000202, are the first two IDs offered by Get_GetGiftListRes.
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		HomeGiftPackageRes _getHomeGiftPackageRes = new HomeGiftPackageRes();
		_getHomeGiftPackageRes.homeGiftPackageList.Add
			(
				new HomeGiftPackageClass() 
				{ 
					sid = 1, 									// 標題排序
					background = string.Empty, 					// 背景
					roleInfoId = 120000100, 					// 顯示女王立繪
					mainTitle = "我是主標題", 				    // 專屬推薦－主要標題
					secondTitle = "我是副標題", 				// 專屬推薦－副標題
					tipTitle = "我是小標題",					// 專屬推薦－小標題
                    giftPackageId = 796000601,                  // 對應爆價中禮包ID
                    npcTip = "你好,我在開發中",                // 對話框提示
					discountTip = "10%OFF"						// 金幣特賣
				}
			);

        _getHomeGiftPackageRes.homeGiftPackageList.Add
            (
                new HomeGiftPackageClass()
                {
                    sid = 2,                                    // 標題排序
                    background = string.Empty,                  // 背景
					roleInfoId = 120000901,                     // 顯示女王立繪
                    mainTitle = "我是主標題",                    // 專屬推薦－主要標題
                    secondTitle = "我是副標題",                  // 專屬推薦－副標題
                    tipTitle = "我是小標題",                     // 專屬推薦－小標題
                    giftPackageId = 796000202,                  // 對應爆價中禮包ID
                    npcTip = "你好,我在測試中",                  // 對話框提示
					discountTip = "30%OFF"						// 金幣特賣
                }
            );

		_rootPacket.HomeGiftPackageRes = _getHomeGiftPackageRes;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}

	#region 女王系統

	/// <summary>
	/// 召喚女王
	/// </summary>
	/// <param name="iObjs">I idevents.</param>
	private IEnumerator Get_SummonGoddessRes(object[] iObjs)
	{
		RootPacket _rootPacket = GetDefault_RootPacket (iObjs [0]);
		SummonGoddessRes _GetSummonGoddessRes = new SummonGoddessRes ();
		// actionType is read from the request held in the root packet. A value of 0 succeeds with
		// a sid from Random.Range(300, 500), which for ints yields 300 to 499. Any other value
		// gives sid -1 and errorCode 1.
		if (_rootPacket.SummonGoddessPacket.actionType == 0) 
        {
			_GetSummonGoddessRes.goddessSid = UnityEngine.Random.Range (300, 500);
			_GetSummonGoddessRes.errorCode = 0;
        }
		else 
		{
			_GetSummonGoddessRes.goddessSid = -1;
			_GetSummonGoddessRes.errorCode = 1;
		}
		_rootPacket.SummonGoddessRes = _GetSummonGoddessRes;
		string _receiveStr = JsonConvert.SerializeObject(_GetSummonGoddessRes);
		Debug.Log("_SummonGoddessRes(VirtualServer) = " + _receiveStr);
		// The goddess replies are handed to NetWorkModule at once, and the wait comes afterwards.
		// The delay therefore only holds back the end of the coroutine, not the delivery.
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket (_rootPacket);

		yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
	}

	/// <summary>
	/// 升級
	/// </summary>
	/// <param name="iObjs">I idevents.</param>
	private IEnumerator Get_UpGoddessExpRes(object[] iObjs)
	{
		RootPacket _rootPacket = GetDefault_RootPacket (iObjs [0]);
		UpGoddessExpRes _UpGoddessExpRes = new UpGoddessExpRes ();
		// actionType 0 is a single step: Random.Range(2, 4) gives 2 or 3 exp, added to
		// GoddessExpSum. For example, a sum of 40 plus 3 reports 43, and process holds that one
		// step. The level is copied unchanged from GoddessModule.
		if (_rootPacket.UpGoddessExpPacket.actionType == 0) 
		{
			_UpGoddessExpRes.errorCode = 0;
			_UpGoddessExpRes.goddessLV = Singleton< GoddessModule >.Ins.GoddessLV;

			int _exp = UnityEngine.Random.Range (2, 4);
			_UpGoddessExpRes.goddessExp = Singleton< GoddessModule >.Ins.GoddessExpSum + _exp;
			
			List<int> _list_process = new List<int>();
			_list_process.Add (_exp);
			_UpGoddessExpRes.process.AddRange (_list_process);

			// A gift is one goddess crystal (200000060) for each step of exp.
			_UpGoddessExpRes.costList.Add (StockAfter (200000060, -_list_process.Count));
		} 
		else 
		{
			_UpGoddessExpRes.errorCode = 1;
			_UpGoddessExpRes.goddessLV = Singleton< GoddessModule >.Ins.GoddessLV;

			// Any other actionType returns errorCode 1 but still fills a fixed 17-step process.
			// The steps sum to 51, so a sum of 40 reports 91, and StockAfter receives -17.
			int[] _value = {2,3,4,2,3,4,2,3,4,2,3,4,2,3,4,2,4};

			int _list_Exp = 0;
			for(int i = 0;i < _value.Length; i++)
			{
				_list_Exp += _value[i];
			}
			_UpGoddessExpRes.goddessExp = Singleton< GoddessModule >.Ins.GoddessExpSum + _list_Exp;
			_UpGoddessExpRes.process.AddRange (_value);
			_UpGoddessExpRes.costList.Add (StockAfter (200000060, -_value.Length));
		}
		_rootPacket.UpGoddessExpRes = _UpGoddessExpRes;
		string _receiveStr = JsonConvert.SerializeObject(_UpGoddessExpRes);
		Debug.Log("_UpGoddessExpRes(VirtualServer) = " + _receiveStr);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket (_rootPacket);

		yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
	}

	/// <summary>
	/// 代價升級
	/// </summary>
	/// <param name="iObjs">I idevents.</param>
	private IEnumerator Get_UpGoddessMoodRes(object[] iObjs)
	{
		RootPacket _rootPacket = GetDefault_RootPacket (iObjs [0]);
		UpGoddessMoodRes _UpGoddessMoodRes = new UpGoddessMoodRes ();
		_UpGoddessMoodRes.errorCode = 0;
		// The mood count is one above GoddessModule's current count, so 2 becomes 3. The cost is a
		// fixed 20 of item 200000001, the ID this file labels as diamonds, with no sid set.
		_UpGoddessMoodRes.moodBuffCount= Singleton< GoddessModule >.Ins.GoddessMoodBufCount + 1;
		_UpGoddessMoodRes.costList.Add (new GetObjClass());
		_UpGoddessMoodRes.costList[0].itemList.Add (new ItemClass (){ itemID = 200000001, itemAmount = 20});
		_rootPacket.UpGoddessMoodRes = _UpGoddessMoodRes;
		string _receiveStr = JsonConvert.SerializeObject(_UpGoddessMoodRes);
		Debug.Log("_UpGoddessMoodRes(VirtualServer) = " + _receiveStr);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket (_rootPacket);

		yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
	}

	/// <summary>
	/// 取得女王經驗
	/// </summary>
	/// <param name="iObjs">I idevents.</param>
	private IEnumerator Get_GetGoddessExpRes(object[] iObjs)
	{
		RootPacket _rootPacket = GetDefault_RootPacket (iObjs [0]);
		GetGoddessExpRes _GetGoddessExpRes = new GetGoddessExpRes ();
		// Reports level, exp sum and mood count straight from GoddessModule, so the reply mirrors
		// the client's own state and changes nothing.
		_GetGoddessExpRes.goddessLV=Singleton< GoddessModule >.Ins.GoddessLV;
		_GetGoddessExpRes.goddessExp = Singleton< GoddessModule >.Ins.GoddessExpSum;
		_GetGoddessExpRes.moodBuffCount = Singleton< GoddessModule >.Ins.GoddessMoodBufCount;
		_rootPacket.GetGoddessExpRes = _GetGoddessExpRes;
		string _receiveStr = JsonConvert.SerializeObject(_GetGoddessExpRes);
		Debug.Log("_GetGoddessExpRes(VirtualServer) = " + _receiveStr);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket (_rootPacket);

		yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
	}

	#endregion

	/// <summary>
    /// 許願池抽卡
    /// </summary>
    /// <param name="iObjs">I objects.</param>
    private IEnumerator Get_SyncGoddessWishRes(object[] iObjs)
    {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		SyncGoddessWishRes resPacket = new SyncGoddessWishRes();
		// count echoes the wishCount field, which in this file only Get_BuyGoddessWishRewardRes
		// raises. The pool ID is fixed at 1, and the pool closes ten minutes after the current
		// server time.
		resPacket.poolId = 1;
		resPacket.count = wishCount;
		resPacket.endTime = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime.AddMinutes(10));
		_rootPacket.SyncGoddessWishRes = resPacket;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// 購買許願池獎勵道具
    /// </summary>
    /// <returns>The get buy goddess wish reward res.</returns>
    /// <param name="iObjs">I objects.</param>
    private IEnumerator Get_BuyGoddessWishRewardRes(object[] iObjs)
    {
		// The counter rises as soon as the coroutine starts, before the reply is built. A sync
		// reply built afterwards therefore already reports the new count.
		wishCount++;

		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        BuyGoddessWishRewardRes resPacket = new BuyGoddessWishRewardRes();
        resPacket.errorCode = 0;
        // The reward is built before the cost, so the reward's two items take the next two sids
        // from m_itemSid and the cost item takes the one after them.
        resPacket.gotList.Add(SetGetObjItemData());
        resPacket.costList.Add(SetGetObjCostItemData());
		// This indexes the first item of the first reward, which SetGetObjItemData always fills
		// with the diamond entry: 750 + 19 diamonds more than the cost leaves, as the client takes
		// the cost first, e.g. 300 diamonds and a cost of 100 give 200 + 750 + 19 = 969.
		resPacket.gotList[0].itemList[0].itemAmount = resPacket.costList[0].itemList[0].itemAmount + 750 + 19;			// 鑽石獎勵
        _rootPacket.BuyGoddessWishRewardRes = resPacket;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

	/// <summary>
	/// 設定花費
	/// </summary>
	/// <returns>The get objector item data.</returns>
	private GetObjClass SetGetObjCostItemData()
	{
		// The amount is the player's current diamonds minus GetUsedItemCost(), so 300 and 100 give
		// 200. Get_BuyGoddessWishRewardRes reads this amount back to size its diamond reward, and
		// the item takes the next sid from m_itemSid.
		GetObjClass _getObjClz = new GetObjClass();
		// The wish's step price as its button shows it (the pool's StepTollSystemData row for this wish), in diamonds.
		_getObjClz.itemList.Add(new ItemClass() { itemSid = m_itemSid++, itemID = 200000001, itemAmount = Singleton<PlayerModule>.Ins.diamond.amount - Singleton<GoddessWishPoolModule>.Ins.GetUsedItemCost() });  // 鑽石
		return _getObjClz;
	}

	/// <summary>
	/// 少女成長率 - 取得未開啟的獎勵列表
	/// </summary>
	/// <returns>The get grown up res.</returns>
	/// <param name="iObjs">I objects.</param>
	private IEnumerator Get_GetGrownUpRes(object[] iObjs)
    {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetGrownUpRes resPacket = new GetGrownUpRes();
        // buyState 0 comes with a single unopened reward ID, 320000002, and nothing from the
        // request is read.
        resPacket.buyState = 0;
		resPacket.rewardIds.Add(320000002);
		_rootPacket.GetGrownUpRes = resPacket;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket (_rootPacket);
    }

	/// <summary>
	/// 少女成長率 - 領取獎勵
	/// </summary>
	/// <returns>The receive grown up rewards res.</returns>
	/// <param name="iObjs">I objects.</param>
	private IEnumerator Get_ReceiveGrownUpRewardsRes(object[] iObjs)
    {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ReceiveGrownUpRewardsRes resPacket = new ReceiveGrownUpRewardsRes();
        resPacket.errorCode = 0;
        // Reuses the shared reward builder, so the claim reports diamonds and vip exp each 750
        // above the player's current amounts.
        resPacket.gotList.Add(SetGetObjItemData());
		_rootPacket.ReceiveGrownUpRewardsRes = resPacket;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket (_rootPacket);
    }

	/// <summary>
	/// 少女成長率 - 購買特別方案
	/// </summary>
	/// <param name="iObjs">I objects.</param>
	private IEnumerator Get_BuyGrownUpProductRes(object[] iObjs)
    {
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        BuyGrownUpProductRes resPacket = new BuyGrownUpProductRes();
        resPacket.errorCode = 0;
        // Same reward builder as the claim reply, but the reward is placed in itemList rather than
        // gotList.
        resPacket.itemList.Add(SetGetObjItemData());
		_rootPacket.BuyGrownUpProductRes = resPacket;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket (_rootPacket);
    }

	/// <summary>
	/// 設定獎勵或禮物的Json
	/// </summary>
	/// <returns>The get objector item data.</returns>
	private GetObjClass SetGetObjItemData()
	{
		// Amounts are the current totals plus 750 rather than the gain itself: 300 diamonds give
		// 1050, and vip exp 20 gives 770. The wish-reward coroutine overwrites the diamond amount
		// by indexing itemList[0], so the diamond entry must stay first.
		GetObjClass _getObjClz = new GetObjClass();
        ItemClass _diamond = new ItemClass();
        ItemClass _vipExp = new ItemClass();
		// Each call takes fresh sids from the shared counter m_itemSid, so items built across
		// replies never share an sid; within one call the diamond gets a lower sid than the vip-exp entry.
		_diamond.itemSid = m_itemSid++;
		_diamond.itemID = 200000001;
        _diamond.itemAmount = Singleton<PlayerModule>.Ins.diamond.amount + 750;
        _vipExp.itemSid = m_itemSid++;
		_vipExp.itemID = 200000048;
        _vipExp.itemAmount = Singleton<PlayerModule>.Ins.vipExp.amount + 750;
		_getObjClz.itemList.Add(_diamond);
		_getObjClz.itemList.Add(_vipExp);

		return _getObjClz;
	}
	/// <summary>
	/// 要求檢查版號
	/// </summary>
	/// <returns>The get check version res.</returns>
	/// <param name="iObjs">0:Packet、1:NetWorkModule</param>
	private IEnumerator Get_CheckVersionRes(object[] iObjs)
	{
		RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
		CheckVersionRes _getCheckVersionRes = new CheckVersionRes();
		// The version is always 0, and nothing from the request is read.
		_getCheckVersionRes.version = 0;
		_rootPacket.CheckVersionRes = _getCheckVersionRes;

		yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
		NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
		_netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
	}
}
