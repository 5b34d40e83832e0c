/*
 * Static game helpers that turn server reward payloads and settings-table rows into client state,
 * display text and icon names. Rewards are pushed into singleton modules (items, equipment, gems,
 * roles, costumes), and a rebuilt payload is handed back; card draws apply the gain before the
 * cost. Role level math converts between a level and its cumulative experience through RoleExpData
 * rows scaled by a qualification factor, then caps the result by a player-level limit and a fixed
 * limit. Skill helpers inspect a skill's effects, plus those of its awakening sub-skill from a
 * static cache built on first use, to choose starter, chase and interruption icons. Other members
 * fetch game text, pick other-settings strings by version flag, and show one-time rating prompts
 * whose state persists in PlayerPrefs.
 */
using com.teldatia.game.protobuf;
using eGameText;
using eGameText.UIPhrase;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class RPSUtility
{
    /// <summary>
    /// Nested as RPSUtility.Logic; it holds no instance state, only the lazily built
    /// awakening-skill cache declared at the end of the class.
    /// </summary>
    public static class Logic
    {
        // ====== 非困難的邏輯轉換，但無公式  ======
        public static string BackEndFileName_convertTo_URL_noneLanguage(string iFileName_with_Extension)
        {
            // Plain concatenation with no separator added, so the base URL setting must already
            // end with the path delimiter and the file name must carry its extension.
            return RPS_ProjectSettings.BackEnd_noneLanguagePic_URL + iFileName_with_Extension;
        }
        public static string BackEndFileName_convertTo_URL_withLanguage(string iFileName_with_Extension)
        {
            // Same as the language-free variant but against the language-specific base URL
            // setting; nothing here inserts the current language.
            return RPS_ProjectSettings.BackEndLanguagePic_URL + iFileName_with_Extension;
        }




   



        /// <summary>
        /// 取得 相差數值  並印下Lo
        /// </summary>
        /// <param name="iGetObjClass"></param>
        /// <returns></returns>
        public static GetObjClass SetToDataModule_ReturnDiff(GetObjClass iGetObjClass)
        {
            // Items go first, in list order; the list that comes back is the very instance held by
            // iGetObjClass.itemList, not a copy, so the result and the input share item entries.
            List<ItemClass> diff_ItemClass = GetItemClassDiff_AndSetToIitemDataModule(iGetObjClass.itemList);
            //----------
            Singleton<EquipModule>.Ins.SetEquipsForBattle(iGetObjClass.equipList);
            //----------
            Singleton<GemModule>.Ins.SetGemsForBattle(iGetObjClass.gemList);
            //----------
            foreach (RoleClass cRoleClass in iGetObjClass.roleList)
            {
                // Every role in the payload is applied one at a time in list order, always with
                // the flag set to true.
                Singleton<RoleMainModule>.Ins.SetServerRole(cRoleClass, true);
            }
            foreach (CostumeClass cCostumeClass in iGetObjClass.costumeList)
            {
                // Only sid and ID are forwarded, so any other costume fields in the payload never
                // reach CostumeModule.
                Singleton<CostumeModule>.Ins.AddCostume(cCostumeClass.costumeSid, cCostumeClass.costumeID);
            }





            // The returned object has new List instances, but AddRange copies element references,
            // so its entries are the same objects as in the input payload.
            GetObjClass real_GetObjClass = new GetObjClass();

            // Uses the list returned by the item step, which is the input item list itself, so
            // this copies the same item objects.
            real_GetObjClass.itemList.AddRange(diff_ItemClass);
            real_GetObjClass.equipList.AddRange(iGetObjClass.equipList);
            real_GetObjClass.gemList.AddRange(iGetObjClass.gemList);
            real_GetObjClass.roleList.AddRange(iGetObjClass.roleList);
            real_GetObjClass.costumeList.AddRange(iGetObjClass.costumeList);
            return real_GetObjClass;
        }


        /// <summary>
        /// Login , PHP 相關回應的錯誤訊息
        /// </summary>
        /// <param name="iErrorcode"></param>
        public static void UniversalErrorCode(eErrorCodeType iErrorcode)
        {
            // Shortcut that shows the dialog with a null action, so nothing runs after the player
            // closes it.
            UniversalErrorCode(iErrorcode, null);
        }


        public static void UniversalErrorCode(eErrorCodeType iErrorcode, Action iCallback)
        {
            // Only the three bag-full codes have dedicated messages; every other enum value falls
            // to the generic data-error dialog, so a new code needs its own case to get a specific
            // message.
            switch (iErrorcode)
            {
                case eErrorCodeType.ITEM_BAG_FULL:
                    //道具包包已滿
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.message_item_bag_full), iCallback);
                    break;
                case eErrorCodeType.EQUIP_BAG_FULL:
                    //武器包包已滿
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.message_equip_bag_full), iCallback);
                    break;
                case eErrorCodeType.GEM_BAG_FULL:
                    //勳章包包已滿
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.message_gem_bag_full), iCallback);
                    break;
                default:
                    //資料異常
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.message_data_error), iCallback);
                    break;
            }

        }

        /// <summary>
        /// Sends every entry to SetItemAmmountToDataModule in list order and returns the same list
        /// object. Duplicate entries are sent separately, one module call each, and an empty list
        /// makes no calls and comes back empty.
        /// </summary>
        public static List<ItemClass> GetItemClassDiff_AndSetToIitemDataModule(List<ItemClass> iItemClassList)
        {
            for (int len1 = 0; len1 < iItemClassList.Count; len1++)
            {
                var itemClass = iItemClassList[len1];
                // The ref points at the local variable, not the list slot, so the amount written
                // back reaches the list entry only when ItemClass is a reference type.
                SetItemAmmountToDataModule(ref itemClass);
            }

            return iItemClassList;
        }

        /// <summary>
        /// 回傳 ItemClass 成不同的 ItemClass
        /// </summary>
        /// <param name="iItemClass"></param>
        /// <returns></returns>
        public static void SetItemAmmountToDataModule(ref ItemClass iItemClass)
        {
            // ItemModule hands back its stored Item after applying the amount, and that Item's
            // amount, not the requested one, is written into the payload entry.
            Item usItem = Singleton<ItemModule>.Ins.SetItemAmmount(iItemClass.itemSid, iItemClass.itemID, iItemClass.itemAmount);
            iItemClass.itemAmount = usItem.amount;//設定 是否溢出設定格數
        }

        #region [Const]抽卡的特殊處理
        /// <summary>
        /// 抽卡時候 ，1. 先得到抽卡 ，2. 消費道具卡
        /// 會有特殊開啟方式
        /// </summary>
        /// <param name="iList_GetObj"></param>
        /// <param name="iList_CostObj"></param>
        public static GetObjClass AddGetObjBeforeCostObj(List<GetObjClass> iList_GetObj, List<GetObjClass> iList_CostObj)
        {
            // Each list is merged into one GetObjClass by Convert.GetObjClassMany_to_One, and then
            // the single-object overload applies the gain first and the cost second.
            return AddGetObjBeforeCostObj(Convert.GetObjClassMany_to_One(iList_GetObj), Convert.GetObjClassMany_to_One(iList_CostObj));
        }

        /// <summary>
        /// 抽卡時候 ，1. 先得到抽卡 ，2. 消費道具卡
        /// 會有特殊開啟方式
        /// </summary>
        /// <param name="iGetObj"></param>
        /// <param name="iCostObj"></param>
        public static GetObjClass AddGetObjBeforeCostObj(GetObjClass iGetObj, GetObjClass iCostObj)
        {
            //1. 先得到抽卡 ，之後因為資料系統的更動(必須要等Token 開放，但是又不想等，功能才能開啟)
            GetObjClass mGetObjClass = SetToDataModule_ReturnDiff(iGetObj);
            //2. 消費道具卡
            SetToDataModule_ReturnDiff(iCostObj);
            // Module state now reflects both steps, because the cost was applied after the gain,
            // but only the gain's rebuilt payload is returned and the cost step's result is
            // dropped.
            return mGetObjClass;
        }
        #endregion

        #region [Getter] 取得某物件特定訊息
        /// <summary>
        /// 取得一般性的文字訊息
        /// </summary>
        /// <param name="iQuality"></param>
        /// <returns></returns>
        public static string GetGeneralFrameAssetID(eQualityTypeData iQuality)
        {
            // Callers get an empty string when the quality has no QualityTypeData row; the miss is
            // logged, not thrown.
            string sGeneraFrame = string.Empty;
            // The same row is looked up twice, once for the null test and once to read
            // qualityFrameAssetID.
            if (Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<QualityTypeData>(ExcelEnum.QualityTypeData.qualityTypeID, (int)iQuality) != null)
            {
                sGeneraFrame = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<QualityTypeData>(ExcelEnum.QualityTypeData.qualityTypeID, (int)iQuality).qualityFrameAssetID;
            }
            else
            {
                Debug.LogError("欲取得的eQualityType不存在！");
            }
            return sGeneraFrame;
        }

        /// <summary>
        /// 戰鬥類型
        /// </summary>
        /// <param name="iFight"></param>
        /// <returns></returns>
        public static string GetFightModeWord(WorldBossData.eWorldBossType iFight)
        {
            // Types other than Atk and Def give an empty string rather than a fallback label.
            string fightMode = string.Empty;
            switch (iFight)
            {
                case WorldBossData.eWorldBossType.Atk:
                    fightMode = Singleton<SettingsModule>.Ins.GetGameText(Global.general_Mode);
                    break;
                case WorldBossData.eWorldBossType.Def:
                    fightMode = Singleton<SettingsModule>.Ins.GetGameText(Global.subsist_Mode);
                    break;
                default:
                    break;
            }
            return fightMode;
        }

        /// <summary>
        /// 和數字結合之VIP文字(透過String.Format轉換原本文字格式    
        /// 例(GAME_TEXT.COMMON = "VIP{0}" 透過String.Format轉換為 "VIP0")
        /// </summary>
        /// <returns>VIPxx</returns>
        public static string GetVipNumber(int iNum)
        {
            // Produces a key string with no game-text lookup; for example, iNum 3 gives
            // "Gift_Hv3".
            return string.Format("Gift_Hv{0}", iNum.ToString());
        }

        /// <summary>
        /// 玩家等級 轉換成 角色 經驗值
        /// </summary>
        /// <param name="iRoleLv"></param>
        /// <param name="iRoleQualification"></param>
        /// <returns></returns>
        public static int RoleLv_To_RoleExp(int iRoleLv, int iRoleQualification)
        {
            // Level 1 needs no experience, so the method returns 0 before the table is read.
            if (iRoleLv == 1)
            {
                return 0;
            }

            // Levels below 1 are outside the table; they are logged and treated as 0 experience.
            if (iRoleLv < 1)
            {//是否有檢察到負數
                Debug.LogErrorFormat("要轉換的等級{0}，小於表(excel)定的等級下限", iRoleLv);
                return 0;
            }

            // Rows are assumed to be ordered by LV starting at 1, because the last row's LV is
            // taken as the top level and the row index is derived from the level.
            var _RoleExpDataList = Singleton<SettingsModule>.Ins.GetSettingsData<RoleExpData>();

            //如果超出範圍的話 給他 最大值
            int maxLevel = _RoleExpDataList[_RoleExpDataList.Count - 1].LV;//總共有幾等級 ，
            // Levels past the table are clamped; for example, with rows up to LV 80, a request for
            // 95 is handled as 80.
            if (iRoleLv > maxLevel)
            {
                iRoleLv = maxLevel;
            }
            //這裏的<index>，代表user輸入等級的index ， 不是回今天  系統設定的index(ＬＶ - 1)

            return CalculateRoleExpByQualification(_RoleExpDataList[iRoleLv - 1 - 1], iRoleQualification);
            //減掉Lv1 ， 因為第一級不要計算exp
        }

        /// <summary>
        /// Scales a row's base expSum by the role's qualification factor; for example, factor 1.5
        /// on expSum 100 gives 150.0, which Convert.RoundUpToInt turns into the int result. The
        /// qualification row is keyed by its print value, not by a list index.
        /// </summary>
        private static int CalculateRoleExpByQualification(RoleExpData iRoleExpData, int iRoleQualification)
        {

            //V 計算出訪值資料
            RoleQualificationData Qualification = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<RoleQualificationData>
                                                  (ExcelEnum.RoleQualificationData.qualificationPrint, iRoleQualification);
            double _Return_ForEach_qualification_factor = Qualification.ReviseFactorRate_RoleExp;
            return Convert.RoundUpToInt(_Return_ForEach_qualification_factor * iRoleExpData.expSum);
        }

        /// <summary>
        /// 角色 經驗值 轉換成 玩家等級
        /// </summary>
        /// <param name="iRole"></param>
        /// <returns></returns>
        public static RoleLV RoleExp_To_RoleLv(RoleMain iRole)
        {

            //需要先取得 角色基本 倍率資料
            int _roleSumExp = Convert.RoundDownToInt(iRole.Exp / iRole.QualificationSetting.ReviseFactorRate_RoleExp);
            //角色XP快不會超過 角色Lv上限，因為角色等級被設計checker ，設定 setter

            List<RoleExpData> list_RoleBoundary = new List<RoleExpData>(
                        from set in Singleton<SettingsModule>.Ins.GetSettingsData<RoleExpData>()
                        where (set.expSum == -1 ? true : (set.expSum > _roleSumExp))
                        select set);

            // The query keeps rows whose base expSum is above the role's experience divided back
            // by the qualification factor, or whose expSum is -1, and the first kept row's LV is
            // the level. Example: rows LV1 0, LV2 100 and LV3 250, with Exp 150 at factor 1.5,
            // give a base of 100; LV2 is not above 100, so LV3 is chosen. With no kept row there
            // is no cap, and every field becomes int.MaxValue.
            if (list_RoleBoundary.Count < 1)
            {
                //這邊表示不會有等級限制
                return new RoleLV()
                {
                    DisplayLv = int.MaxValue,
                    NextLvExpSum = int.MaxValue,
                    Qualification = iRole.GetQualification(),
                    LimitLv = int.MaxValue
                };
            }

            // The query keeps table order, so index 0 is the lowest qualifying level only if the
            // table is sorted by LV.
            RoleExpData findRoleExp = list_RoleBoundary[0];//最接近的等級經驗值

            // Continuing the example, NextLvExpSum becomes 250 × 1.5 = 375 in scaled experience,
            // and LimitLv comes from the role's MaxLv.
            return NewRoleLvStructBy(findRoleExp, iRole);
        }


        /// <summary>
        /// 計算 當前等級角色最大等級
        /// </summary>
        /// <param name="iRoleLv"></param>
        public static void SetCorrectRoleLV(ref RoleLV iRoleLv, int iRoleExp)
        {
            // FullExp is taken from LimitLv before any cap below changes DisplayLv, and it is
            // itself limited by the player-level and fixed limits through GetRoleLv_withCheck.
            iRoleLv.FullExp = GetCurrentMaxExp(iRoleLv);

            // The caps are tried in priority order and at most one applies: the fixed level limit,
            // then the player-level experience cap, then the role's own LimitLv. Each one sets
            // NextLvExpSum to iRoleExp + 1, so the next-level target sits just above current
            // experience.
            if (IsRoleLvBiggerThanOtherSettingLimit(iRoleLv.DisplayLv))
            {
                iRoleLv.DisplayLv = GetLimitRoleLvByOtherSetting();
                iRoleLv.NextLvExpSum = iRoleExp + 1;//讓這個人物有滿足條件
            }
            else if (IsRoleExpBiggerThanPlayerLvLimit(iRoleExp, iRoleLv.Qualification))
            {
                iRoleLv.DisplayLv = GetLimitRoleLvByPlayerLv();
                iRoleLv.NextLvExpSum = iRoleExp + 1;//讓這個人物有滿足條件
            }
            else if (iRoleLv.DisplayLv > iRoleLv.LimitLv)
            {
                iRoleLv.DisplayLv = iRoleLv.LimitLv;
                iRoleLv.NextLvExpSum = iRoleExp + 1;//讓這個人物有滿足條件
            }
        }
        /// <summary>
        /// 計算 當前等級角色最大經驗值
        /// </summary>
        /// <param name="iRoleLv"></param>
        public static int GetCurrentMaxExp(RoleLV iRoleLv)
        {
            // Converts LimitLv to experience only after clamping that level by the lower of the
            // player-level and fixed limits.
            return GetRoleExp_ByCheckLv(iRoleLv.LimitLv, iRoleLv.Qualification);
        }

        public static int GetRoleExp_ByCheckLv(int iRoleLv, int iRoleQualification)
        {
            // For example, with a player-level limit of 40 and a fixed limit of 60, level 50 is
            // treated as 40 before the table conversion.
            return RoleLv_To_RoleExp(GetRoleLv_withCheck(iRoleLv), iRoleQualification);
        }



        /// <summary>
        /// 是否為角色full經驗值
        /// </summary>
        /// <returns></returns>
        public static bool IsRoleFullExp(RoleMain iTargetRole)
        {
            // Any one of three conditions counts as full: level at or over the fixed limit,
            // experience at or over what the player-level cap allows for this qualification, or
            // level equal to the role's MaxLv.
            return IsRoleLvBiggerThanOtherSettingLimit(iTargetRole.Level) ||
                IsRoleExpBiggerThanPlayerLvLimit(iTargetRole.Exp, iTargetRole.GetQualification()) ||
                iTargetRole.Level == iTargetRole.MaxLv;
        }

        public static bool IsRoleExpBiggerThanPlayerLvLimit(int iExp, int iRoleQualification)
        {
            // The cap is the experience needed to reach the player-level limit, scaled by
            // qualification, and >= means reaching it exactly already counts.
            return iExp >= GetRoleMaxExp_LimitedByPlayerLv(iRoleQualification);
        }

        public static bool IsRoleLvBiggerThanOtherSettingLimit(int iLv)
        {
            // Uses >=, so a role exactly at RPS_Const.LimitRoleLvByOtherSetting is treated as at
            // the limit.
            return iLv >= GetLimitRoleLvByOtherSetting();
        }

        public static int GetRoleLv_CurrentLimit()
        {
            // Returns the smaller of the two limits; when they are equal, the fixed one is
            // returned, which is the same number.
            int checker1 = GetLimitRoleLvByPlayerLv();
            int checker2 = GetLimitRoleLvByOtherSetting();

            if (checker1 < checker2)
            {
                return checker1;
            }
            else
            {
                return checker2;
            }
        }




        private static int GetCurrenMaxRoleLv()
        {
            // int.MaxValue is at or above both limits, so this yields whichever limit is lower.
            return GetRoleLv_withCheck(int.MaxValue);
        }

        /// <summary>
        /// Clamps a target level by the lower of the two limits, and a target below that limit
        /// passes through unchanged. Equal limits take the else branch and clamp to the fixed
        /// limit.
        /// </summary>
        private static int GetRoleLv_withCheck(int iTargetLv)
        {
            int checker1 = GetLimitRoleLvByPlayerLv();
            int checker2 = GetLimitRoleLvByOtherSetting();

            if (checker1 < checker2)
            {
                if (iTargetLv >= checker1)
                {
                    // Returns the player-level limit through the ForCalculate wrapper, which gives
                    // the same value as checker1.
                    return GetRoleLvByPlayerLvForCalculate();
                }
            }
            else
            {
                if (iTargetLv >= checker2)
                {
                    return checker2;
                }
            }

            return iTargetLv;
        }
        //
        private static int GetRoleMaxExp_LimitedByPlayerLv(int iRoleQualification)
        {
            // The experience needed to reach the player-level limit for this qualification,
            // through the same table conversion used for any other level.
            return RoleLv_To_RoleExp(GetRoleLvByPlayerLvForCalculate(), iRoleQualification);
        }

        private static int GetRoleLvByPlayerLvForCalculate()
        {
            return GetLimitRoleLvByPlayerLv();
        }
        //

        private static int GetLimitRoleLvByPlayerLv()
        {
            // Read from PlayerModule on every call, so every cap that uses it follows the player's
            // current state.
            return Singleton<PlayerModule>.Ins.GetLimitRoleLvByPlayerLv();
        }
        private static int GetLimitRoleLvByOtherSetting()
        {
            // The fixed cap, used no matter what the player's level is.
            return RPS_Const.LimitRoleLvByOtherSetting;
        }


        /// <summary>
        /// 產生 角色等級 訊息
        /// </summary>
        /// <param name="iRoleExp"></param>
        /// <returns></returns>
        private static RoleLV NewRoleLvStructBy(RoleExpData iRoleExp, RoleMain iRoleMain)
        {
            //因為這個方法LV判斷狀況 1還是顯示最高至
            //見Render Role Info 的  private int[] GetRoleLvStar_By_Exp()
            return new RoleLV()
            {
                DisplayLv = iRoleExp.LV,
                NextLvExpSum = CalculateRoleExpByQualification(iRoleExp, iRoleMain.GetQualification()),
                Qualification = iRoleMain.GetQualification(),
                LimitLv = iRoleMain.MaxLv,

            };
        }

        #endregion

        /// <summary>
        /// 角色主圖中文解析
        /// </summary>
        /// <param name="iRoleMainData"></param>
        /// <returns></returns>
        public static string RoleMainData_ToIconAssetId(RoleMainData iRoleMainData)
        {


            // Chooses the highest icon tier whose starting quality the role has reached; a
            // negative starting quality disables that tier, and icon1 is the fallback. For
            // example, with icon3 at -1 and icon2 at 3, quality 4 gives icon2 and quality 2 gives
            // icon1.
            string asset = string.Empty;
            int iCurrentQuality = iRoleMainData.quality;
            //判斷AssetID-AssetName長怎樣
            //伯特屬人禮包參考圖是全身，只有變身使用的圖需要那樣使用
            if ((iCurrentQuality >= iRoleMainData.info.icon3_begineUsedQuality) && (iRoleMainData.info.icon3_begineUsedQuality >= 0))
            {

                asset = (iRoleMainData.info.icon3_AssetId);
            }
            else if ((iCurrentQuality >= iRoleMainData.info.icon2_begineUsedQuality) && (iRoleMainData.info.icon2_begineUsedQuality >= 0))
            {

                asset = (iRoleMainData.info.icon2_AssetId);
            }
            else
            {
                asset = (iRoleMainData.info.icon1_AssetId);
            }

            return asset;
        }

        #region  [Getter] 得到道具 描述文字
        /// <summary>
        /// A zero-count Item is built only to reach the description; the formatting below reads
        /// itemID, use type and settings, never the amount.
        /// </summary>
        public static string GetItemDescription_byItemId(int iItemId)
        {
            int amount;
            return GetItemDescription(new Item(iItemId, 0), out amount);//數量給 0 沒差
        }

        /// <summary>
        /// Drops the settings value and returns only the formatted text.
        /// </summary>
        public static string GetItemDescription(Item iItem)
        {
            int checker;
            return GetItemDescription(iItem, out checker);
        }

        //數值轉換
        /// <summary>
        /// 取得道具描述文字 轉換後的數值
        /// The baseValue in ExpBooksData.xml 
        /// </summary>
        /// <param name="iItem"></param>
        /// <returns></returns>
        public static string GetItemDescription(Item iItem, out int iOut_AmountOnSetting)
        {
            // Picks a settings value by use type and formats it into the item's description
            // template as {0}, and use types without a case leave it at 0. For example, an exp
            // book with baseValue 500 and the template "Gives {0} EXP" yields "Gives 500 EXP".
            int checkerId = iItem.itemID;
            iOut_AmountOnSetting = 0;
            switch (iItem.eUseType)
            {

                case eItemUseType.pieces:
                    // For equipment fragments the value is materialAmount from the fragment's
                    // EquipFragmentData row.
                    iOut_AmountOnSetting = GetAmountOnSetting(iItem);//武器碎片，以幾數值生成武器(32，5個)
                    break;
                case eItemUseType.rolePieces:
                    try
                    {
                        // Role fragments report int.MaxValue rather than a table value.
                        iOut_AmountOnSetting = int.MaxValue;
                    }
                    catch
                    {
                        Debug.LogError("RoleInfoData roleShred 欄找不到 對應itemId : " + checkerId);
                        if (RPS_ProjectSettings.ChannelType() == RPS_ProjectSettings.eChannelType.Unity_Editor)
                        {
                            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, "excel：RoleInfoData 的欄位 roleShred ，並沒有填入" + checkerId + "的資料可以查詢", null);
                        }
                    }
                    break;
                case eItemUseType.expbooks:
                    // Exp books read baseValue from the ExpBooksData row keyed by the item ID.
                    iOut_AmountOnSetting = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ExpBooksData>(ExcelEnum.ExpBooksData.itemID, checkerId).baseValue;
                    break;
                case eItemUseType.use:
                    iOut_AmountOnSetting = 0;
                    // Linear scan of ItemEffectValueData: the first row with this item ID wins,
                    // later duplicates are ignored, and with no match the value stays 0.
                    foreach (ItemEffectValueData cItemEffectValue in Singleton<SettingsModule>.Ins.GetSettingsData<ItemEffectValueData>())
                    {
                        if (cItemEffectValue.itemID == checkerId)
                        {
                            iOut_AmountOnSetting = cItemEffectValue.value;
                            break;
                        }
                    }
                    break;
                default:
                    break;

            }

            // string.Format puts the value into placeholder {0}; a template without {0} simply
            // ignores it, while a placeholder such as {1} throws FormatException because only one
            // argument is supplied.
            return string.Format(iItem.ItemDataSetting.itemDescription, iOut_AmountOnSetting);
        }


        /// <summary>
        /// 查詢碎片所能轉的  目標數量(數值轉換)
        /// </summary>
        /// <param name="iPiecesOfEquipItem"></param>
        /// <returns></returns>
        public static int GetAmountOnSetting(Item iPiecesOfEquipItem)
        {
            // The number of fragments the EquipFragmentData row lists as material, read by the
            // fragment's own item ID.
            return GetPiecesOfEquipSetting(iPiecesOfEquipItem.itemID).materialAmount;
        }


        /// <summary>
        /// 取得碎片的數值設定
        /// </summary>
        /// <param name="iPiecesItemId"></param>
        /// <returns></returns>
        public static EquipFragmentData GetPiecesOfEquipSetting(int iPiecesItemId)
        {
            // Row lookup keyed by the fragment's itemID column.
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<EquipFragmentData>(ExcelEnum.EquipFragmentData.itemID, iPiecesItemId);
        }
        #endregion


        /// <summary>
        /// 決定是否請求five Star comment
        /// </summary>
        public static void Check_FiveStarDialog()
        {
            // With the feature flag off, nothing is counted or shown.
            if (FunctionStatusForReview.isAskGiveFiveStar == false)
                return;

            // The persisted call counter goes up on every call that passes the flag, before any
            // other check.
            int askFiveStar_times = PlayerPrefs.GetInt("GiveFiveStar_PlayerPrefsKey_x", 0);
            askFiveStar_times++;

            PlayerPrefs.SetInt("GiveFiveStar_PlayerPrefsKey_x", askFiveStar_times);



            // The prompt appears only on exactly the second counted call: call 1 stores 1 and
            // returns, call 2 stores 2 and shows, and call 3 and later store 3 or more and return.
            // It is also suppressed once the item-box key is set.
            int maxAsk5StarTimes = 2;
            //確定是否已經超過的最大請求數量(1.也沒有超過codeMin ， 2.也沒有超過報酬上限)

            if (
                (PlayerPrefs.GetInt("GiveFiveStar_KeyByItemBox", 0) >= 1) ||

                PlayerPrefs.GetInt("GiveFiveStar_PlayerPrefsKey_x", 0) != maxAsk5StarTimes)
                return;


            // Setting the shared item-box key here means the item-box variant will not prompt
            // afterwards either, so both prompts share one-time state.
            PlayerPrefs.SetInt("GiveFiveStar_KeyByItemBox", 1);

            // Confirm opens the rating URL from project settings and records a share event through
            // TrackingModule.
            Action urlHandle = () =>
            {
                //匯至網頁
                Application.OpenURL(RPS_ProjectSettings.isFiveStarUrl());
                //fb跟蹤
                Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_SHARE, null);
            };

            // Cancel only closes the dialog; no stored key is reset, so the player is not asked
            // again.
            Action doNotGo = () =>
            {
                //直接跳出
                return;
            };

            //跳出 宣告視窗
            List<ManyBtnInfo> list_Type_ManyBtnInfo = new List<ManyBtnInfo>();
            // Buttons are added confirm first, then cancel, and passed to ManyBtn_TextDialog in
            // that order.
            ManyBtnInfo _ManyBtnInfo = new ManyBtnInfo();
            _ManyBtnInfo.btnName = Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.comment_button);
            _ManyBtnInfo.ClickCallBack = urlHandle;
            _ManyBtnInfo.btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal;
            list_Type_ManyBtnInfo.Add(_ManyBtnInfo);

            _ManyBtnInfo = new ManyBtnInfo();
            _ManyBtnInfo.btnName = Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.btn_cancel);
            _ManyBtnInfo.ClickCallBack = doNotGo;
            _ManyBtnInfo.btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal;
            list_Type_ManyBtnInfo.Add(_ManyBtnInfo);



            Singleton<GlobalUIModule>.Ins.ManyBtn_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.comment_title), Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.comment_message), list_Type_ManyBtnInfo);
        }
        /// <summary>
        /// 充值請求 -- 改寫為  從win族長送聯絡方式後 再call起來
        /// </summary>
        /// <param name="eCallback"></param>
        public static void Check_FiveStarDialogByItemBox(Action eCallback)
        {
            // Unlike the counted variant, this one asks at most once, on the first call with the
            // flag on, and it shares the item-box key with that variant.
            if (FunctionStatusForReview.isAskGiveFiveStarByItemBox == false)
                return;

            // When the flag is off or the key is already set, the method returns without calling
            // eCallback, so callers cannot count on it running.
            if ((PlayerPrefs.GetInt("GiveFiveStar_KeyByItemBox", 0) >= 1))
                return;

            // The key is stored before the dialog opens, so leaving without pressing a button
            // still counts as asked.
            PlayerPrefs.SetInt("GiveFiveStar_KeyByItemBox", 1);

            //(已經有問過五星了)

            Action urlHandle = () =>
            {
                //匯至網頁
                Application.OpenURL(RPS_ProjectSettings.isFiveStarUrl());
                //fb跟蹤
                Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_SHARE, null);

                eCallback();//打開socail 網頁 

            };

            // Both buttons end by calling eCallback, so the caller's follow-up runs whichever one
            // is pressed; a null eCallback throws NullReferenceException at that point.
            Action doNotGo = () =>
            {
                //直接跳出
                eCallback();//打開socail 網頁 
                return;
            };

            //跳出 宣告視窗

            List<ManyBtnInfo> list_Type_ManyBtnInfo = new List<ManyBtnInfo>();
            ManyBtnInfo _ManyBtnInfo = new ManyBtnInfo();
            _ManyBtnInfo.btnName = Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.comment_button);
            _ManyBtnInfo.ClickCallBack = urlHandle;
            _ManyBtnInfo.btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal;
            list_Type_ManyBtnInfo.Add(_ManyBtnInfo);

            _ManyBtnInfo = new ManyBtnInfo();
            _ManyBtnInfo.btnName = Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.btn_cancel);
            _ManyBtnInfo.ClickCallBack = doNotGo;
            _ManyBtnInfo.btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal;
            list_Type_ManyBtnInfo.Add(_ManyBtnInfo);


            Singleton<GlobalUIModule>.Ins.ManyBtn_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.comment_title), Singleton<SettingsModule>.Ins.GetGameText(DialogSentence.comment_message), list_Type_ManyBtnInfo);
        }


        /// <summary>
        /// Ranks 1 to 3 get their own icons and -1 gets "Rank5"; every other value, including 0 and
        /// ranks above 3, gets "Rank4".
        /// </summary>
        public static string GetIconByRank(int iRank)
        {
            switch (iRank)
            {
                //1st的
                case 1:
                    return "Rank1";
                //2st的
                case 2:
                    return "Rank2";
                //3st的
                case 3:
                    return "Rank3";
                //-1的
                case -1:
                    return "Rank5";
                default:
                    return "Rank4";
            }


        }
        /// <summary>
        /// 技能是否需要被中斷
        /// </summary>
        /// <param name="iSkill"></param>
        /// <returns></returns>
        public static bool isSkill_Interrupt(Skill iSkill)
        {
            // The result is true when any non-null effect has an effect type with actionBreak 1,
            // or when the skill is a counter-attack and has at least one non-null effect.
            // Otherwise, for effects whose targetHasEffect lists CurseStatus, the extra effects
            // are searched for actionBreak 1.
            SkillEffect[] AryEffects = iSkill.GetSkillEffectData();
            bool isSkillNeedInterupt = false;

            for (int i = 0; i < AryEffects.Length; i++)
            {
                // The flag is tested at the top of each pass, so a match found in one pass ends
                // the loop on the next.
                if (isSkillNeedInterupt)
                {
                    break;
                }

                if (AryEffects[i] == null)
                {
                    continue;
                }


                // The counter-attack test does not depend on the effect, so it fires on the first
                // non-null effect of such a skill.
                if ((AryEffects[i].effectType != null && AryEffects[i].effectType.actionBreak == 1)
                     || iSkill.SkillData.GetStartType() == SkillEnum.eStartType.CounterAttack)//反擊技能也需要中斷
                {
                    isSkillNeedInterupt = true;
                }
                else//咒語相關，多重判斷
                {

                    // Effects without extra effects have nothing for the curse branch to search
                    // and are skipped.
                    if (AryEffects[i].extraEffect == null)
                    {
                        continue;
                    }

                    // targetHasEffect is scanned for the CurseStatus type ID, and only a hit leads
                    // into the extra effects.
                    for (int j = 0; j < AryEffects[i].targetHasEffect.Length; j++)
                    {
                        if (isSkillNeedInterupt)
                        {
                            break;
                        }

                        if (AryEffects[i].targetHasEffect[j] == (int)eSkillEffectTypeData.CurseStatus)
                        {
                            for (int extraIndex = 0; extraIndex < AryEffects[i].extraEffect.Length; extraIndex++)
                            {
                                // Null extra entries, or entries with no type, are logged together
                                // with the configured extra-effect value and skipped instead of
                                // throwing.
                                if (AryEffects[i].extraEffect[extraIndex] == null || AryEffects[i].extraEffect[extraIndex].effectType == null)//也不要去崩潰掉
                                {
                                    Debug.LogError(AryEffects[i].effectID + " extraEffect [" + extraIndex + "]  = " + AryEffects[i].SkillEffectDataSetting.extraEffect[extraIndex] + " == NULL~!!");
                                    continue;
                                }


                                if (AryEffects[i].extraEffect[extraIndex].effectType.actionBreak == 1)
                                {
                                    isSkillNeedInterupt = true;
                                    break;
                                }
                            }
                        }

                    }


                }
            }

            return isSkillNeedInterupt;
        }


        /// <summary>
        /// 該技能效果是否為連鎖技的起始技
        /// </summary>
        /// <param name="iEffect"></param>
        /// <returns></returns>
        public static bool IsStartComboEffect(SkillEffect iEffect)
        {
            // A null effect, or one with no effect type, is never a start effect.
            if (iEffect == null)
            {
                return false;
            }
            if (iEffect.effectType == null)
            {
                return false;
            }

            eSkillEffectTypeData effectType = iEffect.ToEnum();

            return IsStartComboEffectType(effectType);
        }

        /// <summary>
        /// Start effects are the four size variants each of Freeze, STONE, BURN and SHOCK, plus
        /// LightStart and DarkStart.
        /// </summary>
        private static bool IsStartComboEffectType(eSkillEffectTypeData iType)
        {
            if (iType == eSkillEffectTypeData.Freeze || iType == eSkillEffectTypeData.Freeze_M || iType == eSkillEffectTypeData.Freeze_L || iType == eSkillEffectTypeData.Freeze_EL)//6.b. 凍結
            {
                return true;
            }

            if (iType == eSkillEffectTypeData.STONE || iType == eSkillEffectTypeData.STONE_M || iType == eSkillEffectTypeData.STONE_L || iType == eSkillEffectTypeData.STONE_EL)//6.d.    地裂
            {
                return true;
            }

            if (iType == eSkillEffectTypeData.BURN_S || iType == eSkillEffectTypeData.BURN_M || iType == eSkillEffectTypeData.BURN_L || iType == eSkillEffectTypeData.BURN_EL)//6.c.灼熱
            {
                return true;
            }

            if (iType == eSkillEffectTypeData.SHOCK_S || iType == eSkillEffectTypeData.SHOCK_M || iType == eSkillEffectTypeData.SHOCK_L || iType == eSkillEffectTypeData.SHOCK_EL)  //6.e . 雷爆
            {
                return true;
            }

            if (iType == eSkillEffectTypeData.LightStart)  //6.f . 降臨
            {
                return true;
            }
            if (iType == eSkillEffectTypeData.DarkStart)  //6.g . 黑紅
            {
                return true;
            }
            return false;
        }

     

        /// <summary>
        /// 該技能是否為連鎖技發動技
        /// </summary>
        /// <param name="iSkill"></param>
        /// <returns></returns>
        public static List<eSkillEffectTypeData> isSkill_StartCombo(Skill iSkill)
        {
            // Returns at most one type: the first start effect found, either directly or as an
            // extra effect of an effect that targets CurseStatus. An empty list means the skill
            // starts no combo.
            SkillEffect[] AryEffects = iSkill.GetSkillEffectData();
            List<eSkillEffectTypeData> ikillStartComboType = new List<eSkillEffectTypeData>();

            bool isSkillStartCombo = false;

            for (int i = 0; i < AryEffects.Length; i++)
            {
                if (AryEffects[i] == null)
                {
                    continue;
                }

                if (isSkillStartCombo)
                {
                    break;
                }


                // A direct start effect takes precedence over the extra effects of the same entry.
                if (IsStartComboEffect(AryEffects[i]))
                {
                    isSkillStartCombo = true;
                    ikillStartComboType.Add(AryEffects[i].ToEnum());
                }
                else//咒語相關，多重判斷
                {
                    if (AryEffects[i].extraEffect == null)
                    {
                        continue;
                    }

                    for (int j = 0; j < AryEffects[i].targetHasEffect.Length; j++)
                    {
                        if (isSkillStartCombo)
                        {
                            break;
                        }

                        if (AryEffects[i].targetHasEffect[j] == (int)eSkillEffectTypeData.CurseStatus)
                        {
                            for (int extraIndex = 0; extraIndex < AryEffects[i].extraEffect.Length; extraIndex++)
                            {
                                if (AryEffects[i].extraEffect[extraIndex] == null || AryEffects[i].extraEffect[extraIndex].effectType == null)//也不要去崩潰掉
                                {
                                    Debug.LogError(AryEffects[i].effectID + " extraEffect [" + extraIndex + "]  = " + AryEffects[i].SkillEffectDataSetting.extraEffect[extraIndex] + " == NULL~!!");
                                    continue;
                                }


                                //判斷是否為連鎖技
                                if (IsStartComboEffect(AryEffects[i].extraEffect[extraIndex]))
                                {
                                    isSkillStartCombo = true;
                                    // Records the extra effect's own type, not the parent effect's
                                    // type.
                                    ikillStartComboType.Add(AryEffects[i].extraEffect[extraIndex].ToEnum());
                                    break;
                                }
                            }
                        }
                    }


                }
            }

            return ikillStartComboType;
        }

        /// <summary>
        /// 該技能是否連鎖技的接續技
        /// </summary>
        /// <param name="iEffect"></param>
        /// <returns></returns>
        #region[是否為追擊技能]
        public static bool IsChaseComboEffect(SkillEffect iEffect)
        {
            // Chase effects are the four size variants each of BrokenFreeze, Obliterate, Explode,
            // Overload, LightCombo and DarkCombo, plus ComboDmg.
            if (iEffect == null || iEffect.effectType == null)
            {
                return false;
            }

            eSkillEffectTypeData effectType = iEffect.ToEnum();

            if (effectType == eSkillEffectTypeData.BrokenFreeze || effectType == eSkillEffectTypeData.BrokenFreeze_M || effectType == eSkillEffectTypeData.BrokenFreeze_L || effectType == eSkillEffectTypeData.BrokenFreeze_EL)//4.b. 碎冰
            {
                return true;
            }

            if (effectType == eSkillEffectTypeData.Obliterate || effectType == eSkillEffectTypeData.Obliterate_M || effectType == eSkillEffectTypeData.Obliterate_L || effectType == eSkillEffectTypeData.Obliterate_EL)//4.d    崩落
            {
                return true;
            }

            if (effectType == eSkillEffectTypeData.Explode || effectType == eSkillEffectTypeData.Explode_M || effectType == eSkillEffectTypeData.Explode_L || effectType == eSkillEffectTypeData.Explode_EL)//4.c.    爆炎
            {
                return true;
            }

            if (effectType == eSkillEffectTypeData.Overload || effectType == eSkillEffectTypeData.Overload_M || effectType == eSkillEffectTypeData.Overload_L || effectType == eSkillEffectTypeData.Overload_EL)//4.e .過負
            {
                return true;
            }

            if (effectType == eSkillEffectTypeData.LightCombo || effectType == eSkillEffectTypeData.LightCombo_M || effectType == eSkillEffectTypeData.LightCombo_L || effectType == eSkillEffectTypeData.LightCombo_EL)//4.f .混濁
            {
                return true;
            }
            if (effectType == eSkillEffectTypeData.DarkCombo || effectType == eSkillEffectTypeData.DarkCombo_M || effectType == eSkillEffectTypeData.DarkCombo_L || effectType == eSkillEffectTypeData.DarkCombo_EL)//4.g .虛空
            {
                return true;
            }

            if (effectType == eSkillEffectTypeData.ComboDmg)//特定技能，必視為連鎖技
            {
                return true;
            }
            return false;
        }

       

        #endregion
        /// <summary>
        /// 該技能是否連鎖技的接續技
        /// </summary>
        /// <param name="iSkill"></param>
        /// <returns></returns>
        private static List<eSkillEffectTypeData> isSkill_ChaseCombo(Skill iSkill)
        {

            // Unlike the start check, extra effects are searched without needing CurseStatus in
            // targetHasEffect. A direct chase effect records its own type, while a chase extra
            // effect records the first start-combo type listed in the parent's targetHasEffect,
            // not the extra effect's type.
            SkillEffect[] AryEffects = iSkill.GetSkillEffectData();
            List<eSkillEffectTypeData> iSkillChaseComboType = new List<eSkillEffectTypeData>();
            bool isSkillChaseCombo = false;




            for (int i = 0; i < AryEffects.Length; i++)
            {
                // The flag is checked before the null test, so the loop ends on the pass after a
                // direct or extra match.
                if (isSkillChaseCombo)
                {
                    break;
                }

                if (AryEffects[i] == null)
                {
                    continue;
                }


                if (IsChaseComboEffect(AryEffects[i]))
                {
                    iSkillChaseComboType.Add(AryEffects[i].ToEnum());
                    isSkillChaseCombo = true;
                }
                else//咒語相關，多重判斷
                {
                    if (AryEffects[i].extraEffect != null)
                    {
                        for (int ExtraEffectIndex = 0; ExtraEffectIndex < AryEffects[i].extraEffect.Length; ExtraEffectIndex++)
                        {
                            if (AryEffects[i].extraEffect[ExtraEffectIndex] == null || AryEffects[i].extraEffect[ExtraEffectIndex].effectType == null)
                            {
                                continue;
                            }

                            if (IsChaseComboEffect(AryEffects[i].extraEffect[ExtraEffectIndex]))
                            {
                                isSkillChaseCombo = true;

                                //碎冰為sys.config.EffectTypeData裡面的第 20個
                                //--extraEffect:[{"type": 20, "duration": 1, "rate":100, "effect": 32}]，
                                //回抓 chant.effect對應code，確定是否為自2018-06-26(連動調整)
                                foreach (int cKillEffectTypeData in AryEffects[i].targetHasEffect)
                                {
                                    // The int IDs in targetHasEffect are cast to
                                    // eSkillEffectTypeData and filtered through the same
                                    // start-type list that IsStartComboEffect uses.
                                    if (IsStartComboEffectType((eSkillEffectTypeData)cKillEffectTypeData))
                                    {
                                        iSkillChaseComboType.Add((eSkillEffectTypeData)cKillEffectTypeData);
                                        break;
                                    }
                                }
                            }
                        }
                    }


                }
            }

            return iSkillChaseComboType;
        }


        public static List<eActiveSkillType> GetSkillUsageType(Skill iSkill)
        {

            // A null skill and a skill with no icons both give an empty list.
            if (iSkill == null)
            {
                return new List<eActiveSkillType>();
            }

            // The usage kinds are read back from the icon names, so the two always agree:
            // starter_1 to starter_6 map to StartCombo, chase_1 to chase_6 to EndCombo, and
            // interruption_0 to Interup.
            List<string> ikillIconImgNames = GetSkillUsageIconName(iSkill);

            if (ikillIconImgNames == null || ikillIconImgNames.Count == 0)
            {
                return new List<eActiveSkillType>();
            }

            List<eActiveSkillType> listSkillUsageType = new List<eActiveSkillType>();
            foreach (string iconImgName in ikillIconImgNames)
            {
                if (iconImgName == "starter_3"
                  || iconImgName == "starter_6"
                  || iconImgName == "starter_1"
                  || iconImgName == "starter_5"
                  || iconImgName == "starter_2"
                  || iconImgName == "starter_4"

                    )
                {
                    // Each kind is added once even when several icons map to it.
                    if (!listSkillUsageType.Contains(eActiveSkillType.StartCombo))
                    {
                        listSkillUsageType.Add(eActiveSkillType.StartCombo);
                    }

                }
                else if (iconImgName == "chase_3"
                   || iconImgName == "chase_6"
                   || iconImgName == "chase_1"
                   || iconImgName == "chase_5"
                   || iconImgName == "chase_2"
                   || iconImgName == "chase_4")
                {
                    if (!listSkillUsageType.Contains(eActiveSkillType.EndCombo))
                    {
                        listSkillUsageType.Add(eActiveSkillType.EndCombo);
                    }
                }
                else if (iconImgName == "interruption_0")
                {
                    if (!listSkillUsageType.Contains(eActiveSkillType.Interup))
                    {
                        listSkillUsageType.Add(eActiveSkillType.Interup);
                    }
                }
                else
                {
                    // Unknown icon names are logged and otherwise ignored.
                    Debug.LogError("尚未處理到的主動技類型 請檢察~!! 請找 ~Rin");
                }
            }
            return listSkillUsageType;
        }
        //---------------手動做主動技syc------------------//
        /*
         * 找到傳入的覺醒技對象，然後輸出對應的 副覺技 
         */
        private static SkillData GetAwakeSubFromAwake(int iId)
        {
            // The awakening-to-sub map is built once from SkillGroupData on first use and kept in
            // the static field, so table changes made after that are not seen.
            if (mAllAwakeSubConnect == null)
            {
                mAllAwakeSubConnect = new Dictionary<int, SkillData>(); //大部分的人的 被動技都不一樣， 可以去掃抓相關檔案，然後自動產生
                List<SkillGroupData> ikills = Singleton<SettingsModule>.Ins.GetSettingsData<SkillGroupData>();
                foreach (var item in ikills)
                {
                    // Null groups and groups without an awakening skill are skipped, and for a
                    // repeated awakening skill ID the first group wins. A null sub-skill can be
                    // stored, which later reads the same as no sub-skill.
                    if (item != null && item.awakeningSkill != null && (!mAllAwakeSubConnect.ContainsKey(item.awakeningSkill.skillID)))
                    {
                        mAllAwakeSubConnect.Add(item.awakeningSkill.skillID, item.awakeningSubSkill);
                    }
                }
            }

            // IDs that are not in the map return null.
            if (mAllAwakeSubConnect.ContainsKey(iId))
            {
                return mAllAwakeSubConnect[iId];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 該技能效果(聚集力)圖形
        /// </summary>
        /// <param name="iSkill"></param>
        /// <returns></returns>
        public static List<string> GetSkillUsageIconName(Skill iSkill)
        {
            // Merges the main skill's results with those of its awakening sub-skill when one
            // exists. Output order is the starter icon, then the chase icon, then interruption_0.
            // For example, a main skill with no start effect and a sub-skill with a BURN start
            // effect yields "starter_3" from the sub.
            List<string> ikillIconImgNames = new List<string>();
            if (iSkill == null)
            {
                return ikillIconImgNames;
            }


            bool isSkillNeedInterupt = isSkill_Interrupt(iSkill);
            List<eSkillEffectTypeData> isSkillStartCombo = isSkill_StartCombo(iSkill);
            bool checkIsSkillStartCombo = isSkillStartCombo.Count > 0 ? true : false;



            List<eSkillEffectTypeData> isSkillChaseCombo = isSkill_ChaseCombo(iSkill);
            bool IsSkillChaseCombo = isSkillChaseCombo.Count > 0 ? true : false;

            if (iSkill.IsAwakeType() && iSkill.SkillData != null)
            {
                //獲得 副覺醒技 ，合併判斷
                SkillData mSkillData = GetAwakeSubFromAwake(iSkill.SkillData.skillID);
                if (mSkillData != null)
                {
                    // A temporary Skill at the main skill's level with the awakeSub type, built
                    // only for these checks.
                    Skill subSkill = new Skill(mSkillData, iSkill.Level, 0, SkillEnum.eSkillType.awakeSub);
                    if (subSkill != null)
                    {
                        if (!isSkillNeedInterupt)
                        {
                            isSkillNeedInterupt = isSkill_Interrupt(subSkill);
                        }

                        List<eSkillEffectTypeData> isSkillStartComboSub = isSkill_StartCombo(subSkill);
                        bool checkIsSkillStartComboSub = isSkillStartComboSub.Count > 0 ? true : false;

                        //先提昇 百分比
                        if (!checkIsSkillStartCombo)
                        {
                            // The flag takes the sub's value only when the main skill had none, so
                            // it ends up true exactly when the merged list is non-empty.
                            checkIsSkillStartCombo = checkIsSkillStartComboSub;
                        }
                        //再遞補javaClass 元素
                        foreach (var item in isSkillStartComboSub)
                        {
                            // Only new types are appended, so when the main skill has a type it
                            // stays at index 0 and decides the icon.
                            if (!isSkillStartCombo.Contains(item))
                            {
                                isSkillStartCombo.Add(item);
                            }
                        }




                        List<eSkillEffectTypeData> isSkillChaseComboSub = isSkill_ChaseCombo(subSkill);
                        bool checkIsSkillChaseComboSub = isSkillChaseComboSub.Count > 0 ? true : false;

                        //先提昇 百分比
                        if (!IsSkillChaseCombo)
                        {
                            IsSkillChaseCombo = checkIsSkillChaseComboSub;
                        }
                        //再遞補javaClass 元素
                        foreach (var item in isSkillChaseComboSub)
                        {
                            if (!isSkillChaseCombo.Contains(item))
                            {
                                isSkillChaseCombo.Add(item);
                            }
                        }
                    }
                }
            }



            //-------------------

            if (checkIsSkillStartCombo)
            {
                // Only the first type in the list chooses the icon; an unmapped type returns an
                // empty string and adds no icon.
                string sString = GetComboSkillUsageIconName(isSkillStartCombo[0], true);
                if (sString != string.Empty)
                {
                    ikillIconImgNames.Add(sString);
                }
            }

            if (IsSkillChaseCombo)
            {
                // The same lookup as the starter icon with iIsStart false, giving a chase_ name.
                string sstring = GetComboSkillUsageIconName(isSkillChaseCombo[0], false);
                if (sstring != string.Empty)
                {
                    ikillIconImgNames.Add(sstring);
                }

            }

            if (isSkillNeedInterupt)
            {
                ikillIconImgNames.Add("interruption_0");
            }



            return ikillIconImgNames;
        }



        /// <summary>
        /// 
        /// </summary>
        /// <param name="iNeedComboType"></param>
        /// <param name="iIsStart"></param>
        /// <returns></returns>
        public static string GetComboSkillUsageIconName(eSkillEffectTypeData iNeedComboType, bool iIsStart)
        {
            // The six start families map to fixed suffixes: STONE 1, Freeze 2, BURN 3, SHOCK 4,
            // LightStart 5 and DarkStart 6. iIsStart picks the starter_ or chase_ prefix, so
            // SHOCK_M with false gives "chase_4", and any other type returns an empty string.
            Debug.Log("Get Combo : " + iNeedComboType + " : " + iIsStart);

            //6.c.灼熱
            if (iNeedComboType == eSkillEffectTypeData.BURN_S || iNeedComboType == eSkillEffectTypeData.BURN_M ||
                iNeedComboType == eSkillEffectTypeData.BURN_L || iNeedComboType == eSkillEffectTypeData.BURN_EL)
            {
                return iIsStart ? "starter_3" : "chase_3";
            }

            //6.b. 凍結
            if (iNeedComboType == eSkillEffectTypeData.Freeze || iNeedComboType == eSkillEffectTypeData.Freeze_M ||
               iNeedComboType == eSkillEffectTypeData.Freeze_L || iNeedComboType == eSkillEffectTypeData.Freeze_EL)
            {
                return iIsStart ? "starter_2" : "chase_2";
            }

            //6.e . 雷爆
            if (iNeedComboType == eSkillEffectTypeData.SHOCK_S || iNeedComboType == eSkillEffectTypeData.SHOCK_M ||
                iNeedComboType == eSkillEffectTypeData.SHOCK_L || iNeedComboType == eSkillEffectTypeData.SHOCK_EL)
            {
                return iIsStart ? "starter_4" : "chase_4";
            }

            //6.d.    地裂
            if (iNeedComboType == eSkillEffectTypeData.STONE || iNeedComboType == eSkillEffectTypeData.STONE_M ||
                iNeedComboType == eSkillEffectTypeData.STONE_L || iNeedComboType == eSkillEffectTypeData.STONE_EL)
            {
                return iIsStart ? "starter_1" : "chase_1";
            }

            //6.f . 降臨
            if (iNeedComboType == eSkillEffectTypeData.LightStart)
            {
                return iIsStart ? "starter_5" : "chase_5";
            }

            //6.g . 黑紅
            if (iNeedComboType == eSkillEffectTypeData.DarkStart)
            {
                return iIsStart ? "starter_6" : "chase_6";
            }

            Debug.Log("return string.Empty");
            return string.Empty;
        }


        #region [Getter] 系統入口

        private static SystemIDData CheckSystemUIName(Type iType_UIView)
        {
            // Type.ToString gives the namespace-qualified name, so uiName entries must match that
            // exact form, case included.
            string Transform_mainUIType_name = iType_UIView.ToString();

            List<SystemIDData> iSystemIDDataList = Singleton<SettingsModule>.Ins.GetSettingsData<SystemIDData>();

            // Linear scan in which the first row with a matching uiName wins.
            foreach (SystemIDData cSystemIDData in iSystemIDDataList)
            {
                if (cSystemIDData.uiName.Equals(Transform_mainUIType_name))
                {
                    return cSystemIDData;
                }
            }


            return null;
        }


        public static bool IsExist_eSystemID(Type iType_UIView, out eSystemIDData iOut_eSystemID)
        {
            if (iType_UIView != null)
            {
                SystemIDData cSystemIDData = CheckSystemUIName(iType_UIView);//回傳某Type的uiName有無存在，有則回傳SystemIDData
                if (cSystemIDData != null)
                {
                    // systemID is cast straight to the enum, without checking that the value is
                    // defined.
                    iOut_eSystemID = ((eSystemIDData)cSystemIDData.systemID);
                    return true;
                }
            }
            // A null type or an unmatched name reports Home through the out value and returns
            // false.
            iOut_eSystemID = eSystemIDData.Home;
            return false;
        }





        #endregion

        #region [Getter] 入口尋找 Type


        /// <summary>
        /// 回傳目前将要切换到的UI的前一个UI
        /// </summary>
        /// <param name="iMaiUIBase"></param>
        /// <returns></returns>
        public static Type GetMainUI_FrontOf(MainUIBase iMaiUIBase)
        {
            // The stack module's string is split on commas and each part is resolved with
            // Type.GetType. The method returns the entry right after the one matching iMaiUIBase's
            // type, and gives null when nothing matches or the match is last.
            string tmp = Singleton<UIViewStackModule>.Ins.GetActiveUITopest_TwoUI_str(2);
            string[] results = tmp.Split(',');
            for (int len1 = 0; len1 < results.Length; len1++)
            {
                if (Type.GetType(results[len1]).Equals(iMaiUIBase.GetType()) && (len1 + 1 < results.Length))
                {
                    return (Type.GetType(results[len1 + 1]));
                }
            }

            return null;

        }
        #endregion

        #region Asset ID

        public static bool IsSameName(GameObject iCreatePrefab, string iResource)
        {
            // Case-insensitive prefix test, so a name carrying a suffix such as Unity's "(Clone)"
            // still matches its resource ID; it also matches when the resource ID is just a
            // shorter prefix of another name.
            return iCreatePrefab.name.ToLower().StartsWith(iResource.ToLower());
        }

        public static bool IsSameName(Transform iCreateTrans, string iResource)
        {
            return iCreateTrans.name.ToLower().StartsWith(iResource.ToLower());
        }



        public static bool IsExistResource(string iResource)
        {
            AssetRowModule.eAssetType outType_None = AssetRowModule.eAssetType.None;//【檢查項目】給出外部建議會是，檢查前被refer是多餘的
            // Only the out type is used: it starts as None, and an ID the module cannot resolve
            // leaves it None, so the method reports false.
            Singleton<AssetRowModule>.Ins.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName(iResource, out outType_None, false);
            //檢查【初始化】這四個值的意義。
            if (outType_None == AssetRowModule.eAssetType.None)
            {
                return false;
            }
            else
            {
                return true;
            }

        }
        #endregion


        /// <summary>
        /// 傳入物件，判斷是否為 null
        /// </summary>
        /// <param name="iFieldValue"></param>
        /// <returns></returns>
        public static bool IsFieldNull(object iFieldValue)
        {
            return (iFieldValue == null);
        }
        /// <summary>
        /// 傳入字串，判斷是否為 null
        /// </summary>
        /// <param name="iFieldValue"></param>
        /// <returns></returns>
        public static bool IsFieldNull(string iFieldValue)
        {
            // Empty text, and text equal to the project's null marker RPS_Const.NullSetting, also
            // count as null.
            return (string.IsNullOrEmpty(iFieldValue)) || (iFieldValue.Equals(RPS_Const.NullSetting)); ;
        }
        /// <summary>
        /// plus
        /// </summary>
        /// <param name="iFieldValue"></param>
        /// <returns></returns>
        public static bool IsFieldNull(int iFieldValue)
        {
            // An int's decimal text is never empty, so this is true only when that text equals
            // RPS_Const.NullSetting.
            return (IsFieldNull(iFieldValue.ToString()));
        }

        #region RoleInfo分化後由於要找前置後置id相關查詢資料而做的取值會用到的變更
        // ※※※※※※以下為了傳入的有可能是RoleID(RM、RI) / RoleInfoID但本文件內請命名paramater為iRoleInfoID※※※※※※
        public static RoleInfoData GetRoleInfoData(int iRoleInfoID)
        {
            // The key column is roleID, so a RoleInfo ID passed here must share roleID's number
            // space.
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<RoleInfoData>(ExcelEnum.RoleInfoData.roleID, iRoleInfoID);
        }
        #endregion

        #region excel設定另抓值的功能

        public static string GetOtherSettingStr(eOtherSettings iOtherSetting)
        {
            // The JP flag is checked first, so if both version flags are set the JP column is
            // used; with neither set, the default str column is used.
            if (RPS_ProjectSettings.isVersion_JpOnlyJ)
            {
                return GetOtherSettingJpStr(iOtherSetting);
            }
            else if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
            {
                return GetOtherSettingAsiaStr(iOtherSetting);
            }
            else
            {
                return GetOtherSettingRenewStr(iOtherSetting);
            }
        }


        public static string GetOtherSettingUrl(eOtherSettings iOtherSetting)
        {
            // The chosen string is treated as a format template, with the current language code
            // filled into {0}.
            return string.Format(GetOtherSettingStr(iOtherSetting), LanguageModule.CurrentLanguageCodeString);

        }

        private static string GetOtherSettingRenewStr(eOtherSettings iOtherSetting)
        {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)iOtherSetting).str;
        }

        private static string GetOtherSettingJpStr(eOtherSettings iOtherSetting)
        {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)iOtherSetting).str_jp;
        }

        private static string GetOtherSettingAsiaStr(eOtherSettings iOtherSetting)
        {
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)iOtherSetting).str_asia;
        }

        #endregion



        /// <summary>
        /// 判斷目前是否為多伺服器
        /// mCurrent.serverID 有小數點0.1就是代表多伺服器
        /// </summary>
        /// <returns></returns>
        public static bool IsMultipleServer()
        {
            return Singleton<AccountModule>.Ins.IsMultipleSever();

        }

        public static int GetRandomInHundred()
        {
            // Unity's int Range excludes the maximum, so the result is 0 to 99 inclusive.
            return UnityEngine.Random.Range(0, 100);
        }

        #region 2020_0127 時期回應日韓文化    訂定三種不同的URL
        /// <summary>
        /// pursuit連結
        /// </summary>
        /// <returns></returns>
        public static eOtherSettings GetPursuit_URL()
        {
            // Same flag precedence as GetOtherSettingStr, so the URL key and the string column
            // always follow the same version.
            if (RPS_ProjectSettings.isVersion_JpOnlyJ)
            {
                return eOtherSettings.Pursuit_URL_JP;
            }
            else if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
            {
                return eOtherSettings.Pursuit_URL_Asia;
            }
            else
            {
                return eOtherSettings.Pursuit_URL;
            }
        }


        #endregion
        #region 遊戲用語撈取








        /// <summary>
        /// Enum arguments are replaced in place by their own game text before formatting, so an
        /// array the caller passes in directly is changed by this call.
        /// </summary>
        public static string GetGameTxt(System.Object ieGameTxt, params object[] iParams)
        {
            // With no parameters, the raw text is returned without formatting, so any braces in it
            // are kept as they are.
            if (iParams != null && iParams.Length > 0)
            {//若有參數 (List)

                for (int i = 0; i < iParams.Length; ++i)
                {
                    object cParam = iParams[i];

                    if (cParam is System.Enum)
                    {//那檢查是否為Enum

                        // Recurses with no parameters, so an enum argument's text is used as is,
                        // not formatted.
                        iParams[i] = GetGameTxt(cParam);
                    }
                }

                return string.Format(Singleton<SettingsModule>.Ins.GetGameText(ieGameTxt), iParams);
            }

            return Singleton<SettingsModule>.Ins.GetGameText(ieGameTxt);
        }


        public static string GetGameTxt(DialogSentence ieDialogSentence, params object[] iParams)
        {
            if (iParams != null && iParams.Length > 0)
            {//若有參數 (List)
                for (int i = 0; i < iParams.Length; ++i)
                {
                    object cParam = iParams[i];

                    if (cParam is System.Enum)
                    {//那檢查是否為Enum

                        // DialogSentence arguments go through this overload; other enums go
                        // through the object overload.
                        iParams[i] = (cParam is DialogSentence) ? GetGameTxt((DialogSentence)cParam) : GetGameTxt(cParam);
                    }
                }

                return string.Format(Singleton<SettingsModule>.Ins.GetGameText(ieDialogSentence), iParams);
            }

            return Singleton<SettingsModule>.Ins.GetGameText(ieDialogSentence);
        }

        /// <summary>
        /// 該遊戲設定邏輯加速點
        /// </summary>
        /// <returns></returns>
        public static ItemData GetDiamondSetting()
        {
            // Fetches the ItemData row for one fixed item ID.
            return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, 200000001);
        }
        #endregion

        /// <summary>
        /// Cache for GetAwakeSubFromAwake, where null means it has not been built yet.
        /// </summary>
        static Dictionary<int, SkillData> mAllAwakeSubConnect = null;
    }
}
