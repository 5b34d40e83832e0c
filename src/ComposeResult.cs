/*
 * Models one compose recipe from its ComposeData. A ResultObj wraps the output preview and count,
 * and one ResourceObj per input wraps the owned-item preview and its required count. Feasibility
 * is built up from the inputs: each ResourceObj compares its preview's Count() with its required
 * count. ComposeResult then requires every input to be met for IsCanCompose, and takes the
 * smallest per-input quotient for GetMaxComposeCount. Name and GetCount_ResultObj both read the
 * result preview through ToReview.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using static PreviewModule;
using static RPSUtility;
using ExcelEnum;

public sealed class ComposeResult : ComposeReview
{
    private ComposeData m_composeSetting;
    private List<ResourceObj> m_list_ResourceObjs;
    private ResultObj m_resultObj;

    /// <summary>
    /// Captures the setting, builds the result wrapper from its ResultSetting, then fills the input
    /// list. The 6 passed to the list is only an initial capacity, so recipes with more inputs
    /// still fit.
    /// </summary>
    public ComposeResult(ComposeData iComposeSetting)
    {
        m_composeSetting = iComposeSetting;
        m_resultObj = new ResultObj(m_composeSetting.ResultSetting);
        m_list_ResourceObjs = new List<ResourceObj>(6);
        OnSetResourceObjs();
    }

    /// <summary>
    /// Rebuilds the input list from the setting on every call, creating fresh ResourceObj
    /// instances. Any preview set earlier through SetResource is discarded, and each new instance
    /// fetches its preview again.
    /// </summary>
    public void OnSetResourceObjs()
    {
        if (m_list_ResourceObjs.Count > 0)
        {
            m_list_ResourceObjs.Clear();
        }

        foreach (var t_ComposeRescource in m_composeSetting.GetList_ResourceObj())
        {
            m_list_ResourceObjs.Add(new ResourceObj(t_ComposeRescource));
        }
    }

    public void OnUpdateCount_ResultObj()
    {
        m_resultObj.PreviewObj.Count();
    }

    public int ID
    {
        get
        {
            return m_composeSetting.composeID;
        }
    }

    public string Name
    {
        get
        {
            // The display name is the ToString of the result preview, so it follows whatever that
            // PreviewBase prints.
            return this.ToReview().ToString();
        }
    }

    public bool IsComposeEq()
    {
        return m_composeSetting.IsComposeEquip();
    }

    public bool IsItem()
    {
        return m_composeSetting.ResultSetting.IsData<ItemData>();
    }

    public int GetCount_ResultObj()
    {
        return this.ToReview().Count();
    }

    public List<ResourceObj> GetList_ResourceObj()
    {
        return m_list_ResourceObjs;
    }

    public ResultObj GetResultObj()
    {
        return m_resultObj;
    }

    public override PreviewBase ToReview()
    {
        return GetResultObj().PreviewObj;
    }

    /// <summary>
    /// The red dot appears only for recipes that are not role-transfer types and whose inputs all
    /// suffice.
    /// </summary>
    public override bool IsRedDot()
    {
        return !m_composeSetting.IsRoleTransferType() && IsCanCompose();
    }

    /// <summary>
    /// Fails at the first input whose owned count is below its requirement. A recipe with no inputs
    /// also returns false, so an empty recipe is never composable.
    /// </summary>
    public bool IsCanCompose()
    {
        foreach (var t_ResourceObj in m_list_ResourceObjs)
        {
            if (t_ResourceObj.IsNotEnough())
            {
                return false;
            }
        }

        return m_list_ResourceObjs.Count > 0;
    }

    /// <summary>
    /// Starts at int.MaxValue when inputs exist so the first quotient always replaces it, then
    /// keeps the smallest; with no inputs it returns 0. Example: inputs needing 3 and 2 with 10 and
    /// 5 owned give 10/3 = 3 and 5/2 = 2, so the result is 2 composes.
    /// </summary>
    public int GetMaxComposeCount()
    {
        int t_MaxCount = m_list_ResourceObjs.Count > 0 ? int.MaxValue : 0;

        foreach (var t_ResourceObj in m_list_ResourceObjs)
        {
            int t_CurrCount = t_ResourceObj.GetCanComposeCount();

            if (t_CurrCount < t_MaxCount)
            {
                t_MaxCount = t_CurrCount;
            }
        }

        return t_MaxCount;
    }

    public class ResultObj
    {
        private PreviewBase m_previewObj;
        private int m_composeResultCount;

        public ResultObj(ComposeProgram iComposeProgram)
        {
            m_composeResultCount = iComposeProgram.Count;
            m_previewObj = Convert.ToPreviewBase(iComposeProgram.GetSettingID(), m_composeResultCount);
        }

        public PreviewBase PreviewObj
        {
            get
            {
                return m_previewObj;
            }
        }

        public int ComposeCount
        {
            get
            {
                return m_composeResultCount;
            }
        }
    }

    public class ResourceObj
    {
        private PreviewBase m_previewObj;
        private ComposeProgram m_composeRescource;

        public ResourceObj(ComposeProgram iComposeRescource)
        {
            m_composeRescource = iComposeRescource;
            SetObjSettingFromModule();
        }

        public PreviewBase PreviewObj
        {
            get
            {
                return m_previewObj;
            }
        }

        public int ComposeRequestCount
        {
            get
            {
                return m_composeRescource.Count;
            }
        }

        public EquipData ComposeEquip
        {
            get
            {
                return m_composeRescource.ToSetting<EquipData>();
            }
        }

        public int CurrentCount
        {
            get
            {
                return m_previewObj.Count();
            }
        }

        /// <summary>
        /// Integer division truncates, so 7 owned with 3 required gives 2. A required count of 0
        /// throws DivideByZeroException.
        /// </summary>
        public int GetCanComposeCount()
        {
            return CurrentCount / ComposeRequestCount;
        }

        public bool IsNotEnough()
        {
            return CurrentCount < ComposeRequestCount;
        }

        /// <summary>
        /// Fetches a preview only when none is set or its SID is negative, so repeat calls keep an
        /// existing valid preview. Only item and equipment inputs get one. Any other kind just logs
        /// an error and leaves the preview unchanged, which is null on first construction.
        /// </summary>
        public void SetObjSettingFromModule()
        {
            if (m_previewObj == null || m_previewObj.SID < 0)
            {
                if (this.IsItem() || this.IsEquip())
                {
                    SetResource(m_composeRescource.ToPrevieObjByOwned());
                }
                else
                {
                    Debug.LogError("關聯異常，請確認登入時是否有ComposeData表的檢查錯誤");
                }
            }
        }

        public void SetResource(PreviewBase iPreviewObj)
        {
            m_previewObj = iPreviewObj;
        }

        /// <summary>
        /// For item and equipment inputs, flags the owned bag entry behind the preview as selected;
        /// other kinds are left untouched.
        /// </summary>
        public void OnCheckState()
        {
            if (this.IsEquip() || this.IsItem())
            {
                SetCheckState(this.PreviewObj.ToGameSupply<BagGoods>());
            }
            else
            {

            }
        }

        public bool IsEquip()
        {
            return m_composeRescource.IsData<EquipData>();
        }

        public bool IsItem()
        {
            return m_composeRescource.IsData<ItemData>();
        }

        public bool IsGem()
        {
            return m_composeRescource.IsData<GemTypeData>();
        }

        /// <summary>
        /// Only item inputs can be equipment fragments, and the check is delegated to the item's
        /// ItemData.
        /// </summary>
        public bool IsComposeEqFragment()
        {
            if (IsItem())
            {
                return m_composeRescource.ToSetting<ItemData>().IsEquipPieces();
            }
            else
            {
                return false;
            }
        }

        public Equip ToEquip()
        {
            return PreviewObj.ToGameSupply<Equip>();
        }

        /// <summary>
        /// Returns a new Item with the owned entry's serial and item IDs, but its amount is the
        /// compose count times the requirement; 4 composes needing 3 each gives 12.
        /// </summary>
        public Item ToItem(int iComposeCount)
        {
            var t_Item = PreviewObj.ToGameSupply<Item>();

            return new Item(t_Item.serialID, t_Item.itemID, iComposeCount * ComposeRequestCount);
        }

        private void SetCheckState(BagGoods iBagGoods)
        {
            iBagGoods.beSelected = true;
        }
    }
}
