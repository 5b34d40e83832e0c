/*
 * Builds fake server replies for fights, stage lists, stores, a click reward and teaching lessons.
 * Most coroutines build a RootPacket from iObjs[0], fill in one reply or broadcast, wait
 * TeldatiaDefineStatic.delaySecNetWork seconds and hand the packet to the NetWorkModule passed in
 * iObjs[1]. Item amounts are reported as the player's new held totals or remaining balances,
 * worked out from the local ItemModule inventory. Fields carry state between calls: the fight
 * request stores the section that the next result rewards, and the result moves story progress and
 * star records that the stage list reads back. The store replies keep serial and count counters,
 * and the teaching handlers keep the finished and skipped lessons and each active lesson's latest
 * step. A fight result that raises the player's level is followed by the energy refund and system
 * opening broadcasts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.teldatia.game.protobuf;

public partial class VirtualPacket : MonoBehaviour
{
    //===============================================================================
    //  ExtraRefreshLimitItem Offline Test
    //===============================================================================
    IEnumerator Get_ExtraRefreshLimitItemRes( object[] iObjs)
    {
        // GetDefault_RootPacket gets the first argument and gives back the RootPacket that carries
        // the reply. iObjs[1] is the NetWorkModule that receives it after the delay, the argument
        // layout most handlers below share.
        RootPacket _rootPacket = GetDefault_RootPacket( iObjs[0] );
        //---------
        ExtraRefreshLimitItemRes _extraRefreshLimitItemRes = new ExtraRefreshLimitItemRes();
        _extraRefreshLimitItemRes.errorCode = 0;
        // Every reply has error code 0 and an extra refresh count of 2; nothing from the request
        // is read.
        _extraRefreshLimitItemRes.extraRefreshCount = 2;
        //扣除體力
        _extraRefreshLimitItemRes.costList.Add( new GetObjClass() );
        // The cost is reported as the balance of item 200000001 left after 5 are taken, read from
        // the local inventory: holding 30 sends itemAmount 25.
        int _energyAmount = Singleton<ItemModule>.Ins.GetItem( 200000001 ).amount - 5;
        // costList[0] is the empty bundle added just above, and the single cost item goes into it.
        _extraRefreshLimitItemRes.costList[0].itemList.Add( new ItemClass() { itemID = 200000001, itemAmount = _energyAmount } );
        _rootPacket.ExtraRefreshLimitItemRes = _extraRefreshLimitItemRes;
        //---  In.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );
        // The NetWorkModule is cast only after the wait, then handed the finished packet through
        // its virtual receive entry.
        NetWorkModule _netWorkModule = ( NetWorkModule )iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    // The section whose fight the fake server let start last: a win brings its rewards.
    int m_fightingSectionID;
    // The player's progress: the last story section opened (its first win opens the next), and the stars each section won keeps.
    int m_lastSectionID = 102000001;
    /// <summary>
    /// Each entry is a three-slot list created on the section's first win; a section never won has
    /// no entry, and the stage list then sends three zeros for it.
    /// </summary>
    Dictionary<int, List<int>> m_sectionStars = new Dictionary<int, List<int>>();

    //===============================================================================
    //  FightingResponse Offline Test
    //===============================================================================
    IEnumerator Get_FightingResponseRes( object[] iObjs )
    {
        RootPacket _rootPacket = GetDefault_RootPacket( iObjs[0] );
        // Stored for the later fight result, whose own request is read only for win or loss and
        // stars, so the rewards and energy cost follow the section named here; before any fight
        // request the field holds the int default 0.
        m_fightingSectionID = _rootPacket.FightingRequestPacket.sectionID;
        //---------
        FightingResponseRes _fightingResponseRes = new FightingResponseRes();
        _fightingResponseRes.errorCode = 0;
        // The fight token is a fixed number, and nothing in this file reads it back.
        _fightingResponseRes.fightToken = 10053875;
        // Every fight gets the same three level-1, one-star roles with serials 12405 to 12407 and
        // roleCostumeID -1, whatever section was asked for.
        _fightingResponseRes.battleClass.Add( new RoleBattleOrDetailClass() { roleClassData = new RoleClass() { roleSid = 12405, roleID = 130000100, roleLV = 1, roleStar = 1, roleExp = 0, skillsLV = new SkillClass() { activeLV = 1, awakeningLV = 1, loopLV = 1, passive1LV = 1, passive2LV = 1 } }, roleCostumeID = -1 } );
        _fightingResponseRes.battleClass.Add( new RoleBattleOrDetailClass() { roleClassData = new RoleClass() { roleSid = 12406, roleID = 130000200, roleLV = 1, roleStar = 1, roleExp = 0, skillsLV = new SkillClass() { activeLV = 1, awakeningLV = 1, loopLV = 1, passive1LV = 1, passive2LV = 1 } }, roleCostumeID = -1 } );
        _fightingResponseRes.battleClass.Add( new RoleBattleOrDetailClass() { roleClassData = new RoleClass() { roleSid = 12407, roleID = 130000300, roleLV = 1, roleStar = 1, roleExp = 0, skillsLV = new SkillClass() { activeLV = 1, awakeningLV = 1, loopLV = 1, passive1LV = 1, passive2LV = 1 } }, roleCostumeID = -1 } );
        _rootPacket.FightingResponseRes = _fightingResponseRes;
        //---  In.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );
        NetWorkModule _netWorkModule = ( NetWorkModule )iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    //===============================================================================
    //  FightingResult Offline Test
    //===============================================================================
    IEnumerator Get_FightingResultRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket( iObjs[0] );
        //---------
        FightingResultRes _fightingResultRes = new FightingResultRes();
        _fightingResultRes.errorCode = 0;
        // A win brings the section's rewards, each item as its new held amount; a daily or activity section's are in its own table.
        SpecialSectionData _special = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID( m_fightingSectionID );
        // If neither the special lookup nor the story table knows the section, _section is null: a
        // win then brings no rewards, stars or progress, and no energy is taken.
        StageSectionData _section = _special != null ? new StageSectionData( _special, false ) : Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<StageSectionData>( ExcelEnum.StageSectionData.sectionID, m_fightingSectionID );
        // Level and experience are read before the win so the level after it can be compared; when
        // the reward has no experience item, _exp stays at the current amount and no level is
        // gained.
        int _lv = Singleton<PlayerModule>.Ins.lv;
        int _exp = Singleton<PlayerModule>.Ins.exp.amount;
        // Only winLose 1 counts as a win. Any other value skips rewards, stars and progress, but
        // the energy cost below is still charged for a known section.
        if( _rootPacket.FightingResultPacket.winLose == 1 && _section != null )
        {
            GetObjClass _reward = RPSUtility.Convert.ToGetObjClass( _section.rewardID );
            foreach( ItemClass _item in _reward.itemList )
                _item.itemAmount += Singleton<ItemModule>.Ins.GetItem( _item.itemID ).amount;
            _fightingResultRes.rewardList.Add( _reward );
            // Because the amounts were just raised to totals, the experience item found here
            // already holds the experience after the win, which the level check after the reply
            // uses.
            ItemClass _expItem = _reward.itemList.Find( _item => _item.itemID == Singleton<PlayerModule>.Ins.exp.itemID );
            if( _expItem != null ) _exp = _expItem.itemAmount;
            // The section keeps each star it was won with; the first win of the last section opens its next one, as the first
            // win of an activity section does (the daily sections are all open).
            List<int> _stars;
            // A section without a star record is being won for the first time; its record starts
            // as three zero counts.
            if( !m_sectionStars.TryGetValue( m_fightingSectionID, out _stars ) )
            {
                m_sectionStars[m_fightingSectionID] = _stars = new List<int> { 0, 0, 0 };
                // Only a special section that has a next one and whose area type is not Daily
                // opens that next section on its first win.
                if( _special != null && _special.next != null && _special.areaID.areaType != ( int )StageModule.eSpAreaType.Daily )
                    _fightingResultRes.newSections.Add( _special.next.sectionID );
            }
            // Stars are merged slot by slot, keeping the higher count and stopping at the shorter
            // list: stored {1,0,1} and sent {0,1,1} give {1,1,1}; counts past the third slot are
            // not kept.
            for( int i = 0; i < _stars.Count && i < _rootPacket.FightingResultPacket.starCount.Count; i++ )
                _stars[i] = Mathf.Max( _stars[i], _rootPacket.FightingResultPacket.starCount[i] );
            // _section is non-null inside this block. Only a win of the current last section moves
            // progress on, so replaying an earlier section opens nothing, and a last section with
            // no next one leaves progress where it is.
            if( m_fightingSectionID == m_lastSectionID && _section.next != null )
            {
                m_lastSectionID = _section.next.sectionID;
                _fightingResultRes.newSections.Add( m_lastSectionID );
            }
        }
        //扣除體力
        _fightingResultRes.costList.Add(new GetObjClass() );
        // As with the refresh cost, this is the remaining balance of item 200000002 after taking
        // the section's energy cost, read from the current local inventory.
        int _energyAmount = Singleton<ItemModule>.Ins.GetItem( 200000002 ).amount - ( _section != null ? _section.energyCost : 0 );
        // The charge sits outside the win block, so losing a known section costs the same energy;
        // for an unknown section nothing is taken and the unchanged balance is sent.
        _fightingResultRes.costList[0].itemList.Add(new ItemClass() { itemID = 200000002, itemAmount = _energyAmount } );
        _rootPacket.FightingResultRes = _fightingResultRes;
        //---  In.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );
        NetWorkModule _netWorkModule = ( NetWorkModule )iObjs[1];
        // The result goes out before the level check, so the level-up broadcasts, which each wait
        // their own delay, reach NetWorkModule after it.
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
        // A level the win's experience reaches returns energy and opens its systems: the notices follow the result.
        int _newLv = Singleton<PlayerModule>.Ins.LevelOfExp( _exp );
        if( _newLv > _lv )
        {
            // Both broadcasts get the format number first, then the NetWorkModule, the old level
            // and the new level, the layout Get_LvUpReturnEnergyBC reads as iObjs[2] and iObjs[3].
            StartCoroutine( Get_LvUpReturnEnergyBC( new object[] { ( int )ePacketFormat_RPS.Broadcast_LvUpReturnEnergyBC, _netWorkModule, _lv, _newLv } ) );
            StartCoroutine( Get_SystemOpenBC( new object[] { ( int )ePacketFormat_RPS.Broadcast_SystemOpenBC, _netWorkModule, _lv, _newLv } ) );
        }
    }

    /// <summary>
    /// 冒險團升級: the energy held, plus the refund of each level reached (PlayerLevelData energyFeedback), as the new held amount.
    /// </summary>
    /// <param name="iObjs">0:Packet、1:NetWorkModule、2:the level before、3:the level reached</param>
    IEnumerator Get_LvUpReturnEnergyBC( object[] iObjs )
    {
        // iObjs[0] here is the broadcast's format number, not a request packet, and it is passed
        // to GetDefault_RootPacket as it is.
        RootPacket _rootPacket = GetDefault_RootPacket( iObjs[0] );
        //---  In.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );
        // The energy balance is read only after the wait, so it is the amount held when the
        // broadcast is sent.
        Item _energy = Singleton<PlayerModule>.Ins.energy;
        int _energyAmount = _energy.amount;
        // Every table level above the old level, up to and including the new one, adds its refund:
        // going from 4 to 6 adds the energyFeedback of levels 5 and 6, and equal levels add
        // nothing.
        foreach( PlayerLevelData _level in Singleton<SettingsModule>.Ins.GetSettingsData<PlayerLevelData>() )
            if( _level.playerLV > ( int )iObjs[2] && _level.playerLV <= ( int )iObjs[3] ) _energyAmount += _level.energyFeedback;
        // beforeLevel is sent as text made from the old level, while afterLevel stays an int.
        _rootPacket.LvUpReturnEnergyBC = new LvUpReturnEnergyBC() { beforeLevel = iObjs[2].ToString(), afterLevel = ( int )iObjs[3], energy = new ItemClass() { itemID = _energy.itemID, itemAmount = _energyAmount } };
        NetWorkModule _netWorkModule = ( NetWorkModule )iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    //===============================================================================
    // 這邊是用來測試這個功能時產生的
    //===============================================================================
    List<GetObjClass> SetRewardList( int iTimes )
    {
        List<GetObjClass> _rewardList = new List<GetObjClass>();
        // Builds iTimes separate random bundles; a count of zero or less returns an empty list.
        while( _rewardList.Count < iTimes )
        {
            // The count is logged before each bundle is added, so the last line shows iTimes minus
            // one.
            Debug.Log( "------_rewardList.Count = (" + _rewardList.Count );
            _rewardList.Add( SetReward() );
        }

        return _rewardList;
    }

    GetObjClass SetReward()
    {
        SettingsModule _settingsModule = Singleton<SettingsModule>.Ins;

        // One bundle gets one equipment, two roles, one gem, one costume and two items, each drawn
        // at random from its settings table.
        GetObjClass _getObjClass = new GetObjClass();
        List<EquipClass>    _equipList   = _getObjClass.equipList;
        List<RoleClass>     _roleList    = _getObjClass.roleList;
        List<ItemClass>     _itemList    = _getObjClass.itemList;
        List<GemClass>      _gemList     = _getObjClass.gemList;
        List<CostumeClass>  _costumeList = _getObjClass.costumeList;


        EquipClass _equip = new EquipClass();
        RoleClass _role = new RoleClass();
        GemClass _gem = new GemClass();
        CostumeClass _costume = new CostumeClass();


        //=== EquipClass ===
        _equip = new EquipClass();
        EquipData[] _equipDataArray = _settingsModule.GetSettingsData<EquipData>().ToArray();
        // Random.Range with ints leaves out the upper bound, so any row can be drawn and the index
        // never runs past the end; the table must not be empty.
        _equip.equipID = _equipDataArray[ UnityEngine.Random.Range( 0, _equipDataArray.Length ) ].equipID;
        _equip.equipLV = 10;
        _equipList.Add( _equip );

        //=== RoleClass ===
        _role = new RoleClass();
        RoleMainData[] _roleDataArray = _settingsModule.GetSettingsData<RoleMainData>().ToArray();
        // The two roles are drawn independently, so both can get the same roleID; each gets the next serial after the
        // player's roles.
        int _roleSid = System.Linq.Enumerable.Max( Singleton<RoleMainModule>.Ins.GetAllRole(), r => r.serialID );
        // Enumerable.Max throws InvalidOperationException when the player has no roles, so at
        // least one must be loaded; with serials up to 500 the two new roles get 501 and 502.
        _role.roleSid = ++_roleSid;
        _role.roleID = _roleDataArray[ UnityEngine.Random.Range( 0, _roleDataArray.Length ) ].roleMainID;
        _role.roleLV = 20;
        _role.roleStar = 3;
        _role.roleExp = 0;
        _role.skillsLV = new SkillClass();
        _role.skillsLV.activeLV = 0;
        _role.skillsLV.awakeningLV = 0;
        _role.skillsLV.loopLV = 0;
        _role.skillsLV.passive1LV = 0;
        _role.skillsLV.passive2LV = 0;
        _roleList.Add( _role );

        //=== RoleClass ===
        _role = new RoleClass();
        _role.roleSid = ++_roleSid;
        _role.roleID = _roleDataArray[ UnityEngine.Random.Range( 0, _roleDataArray.Length ) ].roleMainID;
        _role.roleLV = 20;
        _role.roleStar = 3;
        _role.roleExp = 0;
        _role.skillsLV = new SkillClass();
        _role.skillsLV.activeLV = 0;
        _role.skillsLV.awakeningLV = 0;
        _role.skillsLV.loopLV = 0;
        _role.skillsLV.passive1LV = 0;
        _role.skillsLV.passive2LV = 0;
        _roleList.Add( _role );

        //=== GemClass ===
        _gem = new GemClass();
        GemTypeData[] _gemTypeData = _settingsModule.GetSettingsData<GemTypeData>().ToArray();
        _gem.gemID = _gemTypeData[ UnityEngine.Random.Range( 0, _gemTypeData.Length ) ].gemTypeID;
        // Every gem gets serial 1, so gems from several bundles share it.
        _gem.serialID = 1;
        _gemList.Add( _gem );

        //=== CostumeClass ===
        _costume = new CostumeClass();
        CostumesData[] _costumeDataArray = _settingsModule.GetSettingsData<CostumesData>().ToArray();
        _costume.costumeID = _costumeDataArray[ UnityEngine.Random.Range( 0, _costumeDataArray.Length ) ].costumesID;
        _costumeList.Add( _costume );

        //---
        ItemData[] _itemDataArray = Singleton<SettingsModule>.Ins.GetSettingsData<ItemData>().ToArray();
        ItemClass[] _itemClassArray = new ItemClass[2];
        for( int i = 0; i < _itemClassArray.Length; i++ )
        {
            // Draws start at index 10, so the first ten rows of the item table are never chosen,
            // and the two draws can pick the same item.
            int _itemID = _itemDataArray[ UnityEngine.Random.Range( 10, _itemDataArray.Length ) ].itemID;
            // The amount is the new total: what the player holds plus 0 to 99 more.
            _itemClassArray[ i ] = new ItemClass() { itemID = _itemID, itemAmount = Singleton<ItemModule>.Ins.GetItem( _itemID ).amount + UnityEngine.Random.Range( 0, 100 ) };
        }
        _itemList.AddRange( _itemClassArray );

        return _getObjClass;
    }

    //===============================================================================
    //  GetSectionLimitItemAmount Offline Test
    //===============================================================================
    IEnumerator Get_GetSectionLimitItemAmountRes( object[] iObjs )
    {
        RootPacket _rootPacket = GetDefault_RootPacket( iObjs[0] );
        //---------
        GetSectionLimitItemAmountRes _getSectionLimitItemAmountRes = new GetSectionLimitItemAmountRes();
        _getSectionLimitItemAmountRes.errorCode = 0;
        // Always reports a single section, 102000004, with amount 1; the request is not read.
        _getSectionLimitItemAmountRes.sectionLimitItemAmountClass.Add( new SectionLimitItemAmountClass() { sectionID = 102000004, amount = 1 } );
        _rootPacket.GetSectionLimitItemAmountRes = _getSectionLimitItemAmountRes;
        //---  In.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );
        NetWorkModule _netWorkModule = ( NetWorkModule )iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    //===============================================================================
    //  GetAllActivityStage Offline Test
    //===============================================================================
    IEnumerator Get_GetAllActivityStageRes( object[] iObjs )
    {
        RootPacket _rootPacket = GetDefault_RootPacket( iObjs[0] );
        //---------
        GetAllActivityStageRes _getAllActivityStageRes = new GetAllActivityStageRes();
        // One activity area whose end time is thirty days after the current local time, converted
        // by Utility.DateTimeToServerLong; both banner fields are empty strings.
        _getAllActivityStageRes.areaStateList.Add( new ActivityAreaStateClass() { areaID = 128000001, passedCount = 1, extraChallengeCoin = new ItemClass() { itemID =200000001, itemAmount = 300 }, banner = String.Empty, endTime = Utility.DateTimeToServerLong( DateTime.Now + new TimeSpan( 30, 0, 0, 0) ),bannerCenter = String.Empty, areaStars = 0, weeks = 7 } );
        // receiveStarReward gets three zero entries, the same on every reply.
        _getAllActivityStageRes.areaStateList[0].receiveStarReward.Add( 0 );
        _getAllActivityStageRes.areaStateList[0].receiveStarReward.Add( 0 );
        _getAllActivityStageRes.areaStateList[0].receiveStarReward.Add( 0 );
        _rootPacket.GetAllActivityStageRes = _getAllActivityStageRes;
        //---  In.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    //===============================================================================
    //  GetAllStageByDifficultyRes Offline Test
    //===============================================================================
    IEnumerator Get_GetAllStageByDifficultyRes( object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket( iObjs[0] );
        //---------
        GetAllStageByDifficultyRes _res = new GetAllStageByDifficultyRes();

        // The story sections from the first to the player's last one: those before it finished with the stars they
        // keep, the last one open with three zero star counts.
        StageSectionData _section = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<StageSectionData>( ExcelEnum.StageSectionData.sectionID, 102000001 );
        // Walks the story chain through next from its first section and stops right after
        // m_lastSectionID: with the last section third in the chain, two entries get sectionState
        // 2 and the third gets 0; if the chain ends first, every listed section is 2.
        while( _section != null )
        {
            bool _won = _section.sectionID != m_lastSectionID;
            // Apart from state and stars, every entry has the same fields: limit item count 0, a
            // refresh costing 30 of item 200000001, and fixed -2 or -1 values elsewhere.
            SectionStateClass _clz = new SectionStateClass()
            {
                sectionID = _section.sectionID, sectionState = _won ? 2 : 0, limitItemCount = 0, mapBonusState = -2, colorEgg = -2,
                extraRefreshCoin = new ItemClass() { itemSid = -1, itemID = 200000001, itemAmount = 30 },
                extraRefreshCount = 0, weekDay = -1
            };
            List<int> _stars;
            // A section with a star record sends its kept counts, copied in by AddRange; any other
            // sends three zeros.
            _clz.starCount.AddRange( m_sectionStars.TryGetValue( _section.sectionID, out _stars ) ? _stars : new List<int> { 0, 0, 0 } );
            _res.sectionStateList.Add( _clz );
            // Setting null after the last section ends the walk even when that section has a next
            // one.
            _section = _won ? _section.next : null;
        }

        _rootPacket.GetAllStageByDifficultyRes = _res;
        //---  In.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );
        NetWorkModule _netWorkModule = ( NetWorkModule )iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }


    IEnumerator Get_GetStoreListRes( object[] iObjs )
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        //---------
        GetStoreListRes _getStoreListRes = new GetStoreListRes();
        _getStoreListRes.errorCode = 0;
        // The store list is fixed: eight products of item 200000050 priced in item 200000001,
        // where the last three repeat the first three's terms under new product IDs.
        _getStoreListRes.productList.Add( new ProductClass() { productSID = 399000001, itemID = 200000050, itemSet = 100, nowBuyCount = 0, maxBuyCount = 5, currencyType = 200000001, price = 0, condition = "-1", shelfType = 1, productPromo = "-1" } );
        _getStoreListRes.productList.Add( new ProductClass() { productSID = 399000002, itemID = 200000050, itemSet = 2, nowBuyCount = 0, maxBuyCount = 5, currencyType = 200000001, price = 500, condition = "subLv.745000004", shelfType = 0, productPromo = "-1" } );
        _getStoreListRes.productList.Add( new ProductClass() { productSID = 399000003, itemID = 200000050, itemSet = 1, nowBuyCount = 3, maxBuyCount = -1, currencyType = 200000001, price = 800, condition = "-1", shelfType = 0, productPromo = "-1" } );
        _getStoreListRes.productList.Add( new ProductClass() { productSID = 399000004, itemID = 200000050, itemSet = 2, nowBuyCount = 0, maxBuyCount = 5, currencyType = 200000001, price = 400, condition = "subLv.745000005", shelfType = 0, productPromo = "-1" } );
        _getStoreListRes.productList.Add( new ProductClass() { productSID = 399000005, itemID = 200000050, itemSet = 1, nowBuyCount = 0, maxBuyCount = -1, currencyType = 200000001, price = 700, condition = "-1", shelfType = 0, productPromo = "-1" } );
        _getStoreListRes.productList.Add( new ProductClass() { productSID = 399000006, itemID = 200000050, itemSet = 100, nowBuyCount = 0, maxBuyCount = 5, currencyType = 200000001, price = 0, condition = "-1", shelfType = 1, productPromo = "-1" } );
        _getStoreListRes.productList.Add( new ProductClass() { productSID = 399000007, itemID = 200000050, itemSet = 2, nowBuyCount = 0, maxBuyCount = 5, currencyType = 200000001, price = 500, condition = "subLv.745000004", shelfType = 0, productPromo = "-1" } );
        _getStoreListRes.productList.Add( new ProductClass() { productSID = 399000008, itemID = 200000050, itemSet = 1, nowBuyCount = 3, maxBuyCount = -1, currencyType = 200000001, price = 800, condition = "-1", shelfType = 0, productPromo = "-1" } );
        // resetCount is always 0 here, unlike the reset reply, which reports its session counter.
        _getStoreListRes.resetCount = 0;
        _rootPacket.GetStoreListRes = _getStoreListRes;
        //---  In.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    IEnumerator Get_BuyProductRes( object[] iObjs )
    {
        // iObjs[0] goes to GetDefault_RootPacket here and is also read below as the
        // BuyProductPacket itself.
        RootPacket _rootPacket = GetDefault_RootPacket( iObjs[0] );
        //---------
        BuyProductRes _buyProductRes = new BuyProductRes();
        List<GetObjClass> _getObjClassList = new List<GetObjClass>();
        GetObjClass       _getObjClass     = new GetObjClass();
        List<ItemClass> _itemList        = new List<ItemClass>();
        // The a counter is shared with the store reset reply. The itemSid keeps rising across both
        // kinds of call.
        // The product bought, as the store list the player was shown names it.
        Store _product = Singleton<StoreModule>.Ins.GetStoreTypeProductList( Singleton<StoreModule>.Ins.IsStoreID )
            .Find( _iStore => _iStore.productSID == ( ( BuyProductPacket )iObjs[0] ).productSID );
        // The product must be in the list StoreModule holds for its current store, since List.Find
        // gives null otherwise. The reward is the new total: holding 10 with an itemSet of 2 sends
        // 12, and itemSid takes the counter's value before it is raised.
        ItemClass       _item            = new ItemClass() { itemSid = m_itemSid++, itemID = _product.itemID, itemAmount = Singleton<ItemModule>.Ins.GetItem( _product.itemID ).amount + _product.itemSet };
        _itemList.Add( _item );
        _getObjClass.itemList.AddRange( _itemList );
        _getObjClassList.Add( _getObjClass );

        // Refused when the player holds less of the product's currency than its price.
        _buyProductRes.errorCode = Singleton<ItemModule>.Ins.GetItem( _product.currencyType ).amount < _product.price ? -3 : 0;
        // The reward and the cost are filled in even when the error code is -3, and nowBuyCount is
        // the product's count plus one either way.
        _buyProductRes.nowBuyCount = _product.nowBuyCount + 1;
        _buyProductRes.itemList.AddRange( _getObjClassList );
        _buyProductRes.costList.Add( new GetObjClass() );
        // The cost line reports the balance of the product's currency left after its price, in the
        // same remaining-amount style as the other cost entries.
        int _moneyAmount = Singleton<ItemModule>.Ins.GetItem( _product.currencyType ).amount - _product.price;
        // A product costing 500, with 1000 of its currency held, reports 500 left; a price of 0
        // reports the balance unchanged.
        _buyProductRes.costList[0].itemList.Add( new ItemClass() { itemID = _product.currencyType, itemAmount = _moneyAmount } );

        _rootPacket.BuyProductRes = _buyProductRes;
        //---  In.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );
        NetWorkModule _netWorkModule = ( NetWorkModule )iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    IEnumerator Get_StoreResetRes( object[] iObjs )
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        //---------
        StoreResetRes _getStoreResetRes = new StoreResetRes();
        List<GetObjClass> _getObjClassList = new List<GetObjClass>();
        GetObjClass       _getObjClass     = new GetObjClass();
        List<ItemClass> _itemList        = new List<ItemClass>();
        // This uses the same m_itemSid counter as the buy reply, so the sids of both kinds of
        // reward never repeat within a session.
        ItemClass       _item            = new ItemClass() { itemSid = m_itemSid++, itemID = 200000050, itemAmount = Singleton<ItemModule>.Ins.GetItem( 200000050 ).amount + 3 };
        // The reset always grants 3 of item 200000050, sent as the held amount plus 3.
        _itemList.Add( _item );
        _getObjClass.itemList.AddRange( _itemList );
        _getObjClassList.Add( _getObjClass );

        _getStoreResetRes.errorCode = 0;
        _getStoreResetRes.itemList.AddRange( _getObjClassList );
        // The cost bundle reports the balance left after the refresh cost the store shows.
        int _storeID = ( ( StoreResetPacket )iObjs[0] ).storeType;
        // The cost item and the cost both come from StoreModule for the store type the request
        // names, with iObjs[0] read as a StoreResetPacket.
        int _costItemID = Singleton<StoreModule>.Ins.GetResetItemID( _storeID );
        _getStoreResetRes.costList.Add( new GetObjClass() );
        // GetResetCost returns text that int.Parse turns into the amount taken; text that is not a
        // whole number makes int.Parse throw FormatException before any reply is sent.
        _getStoreResetRes.costList[0].itemList.Add( new ItemClass() { itemID = _costItemID, itemAmount = Singleton<ItemModule>.Ins.GetItem( _costItemID ).amount - int.Parse( Singleton<StoreModule>.Ins.GetResetCost( _storeID ) ) } );
        // After a reset the store lists five fixed products with IDs 6 to 10, whichever store was
        // reset.
        _getStoreResetRes.productList.Add( new ProductClass() { productSID = 6, itemID = 200000050, itemSet = 100, nowBuyCount = 0, maxBuyCount = 5, currencyType = 200000001, price = 0, condition = "-1", shelfType = 1, productPromo = "-1" } );
        _getStoreResetRes.productList.Add( new ProductClass() { productSID = 7, itemID = 200000050, itemSet = 2, nowBuyCount = 0, maxBuyCount = 5, currencyType = 200000001, price = 500, condition = "vipLv.5", shelfType = 0, productPromo = "推薦" } );
        _getStoreResetRes.productList.Add( new ProductClass() { productSID = 8, itemID = 200000050, itemSet = 1, nowBuyCount = 0, maxBuyCount = 5, currencyType = 200000001, price = 800, condition = "playerLv.6", shelfType = 0, productPromo = "-1" } );
        _getStoreResetRes.productList.Add( new ProductClass() { productSID = 9, itemID = 200000050, itemSet = 2, nowBuyCount = 0, maxBuyCount = 5, currencyType = 200000001, price = 400, condition = "vipLv.15", shelfType = 0, productPromo = "推薦" } );
        _getStoreResetRes.productList.Add( new ProductClass() { productSID = 10, itemID = 200000050, itemSet = 1, nowBuyCount = 0, maxBuyCount = 5, currencyType = 200000001, price = 700, condition = "rankExp.10", shelfType = 0, productPromo = "-1" } );
        // m_storeResetCount counts resets within this session. The first reset reply reports the
        // value before the increment.
        _getStoreResetRes.resetCount = m_storeResetCount++;

        _rootPacket.StoreResetRes = _getStoreResetRes;
        //---  In.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );
        NetWorkModule _netWorkModule = ( NetWorkModule )iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    IEnumerator Get_GetCFRewardRes( object[] iObjs )
    {
        RootPacket _rootPacket = GetDefault_RootPacket( iObjs[ 0 ] );
        //---------
        List<GetObjClass> _getObjClassList = new List<GetObjClass>();
        GetObjClass       _getObjClass     = new GetObjClass();
        List<ItemClass>   _itemList        = new List<ItemClass>();
        // m_cfRewardItemSid numbers the reward items and m_cfRewardClickCount counts the clicks.
        // The two counters advance independently.
        ItemClass         _item            = new ItemClass() { itemSid = m_cfRewardItemSid++, itemID = 200000050, itemAmount = Singleton<ItemModule>.Ins.GetItem( 200000050 ).amount + 100 };
        _itemList.Add( _item );
        _getObjClass.itemList.AddRange( _itemList );
        _getObjClassList.Add( _getObjClass );

        GetCFRewardRes _getCFRewardRes = new GetCFRewardRes();
        _getCFRewardRes.itemList.AddRange( _getObjClassList );
        // nowClickCount reports the counter's value before this claim raises it.
        _getCFRewardRes.nowClickCount = m_cfRewardClickCount++;

        _rootPacket.GetCFRewardRes = _getCFRewardRes;
        //---  In.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );
        NetWorkModule _netWorkModule = ( NetWorkModule )iObjs[ 1 ];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    IEnumerator Get_StoreNewProductBC( object[] iObjs )
    {
        RootPacket _rootPacket = GetDefault_RootPacket( iObjs[0] );
        //---------
        StoreNewProductBC _getStoreNewProductBC = new StoreNewProductBC();
        // The broadcast always names store 398000001, and the request's content is not read.
        _getStoreNewProductBC.storeID = 398000001;
        _rootPacket.StoreNewProductBC = _getStoreNewProductBC;
        //---  In.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );
        NetWorkModule _netWorkModule = ( NetWorkModule )iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    IEnumerator Get_GetStoreTypeListRes( object[] iObjs )
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        //---------
        GetStoreTypeListRes _getGetStoreTypeListRes = new GetStoreTypeListRes();

        List<StoreSettingsData> _list = Singleton<SettingsModule>.Ins.GetSettingsData<StoreSettingsData>();
        // The store type list is every storeID in the StoreSettingsData table, in table order; an
        // empty table sends an empty list.
        for( int i = 0; i < _list.Count; i++ )
        {
            _getGetStoreTypeListRes.typeIDList.Add( _list[i].storeID );
        }

        _rootPacket.GetStoreTypeListRes = _getGetStoreTypeListRes;

        //---  In.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }


    //===============================================================================
    //===============================================================================
    IEnumerator Get_0(object[] iObjs)
    {
        //---  In.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }

    //===============================================================================
    /// 教學測試
    //===============================================================================
    //===============================================================================
    // The teaching record this fake server keeps: the lessons finished and skipped, and each lesson's latest step (its
    // action ID by lesson ID), from the completion and skip requests and the steps that requests carry.
    TeachingRecordRes m_teachingRecord = new TeachingRecordRes();
    Dictionary<int, int> m_teachingSteps = new Dictionary<int, int>();

    // The step a request carries (NetWorkModule hands it over with the request) is kept and goes back on its reply.
    public RootPacket TeachingInfo = new RootPacket();

    /// <summary>
    /// Keeps only the latest step of a lesson: a later step for the same lesson overwrites the
    /// earlier one, and completing or skipping the lesson removes the entry.
    /// </summary>
    void KeepTeachingStep(int iTeachingCheckID, int iTeachingActionID)
    {
        m_teachingSteps[iTeachingCheckID] = iTeachingActionID;
    }

    IEnumerator Get_TeachingRecordRes( object[] iObjs )
    {
        RootPacket _rootPacket = GetDefault_RootPacket( iObjs[0] );
        //---------
        TeachingRecordRes _getTeachingRecordRes = new TeachingRecordRes();
        // AddRange copies the IDs into the reply's own lists, so later completions or skips do not
        // change a reply already built.
        _getTeachingRecordRes.finishTriggerTeachingCheckIDList.AddRange( m_teachingRecord.finishTriggerTeachingCheckIDList );
        _getTeachingRecordRes.SkipTriggerTeachingCheckIDList_byPlayer.AddRange( m_teachingRecord.SkipTriggerTeachingCheckIDList_byPlayer );
        // Only the action IDs are sent, without the lessons they belong to, and a Dictionary does
        // not promise the order of its values.
        _getTeachingRecordRes.currentTeachingActionIDList.AddRange( m_teachingSteps.Values );
        _rootPacket.TeachingRecordRes = _getTeachingRecordRes;
        //---  In.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );
        NetWorkModule _netWorkModule = ( NetWorkModule )iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    //===============================================================================
    IEnumerator Get_TeachingPreGetObjPacketRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        //---------
        TeachingPreGetObjPacketRes _getTeachingPreGetObjPacketRes = new TeachingPreGetObjPacketRes();
        // The step the request carries is kept before the reply is built, so the next record reply
        // lists it as the lesson's current step.
        KeepTeachingStep( _rootPacket.TeachingPreGetObjPacket.teachingCheckID, _rootPacket.TeachingPreGetObjPacket.teachingActionID );

        _getTeachingPreGetObjPacketRes.errorCode = 0;
        // The granted bundle comes from SetGetObjData, whatever lesson or step was sent.
        _getTeachingPreGetObjPacketRes.getItemList.Add( SetGetObjData() );

        _rootPacket.TeachingPreGetObjPacketRes = _getTeachingPreGetObjPacketRes;
        //---  In.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    //===============================================================================
    IEnumerator Get_TeachingRecordRess(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        //---------
        TeachingRecordRes _getTeachingRecordRes = new TeachingRecordRes();

        // This handler sends an empty record; the lessons and steps kept in m_teachingRecord and
        // m_teachingSteps go out only through Get_TeachingRecordRes.
        _rootPacket.TeachingRecordRes = _getTeachingRecordRes;
        //---  In.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    //===============================================================================
    IEnumerator Get_TriggerTeachingCheckIDCompleteRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        //---------
        TriggerTeachingCheckIDCompleteRes _getTriggerTeachingCheckIDCompleteRes = new TriggerTeachingCheckIDCompleteRes();
        int _finished = _rootPacket.TriggerTeachingCheckIDCompletePacket.finishTriggerTeachingCheckID;
        // Completing adds the lesson to the finished list, takes it off the skipped list and drops
        // its step. List.Add does not check for repeats, so completing twice lists the lesson
        // twice, and List.Remove takes off only the first skipped entry.
        m_teachingRecord.finishTriggerTeachingCheckIDList.Add( _finished );
        m_teachingRecord.SkipTriggerTeachingCheckIDList_byPlayer.Remove( _finished );
        m_teachingSteps.Remove( _finished );
       
        _getTriggerTeachingCheckIDCompleteRes.errorCode = 0;
       
        _rootPacket.TriggerTeachingCheckIDCompleteRes = _getTriggerTeachingCheckIDCompleteRes;
        //---  In.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    //===============================================================================
    IEnumerator Get_TriggerTeachingCheckIDSkipRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        //---------
        TriggerTeachingCheckIDSkipRes _getTriggerTeachingCheckIDSkipRes = new TriggerTeachingCheckIDSkipRes();
        int _skipped = _rootPacket.TriggerTeachingCheckIDSkipPacket.finishTriggerTeachingCheckID;
        // Skipping leaves the finished list as it is, so a lesson finished earlier can appear in
        // both lists, and a repeated skip is added again.
        m_teachingRecord.SkipTriggerTeachingCheckIDList_byPlayer.Add( _skipped );
        // A skipped lesson is no longer under way.
        m_teachingSteps.Remove( _skipped );

        _getTriggerTeachingCheckIDSkipRes.errorCode = 0;

        _rootPacket.TriggerTeachingCheckIDSkipRes = _getTriggerTeachingCheckIDSkipRes;
        //---  In.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }


    //===============================================================================
    // Set Util
    //===============================================================================
    GetObjClass SetGetObjRoleData()
    {
        GetObjClass _getObjClass = new GetObjClass();
        List<RoleClass> _roleList = _getObjClass.roleList;

        RoleClass _role = new RoleClass();
        // The role gets fixed skill levels: active 5, loop 4, first passive 3, second passive 1
        // and awakening 1.
        SkillClass _skill = new SkillClass() { activeLV = 5, loopLV = 4, passive1LV = 3, passive2LV = 1, awakeningLV = 1 };
        _role.roleSid = 1222323;
        _role.roleID = 130000901;
        // Star, level and experience are raised from what a new RoleClass holds: one more star,
        // five more levels and 1000 more experience. The serial 1222323 and role 130000901 are
        // fixed, so repeated bundles carry the same serial.
        _role.roleStar++;
        _role.roleLV += 5;
        _role.roleExp += 1000;
        _role.skillsLV = _skill;

        _roleList.Add( _role );

        return _getObjClass;
    }

}
