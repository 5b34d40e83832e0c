/*
 * Keeps the client-side state for a boss-raid mode and fills it from server replies. Each Send_
 * method sends one request packet and, in its reply callback, copies fields into private members
 * that the UI reads through read-only properties. Send_GetYimoState builds the current boss and
 * its parts, and Send_YimoBattleRequest depends on that data to resolve the chosen part, build the
 * boss, the helper NPCs and the player team, and start the fight. The selected part lives in
 * mBattleNeedBossPartData from the request until the result is sent. isNeedUpdateStatePacket is
 * cleared when state is requested and set again when a battle request fails in a way that needs a
 * refresh.
 */
using com.teldatia.game.protobuf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class YimoBattleModule : DataModuleBase
{
    const bool useVirtualPacket = false;

    // 自己的 Boss詳細資料
    YimoBossMember mNowBossData = new YimoBossMember();
    /// <summary>
    /// Stays null until the first state reply with a boss arrives, so ChestData can return null
    /// before then.
    /// </summary>
    private List<YimoChestMember> mChestMember;
    // 戰鬥中需要的 Boss部位資料
    /// <summary>重要資料 確保出戰的Boss部位 這份資料在進入戰鬥中很重要</summary>
    YimoBossPartMember mBattleNeedBossPartData = new YimoBossPartMember();
    // 異魔的 開放時間定義
    YimoActivityMember mYimoActivityData = new YimoActivityMember();
    // 自己的 場上排名
    int mNowRank = -1;
    // 自己 今日獲得積分
    int mNowScore = -1;
    // 剩餘次數
    int mRemainCount = -1;
    // 付費購買前台次數
    int mBuyExtraCount = -1;
    // 下次購買次數需花費的鈔票
    Item mExtraCountItem;
    // 廣播字串
    List<string> mPopUpStrs = new List<string>();
    // 榜單
    List<YimoRankInfoMember> mYimoRankDatas = new List<YimoRankInfoMember>();
    // 我的現在排名
    YimoRankInfoMember mMyRankData = new YimoRankInfoMember();

    public List<YimoRankRewardData> YimoRankRewardDatas = new List<YimoRankRewardData>();
    /// <summary>
    /// Filled only by Send_GetYimoRankListPacket from the reply's rank end date; zero until then.
    /// </summary>
    long rankEndData;
    // 異魔開始時間
    /// <summary>異魔開始時間</summary>
    public long YimoStartDayTime { get; set; }
    // 異魔結束時間
    /// <summary>異魔結束時間</summary>
    public long YimoEndDayTime { get; set; }

    // Boss 等級
    private int mBossNowLv = 1;
    public int BossNowLv { get { return mBossNowLv; } }
    // Boss 狀態增益
    private int mBossNowRate = 1;
    public int BossNowRate { get { return mBossNowRate; } }

    // Boss 週活動增益 倍率
    private int mBossWeekRate = 1;

    // 要顯示的NPC強度資料
    public List<YimoNpcData> DisplayNpcData = new List<YimoNpcData>();

    public YimoBossMember NowBossData { get { return mNowBossData; } }
    public List<YimoChestMember> ChestData { get { return mChestMember; } }
    public YimoBossPartMember NowBossPartData { get { return mBattleNeedBossPartData; } }
    public YimoActivityMember YimoActivity { get { return mYimoActivityData; } }

    public int NowRank { get { return mNowRank; } }
    public int NowScore { get { return mNowScore; } }
    public int RemainCount { get { return mRemainCount; } }
    public int BuyExtraCount { get { return mBuyExtraCount; } }
    public Item ExtraCountItem { get { return mExtraCountItem; } }

    public List<string> PopUpStrs { get { return mPopUpStrs; } }

    public List<YimoRankInfoMember> YimoRankDatas { get { return mYimoRankDatas; } }
    public YimoRankInfoMember MyRankData { get { return mMyRankData; } }



    /// <summary>
    /// Starts true, is cleared as soon as Send_GetYimoState sends, and is set again by
    /// CloseEditTeamAndRefresh; nothing in this class reads it.
    /// </summary>
    public bool isNeedUpdateStatePacket = true;





    /// <summary>
    /// No-op: this module takes no module messages.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    /// <summary>
    /// No-op: the callback is never invoked here.
    /// </summary>
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }


    /// <summary>取得排行榜的結束時間</summary>
    public long RankEndDate
    {
        get{ return rankEndData; }
    }



    #region Set & Get WEB 假資料萌生區


    /// <summary>
    /// 測Tool 用的
    /// </summary>
    public void SetBossPartFromTool( YimoPartData iPart )
    {
        // Installs a fresh part member holding only the given PartData, so none of the other part
        // fields come from a server reply.
        mBattleNeedBossPartData = new YimoBossPartMember();
        mBattleNeedBossPartData.PartData = iPart;
    }

    /// <summary>
    /// 假資料 用Tool 設置的
    /// </summary>
    public void SetPopInfoFormTool()
    {
        // Replaces the broadcast list with 20 random test lines, each a random name from the array
        // and a random damage value from 1 to 999999.
        mPopUpStrs = new List<string>();
        string[] sss = { "Tester A" , "Tester B" , "測試員甲" , "測試員乙" , "Tester C" , "Tester D" , "測試員丙" , "測試員丁" };
        for ( int li = 0 ; li < 20 ; li++ )
        {
            int getrandom = UnityEngine.Random.Range( 0 , sss.Length );
            mPopUpStrs.Add( sss[getrandom] + "打了" + UnityEngine.Random.Range( 1 , 1000000 ).ToString() + "的傷害" );
        }
    }

    public void SetBossDataFormTool( YimoBossData iBossData )
    {
        mNowBossData = new YimoBossMember();
        mNowBossData.BossData = new YimoBossData();
        mNowBossData.BossData = iBossData;

        mNowBossData.BossPartData = new List<YimoBossPartMember>();
        // Takes every part row whose partGroup equals the boss row's group, so the part list comes
        // from settings and not from a server reply.
        var parts = Singleton<SettingsModule>.Ins.GetSettingsData<YimoPartData>().FindAll( x=> x.partGroup == iBossData.partGroup.partGroup );
        foreach ( var part in parts )
        {
            if ( part != null )
            {
                YimoBossPartMember newinfo = new YimoBossPartMember();
                newinfo.PartData = part;
                newinfo.PartClass = new YimoBossPartDataClass();
                // Each tool-made part starts at 10000, the same scale the state reply uses for HP
                // (a popup value is divided by 10000 to get a fraction).
                newinfo.DefYimoHpRate = 10000;
                mNowBossData.BossPartData.Add( newinfo );
            }
        }

    }

    public void SetNowPartData( int iPartID )
    {
        // Needs a boss from Send_GetYimoState or SetBossDataFormTool, and BossPartData must not be
        // null or Find throws.
        if ( mNowBossData == null )
        {
            Debug.LogError( "當前怪物資料錯誤 請找小明~!!" );
            return;
        }
        var part = mNowBossData.BossPartData.Find( x => x.PartData.partID == iPartID );
        // On a miss the error is logged and the previous selection stays in place.
        if ( part == null )
        {
            Debug.LogError( "當前部位資料錯誤 請找小明~!!" );
            return;
        }
        mBattleNeedBossPartData = part;
    }
    #endregion


    #region 取字string
    /// <summary>
    /// 取得現在的倒數時間字串
    /// </summary>
    public string GetNowCountDownTime()
    {
        // Reads the times through the singleton, so it reports the shared instance's schedule even
        // if called on another instance.
        var nowserver = Singleton<TimeModule>.Ins.ServerTime;
        var startday = Utility.ServerLongToDateTime( Singleton<YimoBattleModule>.Ins.YimoStartDayTime );
        // Before the start it counts down to the start; for example start 10:00 and now 09:30
        // gives 0:30:00.
        if( nowserver < startday )
        {
            return GetCountDownString( startday - nowserver );
        }

        var endday = Utility.ServerLongToDateTime( Singleton<YimoBattleModule>.Ins.YimoEndDayTime );
        // Inside the window it counts down to the end; start 10:00, end 22:00 and now 12:00 gives
        // 10:00:00.
        if ( nowserver < endday )
        {
            return GetCountDownString( endday - nowserver );
        }
        // After the end it counts down to the same start time one day later; with start 10:00 and
        // now 23:00 that is 11:00:00.
        return GetCountDownString( startday.AddDays( 1 ) - nowserver );
    }

    public string GetCountDownString( TimeSpan span )
    {
        // Hours come from the floor of TotalHours, so they go past 24; a span of 1 day 2 h 5 min 7
        // s gives 26, 5, 7.
        string result = string.Format( Singleton<SettingsModule>.Ins.GetGameText( eGameText.UIPhrase.Global.formt_countdown_time ) , Math.Floor( span.TotalHours ) , span.Minutes , span.Seconds );
        return result;
    }

    public string GetCountDownString_Format2( TimeSpan span )
    {
        // Days are the floored TotalDays and hours are the 0–23 component; 1 day 2 h 5 min 7 s
        // gives 1, 2, 5, 7.
        string result = string.Format( Singleton<SettingsModule>.Ins.GetGameText( eGameText.UIPhrase.Global.dayTime ) , Math.Floor( span.TotalDays ), span.Hours , span.Minutes , span.Seconds  );
        return result;
    }
    #endregion


    /// <summary>
    /// 異魔是否是開啟時間
    /// </summary>
    public bool IsOpenTime()
    {
        // Open means start <= now < end: a time equal to the end already counts as closed.
        var nowserver = Singleton<TimeModule>.Ins.ServerTime;
        var startday = Utility.ServerLongToDateTime( Singleton<YimoBattleModule>.Ins.YimoStartDayTime );
        if ( nowserver < startday ) return false;

        var endday = Utility.ServerLongToDateTime( Singleton<YimoBattleModule>.Ins.YimoEndDayTime );
        if ( nowserver < endday ) return true;

        return false;
    }

    /// <summary>
    /// 透過排名編號來取得資料 空的話則回null
    /// </summary>
    public YimoRankInfoMember GetRankInfoByNum( int iNum )
    {
        // iNum is a zero-based list index and must be non-negative, because a negative value
        // passes these checks and the indexer throws.
        if ( mYimoRankDatas == null ) return null;
        if ( iNum >= mYimoRankDatas.Count ) return null;
        return mYimoRankDatas[iNum];
    }


    #region 異魔Go裡的應用

    public void SetYimoGoBrokenPart( GameObject iGo , List<int> iLeastPartID )
    {
        if( iGo == null )
        {
            return;
        }

        var bossdata = Singleton<YimoBattleModule>.Ins.NowBossData;
        // Works on the singleton's current boss, so Send_GetYimoState or the tool setter must have
        // filled BossPartData first; iLeastPartID must not be null.
        for ( int i = 0; i < bossdata.BossPartData.Count; i++ )
        {
            // Parts without both an intact model name and a broken model name, where an empty
            // array or a first entry of "-1" counts as missing, are left untouched.
            if ( bossdata.BossPartData[i].PartData.partModelName.Length == 0 ||
                 bossdata.BossPartData[i].PartData.partModelName[0] == "-1" ||
                 bossdata.BossPartData[i].PartData.breakPartModelName.Length == 0 ||
                 bossdata.BossPartData[i].PartData.breakPartModelName[0] == "-1" )
            {
                continue;
            }
            var nogo = FindGoForYimo( iGo , bossdata.BossPartData[i].PartData.partModelName );
            var isgo = FindGoForYimo( iGo , bossdata.BossPartData[i].PartData.breakPartModelName );
            bool isleast = false;
            // isleast is true when the part ID is not in iLeastPartID; with a list of {1, 2}, part
            // 3 hides its intact models and shows its broken ones, while parts 1 and 2 do the
            // reverse.
            isleast = !iLeastPartID.Contains( bossdata.BossPartData[i].PartData.partID );
            foreach ( var hide in nogo )
            {
                // Lookups can return null slots, hence the null checks before SetActive.
                if ( hide != null )
                {
                    hide.SetActive( !isleast );
                }
            }

            foreach ( var show in isgo )
            {
                if ( show != null )
                {
                    show.SetActive( isleast );
                }
            }
        }
    }

    GameObject[] FindGoForYimo( GameObject iGo , string[] iNames )
    {
        // Each lookup gets its own empty Hashtable, so no results carry over between parts.
        Hashtable PartModelnameList = new Hashtable();
        var gos = Utility.GetGOs( PartModelnameList , iGo.transform , iNames );
        return gos;
    }
    #endregion



    #region 異魔服務器傳遞區

    #region 22101 GetYimoState 異魔首頁
    [ContextMenu( "22101 GetYimoState 異魔首頁" )]
    public void Send_GetYimoState( Action<bool> iCallBack )
    {
        // Cleared before the reply comes back, so it stays false even when the request fails.
        isNeedUpdateStatePacket = false;

        GetYimoState Packet = new GetYimoState();
        Singleton<NetWorkModule>.Ins.SendPacket( Packet, iRes =>
        {
            var result =  iRes.GetYimoStateRes;
            if( result == null )
            {
                Debug.LogError("網路回應錯誤請Server檢察~!!");
                if ( iCallBack != null )
                {
                    iCallBack( false );
                }
                return;
            }

            // A reply without boss data reports false and leaves all stored state unchanged.
            if ( result.bossData == null )
            {
                if ( iCallBack != null )
                {
                    iCallBack(false);
                }
                return;
            }

            mNowRank = result.nowRank;
            mNowScore = result.nowScore;
            mRemainCount = result.remainCount;
            mBuyExtraCount = result.buyExtraCount;
            mExtraCountItem = new Item(result.nextDiamondCost);
            mBossNowLv = result.bossData.bossLv;
            mBossWeekRate = result.bossData.bossRate;

            // 大家的Pop up句子
            string formt = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Yimo.popup_tip1_format);
            // Each entry is "name;value": value / 10000 * 100 gives a percentage, floored at 1.
            // For example 5000 gives 50, and 30 gives 0.3, which is raised to 1. A missing ';' or
            // a non-numeric value makes the indexing or int.Parse throw.
            foreach ( var str in result.popUpInfo )
            {
                var ssss = str.Split( ';' );
                int per = BattleFormula.FloatToInt( ( int.Parse( ssss[1] ) / 10000f ) * 100 );
                per = Mathf.Max( 1 , per );
                mPopUpStrs.Add( string.Format( formt , ssss[0] , per.ToString() ) );
            }

            // The boss is rebuilt from scratch, so parts from an earlier reply do not survive.
            mNowBossData = new YimoBossMember();
            mNowBossData.BossData = new YimoBossData();
            mNowBossData.BossData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<YimoBossData>( ExcelEnum.YimoBossData.bossID , result.bossData.bossID );

            mNowBossData.BossPartData = new List<YimoBossPartMember>();

            foreach( var data in result.bossData.bossPart )
            {
                if ( data != null )
                {
                    YimoBossPartMember newinfo = new YimoBossPartMember();
                    // The part row is looked up by the reply's part ID, and the reply's HP is
                    // stored both as the part's HP and as its default HP rate.
                    newinfo.PartData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<YimoPartData>( ExcelEnum.YimoPartData.partID , data.bossPartID );
                    newinfo.PartClass = new YimoBossPartDataClass();
                    newinfo.PartClass.bossPartID = data.bossPartID;
                    newinfo.PartClass.bossPartHp = data.bossPartHp;
                    newinfo.DefYimoHpRate = data.bossPartHp;
                    mNowBossData.BossPartData.Add( newinfo );
                }
            }

            mChestMember = new List<YimoChestMember>();
            foreach ( var data in result.rewardData )
            {
                if ( data != null )
                {
                    YimoChestMember newinfo = new YimoChestMember();
                    if (data != null)
                    {
                        newinfo.Reward = Singleton <SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<YimoDailyRewardData>(ExcelEnum.YimoDailyRewardData.dailyRewardID, data.rewardID);
                        // The server's integer state is cast directly to the chest enum, so the
                        // two numberings must match.
                        newinfo.Status = (YimoChestMember.eStatus)data.rewardState;
                    }
                    mChestMember.Add(newinfo);
                }
            }

            // The red dot is shown only when tries remain, the system is open and the current time
            // is inside the open window; in every other case it is removed.
            if ( mRemainCount > 0 && Singleton<SystemOpenModule>.Ins.IsSystemOpen( eSystemIDData.YimoBattle , false ) && IsOpenTime() )
            {
                Singleton<RedDotModule>.Ins.AddColiseumPageRedDot( eSystemIDData.YimoBattle );
            }
            else
            {
                Singleton<RedDotModule>.Ins.RemoveColiseumPageRedDot( eSystemIDData.YimoBattle );
            }

            if ( iCallBack != null )
            {
                iCallBack(true);
            }
        } );
    }

    #endregion

    #region 22103 BuyYimoCountPacket 加打
    [ContextMenu( "22103 BuyYimoCountPacket 加打" )]
    public void Send_BuyYimoCount( Action<bool> iCallBack )
    {
        BuyYimoCountPacket Packet = new BuyYimoCountPacket();
        Singleton<NetWorkModule>.Ins.SendPacket( Packet, iRes =>
        {
            var result = iRes.BuyYimoCountRes;
            // A null reply only logs and never calls back, so callers waiting on the callback get
            // nothing.
            if ( result == null )
            {
                Debug.LogError("網路回應錯誤請Server檢察~!!");
                return;
            }
            if ( result.errorCode == 0 )
            {
                mRemainCount = result.remainCount;
                mBuyExtraCount = result.nowBuyCount;
                mExtraCountItem = new Item(result.nextCost);
                // 扣鑽石
                Singleton<ItemModule>.Ins.SetItemAmmount( result.diamondCost );
                if ( iCallBack != null )
                {
                    iCallBack(true);
                }
            }
            else
            {
                Debug.LogError("錯誤代碼 : " + result.errorCode);
                string title = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_buy_failed);
                // -1 opens the diamond shop, -2 and -3 show dialogs, and any other nonzero code
                // only logs; every failure reports false.
                if ( result.errorCode == -1 )
                {
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                }
                else if ( result.errorCode == -2 )
                {
                    Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(
                        title,
                        Singleton<SettingsModule>.Ins.GetGameText( eGameText.DialogSentence.message_data_error ) , null );
                }
                else if ( result.errorCode == -3 )
                {
                    Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(
                        title,
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_vip_not_enough), null);
                }
                if ( iCallBack != null )
                {
                    iCallBack(false);
                }
            }
        } );
    }
    #endregion

    #region 22105 OpenYimoReward 開寶箱

    [ContextMenu( "22105 OpenYimoReward 開寶箱" )]
    public void Send_OpenYimoRewardPacket( int iNum ,Action<OpenYimoRewardRes> iCallBack )
    {
        OpenYimoRewardPacket Packet = new OpenYimoRewardPacket();
        // integralID carries the chest number the caller passes in.
        Packet.integralID = iNum;
        Singleton<NetWorkModule>.Ins.SendPacket( Packet, iRes =>
        {
            var result = iRes.OpenYimoRewardRes;

            if ( result == null )
            {
                Debug.LogError("網路回應錯誤請Server檢察~!!");
                return;
            }
            // Failures show a dialog, and unknown codes fall back to the date-error text; stored
            // chest state is not changed either way.
            if ( result.errorCode != 0 )
            {
                Debug.LogError("錯誤代碼 : " + result.errorCode);
                string title = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_box);

                if ( result.errorCode == -1 )
                {
                    Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(
                        title,
                        Singleton<SettingsModule>.Ins.GetGameText( eGameText.DialogSentence.msg_yimoReward_IDError ) , null );
                }
                else if ( result.errorCode == -2 )
                {
                    Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(
                        title,
                        Singleton<SettingsModule>.Ins.GetGameText( eGameText.DialogSentence.msg_yimoReward_IsOpen ) , null );
                }
                else if ( result.errorCode == -3 )
                {
                    Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(
                        title,
                        Singleton<SettingsModule>.Ins.GetGameText( eGameText.DialogSentence.msg_yimoReward_NotEnought ) , null );
                }
                else
                {
                    Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(
                        title,
                        Singleton<SettingsModule>.Ins.GetGameText( eGameText.DialogSentence.message_yimo_date_error ) , null );
                }

            }
            if ( iCallBack != null )
            {
                // The reply reaches the callback on success and on failure alike, so callers must
                // check errorCode themselves.
                iCallBack(result);
            }
        } );
    }

    #endregion

    #region 22107 YimoBattleRequest 開房
    [ContextMenu( "22107 YimoBattleRequest 開房" )]
    public void Send_YimoBattleRequest( int iPartID , Action iCallBack )
    {
        YimoBattleRequest Packet = new YimoBattleRequest();
        Packet.part = iPartID;
        // The level sent is whatever the last state reply set, 1 if none has arrived.
        Packet.bossLv = BossNowLv;
        Singleton<NetWorkModule>.Ins.SendPacket( Packet, iRes =>
        {
            var result = iRes.YimoBattleRequestRes;
            if ( result == null )
            {
                Debug.LogError("網路回應錯誤請Server檢察~!!");
                return;
            }

            if ( result.errorCode == 0 )
            {
                // 設定玩家要打哪個部位
                mBattleNeedBossPartData = new YimoBossPartMember();
                // If no boss has been loaded, nothing below runs and the callback is never called.
                if ( mNowBossData != null )
                {
                    // The part is taken from the loaded boss by ID; if it is missing, the method
                    // returns without starting a fight or calling back.
                    mBattleNeedBossPartData = mNowBossData.BossPartData.Find( x => x.PartData.partID == iPartID );
                    if ( mBattleNeedBossPartData == null )
                    {
                        Debug.LogError("找不到該部位資料請檢察~!! : " + iPartID );
                        return;
                    }
                    // The server's HP rate for this fight replaces the part's default rate before
                    // the battle starts.
                    NowBossPartData.DefYimoHpRate = result.hpRate;
                    var bossPartData = mBattleNeedBossPartData.PartData;

                    var npcDataList = Singleton<SettingsModule>.Ins.GetSettingsData<YimoNpcData>();
                    // All nine elite levels are 1 for both the boss and the NPCs.
                    var eliteLevel = new int[9];
                    for ( int nnn = 0 ; nnn < eliteLevel.Length ; nnn++ )
                    {
                        eliteLevel[nnn] = 1;
                    }
                    // The boss level adds the stored boss level to the part's base level; base 5
                    // with boss level 3 builds a level-8 elite.
                    var boss = RPSUtility.Convert.ToElite( bossPartData.boss_ID.roleMainID , bossPartData.boss_StarRank , bossPartData.boss_Lv + mBossNowLv , eliteLevel, new List<EnemyTypeData> { bossPartData.boss_EnemyType } );
                    // 製作部位NPC
                    var npcs = new List<RoleMain>();
                    // 換班時的提示圖片
                    Singleton<YimoBattleModule>.Ins.DisplayNpcData = new List<YimoNpcData>();
                    mBattleNeedBossPartData.PartData = bossPartData;
                    if ( bossPartData.needNPCID != null )
                    {
                        for ( int i = 0 ; i < bossPartData.needNPCID.Length ; i++ )
                        {
                            // Each required NPC number maps to the first YimoNpcData row with that
                            // display number; every lookup, null or not, is recorded for display.
                            var data = npcDataList.Find( x => x.displayNpcNum == bossPartData.needNPCID[i] );
                            Singleton<YimoBattleModule>.Ins.DisplayNpcData.Add( data );
                            // Only rows with a negative needNpcPos add fighters: each positive ID
                            // in needRealNpcID becomes a star-1, level-1 elite with no enemy
                            // types.
                            if ( data != null && data.needNpcPos < 0 )
                            {
                                for ( int j = 0 ; j < data.needRealNpcID.Length ; j++ )
                                {
                                    if ( data.needRealNpcID[j] > 0 )
                                    {
                                        // 真的會上場打架的Npc被找出來了
                                        npcs.Add( RPSUtility.Convert.ToElite( data.needRealNpcID[j] , 1 , 1 , eliteLevel ,new List<EnemyTypeData>() ) );
                                    }
                                }
                            }
                        }
                    }


                    var myTeam = new List<RoleMain>();
                    myTeam.AddRange( Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember() );
                    // Both sides are sorted into team positions before they are handed to the
                    // battle.
                    myTeam = Singleton<RoleMainModule>.Ins.GetSortPosForTeam( myTeam );
                    npcs = Singleton<RoleMainModule>.Ins.GetSortPosForTeam( npcs );

                    //-- 取得已爆炸過部位的IDs
                    var mYimoBrokenPartIDs = new List<int>();
                    // Collects the IDs of parts whose HP is above zero; this list goes to
                    // YiMoFight with the part being attacked.
                    foreach ( var part in NowBossData.BossPartData )
                    {
                        if ( part != null && part.PartClass.bossPartHp > 0 )
                        {
                            mYimoBrokenPartIDs.Add( part.PartData.partID );
                        }
                    }
                    // 隱藏CardAis 頭像
                    Singleton<UIViewRTCameraModule>.Ins.SetRootActive( false );
                    int DamageId = NowBossPartData.PartData.partID;
                    // The rate is set here, not from the state reply, so it reflects the part
                    // chosen for this fight.
                    mBossNowRate = NowBossPartData.PartData.lvPlus * mBossWeekRate;
                    // Closes whichever team-edit screen this build uses before the battle takes
                    // over.
                    if ( RPS_ProjectSettings.isVersion_OnlyCoBattle )
                    {
                        Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<System.Type>() { typeof(RoleGrowth_Team) });
                    }
                    else
                    {
                        Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<System.Type>() { typeof(Yimo_EditTeam_MainUI) });
                    }
                    Singleton<Battle>.Ins.YiMoFight( DamageId , result.fightToken , myTeam.ToArray() , new RoleMain[] { boss } , npcs.ToArray() , mYimoBrokenPartIDs,
                        ( uGi , iStatus , iType ) =>
                        {
                            // When the fight finishes, the home background scene is turned back on
                            // and the loading view is hidden.
                            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive( true );
                            Singleton<LoadingViewModule>.Ins.Loading( false );
                        } );
                    // The callback runs right after the fight is started, not when it ends.
                    if ( iCallBack != null )
                    {
                        iCallBack();
                    }

                }
            }
            else
            {
                // Every failure hides the loading view, and codes that are not listed here show no
                // dialog and skip the callback.
                Singleton<LoadingViewModule>.Ins.Loading( false );
                switch (result.errorCode)
                {
                    case -199:
                        // A full bag only shows a message; the team screen stays open and no
                        // refresh is flagged.
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog
                            (Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system)
                            , Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_item_bag_full)
                            , null);
                    break;

                    case -198:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog
                            (Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system)
                            , Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_equip_bag_full)
                            , null);
                        break;

                    case -6:
                        // For -6 to -1, pressing OK closes the team screen and flags that the
                        // state must be fetched again.
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog
                            (Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system)
                            , Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_yimo_part_broken)
                            , CloseEditTeamAndRefresh);
                        break;
                    case -5:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog
                            (Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system)
                            , Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.WorldBoss.WB_ActivityError)
                            , CloseEditTeamAndRefresh);
                        break;
                    case -4:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog
                            (Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system)
                            , Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.WorldBoss.help_error)
                            , CloseEditTeamAndRefresh);
                        break;
                    case -3:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog
                            (Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system)
                            , Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Experiment.BATTLENUMBER_INCLUDE)
                            , CloseEditTeamAndRefresh);
                        break;
                    case -2:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog
                            (Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system)
                            , Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error)
                            , CloseEditTeamAndRefresh);
                        break;
                    case -1:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog
                            (Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system)
                            , Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.times_not_enough)
                            , CloseEditTeamAndRefresh);
                        break;
                }
            }

        } );
    }
    /// <summary>
    /// Shared OK handler for battle-request errors: marks state as stale, then destroys the same
    /// team-edit screen the success path closes.
    /// </summary>
    private void CloseEditTeamAndRefresh()
    {
        isNeedUpdateStatePacket = true;
        if ( RPS_ProjectSettings.isVersion_OnlyCoBattle )
        {
            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<System.Type>() { typeof(RoleGrowth_Team) });
        }
        else
        {
            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<System.Type>() { typeof(Yimo_EditTeam_MainUI) });
        }
    }
    #endregion

    #region 22109 YimoBattleResult 戰鬥結束
    [ContextMenu( "22109 YimoBattleResult 戰鬥結束" )]
    public void Send_YimoBattleResult( int iBattleID , int iDmgHpRate , int iNowScore, Action<YimoBattleResultRes> iCallBack )
    {
        YimoBattleResult Packet = new YimoBattleResult();
        // The battle ID must be the fightToken the battle request returned, because it is sent as
        // the token.
        Packet.fightToken = iBattleID;
        Packet.dmgHpRate = iDmgHpRate;
        Packet.score = iNowScore;
        Singleton<NetWorkModule>.Ins.SendPacket( Packet, iRes =>
        {
            if ( iRes.YimoBattleResultRes == null )
            {
                Debug.LogError("網路回應錯誤請Server檢察~!!");
                return;
            }
            // Only the remaining tries are updated from the reply; score and rank wait for the
            // next state request.
            mRemainCount = iRes.YimoBattleResultRes.remainCount;
            if ( iCallBack != null )
            {
                iCallBack( iRes.YimoBattleResultRes );
            }
        } );
    }
    #endregion

    #region 22111 GetYimoActivityPacket 異魔活動
    [ContextMenu( "22111 GetYimoActivityPacket 異魔活動" )]
    public void Send_GetYimoActivityPacket( Action iCallBack )
    {
        GetYimoActivityPacket Packet = new GetYimoActivityPacket();
        Singleton<NetWorkModule>.Ins.SendPacket( Packet, iRes =>
        {
            var result = iRes.GetYimoActivityRes;
            if ( result == null )
            {
                Debug.LogError("網路回應錯誤請Server檢察~!!");
                return;
            }

            // Only the first activity in the reply is used; any later entries are ignored.
            if ( iRes.GetYimoActivityRes.worldBossActivityClass != null && iRes.GetYimoActivityRes.worldBossActivityClass.Count > 0  )
            {
                var info = iRes.GetYimoActivityRes.worldBossActivityClass[0];
                mYimoActivityData = new YimoActivityMember();
                mYimoActivityData.AttributeType = info.attributeType;
                mYimoActivityData.BannerStr = info.bannerUrl;
                mYimoActivityData.Element = info.element;
                mYimoActivityData.StartTime = info.startDate;
                mYimoActivityData.EndTime = info.endDate;
                mYimoActivityData.EnemyTypeID = info.specialEnemyType;
                mYimoActivityData.RestrainDesc = info.restrainDesc ;
                mYimoActivityData.RestrainRoleIDs = info.roleInfoIDs;
                mYimoActivityData.Sex = info.sex;
                // InitDate runs only after every field is copied, so it works on the complete
                // reply.
                mYimoActivityData.InitDate();

            }
            else
            {
                // 先做防呆 如果返回是空的
                mYimoActivityData = new YimoActivityMember();
            }

            if ( iCallBack != null )
            {
                iCallBack();
            }
            
        } );
    }

    #endregion

    #region 22113 GetYimoRankListPacket 獲得排行榜
    /// <summary>
    /// The values are sent to the server as the ranking type, so 0 and 1 must match the server's
    /// meaning.
    /// </summary>
    public enum eRankDate
    {
        LastWeek = 0, // 上週
        ThisWeek = 1 // 本週
    }
    [ContextMenu( "22113 GetYimoRankListPacket 獲得排行榜" )]
    public void Send_GetYimoRankListPacket( eRankDate iType, Action iCallBack )
    {
        YimoRankRewardDatas = new List<YimoRankRewardData>();
        // The reward table is reloaded from settings with rewardType 1, whichever week is
        // requested.
        YimoRankRewardDatas = Singleton<SettingsModule>.Ins.GetSettingsData<YimoRankRewardData>().FindAll( x => x.rewardType == 1 );
        GetYimoRankListPacket Packet = new GetYimoRankListPacket();
        // For an int-backed enum, GetHashCode returns the underlying value, so LastWeek sends 0
        // and ThisWeek sends 1.
        Packet.dataType = iType.GetHashCode();
        Singleton<NetWorkModule>.Ins.SendPacket( Packet, iRes =>
        {
            var result = iRes.GetYimoRankListRes;
            if ( result == null )
            {
                Debug.LogError("網路回應錯誤請Server檢察~!!");
                return;
            }

            mMyRankData = new YimoRankInfoMember();
            // The reply's own rank entry must be present, or these reads throw before the list is
            // rebuilt.
            mMyRankData.PlayerID = result.myRankList.playerID;
            mMyRankData.Ranking = result.myRankList.ranking;
            mMyRankData.Icon = result.myRankList.icon;
            mMyRankData.Name = result.myRankList.name;
            mMyRankData.Score = result.myRankList.integral;
            mMyRankData.BattlePower = result.myRankList.fighting;
            // 包對應機制
            mYimoRankDatas = new List<YimoRankInfoMember>();
            for ( int i = 0 ; i < result.rankList.Count ; i++ )
            {
                YimoRankInfoMember newinfo = new YimoRankInfoMember();
                // 設置玩家資料
                newinfo.PlayerID = result.rankList[i].playerID;
                newinfo.Ranking = result.rankList[i].ranking;
                newinfo.Icon = result.rankList[i].icon;
                newinfo.Name = result.rankList[i].name;
                newinfo.Score = result.rankList[i].integral;
                newinfo.BattlePower = result.rankList[i].fighting;

                mYimoRankDatas.Add( newinfo );
            }

            rankEndData = result.rank_endDate;
            if ( iCallBack != null )
            {
                iCallBack();
            }
        } );
    }
    #endregion

    #region 離開異魔衛星區
    public void Send_LeaveSystemPacket()
    {}
    #endregion

    #endregion

}
