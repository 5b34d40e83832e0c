using com.teldatia.game.protobuf;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class VirtualPacket : MonoBehaviour
{
    // The player's best single world boss fight this week and the week's total, by mode (0 attack, 1 defence; the week's
    // total of both is m_WorldBossTotalScore), and the mode of the fight under way.
    int[] m_WorldBossTopScore = new int[2];
    int[] m_WorldBossWeekScore = new int[2];
    int m_WorldBossMode = 0;

    // The other players on the world boss's boards and their leader roles.
    static readonly string[] s_WorldBossRivals = { "玩家1", "玩家2", "玩家3", "玩家4" };
    static readonly int[] s_WorldBossRivalLeaders = { 130000101, 130000901, 130001901, 130000101 };

    /// <summary>
    /// A world boss board (gameMode 0 attack, 1 defence; actionType 0 the best single fight, else the week's total):
    /// the player's own entry first (ranking 0: not on the board), then everyone on it by score, ranked from 1. The
    /// player's fights count on their mode's board; the other players' scores are made up (the first
    /// leads the attack board, the last the defence board).
    /// </summary>
    List<WorldBossRankClass> WorldBossBoard(int iGameMode, int iActionType)
    {
        IconClass _myIcon = Singleton<PlayerModule>.Ins.iconClass ?? new IconClass(); // none before a login
        int _myScore = iActionType == 0 ? m_WorldBossTopScore[iGameMode] : m_WorldBossWeekScore[iGameMode];
        List<WorldBossRankClass> _board = new List<WorldBossRankClass>();
        for (int i = 0; i < s_WorldBossRivals.Length; i++)
        {
            WorldBossRankClass _rank = new WorldBossRankClass() { name = s_WorldBossRivals[i], integral = (iGameMode == 0 ? s_WorldBossRivals.Length - i : i + 1) * (iActionType == 0 ? 100 : 300) };
            _rank.icon.Add(new IconClass() { accNickName = s_WorldBossRivals[i], leaderRole = new RoleClass() { roleID = s_WorldBossRivalLeaders[i], roleStar = 1, skillsLV = new SkillClass() } });
            _board.Add(_rank);
        }
        if (_myScore > 0)
        {
            WorldBossRankClass _me = new WorldBossRankClass() { name = _myIcon.accNickName, integral = _myScore };
            _me.icon.Add(_myIcon);
            _board.Add(_me);
        }
        _board = _board.OrderByDescending(r => r.integral).ToList();
        for (int i = 0; i < _board.Count; i++)
            _board[i].ranking = i + 1;
        WorldBossRankClass _mine = new WorldBossRankClass() { name = _myIcon.accNickName, integral = _myScore, ranking = _myScore > 0 ? _board.FindIndex(r => r.icon[0] == _myIcon) + 1 : 0 };
        _mine.icon.Add(_myIcon);
        _board.Insert(0, _mine);
        return _board;
    }

    // A board's week totals without the player's own first entry.
    List<WorldBossRankClass> WorldBossRanks(int iGameMode)
    {
        return WorldBossBoard(iGameMode, 2).Skip(1).ToList();
    }

    // The player's place and scores on a board, as the world boss's state gives them.
    WorldBossPersonalScoreClass WorldBossScore(int iGameMode)
    {
        WorldBossRankClass _week = WorldBossBoard(iGameMode, 2)[0];
        return new WorldBossPersonalScoreClass()
        {
            nowRanking = _week.ranking,
            topScore = m_WorldBossTopScore[iGameMode],
            sumScore = _week.integral,
        };
    }

    // A board (actionType 0 or 2), or the roles its players lead by how many lead them (actionType 1).
    private IEnumerator Get_GetWorldBossRankListRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetWorldBossRankListPacket _request = _rootPacket.GetWorldBossRankListPacket;
        GetWorldBossRankListRes _res = new GetWorldBossRankListRes();
        List<WorldBossRankClass> _board = WorldBossBoard(_request.gameMode, _request.actionType == 1 ? 2 : _request.actionType);
        if (_request.actionType == 1)
        {
            foreach (var _use in _board.Skip(1).GroupBy(r => r.icon[0].leaderRole.roleID).OrderByDescending(g => g.Count()))
            {
                RoleMainData _role = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<RoleMainData>(ExcelEnum.RoleMainData.roleMainID, _use.Key);
                _res.roleUseCountClass.Add(new RoleUseCountClass() { roleID = _role.info.roleID, count = _use.Count() });
            }
        }
        else
        {
            _res.worldBossList.AddRange(_board);
        }
        _rootPacket.GetWorldBossRankListRes = _res;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    // The integral boxes: each box's state (0 not taken, 1 opened, its prize not yet taken, 2 taken) and prize; the box
    // opened last and how many times it was opened again.
    Dictionary<int, IntegralBoxStatusClass> m_WorldBossBoxes = new Dictionary<int, IntegralBoxStatusClass>();
    int m_WorldBossBoxOpened = -1;
    int m_WorldBossBoxReopens = 0;

    IntegralBoxStatusClass WorldBossBox(int iIntegralID)
    {
        if (!m_WorldBossBoxes.ContainsKey(iIntegralID))
            m_WorldBossBoxes[iIntegralID] = new IntegralBoxStatusClass() { integralID = iIntegralID };
        return m_WorldBossBoxes[iIntegralID];
    }

    // How many boxes the week's score reaches that are not yet taken.
    int WorldBossBoxesWaiting()
    {
        return Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossIntegralRewardData>().Count(d => d.integration <= m_WorldBossTotalScore && WorldBossBox(d.integralID).isGet != 2);
    }

    // The next opening again of a box: the box store's price (OtherSettingsData 147 names it) for the next time.
    ItemClass WorldBossBoxReopenCost()
    {
        int _storeID = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.WorldBossIntegral_storeID).value;
        List<StepTollSystemData> _steps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<StepTollSystemData>>(ExcelEnum.StepTollSystemData.storeID, _storeID);
        StepTollSystemData _step = _steps.FirstOrDefault(s => s.purchaseTimes == m_WorldBossBoxReopens + 1) ?? _steps.Last();
        return new ItemClass() { itemID = _step.itemID.itemID, itemAmount = _step.itemCost };
    }

    // The held stock of an item after paying iCost of it.
    ItemClass WorldBossPaid(int iItemID, int iCost)
    {
        Item _item = Singleton<ItemModule>.Ins.GetItem(iItemID);
        return new ItemClass() { itemSid = _item.serialID, itemID = iItemID, itemAmount = _item.amount - iCost };
    }

    // Every box of WorldBossIntegralRewardData with its state, the week's score, the week's end; a refresh is allowed
    // once a box has been taken.
    private IEnumerator Get_IntegralBoxStatusRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        IntegralBoxStatusRes _res = new IntegralBoxStatusRes()
        {
            totalScore = m_WorldBossTotalScore,
            endTime = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime.AddDays(6)),
            isRefresh = m_WorldBossBoxes.Values.Any(b => b.isGet == 2) ? 0 : 1,
        };
        foreach (WorldBossIntegralRewardData _data in Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossIntegralRewardData>())
        {
            IntegralBoxStatusClass _box = WorldBossBox(_data.integralID);
            _res.integralBoxStatusClass.Add(new IntegralBoxStatusClass() { integralID = _box.integralID, isGet = _box.isGet, getObjClass = _box.getObjClass });
        }
        _rootPacket.IntegralBoxStatusRes = _res;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    // Opens a box whose score the week's total reaches (-2: not reached, or taken): a prize drawn from its ItemChangeData
    // rows. Opening it again, before its prize is taken, draws anew for the box store's price (-1: too few).
    private IEnumerator Get_OpenIntegralBoxRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        OpenIntegralBoxPacket _open = _rootPacket.OpenIntegralBoxPacket;
        WorldBossIntegralRewardData _data = Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossIntegralRewardData>().Find(d => d.integralID == _open.integralID);
        IntegralBoxStatusClass _box = WorldBossBox(_open.integralID);
        bool _again = _open.actionType == (int)WorldBossModule.eBoxOpenStatus.OpenAgain;
        ItemClass _cost = _again ? WorldBossBoxReopenCost() : new ItemClass() { itemID = 200000001 };
        OpenIntegralBoxRes _res = new OpenIntegralBoxRes();
        if (_data == null || _data.integration > m_WorldBossTotalScore || _box.isGet == 2)
            _res.errorCode = -2;
        else if (_again && (_box.isGet != 1 || Singleton<ItemModule>.Ins.GetItem(_cost.itemID).amount < _cost.itemAmount))
            _res.errorCode = -1;
        else
        {
            List<ItemChangeData> _prizes = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<ItemChangeData>>(ExcelEnum.ItemChangeData.fromItemID, _data.fromItemID.fromItemID);
            ItemChangeData _prize = _prizes[Random.Range(0, _prizes.Count)];
            GetObjClass _get = new GetObjClass();
            _get.itemList.Add(new ItemClass() { itemID = _prize.chgToObjID, itemAmount = Random.Range(_prize.minAmount, _prize.maxAmount + 1) });
            _res.diamondCost = WorldBossPaid(_cost.itemID, _cost.itemAmount);
            m_WorldBossBoxReopens = _again ? m_WorldBossBoxReopens + 1 : 0;
            m_WorldBossBoxOpened = _box.integralID;
            _box.isGet = 1;
            _box.getObjClass = _get;
            _res.getList.Add(_get);
            _res.nextCost = WorldBossBoxReopenCost();
        }
        _rootPacket.OpenIntegralBoxRes = _res;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    // Takes the prize of the box opened last (-1: none waits).
    private IEnumerator Get_GetIntegralBoxItemRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetIntegralBoxItemRes _res = new GetIntegralBoxItemRes();
        IntegralBoxStatusClass _box = WorldBossBox(m_WorldBossBoxOpened);
        if (_box.isGet != 1)
            _res.errorCode = -1;
        else
        {
            _box.isGet = 2;
            _res.getList.Add(_box.getObjClass);
        }
        _rootPacket.GetIntegralBoxItemRes = _res;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    // Closes every box again once one has been taken, for the diamonds OtherSettingsData 146 names (-1: too few or none
    // taken).
    private IEnumerator Get_RefreshIntegralBoxRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        RefreshIntegralBoxRes _res = new RefreshIntegralBoxRes();
        int _price = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.WorldBossIntegral_RefreshMoney).value;
        if (!m_WorldBossBoxes.Values.Any(b => b.isGet == 2) || Singleton<ItemModule>.Ins.GetItem(200000001).amount < _price)
            _res.errorCode = -1;
        else
        {
            m_WorldBossBoxes.Clear();
            _res.diamondCost = WorldBossPaid(200000001, _price);
        }
        _rootPacket.RefreshIntegralBoxRes = _res;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    // A buff for a friend's world boss fight (a WorldBossFriendBuffData row of that skill; -2: none) for its price (-1: too
    // few): the player's rank exp grows by the buff's rank.
    private IEnumerator Get_SendWorldBossBuffRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        WorldBossFriendBuffData _buff = Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossFriendBuffData>().Find(b => b.buff.skillID == _rootPacket.SendWorldBossBuffPacket.buffID);
        SendWorldBossBuffRes _res = new SendWorldBossBuffRes();
        if (_buff == null)
            _res.errorCode = -2;
        else if (Singleton<ItemModule>.Ins.GetItem(_buff.buff_Currency.itemID).amount < _buff.buff_CurAmount)
            _res.errorCode = -1;
        else
            _res.rankExp = Mathf.Max(Singleton<PlayerModule>.Ins.RankExp, 0) + _buff.buffRank;
        _rootPacket.SendWorldBossBuffRes = _res;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
}
