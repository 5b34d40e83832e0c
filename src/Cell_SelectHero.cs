/*
 * A selectable hero row. Awake caches five child objects and makes the whole cell clickable.
 * SetRoleMain fills in the name, fight power and icon for one role. A click on the cell or on its
 * icon passes that role to one static handler shared by every cell. SetRoleIconClickEvent must be
 * called before the first click, because OnBtnClick invokes the handler directly.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class Cell_SelectHero : SubUIBase
{
    #region Attribute
    private GameObject[] m_gameObjectList;
    private RoleMain m_myRoleMain;
    /// <summary>
    /// This field is static, so the last handler set applies to every cell at once.
    /// </summary>
    private static System.Action<RoleMain> m_stc_RoleIconClickEvent;
    private enum eSelectHero_ObjGroup
    {
        None = -1,
        Select,
        Icon,
        Name,
        Txt_FightPower,
        Txt_FightPowerValue,
        MAX
    }
    #endregion
    #region Property
    #endregion
    #region UnityCallback
    void Start()
    {

    }

    void Awake()
    {
        // The names are listed in the enum's order, so each enum value (Select = 0 through
        // Txt_FightPowerValue = 4) indexes its own object; reordering either list breaks the
        // lookups.
        m_gameObjectList = GetGOs(new string[] { "Img_Bg", "Hero_Icon_Root", "Text_HeroName", "Text_Ability", "Text_AbilityNumber" });
        ExtendFunction.GetorAddComponent<BtnClickEvent>(gameObject).OnBtnClickCall = this.OnBtnClick;
    }
    #endregion
    #region Function

    private void OnBtnClick()
    {
        m_stc_RoleIconClickEvent(m_myRoleMain);
    }

    public void SetRoleMain(RoleMain iRoleMain)
    {
        m_myRoleMain = iRoleMain;
        m_gameObjectList[(int)eSelectHero_ObjGroup.Name].SetText(iRoleMain.Name_byQuality);
        m_gameObjectList[(int)eSelectHero_ObjGroup.Txt_FightPowerValue].SetText(BattleValueInterFace.GetRolesPower(iRoleMain).ToString());
        m_gameObjectList[(int)eSelectHero_ObjGroup.Txt_FightPower].SetText(eGameText.UIPhrase.CharacterGrowth.sort_type_fighting);

        ExtendFunction.GetorAddComponent<CacheRoleIcon_SubUI>(m_gameObjectList[(int)eSelectHero_ObjGroup.Icon]).SetRole(m_myRoleMain, (RoleMainIcon iRoleIcon) =>
        {
            iRoleIcon.SetIconType_Role(false);

            // The check keeps a reused icon object down to a single click component, routed to the
            // same handler as the cell.
            if (!iRoleIcon.gameObject.GetComponent<BtnClickEvent>())
            {
                iRoleIcon.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = this.OnBtnClick;
            }

        });
    }

    public static void SetRoleIconClickEvent(Action<RoleMain> iRoleIconClickEvent)
    {
        m_stc_RoleIconClickEvent = iRoleIconClickEvent;
    }

    #endregion
}
