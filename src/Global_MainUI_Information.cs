/*
 * Shows a read-only profile panel for another player in one of two layouts, picked by the player's
 * eCreateType. Awake hides every view group. When the opener passes a PlayerTotalInfo,
 * SetBaseInfomation stores it and switches on the matching group. It then wraps that group's named
 * children in a Layout and fills the texts, VIP badge, player icon and team icons from the player
 * data. Get, Child_MainInfo and the click-object properties all read m_layout, so they work only
 * after that call. The close button and the Esc key leave through the same destroy path.
 */
using System;
using UnityEngine;

public class Global_MainUI_Information : MainUIBase
{
    private Layout m_layout;
    private PlayerTotalInfo m_reviewPlayer = null;

    #region 覆寫
    public override void OnCreateUISend(params object[] iObject)
    {
        // Only a PlayerTotalInfo in the first argument starts the fill; any other payload leaves
        // the panel with every group still hidden by Awake.
        if (iObject != null)
        {
            if (iObject[0] is PlayerTotalInfo)
            {
                SetBaseInfomation(iObject[0] as PlayerTotalInfo);
            }
        }
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject) {}

    public override void OnEscKeyCalled()
    {
        DesrtoyUIView_MySelf();
    }

    public override void OnUIMessage(params object[] iObject) {}
    #endregion


    #region Life
    public override void OnDirectlyCloseThisUI() {
        UnityEngine.Object.Destroy(gameObject);
    }

    GameObject Get(Layout.eMain ieMain) {
        return m_layout.Get(ieMain);
    }
    void Awake()
    {
        GetGO("Fight").SetActive(false);
        GetGO("Information").SetActive(false);
        GetGO("Information_forAlliance").SetActive(false);
    }
    void Start()
    {
        UIInitEnd();
    }
    #endregion


    #region 按鈕事件
    /// <summary>
    /// Plays the back sound, then closes through the Esc path so both exits behave the same.
    /// </summary>
    void OnClick_Return()   { PlaySE("02_ClickBack"); OnEscKeyCalled(); }

    /// <summary>
    /// Left and right are Btn_Promotion and Btn_out in the alliance layout, and Btn_Left and
    /// Btn_Right in the friend one; the opener can attach handlers and texts to them once the info
    /// is set.
    /// </summary>
    public ClickObj ClickObj_Left { get { return m_layout.clickObj_Left; } }
    public ClickObj ClickObj_Right { get { return m_layout.clickObj_Right; } }
    #endregion


    #region 函數
    /// <summary>
    /// Layout indexes the returned array by eMain, so the child names must be listed in the enum's
    /// order.
    /// </summary>
    Layout Create_Layout(string iGroup_View, string[] iAry_ViewChild)
    {
        return new Layout(GetGOs(GetGO(iGroup_View).transform, iAry_ViewChild));
    }
    GameObject Child_MainInfo(string iUIObjName) {
        return GetGO(Get(Layout.eMain.UI_MainInfo).transform, iUIObjName);
    }

    void SetBaseInfomation(PlayerTotalInfo iPlayInfo)
    {
        m_reviewPlayer = iPlayInfo;
        /// (1.) 依照 [Alliance OR Friend] 區別類型來抓取對應的Layout...
        if (IsAlliancePlayerInfo())
        {
            GetGO("Information_forAlliance").SetActive(true);

            // Order matches eMain: Player_Information is UI_MainInfo, heroSelect_IconALL is
            // UI_TeamMember, Btn_Promotion and Btn_out are the left and right buttons, then come
            // the close button, the title and the divider.
            m_layout = Create_Layout("Information_forAlliance", new string[] { "Player_Information", "heroSelect_IconALL", "Btn_Promotion", "Btn_out", "Close_Btn", "Title_Information_Text", "Decoration_Divider02" });

            SetDetailInfo_Alliance();

            Child_MainInfo("Image_Title_VIP").SetActive(RPS_ProjectSettings.Get_VipState);
            Child_MainInfo("Image_VipDigits_root").SetActive(RPS_ProjectSettings.Get_VipState);
        }
        else if (IsFriendPlayerInfo()) {
            GetGO("Information").SetActive(true);

            m_layout = Create_Layout("Information", new string[] { "Friends_Information", "heroSelect_IconALL", "Btn_Left", "Btn_Right", "Close_Btn", "Title_Information_Text", "Decoration_Divider02" });
            
            // The friend layout hides its guild name and rank rows; the alliance filler decides
            // about its own position and contribution rows.
            Child_MainInfo("Text_GuildName_title").SetActive(false);
            Child_MainInfo("Text_GuildName").SetActive(false);
            Child_MainInfo("Text_GuildRank_title").SetActive(false);
            Child_MainInfo("Text_GuildRank").SetActive(false);

            SetDetailInfo_Friend();
        }

        /// (2.) 設定玩家Icon
        Singleton<GlobalIconModule>.Ins.GetPlayerIcon(iPlayInfo.IconClz, iPlayInfo.ePlayerType, (iIconClz, iPlayerIcon) => {
            // Places the player icon returned by the icon module under Icon_Player_root of the
            // main info block.
            Utility.AddChild_OnlyMe(iPlayerIcon.gameObject, GetObj_IconRoot());
        });

        /// (3.) 設定隊伍Icons
        SetTeamMemberIcon();

        /// (4.) 設定OnClick事件...
        m_layout.SetCloseEvent(OnClick_Return);

        // Both layouts follow the project-wide VIP switch; when it is off, the Gift_Hv badge
        // created inside Image_VipDigits_root is hidden along with its parent.
        Child_MainInfo("Image_Title_VIP").SetActive(RPS_ProjectSettings.Get_VipState);
        Child_MainInfo("Image_VipDigits_root").SetActive(RPS_ProjectSettings.Get_VipState);
    }

    GameObject GetObj_IconRoot()
    {
        return GetGO(Get(Layout.eMain.UI_MainInfo).transform, "Icon_Player_root");
    }

    /// <summary>
    /// (1.)目前只有分別Alliance / Friend 2個介面...
    /// </summary>
    bool IsAlliancePlayerInfo()
    {
        return (m_reviewPlayer.eCreateType == PlayerBaseInfo.eLayoutType.Alliance);
    }

    bool IsFriendPlayerInfo()
    {
        return (m_reviewPlayer.eCreateType == PlayerBaseInfo.eLayoutType.Friend);
    }

    void SetTeamMemberIcon()
    {
        var tContentRoot = Get(Layout.eMain.UI_TeamMember).transform;
        var t_info = m_reviewPlayer.GetTeam_RoleMainData;
        var t_count = t_info.Length;
        // Slots are matched to roles by sibling index: with five slots and three roles, slots 0 to
        // 2 get roles 0 to 2, and slots 3 and 4 keep whatever they showed before.
        foreach (Transform item in tContentRoot)
        {
            int tTagIdx = item.GetSiblingIndex();
            if (tTagIdx < t_count)
            {
                // A CacheRoleIcon_SubUI already on the slot is reused rather than added a second
                // time.
                item.gameObject.GetorAddComponent<CacheRoleIcon_SubUI>().SetRole(t_info[tTagIdx], (iRoleIcon) => {
                    iRoleIcon.SetIconType_Role(false);
                });
            }
        }
    }

    void SetDetailInfo_Friend()
    {
        Get(Layout.eMain.UI_MainInfo).SetActive(true);

        Get(Layout.eMain.Txt_Title).SetText(eGameText.UIPhrase.Global.player_info);
        GetGO(Get(Layout.eMain.Decoration_Divider02).transform, "Text").SetText(eGameText.UIPhrase.Global.first_team);

        Child_MainInfo("Text_PlayerName").SetText(m_reviewPlayer.Player_Name);
        Child_MainInfo("Text_TeamLv_Title").SetText(eGameText.UIPhrase.Global.player_lv);
        Child_MainInfo("Text_TeamLv").SetText(m_reviewPlayer.Player_LV.ToString());
        Child_MainInfo("Text_TeamAbility_Title").SetText(eGameText.UIPhrase.Global.first_team_fight_power);
        Child_MainInfo("Text_TeamAbility").SetText(m_reviewPlayer.Player_FightingForce.ToString());

        // The badge prefab is chosen by VIP level, e.g. Player_HV 3 loads Gift_Hv3 under
        // Image_VipDigits_root; the load callback does nothing more.
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("Gift_Hv" + m_reviewPlayer.Player_HV, (iLoadPrefab) => { }, null, Child_MainInfo("Image_VipDigits_root"));
    }

    void SetDetailInfo_Alliance()
    {
        Get(Layout.eMain.UI_MainInfo).SetActive(true);

        Get(Layout.eMain.Txt_Title).SetText(eGameText.UIPhrase.Global.player_info);
        GetGO(Get(Layout.eMain.Decoration_Divider02).transform, "Text").SetText(eGameText.UIPhrase.Global.first_team);

        Child_MainInfo("Text_PlayerName").SetText(m_reviewPlayer.Player_Name);
        Child_MainInfo("Text_TeamLv_Title").SetText(eGameText.UIPhrase.Global.player_lv);
        Child_MainInfo("Text_TeamLv").SetText(m_reviewPlayer.Player_LV.ToString());
        // Unlike the friend view, the same fighting-force number is labelled with fighting_power
        // rather than first_team_fight_power.
        Child_MainInfo("Text_TeamAbility_Title").SetText(eGameText.UIPhrase.Global.fighting_power);
        Child_MainInfo("Text_TeamAbility").SetText(m_reviewPlayer.Player_FightingForce.ToString());
        
        // A null or empty alliance name hides the position and contribution rows and leaves their
        // texts unfilled.
        bool bool_IsAlliance = !string.IsNullOrEmpty(m_reviewPlayer.AlliacneName);
        Child_MainInfo("position").SetActive(bool_IsAlliance);
        Child_MainInfo("contribution").SetActive(bool_IsAlliance);
        if (bool_IsAlliance)
        {
            Child_MainInfo("Text_position_Title").SetText(eGameText.UIPhrase.AllianceUI.vocation);
            Child_MainInfo("Text_position").SetText(m_reviewPlayer.Vocation);
            Child_MainInfo("Text_contribution_Title").SetText(eGameText.UIPhrase.AllianceUI.aggregate_contribution);
            Child_MainInfo("Text_contribution").SetText(m_reviewPlayer.DonateValue.ToString());
        }

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("Gift_Hv" + m_reviewPlayer.Player_HV, (iLoadPrefab) => { }, null, Child_MainInfo("Image_VipDigits_root"));
    }
    #endregion


    #region 內部物件
    /// <summary>
    /// Holds the active group's seven key objects in eMain order and builds click wrappers for the
    /// left and right buttons when constructed.
    /// </summary>
    class Layout
    {
        public enum eMain
        {
            UI_MainInfo,
            UI_TeamMember,

            Click_LeftBtn,
            Click_RightBtn,
            Click_Close,
            Txt_Title,
            Decoration_Divider02
        }

        GameObject[] m_layout_MainGOs;

        ClickObj m_clickObj_Left;
        ClickObj m_clickObj_Right;

        public Layout(GameObject[] iAry_rootGameObjs)
        {
            // The array is stored first because the wrappers below read it through Get.
            m_layout_MainGOs = iAry_rootGameObjs;
     
            m_clickObj_Left = new ClickObj(Get(Layout.eMain.Click_LeftBtn));
            m_clickObj_Right = new ClickObj(Get(Layout.eMain.Click_RightBtn));
        }

        public GameObject Get(eMain ieMain) { return m_layout_MainGOs[(int)ieMain]; }

        public ClickObj clickObj_Left { get { return m_clickObj_Left; } }
        public ClickObj clickObj_Right { get { return m_clickObj_Right; } }

        public void SetCloseEvent(Action iOnClick)
        {
            // Assigning replaces any handler already on the close button.
            Get(Layout.eMain.Click_Close).GetorAddComponent<BtnClickEvent>().OnBtnClickCall = iOnClick;
        }
    }

    #region 玩家資訊
    public class PlayerBaseInfo
    {
        public enum eLayoutType
        {
            Alliance,
            Friend
        }
        public eLayoutType eCreateType;
        public PlayerIcon.ePlayerIconType ePlayerType;
        public com.teldatia.game.protobuf.IconClass IconClz;
        public int Player_LV;
        public string Player_Name;
        public int Player_FightingForce;
        /// <summary>
        /// vip等級
        /// </summary>
        public int Player_HV;
    }

    public class PlayerTotalInfo : PlayerBaseInfo
    {
        public string AlliacneName;
        public string Vocation;
        public int DonateValue;

        public RoleMain[] GetTeam_RoleMainData;

        /// <summary>
        /// Copies only the base fields; AlliacneName, Vocation, DonateValue and
        /// GetTeam_RoleMainData keep their defaults until set, and SetTeamMemberIcon reads the team
        /// array.
        /// </summary>
        public PlayerTotalInfo(PlayerBaseInfo iPlayerBaseInfo)
        {
            eCreateType = iPlayerBaseInfo.eCreateType;
            ePlayerType = iPlayerBaseInfo.ePlayerType;
            IconClz = iPlayerBaseInfo.IconClz;
            Player_LV = iPlayerBaseInfo.Player_LV;
            Player_Name = iPlayerBaseInfo.Player_Name;
            Player_FightingForce = iPlayerBaseInfo.Player_FightingForce;
            Player_HV = iPlayerBaseInfo.Player_HV;
        }
    }
    #endregion

    /// <summary>
    /// Wraps one button object; every call fetches or adds its BtnClickEvent, so no setup step is
    /// needed, and SetBtnClick replaces the handler instead of adding one.
    /// </summary>
    public class ClickObj : SubUIBase
    {
        GameObject m_ClickObj;
        public ClickObj(GameObject iClickObj) { m_ClickObj = iClickObj; }

        BtnClickEvent ClickDelegate
        {
            get
            {
                return m_ClickObj.GetorAddComponent<BtnClickEvent>();
            }
        }

        public void SetBtnClick_CallWithCustomObj<T>(T iCustomObj, Action<bool, T> iOnBtnClickCallWithCustomObj)
        {
            ClickDelegate.SetBtnClick_CallWithCustomObj(iCustomObj, iOnBtnClickCallWithCustomObj);
        }

        public void SetBtnClick(Action iOnBtnClickCallback)
        {
            ClickDelegate.OnBtnClickCall = iOnBtnClickCallback;
        }

        public void SetBtnTxt(string iTxt)
        {
            GetGO(m_ClickObj.transform, "Text").SetText(iTxt);
        }

        public void BtnState(bool iIsOpen)
        {
            m_ClickObj.SetActive(iIsOpen);
        }
    }
    #endregion
}
