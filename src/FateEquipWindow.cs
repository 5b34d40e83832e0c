/**********************************************
 * class FateEquipWindow
 * 
 *  功能：氣運裝備展示
 *********************************************/
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FateEquipWindow : SubUIBase
{
    //=========================================================================
    // member definition area
    //=========================================================================
    private GameObject[] m_layout_FateEquipWindow;
    /// <summary>
    /// Counts icons whose load callback has not yet run. Each OnUpdateElmt_FateEquip call adds one
    /// and each callback takes one away, so the loading overlay closes when the last icon finishes.
    /// </summary>
    private int m_counter = 0;
    private RoleDestiny m_role_Destiny;
    private FateEquipState m_fateEqState;
    private GameObject m_fateEqUIView;
    /// <summary>
    /// Built once, together with the prefab. It places copies of the Elmt_Eq template under
    /// Root_HorizontalLayout and calls OnUpdateElmt_FateEquip with each element and its Equip.
    /// </summary>
    private LayoutElmtCtrler<Equip> m_equipElmCtrler;
    private System.Action m_closeAction;
    //=========================================================================
    // static event area
    //=========================================================================
    /**********************************************
     * private
     *********************************************/
    private enum eFateEq
    {
        /// <summary>
        /// Layout indexes m_layout_FateEquipWindow by these values, so their order must match the
        /// name array passed to GetGOs in OpenWindow. For example, Click_Black is index 2, which is
        /// "Close_Btn".
        /// </summary>
        TxtTitle, TxtDescribe, Click_Black, Elmt_Eq,
        Root_HorizontalLayout
    }
    //=========================================================================
    // member function area
    //=========================================================================
    /**********************************************
     * private
     *********************************************/
    #region private logic function

    private GameObject Layout(eFateEq ieFateEq)
    {
        return m_layout_FateEquipWindow[(int)ieFateEq];
    }
    private void CloseLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false);
    }
    private void OnClick_Black()
    {
        // The caller's close action runs before the window hides itself, and only if one was
        // registered.
        if (m_closeAction != null) m_closeAction.Invoke();
        OffActive();
    }
    /// <summary>
    /// Sets up one equipment element. Once its icon has loaded, a label is chosen only if the role
    /// is owned and some equipment in the same group is owned. If the group is already on the
    /// master role, "on equip" is shown. Otherwise, if some group item is worn by no one, "can
    /// equip" is shown. In every other case both labels stay hidden.
    /// </summary>
    private void OnUpdateElmt_FateEquip(GameObject iElmtGo, Equip iEquip)
    {
        m_counter++;

        iElmtGo.SetActive(true);
        FateEquipIcon _equipIcon = iElmtGo.GetComponent<FateEquipIcon>();
        _equipIcon.SetFateEquip(iEquip, () => {
            List<Equip> list_Equip_TheSameGroup;
            if (m_fateEqState.IsOwnedRole() && m_fateEqState.IsOwnedFateEquip(iEquip, out list_Equip_TheSameGroup))
            {
                bool isCanEquip;
                if (m_fateEqState.IsEquippedbyMasterRole(list_Equip_TheSameGroup, out isCanEquip))
                {
                    _equipIcon.OnEquipState();
                }
                else if (isCanEquip)
                {
                    _equipIcon.OnCanEquipState();
                }
            }
            // Loading 資訊關閉時機判斷
            if(--m_counter == 0) CloseLoading();
        });
    }
    /// <summary>
    /// Depends on the layout array and element controller, so it may only run after the prefab has
    /// been created. The role destiny's name fills the description text.
    /// </summary>
    private void OnSettingFateEqWindow()
    {
        // 標題
        Layout(eFateEq.TxtTitle).SetText((eGameText.UIPhrase.CharacterGrowth.review_fate_eq));
        // 提示
        Layout(eFateEq.TxtDescribe).SetText((eGameText.UIPhrase.CharacterGrowth.wear_eq_to_link
            ), m_role_Destiny.Name);
        // 裝備
        m_equipElmCtrler.SetDateToElement(m_role_Destiny.GetList_DestinyEquip());
    }
    #endregion
    /**********************************************
    * public
    *********************************************/
    #region public logic function

    public void OpenWindow(RoleDestiny iDestiny)
    {
        m_role_Destiny = iDestiny;
        // A fresh state is made on each open, so whether the role is owned is checked again for
        // the new destiny.
        m_fateEqState = new FateEquipState(m_role_Destiny);

        gameObject.SetActive(true);
        // The overlay shown here is closed by the last icon callback in OnUpdateElmt_FateEquip.
        Singleton<LoadingViewModule>.Ins.Loading(true);
        // The prefab is created only on the first open. Later opens reuse the cached layout and
        // only refill the data.
        if (!m_fateEqUIView)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
            "Role1_Equip_window", (GameObject iFateEqUIView) => {
                iFateEqUIView.AddChild(gameObject);
                m_fateEqUIView = iFateEqUIView;
                // The order of these names must match eFateEq.
                m_layout_FateEquipWindow = GetGOs(new string[]{ "Text_Title","Text_Describe","Close_Btn", "equip_content_copy","content" });
                // Puts the component on the template used for each element, so that
                // OnUpdateElmt_FateEquip can fetch FateEquipIcon from it.
                Layout(eFateEq.Elmt_Eq).AddComponent<FateEquipIcon>();
                m_equipElmCtrler = new LayoutElmtCtrler<Equip>(Layout(eFateEq.Root_HorizontalLayout), Layout(eFateEq.Elmt_Eq) , OnUpdateElmt_FateEquip);
                Layout(eFateEq.Click_Black).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Black;
                // Filling waits for this callback because the layout does not exist until the
                // prefab is created.
                OnSettingFateEqWindow();
            });
        }
        else
        {
            OnSettingFateEqWindow();
        }
    }
    /// <summary>
    /// The window is only hidden, not destroyed, so the next OpenWindow reuses the created prefab.
    /// </summary>
    public void OffActive()
    {
        gameObject.SetActive(false);
    }
    public void SetCloseUIViewAction(System.Action iCloseAction)
    {
        m_closeAction = iCloseAction;
    }
    #endregion
    
    public class FateEquipIcon : SubUIBase 
    {
        private GameObject[] m_layout_MainGOs;
        private enum eMain
        {
            Root_EqIcon,
            TxtEqName,
            TxtOnEquip,
            TxtCanEquip
        }
        private GameObject Layout(eMain ieFateEq)
        {
            return m_layout_MainGOs[(int)ieFateEq];
        }
        private void Awake()
        {
            // The order of these names must match eMain, which Layout uses as the index.
            m_layout_MainGOs = GetGOs(new string[] { "Equip_root", "Text_EqName", "Text_OnEquip", "Text_CanEquip"});
            Layout(eMain.Root_EqIcon).AddComponent<CacheEquipIcon_SubUI>();
        }
        private void CloseState()
        {
            Layout(eMain.TxtCanEquip).SetActive(false);
            Layout(eMain.TxtOnEquip).SetActive(false);
        }
        /// <summary>
        /// The name is set right away, but the icon loads through CacheEquipIcon_SubUI. When it is
        /// ready, only the picture is shown, both state labels are cleared, and then the caller's
        /// action runs. Any label the caller turns on is therefore applied after this reset.
        /// </summary>
        public void SetFateEquip(Equip iFateEq ,System.Action iFateEqCreateOverAction)
        {
            Layout(eMain.TxtEqName).SetText(iFateEq.Name_byQuality);
            Layout(eMain.Root_EqIcon).GetComponent<CacheEquipIcon_SubUI>().
                SetEquip(iFateEq, (EquipIcon iEqIcon) =>
            { 
                iEqIcon.Set_OnlyIconPic();
                // Clearing the labels first keeps a label from an earlier equipment off this
                // element.
                CloseState();
                iFateEqCreateOverAction.Invoke();
            });
        }
        public void OnEquipState()
        {
            Layout(eMain.TxtOnEquip).SetActive(true);
        }
        public void OnCanEquipState()
        {
            Layout(eMain.TxtCanEquip).SetActive(true);
        }
    }
}
/// <summary>
/// Answers ownership and equip questions about a role destiny's fate equipment. Whether the master
/// role is owned is looked up once, at construction.
/// </summary>
public class FateEquipState
{
    RoleDestiny m_roleDestiny;
    bool m_isOwnedRole;
    public FateEquipState(RoleDestiny iRoleDestiny)
    {
        m_roleDestiny = iRoleDestiny;
        m_isOwnedRole = Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(GetMasterRole().RoleInfoID);
    }
    private RoleMain GetMasterRole()
    {
        return m_roleDestiny.GetRole_Master();
    }
    private EquipModule EqModule{get{return Singleton<EquipModule>.Ins;}}
    public bool IsFateActively()
    {
        return m_roleDestiny.IsActive();
    }
    public bool IsOwnedRole()
    {
        return m_isOwnedRole;
    }
    /// <summary> 判斷擁有氣運裝備，同時產出同組氣運裝備 </summary>
    public bool IsOwnedFateEquip(Equip iEquip, out List<Equip> iOut_list_Equip_TheSameGroup)
    {
        return EqModule.IsOwnEq_OneOfEquipGroup(iEquip, out iOut_list_Equip_TheSameGroup);
    }
    /// <summary> 判斷擁有氣運裝備，同時產出同組氣運裝備 </summary>
    public bool IsOwnedFateEquip(out List<Equip> iOut_list_Equip_TheSameGroup)
    {
        return EqModule.IsOwnEq_OneOfEquipGroup(m_roleDestiny, out iOut_list_Equip_TheSameGroup);
    }
    /// <summary> 是否已裝備主角 </summary>
    public bool IsEquippedbyMasterRole(List<Equip> ilzt_Equip_TheSameGroup, out bool iOut_IsCanEquip)
    {
        RoleMain _masterRole = GetMasterRole();
        // With an empty group, the method returns false and the flag stays false.
        iOut_IsCanEquip = false;
        // 確認同組裝備是否裝備在主角上
        foreach (Equip _eq in ilzt_Equip_TheSameGroup)
        {
            if(_eq.IsEquippedBy(_masterRole))
            {
                return true;
            }
            else if (!_eq.IsEquipped)
            {
                iOut_IsCanEquip = true;
                continue;
            }
        }
        return false;
    }

    
}
