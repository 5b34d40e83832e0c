/*
 * Static entry points that prepare battle values and then start a battle. Each Init method hands
 * the teams to BattleValueFormula.Ins together with a callback. When the callback reports success
 * with the prepared player and opponent teams, the method passes them on to the matching Load
 * method of the BattleCenter singleton. On failure it only logs, so neither BattleCenter nor the
 * caller's callback hears about it. The power helpers keep each role's computed power in RolePower
 * so it is calculated once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 數值介面
/// </summary>
public class BattleValueInterFace
{
    #region -- BattleValue --

    /// <summary>
    /// 取得實驗室指定章節入戰鬥序列角色的數值基本資訊
    /// </summary>
    public static List<RoleMain> GetExperimentSectionMonsterInfoList(int iSectionID)
    {
        return BattleValueFormula.Ins.GetExperimentSectionMonsterInfoList(iSectionID);
    }

    /// <summary>
    /// 取得玩家角色實力
    /// </summary>
    public static int GetRolesPower(RoleMain iRoleMain)
    {
        int power = 0;

        // A null role counts as zero power, which lets the array overload add up sparse teams
        // without a special case.
        if (iRoleMain == null)
        {
            return power;
        }

        // A negative RolePower means the power has not been computed yet. Zero or above is taken
        // as the cached result and returned as it is.
        if (iRoleMain.RolePower >=0)
        {
            return iRoleMain.RolePower;
        }

        // Only reached on a cache miss. The formula result is written back on the next line, so
        // later calls for this same RoleMain return at the check above.
        power = BattleValueFormula.Ins.FormulaRolePower(iRoleMain);

        iRoleMain.RolePower = power;
        Debug.LogWarning("Caculate : " + iRoleMain.Name + " : " + power);
        return iRoleMain.RolePower;
    }

    /// <summary>
    /// Sums the power of every non-null role in the array. For example, cached powers 120 and 80
    /// plus one null entry give 200. Passing a null array, rather than an array with null entries,
    /// makes the foreach throw.
    /// </summary>
    public static int GetRolesPower(RoleMain[] iRoleMain)
    {
        int power = 0;

        foreach (RoleMain iMain in iRoleMain)
        {
            if (iMain != null)
            {
                // Goes through the single-role overload, so the same cache is used and filled
                // here.
                power += GetRolesPower(iMain);
            }
        }

        return power;
    }

    #endregion -- BattleValue --

    #region -- 實驗室戰鬥檢查數值 --

    /// <summary>
    /// 實驗室初始化戰鬥數值
    /// </summary>
    public static void InitBattleValueForExperiment(int iBattleID, int iToken, RoleMain[] iPlayer, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
        // The experiment setup fetches its opponents from the formula by battle ID, because no
        // opponent array is given.
        BattleValueFormula.Ins.InitBattleValueForExperiment(iBattleID, iPlayer, (ibool, PlayerTeam, iOpponentTeam) =>
        {
            // A false flag means one of the two sides ended up with nobody, as the log message
            // below says.
            if (ibool)
            {
                Singleton<BattleCenter>.Ins.LoadExperiment(iBattleID, iToken, PlayerTeam, iOpponentTeam, iCallback);
            }
            else
            {
                Debug.Log("初始化失敗 ! 我方或敵方沒人");
            }
        });
    }
    #endregion

    #region -- PVP 戰鬥數值 --

    /// <summary>
    /// PVP班表初始化戰鬥數值
    /// </summary>
    public static void InitBattleValueForPVP(int iToken, RoleMain[] iPlayer, RoleMain[] iOpponent, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
        // Both sides are supplied by the caller. This call passes the extra true argument, which
        // the experiment and PVE setups do not pass.
        BattleValueFormula.Ins.InitBattleValueForPVP(iPlayer, iOpponent, (ibool, PlayerTeam, iOpponentTeam) =>
        {
            if (ibool)
            {
                Singleton<BattleCenter>.Ins.LoadPVP(iToken, PlayerTeam, iOpponentTeam, iCallback);
            }
            else
            {
                Debug.Log("初始化失敗 ! 我方或敵方沒人");
            }
        }, true);
    }



    /// <summary>
    /// 無極場 初始化戰鬥數值
    /// </summary>
    public static void InitBattleValueForWuDouPVP(int iToken, RoleMain[] iPlayer, RoleMain[] iOpponent, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
        // Identical to InitBattleValueForPVP apart from the trailing true passed to LoadPVP.
        BattleValueFormula.Ins.InitBattleValueForPVP(iPlayer, iOpponent, (ibool, PlayerTeam, iOpponentTeam) =>
        {
            if (ibool)
            {
                Singleton<BattleCenter>.Ins.LoadPVP(iToken, PlayerTeam, iOpponentTeam, iCallback, true);
            }
            else
            {
                Debug.Log("初始化失敗 ! 我方或敵方沒人");
            }
        }, true);
    }
    #endregion

    #region --GLOBAL- 戰鬥數值--

    /// <summary>
    /// GLOBAL 初始化戰鬥數值
    /// </summary>
    public static void InitBattleValueForGlobalBattle(int iTopScore, WorldBossGroupData iBattleGroup, int iBattleID, int iToken, RoleMain[] iPlayer, RoleMain[] iOpponent, RoleMain[] iNpc, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
        // NPCs are left out of the team setup. They are only prepared after the player and
        // opponent teams succeed.
        BattleValueFormula.Ins.InitBattleValueForPVP(iPlayer, iOpponent, (ibool, PlayerTeam, iOpponentTeam) =>
        {
            if (ibool)
            {
                //計算npc數值
                if (iNpc != null)
                {
                    foreach (RoleMain iRoleMain in iNpc)
                    {
                        // Each NPC is set up on its own with -1 and false. The iNpc array itself
                        // is then passed on to the loader, while the prepared teams from the
                        // callback replace iPlayer and iOpponent.
                        BattleValueFormula.Ins.InitRoleInfo(iRoleMain, -1, false);
                    }
                }

                Singleton<BattleCenter>.Ins.LoadGlobal_Battle(iTopScore, iBattleGroup, iBattleID, iToken, PlayerTeam, iOpponentTeam, iNpc, iCallback);
            }
            else
            {
                Debug.Log("初始化失敗 ! 我方或敵方沒人");
            }
        }, true);
    }
    #endregion --GLOBAL- 戰鬥數值--

    #region --New Co- 戰鬥數值--
    /// <summary>
    /// New Co 初始化戰鬥數值
    /// </summary>
    public static void InitBattleValueForNewCoBattle(int iTopScore, WorldBossGroupData iBattleGroup, int iBattleID, int iToken, RoleMain[] iPlayer, RoleMain[] iOpponent, RoleMain[] iNpc, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
        // Same flow as the GLOBAL setup, including the NPC pass, but it ends in LoadNewCo_Battle.
        BattleValueFormula.Ins.InitBattleValueForPVP(iPlayer, iOpponent, (ibool, PlayerTeam, iOpponentTeam) =>
        {
            if (ibool)
            {
                //計算npc數值
                if (iNpc != null)
                {
                    foreach (RoleMain iRoleMain in iNpc)
                    {
                        BattleValueFormula.Ins.InitRoleInfo(iRoleMain, -1, false);
                    }
                }

                Singleton<BattleCenter>.Ins.LoadNewCo_Battle(iTopScore, iBattleGroup, iBattleID, iToken, PlayerTeam, iOpponentTeam, iNpc, iCallback);
            }
            else
            {
                Debug.Log("初始化失敗 ! 我方或敵方沒人");
            }
        }, true);
    }
    #endregion

    #region --YIMO- 戰鬥數值--

    /// <summary>
    /// YiMo班表初始化戰鬥數值
    /// </summary>
    public static void InitBattleValueForYiMoBattle(int iBattleID, int iToken, RoleMain[] iPlayer, RoleMain[] iOpponent, RoleMain[] iNpc, List<int> iLeastPart, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback)
    {
        // Same flow as the GLOBAL setup, without a top score or group. It forwards iLeastPart
        // unchanged to LoadYIMO_Battle.
        BattleValueFormula.Ins.InitBattleValueForPVP(iPlayer, iOpponent, (ibool, PlayerTeam, iOpponentTeam) =>
        {
            if (ibool)
            {
                //計算npc數值
                if (iNpc != null)
                {
                    foreach (RoleMain iRoleMain in iNpc)
                    {
                        BattleValueFormula.Ins.InitRoleInfo(iRoleMain, -1, false);
                    }
                }

                Singleton<BattleCenter>.Ins.LoadYIMO_Battle(iBattleID, iToken, PlayerTeam, iOpponentTeam, iNpc, iLeastPart, iCallback);
            }
            else
            {
                Debug.Log("初始化失敗 ! 我方或敵方沒人");
            }
        }, true);
    }
    #endregion --YIMO- 戰鬥數值--


    #region -- PVE 戰鬥數值 --

    /// <summary>
    /// PVE班表初始化戰鬥數值
    /// </summary>
    public static void InitBattleValueForPVE(int iSectionID, int iToken, int iRewardCount, RoleMain[] iPlayer, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallback, bool iIsTorturial = false)
    {
        // The PVE opponents come from the formula for iSectionID, so the callback's third value is
        // the generated enemy team.
        BattleValueFormula.Ins.InitBattleValueForPVE(iPlayer, iSectionID, (ibool, PlayerTeam, iOpponent) =>
        {
            if (ibool)
            {
                // The section ID, reward count and tutorial flag are forwarded as given. The
                // tutorial flag is false unless the caller sets it.
                Singleton<BattleCenter>.Ins.LoadPVE(iSectionID, iToken, iRewardCount, PlayerTeam, iOpponent, iCallback, iIsTorturial);
            }
            else
            {
                Debug.Log("初始化失敗 ! 我方或敵方沒人");
            }
        });
    }
    #endregion
}
