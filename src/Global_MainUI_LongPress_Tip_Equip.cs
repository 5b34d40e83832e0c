/*
 * Builds and shows a long-press tooltip for either an equipment item or an equipment piece item.
 * Awake looks up the layout objects by name and attaches the icon, button and ability components.
 * It also builds a controller that fills the grid of property rows. Start sets the fixed texts and
 * calls UIInitEnd. A caller uses one of the two LongPressReview overloads, which set the review
 * fields and the piece-only widgets; both then run OnSettingEquipInfo to fill in the name,
 * description, properties, fate role, ownership, skill and element text. Tapping the empty screen
 * or the close button plays a sound and destroys the panel.
 */
using System.Collections.Generic;
using UnityEngine;


public class Global_MainUI_LongPress_Tip_Equip : MainUIBase
{
    /// <summary>
    /// Each value is an index into m_layout_Main, so the order here must match the order of the
    /// names passed to GetGOs in Awake. For example, Click_EmptyScreen is 7 and maps to the eighth
    /// name, "Click_img", and Txt_WearByElementType is 19 and maps to the last name, "Txt_Limit".
    /// </summary>
    private enum eMain
    {
        Root_EquipOrPieceIcon,
        Root_RoleIcon,
        RootIcon_EquipAttribute,
        Root_GridLayout,
        Group_PiecesInfo,
        Group_RoleIcon,
        Elmt_Ability,

        Click_EmptyScreen,
        Click_OnClose,
       
        Txt_EqName,
        Txt_PiecesType,
        Txt_Amount_OwnPieces,
        Txt_Info_Piece,
        Txt_Description,
        Txt_Title_RoleIcon,
        Txt_EquipState,
        Txt_OwnEquip,
        Txt_Tip,
        Txt_Skill,
        Txt_WearByElementType, 
    }

    private GameObject[] m_layout_Main;
    private LayoutElmtCtrler<PropertyType> m_propertyCtrler;
    /// <summary>
    /// Both LongPressReview overloads set this before calling OnSettingEquipInfo, which uses it
    /// without a null check.
    /// </summary>
    private Equip m_reviewEquip = null;
    /// <summary>
    /// Only the Item overload sets this; when it is non-null, OnSettingEquipInfo puts a piece icon
    /// in the icon root instead of an equipment icon.
    /// </summary>
    private Item m_pieceOfEquipItem = null;

    #region 覆寫方法
    public override void OnCreateUISend(params object[] iObject) { }
    public override void OnDirectlyCloseThisUI() { }
    /// <summary>
    /// Esc and both click targets (through OnClick_Back) end here and destroy this panel
    /// immediately.
    /// </summary>
    public override void OnEscKeyCalled() { DesrtoyUIView_MySelf(); }
    public override void OnUIMessage(params object[] iObject) { }
    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject) { }
    #endregion

    #region 泛用方法
    /// <summary>
    /// Reads the array filled in Awake, so calling this before Awake throws a
    /// NullReferenceException.
    /// </summary>
    private GameObject Layout(eMain ieMain) { return m_layout_Main[(int)ieMain]; }
    private EquipModule EqModule { get { return Singleton<EquipModule>.Ins; } }
    private RoleMainModule RoleModule { get { return Singleton<RoleMainModule>.Ins; } }
    #endregion

    #region UI 內部 -- Unity
    private void Awake()
    {
        m_layout_Main = GetGOs
        (
            "TargetIcon_Root",
            "HeroIcon_Root",
            "IconRoot_attackType",
            "contentCopy_GridLayout",
            "Group_FragmentInfo", 
            "Hero", 
            "ability_copy", 
            "Click_img",
            "Btn_close",
            "Equip_name",
            "Fragment",
            "Fragment_num",
            "Fragment_info",
            "Txt_Description",
            "Title_Text",
            "Txt_EquipState",
            "Txt_OwnEquip",
            "Txt_Tip",
            "Txt_Skill",
            "Txt_Limit"
        );

        // The controller gets the grid root, the Elmt_Ability template and
        // OnElementUpdate_EquipAbility as the callback for each PropertyType.
        m_propertyCtrler = new LayoutElmtCtrler<PropertyType>
                            (
                                Layout(eMain.Root_GridLayout),
                                Layout(eMain.Elmt_Ability),
                                OnElementUpdate_EquipAbility 
                            );

        // OnElementUpdate_EquipAbility finds Element_Ability with GetComponent on the element it
        // is given, so the template carries this component.
        Layout(eMain.Elmt_Ability).AddComponent<Element_Ability>(); 

        Layout(eMain.Click_EmptyScreen).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Back;
        Layout(eMain.Root_RoleIcon).AddComponent<CacheRoleIcon_SubUI>(); 
        Layout(eMain.RootIcon_EquipAttribute).AddComponent<SimpleIcon>(); 
        Layout(eMain.Click_OnClose).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Back;

        // Txt_Tip is hidden and is not turned back on anywhere in this class.
        Layout(eMain.Txt_Tip).SetActive(false);
        // Stays hidden unless OnSettingEquipInfo finds that the equipment has an element.
        Layout(eMain.Txt_WearByElementType).SetActive(false);
    }

    private void Start()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_PiecesType), eGameText.UIPhrase.TextColor.NormalArea, eGameText.UIPhrase.LongPressTip.piece);

        ExtendFunction.SetText(Layout(eMain.Txt_Title_RoleIcon), eGameText.UIPhrase.LongPressTip.fate_role);
        // If LongPressReview ran before Start and turned this text on with the equipped wording,
        // this check stops that text from being overwritten with not_hold.
        if (!Layout(eMain.Txt_EquipState).activeSelf)
            ExtendFunction.SetText(Layout(eMain.Txt_EquipState), eGameText.UIPhrase.LongPressTip.not_hold);

        // UI 初始化完成: 作最後總呼叫
        UIInitEnd(); 
    }
    #endregion

    #region UI 內部
    private void OnClick_Back() { PlaySE("02_ClickBack"); OnEscKeyCalled(); }
    #endregion

    #region Local Function 
    private void OnElementUpdate_EquipAbility(GameObject iElmtGO, PropertyType iProperty)
    {
        iElmtGO.GetComponent<Element_Ability>().OnSettingAbility(iProperty);
    }

    /// <summary>
    /// Everything here comes from m_reviewEquip, so one of the LongPressReview overloads must set
    /// it first.
    /// </summary>
    private void OnSettingEquipInfo()
    {
        #region 此處集中設置用於 UI 左側敘述用途顯示內容 (名稱、介紹、裝備部位等)
        ExtendFunction.SetText(Layout(eMain.Txt_EqName), m_reviewEquip.Name_byQuality); 
        ExtendFunction.SetText(Layout(eMain.Txt_Description), m_reviewEquip.Description); 
        // One property row is filled for each value that EqModule returns for this equipment.
        m_propertyCtrler.SetDateToElement(EqModule.GetEquipPropValues(m_reviewEquip));
        Layout(eMain.RootIcon_EquipAttribute).GetComponent<SimpleIcon>().SetIcon(m_reviewEquip.EquipDataSetting.GetAttributeIcon()); 
        #endregion 

        #region 集中處理「與裝備羈絆有關之角色」與相關「顯示用 Icon」
        // Only the first role in this list is shown.
        List<RoleMain> _FateByRole_List = EqModule.GetRoles_CanFateBy(m_reviewEquip);

        bool _isExistFateRole = (_FateByRole_List.Count > 0); // 角色是否存在羈絆關係
        RoleMain _fateRole = (_isExistFateRole) ? _FateByRole_List[0] : null;
        // If no fate role exists, this stays false without touching _fateRole, which is null in
        // that case.
        bool _isOwnRole = (_isExistFateRole) ? RoleModule.IsOwnedRolebyInfoID(_fateRole.RoleInfoID) : false;
        
        if( m_pieceOfEquipItem != null ) // 1. 碎片的裝備 Tip 面板設定
        { 
            // The icon callback marks whether a fate role exists for the piece icon; the other
            // branch does the same for the equipment icon.
            Layout(eMain.Root_EquipOrPieceIcon).AddComponent<CacheItemIcon_SubUI>()
                                        .SetItem(m_pieceOfEquipItem, (_iItemIcon) => { _iItemIcon.Set_FateStatus(_isExistFateRole); });
        }
        else // 2. 裝備 Tip 面板設定
        { 
            Layout(eMain.Root_EquipOrPieceIcon).AddComponent<CacheEquipIcon_SubUI>()
                                        .SetEquip(m_reviewEquip, (_iEquipIcon) => { _iEquipIcon.Set_FateStatus(_isExistFateRole); });
        }

        // The whole role section is hidden when the equipment has no fate role.
        Layout(eMain.Group_RoleIcon).SetActive(_isExistFateRole);
        if (_isExistFateRole) 
        {
            Layout(eMain.Root_RoleIcon).GetComponent<CacheRoleIcon_SubUI>()
                                       .SetRole(_fateRole, (_iRoleIcon) => { if (!_isOwnRole) _iRoleIcon.SetNotOwnRoleStatus(); });

            // The equipped state shows only when the player owns the role and that role wears this
            // equipment's group.
            Layout(eMain.Txt_EquipState).SetActive(_isOwnRole && _fateRole.IsWearGroupEquip(m_reviewEquip.EquipDataSetting));

            if (Layout(eMain.Txt_EquipState).activeSelf) 
            ExtendFunction.SetText(Layout(eMain.Txt_EquipState), eGameText.UIPhrase.TextColor.Light, eGameText.UIPhrase.LongPressTip.have_been_equippied);
        }
        #endregion


        #region Show 處理「此裝備 (and 碎片) 是否已獲取」
        eGameText.UIPhrase.TextColor _color = eGameText.UIPhrase.TextColor.TipWhite;
        string _txt_Show = GetGameText(eGameText.UIPhrase.LongPressTip.not_hold);

        // Either flag counts as held. For example, IsOwned false with a player amount of 2 still
        // gives the Wind colour and have_held.
        if (m_reviewEquip.IsOwned || Singleton<EquipModule>.Ins.GetPlayerEquipAmount(m_reviewEquip.equipID) > 0)
        {
            _color = eGameText.UIPhrase.TextColor.Wind;
            _txt_Show = GetGameText(eGameText.UIPhrase.LongPressTip.have_held);
        }
        ExtendFunction.SetText(Layout(eMain.Txt_OwnEquip), _color, _txt_Show);
        #endregion 

        #region 設置 裝備技能敘述
        // The skill line appears only for equipment with a passive skill.
        Layout(eMain.Txt_Skill).SetActive( m_reviewEquip.IsExistPassiveSkill() );
        if (Layout(eMain.Txt_Skill).activeSelf) ExtendFunction.SetText(Layout(eMain.Txt_Skill), m_reviewEquip.ToSkillDes() );
        #endregion

        #region 裝備屬性專屬英雄文字敘述
        // Shown only for equipment with an element; the element name is then put into a formatted
        // role text.
        Layout(eMain.Txt_WearByElementType).SetActive(m_reviewEquip.IsHaveElement);
        if (Layout(eMain.Txt_WearByElementType).activeSelf) ExtendFunction.SetText(Layout(eMain.Txt_WearByElementType), eGameText.UIPhrase.LongPressTip.formate_role_element_type, RPSUtility.Convert.ToElementStr(m_reviewEquip));
        #endregion
    }
    #endregion

    #region 功能接口
    /// <summary>
    /// [LongPressCall] 長壓呼叫: 【複數】條件呼叫 --> 以類別判斷呼叫 Funtion
    /// </summary>
    public void LongPressReview(Equip iReviewEquip) 
    { 
        // The Equip overload hides the piece count and type widgets.
        m_reviewEquip         = iReviewEquip;
        Layout(eMain.Group_PiecesInfo).SetActive(false);
        Layout(eMain.Txt_PiecesType).SetActive(false);

        OnSettingEquipInfo();
    }

    /// <summary>
    /// [LongPressCall] 長壓呼叫: 【複數】條件呼叫 --> 以類別判斷呼叫 Funtion
    /// </summary>
    public void LongPressReview(Item iPieceOfEquipItem)
    {
        m_pieceOfEquipItem    = iPieceOfEquipItem;
        // The equipment comes from the piece, so the shared setup shows the equipment linked to
        // this piece.
        m_reviewEquip         = EqModule.GetEquipByPreview(iPieceOfEquipItem);
        Layout(eMain.Group_PiecesInfo).SetActive(true);
        Layout(eMain.Txt_PiecesType).SetActive(true);
        // Owned piece count comes straight from the item's amount.
        ExtendFunction.SetText(Layout(eMain.Txt_Amount_OwnPieces), eGameText.UIPhrase.LongPressTip.own_num, m_pieceOfEquipItem.amount);
        // The composable amount comes from RPSUtility.Logic.GetAmountOnSetting for this piece.
        ExtendFunction.SetText(Layout(eMain.Txt_Info_Piece), eGameText.UIPhrase.LongPressTip.format_can_compose_amount, RPSUtility.Logic.GetAmountOnSetting(m_pieceOfEquipItem));

        OnSettingEquipInfo();
    }
    #endregion

    /// <summary>
    /// 裝備屬性類別子視窗物件
    /// </summary>
    public class Element_Ability : SubUIBase
    {
        /// <summary>
        /// The value label of this row, found under the row by name in Awake.
        /// </summary>
        private GameObject m_abilityValue;

        #region Unity
        /// <summary>
        /// Unity 遊戲開始生命週期方法
        /// </summary>
        private void Awake()
        {
            m_abilityValue = GetGO("Txt_value");
        }
        #endregion

        #region 功能
        /// <summary>
        /// 設定 能力屬性
        /// </summary>
        public void OnSettingAbility(PropertyType iProperty)
        {
            // Turns the row on in case the object it sits on is inactive.
            if (!this.gameObject.activeSelf)  this.gameObject.SetActive(true);

            ExtendFunction.SetText(this.gameObject, iProperty.Name);
            // IsPercentage picks which of two game-text formats is used to show the value.
            ExtendFunction.SetText(m_abilityValue, (iProperty.IsPercentage) ? eGameText.UIPhrase.Global._118 : eGameText.UIPhrase.Global._19, iProperty.Value);
        }
        #endregion
    }
}
