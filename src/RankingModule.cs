/*
 * Fetches leaderboard lists from the server by rank type and caches one result per type until
 * ClearCacheRankData. Each reply's first entry becomes the player's own rank and the remaining
 * entries become the list of others. The general and world-battle rows are wrapped by private
 * RankCacheData subclasses into one MergeRankData view, so callers read both kinds the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;

/// <summary>
/// 功          能：排行模組
/// 创          建：2016/2/15
/// 架          構：1. Override DataModuleBase 之類別 (3/3)
/// </summary>
public class RankingModule : DataModuleBase
{
    /// <summary>
    /// Created only in ClearCacheRankData, so that must run before the first RequestRankPacket,
    /// which reads this dictionary without a null check.
    /// </summary>
    private Dictionary<eRankType, RankCacheData> m_dic_CacheRankDataFormServer;


    // |====================1. Override DataModuleBase 之類別 (3/3) =====================|

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }
    // ※ Structure. Level - 0003
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {

    }

    public RankingModule()
    {

    }

    #region Core
    /// <summary>
    /// 清除暫存資料
    /// </summary>
    public void ClearCacheRankData()
    {
        if (m_dic_CacheRankDataFormServer == null)
        {
            m_dic_CacheRankDataFormServer = new Dictionary<eRankType, RankCacheData>();
        }
        else
        {
            m_dic_CacheRankDataFormServer.Clear();
        }
    }
    #endregion

    public void RequestRankPacket(eRankType iactionType, Action<RankCacheData> iAfterGetRankList)
    {
        RankCacheData _cacheData;
        // A cached type answers immediately without a request or a loading screen.
        if (m_dic_CacheRankDataFormServer.TryGetValue(iactionType, out _cacheData))
        {
            iAfterGetRankList.Invoke(_cacheData);
        }
        else
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            var packet = new GetRankListPacket
            {
                actionType = (int)iactionType
            };
            Singleton<NetWorkModule>.Ins.SendPacket(packet, (iRes) =>
            {
                GetRankListRes iRank = iRes.GetRankListRes;
                switch (iactionType)
                {
                    case eRankType.TeamPower:
                    case eRankType.PlayerLv:
                    case eRankType.OwnedRole:
                    case eRankType.PvP:
                        // Entry 0 is converted by the implicit operator into the cache object and
                        // becomes GetMyRank, and entries 1 onward go to the others list. For
                        // example, 4 rows give one own rank and 3 others, and 1 row gives an empty
                        // others list.
                        if (iRank.rankList.Count > 0)
                        {
                            GeneralRank _generalRankData = iRank.rankList[0];
                            _cacheData = _generalRankData;
                            _generalRankData.AddRange(iRank.rankList.GetRange(1, iRank.rankList.Count - 1));
                        }
                        break;
                    case eRankType.WorldBattle_Attack:
                    case eRankType.WorldBattle_Defense:
                        if (iRank.worldBossList.Count > 0)
                        {
                            WorldBattleRank _worldBattleRankData = iRank.worldBossList[0];
                            _cacheData = _worldBattleRankData;
                            _worldBattleRankData.AddRange(iRank.worldBossList.GetRange(1, iRank.worldBossList.Count - 1));
                        }
                        // An empty list, or a type not named in this switch, leaves _cacheData
                        // null.
                        break;
                }

                // The result is stored even when null, so later calls for that type return null
                // from the cache without asking again.
                m_dic_CacheRankDataFormServer[iactionType] = _cacheData;

                Singleton<LoadingViewModule>.Ins.Loading(false);
                iAfterGetRankList(_cacheData);
            }, false);
        }
    }


    /// <summary>
    /// Wraps general leaderboard rows; its constructor is private, so instances come only from the
    /// implicit conversion of a RankClass.
    /// </summary>
    private class GeneralRank : RankCacheData
    {
        private MergeRankData m_rankData;
        private List<MergeRankData> m_list_OtherPlayerData;
        
        #region Constructor
        private GeneralRank(RankClass iRankClz)
        {
            m_rankData = new MergeRankData(iRankClz);
            m_list_OtherPlayerData = new List<MergeRankData>();
   
        }


        #endregion
        public void AddRange( List<RankClass> iList_ServerClz)
        {
            foreach (var _clzServer in iList_ServerClz)
            {
                m_list_OtherPlayerData.Add(new MergeRankData(_clzServer));
            }
        }
        public override MergeRankData GetMyRank()
        {
            return m_rankData;
        }
        public override List<MergeRankData> GetList_ServerData()
        {
            return m_list_OtherPlayerData;
        }
        #region implicit Operater
        public static implicit operator GeneralRank(RankClass iServerClz)
        {
            return new GeneralRank(iServerClz);
        }
        #endregion
    }

    private class WorldBattleRank : RankCacheData
    {

        /// <summary>
        /// The world-battle counterpart of GeneralRank, built only from a WorldBossRankClass
        /// through its implicit conversion.
        /// </summary>
        private MergeRankData m_worldBattleRank;  //接收自己或隊長的
        private List<MergeRankData> m_list_OtherPlayerData;
        #region Constructor
        private WorldBattleRank(WorldBossRankClass iWorldBossRankClz)
        {
            m_worldBattleRank = new MergeRankData(iWorldBossRankClz);
            m_list_OtherPlayerData = new List<MergeRankData>();
        }
        #endregion

        public override MergeRankData GetMyRank()
        {
            return m_worldBattleRank;
        }
        public override List<MergeRankData> GetList_ServerData()
        {
            return m_list_OtherPlayerData;
        }
        
        public void AddRange( List<WorldBossRankClass> iList_ServerClz)
        {
            foreach (var _clzServer in iList_ServerClz)
            {
                m_list_OtherPlayerData.Add(new MergeRankData(_clzServer));
            }
        }
        #region implicit Operater
        public static implicit operator WorldBattleRank(WorldBossRankClass iServerClz)
        {
            return new WorldBattleRank(iServerClz);
        }
        #endregion
    }
}

public abstract class RankCacheData
{
    public abstract MergeRankData GetMyRank();
    public abstract List<MergeRankData> GetList_ServerData();
    public  bool IsExistRankList()
    {
        // True when there is at least one entry besides the player's own rank.
        return GetList_ServerData().Count > 0;
    }
}
public class MergeRankData
{
    
    /// <summary>
    /// Empty for entries built from RankClass, so IsExistWorldBattleTeam is false for them.
    /// </summary>
    private RoleMain[] m_ary_Team;  //有此欄表示是世界王活動
    private IconClass m_behalfIcon; //帶表角色 
    private int m_rank;
    private int m_value;
    
    private MergeRankData(IconClass iIcon, int iRank,int iValue)
    {
        m_behalfIcon = iIcon;
        m_rank = iRank;
        m_value = iValue;
    }
    public MergeRankData(RankClass iServerClz)
        : this(iServerClz.icon, iServerClz.ranking, iServerClz.value)
    {
        m_ary_Team = new RoleMain[0]; 
    }
    public MergeRankData(WorldBossRankClass iServerClz)
        : this(null, iServerClz.ranking, iServerClz.integral)
    {
        // Appends the icon's roles to the server object's roleClass list in place before
        // converting it, so the passed object is changed. The icon is set to null for these
        // entries.
        iServerClz.roleClass.AddRange(iServerClz.icon.ToRoleClass());
        m_ary_Team = iServerClz.roleClass.ToRoleLvCstrct().ToArray();

    }
    public int GetRank()
    {
        return m_rank;
    }
    public int GetValue()
    {
        return m_value;
    }


    public string PlayerName
    {
        get
        {
            // Entries built from WorldBossRankClass have a null icon, so this property and
            // GetBehalfRole dereference null for them; GetWorldBattleTeam carries their roles.
            return this.GetIcon().accNickName;
        }
    }
    public IconClass GetIcon()
    {
        return m_behalfIcon;
    }
    public RoleMain GetBehalfRole()
    {
        return GetIcon().leaderRole.ToRoleLvCstrct();
    }

    //世界王專用
    public RoleMain[] GetWorldBattleTeam()
    { 
        return m_ary_Team;
    }
    public bool IsExistWorldBattleTeam()
    {
        return m_ary_Team.Length > 0;
    }



}
