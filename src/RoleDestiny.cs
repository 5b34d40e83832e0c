/*
 * Represents one destiny entry from the RoleDestinyData settings, as seen from a given role called
 * the master. A destiny is either role type, linking up to five other roles, or equip type,
 * linking up to five equipment entries. The settings row decides which type applies, and IsActive,
 * IsExistFate and GetTxt_DestinyContent branch on it. Activity is checked against the
 * RoleMainModule singleton, which answers ownership questions, and against the equipment the
 * master wears. The list builders walk the five fixed slots in order, skip empty ones, and create
 * new RoleMainWithShred or Equip objects on each call.
 */
using System.Collections.Generic;
using System.Text;

public class RoleDestiny
{
    /// <summary>
    /// Nested alias whose one member takes the value of the global eDestinyType.Role.
    /// </summary>
    public enum eDestinyType { RoleFate_Collect = global::eDestinyType.Role }

    RoleMain m_targetRole;

    public RoleDestiny(RoleMain iTargetRole, int iActivityRoleDestinyID)
        : this(iTargetRole, Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<RoleDestinyData>(ExcelEnum.RoleDestinyData.roleDestinyID, iActivityRoleDestinyID))
    {
        // This body runs after the chained constructor and after the field initializer that sets
        // m_isCheckActivity to true. As a result, destinies built from an ID always report
        // IsActive as true.
        m_isCheckActivity = false;
    }

    bool m_isCheckActivity = true;

    /// <summary>
    /// Cache for GetTxt_DestinyContent; an empty string means the text is not built yet.
    /// </summary>
    string m_str_DestinyContent = string.Empty;

    public RoleDestiny(RoleMain iTargetRole, RoleDestinyData iRoleDestinyData)
    {
        m_targetRole = iTargetRole;
        DestinySetting = iRoleDestinyData;
    }

    bool IsActive_Equip()
    {
        foreach (EquipData rEqD in DestinySetting.Equips)
        {
            // One linked equip worn by the master role is enough. An empty Equips array gives
            // false.
            if (m_targetRole.IsWearGroupEquip(rEqD))
                return true;
        }
        return false;
    }

    bool IsActive_Role()
    {
        RoleMainModule rolM = Singleton<RoleMainModule>.Ins;
        RoleInfoData[] params_RoleInfo = DestinySetting.Roles;
        int iCount = 0;
        foreach (RoleInfoData rRoleInfo in params_RoleInfo)
        {
            if (rolM.IsOwnedRolebyInfoID(rRoleInfo.roleID))
                ++iCount;
        }
        // Every listed role must be owned. With an empty Roles array the count 0 equals the length
        // 0, so the check passes.
        return (iCount == params_RoleInfo.Length);
    }

    bool IsNotSameRoleInfo(RoleInfoData iRoleInfo)
    {
        // Skips empty slots and the slot that points at the master role's own info, so a role
        // never links to itself.
        return (IsSettingLinkExist(iRoleInfo) && (iRoleInfo != m_targetRole.InfoSetting));
    }

    bool IsExistInitialRole(params RoleInfoData[] iParams_RoleInfo)
    {
        foreach (RoleInfoData rRoleInfo in iParams_RoleInfo)
        {
            if (IsSettingLinkExist(rRoleInfo))
            {
                // Any linked role whose initialRoleMainID is below 1 hides the whole destiny. If
                // all five slots are empty, the result is true.
                if (rRoleInfo.initialRoleMainID < 1)
                    return false;
            }
        }
        return true;
    }

    bool IsSettingLinkExist(object iData)
    {
        return (null != iData);
    }

    RoleMainWithShred CreateRoleWithShred(RoleInfoData iRoleInfoSetting)
    {
        return new RoleMainWithShred(Singleton<RoleMainModule>.Ins.GetRoleByInfoID(iRoleInfoSetting.roleID));
    }

    RoleMainWithShred Destiny1_RoleWithShred() { return CreateRoleWithShred(DestinySetting.roleID1); }
    RoleMainWithShred Destiny2_RoleWithShred() { return CreateRoleWithShred(DestinySetting.roleID2); }
    RoleMainWithShred Destiny3_RoleWithShred() { return CreateRoleWithShred(DestinySetting.roleID3); }
    RoleMainWithShred Destiny4_RoleWithShred() { return CreateRoleWithShred(DestinySetting.roleID4); }
    RoleMainWithShred Destiny5_RoleWithShred() { return CreateRoleWithShred(DestinySetting.roleID5); }

    Equip CreatePreviewEquip(int iEquipID)
    {
        return new Equip(iEquipID, 1);
    }

    Equip Destiny1_Equip() { return CreatePreviewEquip(DestinySetting.equipID1.equipID); }
    Equip Destiny2_Equip() { return CreatePreviewEquip(DestinySetting.equipID2.equipID); }
    Equip Destiny3_Equip() { return CreatePreviewEquip(DestinySetting.equipID3.equipID); }
    Equip Destiny4_Equip() { return CreatePreviewEquip(DestinySetting.equipID4.equipID); }
    Equip Destiny5_Equip() { return CreatePreviewEquip(DestinySetting.equipID5.equipID); }

    /// <summary>
    /// 命格設定表內容資訊
    /// </summary>
    public RoleDestinyData DestinySetting { get; private set; }

    /// <summary>
    /// 是否屬於角色命格
    /// </summary>
    public bool IsFateType_Role()
    {
        return DestinySetting.IsFateType_Role();
    }

    /// <summary>
    /// 是否屬於裝備命格
    /// </summary>
    public bool IsFateType_Equip()
    {
        return DestinySetting.IsFateType_Equip();
    }

    /// <summary>
    /// 命格組合的裝備，是否相同裝備ID
    /// </summary>
    public bool IsFateEq(Equip iEq)
    {
        return DestinySetting.IsFateEq(iEq.EquipDataSetting);
    }

    public bool IsActive()
    {
        if(m_isCheckActivity)
        {
            // When checking is on, the master role itself must be owned before either
            // type-specific test runs.
            if (false == Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(m_targetRole.RoleInfoID))
                return false;

            if (IsFateType_Role())
                return IsActive_Role();
            else
                return IsActive_Equip();
        }

        return true;
    }

    /// <summary>
    /// 連結角色
    /// </summary>
    public List<RoleMainWithShred> GetList_RoleWithShred()
    {
        // Slots 1 to 5 are added in order, leaving out empty slots and the master's own entry, so
        // the list holds at most five roles.
        List<RoleMainWithShred> list_RoleWithShred = new List<RoleMainWithShred>(5);

        //不需要檢查角色是否已經被擁有
        if (IsNotSameRoleInfo(DestinySetting.roleID1))
            list_RoleWithShred.Add(Destiny1_RoleWithShred());
        if (IsNotSameRoleInfo(DestinySetting.roleID2))
            list_RoleWithShred.Add(Destiny2_RoleWithShred());
        if (IsNotSameRoleInfo(DestinySetting.roleID3))
            list_RoleWithShred.Add(Destiny3_RoleWithShred());
        if (IsNotSameRoleInfo(DestinySetting.roleID4))
            list_RoleWithShred.Add(Destiny4_RoleWithShred());
        if (IsNotSameRoleInfo(DestinySetting.roleID5))
            list_RoleWithShred.Add(Destiny5_RoleWithShred());

        return list_RoleWithShred;
    }

    /// <summary>
    /// 是否存在命格可顯示
    /// </summary>
    public bool IsExistFate()
    {
        if (IsFateType_Role())
        {
            return IsExistInitialRole(DestinySetting.roleID1, DestinySetting.roleID2, DestinySetting.roleID3, DestinySetting.roleID4, DestinySetting.roleID5);
        }
        // An equip-type destiny needs only its first equip slot filled to be shown.
        return IsSettingLinkExist(DestinySetting.equipID1);
    }

    /// <summary>
    /// 連結裝備
    /// </summary>
    public List<Equip> GetList_DestinyEquip()
    {
        // Each filled slot yields a new Equip built from its equip ID, so repeated calls return
        // new objects.
        List<Equip> list_DestinyEquip = new List<Equip>(5);

        if (IsSettingLinkExist(DestinySetting.equipID1))
            list_DestinyEquip.Add(Destiny1_Equip());
        if (IsSettingLinkExist(DestinySetting.equipID2))
            list_DestinyEquip.Add(Destiny2_Equip());
        if (IsSettingLinkExist(DestinySetting.equipID3))
            list_DestinyEquip.Add(Destiny3_Equip());
        if (IsSettingLinkExist(DestinySetting.equipID4))
            list_DestinyEquip.Add(Destiny4_Equip());
        if (IsSettingLinkExist(DestinySetting.equipID5))
            list_DestinyEquip.Add(Destiny5_Equip());

        return list_DestinyEquip;
    }

    /// <summary>
    /// 文字提示顯示這個命格的效果
    /// </summary>
    public string GetTxt_DestinyContent()
    {
        // The text is built on the first call and reused afterwards. If the result is empty (no
        // fate properties, or an empty skillDesc), it is rebuilt on every call.
        if(string.IsNullOrEmpty(m_str_DestinyContent))
        {
            if(IsFateType_Role())
            {
                List<RoleDestinyData.FateProperty> list_FateProperty = DestinySetting.FatePropertys;
                if(list_FateProperty.Count > 0)
                {
                    string txt_Level = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.plus_text);
                    string txt_Percent = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.percent);
                    StringBuilder cSB = new StringBuilder();

                    foreach (RoleDestinyData.FateProperty cFatePrtu in DestinySetting.FatePropertys)
                    {
                        if(cSB.Length != 0)
                            cSB.Append(",");

                        // Each property becomes its name, then the plus text, then the percent
                        // text formatted with the converted Value. Properties are joined by
                        // commas, e.g. two properties give name1 plus pct1,name2 plus pct2.
                        cSB.Append(cFatePrtu.Name)
                            .Append(txt_Level).AppendFormat(txt_Percent, RPSUtility.Convert.TENMILLToPercent(cFatePrtu.Value));
                    }

                    m_str_DestinyContent = cSB.ToString();
                }
            }
            else
            {
                m_str_DestinyContent = DestinySetting.skillDesc;
            }
        }

        return m_str_DestinyContent;
    }

    public string Name { get { return DestinySetting.name; } }

    public RoleMain GetRole_Master()
    {
        return m_targetRole;
    }

    /// <summary>
    /// Reads the settings row's costumesCPBonus; GetFatePowerBuff2 reads the matching percent
    /// field.
    /// </summary>
    public int GetFatePowerBuff1()
    {
        return DestinySetting.costumesCPBonus;
    }

    public int GetFatePowerBuff2()
    {
        return DestinySetting.costumesCPBonusPercent;
    }

}
