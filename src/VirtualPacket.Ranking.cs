using com.teldatia.game.protobuf;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class VirtualPacket : MonoBehaviour
{
    /// <summary>
    /// Answers a ranking board request by its actionType (eRankType). The first entry is always the player's own (or
    /// the player's alliance), placed 21st; then the top 20, each with a lower value than the one before.
    /// Team power, player level and owned roles fill rankList with the player's values; PvP fills rankList with
    /// the score this server's PvP home gives, 0; world battle types fill worldBossList; the alliance type fills
    /// alliacneList.
    /// </summary>
    private IEnumerator Get_GetRankListRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        // NetWorkModule picks the handler by the reply it awaits, so a one-way packet sent meanwhile
        // lands here too; it gets no answer.
        if (_rootPacket.GetRankListPacket == null)
        {
            yield break;
        }
        eRankType _type = (eRankType)_rootPacket.GetRankListPacket.actionType;
        GetRankListRes _res = new GetRankListRes();
        PlayerModule _player = Singleton<PlayerModule>.Ins;
        const int _myRank = 21;

        switch (_type)
        {
            case eRankType.TeamPower:
            case eRankType.PlayerLv:
            case eRankType.OwnedRole:
            case eRankType.PvP:
                int _myValue = _type == eRankType.TeamPower ? _player.fightPower
                             : _type == eRankType.PlayerLv ? _player.lv
                             : _type == eRankType.OwnedRole ? Singleton<RoleMainModule>.Ins.GetAllRole().Count
                             : 0; // this server's PvP home gives no score (myScore stays 0)
                _res.rankList.Add(new RankClass() { icon = _player.iconClass, ranking = _myRank, value = _myValue });
                for (int i = 1; i < _myRank; i++)
                {
                    _res.rankList.Add(new RankClass()
                    {
                        icon = new IconClass() { accNickName = string.Format("玩家{0}", i), leaderRole = new RoleClass() { roleID = 130000101, roleStar = 1, skillsLV = new SkillClass() } },
                        ranking = i,
                        value = _myValue + (_myRank - i) * 10,
                    });
                }
                break;
            case eRankType.WorldBattle_Attack:
            case eRankType.WorldBattle_Defense:
                for (int i = 0; i < _myRank; i++)
                {
                    WorldBossRankClass _rank = new WorldBossRankClass()
                    {
                        name = i == 0 ? _player.Name : string.Format("玩家{0}", i),
                        ranking = i == 0 ? _myRank : i,
                        integral = (_myRank - (i == 0 ? _myRank : i)) * 100,
                    };
                    _rank.icon.Add(i == 0 ? _player.iconClass : new IconClass() { leaderRole = new RoleClass() { roleID = 130000101, roleStar = 1, skillsLV = new SkillClass() } });
                    _res.worldBossList.Add(_rank);
                }
                break;
            case eRankType.Alliance:
                for (int i = 0; i < _myRank; i++)
                {
                    _res.alliacneList.Add(new AllianceRankClass()
                    {
                        sid = i == 0 ? 1 : 100 + i,
                        name = i == 0 ? Singleton<AllianceModule>.Ins.AllianceName : string.Format("聯盟{0}", i),
                        ranking = i == 0 ? _myRank : i,
                        level = 1,
                        exp = (_myRank - (i == 0 ? _myRank : i)) * 100,
                        alliacneIcon = 1,
                        teamNumber = 1,
                        serverId = Singleton<GameProgressModule>.Ins.LastLoginGameServerID,
                    });
                }
                break;
        }
        _rootPacket.GetRankListRes = _res;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
}
