/*
 * Shows a side-by-side view of a role's current and next step: two icons, quality titles,
 * quality-based names and five ability rows of current and enhanced values. Awake switches the
 * panel to SoulShard, caches its children in eMain order, and adds the back button and the two
 * icon holders. The caller supplies a ReviewEnhanceData through SetReviewTransferData and then
 * calls OnSettingLayout to fill everything. The back button and Esc close through the base class;
 * a direct close destroys the GameObject.
 */
using UnityEngine;

public class RoleGrowth_TransferReview : MainUIBase
{
    /// <summary>
    /// Values index m_layout_MainUI, so this order must match the names passed to GetGOs in Awake,
    /// e.g. Group_NextStepCount is Rolebg1 and Txt_Job is JobText.
    /// </summary>
    enum eMain
    {
        Click_Back,

        Root_CurrentStepIcon,
        Root_NextStepIcon,

        Group_NextStepCount,
        Group_CurentStepCount,

        Txt_CurrentQualityTitle,
        Txt_NextQualityTitle,

        Txt_Job,
        Group_Ability1,
        Group_Ability2,
        Group_Ability3,
        Group_Ability4,
        Group_Ability5,
    }

    GameObject[] m_layout_MainUI = null;
    ReviewEnhanceData m_reviewEnhanceData;

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    void OnCloseSetting()
    {
    }

    /// <summary>
    /// Destroys the GameObject directly, unlike the Esc path, which goes through the base class's
    /// DesrtoyUIView_MySelf.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        Destroy(gameObject);
    }

    public override void OnEscKeyCalled()
    {
        OnCloseSetting();
        DesrtoyUIView_MySelf();
        
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
        // Forwards the update as an OnUpdateUI message, carrying the destroyed UI type, to the
        // active RoleGrowth_UIView.
        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<RoleGrowth_UIView>(new object[] { RoleGrowth_UIView.eCharacterUIMessage.OnUpdateUI, iDestroyUIClassType });
    }

    GameObject Layout(eMain ieMain)
    {
        return m_layout_MainUI[(int)ieMain];
    }

    void Awake()
    {
        GetGO("ExpBook").SetActive(false);
        GetGO("SoulShard").SetActive(true);
        // All lookups are under SoulShard; the 13 names map one-to-one onto the 13 eMain values.
        m_layout_MainUI = GetGOs(GetGO("SoulShard").transform,"close_btn" ,"Root_CurrentStepIcon","Root_NextStepIcon","Rolebg1","Rolebg2","Text_CurrentHeroJob","Text_NextHeroJob","JobText",
            "Ablilty_01", "Ablilty_02", "Ablilty_03", "Ablilty_04", "Ablilty_05");

        Layout(eMain.Click_Back).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Back;
        Layout(eMain.Click_Back).GetComponent<BtnClickEvent>().InputID = "01_32";
        // Both holders must exist before OnSettingLayout, because GetRoleIcon only fetches the
        // component and never adds it.
        AddCacheRoleIconComponent(eMain.Root_CurrentStepIcon);
        AddCacheRoleIconComponent(eMain.Root_NextStepIcon);
    }

    // Use this for initialization
    void Start()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_Job), eGameText.UIPhrase.CharacterGrowth.role_quality);
        // In iPhone X mode, only the top inset of the SoulShard panel is changed; the x offset is
        // kept.
        if (TeldatiaDefineStatic.IsiPhoneXMode)
        {
            RectTransform rt = GetGO("SoulShard").transform as RectTransform;
            rt.offsetMax = new Vector2(rt.offsetMax.x, -161);
        }
        UIInitEnd();
    }

    void AddCacheRoleIconComponent(eMain ieMain)
    {
        // Attaches to the slot's "Root" child, the same path GetRoleIcon reads back.
        GetGO(Layout(ieMain).transform, "Root").AddComponent<CacheRoleIcon_SubUI>();
    }

    CacheRoleIcon_SubUI GetRoleIcon(eMain ieMain)
    {
        return GetGO(Layout(ieMain).transform, "Root").GetComponent<CacheRoleIcon_SubUI>();
    }

    public void OnClick_Back()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    /// <summary>
    /// NameColume gets the label, ValueColume1 the current value and ValueColume2 the enhanced
    /// value.
    /// </summary>
    void OnSetting_TxtAbility(eMain ieMain,ReviewEnhanceData.Ability_Enhance iAbility)
    {
        Transform Tran = Layout(ieMain).transform;
        ExtendFunction.SetText(GetGO(Tran, "NameColume"), iAbility.Name);
        ExtendFunction.SetText(GetGO(Tran, "ValueColume1"), iAbility.Current);
        ExtendFunction.SetText(GetGO(Tran, "ValueColume2"), iAbility.Enhance);
    }

    void OnSetting_TxtQuality(eMain ieMain,RoleMain iRole)
    {
        ExtendFunction.SetText(GetGO(Layout(ieMain).transform, "Hero_NameText"),iRole.Name_byQuality);
    }

    public void SetReviewTransferData(ReviewEnhanceData iReviewEnhanceData)
    {
        m_reviewEnhanceData = iReviewEnhanceData;
    }

    /// <summary>
    /// Requires SetReviewTransferData first, with an enhance role already set on the data. Icons
    /// arrive through async callbacks while all text is set immediately, and IsEnhance is not
    /// consulted.
    /// </summary>
    public void OnSettingLayout()
    {
        //Icon
        GetRoleIcon(eMain.Root_CurrentStepIcon).SetRole(m_reviewEnhanceData.CurrentRole,iRoleIcon => 
        {
            iRoleIcon.SetIconType_Role(false);
        });
        GetRoleIcon(eMain.Root_NextStepIcon).SetRole(m_reviewEnhanceData.EnhanceRole, iRoleIcon =>
        {
            iRoleIcon.SetIconType_Role(false);
        });

        //Quality
        ExtendFunction.SetText(Layout(eMain.Txt_CurrentQualityTitle), eGameText.UIPhrase.CharacterGrowth.quality_text, m_reviewEnhanceData.CurrentRole.GetCurrentQuality());
        ExtendFunction.SetText(Layout(eMain.Txt_NextQualityTitle), eGameText.UIPhrase.CharacterGrowth.quality_text, m_reviewEnhanceData.EnhanceRole.GetCurrentQuality());

        // The Rolebg groups show each role's quality-based name in their Hero_NameText child.
        OnSetting_TxtQuality(eMain.Group_CurentStepCount,m_reviewEnhanceData.CurrentRole);
        OnSetting_TxtQuality(eMain.Group_NextStepCount, m_reviewEnhanceData.EnhanceRole);

        // The five rows follow ReviewEnhanceData's ability order without the level or star row:
        // damage, HP, main attack, physical defence, magic defence.
        OnSetting_TxtAbility(eMain.Group_Ability1,m_reviewEnhanceData.EnhanceAbility_Dmg);
        OnSetting_TxtAbility(eMain.Group_Ability2, m_reviewEnhanceData.EnhanceAbility_Hp);
        OnSetting_TxtAbility(eMain.Group_Ability3, m_reviewEnhanceData.EnhanceAbility_MajorAttribute);
        OnSetting_TxtAbility(eMain.Group_Ability4, m_reviewEnhanceData.EnhanceAbility_PDef);
        OnSetting_TxtAbility(eMain.Group_Ability5, m_reviewEnhanceData.EnhanceAbility_MDef);
    }
}
