/*
 * Builds reward previews from four kinds of sources: draw machine settings, raw object ID arrays,
 * OtherRewardData rows and GetObjClass. Each source is first flattened into private Adapter
 * records that carry an object ID and an amount. ToPreviewObjData then sorts each ID into the
 * role, item or equipment category using the ExtendFunction checks, wraps it in a PreviewBase
 * subclass and sorts each category with that subclass's CompareTo. MergePreviewObj joins the three
 * sorted lists in the order equipment, items, roles. GetID2GetObjClass turns the same Adapter
 * lists into GeneralObjClass game objects instead, and also accepts gems. The nested PreviewBase
 * types supply the ordering and the owned-count queries used by those lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;

public class PreviewModule : DataModuleBase
{
    /// <summary>
    /// Single-draw setting rows, filled only by Start; GetDrawCardReward filters these.
    /// </summary>
    List<DrawSingleData> m_list_SingleDrawReward;

    public PreviewModule()
    {

    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
        throw new System.NotImplementedException();
    }

    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Loads every DrawSingleData row. Until this runs the field is null, and GetDrawCardReward
    /// then yields empty lists, because GetListData treats a null list as empty.
    /// </summary>
    void Start()
    {
        m_list_SingleDrawReward = Singleton<SettingsModule>.Ins.GetSettingsData<DrawSingleData>();
    }


    /// <summary>
    /// Gathers the objects that can come from a draw machine. The machine's three single-draw phase
    /// IDs and its ten-draw ID go into a set, so any repeated ID counts once. Every single-draw row
    /// whose drawID is in that set contributes its objectID. The Adapters are left with DropAmount
    /// 0, so item previews from here get amount 0.
    /// </summary>
    public PreviewObjData GetDrawCardReward(int iDrawMachineID)
    {
        DrawMachineData drawMachine = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<DrawMachineData>(ExcelEnum.DrawMachineData.drawMachineID, iDrawMachineID);

        HashSet<int> hs_ID = new HashSet<int>();
        hs_ID.Add(drawMachine.drawSinglePhase1);
        hs_ID.Add(drawMachine.drawSinglePhase2);
        hs_ID.Add(drawMachine.drawSinglePhase3);
        hs_ID.Add(drawMachine.drawTenReward);

        List<Adapter> list_RewardID = new List<Adapter>();
        list_RewardID.AddRange(
            GetListData(m_list_SingleDrawReward, (iSingle) =>
            {
                return hs_ID.Contains(iSingle.drawID) ? new Adapter() { ObjId = iSingle.objectID } : null;
            }));

        // Adapter equality uses only ObjId, so an object listed under several draw IDs ends up in
        // the preview once.
        HashSet<Adapter> hs_Reward = new HashSet<Adapter>();
        foreach (Adapter rewardID in list_RewardID)
        {
            hs_Reward.Add(rewardID);
        }

        return ToPreviewObjData(new List<Adapter>(hs_Reward));
    }

    /// <summary>
    /// Each ID becomes an Adapter with DropAmount 0 and no de-duplication. The capacity of 5 is
    /// only an initial size.
    /// </summary>
    public PreviewObjData GetPreviewObjDataBy(int[] iAry_ObjID)
    {
        List<Adapter> listTemp = new List<Adapter>(5);
        for (int i = 0; i < iAry_ObjID.Length; i++)
        {
            listTemp.Add(new Adapter() { ObjId = iAry_ObjID[i] });
        }

        return ToPreviewObjData(listTemp);
    }


    public List<PreviewBase> GetList_PreviewBaseBy(int[] iAry_ObjID)
    {
        PreviewObjData list_Reward = GetPreviewObjDataBy(iAry_ObjID);
        return MergePreviewObj(list_Reward);
    }
    public List<PreviewBase> GetList_PreviewBaseBy(List<OtherRewardData> iList_OtherRewardSettings)
    {
        PreviewObjData list_Reward = ToPreviewObjData(GetListData(iList_OtherRewardSettings));
        return MergePreviewObj(list_Reward);
    }
    public List<PreviewBase> GetList_PreviewBaseBy(GetObjClass iGetObjClass)
    {
        PreviewObjData list_Reward = ToPreviewObjData(GetListData(iGetObjClass));
        return MergePreviewObj(list_Reward);
    }

    /// <summary>
    /// Each category list is already sorted by ToPreviewObjData. The merged list keeps them grouped
    /// as equipment, then items, then roles.
    /// </summary>
    List<PreviewBase> MergePreviewObj(PreviewObjData iPreviewObjData)
    {
        List<PreviewBase> list = new List<PreviewBase>(10);
        list.AddRange(iPreviewObjData.List_PreviewEq);
        list.AddRange(iPreviewObjData.List_PreviewItem);
        list.AddRange(iPreviewObjData.List_PreviewRole);

        return list;
    }

    /// <summary>
    /// Builds GeneralObjClass objects from the rows, taking chgToObjID as the ID and maxAmount as
    /// the item amount.
    /// </summary>
    public GeneralObjClass GetObj_OtherRewardSetting(List<OtherRewardData> iList_OtherRewardSettings)
    {
        return GetID2GetObjClass(GetListData(iList_OtherRewardSettings));
    }

    List<Adapter> GetListData(List<OtherRewardData> iList_OtherRewardSettings)
    {
        return GetListData(iList_OtherRewardSettings,
            (iOtherRewardSetting) => {
                return new Adapter() { ObjId = iOtherRewardSetting.chgToObjID, DropAmount = iOtherRewardSetting.maxAmount };
            });
    }
    /// <summary>
    /// Only the equip, role and item lists are read. Equipment and roles count 1 each, and items
    /// carry their itemAmount.
    /// </summary>
    List<Adapter> GetListData(GetObjClass iGetObjClass)
    {
        List<Adapter> listTemp = new List<Adapter>(10);

        listTemp.AddRange(
            GetListData(iGetObjClass.equipList, (iEqClz) => {
                return new Adapter() { ObjId = iEqClz.equipID, DropAmount = 1 };
            })
            );

        listTemp.AddRange(
            GetListData(iGetObjClass.roleList, (iRoleClz) => {
                return new Adapter() { ObjId = iRoleClz.roleID, DropAmount = 1 };
            })
            );

        listTemp.AddRange(
            GetListData(iGetObjClass.itemList, (iItemClz) => {
                return new Adapter() { ObjId = iItemClz.itemID, DropAmount = iItemClz.itemAmount };
            })
            );

        return listTemp;
    }
    /// <summary>
    /// A null source list gives an empty result. A null from the mapping function drops that
    /// element, which lets GetDrawCardReward use the mapping as a filter.
    /// </summary>
    List<Adapter> GetListData<T>(List<T> iList_Generic, Func<T, Adapter> iPredicateFunc)
    {
        List<Adapter> list = new List<Adapter>();
        if (iList_Generic != null)
        {
            foreach (T iGeneric in iList_Generic)
            {
                Adapter outValue = iPredicateFunc(iGeneric);
                if (outValue != null)
                {
                    list.Add(outValue);
                }
            }
        }


        return list;
    }

    /// <summary>
    /// Hash and equality use ObjId alone, so two Adapters with the same ID and different DropAmount
    /// count as duplicates in a HashSet.
    /// </summary>
    class Adapter
    {
        public int ObjId;
        public int DropAmount;

        public override int GetHashCode()
        {
            return this.ObjId;
        }

        public override bool Equals(object obj)
        {
            return this.ObjId.Equals((obj as Adapter).ObjId);
        }
    }

    /// <summary>
    /// The checks run in order role, item, equipment, and the first match decides the category. IDs
    /// that match none of the three are left out. Each list is sorted with the PreviewBase
    /// CompareTo overrides.
    /// </summary>
    PreviewObjData ToPreviewObjData(List<Adapter> iList_RewardID)
    {
        PreviewObjData list_Reward = new PreviewObjData();

        foreach (Adapter reward in iList_RewardID)
        {
            if (ExtendFunction.IsRoleMain(reward.ObjId))
            {
                list_Reward.List_PreviewRole.Add(RPSUtility.Convert.ToPreviewRole(reward.ObjId));
            }
            else if (ExtendFunction.IsItem(reward.ObjId))
            {
                list_Reward.List_PreviewItem.Add(RPSUtility.Convert.ToPreviewItem(reward.ObjId, reward.DropAmount));
            }
            else if (ExtendFunction.IsEquip(reward.ObjId))
            {
                list_Reward.List_PreviewEq.Add(RPSUtility.Convert.ToPreviewEq(reward.ObjId));
            }
        }
        list_Reward.List_PreviewRole.Sort();
        list_Reward.List_PreviewItem.Sort();
        list_Reward.List_PreviewEq.Sort();
        return list_Reward;
    }

    /// <summary>
    /// Same classification as ToPreviewObjData plus a gem branch. Equipment is always created with
    /// amount 1, while items keep their DropAmount.
    /// </summary>
    GeneralObjClass GetID2GetObjClass(List<Adapter> iList_RewardID)
    {
        GeneralObjClass generalObjClass = new GeneralObjClass();

        foreach (Adapter reward in iList_RewardID)
        {
            if (ExtendFunction.IsRoleMain(reward.ObjId))
            {
                RoleMain roleMain = new RoleMain(reward.ObjId);
                generalObjClass.roleList.Add(roleMain);
            }
            else if (ExtendFunction.IsItem(reward.ObjId))
            {
                Item itemMain = new Item(reward.ObjId, reward.DropAmount);
                generalObjClass.itemList.Add(itemMain);
            }
            else if (ExtendFunction.IsEquip(reward.ObjId))
            {
                Equip equipMain = new Equip(reward.ObjId, 1);
                generalObjClass.equipList.Add(equipMain);
            }
            else if (ExtendFunction.IsGem(reward.ObjId))
            {
                Gem gemMain = new Gem(reward.ObjId);
                generalObjClass.gemList.Add(gemMain);
            }
        }

        return generalObjClass;
    }

    /// <summary>
    /// Starts at the initial role and follows each next-step model until none remains, collecting
    /// every stage. The stages are then sorted by eQuality ascending. List.Sort is not stable, so
    /// stages of equal quality may not keep chain order.
    /// </summary>
    public List<RoleMain> GetRoleListByInfo(RoleInfoData iRoleinfo)
    {
        RoleMain rm = RoleMain.GetInitialRole(iRoleinfo);
        List<RoleMain> rmList = new List<RoleMain>() { rm };
        while (rm.IsExistNextStepModel())
        {

            rm = rm.GetNextStepRoleMain();
            rmList.Add(rm);
        }
        rmList.Sort((iRole1, iRole2) =>
        {
            return iRole1.eQuality.CompareTo(iRole2.eQuality);
        });
        return rmList;
    }

    public List<RoleMain> GetAllRoleList()
    {
        // Rows with initialRoleMainID of -1 are excluded. Each remaining row's role comes from
        // RoleMainModule, and the result is sorted by RoleInfoID ascending.
        List<RoleInfoData> initialRoleList = Singleton<SettingsModule>.Ins.GetSettingsData<RoleInfoData>().Where(_info => _info.initialRoleMainID != -1).ToList();

        List<RoleMain> roleList = new List<RoleMain>();

        initialRoleList.ForEach(_info => {
            roleList.Add(Singleton<RoleMainModule>.Ins.GetRoleByInfoID(_info.roleID));
        });

        roleList.Sort((iRole1, iRole2) =>
        {
            return iRole1.RoleInfoID.CompareTo(iRole2.RoleInfoID);
        });
        return roleList;
    }

    public abstract class PreviewBase : IComparable
    {
        protected PreviewBase()
        {

        }

        public virtual int Count()
        {
            return 0;
        }

        public virtual int SID
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns the wrapped object cast with "as", so a T that doesn't match the wrapped type
        /// gives null.
        /// </summary>
        public T ToGameSupply<T>() where T : class
        {
            return GetGameSupply() as T;
        }

        protected abstract object GetGameSupply();

        public abstract int CompareTo(object obj);
    }
    public abstract class PreviewReward<T> : PreviewBase
    {
        T m_drawResult;

        public PreviewReward(T iDrawResult)
            : base()
        {
            this.m_drawResult = iDrawResult;
        }

        protected override object GetGameSupply()
        {
            return ToReward();
        }

        protected abstract int CompareTo(T iGenericData);

        public T ToReward()
        {
            return m_drawResult;
        }

        /// <summary>
        /// Returns whether the values are equal and outputs the comparison result. This lets the
        /// subclasses chain checks and keep the first nonzero result.
        /// </summary>
        protected bool IsEqual(int iValue1, int iValue2, out int iOut_CompareValue)
        {
            iOut_CompareValue = iValue1.CompareTo(iValue2);
            return iOut_CompareValue == 0;
        }


        /// <summary>
        /// The argument is cast to PreviewReward&lt;T&gt; for the same T. Comparing two different
        /// preview types, for example in a sort over the merged list, throws InvalidCastException.
        /// </summary>
        public override int CompareTo(object iDataObj)
        {
            return CompareTo(((PreviewReward<T>)iDataObj).ToReward());
        }
    }


    public sealed class PreviewEq : PreviewReward<Equip>
    {
        int m_cacheEquipGroupAmount = 0;
        int m_cacheEquipAmount = -1;

        public PreviewEq(Equip iEquip)
            : base(iEquip)
        {

        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first unequal field, leaving that comparison in
        /// result. Quality and Tier compare the other equip against this one, so higher values sort
        /// first. For example, this Qualty 3 against other 5 gives 5.CompareTo(3) = 1, so this
        /// sorts after. EquipPart compares this against the other, so it sorts ascending, and
        /// equipID sorts descending.
        /// </summary>
        protected override int CompareTo(Equip iEquip2)
        {
            int result = 0;
            if (
                IsEqual(iEquip2.Qualty, ToReward().Qualty, out result) &&
                IsEqual(iEquip2.Tier, ToReward().Tier, out result) &&
                IsEqual(ToReward().EquipPart, iEquip2.EquipPart, out result)
            )
            {
                return iEquip2.equipID.CompareTo(ToReward().equipID);
            }
            else
            {
                return result;
            }
        }

        public override string ToString()
        {
            return ToReward().Name;
        }

        /// <summary>
        /// Recomputes the same-group count only when the total equipment amount has changed since
        /// the last call. The cache starts at -1, so the first call computes the count unless the
        /// total is itself -1.
        /// </summary>
        public override int Count()
        {
            int equipAmount = Singleton<EquipModule>.Ins.GetEquipAmount_All();
            if (m_cacheEquipAmount != equipAmount)
            {
                m_cacheEquipAmount = equipAmount;
                m_cacheEquipGroupAmount = Singleton<EquipModule>.Ins.GetCount_SameGroup(ToReward().EquipDataSetting);
            }
            return m_cacheEquipGroupAmount;
        }

        public override int SID
        {
            get
            {
                return this.ToReward().numberSerialID;
            }
        }
    }

    public sealed class PreviewItem : PreviewReward<Item>
    {
        public PreviewItem(Item iItem)
            : base(iItem)
        {

        }

        /// <summary>
        /// Higher eQuality sorts first, and on equal quality a higher itemID sorts first.
        /// </summary>
        protected override int CompareTo(Item iItem2)
        {
            int result;
            if (
                IsEqual((int)iItem2.eQuality, (int)ToReward().eQuality, out result)
            )
            {
                return iItem2.itemID.CompareTo(ToReward().itemID);
            }
            else
            {
                return result;
            }
        }

        public override string ToString()
        {
            return ToReward().Name;
        }

        /// <summary>
        /// Reads the current amount held in ItemModule on every call, with no caching.
        /// </summary>
        public override int Count()
        {
            return Singleton<ItemModule>.Ins.GetItem(ToReward().itemID).amount;
        }

        public override int SID
        {
            get
            {
                return this.ToReward().serialID;
            }
        }
    }

    public sealed class PreviewRole : PreviewReward<RoleMain>
    {
        public PreviewRole(RoleMain iRole)
            : base(iRole)
        {

        }

        /// <summary>
        /// eRear and then RoleInfoID are both compared other-against-this, so both sort descending.
        /// </summary>
        protected override int CompareTo(RoleMain iRole2)
        {
            int result = iRole2.eRear.CompareTo(ToReward().eRear);
            if (result == 0)
            {
                return iRole2.RoleInfoID.CompareTo(ToReward().RoleInfoID);
            }
            else
            {
                return result;
            }
        }

        public override string ToString()
        {
            return ToReward().Name;
        }
    }

    public class PreviewGem : PreviewReward<Gem>
    {
        public PreviewGem(Gem iGem)
            : base(iGem)
        {
        }

        /// <summary>
        /// Compares this against the other, so gems sort by TypeID ascending.
        /// </summary>
        protected override int CompareTo(Gem iGem)
        {
            return ToReward().TypeID.CompareTo(iGem.TypeID);
        }

        public override int SID
        {
            get
            {
                return this.ToReward().SerialID;
            }
        }

        public override string ToString()
        {
            return ToReward().Name;
        }
    }

    public class PreviewEmpty : PreviewReward<Empty>
    {
        /// <summary>
        /// The constructor is private, so this shared instance is the only PreviewEmpty.
        /// </summary>
        public static readonly PreviewEmpty Empty = new PreviewEmpty(new Empty());

        PreviewEmpty(Empty iDrawResult)
            : base(iDrawResult)
        {

        }

        /// <summary>
        /// Compares the hash codes of the two Empty instances, which gives 0 when the shared
        /// instance is compared with itself.
        /// </summary>
        protected override int CompareTo(Empty iGenericData)
        {
            return this.ToReward().GetHashCode().CompareTo(iGenericData.GetHashCode());
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    public class Empty
    {

    }

    /// <summary>
    /// Holds one list per category. Each list receives only one preview subclass, which keeps the
    /// type cast in CompareTo valid when a list is sorted.
    /// </summary>
    public class PreviewObjData
    {
        public List<PreviewBase> List_PreviewEq = new List<PreviewBase>(10);
        public List<PreviewBase> List_PreviewItem = new List<PreviewBase>(10);
        public List<PreviewBase> List_PreviewRole = new List<PreviewBase>(10);
    }
}

public class GeneralObjClass
{
    public List<RoleMain> roleList = new List<RoleMain>(10);
    public List<Item> itemList = new List<Item>(10);
    public List<Equip> equipList = new List<Equip>(10);
    public List<Gem> gemList = new List<Gem>(10);

    /// <summary>
    /// Counts entries across the four lists; item amounts are not summed.
    /// </summary>
    public int GetAmount_AllObj()
    {
        return this.roleList.Count + this.itemList.Count + this.equipList.Count + this.gemList.Count;
    }
}
