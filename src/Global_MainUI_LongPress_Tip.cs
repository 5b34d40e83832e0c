/*
 * Turns an icon into a press-and-hold tip. A SetData call records what the icon stands for (an id
 * with a derived type, a Skill, or plain text) and registers OnLongPressStart and OnLongPressClose
 * with the LongPressEvent on the same GameObject. A press start destroys any tip still showing and
 * lets SelectedMethodById open a view for the recorded type. That view is either a small tip kept
 * in m_TipView or a stacked equipment or role library review. Release destroys the small tip;
 * since that tip arrives through a creation callback, an early release sets isCloseUp so the tip
 * is destroyed on arrival.
 */
using System;
using UnityEngine;

/// <summary>
/// Global_MainUI_LongPress_Tip.cs
/// 
/// 長按tip(user controller module)
/// </summary>
public class Global_MainUI_LongPress_Tip : MonoBehaviour
{
    private int m_Id;
    private int m_Sid;
    eObjType m_type;
    RoleMain m_OtherRoleMain;
    bool m_isEnterRoleLibrary = false;
    Item m_item;
    RoleMain m_role;
    Gem m_gem;
    Costume m_cos;
    Skill m_skill;
    /// <summary>
    /// Looked up once when the component is created, then used as a format string that receives the
    /// owned amount.
    /// </summary>
    private string TextAmount = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.LongPressTip.own_num);
    private string m_TextTipStr = string.Empty; //單純文字tip初始化用
    MainUIBase m_TipView;
    /// <summary>
    /// Set when the press ends before the small tip exists; the tip's creation callback then
    /// destroys it and clears the flag, and each new press start clears it too.
    /// </summary>
    bool isCloseUp;

    /// <summary>
    /// 當傳入物件為自身下方物件時可直接擴充
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="iId"></param>
    /// <param name="sid"></param>
    /// <param name="iCustomObj"></param>
    /// <param name="iOnBtnClickCallWithCustomObj"></param>
    /// <param name="iIcon"></param>
    public void SetData<T>(int iId, int sid, T iCustomObj, Action<bool, T> iOnBtnClickCallWithCustomObj = null, UnityEngine.GameObject iIcon = null)
    {
        m_Id = iId;
        m_Sid = sid;
        // Clears skill and other-role state that a previous skill SetData may have left, then
        // derives the type from the id; the library flag is reset here too, so
        // RoleIconLongPressEnterLibrary must come after this call.
        m_skill = null;
        m_OtherRoleMain = null;
        m_type = ConvertIdToType(iId);
        m_isEnterRoleLibrary = false;

        if (iOnBtnClickCallWithCustomObj == null)
        {
            iOnBtnClickCallWithCustomObj = OnBtnClickEmpty;
        }

        /// (1.)若此物件沒有添加LongPress元件，則添加之
        if (gameObject.GetComponent<LongPressEvent>() == null)
        {
            /// (2.)執行元件之功能，Click作用此object自身...
            gameObject.AddComponent<LongPressEvent>()
                      .SetLongPress_CallWithCustomObj(iCustomObj, OnLongPressStart, OnLongPressClose);
        }
        else
        {
            gameObject.GetComponent<LongPressEvent>()
                      .SetLongPress_CallWithCustomObj(iCustomObj, OnLongPressStart, OnLongPressClose);
        }
    }

    /// <summary>
    /// 設定傳入單純string文字給output declare 如:技能UI解釋描述tip
    /// </summary>
    /// <param name="iStr"> 傳入要顯示的字詞</param>
    /// <param name="iStartTime">長按開始計時時間</param>
    public void SetData_ForTextTipOnly(string iStr, float iStartTime = 0f)
    {
        m_TextTipStr = iStr;
        m_type = eObjType.textOnly;

        var _longPressEvent = gameObject.GetorAddComponent<LongPressEvent>();
        // The text-only tip needs no payload, so a dummy int 1 is registered; iStartTime becomes
        // the component's const_longPressDelay, 0 by default.
        _longPressEvent.SetLongPress_CallWithCustomObj<int>(1, OnLongPressStart, OnLongPressClose);
        _longPressEvent.const_longPressDelay = iStartTime;
    }

    public void SetData<T>(Skill iSkill, int sid, T iCustomObj, Action<bool, T> iOnBtnClickCallWithCustomObj = null, UnityEngine.GameObject iIcon = null) {
        // Keeps the given Skill so the skill branch skips its lookup; m_OtherRoleMain and the
        // library flag are left untouched, which lets the Skill-and-RoleMain overload set the role
        // before forwarding here.
        m_skill = iSkill;
        m_Id = iSkill.SkillData.skillID;
        m_Sid = sid;
        m_type = eObjType.skill;

        if (iOnBtnClickCallWithCustomObj == null) {
            iOnBtnClickCallWithCustomObj = OnBtnClickEmpty;
        }

        /// (1.)若此物件沒有添加LongPress元件，則添加之
        if (gameObject.GetComponent<LongPressEvent>() == null)
        {
            /// (2.)執行元件之功能，Click作用此object自身...
            gameObject.AddComponent<LongPressEvent>()
                      .SetLongPress_CallWithCustomObj(iCustomObj, OnLongPressStart, OnLongPressClose);
        }
        else
        {
            gameObject.GetComponent<LongPressEvent>()
                      .SetLongPress_CallWithCustomObj(iCustomObj, OnLongPressStart, OnLongPressClose);
        }
    }

    public void SetData(int iId, int sid, Action iOnBtnClickCallWithCustomObj = null, UnityEngine.GameObject iIcon = null)
    {
        // Forwards with an int payload of 0 and a no-op click handler.
        SetData(iId, sid, 0, (bi, ii) => {}, iIcon);
    }

    public void SetData(Skill iSkill, RoleMain iRoleMain, Action iOnBtnClickCallWithCustomObj = null, UnityEngine.GameObject iIcon = null)
    {
        // Must be set before forwarding: the skill branch uses m_OtherRoleMain when present and
        // otherwise looks the role up by m_Sid, which is -1 here.
        m_OtherRoleMain = iRoleMain;
        SetData(iSkill, -1, iRoleMain, (bi, ii) => { }, iIcon);
    }

    eObjType ConvertIdToType(int i_id)
    {
        // Checks run in this fixed order and the first match wins; an id matching none yields
        // none, which SelectedMethodById reports with the error_id warning.
        if (ExtendFunction.IsItem(i_id))
        {
            return eObjType.item;
        }
        if (ExtendFunction.IsRoleMain(i_id))
        {
            return eObjType.rolemain;
        }
        if (ExtendFunction.IsGem(i_id))
        {
            return eObjType.gem;
        }
        if (ExtendFunction.IsEquip(i_id))
        {
            return eObjType.equip;
        }
        if (ExtendFunction.IsCostumes(i_id))
        {
            return eObjType.costume;
        }
        if (ExtendFunction.isSkills(i_id))
        {
            return eObjType.skill;
        }
        return eObjType.none;
    }

    public void RoleIconLongPressEnterLibrary()
    {
        m_isEnterRoleLibrary = true;
    }

    /// <summary>
    /// Chooses library or tip for role ids; the id-based SetData resets it to false.
    /// </summary>
    public void SetEnterRoleLibrary(bool iIsEnterLibrary)
    {
        m_isEnterRoleLibrary = iIsEnterLibrary;
    }

    /// <summary>
    /// 不做任何用途，只是為了讓expend多載物件不會無法指名.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="bi"></param>
    /// <param name="iObj"></param>
    void OnBtnClickEmpty<T>(bool bi, T iObj)
    {
        Debug.Log("Empty BtnClickEvent");
    }

    void SelectedMethodById(eObjType iType)
    {
        switch (iType)
        {
            case eObjType.item:
                {

                    m_item = Singleton<ItemModule>.Ins.GetItem(m_Id);
                    int amount = 0;
                    string description = RPSUtility.Logic.GetItemDescription(m_item, out amount);
                    // useType 5 opens the equipment review for the item itself, and useType 6
                    // opens the role library for the role the item converts to; any other type
                    // gets the plain tip with name, owned count and description.
                    if (m_item.ItemDataSetting.useType == 5)
                    {
                        OpenReviewEquipUIView(m_item);
                    }
                    else if (m_item.ItemDataSetting.useType == 6)
                    {//解析role
                        OpenReviewRoleLibraryUIView(Singleton<RoleMainModule>.Ins.GetRoleByInfoID(RPSUtility.Convert.ToRoleInfo(m_item).roleID), () =>
                        {
                            // Runs when a role tip or battle result view is already on the stack
                            // and the library stays closed: the plain tip, with the piece text
                            // appended to the item name.
                            string Item_description = m_item.Name + Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.LongPressTip.piece);
                            string Item_OwnText = string.Format(TextAmount, m_item.amount);
                            string tip_text = description;
                            OpenTipUIView(Item_description, Item_OwnText, tip_text, amount);
                        });
                    }
                    else
                    {
                        string Item_description = m_item.Name;
                        string Item_OwnText = string.Format(TextAmount, m_item.amount);
                        string tip_text = description;
                        OpenTipUIView(Item_description, Item_OwnText, tip_text);
                    }
                }
                break;
            case eObjType.rolemain:
                {
                    RoleMain mRole = new RoleMain(m_Id);
                    RoleInfoData roleInfo = mRole.RoleDataSetting.tipInfo;
                    // The tip info's roleID finds the player's own copy; null means not owned, and
                    // the library then shows the template role built from the id.
                    m_role = Singleton<RoleMainModule>.Ins.GetRoleByTipInfoMainID(roleInfo.roleID);

                    if (m_isEnterRoleLibrary)
                    {
                        OpenReviewRoleLibraryUIView(m_role == null ? mRole : m_role, null);
                    }
                    else
                    {
                        // Red not_own text when no copy is owned, yellow have_owned otherwise.
                        string Own = m_role == null ?
                            string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TextColor.Red), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.LongPressTip.not_own))
                            : Own = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TextColor.Yellow), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.LongPressTip.have_owned));
                        // A missing tip text shows as the literal NULL; the name gets the purple
                        // color format.
                        string hero_tip = roleInfo.roleTip == null ? "NULL" : roleInfo.roleTip;
                        string colorTagHeroName = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TextColor.TipPurple), roleInfo.name);
                        OpenTipUIView(colorTagHeroName, Own, hero_tip);
                    }
                }
                break;
            // Gem ids are recognised but open no view.
            case eObjType.gem:
                {
                }
                break;
            case eObjType.equip:
                {
                    // The equipment preview is built from both the id and m_Sid.
                    OpenReviewEquipUIView(Singleton<EquipModule>.Ins.GetEquipByPreview(m_Id, m_Sid));
                }
                break;
            case eObjType.costume:
                {
                    m_cos = Singleton<CostumeModule>.Ins.GetCostume(m_Id);
                    string lockedInfo = "";
                    // The have or used state picks the locked label, and any other state the
                    // unlock label.
                    if (m_cos.costumeState == eCostumeState.have || m_cos.costumeState == eCostumeState.used)
                    {
                        lockedInfo = RPSUtility.Logic.GetGameTxt(eGameText.UIPhrase.LongPressTip.locked);
                    }
                    else
                    {
                        lockedInfo = RPSUtility.Logic.GetGameTxt(eGameText.UIPhrase.LongPressTip.unlock);
                    }
                    // The costume's name and lock label, with the tip text of the role it belongs to.
                    OpenTipUIView(m_cos.CostumesDataSetting.name, lockedInfo, m_cos.GetRoleMain().InfoSetting.roleTip);

                }
                break;
            case eObjType.skill:
                {
                    RoleMain mRoleMain = null;
                    // The role comes from the Skill-and-RoleMain overload when set, otherwise from
                    // m_Sid as a role main id.
                    if (m_OtherRoleMain != null)
                    {
                        mRoleMain = m_OtherRoleMain;
                    }
                    else
                    {
                        mRoleMain = Singleton<RoleMainModule>.Ins.GetRoleByMainID(m_Sid);
                    }
                    if (mRoleMain != null)
                    {
                        // A skill given to SetData is used as is; otherwise the role's normal
                        // skills are searched before its awake skills. A skill found here stays in
                        // m_skill for later presses until an id-based SetData clears it.
                        if (m_skill == null)
                        {
                            m_skill = mRoleMain.GetSkillByID(m_Id);
                        }
                        if (m_skill == null)
                        {
                            m_skill = mRoleMain.GetAwakeSkillByID(m_Id);
                        }
                    }
                    // When no skill is found, a warning with the role and skill ids is logged and
                    // no tip opens.
                    if (m_skill == null)
                    {
                        if (m_OtherRoleMain != null)
                        {
                            Debug.LogWarning("角色[" + m_OtherRoleMain.RoleInfoID + "]不存在技能[" + m_Id + "]");
                        }
                        else
                        {
                            Debug.LogWarning("角色[" + m_Sid + "]不存在技能[" + m_Id + "]");
                        }
                    }
                    else
                    {
                        string skillName = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TextColor.TipBlue), m_skill.SkillData.skillName);
                        string Level;
                        string skillDesString = m_skill.SkillData.N_Get_SkillDes(m_skill, mRoleMain); //技能敘述
                        // For an awake skill, the description comes from the role's awakeSub skill
                        // when it has one.
                        if (m_skill.SkillType == SkillEnum.eSkillType.awake)
                        {
                            Skill sub;
                            sub = mRoleMain.GetSkill(SkillEnum.eSkillType.awakeSub);
                            if (sub != null)
                            {
                                skillDesString = m_skill.SkillData.N_Get_SkillDes(sub, mRoleMain);
                            }
                        }

                        // When the role's quality is below the skill's requirement, the required
                        // quality is shown one higher in red, e.g. a requirement of 2 on a role of
                        // quality 1 shows 3; otherwise the skill level is shown in yellow.
                        if (m_skill.ReqRoleQuality > mRoleMain.RoleDataSetting.quality)
                        {
                            Level = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.CharacterGrowth.open_quality), m_skill.ReqRoleQuality + 1);
                            Level = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TextColor.Red), Level);
                        }
                        else
                        {
                            Level = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.lv_text), m_skill.Level);
                            Level = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TextColor.Yellow), Level);
                        }

                        Debug.Log(skillDesString);
                        OpenTipUIView(skillName, Level, skillDesString);
                    }
                }
                break;
            case eObjType.textOnly:
                {
                    OpenTextOnlyTip_UIView(m_TextTipStr);
                }
                break;
            default:
                //error id can't find icon
                Debug.LogWarning(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.LongPressTip.error_id));
                break;
        }
    }

    /// <summary>
    /// The tip is created off the UI stack through a callback; if the press has already ended, the
    /// new tip is destroyed at once and isCloseUp is cleared, otherwise it becomes m_TipView so
    /// release can destroy it.
    /// </summary>
    void OpenTipUIView(string iname,string iownnum,string iTipText,int mixnum = 0)
    {
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_MainUI_LongPress_Tip_Item>(
            "Global_MainUI_LongPress_Tip", s_iTipUI =>
            {
                if (isCloseUp)
                {
                    Destroy(s_iTipUI.gameObject);
                    isCloseUp = false;
                }
                else
                {
                    m_TipView = s_iTipUI;
                    s_iTipUI.SetData(iname,iownnum,iTipText, gameObject);
                }

            });
    }

    void OpenTextOnlyTip_UIView(string iContent)
    {
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_MainUI_LongPress_Tip_Text>(
            "Global_MainUI_LongPress_Tip", s_iTipUI =>
            {
                // Same arrival check as in OpenTipUIView, for the text-only tip.
                if (isCloseUp)
                {
                    Destroy(s_iTipUI.gameObject);
                    isCloseUp = false;
                }
                else
                {
                    m_TipView = s_iTipUI;
                    s_iTipUI.SetDataForTextOnlyTip(iContent, gameObject);
                }

            });
    }

    void OpenReviewRoleLibraryUIView(RoleMain iReviewRole, Action iDontEnterLibraryCallBack = null)
    {
        // Opens the role view only when neither a role tip nor a battle result view is on the UI
        // stack, and otherwise runs the fallback if one is given. The loading indicator stays on
        // until the view's callback fires; the view is stacked and not kept in m_TipView, so
        // releasing the press leaves it open.
        if (Singleton<UIViewStackModule>.Ins.isExistThisUiType(typeof(Global_MainUI_LongPress_Tip_Role), typeof(BattleResult_UIView)) == false)
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_LongPress_Tip_Role>(
                "Role1_HeroTip", s_iRoleIllustrationUI =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                    s_iRoleIllustrationUI.LongPressReviewRole(iReviewRole);
                });
        }
        else if (iDontEnterLibraryCallBack != null)
        {
            iDontEnterLibraryCallBack();
        }
    }

    void OpenReviewEquipUIView(Equip iTargetEquip)
    {
        CreateEquipUIView(iEqIllustrationUI => { iEqIllustrationUI.LongPressReview(iTargetEquip); });
    }

    void OpenReviewEquipUIView(Item iTargetItem)
    {
        CreateEquipUIView(iEqIllustrationUI => { iEqIllustrationUI.LongPressReview(iTargetItem); });
    }
    void CreateEquipUIView(Action<Global_MainUI_LongPress_Tip_Equip> iCallbackAction)
    {
        // Shared by both equipment overloads; the review data is applied before the loading
        // indicator is hidden, and like the role view this stacked view stays open on release.
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_LongPress_Tip_Equip>(
            "ClickTip", iEqIllustrationUI =>
            {
                iCallbackAction(iEqIllustrationUI);
                Singleton<LoadingViewModule>.Ins.Loading(false);
            });
    }
    
    /// <summary>
    /// 長按開始
    /// </summary>
    /// <param name="bi"></param>
    void OnLongPressStart<T>(bool bi, T iObj)
    {
        // Clears a stale isCloseUp left by an earlier press, and removes any tip still showing so
        // that only one exists at a time.
        isCloseUp = false;
        if(m_TipView != null)
        {
            Destroy(m_TipView.gameObject);
            m_TipView = null;
        }

        SelectedMethodById(m_type);
    }
    /// <summary>
    /// 長按結束，把UI destroy
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="bi"></param>
    /// <param name="iObj"></param>
    void OnLongPressClose<T>(bool bi, T iObj)
    {
        // No tip yet means it is still being created, or this type opens none; the flag makes a
        // pending creation callback destroy the tip, and the next press start clears it.
        if (m_TipView == null)
        {
            isCloseUp = true;
        }
        else if (m_TipView != null)
        {
            Destroy(m_TipView.gameObject);
            m_TipView = null;
        }
    }
}
