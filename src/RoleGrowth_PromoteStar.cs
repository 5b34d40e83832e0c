/*
 * Shows the star-promotion panel for one role. OnSettingLayout stores the role and its shard data,
 * clones the role and raises the clone's star by one, then fills the current and next star texts,
 * six ability rows, the shard icon and the coin cost. The promote button only forwards to an
 * Action the owner supplies, and the shard icon opens the material source screen. When that screen
 * closes, OnUpdateUI refreshes the promote overlay and the shard count from m_reviewRole, so
 * OnSettingLayout must have run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RoleGrowth_PromoteStar : MainUIBase
{
    /// <summary>
    /// Each member names one child of the StarUP group: six ability rows and three material icon
    /// slots, of which Start shows only the first.
    /// </summary>
    private enum eMain
    {
        Click_Close,
        Click_PromoteStar,
        Group_Ability1,
        Group_Ability2,
        Group_Ability3,
        Group_Ability4,
        Group_Ability5,
        Group_Ability6,
        Group_Icon1, 
        Group_Icon2,
        Group_Icon3,
        UI_OffState_PromoteStar,        
        UI_Tip_MaxRoleStar,
        Txt_Tip_MaxStar,
        Txt_CurrentStar,
        Txt_NextStar,
        Txt_Btn_PromoteStar,
        Txt_PromoteCostCoin,
        Txt_Title_PromoteMaterial,
    }

    /// <summary>
    /// Indexed by eMain; the names in Awake must follow the enum order.
    /// </summary>
    private GameObject[] m_layout_Main;

    /// <summary>
    /// The owner's promotion handler; OnClick_PromoteStar only plays a sound and invokes it.
    /// </summary>
    private Action m_onClickPromoteStarEvent;
    private ItemIcon m_PromoteItemIcon;
    /// <summary>
    /// Source of the owned and required shard counts, the shard item ID passed to the material
    /// screen, and the IsCanPromote check.
    /// </summary>
    private RoleMainWithShred m_reviewRole;
    /// <summary>
    /// Rebuilt on every OnSettingLayout call, pairing the current role with the next-star copy.
    /// </summary>
    private ReviewEnhanceData m_enhanceData;
    /// <summary>
    /// Ignores its arguments and only activates the StarUP group that the panel lives in.
    /// </summary>
    public override void OnCreateUISend(params object[] iObjects)
    {
        base.GetGO("StarUP").SetActive(true);
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        // After the material source screen closes, the owned shard count may have changed, so the
        // promote state and the count are refreshed.
        if(iDestroyUIClassType == typeof(Global_MainUI_GetMaterial))
        {
            OnUpdateClickState_Promote();
            OnUpdateRoleShredAmount();
        }
        // Forwarded to RoleGrowth_UIView for every closed screen type, not only the material
        // screen.
        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<RoleGrowth_UIView>(new object[] {
            RoleGrowth_UIView.eCharacterUIMessage.OnUpdateUI,
            iDestroyUIClassType
        });
    }

    /// <summary>
    /// Escape goes through OnUIDismiss before closing, while the close button (OnClick_Close)
    /// closes at once.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        OnUIDismiss(OnCloseThisUI);
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }
    /// <summary>
    /// Destroys the GameObject directly instead of going through DesrtoyUIView_MySelf.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }
    public void OnCloseThisUI()
    {
        DesrtoyUIView_MySelf();
    }
    private GameObject Layout(RoleGrowth_PromoteStar.eMain ieMain)
    {
        return this.m_layout_Main[(int)ieMain];
    }
    private RoleMainModule RoleModule
    {
        get { return Singleton<RoleMainModule>.Ins; }
    }
    private LoadingViewModule LoadingModule
    {
        get { return Singleton<LoadingViewModule>.Ins; }
    }
    private void OnLoading()
    {
        // Avoids starting a second loading overlay when one is already showing.
        if (!LoadingModule.isLoading)
            LoadingModule.Loading(true);
    }
    /// <summary>
    /// Turns the overlay off unconditionally, even if OnLoading did not start it.
    /// </summary>
    private void OffLoading()
    {
        LoadingModule.Loading(false);
    }
    private void Awake()
    {
        // The order of these names must match eMain, because Layout indexes this array by the enum
        // value.
        this.m_layout_Main = GetGOs(base.GetGO("StarUP").transform, new string[]
        {
            "close_btn", "PromoteStar_Btn", "Ablilty_01", "Ablilty_02", "Ablilty_03", "Ablilty_04", "Ablilty_05", "Ablilty_06",
            "Transfer_Icon01", "Transfer_Icon02", "Transfer_Icon03", "Off_PromoteStar_Btn","Tip_MaxStar","Text_Tip_MaxStar",
            "Text_CurrentHeroStep","Text_NextHeroStep","Text_PromoteStar_Btn", "Text_Number", "info_Text"
        });

        // Only the first icon slot gets an item icon cache, because the other two are hidden in
        // Start.
        Layout(eMain.Group_Icon1).AddComponent<CacheItemIcon_SubUI>();
        // Both buttons start with input ID "-1"; the next line then overwrites the promote
        // button's ID with "01_33".
        SetClickComponent(eMain.Click_Close, OnClick_Close, "-1");
        SetClickComponent(eMain.Click_PromoteStar, OnClick_PromoteStar, "-1");
        Layout(eMain.Click_PromoteStar).GetComponent<BtnClickEvent>().InputID = "01_33";
    }
    private void Start()
    {
        Layout(eMain.Group_Icon1).SetActive(true);
        Layout(eMain.Group_Icon2).SetActive(false);
        Layout(eMain.Group_Icon3).SetActive(false);
        Layout(eMain.UI_Tip_MaxRoleStar).SetActive(false);

        Layout(eMain.Txt_Title_PromoteMaterial).SetText(eGameText.UIPhrase.CharacterGrowth.promote_need_item);
        Layout(eMain.Txt_Btn_PromoteStar).SetText(eGameText.UIPhrase.CharacterGrowth.rank_up);
        Layout(eMain.Txt_Tip_MaxStar).SetText(eGameText.UIPhrase.CharacterGrowth.reach_max_star);
        

        // On the notched-screen layout the group's top offset is set to 0, so its top edge meets
        // the parent's.
        if (TeldatiaDefineStatic.IsiPhoneXMode)
        {
            RectTransform _rect = base.GetGO("StarUP").transform as RectTransform;
            _rect.offsetMax = new Vector2(_rect.offsetMax.x, 0);
        }

        UIInitEnd();
    }

    private void SetTextBy(eMain ieMain, object ieStr)
    {
        Layout(ieMain).SetText(ieStr);
    }

    /// <summary>
    /// Each ability row has three text columns: the name, the current value and the value after
    /// promotion.
    /// </summary>
    private void OnSetting_TxtAbility(eMain ieMain, ReviewEnhanceData.Ability_Enhance iAbility)
    {
        Transform _t = Layout(ieMain).transform;
        base.GetGO(_t, "NameColume").SetText(iAbility.Name);   
        base.GetGO(_t, "ValueColume1").SetText(iAbility.Current);
        base.GetGO(_t, "ValueColume2").SetText(iAbility.Enhance);
    }

    /// <summary>
    /// Used for both the real role and its next-star copy, so the two texts differ by one star
    /// unless the role is at max star.
    /// </summary>
    private void OnSetting_TxtStar(eMain ieMain_TxtGO, RoleMain iRole)
    {
        Layout(ieMain_TxtGO).SetText(eGameText.UIPhrase.CharacterGrowth.format_star, iRole.StarLv);
    }

    private void SetClickComponent(eMain ieMain_ClickGO, Action iClickAction, string iInputId= "-1")
    {
        GetClickBtn_AndSetInputId(ieMain_ClickGO, iInputId).OnBtnClickCall = iClickAction;
    }
    /// <summary>
    /// GetorAddComponent reuses an existing BtnClickEvent, so repeated calls do not stack click
    /// components.
    /// </summary>
    private BtnClickEvent GetClickBtn_AndSetInputId(eMain ieMain_ClickGO, string iInputId = "-1")
    {
        BtnClickEvent _btnClick = Layout(ieMain_ClickGO).GetorAddComponent<BtnClickEvent>();
        // Writes only when the value differs.
        if( ! _btnClick.InputID.Equals(iInputId))
        {
            _btnClick.InputID = iInputId;
        }
        return _btnClick;
    }

    private void OnClick_Close()
    {
        PlaySE("02_ClickBack");
        OnCloseThisUI();
    }

    private void OnClick_PromoteStar()
    {
        PlaySE("04_ClickToUse1");
        // Promotion itself is handled by the owner through SetOnClickPromoteStarEvent; this throws
        // if that was never set.
        this.m_onClickPromoteStarEvent();
    }
    /// <summary>
    /// Opens the material source screen on the UI stack with the shard item ID, and keeps the
    /// loading overlay up until its creation callback runs; closing that screen later triggers
    /// OnUpdateUI with its type.
    /// </summary>
    private void OnClick_ShredItemIcon()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        OnLoading();
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_GetMaterial>("Global_GetMaterial", (iGetMaterial) =>
        {
            OffLoading();
        }, new object[] {
            m_reviewRole.GetID_PromoteItem()
        });
    }
    /// <summary>
    /// Shows owned against required shards on the icon captured in OnSettingLayout.
    /// </summary>
    private void OnUpdateRoleShredAmount()
    {
        m_PromoteItemIcon.SetNum_need(m_reviewRole.GetAmount_PromoteItem(), m_reviewRole.GetAmount_ReqPromoteItem());
    }
    /// <summary>
    /// The overlay is shown whenever the role cannot promote, covering the promote button.
    /// </summary>
    private void OnUpdateClickState_Promote()
    {
        Layout(eMain.UI_OffState_PromoteStar).SetActive(!m_reviewRole.IsCanPromote());
    }

    private bool IsNotMax_PromoteRoleStar()
    {
        // A required amount of zero is treated as already at the top star.
        return m_reviewRole.GetAmount_ReqPromoteItem() > 0;
    }

    public void SetOnClickPromoteStarEvent(Action iOnClickPromoteStarEvent)
    {
        m_onClickPromoteStarEvent = iOnClickPromoteStarEvent;
    }

    public void OnSettingLayout(RoleMainWithShred iReviewRole)
    {
        m_reviewRole = iReviewRole;
        RoleMain _nowReviewRole = iReviewRole.GetRole();
        // A copy is made so raising its star level for the preview leaves the real role untouched.
        RoleMain _nextRoleStarData = _nowReviewRole.Clone();


        // The shard icon and the max-star tip are mutually exclusive. Example: a required amount
        // of 0 hides the icon, shows the tip and sets the cost to the dash text.
        Layout(eMain.Group_Icon1).SetActive(IsNotMax_PromoteRoleStar());
        Layout(eMain.UI_Tip_MaxRoleStar).SetActive(!IsNotMax_PromoteRoleStar());

        // The next star is computed only when promotion is still possible; at max star both
        // columns show the same role.
        if(Layout(eMain.Group_Icon1).activeSelf)
        {
            _nextRoleStarData.StarLv++;
            Layout(eMain.Group_Icon1).GetComponent<CacheItemIcon_SubUI>().SetItem(m_reviewRole.GetItem_Promote(), delegate (ItemIcon iItemIcon)
            {
                m_PromoteItemIcon = iItemIcon;
                BtnClickEvent _BtnClickEvent = iItemIcon.GetComponent<BtnClickEvent>();
                // The icon can be reused across calls, so the handler is added only once.
                if (_BtnClickEvent == null)
                {
                    _BtnClickEvent = iItemIcon.gameObject.AddComponent<BtnClickEvent>();
                    _BtnClickEvent.OnBtnClickCall = this.OnClick_ShredItemIcon;
                }
                // m_PromoteItemIcon is set only inside this callback, so the amount refresh in
                // OnUpdateUI needs this to have run first.
                OnUpdateRoleShredAmount();
            });
            // Coin cost is shown as a plain number with no text format.
            Layout(eMain.Txt_PromoteCostCoin).SetText(iReviewRole.GetPromoteCostCoin().ToString());
        }
        else
        {
            Layout(eMain.Txt_PromoteCostCoin).SetText(eGameText.UIPhrase.Global.dashdash);
        }

        // Built after the clone's star was raised, so the enhance side reads from the next-star
        // copy.
        m_enhanceData = new ReviewEnhanceData(_nowReviewRole);
        m_enhanceData.SetEnhanceRole(_nextRoleStarData);

        OnSetting_TxtStar(eMain.Txt_CurrentStar, _nowReviewRole);
        OnSetting_TxtStar(eMain.Txt_NextStar, _nextRoleStarData);
        OnSetting_TxtAbility(eMain.Group_Ability1, m_enhanceData.EnhanceAbility_Dmg);
        OnSetting_TxtAbility(eMain.Group_Ability2, m_enhanceData.EnhanceAbility_Hp);
        OnSetting_TxtAbility(eMain.Group_Ability3, m_enhanceData.EnhanceAbility_MajorAttribute);
        OnSetting_TxtAbility(eMain.Group_Ability4, m_enhanceData.EnhanceAbility_PDef);
        OnSetting_TxtAbility(eMain.Group_Ability5, m_enhanceData.EnhanceAbility_MDef);
        OnSetting_TxtAbility(eMain.Group_Ability6, m_enhanceData.EnhanceAbility_Star);
        // Runs last, after m_reviewRole is set, so the overlay reflects the role just shown.
        OnUpdateClickState_Promote();
    }
}
