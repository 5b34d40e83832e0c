/*
 * Shows a before-and-after comparison of one role for a chosen training course, and hands the
 * course back when the player confirms. The main view registers a confirm handler through
 * SetOnClickConfirmTraining and then calls ReviewTrainingResult each time it opens the popup. That
 * call stores the course button, and the confirm click later reads the button's cost and passes
 * the button to the handler. Awake maps the layout objects by name and wires the three buttons,
 * and Start fills the fixed captions. Both cancel paths only hide the GameObject, so the same
 * instance is reused for the next review.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class TrainingMain_UIView : MainUIBase
{
    /// <summary>
    /// This popup previews a role's stats before and after a course, and forwards the confirmed
    /// course to the main view.
    /// </summary>
    private class TrainingGainExpReview : SubUIBase
    {
        /// <summary>
        /// The Group_ members and UI_Img_Bar are containers whose children are looked up by name
        /// through ChlildGO. The Txt_ members receive their text directly.
        /// </summary>
        private enum eMain
        {
            Root_RoleIcon,
            Click_Confirm,
            Click_Cancel,
            Click_Background,
            UI_Arrow_LvUp,
            UI_Arrow_PowerUp,
            UI_Img_Bar,
            Group_Blood,
            Group_Defence_Phy,
            Group_PhyOrMag,
            Group_Defence_Mag,
            Txt_Name,
            Txt_PriorLv,
            Txt_PriorPower,
            Txt_LaterLv,
            Txt_LaterPower,
            Txt_Level,
            Txt_Power,
            Txt_GainExp,
            Txt_GainExpValue,
            Txt_Confirm,
            Txt_CostValue,
            Txt_Cancel,
            Txt_Window_Tilte,
        }

        //=========================
        private GameObject[] m_layout_MainGOs;
        /// <summary>
        /// This is the course from the latest ReviewTrainingResult. OnClick_ConfirmTraining reads
        /// its cost and forwards this same button to the confirm handler.
        /// </summary>
        private TrainingTypeBtn m_trainingTypeBtn;
        /// <summary>
        /// This is registered by SetOnClickConfirmTraining. While it is null, a confirm still
        /// closes the popup but forwards nothing.
        /// </summary>
        private Action<TrainingTypeBtn> m_OnClickConfirmEvent;
        /// <summary>
        /// Casting the enum gives its position, so this returns the object found for the name at
        /// that position in Awake's list.
        /// </summary>
        private GameObject Layout(eMain ieMain)
        {
            return m_layout_MainGOs[(int)ieMain];
        }

        /// <summary>
        /// This searches below the layout object for a child by name. SetAbilityValue uses the same
        /// child names in each of the four stat groups.
        /// </summary>
        private GameObject ChlildGO(eMain ieMain, string iName_ChildGO)
        {
            return GetGO(Layout(ieMain).transform, iName_ChildGO);
        }

        //=========================

        void Awake()
        {
            // The names must stay in the same order as this class's eMain.
            m_layout_MainGOs = GetGOs("RoleIcon_root", "Btn_Confirm_Train", "Btn_Cancel", "black", "Img_arraw_level", "Img_arraw_ability", "Img_Bar_Bg",
                                      "Club_Ability_01", "Club_Ability_02", "Club_Ability_03", "Club_Ability_04", "Text_name", "Text_origin_level", "Text_origin_ability",
                                      "Text_evolution_level", "Text_evolution_ability", "Text_title_level", "Text_title_ability", "Text_Title_Exp", "Text_Exp", "Text_Confirm",
                                      "Text_CostValue", "Text_Cancel", "Txt_Window_Tilte");

            // The icon component is attached once here, so ReviewTrainingResult can fetch it with
            // GetComponent on every review.
            Layout(eMain.Root_RoleIcon).AddComponent<CacheRoleIcon_SubUI>();
            // A click on the dimmed backdrop behaves exactly like the cancel button.
            Layout(eMain.Click_Background).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Cancel;
            Layout(eMain.Click_Cancel).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Cancel;
            Layout(eMain.Click_Confirm).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_ConfirmTraining;
        }

        /// <summary>
        /// These captions are set once. The role-specific values are written later by
        /// ReviewTrainingResult, and the level and power labels are built with the colon pattern
        /// around their phrases.
        /// </summary>
        void Start()
        {
            ExtendFunction.SetText(Layout(eMain.Txt_Level), eGameText.UIPhrase.Global.colon, GetGameText(eGameText.UIPhrase.SpecialWord.level));
            ExtendFunction.SetText(Layout(eMain.Txt_Power), eGameText.UIPhrase.Global.colon, GetGameText(eGameText.UIPhrase.CharacterGrowth.sort_type_fighting));
            ExtendFunction.SetText(Layout(eMain.Txt_GainExp), eGameText.UIPhrase.TrainingUI.traning_get);
            ExtendFunction.SetText(Layout(eMain.Txt_Confirm), eGameText.UIPhrase.Global.Confirm_text);
            ExtendFunction.SetText(Layout(eMain.Txt_Cancel), eGameText.UIPhrase.Global.Cancel_text);
        }

        private void OnClick_Cancel()
        {
            // The confirm path also goes through this method, so a successful confirm plays the
            // same back sound.
            Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
            this.gameObject.SetActive(false);
        }

        private void OnClick_ConfirmTraining()
        {
            // The course cost is compared against the player's coins. If there are not enough, the
            // coin shop opens and the popup stays open.
            int _trainingCost = m_trainingTypeBtn.GetCost_GeneralTraining();
            if (Singleton<PlayerModule>.Ins.IsCoinNotEnoughToPay(_trainingCost))
            {
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
            }
            else
            {
                // The popup closes before the confirm callback runs, so any dialogs that callback
                // opens are not hidden by it.
                OnClick_Cancel();

                if (m_OnClickConfirmEvent != null)
                {
                    m_OnClickConfirmEvent(m_trainingTypeBtn);
                }
            }
        }

        private void SetAbilityValue(eMain ieMain, PropertyType iProperty_Prior, PropertyType iProperty_Later)
        {
            // The stat name is taken from the prior entry. Prior and later entries come from the
            // same list index, so they describe the same stat.
            ExtendFunction.SetText(ChlildGO(ieMain, "Text_title"), iProperty_Prior.Name);
            ExtendFunction.SetText(ChlildGO(ieMain, "Text_origin_number"), iProperty_Prior.Value.ToString());
            
            // The arrow and new value appear only when the stat rises; an equal or lower value
            // shows only the original.
            bool _isExist = iProperty_Later.Value > iProperty_Prior.Value;
            ChlildGO(ieMain, "Img_arraw").SetActive(_isExist);
            ChlildGO(ieMain, "Text_evolution_number").SetActive(_isExist);

            if (_isExist)
            {
                ExtendFunction.SetText(ChlildGO(ieMain, "Text_evolution_number"), iProperty_Later.Value.ToString());
            }
        }

        private void SetRoleValue_PriorCompareLater(RoleMain iRoleMain_Prior, RoleMain iRoleMain_Later)
        {
            // Both levels use the lv_text pattern, while power is printed as a plain number.
            ExtendFunction.SetText(Layout(eMain.Txt_PriorLv), eGameText.UIPhrase.Global.lv_text, iRoleMain_Prior.Level);
            ExtendFunction.SetText(Layout(eMain.Txt_PriorPower), iRoleMain_Prior.RolePower.ToString());
            ExtendFunction.SetText(Layout(eMain.Txt_LaterLv), eGameText.UIPhrase.Global.lv_text, iRoleMain_Later.Level);
            ExtendFunction.SetText(Layout(eMain.Txt_LaterPower), iRoleMain_Later.RolePower.ToString());
            var _list_Value_Prior = iRoleMain_Prior.GetRoleValueList();
            var _list_Value_Later = iRoleMain_Later.GetRoleValueList();

            // The role value lists are indexed by eProperty_data, so these casts choose which
            // stats appear in the four groups.
            byte _idx_iniBlood = (byte)eProperty_data.Blood;
            byte _idx_Strgth = (byte)eProperty_data.Strength;
            byte _idx_DefnePhy = (byte)eProperty_data.Defend_Phy;
            byte _idx_DefneMag = (byte)eProperty_data.Defend_Mag;

            // Group_PhyOrMag is filled from the Strength entry.
            SetAbilityValue(eMain.Group_Blood, _list_Value_Prior[_idx_iniBlood], _list_Value_Later[_idx_iniBlood]);
            SetAbilityValue(eMain.Group_PhyOrMag, _list_Value_Prior[_idx_Strgth], _list_Value_Later[_idx_Strgth]);
            SetAbilityValue(eMain.Group_Defence_Phy, _list_Value_Prior[_idx_DefnePhy], _list_Value_Later[_idx_DefnePhy]);
            SetAbilityValue(eMain.Group_Defence_Mag, _list_Value_Prior[_idx_DefneMag], _list_Value_Later[_idx_DefneMag]);

        }

        /// <summary>
        /// The button is stored before anything else so that a confirm made after this review acts
        /// on the course shown here.
        /// </summary>
        public void ReviewTrainingResult(RoleMain iRole_PriorTraining, RoleMain iRole_LaterTraining, int iGainExp, TrainingTypeBtn iTrainingTypeBtn)
        {
            m_trainingTypeBtn = iTrainingTypeBtn;

            SetRoleValue_PriorCompareLater(iRole_PriorTraining, iRole_LaterTraining);
            // The name shown is that of the predicted role.
            ExtendFunction.SetText(Layout(eMain.Txt_Name), iRole_LaterTraining.Name);

            ExtendFunction.SetText(Layout(eMain.Txt_GainExpValue), iGainExp.ToString());
            // The cost text is copied from the course button's label, so it shows "free" or a
            // number as last set by RefreshTrainingCoin.
            ExtendFunction.SetText(Layout(eMain.Txt_CostValue), iTrainingTypeBtn.GetStr_TrainCost());
            ExtendFunction.SetText(Layout(eMain.Txt_Window_Tilte), iTrainingTypeBtn.Name);

            // The bar describes the predicted role: ExpDividend over ExpDivisor as the text, and
            // ExpPercentage as the image fill.
            RoleExp _roleExp = iRole_LaterTraining.RoleExpWhitPercentage;
            ExtendFunction.SetText(ChlildGO(eMain.UI_Img_Bar, "Text"), GetGameText(eGameText.UIPhrase.TrainingUI.format_fraction, _roleExp.ExpDividend, _roleExp.ExpDivisor));
            SetImageFillment(ChlildGO(eMain.UI_Img_Bar, "Img_Bar").GetComponent<Image>(), _roleExp.ExpPercentage, false);

            // The icon shows the role as it was before training. Once the icon is ready, the
            // callback sets it to the role icon type.
            Layout(eMain.Root_RoleIcon).GetComponent<CacheRoleIcon_SubUI>().SetRole(iRole_PriorTraining, (iRoleIcon) =>
            {
                iRoleIcon.SetIconType_Role(false);
            });
        }

        /// <summary>
        /// Only one handler is kept, and a later call replaces the earlier one.
        /// </summary>
        public void SetOnClickConfirmTraining(Action<TrainingTypeBtn> iOnClickConfirmEvent)
        {
            m_OnClickConfirmEvent = iOnClickConfirmEvent;
        }
    }
}
