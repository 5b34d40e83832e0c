/*
 * Shows a scrolling list of every role returned by RoleMainModule. Clicking a role passes it to
 * the caller's action and then closes the view. ShowSelectHeroView reveals the mask and gets or
 * adds a loop scroll on it. It uses the "Club_CharacterInfo_copy" cell as a hidden template for
 * the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Global_MainUI_SelectBadge : MainUIBase
{
    /// <summary>
    /// These indexes must match the order of the names passed to GetGOs in Awake.
    /// </summary>
    private byte _btn_back = 0, _tilte_Text = 1, _mask = 2;
    private GameObject[] m_layoutGO;
    
    private LoopVerticalScrollRect m_scrollContentGO;
    private GameObject m_heroCell;

    #region Override Function
    public override void OnCreateUISend(params object[] iObject) {}
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        DesrtoyUIView_MySelf();
    }
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }
    public override void OnUIMessage(params object[] iObject){}
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject){}

    #endregion

    #region Unity Function

    private void Awake()
    {
        m_layoutGO = GetGOs(new string[] { "Btn_back", "Tilte_Text", "mask", "Bg"});
        m_layoutGO[_mask].SetActive(false);
        m_layoutGO[_btn_back].AddComponent<BtnClickEvent>().OnBtnClickCall = () => { OnEscKeyCalled(); };
    }

    private void Start()
    {
        UIInitEnd();
    }
    #endregion

    #region Function

    public void ShowSelectHeroView(System.Action<RoleMain> iHeroClickAction)
    {
        m_layoutGO[_mask].SetActive(true);
        // The scroll lives on the mask object, which stays hidden until this call.
        m_scrollContentGO = ExtendFunction.GetorAddComponent<LoopVerticalScrollRect>(m_layoutGO[_mask]);
        m_heroCell = GetGO("Club_CharacterInfo_copy");
        m_layoutGO[_tilte_Text].SetText(eGameText.UIPhrase.SelectBadgeUI.choice_behalf_role);
        InsHeroGObjIntoScroll(iHeroClickAction);
    }

    private void InsHeroGObjIntoScroll( System.Action<RoleMain> iHeroClickAction)
    {
        List<RoleMain> list_OwnedRole = Singleton<RoleMainModule>.Ins.GetAllRole();
        // The template is hidden, so only the copies the scroll creates appear.
        m_heroCell.SetActive(false);
        m_heroCell.AddComponent<Cell_SelectHero>();
        // The handler is set on the type, not on a cell. The chosen role reaches the caller before
        // the view closes itself.
        Cell_SelectHero.SetRoleIconClickEvent((RoleMain iSelecteRole) => {
            iHeroClickAction(iSelecteRole);
            OnEscKeyCalled();
        });
        m_scrollContentGO.InitLoopScrollRect(m_heroCell, (Transform iElmtTrans, int iIdx) =>
        {
            // Binds each scroll element to the role at the same index in list_OwnedRole.
            iElmtTrans.GetComponent<Cell_SelectHero>().SetRoleMain(list_OwnedRole[iIdx]);
        });
        // Sets the element count to one per role. This comes after InitLoopScrollRect has
        // registered the template and the fill callback.
        m_scrollContentGO.totalCount = list_OwnedRole.Count;
    }

    private void SetTitle(BadgeInfo.eBadgeType ieBadgeType)
    {
        // Only Alliance sets a title.
        if (ieBadgeType == BadgeInfo.eBadgeType.Alliance)
        {
            m_layoutGO[_tilte_Text].SetText(eGameText.UIPhrase.SelectBadgeUI.choice_alliance_badge);
        }

    }

    #endregion
}
