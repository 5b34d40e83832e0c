/*
 * Keeps a copy of one skill's table fields, converts its stored units (milliseconds, thousandths,
 * ten-thousandths) into display values, and builds description text from a template.
 * N_Get_SkillDes first validates the skill through N_SkillDataDescCheck. It then gets a parsed
 * template from mSkillDescPool, or parses one with N_GetDescSplit. N_CombineSkillDesc fills each
 * placeholder through N_GetSkillDataStr or N_GetSkillEffectDataStr and formats the result. Each
 * DescMember caches its ValueStr, and its CanBeChange flag decides whether the next call
 * recomputes the value or reuses it. The values come from the passed Skill's SkillData, while the
 * template cache lives on this instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能實體
/// </summary>
public class SkillData_Catch
{
    /// <summary>
    /// 技能Id
    /// </summary>
    public int skillID;

    /// <summary>
    /// 技能名稱    
    /// </summary>
    public string skillName;

    /// <summary>
    /// 技能描述：單行
    /// </summary>
    public string desc;

    /// <summary>
    /// 技能描述：2
    /// </summary>
    public string descDetail;

    /// <summary>
    /// 選擇單位狀態描述
    /// </summary>
    public string targetDetail;

    /// <summary>
    /// 技能提示語
    /// </summary>
    public string remind;

    /// <summary>
    /// 技能發動完畢後所需冷卻時間
    /// </summary>
    public int cooldown;

    /// <summary>
    /// 發動SP消耗
    /// </summary>
    public int mainCost;

    /// <summary>
    /// 連續技能SP消耗
    /// </summary>
    public int subCost;


    /// <summary>
    /// 技能發動方式
    /// </summary>
    public int startType;

    /// <summary>
    /// 唱頌時間
    /// </summary>
    public int singingTime;

    /// <summary>
    /// 蓄力次數
    /// </summary>
    public int keepCount;

    /// <summary>
    /// 每次蓄力需要時間
    /// </summary>
    public int keepTime;

    /// <summary>
    /// 目標陣營
    /// </summary>
    public int targetTeam;

    /// <summary>
    /// 主體目標
    /// </summary>
    public int mainTarget;

    /// <summary>
    /// 主體數量
    /// </summary>
    public int mainCount;

    /// <summary>
    /// 副體目標
    /// </summary>
    public int subTarget;

    /// <summary>
    /// 副體數量
    /// </summary>
    public int subCount;

    /// <summary>
    /// 技能效果組
    /// </summary>
    public int[] skillEffects;

    /// <summary>
    /// 技能ICON的圖檔路徑
    /// </summary>
    public string skillIcon;

    /// <summary>
    /// 技能基本資料
    /// </summary>
    public SkillData defSkillData;

    /// <summary>
    /// Copies every field from the source record so the getters below can convert them without
    /// touching the source.
    /// </summary>
    public SkillData_Catch(SkillData iSkillData)
    {
        // A null source leaves every field at its default (0, null), including defSkillData, so
        // callers must not assume defSkillData is set.
        if (iSkillData == null)
        {
            return;
        }

        skillID = iSkillData.skillID;
        skillName = iSkillData.skillName;
        desc = iSkillData.desc;
        descDetail = iSkillData.descDetail;
        targetDetail = iSkillData.targetDetail;
        remind = iSkillData.remind;
        cooldown = iSkillData.cooldown;
        mainCost = iSkillData.mainCost;
        subCost = iSkillData.subCost;
        startType = iSkillData.startType;
        singingTime = iSkillData.singingTime;
        keepCount = iSkillData.keepCount;
        keepTime = iSkillData.keepTime;
        targetTeam = iSkillData.targetTeam;
        mainTarget = iSkillData.mainTarget;
        mainCount = iSkillData.mainCount;
        subTarget = iSkillData.subTarget;
        subCount = iSkillData.subCount;
        // Arrays are reference types, so skillEffects is the same array instance as the source's;
        // changing an element through either object changes both.
        skillEffects = iSkillData.skillEffects;
        skillIcon = iSkillData.skillIcon;
        // Keeps the source record itself, so values not copied above stay reachable from this
        // object.
        defSkillData = iSkillData;
    }


    /// <summary>
    /// 將 startType 轉型成 Enum
    /// </summary>
    public SkillEnum.eStartType GetStartType()
    {
        // Values 0 through 3 cast straight to the enum; anything above 3 falls back to FlashStart,
        // so a table value of 7 displays and behaves as a flash start.
        if (startType > 3)
        {
            return SkillEnum.eStartType.FlashStart;
        }

        return (SkillEnum.eStartType)startType;
    }


    /// <summary>
    /// 將 mainTarget 轉型成 Enum
    /// </summary>
    public SkillEnum.eTargetType GetMainTarget()
    {
        // A plain cast with no range check, so a table number with no matching member still yields
        // an eTargetType value that no switch case below will match.
        return (SkillEnum.eTargetType)mainTarget;
    }


    /// <summary>
    /// 將 subTarget 轉型成 Enum
    /// </summary>
    public SkillEnum.eTargetType GetSubTarget()
    {
        return (SkillEnum.eTargetType)subTarget;
    }

    /// <summary>
    /// 將 targetTeam 轉型成 Enum
    /// </summary>
    public eTargetTeam GetTargetTeam()
    {
        return (eTargetTeam)targetTeam;
    }

    /// <summary>
    /// 將毫秒轉換成秒
    /// </summary>
    public float GetSingTime()
    {
        // singingTime is stored in milliseconds, e.g. 1500 becomes 1.5 seconds; the float literal
        // keeps the division from truncating to whole seconds.
        return singingTime / 1000.0f;
    }

    /// <summary>
    /// 將蓄力時間從毫秒轉成秒
    /// </summary>
    public float GetKeepTime()
    {
        // Same millisecond-to-second conversion as GetSingTime, e.g. keepTime 800 gives 0.8
        // seconds per charge step.
        return keepTime / 1000.0f;
    }

    /// <summary>
    /// 將CD毫秒轉換成秒
    /// </summary>
    public float GetSkillCDTime(Actor iActor)
    {
        // Base cooldown in seconds, e.g. 5000 ms gives 5.0; the elite divisor defaults to 1 so it
        // has no effect unless elite data overrides it.
        var cd = cooldown / 1000.0f;
        var ExtendEliteCDHaste = 1f;
        // Without an actor no haste can be applied, so the raw cooldown in seconds is returned.
        if (iActor == null)
        {
            return cd;
        }

        if (iActor.memberData.EliteData != null)
        {
            // eliteCdHaste_per is in ten-thousandths, so 10000 gives a divisor of 1.0 and 20000
            // gives 2.0, which halves the cooldown.
            ExtendEliteCDHaste = iActor.memberData.EliteData.eliteCdHaste_per / 10000f;
            // A zero or negative divisor would give infinity or a negative cooldown, so the value
            // is logged and reset to the neutral 1.
            if (ExtendEliteCDHaste <= 0)
            {
                Debug.LogError("菁英CD加速 小於 等於 0~!! 請檢察");
                ExtendEliteCDHaste = 1f;
            }
        }

        // Example: cooldown 5000, Total_CD_Haste 0.2, eliteCdHaste_per 20000 gives 5 * (1 - 0.2) /
        // 2 = 2 seconds.
        return cd * (1 - iActor.actorData.Total_CD_Haste) / ExtendEliteCDHaste;
    }

    /// <summary>
    /// 將技能消耗 MP 由毫秒轉換為整數
    /// </summary>
    public int GetSkillSpCost()
    {
        // mainCost is stored in thousandths of a point; 15000 becomes 15.0 and is then turned into
        // an int by BattleFormula.FloatToInt.
        return BattleFormula.FloatToInt(mainCost / 1000.0f);
    }



    #region Data To Description
    /// <summary>
    /// 關於技能後端資料判斷
    /// </summary>
    private SkillEffect[] N_SkillDataDescCheck(Skill iSkill)
    {
        // Each failed check logs and returns null; both public description methods treat null as a
        // failure and return an empty string.
        if (iSkill == null)
        {
            Debug.LogError("傳入技能內容為空~!! 請檢查");
            return null;
        }

        if (iSkill.SkillData == null)
        {
            Debug.LogError("傳入技能內容為空~!! 請檢查");
            return null;
        }

        // The effect data comes from the Skill object, not from this object's skillEffects IDs.
        SkillEffect[] effects = iSkill.GetSkillEffectData();
        if (effects == null)
        {
            Debug.LogError("傳入技能的 [技能效果] 內容為空~!! 請檢查");
            return null;
        }

        // Recreates the pool if it was cleared to null, so the ContainsKey and Add calls later in
        // the pipeline do not throw.
        if (mSkillDescPool == null)
        {
            mSkillDescPool = new Dictionary<string, SkillDesc>();
        }

        return effects;
    }


    /// <summary>
    /// 從池中撈取或取出格式資料
    /// </summary>
    private SkillDesc N_GetDescFromPool(string iKey, Skill iSkill, bool iIsSimple, bool iNeedNew = false)
    {
        // A cached template is reused unless iNeedNew asks for a fresh parse; a reused template
        // still carries the ValueStr and CanBeChange state from its last fill.
        if(mSkillDescPool.ContainsKey(iKey)&&!iNeedNew)
        {
            return mSkillDescPool[iKey];
        }
        else
        {
            string desc = string.Empty;
            // The simple variant reads the one-line desc and the other reads descDetail, matching
            // the "0"/"1" suffix in the pool key built by N_Get_SkillDes.
            if(iIsSimple)
            {
                desc = iSkill.SkillData.desc;
            }
            else
            {
                desc = iSkill.SkillData.descDetail;
            }

            // A freshly parsed template is not stored here; N_CombineSkillDesc adds it to the pool
            // under the same key after filling it.
            return N_GetDescSplit(desc);
        }
    }

    /// <summary>
    /// 描述拆解
    /// </summary>
    private SkillDesc N_GetDescSplit(string iDescFormat)
    {
        // Builds a composite-format string in which each placeholder token is replaced by {n},
        // plus a DescMember list whose index n matches {n}.
        SkillDesc newDesc = new SkillDesc();
        // "[]" opens and "[/]" closes a token, and empty pieces are dropped; e.g. "Deals
        // []1:dmg[/] damage" splits into "Deals ", "1:dmg" and " damage".
        string[] splitString = iDescFormat.Split(new string[] { "[]", "[/]" }, System.StringSplitOptions.RemoveEmptyEntries);
        string cacheDesc = string.Empty;
        int count = 0;
        for (int i = 0; i < splitString.Length; i++)
        {
            string desc = splitString[i];
            // Only pieces containing a colon are treated as placeholders of the form
            // "effectId:field"; pieces without one are copied as literal text.
            if (desc.Contains(':'.ToString()))
            {
                string[] effectDesc = desc.Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (effectDesc.Length < 2)
                {
                    Debug.LogError("技能字串定義錯誤請檢察~!! : " + iDescFormat + " 第" + count + "個字串拆分~!!");
                }
                else
                {
                    DescMember effectMember = new DescMember();
                    // The literal prefix "skill" maps to EffectID 0, which N_CombineSkillDesc
                    // reads from the skill's own fields instead of an effect.
                    if (effectDesc[0].Equals("skill"))
                    {
                        effectMember.EffectID = 0;
                    }
                    else
                    {
                        try
                        {
                            // A prefix that is neither "skill" nor an integer is logged and the
                            // piece is skipped entirely, so it adds neither text nor a
                            // placeholder.
                            effectMember.EffectID = int.Parse(effectDesc[0]);
                        }
                        catch
                        {
                            Debug.LogError(desc + "拆解錯誤請找 阿德~!!");
                            continue;
                        }
                    }
                    // The field name after the colon is matched case-insensitively later by the
                    // ToLower switches.
                    effectMember.NeedValue = effectDesc[1];
                    // New members start as changeable so the first fill always computes their
                    // value.
                    effectMember.CanBeChange = true;
                    // Continuing the example, the template becomes "Deals {0} damage" with one
                    // member, EffectID 1 and NeedValue "dmg".
                    cacheDesc += "{" + count + "}";
                    newDesc.DescMember.Add(effectMember);
                }
                // The placeholder index advances once per colon piece, keeping {n} aligned with
                // the member's position in DescMember.
                count++;
            }
            else
            {
                // Literal text is appended unchanged, including leading and trailing spaces around
                // the tokens.
                cacheDesc += desc;
            }
        }
        newDesc.DescFormatStr = cacheDesc;
        return newDesc;
    }

    /// <summary>
    /// 儲存技能描述
    /// </summary>
    private Dictionary<string, SkillDesc> mSkillDescPool = new Dictionary<string, SkillDesc>();
    /// <summary>
    /// DescFormatStr and DescMember form a pair: string.Format receives one argument per member, in
    /// list order, for the {0}..{n} slots.
    /// </summary>
    public class SkillDesc
    {
        /// <summary>
        /// 描述格式化
        /// </summary>
        public string DescFormatStr = string.Empty;

        /// <summary>
        /// 描述內容
        /// </summary>
        public List<DescMember> DescMember = new List<DescMember>();
    }

    /// <summary>
    /// 描述內的單一引數
    /// </summary>
    public class DescMember
    {
        /// <summary>
        /// 技能效果Id, 0 為技能本身
        /// </summary>
        public int EffectID;

        /// <summary>
        /// 是否需要重新取值
        /// </summary>
        public bool CanBeChange = true;

        /// <summary>
        /// 取得的值
        /// </summary>
        public string ValueStr = string.Empty;

        /// <summary>
        /// 需要的欄位
        /// </summary>
        public string NeedValue = string.Empty;
    }

    /// <summary>
    /// 合併描述的格式
    /// </summary>
    private string N_CombineSkillDesc(string iKey, Skill iSkill, SkillData_Catch iSkillData, SkillEffect[] iSkillEffect, SkillDesc iSkillDesc, RoleMain iRole, bool iNeedStr = false)
    {
        string desc = string.Empty;
        // A null skill, skill data or effect array returns an empty string and leaves both the
        // template and the pool untouched.
        if (iSkill == null)
        {
            return desc;
        }

        if (iSkillData == null)
        {
            return desc;
        }

        if (iSkillEffect == null)
        {
            return desc;
        }

        // Builds the effectID lookup fresh on every call, so effects added here for missing IDs
        // are not kept between calls.
        Dictionary<int, SkillEffect> effect = N_GetSkillEffectCheck(iSkillEffect);
        // One format argument per member; each slot is filled below even when its value is empty.
        object[] desMember = new object[iSkillDesc.DescMember.Count];
        for (int i = 0; i < iSkillDesc.DescMember.Count; i++)
        {
            // EffectID 0 reads skill-level fields such as cost or cooldown, which are computed
            // once and then frozen.
            if (iSkillDesc.DescMember[i].EffectID == 0)
            {
                if (iSkillDesc.DescMember[i].CanBeChange)
                {
                    iSkillDesc.DescMember[i].ValueStr = N_GetSkillDataStr(iSkillData, iSkillDesc.DescMember[i].NeedValue, iNeedStr);
                    // Skill-level values never recompute for this template once set, even if
                    // iNeedStr differs on a later call with the same key.
                    iSkillDesc.DescMember[i].CanBeChange = false;//更換過後下次就不需要換了～
                }
            }
            else if (iSkillDesc.DescMember[i].CanBeChange)
            {
                // A template can name an effect the skill does not carry; a SkillEffect is then
                // built from that ID at the skill's level so the placeholder still gets a value.
                if (!effect.ContainsKey(iSkillDesc.DescMember[i].EffectID))
                {
                    Debug.LogWarning(iSkill.SkillData.skillID + "技能描述內包含一組不存在的技能組 : " + iSkillDesc.DescMember[i].EffectID);
                    SkillEffect newSe = new SkillEffect(iSkillDesc.DescMember[i].EffectID, iSkill.Level);
                    if (newSe != null)
                    {
                        effect.Add(iSkillDesc.DescMember[i].EffectID, newSe);
                    }
                }

                SkillEffect skillEffect = effect[iSkillDesc.DescMember[i].EffectID];
                // A null entry, which comes from a needRemoveEffect ID, leaves the previous
                // ValueStr and keeps CanBeChange true, so the next call tries again.
                if (skillEffect != null)
                {
                    bool mIsNeedChangeDataType = false;
                    iSkillDesc.DescMember[i].ValueStr = N_GetSkillEffectDataStr(iSkill, iSkillData, skillEffect, iRole, iSkillDesc.DescMember[i].NeedValue, out mIsNeedChangeDataType, iNeedStr);
                    // The out flag keeps values that depend on level or role, such as dmg and
                    // effectValue, recomputable, while fixed effect fields freeze after the first
                    // fill.
                    iSkillDesc.DescMember[i].CanBeChange = mIsNeedChangeDataType;//更換過後下次就不需要換了～
                }
            }
            // Every slot takes the cached ValueStr, whether it was just computed or kept from an
            // earlier call.
            desMember[i] = iSkillDesc.DescMember[i].ValueStr;
        }

        // Stores the filled template so later calls with the same key reuse both its parse and its
        // frozen values; the tool path stores under the empty-string key.
        if (!mSkillDescPool.ContainsKey(iKey))
        {
            mSkillDescPool.Add(iKey, iSkillDesc);
        }
        else
        {
            mSkillDescPool[iKey] = iSkillDesc;
        }

        // Example: "Deals {0} damage" with the argument "1500" gives "Deals 1500 damage".
        desc = string.Format(iSkillDesc.DescFormatStr, desMember);
        return desc;
    }

    /// <summary>
    /// 技能效果統整
    /// 原本為 List，但因解析到 RoleMain.cs > public int Process_Status(eStatus iStatus, int iValue) 會報 Out Of Bounds，所以改為 Dictionary，較為安全
    /// </summary>
    private Dictionary<int, SkillEffect> N_GetSkillEffectCheck(SkillEffect[] iSkillEffect)
    {
        // Maps effectID to effect for the placeholder lookup, covering the listed effects, their
        // chained extra effects and the IDs they remove.
        Dictionary<int, SkillEffect> effect = new Dictionary<int, SkillEffect>();

        for (int i = 0; i < iSkillEffect.Length; i++)
        {
            if (iSkillEffect[i] != null)
            {
                // The first effect with a given ID wins; later duplicates in the array are
                // ignored.
                if (!effect.ContainsKey(iSkillEffect[i].effectID))
                {
                    effect.Add(iSkillEffect[i].effectID, iSkillEffect[i]);
                }

                if (iSkillEffect[i].extraEffect != null)
                {
                    for (int e = 0; e < iSkillEffect[i].extraEffect.Length; e++)
                    {
                        // An ID of -1 marks an empty slot in the extra-effect list and is skipped.
                        if (iSkillEffect[i].extraEffect[e] != null && iSkillEffect[i].extraEffect[e].effectID != -1)
                        {
                            if (!effect.ContainsKey(iSkillEffect[i].extraEffect[e].effectID))
                            {
                                effect.Add(iSkillEffect[i].extraEffect[e].effectID, iSkillEffect[i].extraEffect[e]);
                            }
                        }
                    }
                }
                if (iSkillEffect[i].needRemoveEffect != null)
                {
                    for (int e = 0; e < iSkillEffect[i].needRemoveEffect.Length; e++)
                    {
                        // -1 marks an empty slot in the removal list as well.
                        if (iSkillEffect[i].needRemoveEffect[e] != -1)
                        {
                            if (!effect.ContainsKey(iSkillEffect[i].needRemoveEffect[e]))
                            {
                                // Removed IDs map to null, and because no existing key is ever
                                // replaced, such an ID keeps its null entry if a real effect with
                                // that ID comes later in the array.
                                effect.Add(iSkillEffect[i].needRemoveEffect[e], null);
                            }
                        }
                    }
                }
            }
        }
        return effect;
    }

    /// <summary>
    /// 取得技能資料
    /// </summary>
    private string N_GetSkillDataStr(SkillData_Catch iSkillData, string iType, bool iNeedStr = false)
    {
        string desText = string.Empty;

        // A null data object returns an empty string, so the placeholder prints nothing.
        if (iSkillData == null)
        {
            return desText;
        }

        // The field name is lowercased before matching, and an unmatched name returns an empty
        // string.
        switch (iType.ToLower())
        {
            case "coolddown":

                desText = N_GetCoolDownStr(iSkillData.cooldown, iNeedStr);
                break;

            case "starttype":

                desText = N_GetStartTypeStr(iSkillData.GetStartType(), iNeedStr);
                break;

            case "maincost":

                // The main cost is scaled by 1000, while the sub cost on the next case is scaled
                // by 10000 inside N_GetCostStr.
                desText = N_GetCostStr(iSkillData.mainCost, true, iNeedStr);
                break;

            case "subcost":

                desText = N_GetCostStr(iSkillData.subCost, false, iNeedStr);
                break;

            case "singingtime":

                desText = N_GetSingingTimeStr(iSkillData.singingTime, iNeedStr);
                break;

            case "keepcount":

                desText = N_GetKeepCountStr(iSkillData.keepCount, iNeedStr);
                break;

            case "keeptime":

                desText = N_GetKeepTimeStr(iSkillData.keepTime, iNeedStr);
                break;

            case "targetteam":

                // GetTargetTeam and GetMainTarget are plain casts, so unknown table numbers reach
                // the text helpers unchanged.
                desText = N_GetTargetTeamStr(iSkillData.GetTargetTeam(), iNeedStr);
                break;

            case "maintarget":

                desText = N_GetTargetStr(iSkillData.GetMainTarget(), iNeedStr);
                break;

            case "maincount":

                desText = N_GetTargetCountStr(iSkillData.mainCount, iNeedStr);
                break;

            case "subtarget":

                desText = N_GetTargetStr(iSkillData.GetSubTarget(), iNeedStr);
                break;

            case "subcount":

                desText = N_GetTargetCountStr(iSkillData.subCount, iNeedStr);
                break;
        }

        return desText;
    }

    /// <summary>
    /// 強制重取
    /// </summary>
    public string N_Get_SkillDes(Skill iSkill, RoleMain iRole = null, bool iIsSimple = true)
    {
        // Returns an empty string whenever validation fails; the check has already logged which
        // part was missing.
        SkillEffect[] skillEffect = N_SkillDataDescCheck(iSkill);
        if (skillEffect == null)
        {
            Debug.LogError("技能效果為空 請檢察~!!");
            return string.Empty;
        }

        SkillData_Catch skillData = iSkill.SkillData;
        // The key is the skill ID followed by "0" for simple or "1" for detailed, e.g. skill 1203
        // detailed gives "12031".
        string key = iSkill.SkillData.skillID.ToString() + (iIsSimple ? "0" : "1");
        SkillDesc skillDesc = N_GetDescFromPool(key, iSkill, iIsSimple);
        // iNeedStr is left at its default of false, so the values come back in their bare form,
        // such as numbers, rather than wrapped in the UI phrases.
        string desText = N_CombineSkillDesc(key, iSkill, skillData, skillEffect, skillDesc, iRole);
        return desText;
    }

    /// <summary>
    /// 強制重取 - 給工具用的, 不要動到遊戲本身的顯示方式, 因為中文化的CSV格式不同, 所以這樣解析會出5 = 5 這種模式
    /// </summary>
    public string N_Get_SkillDesForTool(Skill iSkill, RoleMain iRole, string iDesc, bool iNeedStr = false)
    {
        SkillEffect[] skillEffect = N_SkillDataDescCheck(iSkill);
        if (skillEffect == null)
        {
            Debug.LogError("技能效果為空 請檢察~!!");
            return string.Empty;
        }

        SkillData_Catch skillData = iSkill.SkillData;
        // The tool path always parses the given text instead of reading the pool, so each call
        // starts with fresh, changeable members.
        SkillDesc skillDesc = N_GetDescSplit(iDesc);
        // The empty key still makes N_CombineSkillDesc store this template in the pool under "".
        string desText = N_CombineSkillDesc(string.Empty, iSkill, skillData, skillEffect, skillDesc, iRole, iNeedStr);
        return desText;
    }
    #endregion

    #region 技能描述
    /// <summary>
    /// 技能冷卻時間
    /// </summary>
    private string N_GetCoolDownStr(int iCoolDown, bool iNeedStr = false)
    {
        // Zero or negative cooldown prints nothing, so the placeholder collapses to empty text.
        if (iCoolDown <= 0)
        {
            return string.Empty;
        }

        // Values of 100 and up are treated as milliseconds and shown in seconds, e.g. 2500 gives
        // "2.5"; values from 1 to 99 are shown as a raw count with the count phrase.
        if (iCoolDown >= 100)
        {
            if (iNeedStr)
            {
                return string.Format(GetUIText(eGameText.UIPhrase.SkillData.Skill_cooldownSec), (iCoolDown / 1000.0f).ToString());
            }
            else
            {
                return (iCoolDown / 1000.0f).ToString();
            }
        }
        else
        {
            if (iNeedStr)
            {
                return string.Format(GetUIText(eGameText.UIPhrase.SkillData.Skill_cooldownCount), iCoolDown.ToString());
            }
            else
            {
                return iCoolDown.ToString();
            }
        }
    }


    /// <summary>
    /// 技能發動方式
    /// </summary>
    private string N_GetStartTypeStr(SkillEnum.eStartType iStartType, bool iNeedStr = false)
    {
        // Without phrasing, the enum's integer value is returned, e.g. "0" for the member numbered
        // 0.
        if (!iNeedStr)
        {
            return ((int)iStartType).ToString();
        }

        // Any start type not listed here yields an empty string when phrasing is on.
        switch (iStartType)
        {
            case SkillEnum.eStartType.FlashStart:

                return GetUIText(eGameText.UIPhrase.SkillData.Stype_Flash);


            case SkillEnum.eStartType.Singing:

                return GetUIText(eGameText.UIPhrase.SkillData.Stype_Singing);


            case SkillEnum.eStartType.Thorns:

                return GetUIText(eGameText.UIPhrase.SkillData.Stype_Thorns);


            case SkillEnum.eStartType.CounterAttack:

                return GetUIText(eGameText.UIPhrase.SkillData.Stype_Counter);

            default:

                return string.Empty;
        }
    }

    /// <summary>
    /// 技能耗魔
    /// </summary>
    private string N_GetCostStr(int iCost, bool iIsMain, bool iNeedStr = false)
    {
        // Zero or negative cost prints nothing.
        if (iCost <= 0)
        {
            return string.Empty;
        }

        if (iIsMain)
        {
            if (iNeedStr)
            {
                // Main cost is in thousandths, e.g. 15000 gives 15.
                return string.Format(GetUIText(eGameText.UIPhrase.SkillData.Skill_mainCost), BattleFormula.FloatToInt(iCost / 1000.0f).ToString());
            }
            else
            {
                return BattleFormula.FloatToInt(iCost / 1000.0f).ToString();
            }
        }
        else
        {
            if (iNeedStr)
            {
                // Sub cost is in ten-thousandths, e.g. 50000 gives 5.
                return string.Format(GetUIText(eGameText.UIPhrase.SkillData.Skill_subCost), BattleFormula.FloatToInt(iCost / 10000.0f).ToString());
            }
            else
            {
                return BattleFormula.FloatToInt(iCost / 10000.0f).ToString();
            }
        }
    }

    /// <summary>
    /// 毫秒轉換成秒
    /// </summary>
    private string N_GetSingingTimeStr(int iTime, bool iNeedStr = false)
    {
        // A zero or negative singing time yields empty text; otherwise milliseconds are shown in
        // seconds, e.g. 1200 gives "1.2".
        if (iTime <= 0)
        {
            return string.Empty;
        }

        if (iNeedStr)
        {
            return string.Format(GetUIText(eGameText.UIPhrase.SkillData.Stype_Cast), (iTime / 1000.0f).ToString());
        }
        else
        {
            return (iTime / 1000.0f).ToString();
        }
    }

    /// <summary>
    /// 取得蓄力數
    /// </summary>
    private string N_GetKeepCountStr(int iCount, bool iNeedStr = false)
    {
        // Zero or negative charge counts print nothing; positive counts are shown as given.
        if (iCount <= 0)
        {
            return string.Empty;
        }

        if (iNeedStr)
        {
            return string.Format(GetUIText(eGameText.UIPhrase.SkillData.Stype_KeepCount), iCount.ToString());
        }
        else
        {
            return iCount.ToString();
        }
    }

    /// <summary>
    /// 取得蓄力時間
    /// </summary>
    private string N_GetKeepTimeStr(int iTime, bool iNeedStr = false)
    {
        // Charge time follows the same millisecond-to-second rule, e.g. 500 gives "0.5".
        if (iTime <= 0)
        {
            return string.Empty;
        }

        if (iNeedStr)
        {
            return string.Format(GetUIText(eGameText.UIPhrase.SkillData.Stype_KeepTime), (iTime / 1000.0f).ToString());
        }
        else
        {
            return (iTime / 1000.0f).ToString();
        }
    }

    /// <summary>
    /// 目標陣營
    /// </summary>
    private string N_GetTargetTeamStr(eTargetTeam iTargetTeam, bool iNeedStr = false)
    {
        if (!iNeedStr)
        {
            return ((int)iTargetTeam).ToString();
        }

        // Only Our and Them get their own phrases; every other value, including undefined numbers,
        // gets the "all" phrase.
        if (iTargetTeam == eTargetTeam.Our)
        {
            return GetUIText(eGameText.UIPhrase.SkillData.STarTeam_My);
        }
        else if (iTargetTeam == eTargetTeam.Them)
        {
            return GetUIText(eGameText.UIPhrase.SkillData.STarTeam_Enemy);
        }
        else
        {
            return GetUIText(eGameText.UIPhrase.SkillData.STarTeam_All);
        }
    }

    /// <summary>
    /// 目標所屬角色 Ex:單體、隨機...
    /// </summary>
    private string N_GetTargetStr(SkillEnum.eTargetType iTarget, bool iNeedStr = false)
    {
        // Without phrasing the target's integer value is returned; with phrasing, an unlisted
        // target leaves mResult empty.
        if (!iNeedStr)
        {
            return ((int)iTarget).ToString();
        }

        string mResult = string.Empty;

        switch (iTarget)
        {
            case SkillEnum.eTargetType.All:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.Star_All);
                break;


            case SkillEnum.eTargetType.Current:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_Current);
                break;


            case SkillEnum.eTargetType.Random:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.Etype_Dmg);
                break;


            case SkillEnum.eTargetType.Nearest:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_Near);
                break;


            case SkillEnum.eTargetType.Farthest:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_Far);
                break;


            case SkillEnum.eTargetType.Hp_Highest:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_HighHp);
                break;


            case SkillEnum.eTargetType.Hp_Lowest:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_LowHp);
                break;


            case SkillEnum.eTargetType.Spelling:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_Singing);
                break;


            case SkillEnum.eTargetType.Down:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_Down);
                break;


            case SkillEnum.eTargetType.Froze:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_Freeze);
                break;


            case SkillEnum.eTargetType.Burn:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_Burn);
                break;


            case SkillEnum.eTargetType.Shock:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_Shock);
                break;

            case SkillEnum.eTargetType.Stone:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_Stone);
                break;


            case SkillEnum.eTargetType.HightAtk:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_HighAtk);
                break;


            case SkillEnum.eTargetType.HighDef:

                mResult = GetUIText(eGameText.UIPhrase.SkillData.STar_HighDef);
                break;
        }
        return mResult;
    }

    /// <summary>
    /// 目標族群
    /// </summary>
    private string N_GetTargetCountStr(int iNum, bool iNeedStr = false)
    {
        // Zero or negative target counts print nothing.
        if (iNum <= 0)
        {
            return string.Empty;
        }

        if (iNeedStr)
        {
            // The count goes in as an object array, so it fills {0} of the STar_Num_2 phrase.
            object[] formatArgs = new object[1];
            formatArgs[0] = iNum;
            return string.Format(GetUIText(eGameText.UIPhrase.SkillData.STar_Num_2), formatArgs);
        }
        else
        {
            return iNum.ToString();
        }
    }

    /// <summary>
    /// 技能效果 - 撈取引數
    /// </summary>
    private string N_GetSkillEffectDataStr(Skill iSkill, SkillData_Catch iSkillData, SkillEffect iSkillEffect, RoleMain iRole, string iType, out bool iCanBeChange, bool iNeedStr = false)
    {
        // The early returns leave the flag true, so a member whose data or effect was null is
        // recomputed on the next call.
        iCanBeChange = true;

        string desText = string.Empty;

        if (iSkillData == null)
        {
            return desText;
        }

        if (iSkillEffect == null)
        {
            return desText;
        }

        // Fields are frozen after this fill by default; only the cases below that set the flag
        // back to true stay recomputable.
        iCanBeChange = false;
        switch (iType.ToLower())
        {
            case "effecttype":              //--敘述特殊性

                // effectType.content is returned as stored, with or without iNeedStr.
                desText = iSkillEffect.effectType.content;
                break;

            case "chance":                  //--機率
                desText = N_GetChanceStr(iSkillEffect.chance, iNeedStr);
                break;

            case "effecttargetteam":        //--技能效果對象

                desText = N_GetTargetTeamStr((eTargetTeam)iSkillEffect.effectTargetTeam, iNeedStr);
                break;

            case "effecttargettype":        //--目標類型

                desText = N_GetEffectTargetTypeStr(iSkillData, iSkillEffect.effectTargetType, iNeedStr);
                break;

            case "effectreference":         //--參考基數

                // Reference, percent, value and dmg reset the flag to true, so these values are
                // rebuilt on every fill.
                iCanBeChange = true;
                desText = N_GetEffectReferenceTypeStr(iSkillEffect.effectReference);
                break;

            case "effectvaluepercent":      //--參考基數參數 百分比傷害

                iCanBeChange = true;
                desText = N_GetEffectValuePercentStr(iSkillEffect.effectValuePercent, iNeedStr);
                break;

            case "effectvalue":             //--參考基數參數 固定值

                iCanBeChange = true;
                desText = N_GetEffectValueStr(iSkillEffect.effectValue, iNeedStr);
                break;

            case "lvvalue":                 //--多等攻擊力 ex:固定值

                // Values from N_GetLvValueStr are frozen after the first fill.
                desText = N_GetLvValueStr(iSkillEffect, iNeedStr);
                break;

            case "effecttime":              //--發動時間 ex：5

                desText = N_GetEffectTimeStr(iSkillEffect.effectTime, iNeedStr);
                break;

            case "effectattributes":

                desText = N_GetEffectAttribute(iSkillEffect.effectAttributes, iNeedStr);
                break;

            case "eleattributes":

                desText = N_GetEleAttribute(iSkillEffect.eleAttributes, iNeedStr);
                break;

            case "showword":

                desText = iSkillEffect.showWord;
                break;

            case "extraeffect":             //--連鎖技能

                desText = N_GetExtraEffect(iSkillEffect.extraEffect, iNeedStr);
                break;

            case "targethaseffect":

                desText = N_GetTargetHasEffect(iSkillEffect.targetHasEffect, iNeedStr);
                break;

            case "dmg":                     //--傷害值計算

                iCanBeChange = true;
                // Damage depends on the role passed in, which is why it is always recomputed;
                // without a role it returns empty.
                desText = N_GetDmg(iSkillEffect, iRole, iSkill);
                break;

            case "count":

                desText = N_GetCount(iSkillData, iSkillEffect, iNeedStr);
                break;

            case "autovalue":
                desText = N_GetAutoValue(iSkillData, iSkillEffect);
                break;
        }

        return desText;
    }


    /// <summary>
    /// - 取得機率
    /// </summary>
    private string N_GetChanceStr(int iChance, bool iNeedStr = false)
    {
        // Without phrasing the raw chance is returned, negative values included.
        if (!iNeedStr)
        {
            return iChance.ToString();
        }

        // A negative chance selects the no-chance phrase; zero and up are formatted into the
        // chance phrase.
        if (iChance < 0)
        {
            return GetUIText(eGameText.UIPhrase.SkillData.SE_NoChance);
        }
        else
        {
            return string.Format(GetUIText(eGameText.UIPhrase.SkillData.SE_Chance), iChance.ToString());
        }
    }

    /// <summary>
    /// 技能效果目標類型～！
    /// </summary>
    private string N_GetEffectTargetTypeStr(SkillData_Catch iSkillData, int iNum, bool iNeedStr = false)
    {
        // The number encodes ranges: 0 uses the skill's main target, 1–99 is a plain count,
        // 100–199 a random count and 200 and up an HP-based count.
        if (iNum == 0)
        {
            if (iNeedStr)
            {
                // Uses the skill's mainTarget as the fallback description when the effect has no
                // target type of its own.
                return N_GetTargetStr((SkillEnum.eTargetType)iSkillData.mainTarget);
            }
            else
            {
                return string.Empty;
            }
        }
        else if (iNum < 100)
        {
            if (iNeedStr)
            {
                return string.Format(GetUIText(eGameText.UIPhrase.SkillData.SE_EffectNum), iNum.ToString());
            }
            else
            {
                return iNum.ToString();
            }
        }
        else if (iNum < 200)
        {
            // The hundreds digit selects the mode and the remainder is the count, e.g. 103 gives
            // 3.
            int randomNum = iNum % 100;
            if (iNeedStr)
            {
                return string.Format(GetUIText(eGameText.UIPhrase.SkillData.SE_EffectRandom), randomNum.ToString());
            }
            else
            {
                return randomNum.ToString();
            }
        }
        else
        {
            // Same remainder rule, e.g. 230 gives 30; any hundreds digit of 2 or more lands in
            // this branch.
            int hpNum = iNum % 100;
            if (iNeedStr)
            {
                return string.Format(GetUIText(eGameText.UIPhrase.SkillData.SE_EffectHpLess), hpNum.ToString());
            }
            else
            {
                return hpNum.ToString();
            }
        }
    }

    /// <summary>
    /// 取得參考基數參數
    /// </summary>
    private string N_GetEffectReferenceTypeStr(int iProperty)
    {
        // Only seven property types are accepted; any other ID is logged and shows nothing.
        if (iProperty != (int)ePropertyTypeData.pAtk &&
            iProperty != (int)ePropertyTypeData.mAtk &&
            iProperty != (int)ePropertyTypeData.pDef &&
            iProperty != (int)ePropertyTypeData.mDef &&
            iProperty != (int)ePropertyTypeData.hpMax &&
            iProperty != (int)ePropertyTypeData.auto_Atk &&
            iProperty != (int)ePropertyTypeData.baseDmg
            )
        {
            Debug.LogError("不存在的PropertyID = " + iProperty);
            return string.Empty;
        }

        // The display name is read from the PropertyTypeData settings table by its primary key.
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PropertyTypeData>(ExcelEnum.PropertyTypeData.propertyTypeId, iProperty).name;
    }

    /// <summary>
    /// 百分比傷害
    /// </summary>
    private string N_GetEffectValuePercentStr(int iPercent, bool iNeedStr = false)
    {
        // Zero or negative percent logs a warning and shows nothing.
        if (iPercent <= 0)
        {
            Debug.LogWarning("為什麼顯示 ValuePercent 但是 ValuePercent = 0~!! 請檢察");
            return string.Empty;
        }

        // Stored in ten-thousandths, e.g. 2500 gives 0.25 * 100 = 25, which Skill_PercentFormat
        // formats.
        float percent = ((iPercent / 10000.0f) * 100);
        string percentText = string.Format(GetUIText(eGameText.UIPhrase.SkillData.Skill_PercentFormat), percent.ToString());
        // With phrasing the formatted number is wrapped again in the global percent phrase.
        if (iNeedStr)
        {
            //X% 這個X就是寫入的文字
            return string.Format(GetUIText(eGameText.UIPhrase.Global.percent), percentText);
        }
        else
        {
            return percentText;
        }
    }

    /// <summary>
    /// 固定值 通常是拿來補充技能讀OP加成
    /// </summary>
    private string N_GetEffectValueStr(int iFixedValue, bool iNeedStr = false)
    {
        // Zero or negative fixed values log a warning and show nothing.
        if (iFixedValue <= 0)
        {
            Debug.LogWarning("為什麼顯示 Value 但是 Value = 0~!! 請檢察");
            return string.Empty;
        }

        if (iNeedStr)
        {
            // The int is passed as the format argument directly, so Svalue_Fixed formats it.
            return string.Format(GetUIText(eGameText.UIPhrase.SkillData.Svalue_Fixed), iFixedValue);
        }
        else
        {
            return iFixedValue.ToString();
        }
    }

    /// <summary>
    /// N倍傷害
    /// </summary>
    private string N_GetLvValueStr(SkillEffect iSkillEffect, bool iNeedStr = false)
    {
        // A null effect is logged and shows nothing.
        if (iSkillEffect == null)
        {
            Debug.LogError("為何 SkillEffect 為空~!!");
            return string.Empty;
        }

        // Special effects always show lvValue as a fixed number, e.g. 50000 gives 5.
        if (iSkillEffect.IsSpecialType())
        {
            //誰誰誰的倍數 + 固定值...這就是 N 倍
            if (iNeedStr)
            {
                return string.Format(GetUIText(eGameText.UIPhrase.SkillData.Svalue_Fixed), BattleFormula.FloatToInt(iSkillEffect.lvValue / 10000.0f).ToString());
            }
            else
            {
                return BattleFormula.FloatToInt(iSkillEffect.lvValue / 10000.0f).ToString();
            }
        }
        else
        {
            //誰誰誰的倍數
            if (!(iSkillEffect.effectValuePercent > 0))
            {
                // A non-special effect with no positive percent also shows lvValue as a fixed
                // number.
                if (iNeedStr)
                {
                    return string.Format(GetUIText(eGameText.UIPhrase.SkillData.Svalue_Fixed), BattleFormula.FloatToInt(iSkillEffect.lvValue / 10000.0f).ToString());
                }
                else
                {
                    return BattleFormula.FloatToInt(iSkillEffect.lvValue / 10000.0f).ToString();
                }
            }
            else
            {
                if (iNeedStr)
                {
                    // Otherwise lvValue is shown as a percentage of ten-thousandths without
                    // integer rounding, e.g. 12500 gives 1.25.
                    return string.Format(GetUIText(eGameText.UIPhrase.Global.percent), string.Format(GetUIText(eGameText.UIPhrase.SkillData.Skill_PercentFormat), (iSkillEffect.lvValue / 10000.0f)));
                }
                else
                {
                    return string.Format(GetUIText(eGameText.UIPhrase.SkillData.Skill_PercentFormat), (iSkillEffect.lvValue / 10000.0f));
                }
            }
        }
    }

    /// <summary>
    /// 提升時間 (ms)
    /// </summary>
    private string N_GetEffectTimeStr(int iTime, bool iNeedStr = false)
    {
        // Without phrasing the time is always converted to seconds, including 0 and negative
        // values.
        if (!iNeedStr)
        {
            return (iTime / 1000.0f).ToString();
        }

        if (iTime == 0)
        {
            return string.Empty;
        }

        // With phrasing, a negative time selects the SE_EffectTimeFor phrase and a positive time
        // is shown in seconds, e.g. 3000 gives 3.
        if (iTime < 0)
        {
            return GetUIText(eGameText.UIPhrase.SkillData.SE_EffectTimeFor);
        }
        else
        {
            return string.Format(GetUIText(eGameText.UIPhrase.SkillData.SE_EffectTimeSec), (iTime / 1000.0f).ToString());
        }
    }

    /// <summary>
    /// 傷害類型
    /// </summary>
    private string N_GetEffectAttribute(int iEffectAtt, bool iNeedStr = false)
    {
        // Without phrasing the attribute code is returned as is.
        if (!iNeedStr)
        {
            return iEffectAtt.ToString();
        }

        object mDmgKey = null;
        object mColorKey = null;

        // A negative attribute code has no damage type and shows nothing.
        if (iEffectAtt < 0)
        {
            return string.Empty;
        }

        //物理系
        if (iEffectAtt == 1)
        {
            mDmgKey = eGameText.UIPhrase.SkillData.Edmg_Type_Phy;
            mColorKey = eGameText.UIPhrase.TextColor.SkillPhyDmg;
        }
        //魔法系
        else if (iEffectAtt == 2)
        {
            mDmgKey = eGameText.UIPhrase.SkillData.Edmg_Type_Mag;
            mColorKey = eGameText.UIPhrase.TextColor.SkillMagDmg;
        }

        //真實系
        else if (iEffectAtt == 0)
        {
            mDmgKey = eGameText.UIPhrase.SkillData.Edmg_Type_True;
            mColorKey = eGameText.UIPhrase.TextColor.SkillTrueDmg;
        }

        // The color phrase serves as the format string, and the type name is inserted into its
        // {0}.
        string damageStr = string.Format(GetUIText(mColorKey), GetUIText(mDmgKey));

        return damageStr;
    }

    /// <summary>
    /// 技能效果- 元素屬性
    /// </summary>
    private string N_GetEleAttribute(int iEleAtt, bool iNeedStr = false)
    {
        // Without phrasing the element code is returned as is.
        if (!iNeedStr)
        {
            return iEleAtt.ToString();
        }

        object mEleStrKey = null;

        switch ((eAttributes)iEleAtt)
        {
            case eAttributes.None:

                mEleStrKey = null;
                break;

            case eAttributes.Dark:

                mEleStrKey = eGameText.UIPhrase.SkillData.SE_EleAtt_Dark;
                break;

            case eAttributes.Earth:

                mEleStrKey = eGameText.UIPhrase.SkillData.SE_EleAtt_Earth;
                break;

            case eAttributes.Fire:

                mEleStrKey = eGameText.UIPhrase.SkillData.SE_EleAtt_Fire;
                break;

            case eAttributes.Light:

                mEleStrKey = eGameText.UIPhrase.SkillData.SE_EleAtt_Light;
                break;

            case eAttributes.Water:

                mEleStrKey = eGameText.UIPhrase.SkillData.SE_EleAtt_Water;
                break;

            case eAttributes.Wind:

                mEleStrKey = eGameText.UIPhrase.SkillData.SE_EleAtt_Wind;
                break;
        }

        // None, and any element not listed, leave the key null and show nothing.
        if (mEleStrKey == null)
        {
            return string.Empty;
        }

        return GetUIText(mEleStrKey);
    }

    /// <summary>
    /// 技能效果- 連鎖技 某幾個技能本身沒有連鎖技效果的
    /// </summary>
    private string N_GetExtraEffect(SkillEffect[] iExtraEffect, bool iNeedStr = false)
    {
        // A null chain list shows nothing in either mode.
        if (iExtraEffect == null)
        {
            return string.Empty;
        }

        //然後回傳資料
        if (!iNeedStr)
        {
            // Without phrasing, the IDs of non-null entries are joined with commas, e.g. IDs 12
            // and 15 give "12,15".
            string mResultNoNeed = string.Empty;

            for (int i = 0; i < iExtraEffect.Length; i++)
            {
                if (iExtraEffect[i] != null)
                {
                    if (i == 0)
                    {
                        mResultNoNeed = iExtraEffect[i].effectID.ToString();
                    }
                    else
                    {
                        mResultNoNeed = mResultNoNeed + ',' + iExtraEffect[i].effectID.ToString();
                    }
                }
            }
            return mResultNoNeed;
        }

        // The chain phrase appears only when no entry is null or -1; an empty array passes the
        // loop and also shows the phrase.
        bool mHasExtraEffect = true;
        for (int i = 0; i < iExtraEffect.Length; i++)
        {
            if (iExtraEffect[i] == null || iExtraEffect[i].effectID == -1)
            {
                mHasExtraEffect = false;
                break;
            }
        }

        if (mHasExtraEffect)
        {
            return GetUIText(eGameText.UIPhrase.SkillData.ExtraEffect);
        }

        return string.Empty;
    }


    /// <summary>
    /// 技能效果- 需求目標具有的技能效果
    /// </summary>
    private string N_GetTargetHasEffect(int[] iHasEffect, bool iNeedStr = false)
    {
        string desTextFinal = string.Empty;

        // Builds one phrase from the required-effect IDs, stopping at the first ID equal to 17.
        for (int i = 0; i < iHasEffect.Length; i++)
        {
            if (iHasEffect[i] == 17)
            {
                break;
            }

            // Each ID's text is read from the SkillEffectTypeData settings table by its effect
            // key.
            string desText = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SkillEffectTypeData>(ExcelEnum.SkillEffectTypeData.effect, iHasEffect[i]).content;

            if (i == 0)
            {
                // An array holding only ID 11 shows nothing.
                if (iHasEffect[0] == 11 && iHasEffect.Length == 1)
                {
                    desTextFinal = string.Empty;
                    break;
                }
                else
                {
                    desTextFinal = desText;
                }
            }
            else
            {
                // Later IDs are chained pairwise through SE_HasEffect, so three IDs nest as
                // ((first, second), third).
                desTextFinal = string.Format(GetUIText(eGameText.UIPhrase.SkillData.SE_HasEffect), desTextFinal, desText);
            }
        }

        // An empty result skips the prefix phrase, so the placeholder stays empty.
        if (string.IsNullOrEmpty(desTextFinal))
        {
            return desTextFinal;
        }

        if (iNeedStr)
        {
            // With phrasing the joined text is placed into the SE_HasEffectBefore phrase.
            return string.Format(GetUIText(eGameText.UIPhrase.SkillData.SE_HasEffectBefore), desTextFinal);
        }
        else
        {
            return desTextFinal;
        }
    }

    /// <summary>
    /// 傷害值
    /// </summary>
    private string N_GetDmg(SkillEffect iSkillEffect, RoleMain iRole, Skill iSkill)
    {
        // Damage needs a role to read stats from, so without one the placeholder is empty.
        if (iRole == null)
        {
            return string.Empty;
        }

        //基數
        int mBaseValue = BattleFormula.Get_Final_BaseValueForUI((ePropertyTypeData)iSkillEffect.effectReference, iRole);

        //下方是 Effect 是好是壞
        object mEffectTotalColor = null;


        // The base value is read before these checks, but any failing check still returns an empty
        // string.
        if (iSkill == null)
        {
            return string.Empty;
        }

        if (iSkillEffect.effectAttributes < 0)
        {
            return string.Empty;
        }

        if (iSkillEffect.effectType == null)
        {
            return string.Empty;
        }

        eSkillEffectTypeData type = iSkillEffect.ToEnum();

        // Heal and barrier types use the heal color.
        if (type == eSkillEffectTypeData.Heal
            || type == eSkillEffectTypeData.Heal_Op
            || type == eSkillEffectTypeData.Barrier
            || type == eSkillEffectTypeData.BarrierOp
            || type == eSkillEffectTypeData.HpBarrier
            || type == eSkillEffectTypeData.HpBarrierOp
            || type == eSkillEffectTypeData.PhyBarrier
            || type == eSkillEffectTypeData.PhyBarrierOp
            || type == eSkillEffectTypeData.PhyHpBarrier
            || type == eSkillEffectTypeData.PhyHpBarrierOp
            || type == eSkillEffectTypeData.MagicBarrier
            || type == eSkillEffectTypeData.MagicBarrierOp
            || type == eSkillEffectTypeData.MagicHpBarrier
            || type == eSkillEffectTypeData.MagicHpBarrierOp)
        {
            mEffectTotalColor = eGameText.UIPhrase.TextColor.SkillHeal;
        }
        //有機體型傷害
        else if (RPSUtility.Logic.IsChaseComboEffect(iSkillEffect)
                 || type == eSkillEffectTypeData.Dmg
                 || type == eSkillEffectTypeData.Dmg_Op
                 || type == eSkillEffectTypeData.Special_Dmg
                 || type == eSkillEffectTypeData.ShareDmg
                 || type == eSkillEffectTypeData.BURN_S
                 || type == eSkillEffectTypeData.SHOCK_S
                 || type == eSkillEffectTypeData.BURN_M
                 || type == eSkillEffectTypeData.SHOCK_M
                 || type == eSkillEffectTypeData.BURN_L
                 || type == eSkillEffectTypeData.SHOCK_L
                 || type == eSkillEffectTypeData.BURN_EL
                 || type == eSkillEffectTypeData.SHOCK_EL
                 || type == eSkillEffectTypeData.Blooding
                 || type == eSkillEffectTypeData.Poison_S
                 || type == eSkillEffectTypeData.poisonhurt_S
                 || type == eSkillEffectTypeData.Poison_M
                 || type == eSkillEffectTypeData.poisonhurt_M
                 || type == eSkillEffectTypeData.Poison_L
                 || type == eSkillEffectTypeData.poisonhurt_L
                 || type == eSkillEffectTypeData.Poison_EL
                 || type == eSkillEffectTypeData.poisonhurt_EL)
        {
            // Damage-over-time and direct damage types pick their color from the attribute: 1
            // physical, 2 magic, 0 true.
            if (iSkillEffect.effectAttributes == 1)
            {
                mEffectTotalColor = eGameText.UIPhrase.TextColor.SkillPhyDmg;
            }
            //魔法系
            else if (iSkillEffect.effectAttributes == 2)
            {
                mEffectTotalColor = eGameText.UIPhrase.TextColor.SkillMagDmg;
            }

            //真實系
            else if (iSkillEffect.effectAttributes == 0)
            {
                mEffectTotalColor = eGameText.UIPhrase.TextColor.SkillTrueDmg;
            }
        }

        else if (type == eSkillEffectTypeData.KnockAway
                || type == eSkillEffectTypeData.KnockDown
                || type == eSkillEffectTypeData.KnockFly
                || type == eSkillEffectTypeData.Stun
                || type == eSkillEffectTypeData.Silence
                || type == eSkillEffectTypeData.Break
                || type == eSkillEffectTypeData.STONE
                || type == eSkillEffectTypeData.STONE_M
                || type == eSkillEffectTypeData.STONE_L
                || type == eSkillEffectTypeData.STONE_EL
                || type == eSkillEffectTypeData.Freeze
                || type == eSkillEffectTypeData.Freeze_M
                || type == eSkillEffectTypeData.Freeze_L
                || type == eSkillEffectTypeData.Freeze_EL)
        {
            // Control effects such as stun or freeze reuse the true-damage color; types matched by
            // no group stay uncolored.
            mEffectTotalColor = eGameText.UIPhrase.TextColor.SkillTrueDmg;
        }

        int mCalResult = 0;
        //如果是特殊效果
        if (iSkillEffect.IsSpecialType())
        {
            //沒有基底值存在
            if (mBaseValue <= 0)
            {
                // A special effect with no positive base returns that base as a bare number,
                // without color.
                return mBaseValue.ToString();
            }

            //固定值
            int mFixedValue = iSkillEffect.effectValue;

            //乘數
            float mMultiValue = (iSkillEffect.effectValuePercent / 10000f);

            // Example: base 1000, percent 15000 (1.5) and fixed 200 gives 1500 + 200 = 1700.
            mCalResult = BattleFormula.FloatToInt(mBaseValue * mMultiValue) + mFixedValue;
        }
        //百分比?
        else if (iSkillEffect.effectValuePercent > 0)
        {
            // Without a positive base the percent itself is shown instead of a number, colored
            // when a color was chosen.
            if (mBaseValue <= 0)
            {
                if (mEffectTotalColor == null)
                {
                    return this.N_GetEffectValuePercentStr(iSkillEffect.effectValuePercent, true);
                }

                return string.Format(GetUIText(mEffectTotalColor), this.N_GetEffectValuePercentStr(iSkillEffect.effectValuePercent, true));
            }

            //傷害比= 傷害% / 10000
            float mDmgRate = (iSkillEffect.effectValuePercent / 10000f);
            // Example: base 1000 with percent 2500 (0.25) gives 250.
            mCalResult = BattleFormula.FloatToInt(mBaseValue * mDmgRate);
        }

        //固定傷害
        else if (iSkillEffect.effectValue > 0)
        {
            // Without a positive base the fixed value is shown alone, colored when a color was
            // chosen.
            if (mBaseValue <= 0)
            {
                if (mEffectTotalColor == null)
                {
                    return this.N_GetEffectValueStr(iSkillEffect.effectValue, true);
                }

                return string.Format(GetUIText(mEffectTotalColor), this.N_GetEffectValueStr(iSkillEffect.effectValue, true));
            }

            int mEffectValue = iSkillEffect.effectValue;
            // Fixed damage adds to the base, e.g. 1000 + 50 = 1050.
            mCalResult = mBaseValue + mEffectValue;
        }

        //沒有技能效果
        else
        {
            // An effect with neither percent nor fixed value shows nothing.
            return string.Empty;
        }

        if (mEffectTotalColor == null)
        {
            return mCalResult.ToString();
        }

        // The color phrase is the format string and the number fills its {0}.
        string mResult = string.Format(GetUIText(mEffectTotalColor), mCalResult);
        return mResult;
    }

    /// <summary>
    /// 該技能效果有相同內容數量
    /// </summary>
    private string N_GetCount(SkillData_Catch iSkillData, SkillEffect iSKillEffect, bool iNeedStr = false)
    {
        int mCount = 0;
        // Counts how often this effect's ID appears in the skill's effect ID list, e.g. [3, 3, 7]
        // for effect 3 gives 2.
        for (int i = 0; i < iSkillData.skillEffects.Length; i++)
        {
            if (iSkillData.skillEffects[i] == iSKillEffect.effectID)
            {
                mCount++;
            }
        }

        // A count of zero shows nothing, so an effect not listed in skillEffects prints empty.
        if (mCount > 0)
        {
            if (iNeedStr)
            {
                return string.Format(GetUIText(eGameText.UIPhrase.SkillData.Count_Multi), mCount);
            }
            else
            {
                return mCount.ToString();
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// 直接撈相乘百分比和固定值
    /// </summary>
    private string N_GetAutoValue(SkillData_Catch iSkillData, SkillEffect iSKillEffect)
    {
        string mDefValueStr = string.Empty;

        string mLvValueStr = string.Empty;
        // Uses the Def-prefixed value and percent fields; lvValue, when positive, adds a "plus"
        // part in every branch.
        if (iSKillEffect.IsSpecialType())
        {
            //誰誰誰的倍數 + 固定值...這就是 N 倍
            string mDefReference = this.N_GetEffectReferenceTypeStr(iSKillEffect.effectReference);
            string mDefValue = this.N_GetEffectValueStr(iSKillEffect.DefeffectValue, true);
            string mDefPercent = this.N_GetEffectValuePercentStr(iSKillEffect.DefeffectValuePercent, true);

            // Without a readable reference property only the percent is shown; with one, the
            // result reads as property × percent.
            if (string.IsNullOrEmpty(mDefReference))
            {
                //重點在相乘值
                mDefValueStr = mDefPercent;
            }
            else if (string.IsNullOrEmpty(mDefValue))
            {
                //有值
                mDefValueStr = string.Format(GetUIText(eGameText.UIPhrase.Global.multiply), mDefReference, mDefPercent);
            }
            //兩個值都有
            else
            {
                //有值
                mDefValueStr = string.Format(GetUIText(eGameText.UIPhrase.Global.multiply), mDefReference, mDefPercent);
                // When both a percent and a fixed value exist, the fixed part is appended through
                // the plusOne_text phrase.
                mDefValueStr += string.Format(GetUIText(eGameText.UIPhrase.Global.plusOne_text), mDefValue);
            }

            //固定倍數
            if (iSKillEffect.lvValue > 0)
            {
                //發動時多加 + 固定值
                mLvValueStr = string.Format(GetUIText(eGameText.UIPhrase.SkillData.SE_AutoLvValue), this.N_GetLvValueStr(iSKillEffect, true));
            }
        }
        else if (iSKillEffect.DefeffectValuePercent > 0)
        {
            // A plain percent effect shows property × percent, or the percent alone when the
            // reference property is not one of the accepted seven.
            string mDefReference = this.N_GetEffectReferenceTypeStr(iSKillEffect.effectReference);
            string mPercentStr = this.N_GetEffectValuePercentStr(iSKillEffect.DefeffectValuePercent, true);

            if (string.IsNullOrEmpty(mDefReference))
            {
                mDefValueStr = mPercentStr;
            }
            //百分比 固定值只有一個值
            else
            {
                mDefValueStr = string.Format(GetUIText(eGameText.UIPhrase.Global.multiply), mDefReference, mPercentStr);
            }
            //固定倍數
            if (iSKillEffect.lvValue > 0)
            {
                //發動時多加 + 固定值
                mLvValueStr = string.Format(GetUIText(eGameText.UIPhrase.SkillData.SE_AutoLvValue), this.N_GetLvValueStr(iSKillEffect, true));
            }
        }
        else
        {
            // With no percent, only a positive fixed value is shown, as a bare number.
            if (iSKillEffect.DefeffectValue <= 0)
            {
                mDefValueStr = string.Empty;
            }
            else
            {
                mDefValueStr = iSKillEffect.DefeffectValue.ToString();
            }

            if (iSKillEffect.lvValue > 0)
            {
                //發動時多加 + 固定值
                mLvValueStr = string.Format(GetUIText(eGameText.UIPhrase.SkillData.SE_AutoLvValue), this.N_GetLvValueStr(iSKillEffect, true));
            }
        }

        // When both parts are empty the empty string is returned unwrapped.
        if (string.IsNullOrEmpty(mDefValueStr) && string.IsNullOrEmpty(mLvValueStr))
        {
            return mDefValueStr;
        }

        // Both parts are joined and placed together into the SE_AutoValue phrase.
        return string.Format(GetUIText(eGameText.UIPhrase.SkillData.SE_AutoValue), mDefValueStr + mLvValueStr);
    }

    #region 文字撈取
    /// <summary>
    /// 撈取文字： UI字詞
    /// </summary>
    private string GetUIText(object iTextEnum)
    {
        // Takes any key as object, so color and global phrase keys share this lookup with the
        // SkillData keys.
        return Singleton<SettingsModule>.Ins.GetGameText(iTextEnum);
    }

    /// <summary>
    /// 撈取文字： UI字詞
    /// </summary>
    private string GetUIText(eGameText.UIPhrase.SkillData iTextEnum)
    {
        // Typed overload for SkillData phrase keys; it calls the same settings lookup.
        return Singleton<SettingsModule>.Ins.GetGameText(iTextEnum);
    }
    #endregion
    #endregion
}
