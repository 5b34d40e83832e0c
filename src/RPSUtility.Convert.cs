/*
 * Converts between the server's packet classes (SkillClass, RoleClass, EquipClass, ItemClass,
 * GemClass, CostumeClass, GetObjClass and the login and server-list packets) and the client's game
 * objects (RoleMain, Equip, Item, Gem, Costume and the preview wrappers). It also maps quality,
 * rarity, element and job values to text colours, asset keys and sound names, and offers a few
 * rounding helpers. Convert holds no fields, and every method is static, so calls need no
 * particular order. Lookups of settings rows go through Singleton<SettingsModule>. Reward rows
 * flow through SetGetObj into a GetObjClass, which ToCardBackGround then turns into draw cards.
 * Role packets flow through ToRoleLvCstrct and ToSkillLvArray into RoleMain objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using com.teldatia.game.protobuf;
using eGameText;
using eGameText.UIPhrase;

public static partial class RPSUtility
{
    /// <summary>
    /// Nested static class, so callers reach these helpers as RPSUtility.Convert.X. Skill-level
    /// arrays move through three forms here: the client int array indexed by skill type, the
    /// five-level SkillClass packet, and the Skill objects.
    /// </summary>
    public static class Convert
    {
        // ====== 角色技能轉換 ======


        public static int[] ToSkillLvArray(SkillClass iSkillClass)
        {
            // Starts from the default levels, so a null or incomplete SkillClass still gives a
            // full array.
            int[] arrySkillLv = RoleMain.GetDefault_Skill_Lv_Array();

            // A null SkillClass is logged as an error but never thrown, so callers such as
            // ToRoleLvCstrct(RoleClass) always get an array back.
            if (iSkillClass == null)
            {
                Debug.LogError("Server 資料 SkillClass是null");
                return arrySkillLv;
            }
            // A default array shorter than 9 would throw here. The catch returns whatever slots
            // were filled before the failure.
            try
            {

                // 一般正常走法就是抓取雙主動XD以及單XR，剩下固定1.
                arrySkillLv[0] = 1;             // SkillEnum.eSkillType.normalAttack
                // Slots 0, 1 and 6 are forced to 1 whatever the server sent, because SkillClass
                // carries only five levels: active, loop, passive1, passive2 and awakening.
                arrySkillLv[1] = 1;             // SkillEnum.eSkillType.move
                // 主動技
                arrySkillLv[2] = iSkillClass.activeLV;          // SkillEnum.eSkillType.active1
                // These fixed positions pair with the enum-indexed reads in ToSkillClz(int[]). A
                // round trip keeps the same levels only while the SkillEnum values equal these
                // positions.
                arrySkillLv[3] = iSkillClass.loopLV;            // SkillEnum.eSkillType.loop
                // 被動技
                arrySkillLv[4] = iSkillClass.passive1LV;        // SkillEnum.eSkillType.passive1
                arrySkillLv[5] = iSkillClass.passive2LV;        // SkillEnum.eSkillType.passive2

                // The slot named noPosibility has no field in SkillClass, so it is always reset to
                // 1 here.
                arrySkillLv[6] = 1;             // SkillEnum.eSkillType.noPosibility
                // 覺醒
                arrySkillLv[7] = iSkillClass.awakeningLV;       // SkillEnum.eSkillType.awake
                // The sub-awakening skill always shares the main awakening level.
                arrySkillLv[8] = iSkillClass.awakeningLV;       // SkillEnum.eSkillType.awakeSub
            }
            catch (Exception E)
            {
                // The log text is the same for any exception. The exception's own text on the next
                // line is the only clue to what actually failed.
                Debug.LogError("Skill null");
                Debug.LogError(E.ToString());
                return arrySkillLv;
            }
            // On the normal path this is the default array with all nine slots overwritten.
            return arrySkillLv;
        }

        /// <summary>
        /// Reads the role's full level array and keeps only the five levels that SkillClass can
        /// hold. The fixed slots and awakeSub are not sent.
        /// </summary>
        public static SkillClass ToSkillClz(RoleMain iRole)
        {
            return ToSkillClz(iRole.GetAllSkillLv());
        }

        /// <summary>
        /// Example round trip: an array with awake 5 and awakeSub 3 packs to awakeningLV 5, and
        /// ToSkillLvArray later fills both slots with 5, so the separate awakeSub level is lost.
        /// </summary>
        public static SkillClass ToSkillClz(int[] iArr_SkillLv)
        {
            // A fresh packet is built on every call, so changing it never touches the source
            // array.
            SkillClass skillClass = new SkillClass();
            // Indexes by skill type, so the array must be at least as long as the largest of these
            // enum values.
            skillClass.activeLV         = iArr_SkillLv[(int)SkillEnum.eSkillType.active1]; 
            skillClass.awakeningLV      = iArr_SkillLv[(int)SkillEnum.eSkillType.awake]; 
            skillClass.loopLV         = iArr_SkillLv[(int)SkillEnum.eSkillType.loop];
            skillClass.passive1LV       = iArr_SkillLv[(int)SkillEnum.eSkillType.passive1]; 
            skillClass.passive2LV       = iArr_SkillLv[(int)SkillEnum.eSkillType.passive2]; 
            return skillClass;
        }

        /// <summary>
        /// Gives the same result as ToSkillClz(RoleMain.GetDefault_Skill_Lv_Array()), with the same
        /// five reads written out.
        /// </summary>
        public static SkillClass ToDefaultSkillClz()
        {
            int[] arrySkillLv = RoleMain.GetDefault_Skill_Lv_Array();
            SkillClass skillClass = new SkillClass();
            skillClass.activeLV = arrySkillLv[(int)SkillEnum.eSkillType.active1];
            skillClass.awakeningLV = arrySkillLv[(int)SkillEnum.eSkillType.awake];
            skillClass.loopLV = arrySkillLv[(int)SkillEnum.eSkillType.loop];
            skillClass.passive1LV = arrySkillLv[(int)SkillEnum.eSkillType.passive1];
            skillClass.passive2LV = arrySkillLv[(int)SkillEnum.eSkillType.passive2];
            return skillClass;
        }


       

        /// <summary>
        /// A skill type outside the array throws IndexOutOfRange. Null entries keep their default
        /// level.
        /// </summary>
        public static  int[] ToSkillLv(Skill[] iAry_RoleSkill)
        {

            // Slots that no Skill names keep their default level, so a partial skill list still
            // yields a full array.
            int[] arrySkillLv = RoleMain.GetDefault_Skill_Lv_Array();

            // A null array throws here. When two skills share a type, the later one overwrites the
            // earlier.
            foreach (Skill c in iAry_RoleSkill)
            {
                if (c != null)
                {//如果出錯，就會預設為0XD-
                    // The skill type's integer value is the slot index, so this relies on the same
                    // enum-to-index layout as ToSkillClz.
                    arrySkillLv[((int)c.SkillType)] = c.Level;
                }
            }
            return arrySkillLv;
        }
        
        // 資源Class
        // 版號
        // ---------------------

        #region  Class型態 轉換
        /// <summary>
        /// 目前一北只取第一個 GetObjClass，將使用時候，改呼叫 GetObjClassMany_to_One
        /// </summary>
        /// <param name="iGetObjClassList"></param>
        /// <returns></returns>
        public static GetObjClass GetObjClassMany_to_One(List<GetObjClass> iGetObjClassList)
        {
            // A single entry is returned as is, with no copy, so later changes affect the caller's
            // object. An empty list gives a new empty object.
            if (iGetObjClassList.Count == 1)
            {
                return iGetObjClassList[0];
            }

            // Combines the entries by appending each source's lists in input order. The item lists
            // of the first entry come first, then those of the second, and so on.
            GetObjClass outputGetObjClass = new GetObjClass();
            // A null element in the list throws on its first list access.
            foreach (GetObjClass cGetObjClass in iGetObjClassList)
            {
                //將所有的一一塞到 同一個 GetObjClass 
                outputGetObjClass.itemList.AddRange(cGetObjClass.itemList);
                // The equip, gem, role and costume lists are appended in the same way as the
                // items, each to its own list in the output.
                outputGetObjClass.equipList.AddRange(cGetObjClass.equipList);
                outputGetObjClass.gemList.AddRange(cGetObjClass.gemList);
                outputGetObjClass.roleList.AddRange(cGetObjClass.roleList);
                outputGetObjClass.costumeList.AddRange(cGetObjClass.costumeList);
            }

            return outputGetObjClass;
        }


        /// <summary>
        /// Appends the second object's lists onto the first. Only iGetObjClass1 is changed, and
        /// iGetObjClass2 keeps its own entries.
        /// </summary>
        public static void  GetObjClass_Merge(GetObjClass iGetObjClass1,GetObjClass iGetObjClass2)
        {
            // When either argument is null, nothing is merged and the call returns silently.
            if (iGetObjClass1 == null || iGetObjClass2 == null)
            {
                return;
            }
            else
            {
                //將 ,iGetObjClass2 塞到 iGetObjClass1 
                iGetObjClass1.itemList.AddRange(iGetObjClass2.itemList);
                // The five lists are appended one to one. No list is deduplicated, so merging the
                // same object twice doubles its entries.
                iGetObjClass1.equipList.AddRange(iGetObjClass2.equipList);
                iGetObjClass1.gemList.AddRange(iGetObjClass2.gemList);
                iGetObjClass1.roleList.AddRange(iGetObjClass2.roleList);
                iGetObjClass1.costumeList.AddRange(iGetObjClass2.costumeList);
            }
        }

        /// <summary>
        /// 將 RPS規格 Data類別，轉換成backend 的server data類別
        /// </summary>
        /// <param name="iStageRewardDataList"></param>
        /// <returns></returns>
        public static GetObjClass ToGetObjClass(List<StageRewardData> iStageRewardDataList)
        {
            // Always returns a new object. A null or empty list gives one with no entries.
            GetObjClass cGetObjClass = new GetObjClass();
            if (iStageRewardDataList != null)
            {
                foreach (StageRewardData rewardData in iStageRewardDataList)
                {
                    // Each row's chgToObjID picks the category, and maxAmount is passed as the
                    // amount, which SetGetObj uses only for items.
                    SetGetObj(cGetObjClass, rewardData.chgToObjID, rewardData.maxAmount);
                }
            }

            return cGetObjClass;
        }

        public static GetObjClass ToGetObjClass(List<OtherRewardData> iRewardDataList)
        {
            // Same per-row conversion as the StageRewardData overload.
            GetObjClass cGetObjClass = new GetObjClass();
            // A null list throws, unlike the StageRewardData overload, which returns an empty
            // object.
            foreach (OtherRewardData rewardData in iRewardDataList)
            {
                SetGetObj(cGetObjClass, rewardData.chgToObjID, rewardData.maxAmount);
            }

            return cGetObjClass;
        }

        public static GetObjClass ToGetObjClass(List<ItemChangeData> iItemChangeDataList)
        {
            GetObjClass cGetObjClass = new GetObjClass();
            // As with OtherRewardData, a null list throws here instead of returning an empty
            // object.
            foreach (ItemChangeData rewardData in iItemChangeDataList)
            {
                SetGetObj(cGetObjClass, rewardData.chgToObjID, rewardData.maxAmount);
            }

            return cGetObjClass;
        }

        /// <summary>
        /// Sorts the ID into a list by its ID range. The first matching category wins, and unknown
        /// IDs are only logged.
        /// </summary>
        private static void SetGetObj(GetObjClass iGetObjClass, int iObjID, int iAmount)
        {
            if (ExtendFunction.IsItem(iObjID))
            {
                // Only items keep the amount. A reward of 3 for an equip ID still adds a single
                // equip entry, because the other categories ignore iAmount.
                iGetObjClass.itemList.Add(new ItemClass() { itemID = iObjID, itemAmount = iAmount });
            }
            else if (ExtendFunction.IsEquip(iObjID))
            {
                // Every granted equip starts at level 1. Only the ID is filled, with no serial ID.
                iGetObjClass.equipList.Add(new EquipClass() { equipID = iObjID, equipLV = 1 });//等級預設是1 ， 強化有每次強化，這裏預設即可
            }
            else if (ExtendFunction.IsGem(iObjID))
            {
                // Gems are added from their type ID alone.
                iGetObjClass.gemList.Add(new GemClass() { gemID = iObjID });
            }
            else if (ExtendFunction.IsRoleMain(iObjID))
            {
                // A role reward is built by constructing a RoleMain from the ID and converting it
                // with ToRoleClass. It therefore carries whatever star, level, experience and
                // skills that constructor sets.
                iGetObjClass.roleList.Add(ToRoleClass(new RoleMain(iObjID)));
            }
            else if (ExtendFunction.IsCostumes(iObjID))
            {
                // Costumes are added from their ID alone, like gems.
                iGetObjClass.costumeList.Add(new CostumeClass() { costumeID= iObjID });//這裏特殊
            }
            else
            {
                // An ID in no known range is left out of the result, so the returned object can
                // hold fewer entries than there were reward rows.
                Debug.LogWarning("It cant handle for setting id : " + iObjID);
            }
        }

        #region  有關 Item的class-轉換

        /// <summary>
        /// The packet's itemSid is not passed on, so the Item gets only an ID and an amount.
        /// </summary>
        public static Item ToItem(ItemClass iItemClass)
        {
            return new Item(iItemClass.itemID, iItemClass.itemAmount);
        }
        /// <summary>
        /// Reads the item ID and amount from the role's qualification setting, not from the role
        /// itself.
        /// </summary>
        public static Item ToItem(RoleMain iRole)
        {
            return new Item(iRole.QualificationSetting.returnItemID.itemID, iRole.QualificationSetting.returnItemAmount);
        }
        public static Item ToItem(ItemData iItemData, int iAmount)
        {
            // A null ItemData returns null instead of throwing, so callers must check the result.
            if (iItemData != null)
            {
                return new Item(iItemData.itemID, iAmount);
            }
            return null;
        }

        #endregion

        #region  有關 Equip的class-轉換
        public static Equip ToEquip(EquipClass iEquipClass)
        {
            // Unlike the Equip built in ToRoleMainForBattle, this keeps the serial ID and the
            // owning role's serial ID.
            return new Equip(iEquipClass.equipID, iEquipClass.equipSid, iEquipClass.equipLV, iEquipClass.roleSid);
        }

        /// <summary>
        /// Keeps the input order, and every ItemClass becomes exactly one Item. A null list throws.
        /// </summary>
        public static List<Item> ToItemList(List<ItemClass> iItemClassList)
        {
            List<Item> _arrayItem = new List<Item>();
            foreach (ItemClass cItemClass in iItemClassList)
            {
                _arrayItem.Add(ToItem(cItemClass));
            }
            return _arrayItem;
        }

        /// <summary>
        /// Null equips are skipped, so the result can be shorter than the input.
        /// </summary>
        public static List<EquipClass> ToEquipClz(List<Equip> iList_Equip)
        {
            List<EquipClass> list = new List<EquipClass>();
            foreach (Equip item in iList_Equip)
            {
                if (item != null)
                    list.Add(ToPacketClz(item));
            }
            return list;
        }

        /// <summary>
        /// Unlike ToEquipClz, null entries are not skipped, so a null EquipClass makes ToEquip
        /// throw.
        /// </summary>
        public static List<Equip> ToEquipList(List<EquipClass> iEquitClassList)
        {
            List<Equip> _arrayEquip = new List<Equip>();
            foreach (EquipClass cItemClass in iEquitClassList)
            {
                _arrayEquip.Add(ToEquip(cItemClass));
            }
            return _arrayEquip;
        }

        public static EquipData ToEquipData(Item iItem)
        {

            // Only equip fragments map to an equip. Any other item returns null.
            if (iItem.IsEquipPieces())
            {
                try
                {
                    // A missing fragment row makes the property read throw. That error is caught
                    // here and logged, and null is returned.
                    return RPSUtility.Logic.GetPiecesOfEquipSetting(iItem.itemID).outputTargetEquip;
                }
                catch
                {
                    // The log names the item and repeats its ID so the missing fragment row can be
                    // found in the data.
                    Debug.LogError("擁有武器碎片道具 : " + iItem.Name + " (ID: " + iItem.itemID + ") 但EquipFragmentData 的 itemID 找不到 " + iItem.itemID + " 可供查詢，請確保資料的完整以利作業");
                }
            }
            // Reached by any item that is not an equip fragment, and by a fragment whose lookup
            // failed.
            return null;
        }

        public static List<int> ToEquipSID(List<Equip> iList_Equip)
        {
            // A non-empty input maps each equip to its numberSerialID, in the same order.
            if (iList_Equip.Count > 0)
            {
                // A null equip in the list throws when its serial ID is read.
                return new List<int>(from iEq in iList_Equip
                                     select iEq.numberSerialID);
            }

            // An empty input still returns a new empty list. The 10 is capacity only, not content.
            return new List<int>(10);
        }

        /// <summary>
        /// Roughly the reverse of ToEquip: it copies the serial ID, type ID, level and owning
        /// role's serial ID.
        /// </summary>
        public static EquipClass ToPacketClz(Equip iEquip)
        {
            return new EquipClass()
            {
                equipSid = iEquip.numberSerialID,
                equipID = iEquip.equipID,
                equipLV = iEquip.equipLV,
                roleSid = iEquip.EquipRoleSID
            };
        }
        #endregion

        #region  有關 Item的class-轉換

        /// <summary>
        /// Unlike ToItem(ItemClass), this direction keeps the serial ID, so a round trip from
        /// ItemClass to Item and back drops itemSid.
        /// </summary>
        public static ItemClass ToPacketClz(Item iItem)
        {
            return new ItemClass()
            {
                itemSid = iItem.serialID,
                itemID = iItem.itemID,
                itemAmount = iItem.amount
            };
        }

        /// <summary>
        /// Looks up the SkillData row by the ID's string form in the skillID column.
        /// </summary>
        public static Skill ToGemSkill(int iSkillID)
        {
            if (iSkillID > 0)
            {
                // A skill ID of 0 or less means no gem skill and returns null. Gem skills are
                // always level 1 and use the passive1 slot.
                return new Skill(Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SkillData>(ExcelEnum.SkillData.skillID, iSkillID.ToString()), 1, 0, SkillEnum.eSkillType.passive1);
            }

            // Callers must be ready for null when the gem has no skill.
            return null;
        }

        /// <summary>
        /// Astrolabe skills are fixed at level 1 and use the passive2 slot, while gem skills use
        /// passive1.
        /// </summary>
        public static Skill ToAstrolableSkill(SkillData iSkillData)
        {
            return new Skill(iSkillData, 1, 0, SkillEnum.eSkillType.passive2);
        }

        #endregion


        #region  有關 Role的class-轉換
        public static RoleInfoData ToRoleInfo(Item iRolePieces)
        {
            // The piece's item ID is used as the lookup key.
            return ToRoleInfo(iRolePieces.itemID);
        }

        /// <summary>
        /// Looks up the role-info row whose roleShred column equals the given ID, so the argument
        /// must be a role-fragment item ID and not a role ID.
        /// </summary>
        public static RoleInfoData ToRoleInfo(int iRolePiecesID)
        {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<RoleInfoData>(ExcelEnum.RoleInfoData.roleShred, iRolePiecesID);
        }

        /// <summary>
        /// Looks up the settings row by role ID. What comes back for an unknown ID depends on
        /// GetSettingsObj_ByPrimaryKey.
        /// </summary>
        public static RoleMainData ToRoleData(int iRoleMainID)
        {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<RoleMainData>(ExcelEnum.RoleMainData.roleMainID, iRoleMainID);
        }

        public static int ToRoleInfoID(int iRoleMainID)
        {
            // A missing role ID makes the chained .info read throw.
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<RoleMainData>(ExcelEnum.RoleMainData.roleMainID, iRoleMainID).info.roleID;
        }

        /// <summary>
        /// Takes the fragment's item ID, finds its role info, builds the initial role and returns
        /// that role's qualification setting.
        /// </summary>
        public static RoleQualificationData ToQualification(ItemData iRolePieces)
        {
            try
            {
                // Any failure in the lookup chain is swallowed and yields empty qualification
                // data.
                return RoleMain.GetInitialRole(ToRoleInfo(iRolePieces.itemID)).QualificationSetting;
            }
            catch
            {
                return new RoleQualificationData();
            }
        }

        /// <summary>
        /// Unlike ToQualification, this has no catch, so any failure in the lookup reaches the
        /// caller.
        /// </summary>
        public static RoleMain ToRoleMain(Item iRolePieces)
        {
            return RoleMain.GetInitialRole(ToRoleInfo(iRolePieces));
        }



        /// <summary>
        /// Builds a role with the default serial ID and the given skill array and elite list.
        /// ToRoleLvCstrct(PVPTrainerData) uses it for each trainer team member.
        /// </summary>
        public static RoleMain ToElite(int iRoleMainID, int iStar, int iLv, int[] iArr_SkillLv, List<EnemyTypeData> iList_EnemyType)
        {
            return new RoleMain(
                RoleMain.GetDefault_Sid(),
                iRoleMainID,
                iStar,
                iLv,
                iArr_SkillLv,
                iList_EnemyType
               );
        }

        /// <summary>
        /// 以lv的方式，建構RoleMain
        /// </summary>
        /// <param name="iRoleMainID"></param>
        /// <param name="iStar"></param>
        /// <param name="iLv"></param>
        /// <returns></returns>
        public static RoleMain ToRoleLvCstrct(int iRoleMainID, int iStar, int iLv)
        {
            // Starts from the default skill levels, so the result has the same levels as the
            // defaults after the SkillClass round trip.
            return ToRoleLvCstrct(iRoleMainID, iStar, iLv, RoleMain.GetDefault_Skill_Lv_Array());
        }
        /// <summary>
        /// Goes through a RoleClass and back, so the skill array is packed by ToSkillClz and
        /// unpacked by ToSkillLvArray. Slots 0, 1 and 6 come back as 1, and awakeSub comes back
        /// equal to awake.
        /// </summary>
        public static RoleMain ToRoleLvCstrct(int iRoleMainID, int iStar, int iLv, int[] iArr_SkillLv)
        {
            return ToRoleLvCstrct(ToRoleClass_LvCstrct(RoleMain.GetDefault_Sid(),
                                  iRoleMainID,
                                  iStar,
                                  iLv,
                                  iArr_SkillLv));
        }

        /// <summary>
        /// LOCK 以lv的方式，建構RoleMain
        /// </summary>
        /// <param name="iRoleClz"></param>
        /// <returns></returns>
        public static RoleMain ToRoleLvCstrct(RoleClass iRoleClz)
        {
            // Uses the level-based constructor with the default elite list. roleExp from the
            // packet is not passed here.
            return new RoleMain(iRoleClz.roleSid,
                                iRoleClz.roleID,
                                iRoleClz.roleStar,
                                iRoleClz.roleLV,
                                ToSkillLvArray(iRoleClz.skillsLV),
                                RoleMain.GetDefault_Elite());
        }


        /// <summary>
        /// The capacity matches the input count. Order is kept, and a null list throws.
        /// </summary>
        public static List<RoleMain> ToRoleLvCstrct(List<RoleClass> iList_RoleMain)
        {
            List<RoleMain> list = new List<RoleMain>(iList_RoleMain.Count);


            foreach (var ItemRoleClz in iList_RoleMain)
            {
                list.Add(ToRoleLvCstrct(ItemRoleClz));
            }
            return list;


        }

        /// <summary>
        /// Every team member shares the trainer's star and level, plus one default skill array and
        /// elite list.
        /// </summary>
        public static RoleMain[] ToRoleLvCstrct(PVPTrainerData iSetting)
        {
            // One role per trainer team entry. An empty team gives an empty array.
            RoleMain[] arrRet = new RoleMain[iSetting.trainerTeam.Length];
            int[] arrSkill = RoleMain.GetDefault_Skill_Lv_Array();
            List<EnemyTypeData> list_Cls = RoleMain.GetDefault_Elite();

            for (int len1 = 0; len1 < arrRet.Length; len1++)
            {
                arrRet[len1] = ToElite(iSetting.trainerTeam[len1], iSetting.trainerStar, iSetting.trainerLV, arrSkill, list_Cls);
            }
            return arrRet;
        }


        /// <summary>
        /// 以exp的方式，建構RoleMain
        /// </summary>
        /// <param name="iRoleMainID"></param>
        /// <param name="iStar"></param>
        /// <param name="iEXp"></param>
        /// <param name="iArr_SkillLv"></param>
        /// <returns></returns>
        public static RoleMain ToRoleExpCstrct(int iRoleMainID, int iStar, int iEXp, int[] iArr_SkillLv)
        {
            // Passes the experience where the level-based path passes a level, and passes no elite
            // list.
            return new RoleMain(RoleMain.GetDefault_Sid(),
                                iRoleMainID,
                                iStar,
                                iEXp,
                                iArr_SkillLv);
        }

        /// <summary>
        /// 以exp的方式，建構RoleMain
        /// </summary>
        /// <param name="iList_RoleMain"></param>
        /// <returns></returns>
        public static List<RoleMain> ToRoleExpCstrct(List<RoleClass> iList_RoleMain)
        {
            // Unlike the ToRoleLvCstrct list overload, each whole RoleClass goes to the
            // RoleMain(RoleClass) constructor, so roleExp is available to it.
            List<RoleMain> listRetList = new List<RoleMain>(iList_RoleMain.Count);
            foreach (var cRoleClass in iList_RoleMain)
            {
                listRetList.Add(new RoleMain(cRoleClass));
            }
            return listRetList;
        }

        /// <summary>
        /// Collects each icon's leader role in order. A null icon throws, while a null leaderRole
        /// is added as null.
        /// </summary>
        public static List<RoleClass> ToRoleClass(List<IconClass> iList_PlayerIconClz)
        {
            // The 4 is capacity only, so longer lists still work.
            List<RoleClass> list = new List<RoleClass>(4);
            foreach (IconClass item in iList_PlayerIconClz)
            {
                list.Add(item.leaderRole);
            }
            return list;
        }

        public static List<RoleClass> ToRoleClass(List<RoleMain> iList_RoleMain)
        {
            // The 10 sets only the starting capacity, not a size limit.
            List<RoleClass> list = new List<RoleClass>(10);
            foreach (RoleMain item in iList_RoleMain)
            {
                list.Add(RPSUtility.Convert.ToRoleClass(item));
            }
            return list;
        }

        /// <summary>
        /// Copies both level and experience, and packs the skills through ToSkillClz(RoleMain), so
        /// only the five SkillClass levels are carried.
        /// </summary>
        public static RoleClass ToRoleClass(RoleMain iRole)
        {
            return new RoleClass()
            {
                roleSid = iRole.serialID,
                roleID = iRole.RoleMainID,
                roleLV = iRole.Level,
                roleExp = iRole.Exp,
                roleStar = iRole.StarLv,
                skillsLV = RPSUtility.Convert.ToSkillClz(iRole)
            };
        }

        /// <summary>
        /// 以lv的方式，建構RoleClass
        /// </summary>
        /// <returns></returns>

        private static RoleClass ToRoleClass_LvCstrct(int iSID, int iRoleMainID, int iStar, int iLv, int[] iArr_SkillLv)
        {
            // Level-based roles start with 0 experience.
            return new RoleClass()
            {
                roleSid = iSID,
                roleID = iRoleMainID,
                roleLV = iLv,
                roleExp = 0,//EX SETTING
                roleStar = iStar,
                skillsLV = RPSUtility.Convert.ToSkillClz(iArr_SkillLv)
            };
        }




        /// <summary>
        /// Builds a level-based role and fills its seven equip slots from the packets.
        /// </summary>
        public static RoleMain ToRoleMainForBattle(RoleClass iRoleClass, List<EquipClass> iEquipClass)
        {

            // A null role is logged and gives null. The equip list itself is not checked, so a
            // null list throws at its Count.
            if (iRoleClass == null)
            {
                Debug.LogError("RoleClass == NUL~!!");
                return null;
            }
            // The role is built first so that its name is available for the duplicate-part log.
            RoleMain mRole = ToRoleLvCstrct(iRoleClass);

            // Equips are keyed by body-part number. The first equip per part wins and later
            // duplicates are only logged.
            Dictionary<int, Equip> dict = new Dictionary<int, Equip>();
            for (int len1 = 0; len1 < iEquipClass.Count; len1++)
            {
                // Only the equip ID and level are used. The serial ID and owning role's serial ID
                // from the packet are dropped.
                var equip = new Equip(iEquipClass[len1].equipID, iEquipClass[len1].equipLV);
                // The part is read from the new Equip, so it comes from the equip's own data and
                // not from any field of the packet.
                if (!dict.ContainsKey((int)equip.eEquipPart))
                {
                    dict.Add((int)equip.eEquipPart, equip);
                }
                else
                {
                    Debug.LogError(mRole.Name + "的  這個部位 " + equip.eEquipPart + " 重複裝備兩次以上~!!");
                }
            }


            // Seven slots, indexed by part number. Parts 7 and above are dropped without any
            // message.
            Equip[] mEquip = new Equip[7];
            // Example: equips on parts 0 and 3 fill slots 0 and 3, and the other five slots stay
            // null.
            for (int index = 0; index < mEquip.Length; index++)
            {
                if (dict.ContainsKey(index))
                {
                    mEquip[index] = dict[index];
                }
                else
                {
                    mEquip[index] = null;
                }
            }

            // Replaces the role's whole equip array, so any equips the constructor set are
            // discarded.
            mRole.WearedEquips = mEquip;
            return mRole;

        }


        /// <summary>
        /// 和裝備關係不大，裝備只要求iID
        /// </summary>
        /// <param name="iGemsClass"></param>
        /// <returns></returns>
        public static Gem ToGemstone(GemClass iGemsClass)
        {
            // Gems are rebuilt from their type ID only.
            return new Gem(iGemsClass.gemID);
        }

        public static List<Gem> ToGemstoneList(List<GemClass> iGemsClassList)
        {
            // Order is kept, and one Gem is built per packet entry.
            List<Gem> _arrayGems = new List<Gem>();
            foreach (GemClass cGemsClass in iGemsClassList)
            {
                _arrayGems.Add(ToGemstone(cGemsClass));
            }
            return _arrayGems;

        }
        #endregion

        #region  有關 Costume 的class-轉換

        public static Costume ToCostume(CostumeClass iCostumeClass)
        {
            // Converted costumes are marked as owned with serial ID -1.
            return new Costume(iCostumeClass.costumeID, -1, eCostumeState.have);
        }

        public static List<Costume> ToCostumeList(List<CostumeClass> iCostumeClassList)
        {
            // Order is kept, and every entry becomes an owned costume with serial ID -1.
            List<Costume> _arrayGems = new List<Costume>();
            foreach (CostumeClass cCostumeClass in iCostumeClassList)
            {
                _arrayGems.Add(ToCostume(cCostumeClass));
            }
            return _arrayGems;
        }
        #endregion
        #endregion


        #region  經驗值轉換
        /// <summary>
        /// 產出 RoleExp 資料結構 並 檢校 玩家是否已達角色等級上限
        /// </summary>
        /// <param name="iRole"></param>
        /// <returns></returns>
        public static RoleExp ToRoleExp(RoleMain iRole)
        {
            // The role's qualification is fed into both threshold lookups, so roles of different
            // qualification can have different experience curves.
            int qualification = iRole.GetQualification();

            // Cumulative experience needed to reach the current level and the next one. Their
            // difference is the span of this level.
            int _DqExpSum = RPSUtility.Logic.RoleLv_To_RoleExp(iRole.Level, qualification);
            int _IqExpSum = RPSUtility.Logic.RoleLv_To_RoleExp(iRole.Level + 1, qualification);

            RoleExp exp = new RoleExp();
            // Divisor is the experience between this level and the next, and dividend is progress
            // within it. Example: thresholds 100 and 250 with 180 exp give 80 / 150.
            exp.ExpDivisor = _IqExpSum - _DqExpSum;
            exp.ExpDividend = iRole.Exp - _DqExpSum;


            // Only at the player-level cap is ExpLimitByLv set to 0. Otherwise it keeps its
            // default.
            if (RPSUtility.Logic.IsRoleExpBiggerThanPlayerLvLimit(iRole.Exp, qualification))
            {
                exp.ExpLimitByLv = 0;
            }
            return exp;
        }
        #endregion


        #region  其他


        /// <summary>
        /// Takes the non-generic IList so that any of the GetObjClass lists can be checked with one
        /// helper.
        /// </summary>
        private static bool IsListCountBiggerThanZero(System.Collections.IList iList)
        {//此類型 List<int> 也可容納 
            return iList.Count > 0 ? true : false;
        }


        /// <summary>
        /// 十萬分Percentage轉為百分比
        /// </summary>
        public static int ToRoleStarPromoteBuff(RoleStarPlusData iRoleStarPlusData)
        {
            // Example: 2550 / 100 = 25.5, which floors to 25.
            return TENMILLToPercent(iRoleStarPlusData.roleStarPlus_per);
        }
        #endregion



        #region [UI Preview] RPSUtility.Convert.ToPreviewXXXX()

        /// <summary>
        /// Wraps the ID and amount in an Item first, then builds the preview from it.
        /// </summary>
        public static PreviewModule.PreviewItem ToPreviewItem(int iItemId, int iAmount)
        {
            return ToPreviewItem(new Item(iItemId, iAmount));
        }

        public static PreviewModule.PreviewItem ToPreviewItem(Item iItem)
        {
            return new PreviewModule.PreviewItem(iItem);
        }

        /// <summary>
        /// Equip previews are always built at level 1.
        /// </summary>
        public static PreviewModule.PreviewEq ToPreviewEq(int iEquipID)
        {
            return ToPreviewEq(new Equip(iEquipID, 1));
        }

        public static PreviewModule.PreviewEq ToPreviewEq(Equip iEquip)
        {
            return new PreviewModule.PreviewEq(iEquip);
        }

        /// <summary>
        /// The role preview uses the RoleMain built from its ID alone.
        /// </summary>
        public static PreviewModule.PreviewRole ToPreviewRole(int iRoleMainID)
        {
            return ToPreviewRole(new RoleMain(iRoleMainID));
        }

        public static PreviewModule.PreviewRole ToPreviewRole(RoleMain iRole)
        {
            return new PreviewModule.PreviewRole(iRole);
        }

        /// <summary>
        /// Gem previews are built from the gem type ID only.
        /// </summary>
        public static PreviewModule.PreviewGem ToPreviewGem(int iGemTypeID)
        {
            return ToPreviewGem(new Gem(iGemTypeID));
        }

        public static PreviewModule.PreviewGem ToPreviewGem(Gem iGem)
        {
            return new PreviewModule.PreviewGem(iGem);
        }

        /// <summary>
        /// The category order here is item, equip, role, gem, while SetGetObj tests gems before
        /// roles. An ID matching both checks would be sorted differently by the two methods.
        /// </summary>
        public static PreviewModule.PreviewBase ToPreviewBase(int iGameSettingId, params int[] iValue)
        {
            if (ExtendFunction.IsItem(iGameSettingId))
            {
                // Items read iValue[0], so an item ID with no value throws.
                return ToPreviewItem(iGameSettingId, iValue[0]);

            }
            else if (ExtendFunction.IsEquip(iGameSettingId))
            {
                // Only item IDs read iValue. Equips, roles and gems ignore it.
                return ToPreviewEq(iGameSettingId);

            }
            else if (ExtendFunction.IsRoleMain(iGameSettingId))
            {
                return ToPreviewRole(iGameSettingId);

            }
            else if (ExtendFunction.IsGem(iGameSettingId))
            {
                return ToPreviewGem(iGameSettingId);

            }
            // Costumes and unknown IDs get the empty preview.
            return PreviewModule.PreviewEmpty.Empty;
        }

        #endregion [UI Preview] RPSUtility.Convert.ToPreviewXXXX()
        #region [轉換 Color]
        /// <summary>
        /// 傳入沒有加工的XR級別，回傳可以在FrameAsset 底下找到的 Key值
        /// </summary>
        /// <param name="ieQualityType"></param>
        /// <returns></returns>
        public static eQualityTypeData GeteQualityDataBy(eQualityTypeData ieQualityType)
        {
            // Folds the sub-grades (e.g. Blue_Two) into their base colour for frame lookup.
            // Unknown values become White.
            switch (ieQualityType)
            {

                // White has no sub-grades and maps to itself.
                case eQualityTypeData.White:
                    return eQualityTypeData.White;

                case eQualityTypeData.Green:
                case eQualityTypeData.Green_One:
                    return eQualityTypeData.Green;

                // All blue sub-grades share one frame.
                case eQualityTypeData.Blue:
                case eQualityTypeData.Blue_One:
                case eQualityTypeData.Blue_Two:
                    return eQualityTypeData.Blue;

                // Purple has three sub-grades, all folded into Purple.
                case eQualityTypeData.Purple:
                case eQualityTypeData.Purple_One:
                case eQualityTypeData.Purple_Two:
                case eQualityTypeData.Purple_Three:
                    return eQualityTypeData.Purple;

                case eQualityTypeData.Gold://UR在這邊已經轉換成LR強制轉換了
                    return eQualityTypeData.Gold;


                default:
                    return eQualityTypeData.White;
            }
        }

        /// <summary>
        /// Maps a radar score to a grade asset key by range.
        /// </summary>
        public static string ToAbilityQualityColor(int iRadarSettingValue)
        {
            // Any value of 101 or less, including zero and negatives, skips every branch below and
            // keeps this key.
            string assetId = "Score_D";
            // 0–101 gives D, 102–200 C, 201–300 B, 301–400 A, and 401–500 S. Above 500 logs an
            // error and stays D.
            if (iRadarSettingValue < 301)
            {
                if (iRadarSettingValue > 101)
                {
                    if (iRadarSettingValue < 201)
                    {
                        // Example: 150 is below 301, above 101 and below 201, so it gets Score_C.
                        // 250 fails the last test and gets Score_B.
                        assetId = "Score_C";
                    }
                    else
                    {
                        assetId = "Score_B";
                    }
                }
            }
            else if (iRadarSettingValue < 401)
            {
                assetId = "Score_A";
            }
            else if (iRadarSettingValue < 501)
            {
                assetId = "Score_S";
            }
            else
            {
                Debug.LogError("Setting 異常，請檢查");
            }
            return assetId;
        }

        /// <summary>
        /// Roles pass false and equips pass true, so the two differ only for blue quality, where
        /// equips get Blue2.
        /// </summary>
        public static TextColor ToQualityColor_UI(RoleMain iRole)
        {
            return ToQualityColor(iRole.eQuality, false);
        }
        public static TextColor ToQualityColor_UI(Equip iEquip)
        {
            return ToQualityColor(iEquip.eQuality, true);
        }

        private static TextColor ToQualityColor(eQualityTypeData ieQualityType, bool iIsBlackGround)
        {
            // GeteQualityDataBy returns only White, Green, Blue, Purple or Gold. The default label
            // is therefore never reached from here.
            switch (GeteQualityDataBy(ieQualityType))//轉換為 相同顏色
            {
                default:
                case eQualityTypeData.White:
                    return TextColor.White;
                case eQualityTypeData.Green:
                    return TextColor.AbColor_Green;
                case eQualityTypeData.Blue://特殊狀況 : 處於Equipment 最底下就會是黑色 ， NonAbColor_Blue / Blue2
                    return iIsBlackGround ? TextColor.Blue2 : TextColor.NonAbColor_Blue;
                case eQualityTypeData.Purple:
                    return TextColor.AbColor_Purple;
                case eQualityTypeData.Gold://LR和UR是同樣顏色
                    return TextColor.AbColor_Golden;
            }
        }


        /// <summary>
        /// Uses a separate set of 3D colours with no background variant. Quality is folded the same
        /// way as for the UI colours.
        /// </summary>
        public static TextColor ToQualityColor_3DModel(RoleMain iRole)
        {
            switch (GeteQualityDataBy(iRole.eQuality))
            {
                default:
                case eQualityTypeData.White:
                    return TextColor.White;
                case eQualityTypeData.Green:
                    return TextColor.Quality_3D_Green;
                case eQualityTypeData.Blue:
                    return TextColor.Quality_3D_Blue;
                case eQualityTypeData.Purple:
                    return TextColor.Quality_3D_Purple;
                case eQualityTypeData.Gold:
                    return TextColor.Quality_3D_Golden;
            }
        }


        /// <summary>
        /// None and any unlisted element share Type_0. Each listed element has its own battle
        /// element asset.
        /// </summary>
        public static string ToElementTypeAsset(RoleMain iRole)
        {
            switch (iRole.eElement)
            {
                default:
                case eAttributes.None:
                    return "Type_0";
                case eAttributes.Fire:
                    return "battleelement_1-s";
                case eAttributes.Earth:
                    return "battleelement_2-s";
                case eAttributes.Wind:
                    return "battleelement_3-s";
                case eAttributes.Water:
                    return "battleelement_4-s";
                case eAttributes.Light:
                    return "battleelement_5-s";
                case eAttributes.Dark:
                    return "battleelement_6-s";
            }
        }


        public static string ToSingleJobBadgeAsset(RoleMain iRole)
        {
            // Unknown job IDs fall back to the guard badge.
            switch (iRole.InfoSetting.JobID)
            {
                default:
                case 900000000:
                case 900000001:
                    return "guard_s";
                case 900000002:
                    return "fighters_s";
                case 900000003:
                    return "archer_s";
                case 900000004:
                    return "priest_s";
                case 900000005:
                    return "master_s";
            }
        }


        /// <summary>
        /// Builds the draw-card list in a fixed order: item cards first, then equips, then roles.
        /// </summary>
        public static List<BackGround> ToCardBackGround(GetObjClass iGetObjClass, ItemData iBounsItemData)
        {
            List<BackGround> list_ReturnBackGround = new List<BackGround>();
            // Every settings row is read through this one instance.
            var mSettings = Singleton<SettingsModule>.Ins;
            if (IsListCountBiggerThanZero(iGetObjClass.itemList))
            {
                for (int i = 0; i < iGetObjClass.itemList.Count; i++)
                {
                    var mItem = iGetObjClass.itemList[i];
                    // Each item is looked up by ID to find its quality and to test whether it is
                    // the bonus item.
                    var mItemData = mSettings.GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, mItem.itemID);
                    // Bonus items are not shown as cards.
                    if (mItemData.IsBounsItem(iBounsItemData))
                        continue;
                    // Item cards carry the packet, the ID and the amount, so stacked items give
                    // one card with their count.
                    list_ReturnBackGround.Add(new BackGround()
                    {
                        eQualityType = mItemData.eQuality,
                        ItemClz = mItem,
                        ObjID = mItemData.itemID,
                        Amount = mItem.itemAmount
                    });
                }
            }

            if (IsListCountBiggerThanZero(iGetObjClass.equipList))
            {
                for (int i = 0; i < iGetObjClass.equipList.Count; i++)
                {
                    // Each equip entry becomes one card with amount 1. Only its quality is taken
                    // from the settings row.
                    EquipData cEquipSetting = mSettings.GetSettingsObj_ByPrimaryKey<EquipData>(ExcelEnum.EquipData.equipID, iGetObjClass.equipList[i].equipID); ;
                    list_ReturnBackGround.Add(new BackGround()
                    {
                        eQualityType = (eQualityTypeData)cEquipSetting.GetQuality(),
                        IsEquip = true,
                        Amount = 1
                    });
                }
            }

            if (IsListCountBiggerThanZero(iGetObjClass.roleList))
            {
                List<RoleClass> roleClassList = iGetObjClass.roleList;
                for (int toBeUsedIndex = 0; toBeUsedIndex < roleClassList.Count; toBeUsedIndex++)
                {
                    RoleMainData cRoleMainSetting = ToRoleData(roleClassList[toBeUsedIndex].roleID);
                    // Role cards carry the rarity and the draw sound chosen by ToDrawCardSE for
                    // that rarity.
                    list_ReturnBackGround.Add(new BackGround()
                    {
                        eRear = cRoleMainSetting.roleQualification.eRear,
                        IsRole = true,
                        Amount = 1,
                        SE = ToDrawCardSE(cRoleMainSetting.roleQualification.eRear)
                    });
                }

            }

            // Gems produce no card backgrounds.
            if (IsListCountBiggerThanZero(iGetObjClass.gemList))
            {

            }

            // The costume list is never read, so costumes give no cards either.
            return list_ReturnBackGround;
        }



        /// <summary>
        /// Maps a role's initial star count to a quality. Example: star 3 gives Purple, and star 7
        /// falls to default and gives Green.
        /// </summary>
        public static eQualityTypeData GetQualityType_InitialRole(RoleInfoData iRoleInfo)
        {
            eQualityTypeData ieQualityType = eQualityTypeData.Green;

            // An initial star outside 1–4 is treated as 1 (Green).
            switch (iRoleInfo.initialStar)
            {
                default:
                case 1:
                    ieQualityType = eQualityTypeData.Green;
                    break;
                case 2:
                    ieQualityType = eQualityTypeData.Blue;
                    break;
                case 3:
                    ieQualityType = eQualityTypeData.Purple;
                    break;
                case 4:

                    ieQualityType = eQualityTypeData.Gold;
                    break;
            }

            return ieQualityType;
        }

        /// <summary>
        /// LR and UR both become Gold, which matches how GeteQualityDataBy and the colour methods
        /// treat them.
        /// </summary>
        public static eQualityTypeData GeteQualityTypeBy(RoleQualificationData iQualification)
        {
            eQualityTypeData ieQualityType = eQualityTypeData.White;

            // Rarities not listed, such as N, stay White.
            switch (iQualification.eRear)
            {
                case eRear.R:
                    ieQualityType = eQualityTypeData.Green;
                    break;
                case eRear.SR:
                    ieQualityType = eQualityTypeData.Blue;
                    break;
                case eRear.SSR:
                    ieQualityType = eQualityTypeData.Purple;
                    break;
                case eRear.LR:
                case eRear.UR:
                    ieQualityType = eQualityTypeData.Gold;
                    break;
            }

            return ieQualityType;
        }




        /// <summary>
        ///N卡 ，	//SR卡 ， SSR卡 ， LR 卡  ，   UR卡
        /// </summary>
        /// <param name="ieRear"></param>
        /// <returns></returns>
        public static string ToDrawCardSE(eRear ieRear)
        {

            // SR, SSR and LR/UR each get their own sound, and R gets N_card.
            switch (ieRear)
            {
                case eRear.R:
                    return "N_card";
                case eRear.SR:
                    return "Gold_card";
                case eRear.SSR:
                    return "Violet_gold_card";
                case eRear.LR:
                    return "Bronze_red_card";
                case eRear.UR:
                    return "Bronze_red_card";
                // Breaks out of the switch so that unlisted rarities reach the shared return
                // below.
                default:
                    break;
            }

            // Unlisted rarities share the LR/UR sound effect.
            return "Bronze_red_card";//預設
        }
        #endregion

        #region IAP相關
        /// <summary>
        /// The 50 is starting capacity only. Each product copies its identifier, type and name in
        /// input order.
        /// </summary>
        public static List<IAPproduct> CreateList_IapProduct(List<IAPProductClass> iList_IAPProductClass)
        {
            List<IAPproduct> list = new List<IAPproduct>(50);
            foreach (IAPProductClass item in iList_IAPProductClass)
            {
                list.Add(new IAPproduct() { ProductID = item.identifier, Type = item.type, ProductName = item.productName });
            }

            return list;
        }
        #endregion
        #region Login


        /// <summary>
        /// Handle 轉換  
        /// </summary>
        /// <param name="iServerListClassList"></param>
        /// <returns></returns>
        public static List<ServerListClass_ClientForm> ServerListClass_To_ClientForm(List<ServerListClass> iServerListClassList)
        {
            // A null list gives null, not an empty list, so callers must tell the two apart.
            if (iServerListClassList == null)
            {
                return null;
            }
            // Null entries in the list become null entries in the result. They are not skipped.
            List<ServerListClass_ClientForm> cs2_ServerListClassList = new List<ServerListClass_ClientForm>();
            for (int len1 = 0; len1 < iServerListClassList.Count; len1++)
            {
                // Each entry goes through the single-server overload, which maps null to null.
                var s2_SingleServerList = ServerListClass_To_ClientForm(iServerListClassList[len1]);
                cs2_ServerListClassList.Add(s2_SingleServerList);
            }
            return cs2_ServerListClassList;
        }


        /// <summary>
        /// Handle 轉換  
        /// </summary>
        /// <returns></returns>
        public static ServerListClass_ClientForm ServerListClass_To_ClientForm(ServerListClass iServerListClass)
        {
            // A null server gives null, so one missing entry does not stop the whole list from
            // converting.
            if (iServerListClass == null)
            {
                return null;
            }
            return new ServerListClass_ClientForm()
            {
                serverID = iServerListClass.serverID,
                serverName = iServerListClass.serverName,
                serverState = iServerListClass.serverState,
                serverNote = iServerListClass.serverNote
            };
        }


        /// <summary>
        /// Handle 轉換         
        /// 最後一次的登入請求
        /// </summary>
        /// <returns></returns>
        public static AccountClientInfoLoginPacket_ClientForm AccountClientInfoLoginPacket_To_ClientForm(AccountClientInfoLoginPacket iLastSend_AccountClientInfoLoginPacket)
        {
            // A null packet gives null. Otherwise every listed field is copied one to one into the
            // client form.
            if (iLastSend_AccountClientInfoLoginPacket == null)
            {
                return null;
            }

            return new AccountClientInfoLoginPacket_ClientForm()
            {
                deviceID = iLastSend_AccountClientInfoLoginPacket.deviceID,
                socialAccountType = iLastSend_AccountClientInfoLoginPacket.socialAccountType,
                passWord = iLastSend_AccountClientInfoLoginPacket.passWord,
                customAccount = iLastSend_AccountClientInfoLoginPacket.customAccount,
                socialAccount = iLastSend_AccountClientInfoLoginPacket.socialAccount,
                deviceModel = iLastSend_AccountClientInfoLoginPacket.deviceModel,
                osVersion = iLastSend_AccountClientInfoLoginPacket.osVersion,
                clientVersion = iLastSend_AccountClientInfoLoginPacket.clientVersion,
                channelPlatformType = iLastSend_AccountClientInfoLoginPacket.channelPlatformType,
                advertisementID = iLastSend_AccountClientInfoLoginPacket.advertisementID,
                createAccountType = iLastSend_AccountClientInfoLoginPacket.createAccountType
            };
        }

        /// <summary>
        /// Handle 轉換         
        /// 最後一次的登入回應
        /// </summary>
        /// <returns></returns>
        public static AccountClientInfoLoginRes_ClientForm AccountClientInfoLoginRes_To_ClientForm(AccountClientInfoLoginRes iAccountClientInfoLoginRes)
        {
            if (iAccountClientInfoLoginRes == null)
            {
                return null;
            }

            // Each nested server field goes through the ServerListClass_To_ClientForm overload its
            // type selects, so null server data stays null in the result.
            return new AccountClientInfoLoginRes_ClientForm()
            {
                errorCode = iAccountClientInfoLoginRes.errorCode,
                accountID = iAccountClientInfoLoginRes.accountID,
                allServerList = ServerListClass_To_ClientForm(iAccountClientInfoLoginRes.allServerList),
                suggestedServer = ServerListClass_To_ClientForm(iAccountClientInfoLoginRes.suggestedServer),
                lastLoginedServerList = ServerListClass_To_ClientForm(iAccountClientInfoLoginRes.lastLoginedServerList),
                backendDevelopMode = iAccountClientInfoLoginRes.backendDevelopMode
            };
        }
        #endregion
        #region 數值
        /// <summary>
        /// 往無限大的方向做捨去  如：-0.4會變成0 、0.4會變成1
        /// </summary>
        public static int RoundUpToInt(float iFloatValue)
        {
            // Adding 0.99 then flooring rounds up fractions above 0.01 only. For example, 2.005
            // gives 2, while 2.02 gives 3.
            return Mathf.FloorToInt(iFloatValue + 0.99f);
        }

        /// <summary>
        /// decimal.ToInt32 throws OverflowException when the floored value is outside the int
        /// range, and new decimal(double) throws when the value is outside the decimal range.
        /// </summary>
        public static int RoundUpToInt(double iDoubleValue)
        {
            // Same rounding as the float version. The 0.99 is a float literal, so its widened
            // double value is not exactly 0.99.
            return decimal.ToInt32(Math.Floor(new decimal(iDoubleValue + 0.99f)));
        }

        /// <summary>
        /// 往0的方向做捨去  如：-0.4會變成-0、0.4會變成0
        /// </summary>
        public static int RoundDownToInt(float iFloatValue)
        {
            // Floor rounds negatives away from zero, so -0.4 becomes -1.
            return Mathf.FloorToInt(iFloatValue);
        }

        /// <summary>
        /// Floors through decimal, so -0.4 becomes -1 here too. It has the same overflow exceptions
        /// as the double RoundUpToInt.
        /// </summary>
        public static int RoundDownToInt(double iDoubleValue)
        {
            return decimal.ToInt32(System.Math.Floor(new decimal(iDoubleValue)));
        }

        /// <summary>
        /// Divides in float, then floors. Example: 2550 gives 25, and -50 gives -0.5, which floors
        /// to -1.
        /// </summary>
        public static int TENMILLToPercent(int iTENMILLValue)
        {
            return RoundDownToInt(iTENMILLValue / 100.0f);
        }
        /// <summary>
        /// Scales a 0-to-1 rate to whole percent by flooring. Example: 0.255 gives 25.5, which
        /// becomes 25.
        /// </summary>
        public static int ToPercentage(float iRate_Percentage)
        {
            return RoundDownToInt(100 * iRate_Percentage);//數值轉換
        }


        /// <summary>
        /// Scale is 10000 here, while TENMILLToPercent divides by 100.
        /// </summary>
        public static double ToDouble(int iTENMILLValue)
        {
            //區分整數和小數 處理
            return iTENMILLValue / 10000.0;
        }

        /// <summary>
        /// 調整長度
        /// </summary>
        /// <param name="iTxt"></param>
        /// <returns></returns>
        public static string ToFiveLenght(string iTxt)
        {
            // Strings longer than 5 are cut to the first 5 characters and passed into the game's
            // "too long" text format.
            if (iTxt.Length > 5)
            {
                return Logic.GetGameTxt(eGameText.UIPhrase.Global.format_str_too_long, iTxt.Substring(0, 5));
            }
            else
            {
                // Strings of five characters or fewer, including an empty one, come back
                // unchanged. A null string throws at its Length.
                return iTxt;
            }
        }

        /// <summary>
        /// 稀有度
        /// </summary>
        /// <param name="iRole"></param>
        /// <returns></returns>
        public static CharacterGrowth ToRarity(RoleMain iRole)
        {
            // Rarities not listed fall to default and show as UR.
            switch (iRole.eRear)
            {
                // Each listed rarity maps to the CharacterGrowth value of the same name.
                case eRear.N:
                    return CharacterGrowth.rarity_N;
                case eRear.R:
                    return CharacterGrowth.rarity_R;
                case eRear.SR:
                    return CharacterGrowth.rarity_SR;
                case eRear.SSR:
                    return CharacterGrowth.rarity_SSR;
                case eRear.LR:
                    return CharacterGrowth.rarity_LR;
                default:
                case eRear.UR:
                    return CharacterGrowth.rarity_UR;
            }
        }


        /// <summary>
        /// 要裝備的 武器等級
        /// </summary>
        /// <param name="iEquip"></param>
        /// <returns></returns>
        public static string ToElementStr(Equip iEquip)
        {
            // These defaults are what unlisted element types keep.
            TextColor bg = TextColor.White;
            SkillTip tip = SkillTip.battle_combo_0;

            // Each element pairs a text colour with a combo tip. Unknown elements use white and
            // combo_0.
            switch ((eAttributes)iEquip.Element.elementType)
            {
                case eAttributes.Fire:
                    bg = TextColor.EquipElement_Fire;
                    tip = SkillTip.battle_combo_3;
                    break;
                case eAttributes.Earth:
                    bg = TextColor.EquipElement_Earth;
                    tip = SkillTip.battle_combo_1;
                    break;
                case eAttributes.Wind:
                    bg = TextColor.EquipElement_Wind;
                    tip = SkillTip.battle_combo_4;
                    break;
                case eAttributes.Water:
                    bg = TextColor.EquipElement_Water;
                    tip = SkillTip.battle_combo_2;
                    break;
                case eAttributes.Light:
                    bg = TextColor.EquipElement_Light;
                    tip = SkillTip.battle_combo_5;
                    break;
                case eAttributes.Dark:
                    bg = TextColor.EquipElement_Dark;
                    tip = SkillTip.battle_combo_6;
                    break;
            }

            // The chosen colour and combo tip are passed together to GetGameTxt, which builds the
            // returned string.
            return Logic.GetGameTxt(bg, tip);
        }
        #endregion
    }
}
