/*
 * Tracks which collect-type role fates are satisfied and which equip-type fates are active.
 * _aRoleDesComplete holds every collect fate already found to be satisfied. SceanReturnNew adds
 * newly satisfied fates to it and returns just those, so InitAllDestiny_Status primes the list and
 * later scans report only fresh fates. GetActiveRoleDestinyBy does not touch that state and works
 * only from the role and equipment passed in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 新的缘分机制，缘分检查从RolemainModule搬过来处理
/// </summary>
public class Role_NewDestinyModule : DataModuleBase {
    /// <summary>
    /// Persists across scans; a fate is added once and is never removed here.
    /// </summary>
    private List<RoleDestiny> _aRoleDesComplete = new List<RoleDestiny>();
    //角色缘分总表

    public override void OnDataModuleMessage(params object[] iObjects) {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack) {
    }

    private void Awake() {
        CreateAllDestiny_BySettings();
    }
    /// <summary>
    /// 建立起缘分总表资料
    /// </summary>
    private void CreateAllDestiny_BySettings()
    {
        // Replaces the list with an empty one, discarding any fates recorded before.
        _aRoleDesComplete = new List<RoleDestiny>();
    }
    /// <summary>
    /// 初始缘分表调整完成缘分限定等级
    /// </summary>
    public void InitAllDestiny_Status()
    {
        // The returned list is discarded. The call only fills _aRoleDesComplete, so later scans
        // return just the fates met after this point.
        SceanReturnNew();
    }
    /// <summary>
    /// 掃瞄缘分
    /// 1.找出新的缘分
    /// 2.新加入到缘分列表
    /// 3.回传新缘分的列表
    /// </summary>
    public List<RoleDestiny> SceanReturnNew()
    {
        //宣告交回缘分
        List<RoleDestiny> returnlist = new List<RoleDestiny>();
        //获取玩家目前的英雄
        List<RoleMain> oRole= Singleton<RoleMainModule>.Ins.GetAllRole();
        //将英雄完整的缘分取出来
        foreach (RoleMain single in oRole)
        {
            //目前角色拥有的缘分
            List<RoleDestiny> oRoleFateList = single.GetAllRoleDestiny() ;
            //找出目前符合全部条件的缘分
            foreach (RoleDestiny fate in oRoleFateList)
            {
                // Only collect-type fates count. Each of the five role slots is either empty
                // (null) or must hold a role the player owns.
                if (fate.DestinySetting.destinyType == (int)(RoleDestiny.eDestinyType.RoleFate_Collect))
                {   //角色id目前角色拥有
                    if (fate.DestinySetting.roleID1 == null || fate.DestinySetting.roleID1 != null && Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(fate.DestinySetting.roleID1.roleID))
                    { 
                        if(fate.DestinySetting.roleID2 == null || fate.DestinySetting.roleID2 != null && Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(fate.DestinySetting.roleID2.roleID))
                        {
                            if (fate.DestinySetting.roleID3 == null || fate.DestinySetting.roleID3 != null && Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(fate.DestinySetting.roleID3.roleID))
                            {
                                if (fate.DestinySetting.roleID4 == null || fate.DestinySetting.roleID4 != null && Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(fate.DestinySetting.roleID4.roleID))
                                {
                                    if (fate.DestinySetting.roleID5 == null || fate.DestinySetting.roleID5 != null && Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(fate.DestinySetting.roleID5.roleID))
                                    {   //和目前总表(列表)中的总缘分列表不是同一个
                                        // Example: a fate needing roles A and B, with slots 3 to 5
                                        // null, is returned by the first scan once both roles are
                                        // owned, and every later scan skips it. If two roles share
                                        // the same fate object, it is still added only once per
                                        // scan.
                                        if (!_aRoleDesComplete.Contains(fate)) {
                                            //新缘分加入总缘分列表
                                            _aRoleDesComplete.Add(fate);
                                            //存入新缘分列表
                                            returnlist.Add(fate);
                                        }
                                            
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return returnlist;
    }
    /// <summary>
    /// 依角色穿戴装备获得缘分
    /// </summary>
    /// <returns>The role destiny Way of equipment.</returns>
    /// <param name="iTargeRole">Target role.</param>
    /// <param name="iList_Equip">List equip.</param>
    public List<RoleDestiny> GetActiveRoleDestinyBy(RoleMain iTargeRole, List<Equip> iList_Equip)
    {
        // Capacity 5 is only an initial size; the list grows as needed.
        List<RoleDestiny> list_ActiveFate = new List<RoleDestiny>(5);

        // As soon as one equip belongs to the role's fate group, all of the role's active
        // equip-type fates are collected. The Contains check keeps each fate once, so further
        // matching equips add nothing. An empty or non-matching equip list yields an empty result.
        foreach (Equip oEq in iList_Equip)
            if (iTargeRole.IsFateGroupEquip(oEq))
            {
                foreach (RoleDestiny oFate in iTargeRole.GetAllRoleDestiny())
                {
                    if (oFate.IsFateType_Equip() && oFate.IsActive() && !list_ActiveFate.Contains(oFate))
                    {
                        list_ActiveFate.Add(oFate);
                    }
                }
            }

        return list_ActiveFate;
    }
}
