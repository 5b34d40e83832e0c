/*
 * Keeps the player's astrolabes from a server response in a list sorted for binary search, and
 * tracks which one is in use. SetLoginUseAstrolabe must run before SetAstrolabeListFromSever,
 * because the latter resolves the in-use entry from the object the former creates. Gem equip and
 * unload events locate their target astrolabe by the same binary search.
 */
using com.teldatia.game.protobuf;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AstrolabeModule : DataModuleBase
{
    public Astrolabe NowSelectAstro;

    private List<Astrolabe> m_list_astrolabe;
    private Astrolabe m_currentUseAstrolabe;

    private com.teldatia.game.protobuf.AstrolabeClass m_currentUseAstrolabeClz;

    public AstrolabeModule()
    {
    }

    public override void OnDataModuleMessage(params System.Object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
    }

    public int GetNowAstroValue(ePropertyTypeData iType)
    {
        return 0;
    }

    public void SetNowAstroPassiveSkill(RoleMain iRole)
    {
        if (NowSelectAstro == null || iRole == null)
        {
            return;
        }
        iRole.SetAstroSkill(null);
    }

    public void OnInitialSetting()
    {
    }

    public void SetAstrolabeListFromSever(com.teldatia.game.protobuf.AstrolabeRes iAstrolableRes)
    {
        m_list_astrolabe = new List<Astrolabe>(iAstrolableRes.astrolabeList.Count);
        foreach (com.teldatia.game.protobuf.AstrolabeClass astrolabe in iAstrolableRes.astrolabeList)
        {
            m_list_astrolabe.Add((Astrolabe)astrolabe);
        }
        // The list is sorted with Astrolabe's default comparison, and every BinarySearch below
        // relies on that same order.
        m_list_astrolabe.Sort();

        // m_currentUseAstrolabeClz is set by SetLoginUseAstrolabe, so that call has to come first.
        SetCurrentUseAstrolabe((Astrolabe)m_currentUseAstrolabeClz);

    }

    public void SetCurrentUseAstrolabe(Astrolabe iCurrentUseAstrolabe)
    {
        // BinarySearch returns a negative number on a miss; in that case the previous in-use
        // astrolabe is kept and only an error is logged.
        int iPostion = m_list_astrolabe.BinarySearch(iCurrentUseAstrolabe);
        if (iPostion > -1)
        {
            m_currentUseAstrolabe = m_list_astrolabe[iPostion];
        }
        else
        {
            Debug.LogError("登入封包的星盤資料異常，星盤庫中沒有該筆對應資料");
        }
    }

    public void SetLoginUseAstrolabe(com.teldatia.game.protobuf.LoginRes iLoginRes)
    {
        m_currentUseAstrolabeClz = new com.teldatia.game.protobuf.AstrolabeClass()
        {
            id = 404000001
        };
    }

    public List<Astrolabe> GetList_Astrolabe()
    {
        return m_list_astrolabe;
    }

    public List<Astrolabe> GetList_Astrolabe_Owned()
    {
        // Returns a new filtered list of unlocked entries, so the server list must already have
        // been set.
        return m_list_astrolabe.Where(iAstrolabe => iAstrolabe.IsUnlock).ToList();
    }

    public void OnEquipGemEvent(Astrolabe iTargetAstrolabe, int iEquipPosition, Gem iEquipGem)
    {
        // No miss check here: an astrolabe not in the list gives a negative index, and the indexer
        // throws ArgumentOutOfRangeException.
        int _iPostion = m_list_astrolabe.BinarySearch(iTargetAstrolabe);
        m_list_astrolabe[_iPostion].OnEvent_EquipGem(iEquipPosition, iEquipGem);
    }

    /// <summary>
    /// 卸載寶石事件
    /// </summary>
    public void OnUnloadGemEvent(Astrolabe iTargetAstrolabe, int iUnloadPosition)
    {
        // Unloading is equipping Gem.Empty at the same slot.
        OnEquipGemEvent(iTargetAstrolabe, iUnloadPosition, Gem.Empty);
    }
}
