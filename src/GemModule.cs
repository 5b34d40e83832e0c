/*
 * Keeps the player's gem bag as a list of Gem objects. SetGemsFromServer fills it from server
 * GemClass data and sorts it through the All gem filter. Callers can then remove, return, copy and
 * count gems. Two overloads convert between Gem and GemClass lists. Composition reviews are built
 * from the gem compound settings table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using System.Xml.Serialization;
using UnityEngine;

public class GemModule : DataModuleBase
{
    public static new GemModule Ins => Singleton<GemModule>.Ins;
        /// <summary>
        /// Bag contents, assigned only by SetGemsFromServer; before that call the list is null and
        /// every bag method throws on use.
        /// </summary>
        List<Gem> m_gem_InPackage;

        public GemModule() { }
        // -----
        public override void OnDataModuleMessage(params object[] iObjects)
        {
        }        
        public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
        {
        }
        // ----- 

        public Gem GetGemBy(GemTypeData iGemSetting)
        {
                return Gem.Empty;
        }

        public int GetCount_TargetGem(int iGemTypeID)
        {
                return -1;
        }

        public Gem GetGemBy(int iGemSid)
        {
                return Gem.Empty;
        }

        public List<Gem> GetGem_All()
        {
                // Returns a new list holding the same Gem elements, so adding to or removing from
                // the result leaves the bag unchanged.
                return new List<Gem>(m_gem_InPackage);
        }

        public void RemoveGem(Gem iRemoveGem)
        {
                // List.Remove drops only the first element equal to the argument and does nothing
                // when none matches.
                m_gem_InPackage.Remove(iRemoveGem);
        }
        public void RemoveGem(Gem[] iAry_RemoveGem)
        {
                int _arylen = iAry_RemoveGem.Length;
                for (int i = 0; i < _arylen; i++)
                {
                        RemoveGem(iAry_RemoveGem[i]);
                }
        }

        public void ReturnGem(Gem iReturnGem)
        {
                m_gem_InPackage.Add(iReturnGem);
        }        
        
        /// <summary>進階寶石</summary>
        public Gem OnPromoteGem(Gem iTargetGem, Gem iStuffGem)
        {
                return Gem.Empty;
        }
        int FindTargetGemIdx(Gem iTargetGem)
        {
                // Matches by SerialID rather than by object, so a different Gem instance with the
                // same serial is found; returns -1 when absent.
                return m_gem_InPackage.FindIndex(iGem => iGem.SerialID == iTargetGem.SerialID);
        }
        void ReplaceGemInPackage(Gem iTargetGem, Gem iReplaceGem)
        {
                int _gemIdx = FindTargetGemIdx(iTargetGem);
                // With no serial match the index is -1, and the indexer throws
                // ArgumentOutOfRangeException.
                m_gem_InPackage[_gemIdx] = iReplaceGem;
        }

        public void SetGemsFromServer(List<GemClass> iGem_Server)
        {
                var _mGem_Server = GetList_TranslateBy(iGem_Server);
                // Replaces the whole bag with the server list sorted by the All gem filter;
                // earlier contents are discarded.
                m_gem_InPackage = FilterGems.GetFilter(eFilterGem.All).GetListSortGemsBy(_mGem_Server.ToArray());
        }
        public List<Gem> SetGemsForBattle(List<GemClass> iList_AddGem)
        {
                // Translates only; the result is not added to the bag.
                return GetList_TranslateBy(iList_AddGem);
        }

        public void CancelGem_EquipRole(Gem iBeCancelledGem)
        {
        }        
        
        public void RegisterGem_EquipRole(RoleMain iEquipRole, Gem iEquipGem)
        {
        }
        /// <summary>
        /// The bag is full when its count reaches the capacity held in the OtherSettingsData row
        /// with key 2: a capacity of 200 with 200 gems gives true, and 199 gems gives false.
        /// </summary>
        public bool isGemBagFull()
        {
                //寶石滿倉數量
                return (Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(
                        ExcelEnum.OtherSettingsData.otherSettingsID, 2).value) <= m_gem_InPackage.Count;
        }
        public List<Gem> GetList_TranslateBy(List<GemClass> iList_GemClz)
        {
                var _mList = new List<Gem>();
                foreach (var _gemclass in iList_GemClz)
                {
                        // Each GemClass goes into the List<Gem> through the conversion that the
                        // Gem and GemClass types provide.
                        _mList.Add(_gemclass);
                }
                return _mList;
        }
        public List<GemClass> GetList_TranslateBy(List<Gem> iList_Gemstone)
        {
                var _list = new List<GemClass>();
                // The declared foreach type makes each Gem go through an explicit conversion to
                // GemClass.
                foreach (GemClass _gemclass in iList_Gemstone)
                {
                        _list.Add(_gemclass);
                }
                return _list;
        }
        public List<ComposeReview> GetList_ComposeReview()
        {
                // Rows without a compoundGem are dropped here because ToComposeData reads
                // compoundGem.itemID.
                List<GemCompoundData> _gemCompoundDatas =
                        Singleton<SettingsModule>.Ins.GetSettingsData<GemCompoundData>().Where(iSetting => iSetting.compoundGem != null).ToList();
                List<ComposeReview> _list = new List<ComposeReview>(_gemCompoundDatas.Count);
                foreach (GemCompoundData iGemData in _gemCompoundDatas)
                {
                        // Adds one ComposeResult per remaining row, in settings table order.
                        _list.Add(new ComposeResult(ToComposeData(iGemData)));
                }
                return _list;
        }

        private ComposeData ToComposeData(GemCompoundData iGemCompoundData)
        {
                // Maps one settings row to a single-material recipe: the material gem's itemID and
                // amount as input, and exactly one of the compound gem as output.
                return new ComposeData()
                {
                        composeID = iGemCompoundData.gemCompoundID,
                        materialID1 = iGemCompoundData.materialGem.itemID, materialAmount1 = iGemCompoundData.amount,
                        outputTargetItem = iGemCompoundData.compoundGem.itemID, outputTargetAmount = 1
                };
        }
}
