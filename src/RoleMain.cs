/*
 * Models one character card: a settings row looked up by main ID, star and level kept in an
 * encrypted store, experience, nine ordinary and nine awakened skill slots, an equipment slot
 * array, destiny and constellation skills, costumes and a cached combat power. Constructors either
 * derive the level from experience or take a fixed level. With a derived level, the Level getter
 * recomputes it lazily and can check it against the player's level. A fixed level is stored once
 * and never recomputed. Changes to star, settings ID or equipment invalidate the cached power
 * through CheckRolePower, and equipment changes also rebuild the equipment passive list and ask
 * RoleMainModule to recheck destiny skills. Clone copies through the experience-based constructor,
 * while a role made from a bare settings ID uses the fixed-level one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DestinySkillgroup = System.Collections.Generic.Dictionary<SkillEnum.eSkillType, SkillData>;
using SkillList = System.Collections.Generic.List<Skill>;
using EnemyTypeDataList = System.Collections.Generic.List<EnemyTypeData>;
using PropertyTypeList = System.Collections.Generic.List<PropertyType>;
using RoleDestinyDataList = System.Collections.Generic.List<RoleDestiny>;

public class RoleMain
{
    #region 基礎欄位

    /// <summary>
    /// Settings row for m_roleMainID; it stays null when the table lookup fails, and most
    /// properties below read through it, so they expect it to be non-null.
    /// </summary>
    RoleMainData m_roleDataSetting;

    /// <summary>
    /// 每次去取Lv時去做判斷當前玩家等級,是否需要Lv壓制
    /// </summary>
    bool m_isCheckLimitLv = false;

    /// <summary>
    /// 經驗計算
    /// </summary>
    RoleExp m_roleExp;

    /// <summary>
    /// 星級提昇顯示數值
    /// </summary>
    RoleStarPlusData m_roleStarPlusData;

    /// <summary>
    /// 天命技能
    /// </summary>
    List<RoleDestiny> m_list_RoleDestiny;
    /// <summary>
    /// 可組成緣分的角色
    /// </summary>
    List<int> m_list_CanComposeFateRoleInfo;
    /// <summary>
    /// 可組成緣分的裝備
    /// </summary>
    List<int> m_list_FateGroupEquipId;

    /// <summary>
    /// 備份卡牌的服裝
    /// </summary>
    CostumesData mBackupCostume;

    /// <summary>
    /// 備份卡牌的服裝
    /// </summary>
    List<int> mBackupAllCostumes;

    /// <summary>
    /// 角色養成資料
    /// </summary>
    RoleMainInGrowth m_roleMainGrowth;

    /// <summary>
    /// Created on the first GetRadarValue call from the settings row current at that moment; later
    /// settings changes do not replace it.
    /// </summary>
    RadarProperty m_radar;

    /// <summary>  
    /// 以前的主角色資訊ID, -1代表尚未設定過   
    /// </summary>
    private int m_roleMainID;

    /// <summary>
    /// 角色經驗
    /// </summary>
    private int m_exp;
    /// <summary>
    /// Elite enemy entries, where null means none; Clone copies this reference, so a clone and its
    /// source share one list.
    /// </summary>
    List<EnemyTypeData> m_eliteData;


    /// <summary>
    /// True only for the fixed-level constructor; the Level getter then returns the stored level
    /// and never derives it from experience.
    /// </summary>
    private bool m_isNoneLvConstruct;
    #endregion

    #region 快取欄位

    /// <summary>
    /// 快取角色等級
    /// </summary>
    int m_cachePlayerLv = -1;

    /// <summary>
    /// 快取計算Lv
    /// </summary>
    RoleLV m_roleLv = new RoleLV() { DisplayLv = -1, NextLvExpSum = -1, FullExp = -1 };

    /// <summary>
    /// 快取角色等級 + 經驗質
    /// </summary>
    private int m_cache_Calculus = -1;

    /// <summary>
    /// 快取角色星級
    /// </summary>
    private int m_cacheStar = -1;

    /// <summary>
    /// Per-slot overrides from destiny; GetSkillData prefers an entry here over the settings row's
    /// skill, but only when the slots are rebuilt.
    /// </summary>
    DestinySkillgroup mDestinySkill = new DestinySkillgroup();
    /// <summary>
    /// Replaced wholesale by SetAstroSkill; these skills are kept apart from the nine slots.
    /// </summary>
    List<Skill> mAstroSkill = new List<Skill>();
    /// <summary>
    /// Nine slots indexed by SkillEnum.eSkillType cast to int, in the order listed in
    /// GetDefault_Skill_Lv_Array; a null entry means no skill data for that slot.
    /// </summary>
    Skill[] m_ary_skillGroup = new Skill[9];
    /// <summary>
    /// Awakened counterpart of m_ary_skillGroup, filled only when the settings row has
    /// skillData_Awake.
    /// </summary>
    Skill[] m_ary_skillAwakeGroup = new Skill[9];

    /// <summary>
    /// Slots indexed by equip part; the WearedEquips setter swaps in the caller's array itself, so
    /// after that the length is whatever the caller supplied.
    /// </summary>
    Equip[] m_roleWearEquip = new Equip[7];
    /// <summary>
    /// Passives granted by worn equipment, rebuilt from scratch by CheckAllEquipSkill.
    /// </summary>
    SkillList mEquipSkill = new SkillList();

    /// <summary>
    /// 角色戰力
    /// </summary>
    int mRolePower = -1;

    /// <summary>
    /// 角色 攻擊、防禦 動態數值
    /// </summary>
    RoleDataBase m_battleNumber = new RoleDataBase();
    #endregion

    public int ExtraPowerRate = -1;

    #region 建構
    /// <summary>
    /// Builds from a server role record through the experience-based constructor, so the level is
    /// derived from roleExp.
    /// </summary>
    public RoleMain(com.teldatia.game.protobuf.RoleClass iRoleClass)
        : this(iRoleClass.roleSid, iRoleClass.roleID, iRoleClass.roleStar, iRoleClass.roleExp, RPSUtility.Convert.ToSkillLvArray(iRoleClass.skillsLV))
    {

    }

    /// <summary>
    /// 角色建構式
    /// </summary>
    /// <param name="iSID">SID</param>
    /// <param name="iMainID">角色ID</param>
    /// <param name="iStarLevel">星等</param>
    /// <param name="iExp">等級</param>
    /// <param name="iSkillsLv">技能等級陣列</param>
    public RoleMain(int iSID, int iMainID, int iStarLevel, int iExp, int[] iSkillsLv)
        : this(iSID, iMainID, iStarLevel, iExp, GetDefault_RoleLvNum(), iSkillsLv)
    {
        // Marks the role as experience-based; the private constructor stores no level, and the
        // first Level read fills it because m_roleLv.NextLvExpSum starts at -1.
        this.m_isNoneLvConstruct = false;
        // Experience-built roles pass through RPSUtility.Logic.SetCorrectRoleLV on each level
        // recomputation, with the player level cached for the recheck in Level.
        this.CheckLimitLv();
    }

    /// <summary>
    /// Fresh role from a settings ID: serial -1, the row's initial star, level 1, default skill
    /// levels and no elite data, built through the fixed-level constructor.
    /// </summary>
    public RoleMain(int iRoleMainID)
        : this(GetDefault_Sid(), iRoleMainID, GetDefault_StarNum(iRoleMainID), GetDefault_RoleLvNum(), GetDefault_Skill_Lv_Array(), GetDefault_Elite())
    {

    }

    /// <summary>
    /// Fixed-level constructor; it passes experience 0, so the private constructor derives m_exp
    /// from iLv and the qualification, and the level itself is stored directly below.
    /// </summary>
    public RoleMain(int iSID, int iMainID, int iStarLevel, int iLv, int[] iSkillsLv, EnemyTypeDataList iEliteTypeDatas)
        : this(iSID, iMainID, iStarLevel, GetDefault_ExpNum(), iLv, iSkillsLv)
    {
        if (iEliteTypeDatas == null)
        {
            this.m_eliteData = null;
        }
        else
        {
            // Copies the entries into a new list, so later changes to the caller's list do not
            // reach this role.
            this.m_eliteData = new EnemyTypeDataList();
            m_eliteData.AddRange(iEliteTypeDatas);
        }

        // 角色等級是否超出等級範圍
        if (iLv < 1 || iLv > 99)
        {
            var ieErroLv = iLv;
            // Clamps into 1..99, e.g. 0 becomes 1 and 120 becomes 99.
            iLv = Mathf.Min(99, Mathf.Max(1, iLv));
            Debug.LogError("接到的 Lv值 : " + ieErroLv + " 是否有誤 ? 將轉換為上下邊界值 Lv : " + iLv);
        }
        this.m_isNoneLvConstruct = true;
        // Stored once; with m_isNoneLvConstruct true the Level getter only decrypts this value.
        EncryptRoleLv(iLv);
        // Fixed-level roles skip the player-level check.
        NoneCheckLimitLv();
    }

    private RoleMain(int iSID, int iMainID, int iStarLevel, int iExp, int iLv, int[] iSkillsLv)
    {
        // Must run first: the qualification used for the experience fallback and the skill data
        // both read the settings row loaded here.
        SetRoleDataSetting(iMainID);
        this.serialID = iSID;
        EncryptRoleStar(iStarLevel);
        // Experience of 0 or less is replaced by the experience matching iLv at this role's
        // qualification; through the experience-based constructors iLv is the default level 1.
        m_exp = iExp > 0 ? iExp : RPSUtility.Logic.RoleLv_To_RoleExp(iLv, GetQualification());
        // Builds both skill slot groups from the level array, which needs at least nine entries.
        SetSkillData(iSkillsLv);
    }

    static RoleMainData GetRoleMainSettingBy(int iRoleMainID)
    {
        return RPSUtility.Convert.ToRoleData(iRoleMainID);
    }
    #endregion

    #region static

    /// <summary>
    /// 取得所有角色基工技能陣列
    /// </summary>
    public static int[] GetDefault_Skill_Lv_Array()
    {
        // Entry i is the starting level for eSkillType i; the fresh-role constructor uses these
        // values.
        int[] ieAry_lv = {
                     0,  // 0 - normalAtk       - 一般攻擊  
                     0,  // 1 - CriticalAtk     - 必殺技
                     1,  // 2 - loop            - 迴圈技能
                     1,  // 3 - passive1        - 被動技一
                     1,  // 4 - passive2        - 被動技二
                     1,  // 5 - active          - 主動技
                     0,  // 6 - awake           - 覺醒技能
                     1,  // 7 - awakeSub        - 覺醒技子技能
                     1,  // 8 - step2           - 進化技能
                 };
        return ieAry_lv;
    }

    /// <summary>
    /// 角色初始化時使用
    /// 初始化 明星等級
    /// </summary>
    /// <returns></returns>
    public static int GetDefault_StarNum(int iRoleMainID)
    {
        // rMSetting can be null or have a null info; either makes the next line throw, and the
        // catch turns that into star 1.
        var rMSetting = GetRoleMainSettingBy(iRoleMainID);
        try
        {
            return rMSetting.info.initialStar;
        }
        catch
        {
            // 避免大量錯誤一樣的資訊塞爆 console，利用判斷來阻檔。
            if (m_stc_cacheErroMainID != iRoleMainID)
            {
                // Remembers only the last failing ID, so repeated calls for the same ID log once,
                // while alternating IDs log each time.
                m_stc_cacheErroMainID = iRoleMainID;
                string iMsg = "RoleMainData 表找不到 RoleMainID = " + iRoleMainID;
                // Separates a row whose info is null from a missing row.
                if (rMSetting != null && rMSetting.info == null)
                {
                    iMsg = "RoleMainData 物件的欄位info是null, RoleMainID = " + iRoleMainID;
                }
                Debug.LogError(iMsg);
            }

            // Fallback star when the settings row cannot supply one.
            return 1;
        }
    }

    /// <summary>
    /// 角色初始化時使用
    /// 初始化 SID
    /// </summary>
    /// <returns></returns>
    public static int GetDefault_Sid()
    {
        // -1 marks a role with no server serial.
        return -1;
    }

    /// <summary>
    /// 角色初始化時使用
    /// 初始化 角色等級
    /// </summary>
    /// <returns></returns>
    public static int GetDefault_RoleLvNum()
    {
        return 1;
    }

    /// <summary>
    /// 角色初始化時使用
    /// 初始化 精英等級
    /// </summary>
    /// <returns></returns>
    public static EnemyTypeDataList GetDefault_Elite()
    {
        return null;
    }

    /// <summary>
    /// 取得經驗應該為 0
    /// </summary>
    static int GetDefault_ExpNum()
    {
        return 0;
    }
    #endregion

    #region 初始角色 Overloading

    /// <summary>
    /// 1.直接取得初始角色
    /// 2.給 ieRoleInfoData  & iRolekey 取得 RoleInfoData 格式
    /// 3.透過 RoleInfoData 下去生取出 RoleMain(初始角色)格式
    /// </summary>
    public static RoleMain GetInitialRole(ExcelEnum.RoleInfoData ieRoleInfoData, int iRolekey)
    {
        // Looks the info row up by the given key column and value, then defers to the RoleInfoData
        // overload.
        return GetInitialRole(Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<RoleInfoData>(ieRoleInfoData, iRolekey));
    }

    public static RoleMain GetInitialRole(RoleInfoData iRoleInfo)
    {
        // An ID of 0 or less means the info row names no initial role, and the caller gets null.
        if (iRoleInfo.initialRoleMainID > 0)
        {
            return new RoleMain(iRoleInfo.initialRoleMainID);
        }

        return null;
    }

    /// <summary>
    /// 取得某個角色的初始角色設定
    /// </summary>
    public static RoleMain GetInitialRole(RoleMain iRole)
    {
        // Cloned before transferring, so the original keeps its settings; the clone carries
        // serial, star, experience, skill levels, elite data and equips.
        var re = iRole.Clone();
        // -1 marks no initial role, and the clone is returned unchanged.
        if (iRole.InfoSetting.initialRoleMainID != -1)
        {
            re.OnTransferRoleMainID(iRole.InfoSetting.initialRoleMainID);
        }

        return re;
    }
    #endregion

    #region SetData

    /// <summary>
    /// Lazy 取得角色設定表
    /// </summary>
    void SetRoleDataSetting(int iRoleMainID)
    {
        // Reloads only when the ID differs from the current one, so repeated calls with the same
        // ID do nothing.
        if (m_roleMainID != iRoleMainID)
        {
            this.m_roleMainID = iRoleMainID;
            // A failed lookup leaves m_roleDataSetting null and only logs; execution continues.
            m_roleDataSetting = GetRoleMainSettingBy(iRoleMainID);

            if (m_roleDataSetting == null)
            {
                Debug.LogError("RoleMainData 表找不到 RoleMainID = " + iRoleMainID);
            }
            else if (m_roleDataSetting.info == null)
            {
                Debug.LogError("RoleMainData 物件的欄位info是null, RoleMainID = " + iRoleMainID);
            }
        }
    }
    #endregion

    #region 壓制等級
    /// <summary>
    /// 當有呼叫此方法時 , 角色等級會需要經過角色等級壓制。
    /// </summary>
    public void CheckLimitLv()
    {
        // Read by the Level getter at its next recomputation; it does not trigger one by itself.
        this.m_isCheckLimitLv = true;
    }

    /// <summary>
    /// 當有呼叫此方法時 , 角色等級不經過角色等級壓制。
    /// </summary>
    public void NoneCheckLimitLv()
    {
        this.m_isCheckLimitLv = false;
    }
    #endregion

    #region 角色經驗,等級
    public int Exp
    {
        get
        {
            return m_exp;
        }
        set
        {
            m_exp = value;
        }
    }

    /// <summary>
    /// 判斷目前的 Exp 是否已經爆表 ?
    /// </summary>
    /// <returns></returns>
    public bool IsExpFull()
    {
        return RPSUtility.Logic.IsRoleFullExp(this);
    }

    /// <summary>
    /// 角色等級
    /// </summary>
    public int Level
    {
        // Fixed-level roles go straight to decrypting. Experience-based roles recompute when Exp
        // reaches the cached next-level total, or when Exp sits exactly at the cached full value
        // and the player level is above the one cached. With NextLvExpSum 1000, raising Exp from
        // 900 to 1000 triggers a recomputation.
        get
        {
            // 有 Exp 時才計算
            if (IsConstructByExp())
            {
                // 當前角色經驗大於下一等級的經驗,重新計算
                if (Exp >= m_roleLv.NextLvExpSum
                    ||
                    (Exp == m_roleLv.FullExp
                    &&
                    m_cachePlayerLv < Singleton<PlayerModule>.Ins.lv)
                    )
                {
                    // Derives display level, next-level total and full experience from this role's
                    // Exp.
                    m_roleLv = RPSUtility.Logic.RoleExp_To_RoleLv(this);
                    if (m_isCheckLimitLv)
                    {
                        // 紀錄當前玩家等級
                        m_cachePlayerLv = Singleton<PlayerModule>.Ins.lv;
                        // Adjusts the derived level against the player level just cached; the
                        // cache lets the full-experience branch above notice a later player
                        // level-up.
                        RPSUtility.Logic.SetCorrectRoleLV(ref m_roleLv, Exp);
                    }

                    // Stores the derived level so the return below and later reads without
                    // recomputation see it.
                    EncryptRoleLv(m_roleLv.DisplayLv);
                    // Only refreshes a power that was already computed; see CheckRolePower.
                    CheckRolePower();
                }
            }
            return DecryptRoleLv();
        }
    }

    /// <summary>
    /// 是否為吃經驗時建立
    /// </summary>
    bool IsConstructByExp()
    {
        return this.m_isNoneLvConstruct == false;
    }

    /// <summary>
    /// 是否要檢查角色等級壓制
    /// </summary>
    bool IsCheckLimitLvAndExpFull()
    {
        // True only when the player-level check is on and RPSUtility reports the experience as
        // full.
        return this.m_isCheckLimitLv == true && this.IsExpFull();
    }

    /// <summary>
    /// 內部取得角色經驗 , 預算計算等級壓制以及 UI 進度。
    /// </summary>
    RoleExp GetRoleExp
    {
        get
        {
            // 避免重複計算
            if (this.m_cache_Calculus != (m_exp + this.m_cachePlayerLv))
            {
                // The cache key is Exp plus the cached player level, e.g. Exp 500 with player
                // level 30 gives 530; changing either value normally forces a rebuild.
                this.m_cache_Calculus = (m_exp + this.m_cachePlayerLv);
                m_roleExp = RPSUtility.Convert.ToRoleExp(this);
                if (this.IsCheckLimitLvAndExpFull())
                {
                    // When the level is held back and experience is full, the progress numerator
                    // is replaced by ExpLimitByLv, so it reflects the held-back level.
                    m_roleExp.ExpDividend = m_roleExp.ExpLimitByLv;
                }
            }
            return m_roleExp;
        }
    }

    /// <summary>
    /// 角色經驗現在有幾趴
    /// </summary>
    public RoleExp RoleExpWhitPercentage
    {
        get
        {
            var re = GetRoleExp;
            // Float division, e.g. 750 / 1000 gives 0.75; a zero divisor with a positive dividend
            // gives infinity, which the clamp below turns into 1.
            re.ExpPercentage = (float)re.ExpDividend / (float)re.ExpDivisor;
            if (re.ExpPercentage > 1f)
            {
                re.ExpPercentage = 1f;
            }

            return re;
        }
    }

    /// <summary>
    /// 角色經驗爆表時可使用
    /// 此方法會自動壓制 Lv, 如果是角色經驗
    /// </summary>
    public int ExpDiff
    {
        get
        {
            return GetRoleExp.ExpDividend;
        }
    }

    /// <summary>
    /// 透過 此角色目前的等級 算出該等級可以到達的 ExpMax
    /// </summary>
    public int ExpMax
    {
        get
        {
            return GetRoleExp.ExpDivisor;
        }
    }

    /// <summary>
    /// 當目前角色爆體滿級時 , 會溢出的經驗,請使用 IsExpFull() 判斷是否爆體滿等 , 然後再做溢出顯示。
    /// </summary>
    public int OverflowExp
    {
        get
        {
            // Uses the m_roleLv cached by the last Level recomputation, so read Level first for a
            // current value; e.g. Exp 5200 against a maximum of 5000 gives 200, and anything below
            // the maximum gives 0.
            var re = this.Exp - RPSUtility.Logic.GetCurrentMaxExp(this.m_roleLv);
            return Mathf.Max(re,0);
        }
    }
    #endregion

    #region 明星等級
    public int StarLv
    {
        get
        {
            return DecryptRoleStar();
        }
        set
        {
            // An unchanged star skips both the store and the forced power recalculation.
            if (this.StarLv != value)
            {
                EncryptRoleStar(value);

                // Forced, so power is recomputed even if it had not been computed before.
                CheckRolePower(true);
            }
        }
    }

    /// <summary>
    /// 是否為滿階 ( 明星等級 )
    /// </summary>
    /// <returns></returns>
    public bool IsFullStar()
    {
        return InGrowth.IsFullStar();
    }

    /// <summary>
    /// 是否為新角色狀態
    /// </summary>
    public bool IsNewState()
    {
        return InGrowth.IsNewState();
    }

    /// <summary>
    /// 角色卡包是否有CG
    /// </summary>
    public bool IsExistCG()
    {
        return InfoSetting.IsExistCG();
    }

    /// <summary>
    /// 等級上限值
    /// </summary>
    public int MaxLv
    {
        get
        {
            // The level cap comes from the settings row's maxiLvQualityUp column.
            return this.RoleDataSetting.maxiLvQualityUp;
        }
    }

    /// <summary>
    /// 是否此等級為 MaxLv
    /// </summary>
    public bool IsMaxLv
    {
        get
        {
            // Reading Level here can trigger its recomputation.
            return Level == MaxLv;
        }
    }
    #endregion

    #region 取得當前角色設定檔
    /// <summary>
    /// 角色設定表
    /// </summary>
    public RoleMainData RoleDataSetting
    {
        get
        {
            return m_roleDataSetting;
        }
    }

    /// <summary>
    /// 角色資訊表
    /// </summary>
    public RoleInfoData InfoSetting
    {
        get
        {
            // Throws when the settings row failed to load, because RoleDataSetting is null then.
            return RoleDataSetting.info;
        }
    }

    /// <summary>
    /// 角色屬性表
    /// </summary>
    public RoleQualificationData QualificationSetting
    {
        get
        {
            return RoleDataSetting.roleQualification;
        }
    }

    /// <summary>
    /// 角色屬性
    /// </summary>
    public RoleElementData ElementSetting
    {
        get
        {
            return RoleDataSetting.element;
        }
    }

    public eAttributes eElement
    {
        get
        {
            return RoleDataSetting.eElement;
        }
    }

    /// <summary>
    /// 星級加成表
    /// </summary>
    public RoleStarPlusData StarPromoteSetting
    {
        get
        {
            // The lookup reruns only when the star differs from the cached one; m_cacheStar starts
            // at -1, so the first read always loads.
            if (this.m_cacheStar != this.StarLv)
            {
                var starPromoteSettings = Singleton<SettingsModule>.Ins.GetSettingsData<RoleStarPlusData>();
                // Takes the first row matching the info's star group and the current star;
                // List.Find gives null when none matches.
                this.m_roleStarPlusData = starPromoteSettings
                    .Find(x => x.roleStarGroup == InfoSetting.StarGroup
                        && x.roleNowStar == StarLv);

                this.m_cacheStar = this.StarLv;
            }

            return m_roleStarPlusData;
        }
    }

    /// <summary>
    /// 取得當前星級加成比率
    /// </summary>
    public int GetStarPromoteBuff()
    {
        // 回傳加成比率
        return StarPromoteSetting.roleStarPlus_per;
    }

    public eRear eRear
    {
        get
        {
            return QualificationSetting.eRear;
        }
    }

    /// <summary>
    /// 角色資訊ID
    /// </summary>
    public int RoleInfoID
    {
        get
        {
            return InfoSetting.roleID;
        }
    }

    /// <summary>
    /// 角色名稱
    /// </summary>
    public string Name
    {
        get
        {
            return InfoSetting.name;
        }
    }

    /// <summary>
    /// 角色名稱 ( 圖示大頭貼 )
    /// <para>有包含:等級顏色、升階提示等顏色</para>
    /// </summary>
    public string Name_byQuality
    {
        get
        {
            // The color comes from the UI quality mapping; see GetNameByTextColor for the plus
            // suffix.
            return GetNameByTextColor(RPSUtility.Convert.ToQualityColor_UI(this));
        }
    }

    /// <summary>
    /// 角色名稱 ( 3d 模型用 )
    /// <para>有包含:等級顏色、升階提示等顏色</para>
    /// </summary>
    public string Name3D_byQuality
    {
        get
        {
            return GetNameByTextColor(RPSUtility.Convert.ToQualityColor_3DModel(this));
        }
    }

    /// <summary>
    /// 角色的特殊戰場設定 
    /// </summary>
    public string SpecialBattleType
    {
        get
        {
            string ieType = string.Empty;

            // passive1's special setting wins; passive2 is consulted only while ieType is still
            // empty, and GetSkill logs a warning for an empty slot.
            Skill ieSkill = this.GetSkill(SkillEnum.eSkillType.passive1);
            if (ieSkill != null && string.IsNullOrEmpty(ieType) && RPSUtility.Logic.IsFieldNull(ieSkill.SkillData.defSkillData.skillSpecialSetting) == false)
            {
                ieType = ieSkill.SkillData.defSkillData.skillSpecialSetting;
            }

            ieSkill = this.GetSkill(SkillEnum.eSkillType.passive2);
            if (ieSkill != null && string.IsNullOrEmpty(ieType) && RPSUtility.Logic.IsFieldNull(ieSkill.SkillData.defSkillData.skillSpecialSetting) == false)
            {
                ieType = ieSkill.SkillData.defSkillData.skillSpecialSetting;
            }

            return ieType;
        }
    }

    string GetNameByTextColor(eGameText.UIPhrase.TextColor ieColor)
    {
        var re = Name;
        // A quality value of 0 or less returns the bare name with no color.
        if (eQuality > 0)
        {
            // Difference between this quality and the base quality RPSUtility maps it to; if this
            // quality is 5 and maps to 4, the offset is 1 and gets formatted into the plus text.
            int coldOffset = (int)eQuality - (int)RPSUtility.Convert.GeteQualityDataBy(this.eQuality);
            string tempString = Singleton<SettingsModule>.Ins.GetGameText(ieColor);
            if (coldOffset > 0)
            {
                // The colored template wraps the name with the formatted plus suffix appended.
                re = string.Format(tempString,
                                        Name + string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.plusOne_text), coldOffset));
            }
            else
            {
                // 字串轉換
                re = string.Format(tempString, Name);
            }
        }
        return re;
    }

    public string Title
    {
        get
        {
            return this.RoleDataSetting.Title;
        }
    }

    public string RoleModelID
    {
        get
        {
            // Owned roles without a backup costume show the costume that CostumeModule reports for
            // them, otherwise the base model. A backup costume overrides this for any role, and
            // all other roles use the base model.
            if (Singleton<RoleMainModule>.Ins.IsOwnedRolebySID(this.serialID)
                &&
                mBackupCostume == null)
            {
                var costum = Singleton<CostumeModule>.Ins.GetACostumeByRole(this);
                if (costum != null)
                {
                    return costum.CostumesDataSetting.assetID;
                }

                return this.ModelID_Origin;
            }

            if (mBackupCostume != null)
            {
                return mBackupCostume.assetID;
            }

            return this.ModelID_Origin;
        }
    }
    #endregion


    #region 相同 Role
    /// <summary>
    /// 判斷此角色是否是傳入的角色
    /// </summary>
    public bool IsSameRoleInfo(int iRoleInfo)
    {
        return RoleInfoID.Equals(iRoleInfo);
    }

    /// <summary>
    /// 判斷此角色是否是傳入的角色
    /// </summary>
    public bool IsSameRoleInfo(RoleMain iRole)
    {
        return IsSameRoleInfo(iRole.RoleInfoID);
    }
    #endregion

    #region 角色品質
    public int GetCurrentQuality()
    {
        // One-based quality number, e.g. enum value 2 gives 3.
        return (int)eQuality + 1;
    }

    /// <summary>
    /// 品質
    /// </summary>
    public eQualityTypeData eQuality
    {
        get
        {
            // Raw quality from the settings row cast to the enum; GetAllSkill compares skill
            // requirements against the same number.
            return (eQualityTypeData)RoleDataSetting.quality;
        }
    }

    /// <summary>
    /// 角色資質 ID
    /// </summary>
    public int QulificationId
    {
        get
        {
            return this.QualificationSetting.roleQualificationID;
        }
    }

    /// <summary>
    /// 角色資質
    /// </summary>
    public int GetQualification()
    {
        return this.QualificationSetting.qualificationPrint;
    }
    #endregion

    /// <summary>
    /// 精英敵人資料
    /// </summary>
    public EnemyTypeDataList EliteData
    {
        get
        {
            return m_eliteData;
        }
        set
        {
            // Assigns the reference itself, with no copy.
            m_eliteData = value;
        }
    }

    public void AddEliteData(EnemyTypeData iEnemy)
    {
        // Created on demand, so a role constructed with null elite data can still take entries.
        if (this.m_eliteData == null)
        {
            this.m_eliteData = new EnemyTypeDataList();
        }

        this.m_eliteData.Add(iEnemy);
    }

    /// <summary>
    /// 轉移角色主表ID
    /// </summary>
    public void OnTransferRoleMainID(int iRoleMainID)
    {
        // Loads the new settings row only if the ID differs; skill slots keep their current Skill
        // objects.
        SetRoleDataSetting(iRoleMainID);
        // Forced because the role's stats now come from a different row.
        CheckRolePower(true);
        BattleValueFormula.Ins.InitRoleInfo(this, -1, false);
    }

    /// <summary>
    /// 是否有下一個等級的形象
    /// </summary>
    public bool IsExistNextStepModel()
    {
        return RoleDataSetting.qualityUpRoleSubID > 0;
    }

    /// <summary>
    /// 是否主動升級
    /// </summary>
    public bool IsProcureToTransform_Lv()
    {
        // True once Level reaches the row's miniLvQualityUp; reading Level can recompute it.
        return this.Level >= RoleDataSetting.miniLvQualityUp;
    }

    /// <summary>
    /// 是否主動升星
    /// </summary>
    public bool IsProcureToTransform_Star()
    {
        return this.StarLv >= RoleDataSetting.miniStarQualityUp;
    }

    /// <summary>
    /// 取得下一個等級的角色
    /// <para>使用前必須使用函式： IsExistNextStepModel() !!! </para>
    /// </summary>
    public RoleMain GetNextStepRoleMain()
    {
        RoleMain re = this.Clone();
        // The clone keeps star, experience, skill levels, elite data and equips; only the settings
        // row changes.
        re.OnTransferRoleMainID(RoleDataSetting.qualityUpRoleSubID);
        return re;
    }

    #region 天命技能

    /// <summary>
    /// 天命技能部分
    /// </summary>
    public List<SkillEnum.eSkillType> DestinySkillPart
    {
        get
        {
            // Returns a new list, so callers cannot change the dictionary through it.
            return mDestinySkill.Keys.ToList();
        }
    }

    /// <summary>
    /// 清掉換命技能
    /// </summary>
    public void ClearDestinySkill()
    {
        // Clearing affects skill slots only when they are next rebuilt.
        this.mDestinySkill.Clear();
    }

    /// <summary>
    /// 增加換命技能 - 參數丟入 part , UI圖 
    /// </summary>
    public void AddDestinySkill(SkillEnum.eSkillType iPart, SkillData iSkillData)
    {
        if (this.mDestinySkill == null)
        {
            this.mDestinySkill = new DestinySkillgroup();
        }

        // Replaces any entry for the same slot, so each slot has at most one override.
        if (this.mDestinySkill.ContainsKey(iPart))
        {
            this.mDestinySkill[iPart] = iSkillData;
        }
        else
        {
            this.mDestinySkill.Add(iPart, iSkillData);
        }
    }
    #endregion

    /// <summary>
    /// 星座技能部分
    /// </summary>
    public List<Skill> AstroSkill
    {
        get
        {
            return mAstroSkill;
        }
    }

    /// <summary>
    /// 設定角色星座技能
    /// </summary>
    public void SetAstroSkill(List<SkillData> iSkillDatas)
    {
        // Always starts a new list, so a null input leaves the role with no constellation skills.
        this.mAstroSkill = new List<Skill>();
        if (iSkillDatas == null)
        {
            return;
        }

        foreach (var skill in iSkillDatas)
        {
            if (skill == null)
            {
                continue;
            }
            // Each constellation skill is wrapped at level 1, quality requirement 0, with the
            // passive1 slot type.
            var temp = new Skill(skill, 1, 0, SkillEnum.eSkillType.passive1);
            this.AstroSkill.Add(temp);
        }
    }
    #region 角色技能

    #region internal 確保

    /// <summary>
    /// 是否有
    /// </summary>
    bool IsNotExistSkill()
    {
        // True when the row has no skill array; SetSkillData then leaves the slots as they are.
        return m_roleDataSetting.skillData == null;
    }

    /// <summary>
    /// 是否有
    /// </summary>
    bool IsNotExistAwakeSkill()
    {
        // Awakened slots are filled only when this returns false.
        return m_roleDataSetting.skillData_Awake == null;
    }

    /// <summary>
    /// 角色技能 , 天命技能 結合在一起
    /// </summary>
    SkillData GetSkillData(SkillEnum.eSkillType ieType)
    {
        // With no destiny overrides the settings row's skill for the slot is used; otherwise an
        // override for that slot wins. The row's array is indexed by the slot's integer value.
        if (this.mDestinySkill == null || mDestinySkill.Count == 0)
        {
            return m_roleDataSetting.skillData[(int)ieType];
        }
        else
        {
            if (this.mDestinySkill.ContainsKey(ieType))
            {
                return this.mDestinySkill[ieType];
            }

            return m_roleDataSetting.skillData[(int)ieType];
        }
    }

    SkillData GetAwakeSkillData(SkillEnum.eSkillType ieType)
    {
        return m_roleDataSetting.skillData_Awake[(int)ieType];
    }
    #endregion

    #region 賦予技能 : 等級 , Skill Class

    void SetGeneralSkill(SkillEnum.eSkillType ieType, int iSkillLv)
    {
        TransSkillDataToSkill(m_ary_skillGroup,
                       GetSkillData(ieType),
                       ieType,
                       iSkillLv);
    }

    void SetAwakeSkill(SkillEnum.eSkillType ieType, int iSkillLv)
    {
        TransSkillDataToSkill(m_ary_skillAwakeGroup, GetAwakeSkillData(ieType), ieType, iSkillLv);
    }

    void TransSkillDataToSkill(Skill[] iArySkill, SkillData iSkillData, SkillEnum.eSkillType ieType, int _skillsLv)
    {
        if (iSkillData != null)
        {
            // Creates a new Skill each time, so any earlier Skill object in the slot is replaced,
            // level included.
            iArySkill[(int)ieType] = new Skill(iSkillData,// 文字來源為 ==> RoleMainData.Excel 
                                                            _skillsLv,                // 技能等級
                                                            GetSkillQuality(ieType),  // 技能開放品質
                                                            ieType);                  // 哪種技能
        }
        else
        {
            // A slot with no data is cleared rather than keeping an older skill.
            iArySkill[(int)ieType] = null;
        }
    }
    #endregion

    /// <summary>
    /// 設定角色技能等級
    /// </summary>
    public void SetSkillData(int[] iAry_SkillLv)
    {
        // Without a skill array nothing is set, and both groups keep their contents.
        if (this.IsNotExistSkill())
        {
            return;
        }
        var isExistAwakeSkill = this.IsNotExistAwakeSkill() == false;

        // Walks all nine slots in enum order; iAry_SkillLv needs at least nine entries or the
        // index throws.
        for (int i = 0; i < 9; i++)
        {
            SkillEnum.eSkillType ieType = (SkillEnum.eSkillType)i;
            int skillLv = iAry_SkillLv[i];
            SetGeneralSkill(ieType, skillLv);
            if (isExistAwakeSkill == true)
            {
                // The awakened slot gets the same level as the ordinary one.
                SetAwakeSkill(ieType, skillLv);
            }
        }
    }

    /// <summary>
    ///  Sid   蒐集時是不同的 Sid , 啟始技能等等也會各自不同
    ///  Logic 若技能有被更動過，這個函數可以追朔並重整技能們。
    /// </summary>
    public void ReSetSkillData()
    {
        if (this.m_ary_skillGroup == null)
        {
            return;
        }

        // Fewer than nine slots would break the rebuild loop in SetSkillData.
        if (this.m_ary_skillGroup.Length < 9)
        {
            return;
        }

        List<int> list_AraySkillLv = new List<int>();
        foreach (var item in m_ary_skillGroup)
        {
            if (item == null)
            {
                // Empty slots feed level 0 back in, e.g. an empty slot whose data now exists is
                // rebuilt at level 0.
                list_AraySkillLv.Add(0);
            }
            else
            {
                list_AraySkillLv.Add(item.Level);
            }
        }

        // Rebuilding re-reads GetSkillData, so destiny overrides added or cleared since the last
        // build take effect.
        this.SetSkillData(list_AraySkillLv.ToArray());
    }

    /// <summary>
    /// 設定角色某技能
    /// </summary>
    public void SetSkill(Skill iSkill)
    {
        // Rebuilds the slot with a new Skill at iSkill's level; iSkill itself is not stored.
        SetGeneralSkill(iSkill.SkillType, iSkill.Level);
        // 進階
        if (iSkill.IsAwakeType())
        {
            // When iSkill reports an awake type, the awakeSub slot is rebuilt at the same level.
            SetGeneralSkill(SkillEnum.eSkillType.awakeSub, iSkill.Level);
        }

        // Roles without awakened data stop after the ordinary group.
        if (this.IsNotExistAwakeSkill())
        {
            return;
        }

        SetAwakeSkill(iSkill.SkillType, iSkill.Level);
        if (iSkill.IsAwakeType())// 進階
        {
            SetAwakeSkill(SkillEnum.eSkillType.awakeSub, iSkill.Level);
        }
    }

    /// <summary>
    /// 技能升級
    /// 升一等
    /// </summary>
    public void Skill_ImproveLv(SkillEnum.eSkillType ieType)
    {
        Skill_ImproveLv(ieType, 1);
    }

    /// <summary>
    /// 技能升級
    /// 某級
    /// </summary>
    public void Skill_ImproveLv(SkillEnum.eSkillType ieType, int iImproveValue)
    {
        // Works on a clone, so the current slot object is not changed. The slot must hold a skill,
        // because GetSkill returns null for an empty one. Level 3 plus 2 rebuilds the slot at
        // level 5.
        Skill tempSkill = this.GetSkill(ieType).ToClone();
        tempSkill.Level += iImproveValue;
        this.SetSkill(tempSkill);
    }

    sbyte GetSkillQuality(SkillEnum.eSkillType iType)
    {
        // Each slot's unlock quality comes from the info row's open-state record; awakeSub shares
        // the awakening value.
        SkillOpenStateData mySkillData = this.InfoSetting.skillOpenID;

        switch (iType)
        {
            case SkillEnum.eSkillType.normalAtk:
                return mySkillData.normalAtk;

            case SkillEnum.eSkillType.CriticalAtk:
                return mySkillData.normalAtk;

            case SkillEnum.eSkillType.loop:
                return mySkillData.loopSkill;

            case SkillEnum.eSkillType.passive1:
                return mySkillData.passive1Skill;

            case SkillEnum.eSkillType.passive2:
                return mySkillData.passive2Skill;

            case SkillEnum.eSkillType.active:
                return mySkillData.activeSkill;

            case SkillEnum.eSkillType.awake:
                return mySkillData.awakeningSkill;

            case SkillEnum.eSkillType.awakeSub:
                return mySkillData.awakeningSkill;

            case SkillEnum.eSkillType.step2:
                return mySkillData.phase2;

            default:
                // Any value outside the nine listed slots gets 1.
                return 1;
        }
    }

    /// <summary>
    /// 將技能群組轉為等級陣列
    /// </summary>
    int[] ToSkillLvIntAry()
    {
        return RPSUtility.Convert.ToSkillLv(this.m_ary_skillGroup);
    }

    /// <summary>
    /// 取得角色對應的技能
    /// </summary>
    public Skill GetSkill(SkillEnum.eSkillType _skillType)
    {
        // Logs a warning and returns null for an empty slot; the index must be within 0..8.
        if (m_ary_skillGroup[(int)_skillType] == null)
        {
            Debug.LogWarning(_skillType.ToString() + "為null");
            return null;
        }
        else
        {
            return m_ary_skillGroup[(int)_skillType];
        }
    }

    /// <summary>
    /// 取得技能陣列
    /// </summary>
    public Skill[] GetAllSkill()
    {
        // Builds a new array on each call; the Skill objects in it are the ones held in the slots.
        var returnArray = new Skill[9];
        for (var i = 0; i < returnArray.Length; i++)
        {
            if (m_ary_skillGroup[i] == null)
            {
                returnArray[i] = null;
            }
            else
            {
                // Skills whose ReqRoleQuality is above the row's quality show as null, e.g.
                // requirement 3 with quality 2 is hidden.
                if (m_ary_skillGroup[i].ReqRoleQuality <= m_roleDataSetting.quality)
                {
                    returnArray[i] = m_ary_skillGroup[i];
                }
                else
                {
                    returnArray[i] = null;
                }
            }
        }
        return returnArray;
    }

    /// <summary>
    /// 取得角色覺醒技能
    /// </summary>
    public Skill GetAwakeSkill(SkillEnum.eSkillType _skillType)
    {
        if (m_ary_skillAwakeGroup[(int)_skillType] == null)
        {
            Debug.LogWarning("Awake : " + _skillType.ToString() + "為null");
            return null;
        }
        else
        {
            return m_ary_skillAwakeGroup[(int)_skillType];
        }
    }

    /// <summary>
    /// 取得技能陣列
    /// </summary>
    public Skill[] GetAllAwakeSkill()
    {
        var returnArray = new Skill[9];
        for (var i = 0; i < returnArray.Length; i++)
        {
            if (m_ary_skillAwakeGroup[i] == null)
            {
                returnArray[i] = null;
            }
            else
            {
                // Same quality filter as GetAllSkill, applied to the awakened group.
                if (m_ary_skillAwakeGroup[i].ReqRoleQuality <= m_roleDataSetting.quality)
                {
                    returnArray[i] = m_ary_skillAwakeGroup[i];
                }
                else
                {
                    returnArray[i] = null;
                }
            }
        }
        return returnArray;
    }

    /// <summary>
    /// 取得技能等級
    /// </summary>
    public int[] GetAllSkillLv()
    {
        return ToSkillLvIntAry();
    }

    /// <summary>
    /// 取得 所有招式的 VFX 特效
    /// </summary>
    public SkillVFXData[] GetSkillVfxs()
    {
        return this.m_roleDataSetting.skill_Vfx;
    }

    /// <summary>
    /// 取得 所有覺醒的 VFX 特效
    /// </summary>
    public SkillVFXData[] GetAwakeVfxs()
    {
        return this.m_roleDataSetting.skill_Awake_Vfx;
    }

    /// <summary>
    /// 特別尋找升級品質的招式
    /// </summary>
    public Skill[] GetUpgardeSkills()
    {
        // Character i of the constant's text marks slot i, so the mask needs at least nine
        // characters.
        var mask = RPS_Const.SkillDisplayMask.ToString().ToCharArray();
        var upgradeSkills = new List<Skill>(5);

        for (int i = 0; i < 9; i++)
        {
            // Collects only slots marked '2' that also hold a skill.
            if (mask[i].Equals('2') && this.m_ary_skillGroup[i] != null)
            {
                upgradeSkills.Add(this.m_ary_skillGroup[i]);
            }
        }
        // Ascending by required quality, so the lowest requirement comes first.
        upgradeSkills.Sort((x, y) => x.ReqRoleQuality.CompareTo(y.ReqRoleQuality));
        return upgradeSkills.ToArray();
    }

    public Skill GetSkillByID(int iID)
    {
        if(m_ary_skillGroup == null)
        {
            return null; 
        }

        // Scans every slot without stopping, so when several match the last one wins; null when
        // none match.
        Skill returnSkill = null;
        for (int i = 0; i < m_ary_skillGroup.Length; i++)
        {
            if(m_ary_skillGroup[i] == null)
            {
                continue; 
            }

            if(m_ary_skillGroup[i].SkillData == null)
            {
                continue; 
            }

            if(m_ary_skillGroup[i].SkillData.skillID == iID)
            {
                returnSkill = m_ary_skillGroup[i]; 
            }
        }

        return returnSkill; 
    }

    public Skill GetAwakeSkillByID(int iID)
    {
        if (m_ary_skillAwakeGroup == null)
        {
            return null;
        }

        // Same scan as GetSkillByID, over the awakened group.
        Skill returnSkill = null;
        for (int i = 0; i < m_ary_skillAwakeGroup.Length; i++)
        {
            if (m_ary_skillAwakeGroup[i] == null)
            {
                continue;
            }

            if (m_ary_skillAwakeGroup[i].SkillData == null)
            {
                continue;
            }

            if (m_ary_skillAwakeGroup[i].SkillData.skillID == iID)
            {
                returnSkill = m_ary_skillAwakeGroup[i];
            }
        }

        return returnSkill;
    }

    #endregion

    #region 角色緣分

    /// <summary>
    /// 取得此角色的天命技能
    /// </summary>
    public List<RoleDestiny> GetAllRoleDestiny()
    {
        // Built from settings the first time; a list set earlier by SetActivityDestiny is returned
        // as it is.
        if (this.m_list_RoleDestiny == null)
        {
            this.SetRoleDestinyData();
        }
        return this.m_list_RoleDestiny;
    }

    /// <summary>
    /// 設定此角色的天命技能
    /// </summary>
    void SetRoleDestinyData(List<int> iList_ActivityDestinyID = null)
    {
        // Always replaces the list, so each call discards earlier destiny data.
        this.m_list_RoleDestiny = new RoleDestinyDataList(6);
        // 由 Settings 載入
        if (iList_ActivityDestinyID == null)
        {
            foreach (var item in this.InfoSetting.Ary_RoleDestiny)
            {
                var tempDestiny = new RoleDestiny(this, item);
                // Settings entries are kept only when RoleDestiny reports an existing fate.
                if (tempDestiny.IsExistFate())
                {
                    this.m_list_RoleDestiny.Add(tempDestiny);
                }
            }
        }
        else // 由 Server 載入 
        {
            foreach (var item in iList_ActivityDestinyID)
            {
                // Server IDs are taken without the fate filter used for settings.
                this.m_list_RoleDestiny.Add(new RoleDestiny(this, item));
            }
        }
    }

    /// <summary>
    /// 引進此角色是否有組成天命技能的角色,基於由小到大的排序
    /// 如果有就return true
    /// </summary>
    /// <param name="iRoleInfo"></param>
    /// <returns></returns>
    bool IsCanComposeFateBy(RoleInfoData iRoleInfo)
    {
        // Built once per instance from the info row at first use and then reused, even if the
        // settings ID changes later.
        if (this.m_list_CanComposeFateRoleInfo == null)
        {
            m_list_CanComposeFateRoleInfo = new List<int>(10);
            foreach (var item in InfoSetting.Ary_RoleDestiny)
            {
                if (item.IsFateType_Role())
                {
                    m_list_CanComposeFateRoleInfo.AddRange(item.CanComposeFateRoleInfoID);
                }
            }
            // Sorted so the BinarySearch below is valid; duplicate IDs do not affect the search.
            m_list_CanComposeFateRoleInfo.Sort();
        }

        // BinarySearch gives a non-negative index when found and a negative value otherwise, so >
        // -1 means present.
        return m_list_CanComposeFateRoleInfo.BinarySearch(iRoleInfo.roleID) > -1;
    }

    /// <summary>
    /// 引進此裝備 ID 是否存在於此角色的範圍裡
    /// </summary>
    bool IsCanComposeFateBy(EquipData iEquipData)
    {
        // Same cache as the role version, holding equipment group IDs.
        if (this.m_list_FateGroupEquipId == null)
        {
            m_list_FateGroupEquipId = new List<int>(10);
            foreach (var item in this.InfoSetting.Ary_RoleDestiny)
            {
                if (item.IsFateType_Equip())
                {
                    m_list_FateGroupEquipId.AddRange(item.CanComposeFateEquipGroupID);
                }
            }
            m_list_FateGroupEquipId.Sort();
        }

        return m_list_FateGroupEquipId.BinarySearch(iEquipData.equipGroup) > -1;
    }

    /// <summary>
    /// 此角色是否為 iCheckRoleInfoID 的成份之一
    /// <para> true : 是 </para>
    /// <para> false : 否 </para>
    /// </summary>
    public bool IsFateRoleBy(RoleInfoData iCheckRoleInfoID)
    {
        return this.IsCanComposeFateBy(iCheckRoleInfoID);
    }

    /// <summary>
    /// 查詢裝備是否為此角色的緣分裝備
    /// </summary>
    public bool IsFateGroupEquip(Equip iEquip)
    {
        return this.IsFateGroupEquip(iEquip.EquipDataSetting);
    }

    public bool IsFateGroupEquip(EquipData iEquipData)
    {
        return this.IsCanComposeFateBy(iEquipData);
    }

    /// <summary>
    /// 查詢裝備是否為此角色的緣分裝備
    /// </summary>
    public bool IsFateGroupEquip(Equip iEquip, out RoleDestiny iOut_Destiny)
    {
        iOut_Destiny = null;
        var re = this.IsFateGroupEquip(iEquip);
        if (re)
        {
            // Uses the destiny list from GetAllRoleDestiny, which builds it from settings when
            // SetActivityDestiny has not set it.
            foreach (var item in this.GetAllRoleDestiny())
            {
                // Picks the first equip-type destiny that accepts the equipment; the out value
                // stays null if none does, even when re is true.
                if (item.IsFateType_Equip() && item.IsFateEq(iEquip))
                {
                    iOut_Destiny = item;
                    break;
                }
            }
        }
        return re;
    }
    #endregion

    #region 角色裝備
    /// <summary>
    /// 是否有穿戴此群組的武具
    /// <para> true  : 有 </para>
    /// <para> false : 無 </para>
    /// </summary>
    public bool IsWearGroupEquip(EquipData iEquipData)
    {
        if (iEquipData == null)
        {
            return false;
        }

        // The armorPart column picks which worn slot to compare; a true result needs the worn item
        // to be in the same group.
        Equip myE = this.GetRoleEquip((eEquipParts)iEquipData.armorPart);
        return myE != null && myE.IsSameGroup(iEquipData);
    }

    public Equip[] WearedEquips
    {
        get
        {
            return m_roleWearEquip;
        }
        set
        {
            // Stores the array reference; Clone and PresumeRoleByExp pass the source's array, so
            // both instances then share one set of slots.
            m_roleWearEquip = value;
            // Destiny skills are rechecked first, then power is forced, then equipment passives
            // are rebuilt.
            Singleton<RoleMainModule>.Ins.CheckRoleDestinyForSkill(this);

            this.CheckRolePower(true);
            this.CheckAllEquipSkill();
        }
    }

    public List<Skill> EquipPassiveSkill
    {
        get
        {
            return mEquipSkill;
        }
    }

    void CheckAllEquipSkill()
    {
        // Starts from an empty list each time, so removed equipment loses its passives.
        this.mEquipSkill = new SkillList();
        if (m_roleWearEquip != null)
        {
            foreach (var item in m_roleWearEquip)
            {
                if (item == null || item.EquipDataSetting == null)
                {
                    continue;
                }

                // 武裝原技能
                if (item.EquipDataSetting.equipSkill != null)
                {
                    // Each equipment skill is wrapped at level 1, quality requirement 0, as
                    // passive1.
                    var tempEquipSkill = new Skill(item.EquipDataSetting.equipSkill, 1, 0, SkillEnum.eSkillType.passive1);
                    if (tempEquipSkill != null)
                    {
                        mEquipSkill.Add(tempEquipSkill);
                    }
                }

                // The extra skill applies only when this role's info ID is in the equipment's
                // extra lineup.
                if(item.EquipDataSetting.equipExtraSkill != null
                    && item.EquipDataSetting.equipExtraLineup.Contains(this.RoleInfoID))
                {
                    var tempSkill = new Skill(item.EquipDataSetting.equipExtraSkill, 1, 0, SkillEnum.eSkillType.passive1);
                    if (tempSkill != null)
                    {
                        mEquipSkill.Add(tempSkill);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 設定角色磚頭
    /// </summary>
    void SetRoleWearEquip(Equip iEquip)
    {
        // Writes into the slot given by EquipPart; ownership, destiny and power are not touched
        // here.
        this.m_roleWearEquip[iEquip.EquipPart] = iEquip;
    }

    public void OnWearEquip_ServerSet(Equip iEquip)
    {
        // Server-set path: no wear check and no destiny or power update; only the passive list is
        // rebuilt.
        this.SetRoleWearEquip(iEquip);
        this.CheckAllEquipSkill();
    }

    /// <summary>
    /// 角色裝備
    /// </summary>
    /// <param name="iEquip">裝備類型</param>
    public void OnEquip(Equip iEquip, bool iNeedCheckPower = true)
    {
        if (iEquip == null)
        {
            return;
        }

        // Clears the part first without a power update, so the old item's owner is released even
        // if the new item fails to wear.
        OutEquip(iEquip.eEquipPart, false);

        // 如果成功穿戴裝備
        if (iEquip.IsWearSuccess(this))
        {
            // The slot is filled only when IsWearSuccess accepts this role; otherwise the part
            // stays empty.
            this.SetRoleWearEquip(iEquip);
        }

        // Callers making several changes can pass false and update destiny and power once
        // themselves.
        if (iNeedCheckPower)
        {
            Singleton<RoleMainModule>.Ins.CheckRoleDestinyForSkill(this);
            CheckRolePower();
        }

        // Passives are rebuilt whether or not power was checked.
        CheckAllEquipSkill();
    }

    /// <summary>
    /// 角色脫下裝備
    /// </summary>
    /// <param name="ieEquipPart">裝備部位</param>
    public Equip OutEquip(eEquipParts ieEquipPart, bool iNeedCheckPower = true)
    {
        Equip re = GetRoleEquip(ieEquipPart);
        if (re != null)
        {
            // The slot is cleared before the item's owner is released.
            m_roleWearEquip[(int)ieEquipPart] = null;
            re.ClearEquipOwner();
        }

        if (iNeedCheckPower)
        {
            Singleton<RoleMainModule>.Ins.CheckRoleDestinyForSkill(this);

            CheckRolePower();
        }
        CheckAllEquipSkill();

        return re;
    }

    /// <summary>
    /// 卸除全部裝備
    /// </summary>
    public void OutAllEquip()
    {
        foreach (var item in m_roleWearEquip)
        {
            if (item != null)
            {
                // Each removal skips the power step; destiny and power are updated once after the
                // loop.
                OutEquip(item.eEquipPart, false);
            }
        }
        CheckAllEquipSkill();
        Singleton<RoleMainModule>.Ins.CheckRoleDestinyForSkill(this);

        CheckRolePower();
    }

    /// <summary>
    /// 透過裝備位置取得裝備
    /// </summary>
    public Equip GetRoleEquip(eEquipParts iRoleEquipPlace)
    {
        // A part at or beyond the array length gives null instead of throwing.
        return (int)iRoleEquipPlace < m_roleWearEquip.Length ? m_roleWearEquip[(int)iRoleEquipPlace] : null;
    }

    public bool IsWorse_NowWearEqCompareTo(Equip iToCompareEquip)
    {
        bool re = false;
        // A null candidate gives false and an empty worn slot gives true; otherwise the result is
        // true when ThisEquipWorseThan returns a negative value.
        if (iToCompareEquip != null)
        {
            re = true;
            Equip iWearEquip = GetRoleEquip(iToCompareEquip.eEquipPart);
            if (iWearEquip != null)
            {
                re = (iWearEquip.ThisEquipWorseThan(iToCompareEquip) < 0);
            }
        }
        return re;
    }

    #endregion

    #region 角色戰力
    /// <summary>
    /// 角色戰力
    /// </summary>
    public int RolePower
    {
        get
        {
            return mRolePower;
        }
        set
        {
            mRolePower = value;
        }
    }

    public void CheckRolePower(bool iForceCheck = false)
    {
        // A power of 0 or less counts as not computed and is left alone unless forced; otherwise
        // it is reset to -1 and handed to BattleValueInterFace for recalculation.
        if (mRolePower > 0 || iForceCheck)
        {
            mRolePower = -1;
            BattleValueInterFace.GetRolesPower(this);
        }
    }
    #endregion

    #region 對戰數值

    public RoleDataBase GetBattleNumber()
    {
        return m_battleNumber;
    }

    public bool IsBattleBaseBeCalculate()
    {
        // A positive TotalHP is taken as the sign that battle values were computed.
        return GetBattleNumber().TotalHP > 0;
    }

    public void SetBattleNumber(RoleDataBase iNewRoleDataBase)
    {
        m_battleNumber = iNewRoleDataBase;
    }

    /// <summary>
    /// 角色戰鬥模型
    /// </summary>
    public string BattleModelID
    {
        get
        {
            // Same costume precedence as RoleModelID, using the battle asset IDs.
            if (Singleton<RoleMainModule>.Ins.IsOwnedRolebySID(this.serialID)
                &&
                mBackupCostume == null)
            {
                var costum = Singleton<CostumeModule>.Ins.GetACostumeByRole(this);
                if (costum != null)
                {
                    return costum.CostumesDataSetting.battleAssetID;
                }

                return this.m_roleDataSetting.roleModelID_Battle;
            }

            if (mBackupCostume != null)
            {
                return mBackupCostume.battleAssetID;
            }

            return this.m_roleDataSetting.roleModelID_Battle;
        }
    }

    /// <summary>
    /// 避免 ServerSet 將 costum 設壞, 這邊另外獨立設計
    /// </summary>
    /// <param name="iCostumeID"></param>
    public void SetNowBackupCostume(int iCostumeID)
    {
        // Once set, RoleModelID and BattleModelID use this costume for the instance instead of the
        // owned-costume lookup.
        mBackupCostume = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<CostumesData>(ExcelEnum.CostumesData.costumesID, iCostumeID);
    }

    /// <summary>
    /// 目標角色擁有的服裝
    /// </summary>
    public List<int> BackupAllCostumes
    {
        get
        {
            return mBackupAllCostumes;
        }
    }

    public void SetBackupAllCostumes(List<int> iAllCos)
    {
        // Stores the caller's list reference.
        mBackupAllCostumes = iAllCos;
    }
    #endregion

    #region 配置表
    public void SetActivityDestiny(List<int> iList_ActivityDestinyID)
    {
        SetRoleDestinyData(iList_ActivityDestinyID);
    }

    /// <summary>
    /// 指定角色的成長力
    /// </summary>
    public int GetGrowValue(eGrowAbility iGrowAbility)
    {
        // The result is RoundUpToInt(ReviseFactorRate_Power × (base + starGrow × Level)); e.g.
        // base 100, star growth 5, Level 10 and rate 1.5 give 1.5 × 150 = 225. Reading Level can
        // recompute it.
        RoleAbilityData var_abilityData = this.m_roleDataSetting.roleAbility;
        // 此角色的基礎數值
        int baseGrow = var_abilityData.GetBaseVelue(iGrowAbility);
        // 此角色的成長數值
        var roleGrow = var_abilityData.GetGrowVelue(iGrowAbility);
        // 此角色的星級成長數值
        int starGrow = roleGrow.GetStarGrow(StarLv);

        // 當前角色等級 * 成長數值計算強化等功能過後成長的能力
        return RPSUtility.Convert.RoundUpToInt(this.QualificationSetting.ReviseFactorRate_Power
                                                    * (baseGrow + starGrow * Level));
    }

    /// <summary>
    /// 創建產物
    /// </summary>
    public PropertyType CreatePropertyType(ePropertyTypeData iePropertyTypeData, eGrowAbility ieGrowAbility)
    {
        return new PropertyType((int)iePropertyTypeData)
        {
            Value = this.GetGrowValue(ieGrowAbility)
        };
    }

    /// <summary>
    /// 取得當前角色的資訊
    /// </summary>
    public PropertyTypeList GetRoleValueList()
    {
        // Five entries in fixed order: base damage, max HP, physical or magic attack by the info
        // row's type, physical defence and magic defence.
        PropertyTypeList returnList = new PropertyTypeList(5);
        returnList.Add(this.CreatePropertyType(ePropertyTypeData.baseDmg, eGrowAbility.baseDmg));
        returnList.Add(this.CreatePropertyType(ePropertyTypeData.hpMax, eGrowAbility.HP));

        if (this.InfoSetting.IsPhysicalType())
        {
            returnList.Add(this.CreatePropertyType(ePropertyTypeData.pAtk, eGrowAbility.physicalAtk));
        }
        else
        {
            returnList.Add(this.CreatePropertyType(ePropertyTypeData.mAtk, eGrowAbility.magicAtkGrow));
        }

        returnList.Add(this.CreatePropertyType(ePropertyTypeData.pDef, eGrowAbility.physicalDefGrow));
        returnList.Add(this.CreatePropertyType(ePropertyTypeData.mDef, eGrowAbility.magicDefGrow));

        return returnList;
    }
    #endregion

    #region 角色資料 ( 角色養成 In Growth )
    public RoleMainInGrowth InGrowth
    {
        get
        {
            // Created on first use with a back-reference to this role.
            if (m_roleMainGrowth == null)
            {
                m_roleMainGrowth = new RoleMainInGrowth(this);
            }
            return m_roleMainGrowth;
        }
    }

    public bool IsSame_FullStarBonus(int iPromoteObjID, int iAmount)
    {
        return this.QualificationSetting.IsSame_FullStarBonus(iPromoteObjID, iAmount);
    }

    public void OffNewState()
    {
        this.InGrowth.OffNewState();
    }

    /// <summary>
    /// 是否此角色需要紅點通知 ?
    /// </summary>
    public bool IsRedDot()
    {
        return this.InGrowth.IsShowRedDot();
    }

    public bool IsWearCostume()
    {
        // True whenever RoleModelID resolves to something other than the base model, whether from
        // an owned costume or a backup costume.
        return this.RoleModelID != this.ModelID_Origin;
    }

    /// <summary>
    /// 角色原始模型
    /// </summary>
    public string ModelID_Origin
    {
        get
        {
            return this.RoleDataSetting.roleModelID;
        }
    }
    #endregion

    #region 克隆

    /// <summary>
    /// 初始角色Clone
    /// </summary>
    public RoleMain InitialClone()
    {
        return this.Clone(this.InfoSetting.initialRoleMainID);
    }

    public RoleMain Clone()
    {
        return this.Clone(this.RoleMainID);
    }

    public RoleMain Clone(int iTargetMainID)
    {
        // Goes through the experience-based constructor, so the clone derives its level from Exp
        // with the player-level check on. Destiny overrides, constellation skills and costumes are
        // not copied.
        RoleMain re = new RoleMain(this.serialID, iTargetMainID, this.StarLv, this.Exp, this.ToSkillLvIntAry());
        re.EliteData = this.EliteData;
        // Assigning through the setter shares the array and runs destiny, power and passive
        // updates on the clone.
        re.WearedEquips = this.WearedEquips;
        BattleValueFormula.Ins.InitRoleInfo(re, -1, false);

        return re;
    }

    public RoleMain PresumeRoleByExp(int iGainOrReduceExp)
    {
        // Passes the same main ID, star and skill levels with Exp shifted by iGainOrReduceExp,
        // e.g. 900 plus 300 gives 1200; elite data is not passed.
        var copyRoleMain = RPSUtility.Convert.ToRoleExpCstrct(this.RoleMainID, this.StarLv, this.Exp + iGainOrReduceExp, this.GetAllSkillLv());
        copyRoleMain.WearedEquips = this.WearedEquips;
        Singleton<RoleMainModule>.Ins.CheckRoleDestinyForSkill(copyRoleMain);

        // Forced, so the preview's power reflects the shifted experience and the shared equipment.
        copyRoleMain.CheckRolePower(true);
        return copyRoleMain;
    }
    #endregion

    #region 加密
    /// <summary>
    /// 加密角色 Lv
    /// </summary>
    void EncryptRoleLv(int iLv)
    {
        // Level and star live in this store under the two string keys instead of plain fields; all
        // reads and writes of them go through these four helpers.
        m_simpleEncrytion_forImprotantData.Add(imm_strLv, iLv);
    }

    /// <summary>
    /// 加密角色明星等級
    /// </summary>
    void EncryptRoleStar(int iStarLv)
    {
        m_simpleEncrytion_forImprotantData.Add(imm_strStar, iStarLv);
    }

    /// <summary>
    /// 解密角色 Lv
    /// </summary>
    int DecryptRoleLv()
    {
        return m_simpleEncrytion_forImprotantData[imm_strLv];
    }

    /// <summary>
    /// 解密角色明星等級
    /// </summary>
    int DecryptRoleStar()
    {
        return m_simpleEncrytion_forImprotantData[imm_strStar];
    }

    /// <summary>
    /// 加密工具,重要資料都要透過此
    /// </summary>
    SimpleEncryption<string, int> m_simpleEncrytion_forImprotantData = new SimpleEncryption<string, int>();
    #endregion

    #region 雷達分析圖
    /// <summary>
    /// Static, so shared by all instances: the last main ID that GetDefault_StarNum logged, used to
    /// suppress repeats.
    /// </summary>
    static int m_stc_cacheErroMainID = -1;
    public RadarProperty GetRadarValue()
    {
        if (this.m_radar == null)
        {
            // Created once from the row current at that point.
            m_radar = new RadarProperty(m_roleDataSetting);
        }
        // The star is refreshed on every call, so the damage axis follows StarLv.
        this.m_radar.SetStar(this.StarLv);
        return m_radar;
    }

    public class RadarProperty
    {
        /// <summary>
        /// Every axis is the raw value divided by 500, e.g. radarHP 250 gives 0.5; values above 500
        /// exceed 1.
        /// </summary>
        const float m_maxValue = 500;

        RoleMainData m_roleMainData;
        int m_roleMainStar = -1;

        int m_setting_AbQulity_2;
        float m_abQulity_1;
        float m_abQulity_2;
        float m_abQulity_3;
        float m_abQulity_4;
        float m_abQulity_5;

        public RadarProperty(RoleMainData iRoleMainData)
        {
            this.m_roleMainData = iRoleMainData;

            // Four axes are fixed at construction; the damage axis waits for SetStar.
            m_abQulity_1 = this.AbQuality_1 / m_maxValue;
            m_abQulity_3 = this.AbQuality_3 / m_maxValue;
            m_abQulity_4 = this.AbQuality_4 / m_maxValue;
            m_abQulity_5 = this.AbQuality_5 / m_maxValue;
        }

        public void SetStar(int iRoleMainStar)
        {
            // Skips work when the star is unchanged; m_roleMainStar starts at -1, so the first
            // call always sets the axis.
            if (this.m_roleMainStar != iRoleMainStar)
            {
                // Stars 1 to 5 pick their own column; 6 and any other value use the star-6 column.
                switch (iRoleMainStar)
                {
                    case 1:
                        m_setting_AbQulity_2 = m_roleMainData.radarDMG_star1;
                        break;

                    case 2:
                        m_setting_AbQulity_2 = m_roleMainData.radarDMG_star2;
                        break;

                    case 3:
                        m_setting_AbQulity_2 = m_roleMainData.radarDMG_star3;
                        break;

                    case 4:
                        m_setting_AbQulity_2 = m_roleMainData.radarDMG_star4;
                        break;

                    case 5:
                        m_setting_AbQulity_2 = m_roleMainData.radarDMG_star5;
                        break;

                    case 6:
                    default:
                        m_setting_AbQulity_2 = m_roleMainData.radarDMG_star6;
                        break;
                }
                // The int is divided by the float constant, so e.g. 320 gives 0.64.
                m_abQulity_2 = m_setting_AbQulity_2 / m_maxValue;
                m_roleMainStar = iRoleMainStar;
            }
        }

        public float Top
        {
            get { return m_abQulity_1; }
        }

        public float RightUp
        {
            get { return m_abQulity_2; }
        }

        public float RightDown
        {
            get { return m_abQulity_3; }
        }

        public float LeftDown
        {
            get { return m_abQulity_4; }
        }

        public float LeftUp
        {
            get { return m_abQulity_5; }
        }

        public int AbQuality_1
        {
            get { return m_roleMainData.radarHP; }
        }

        public int AbQuality_2
        {
            get { return m_setting_AbQulity_2; }
        }

        public int AbQuality_3
        {
            get { return m_roleMainData.radarPATK; }
        }

        public int AbQuality_4
        {
            get { return m_roleMainData.radarPDEF; }
        }

        public int AbQuality_5
        {
            get { return m_roleMainData.radarMDEF; }
        }
    }

    /// <summary>
    /// 主角色存入背包中的 ID
    /// </summary>
    public int RoleMainID
    {
        get
        {
            return m_roleMainID;
        }
    }
    #endregion

    #region 遺忘...
    /// <summary>
    /// 角色伙伴序號
    /// </summary>
    public int serialID
    {
        get;
        // Set only by the private constructor.
        private set;
    }

    #endregion

    #region Variable
    /// <summary>
    /// Keys into m_simpleEncrytion_forImprotantData for level and star.
    /// </summary>
    const string imm_strLv = "RoleLV";
    const string imm_strStar = "RoleStar";

    #endregion
}
