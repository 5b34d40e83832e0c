using UnityEngine;

public partial class RoleLibrary_Main : MainUIBase
{
    /// <summary>
    /// One scroll cell showing a role's name, power and icon. Cells are reused as the scroll moves.
    /// </summary>
    private class Element_RoleUI : SubUIBase
    {
        GameObject              m_txt_Name;
        GameObject              m_txt_Power;

        GameObject              m_txt_PowerValue;
        CacheRoleIcon_SubUI     m_cacheRoleIcon;
        RoleMain                m_reviewRole;
        RoleMainIcon            m_roleIcon;
        bool                    m_initial = true;
        private void Awake()
        {
            m_cacheRoleIcon = GetGO("Icon_Root").AddComponent<CacheRoleIcon_SubUI>();
            m_txt_Name      = GetGO("Text_Name");
            m_txt_Power     = GetGO("Text_Power");
            m_txt_PowerValue = GetGO("Text_Number");
            GetGO("Main").AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_IntoDetailLibrary;
        }
        /// <summary>
        /// Runs when a recycled cell is disabled. The icon may not be set yet if the callback from
        /// OnSettingLayout has not run. A role the player owns keeps its look, since a cell hidden
        /// under another view shows again without a new layout pass.
        /// </summary>
        private void OnDisable()
        {
            if (m_roleIcon != null && m_reviewRole.serialID < 0)
            {
                m_roleIcon.SetNotOwnRoleStatus();
            }
        }
        private void OnClick_IntoDetailLibrary()
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            Singleton<LoadingViewModule>.Ins.Loading(true);

            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_LongPress_Tip_Role>(
                "Role1_HeroTip",
                (iRoleIllustrationUI) =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                    iRoleIllustrationUI.LongPressReviewRole(m_reviewRole);
                });
        }

        public void OnSettingLayout(RoleMain iRole)
        {
            m_reviewRole = iRole;
            ExtendFunction.SetText(m_txt_Name, iRole.Name_byQuality);
            ExtendFunction.SetText(m_txt_Power, eGameText.UIPhrase.Global.fighting_power);
            ExtendFunction.SetText(m_txt_PowerValue, iRole.RolePower.ToString());
            m_cacheRoleIcon.SetRole(iRole, (iRoleIcon) =>
            {
                m_roleIcon = iRoleIcon;
                iRoleIcon.SetIconType_Role(false);
                // Roles the player does not own get the not-owned look; SetIconType_Role above
                // clears it for the others.
                if (iRole.serialID < 0)
                {
                    iRoleIcon.SetNotOwnRoleStatus();
                }
                // The icon gets its click handler only once per cell, so reusing the cell does not
                // stack handlers.
                if (m_initial)
                {
                    iRoleIcon.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_IntoDetailLibrary;
                    m_initial = false;
                }
            });
        }
    }
}
