/*
 * Runs a filter panel for a role list, with five groups of toggles (element, attack type, hero
 * type, job and skill-use type) and close, reset and confirm buttons. Each group has an All toggle
 * that shuts off the other toggles in its group. Awake finds the toggles by enum name, sets their
 * labels and wires the click handlers. OnCreateUISend then supplies the role list, the result
 * callback and the sort settings, and resets every group to All. On confirm, OnCompleteLogic turns
 * the checked toggles into condition lists, passes them with the sort settings to
 * RoleMainModule.GetRoleMainSort, hands the result to the callback and closes the view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoleSequence_UIView_CBT2 : MainUIBase
{
    /// <summary>
    /// 回呼
    /// </summary>
    Action<List<RoleMain>> m_callback;

    /// <summary>
    /// 基本GUI
    /// </summary>
    enum eBaseBtnType
    {
        /// <summary>
        /// EnumToStringArray drops None and MAX, so the three remaining entries serve both as scene
        /// object names and as indexes into mUIBaseBtnGobj.
        /// </summary>
        None = -1, 
        close_btn,
        Remove_btn,
        ok_btn,
        MAX,
    }
    /// <summary>
    /// Filled in Awake from the names close_btn, Remove_btn and ok_btn, and indexed by casting
    /// eBaseBtnType to int.
    /// </summary>
    GameObject[] mUIBaseBtnGobj;

    /// <summary>
    /// 屬性 - Guis
    /// </summary>
    enum eEleType
    {
        /// <summary>
        /// Entry names are also the child object names under EleType. Values 0 to 7 index
        /// mUI_EleTypeBtn and are the ints each click handler receives, with All_Btn (7) as the
        /// exclusive option.
        /// </summary>
        None = -1,
        Fire_Btn,
        Water_Btn,
        Earth_Btn,
        Wind_Btn,
        Dark_Btn,
        Light_Btn,
        None_Btn,
        All_Btn,
        Max,
    }
    /// <summary>
    /// Has no None or Max entry, so every name is kept and Txt_Fire to Txt_All land at indexes 0 to
    /// 7 of the label array built in Awake.
    /// </summary>
    enum eEleTxt
    {
        Txt_Fire,
        Txt_Water,
        Txt_Earth,
        Txt_Wind,
        Txt_Dark,
        Txt_Light,
        Txt_None,
        Txt_All, 

    }
    GameObject[] mUI_EleTypeBtn = null;

    /// <summary>
    /// 攻擊類型 - Guis
    /// </summary>
    enum eBaseAtkType
    {
        /// <summary>
        /// Index 0 stands for Matk, 1 for Patk and 2 (All_Btn) for both, in the labels set in Awake
        /// and in OnCompleteLogic.
        /// </summary>
        None = -1,
        Magic_Btn,
        Phy_Btn,
        All_Btn, 
        Max, 
    }
    GameObject[] mUI_AtkTypeBtn = null;

    /// <summary>
    /// 英雄類型 - Guis
    /// </summary>
    enum eBaseHeroType
    {
        /// <summary>
        /// In OnCompleteLogic, index 0 selects the Knight_12 and Hero roles, 1 selects Monstar_B
        /// and Monstar_A, and 2 (All_Btn) selects all four.
        /// </summary>
        None = -1, 
        Hero_Btn, 
        Partner_Btn,
        All_Btn,
        Max,
    }
    GameObject[] mUI_HeroTypeBtn = null;


    /// <summary>
    /// 職業類型 - Guis
    /// </summary>
    enum eBaseJobType
    {
        /// <summary>
        /// Names locate the toggles under JobType. The labels and the eJobData values follow the
        /// index order, not these names.
        /// </summary>
        None = -1,
        Solider_Btn, 
        Rogue_Btn,
        Archer_Btn,
        Cleric_Btn,
        Mage_Btn,
        All_Btn,
        Max,
    }
    GameObject[] mUI_JobTypeBtn = null;

    /// <summary>
    /// 技能使用類型 - Guis
    /// </summary>
    enum eBaseActiveSkillType
    {
        /// <summary>
        /// Indexes 0 to 2 add Interup, StartCombo and EndCombo in OnCompleteLogic, and 3 (All_Btn)
        /// adds all three.
        /// </summary>
        None = -1, 
        Interup_Btn,
        StartCombo_Btn,
        EndCombo_Btn,
        All_Btn,
        Max,
    }
    GameObject[] mUI_ActiveSkillTypeBtn = null;

    #region 資料參數
    /// <summary>
    /// Set by OnCreateUISend and passed to GetRoleMainSort on confirm as the list to filter and
    /// sort. This class does not edit it.
    /// </summary>
    List<RoleMain>          m_sortRoleMainList      = new List<RoleMain>();    //目前權限角色分類出來的角色列表
    /// <summary>
    /// The job, element, attack, skill and hero lists are appended to only by OnCompleteLogic and
    /// are never cleared. That method closes the view when it finishes.
    /// </summary>
    List<eJobData>          m_conditon_Job          = new List<eJobData>();    //職業
    List<eSexType>          m_condition_sex         = new List<eSexType>();    //性別
    List<eAttributes>       m_condition_ele         = new List<eAttributes>(); //元素屬性
    List<eAttributeType>    m_condition_atk         = new List<eAttributeType>(); //攻擊類型
    List<eActiveSkillType>  m_activeskill_use       = new List<eActiveSkillType>();//主角技能運用類別
    List<eRoleSort>         m_condition_hero        = new List<eRoleSort>();   //角色類別
    #endregion

    #region 初始化
    #region 排序設定

    /// <summary>
    /// Both are set from OnCreateUISend and forwarded as they are to GetRoleMainSort. No toggle in
    /// this view changes them.
    /// </summary>
    eSequenceCondition          m_SequenceCondition;    //排序條件
    eSequenceOrder              m_SequenceOrder;        //排序方式
    #endregion


    /// <summary>
    /// 這是一個抄GameTextManager的字串陣列列舉方式的
    /// </summary>
    /// <typeparam name="T">輸入的列舉類型</typeparam>
    /// <returns></returns>
    public string[] EnumToStringArray<T>()
    {
        // Collects the member names used to find child objects, skipping None and Max. With those
        // gone, position i holds the member whose value is i, which lets the returned GameObject
        // arrays be indexed by casting the enum to int. Example: eBaseAtkType yields Magic_Btn,
        // Phy_Btn, All_Btn at 0, 1, 2.
        List<string> tList = new List<string>();

        foreach(string temp in Enum.GetNames(typeof(T)))
        {
            if(temp == null)
                continue;

            // Comparing lower-cased names catches both Max and MAX, the spelling used in
            // eBaseBtnType.
            string lowerName = temp.ToString().ToLower();
            if(lowerName != "none" && lowerName != "max")
                tList.Add(temp.ToString());
        }


        return tList.ToArray();
    }

    /// <summary>
    /// Finds every group's objects and labels, then registers the click handlers. The handlers, the
    /// SetDef methods and OnReset all index the arrays filled here, so this must run before any of
    /// them.
    /// </summary>
    void Awake()
    {
        #region Gui - 運用GameObject
        // The base buttons are looked up at the view's own level, not under a group parent.
        mUIBaseBtnGobj = GetGOs(EnumToStringArray<eBaseBtnType>());

        #region eEleType - 設定沒有設計到文字 - 使用GameObject
        // Each group follows the same steps: find the parent by name, put the heading text on its
        // Title/Text child, then look up the toggles under that parent by their enum names.
        GameObject EleTypeParent = GetGO("EleType");
        GameObject EleTitle = GetGO(EleTypeParent.transform, "Title");
        ExtendFunction.SetText(GetGO(EleTitle.transform, "Text"), eGameText.UIPhrase.Global.Filter_Ele);


        mUI_EleTypeBtn = GetGOs(EleTypeParent.transform, EnumToStringArray<eEleType>());
        #endregion

        #region eBaseAtkType - 運用GameObject
        GameObject AtkTypeParent = GetGO("AtkType");
        GameObject AtkTypeParent_title = GetGO(AtkTypeParent.transform, "Title");
        ExtendFunction.SetText(GetGO(AtkTypeParent_title.transform, "Text"), eGameText.UIPhrase.Global.Filter_Attrubute);

        mUI_AtkTypeBtn = GetGOs(AtkTypeParent.transform, EnumToStringArray<eBaseAtkType>());
        #endregion

        #region eBaseHeroType - 運用GameObject
        GameObject HeroTypeParent = GetGO("HeroType");
        GameObject HeroTypeParent_title = GetGO(HeroTypeParent.transform, "Title");
        ExtendFunction.SetText(GetGO(HeroTypeParent_title.transform, "Text"), eGameText.UIPhrase.Global.Filter_Hero);

        mUI_HeroTypeBtn = GetGOs(HeroTypeParent.transform, EnumToStringArray<eBaseHeroType>());
        #endregion

        #region eBaseJobType - 運用GameObject
        GameObject JobMainType = GetGO("JobType");
        GameObject JobMainType_title = GetGO(JobMainType.transform, "Title");
        // The job heading sits in a child named Job_Text, unlike the Text child the other groups
        // use.
        ExtendFunction.SetText(GetGO(JobMainType_title.transform, "Job_Text"), eGameText.UIPhrase.Global.Filter_AtkType);

        mUI_JobTypeBtn = GetGOs(JobMainType.transform, EnumToStringArray<eBaseJobType>());
        #endregion


        #region eBaseActiveSkillType - 運用GameObject
        GameObject ActiveUseType = GetGO("SkillType");
        GameObject ActiveUseType_title = GetGO(ActiveUseType.transform, "Title");
        ExtendFunction.SetText(GetGO(ActiveUseType_title.transform, "Text"), eGameText.UIPhrase.Global.Filter_UseSkillType);

        mUI_ActiveSkillTypeBtn = GetGOs(ActiveUseType.transform, EnumToStringArray<eBaseActiveSkillType>());
        #endregion


        #region 設定文字 - 屬性
        // The element labels are found at the view's own level rather than under EleType, and each
        // is set through its enum index. The battle_combo text keys pair with elements by name,
        // not in numeric order.
        GameObject[] eleTxts = GetGOs(EnumToStringArray<eEleTxt>());
        ExtendFunction.SetText(eleTxts[(int)eEleTxt.Txt_Earth], eGameText.UIPhrase.SkillTip.battle_combo_1);
        ExtendFunction.SetText(eleTxts[(int)eEleTxt.Txt_Water], eGameText.UIPhrase.SkillTip.battle_combo_2);
        ExtendFunction.SetText(eleTxts[(int)eEleTxt.Txt_Fire], eGameText.UIPhrase.SkillTip.battle_combo_3);
        ExtendFunction.SetText(eleTxts[(int)eEleTxt.Txt_Wind], eGameText.UIPhrase.SkillTip.battle_combo_4);
        ExtendFunction.SetText(eleTxts[(int)eEleTxt.Txt_Light], eGameText.UIPhrase.SkillTip.battle_combo_5);
        ExtendFunction.SetText(eleTxts[(int)eEleTxt.Txt_Dark], eGameText.UIPhrase.SkillTip.battle_combo_6);
        ExtendFunction.SetText(eleTxts[(int)eEleTxt.Txt_None], eGameText.UIPhrase.SkillTip.battle_combo_0);
        ExtendFunction.SetText(eleTxts[(int)eEleTxt.Txt_All], eGameText.UIPhrase.Global.filter_all);

        #endregion

        #endregion

        #region 註冊 btn 功能
        #region eEleType registerBtnClickEvents
        // Each handler gets its own index i back as iNum. Clicking All when it ends up on clears
        // the group through SetDefEleBtn. Clicking All when it ends up off does nothing. Clicking
        // any single element turns All off. Example: with All on, clicking Water (iNum 1) leaves
        // Water checked and All unchecked.
        for(int i = 0; i < (int)eEleType.Max; i++)//屬性過濾
        {
            mUI_EleTypeBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, (iStatus, iNum) =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                // GetHashCode on an int-backed enum returns its value, so this compares iNum with
                // 7.
                if (eEleType.All_Btn.GetHashCode() == iNum)
                { 
                    // Returning here can leave the whole group unchecked, which OnCompleteLogic
                    // handles by returning an empty result.
                    if (!mUI_EleTypeBtn[iNum].GetComponent<Toggle>().isOn)
                        return;

                    SetDefEleBtn();
                }
                else
                {
                    // Unchecking All whenever a single element is clicked keeps All and single
                    // choices from being checked together.
                    mUI_EleTypeBtn[(int)eEleType.All_Btn].GetComponent<Toggle>().isOn = false;
                }
            }, "-1");
        }
        #endregion

        #region eBaseAtkType registerBtnClickEvents
        // Uses the same exclusive-All handling as the element group. The label is a Text child of
        // the toggle's parent, with its text picked by index.
        for (int i = 0; i < (int)eBaseAtkType.Max; i++)//屬性過濾
        {
            mUI_AtkTypeBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, (iStatus, iNum) =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                if (eBaseAtkType.All_Btn.GetHashCode() == iNum)
                {
                    if (!mUI_AtkTypeBtn[iNum].GetComponent<Toggle>().isOn)
                        return;

                    SetDefAtkTypeBtn();
                }
                else
                {
                    mUI_AtkTypeBtn[(int)eBaseAtkType.All_Btn].GetComponent<Toggle>().isOn = false;
                }
            }, "-1");

            Text txtAtkter = GetGO(mUI_AtkTypeBtn[i].transform.parent.transform, "Text").GetComponent<Text>();
            string txt = string.Empty;
            switch (i)
            {
                case 0:
                    txt = GetGameText(eGameText.UIPhrase.Global.attributeType_Matk);
                    break;
                case 1:
                    txt = GetGameText(eGameText.UIPhrase.Global.attributeType_Patk);
                    break;
                default:
                    txt = GetGameText(eGameText.UIPhrase.Global.filter_all);
                    break;
            }
            

            txtAtkter.text = txt; 
        }
        #endregion

        #region eBaseHeroType registerBtnClickEvents
        // Uses the same exclusive-All pattern. The labels are index 0 hero, 1 non-hero, and
        // anything else the all text.
        for (int i = 0; i < (int)eBaseHeroType.Max; i++)//屬性過濾
        {
            mUI_HeroTypeBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, (iStatus, iNum) =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                if (eBaseHeroType.All_Btn.GetHashCode() == iNum)
                {
                    if (!mUI_HeroTypeBtn[iNum].GetComponent<Toggle>().isOn)
                        return;

                    SetDefHeroTypeBtn();
                }
                else
                {
                    mUI_HeroTypeBtn[(int)eBaseHeroType.All_Btn].GetComponent<Toggle>().isOn = false;
                }
            }, "-1");

            Text txtter = GetGO(mUI_HeroTypeBtn[i].transform.parent.transform, "Text").GetComponent<Text>();
            string txt = string.Empty;
            switch(i)
            {
                case 0:
                    txt = GetGameText(eGameText.UIPhrase.Global.Filter_Hero_Hero);
                    break;
                case 1:
                    txt = GetGameText(eGameText.UIPhrase.Global.Filter_Hero_NotHero);
                    break;
                default:
                    txt = GetGameText(eGameText.UIPhrase.Global.filter_all);
                    break;
            }
            txtter.text = txt;
        }
        #endregion

        #region eBaseJobType registerBtnClickEvents
        // Uses the same exclusive-All pattern. The label switch lists its cases out of order, but
        // the result is 0 Tank, 1 Melee, 2 Target, 3 Sup, 4 Range, and 5 the all text.
        for (int i = 0; i < (int)eBaseJobType.Max; i++)//屬性過濾
        {
            mUI_JobTypeBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, (iStatus, iNum) =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                if (eBaseJobType.All_Btn.GetHashCode() == iNum)
                {
                    if (!mUI_JobTypeBtn[iNum].GetComponent<Toggle>().isOn)
                        return;

                    SetDefJobTypeBtn();
                }
                else
                {
                    mUI_JobTypeBtn[(int)eBaseJobType.All_Btn].GetComponent<Toggle>().isOn = false;
                }
            }, "-1");
            Text txtter = GetGO(mUI_JobTypeBtn[i].transform.parent.transform, "Text").GetComponent<Text>();
            string txt = string.Empty;
            switch (i)
            {
                case 0:
                    txt = GetGameText(eGameText.UIPhrase.Global.Filter_AtkType_Tank);
                    break;
                case 3:
                    txt = GetGameText(eGameText.UIPhrase.Global.Filter_AtkType_Sup);
                    break;
                case 1:
                    txt = GetGameText(eGameText.UIPhrase.Global.Filter_AtkType_Melee);
                    break;
                case 2:
                    txt = GetGameText(eGameText.UIPhrase.Global.Filter_AtkType_Target);
                    break;
                case 4:
                    txt = GetGameText(eGameText.UIPhrase.Global.Filter_AtkType_Range);
                    break;
                default:
                    txt = GetGameText(eGameText.UIPhrase.Global.filter_all);
                    break;
            }


            txtter.text = txt; 
        }

        #endregion


        #region eBaseActiveSkillType registerBtnClickEvents
        // Uses the same exclusive-All pattern, with labels for Interup, StartCombo and EndCombo,
        // then the all text for index 3.
        for (int i = 0; i < (int)eBaseActiveSkillType.Max; i++)//屬性過濾
        {
            mUI_ActiveSkillTypeBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, (iStatus, iNum) =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                if (eBaseActiveSkillType.All_Btn.GetHashCode() == iNum)
                {
                    if (!mUI_ActiveSkillTypeBtn[iNum].GetComponent<Toggle>().isOn)
                        return;

                    SetDefActiveSkillTypeBtn();
                }
                else
                {
                    mUI_ActiveSkillTypeBtn[(int)eBaseActiveSkillType.All_Btn].GetComponent<Toggle>().isOn = false;
                }
            }, "-1");
            Text txtter = GetGO(mUI_ActiveSkillTypeBtn[i].transform.parent.transform, "Text").GetComponent<Text>();
            string txt = string.Empty;
            switch (i)
            {
                case 0:
                    txt = GetGameText(eGameText.UIPhrase.Global.Filter_UST_Interup);
                    break;
                case 1:
                    txt = GetGameText(eGameText.UIPhrase.Global.Filter_UST_StartCombo);
                    break;
                case 2:
                    txt = GetGameText(eGameText.UIPhrase.Global.Filter_UST_EndCombo);
                    break;
                default:
                    txt = GetGameText(eGameText.UIPhrase.Global.filter_all);
                    break;
            }
            txtter.text = txt;
        }
        #endregion


        #region eBaseBtnType registerBtnClickEvents
        // Close plays no click sound of its own because OnEscKeyCalled plays the back sound before
        // the view is torn down.
        mUIBaseBtnGobj[(int)eBaseBtnType.close_btn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(0, (bclose, iclose) =>
        {
            OnEscKeyCalled();
        }, "-1");
        // Reset only puts the toggles back to All. The condition lists are built at confirm time,
        // so nothing else needs clearing.
        mUIBaseBtnGobj[(int)eBaseBtnType.Remove_btn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(0, (bRemove, iRemove) =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            OnReset();
        }, "-1");
        ExtendFunction.SetText(GetGO(mUIBaseBtnGobj[(int)eBaseBtnType.Remove_btn].transform, "Text"), eGameText.UIPhrase.Global.reset);
        // Confirm plays the click sound and then runs OnCompleteLogic, which closes the view
        // itself, so the back sound follows.
        mUIBaseBtnGobj[(int)eBaseBtnType.ok_btn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(0, (bComplete, iComplete) =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            OnCompleteLogic();
        }, "-1");

        ExtendFunction.SetText(GetGO(mUIBaseBtnGobj[(int)eBaseBtnType.ok_btn].transform, "Text"), eGameText.UIPhrase.Global.Confirm_text);
        ExtendFunction.SetText(GetGO("Title_Text"), GetGameText(eGameText.UIPhrase.CharacterGrowth.sift));
        #endregion
        #endregion
    }

    /// <summary>
    /// Restores a group to its default, with only All checked. The four SetDef methods after this
    /// one do the same for their own groups, each looping up to its enum's Max.
    /// </summary>
    void SetDefEleBtn()
    {
        for(int i = 0; i < (int)eEleType.Max;i++)
        {

            if(i == (int)eEleType.All_Btn)
            {
                mUI_EleTypeBtn[i].GetComponent<Toggle>().isOn = true;
            }
            else
            {
                mUI_EleTypeBtn[i].GetComponent<Toggle>().isOn = false;
            }
           
        }
    }
    void SetDefAtkTypeBtn()
    {
        for (int i = 0; i < (int)eBaseAtkType.Max; i++)
        {

            if (i == (int)eBaseAtkType.All_Btn)
            {
                mUI_AtkTypeBtn[i].GetComponent<Toggle>().isOn = true;
            }
            else
            {
                mUI_AtkTypeBtn[i].GetComponent<Toggle>().isOn = false;
            }

        }
    }
    void SetDefHeroTypeBtn()
    {
        for (int i = 0; i < (int)eBaseHeroType.Max; i++)
        {

            if (i == (int)eBaseHeroType.All_Btn)
            {
                mUI_HeroTypeBtn[i].GetComponent<Toggle>().isOn = true;
            }
            else
            {
                mUI_HeroTypeBtn[i].GetComponent<Toggle>().isOn = false;
            }

        }
    }
    void SetDefJobTypeBtn()
    {
        for (int i = 0; i < (int)eBaseJobType.Max; i++)
        {

            if (i == (int)eBaseJobType.All_Btn)
            {
                mUI_JobTypeBtn[i].GetComponent<Toggle>().isOn = true;
            }
            else
            {
                mUI_JobTypeBtn[i].GetComponent<Toggle>().isOn = false;
            }

        }
    }
    void SetDefActiveSkillTypeBtn()
    {
        for (int i = 0; i < (int)eBaseActiveSkillType.Max; i++)
        {

            if (i == (int)eBaseActiveSkillType.All_Btn)
            {
                mUI_ActiveSkillTypeBtn[i].GetComponent<Toggle>().isOn = true;
            }
            else
            {
                mUI_ActiveSkillTypeBtn[i].GetComponent<Toggle>().isOn = false;
            }

        }
    }

    /// <summary>
    /// Unity runs Start after Awake, so UIInitEnd is reached once the objects and handlers are in
    /// place.
    /// </summary>
    void Start()
    {
        UIInitEnd();
    }

    /// <summary>
    /// Reads the groups in a fixed order (element, attack, hero, job, skill) and turns each checked
    /// toggle into condition values. An All toggle adds every value of its group, and a single
    /// toggle adds one value, or two for hero types.
    /// </summary>
    void OnCompleteLogic()
    {
        
        #region eEleType 要過濾的類型
        // Example: Fire and Dark checked gives m_condition_ele = [Fire, Dark]. All checked gives
        // all seven values, including eAttributes.None.
        for (int i = 0; i < (int)eEleType.Max;i++)
        {
            if(mUI_EleTypeBtn[i].GetComponent<Toggle>().isOn)
            {
                if(i == 0)
                {
                    m_condition_ele.Add(eAttributes.Fire);
                }
                else if(i == 1)
                {
                    m_condition_ele.Add(eAttributes.Water);
                }
                else if (i == 2)
                {
                    m_condition_ele.Add(eAttributes.Earth);
                }
                else if (i == 3)
                {
                    m_condition_ele.Add(eAttributes.Wind);
                }
                else if (i == 4)
                {
                    m_condition_ele.Add(eAttributes.Dark);
                }
                else if (i == 5)
                {
                    m_condition_ele.Add(eAttributes.Light);
                }
                else if (i == 6)
                {
                    m_condition_ele.Add(eAttributes.None);
                }
                else if (i == 7)
                {
                    m_condition_ele.Add(eAttributes.Fire);
                    m_condition_ele.Add(eAttributes.Water);
                    m_condition_ele.Add(eAttributes.Earth);
                    m_condition_ele.Add(eAttributes.Wind);
                    m_condition_ele.Add(eAttributes.Dark);
                    m_condition_ele.Add(eAttributes.Light);
                    m_condition_ele.Add(eAttributes.None);
                }
                else
                {
                    Debug.LogError("不知名的屬性~!!");
                }
            }
        }
        #endregion

        #region eBaseAtkType
        for (int i = 0; i < (int)eBaseAtkType.Max; i++)
        {
            if (mUI_AtkTypeBtn[i].GetComponent<Toggle>().isOn)
            {
                if (i == 0)
                {
                    m_condition_atk.Add(eAttributeType.Matk);
                }
                else if (i == 1)
                {
                    m_condition_atk.Add(eAttributeType.Patk);
                }
                else if (i == 2)
                {
                    m_condition_atk.Add(eAttributeType.Matk);
                    m_condition_atk.Add(eAttributeType.Patk);
                }
                else
                {
                    Debug.LogError("不知名的攻擊類型~!!");
                }
            }
        }
        #endregion


        #region eBaseHeroType
        for (int i = 0; i < (int)eBaseHeroType.Max; i++)
        {
            if(mUI_HeroTypeBtn[i].GetComponent<Toggle>().isOn)
            {
                if(i == 0)
                {
                    m_condition_hero.Add(eRoleSort.Knight_12);
                    m_condition_hero.Add(eRoleSort.Hero);
                }
                else if(i == 1)
                {
                    m_condition_hero.Add(eRoleSort.Monstar_B);
                    m_condition_hero.Add(eRoleSort.Monstar_A);
                }
                else if (i == 2)
                {
                    m_condition_hero.Add(eRoleSort.Knight_12);
                    m_condition_hero.Add(eRoleSort.Hero);
                    m_condition_hero.Add(eRoleSort.Monstar_B);
                    m_condition_hero.Add(eRoleSort.Monstar_A);
                }
                else
                {
                    Debug.LogError("尚未處理的怪物類型~!!");
                }
            }
        }
        #endregion

        #region eBaseJobType - 職業類別
        // The if chain tests indexes out of order, but the mapping is 0 solidier, 1 rogue, 2
        // archer, 3 cleric, 4 mage, and 5 all five.
        for(int i = 0; i < (int)eBaseJobType.Max;i++)
        {
            if(mUI_JobTypeBtn[i].GetComponent<Toggle>().isOn)
            {
                if (i == 2)
                {
                    m_conditon_Job.Add(eJobData.archer);
                }
                else if (i == 3)
                {
                    m_conditon_Job.Add(eJobData.cleric);
                }
                else if (i == 4)
                {
                    m_conditon_Job.Add(eJobData.mage);
                }
                else if (i == 1)
                {
                    m_conditon_Job.Add(eJobData.rogue);
                }
                else if (i == 0)
                {
                    m_conditon_Job.Add(eJobData.solidier);
                }
                else if (i == 5)
                {
                    m_conditon_Job.Add(eJobData.archer);
                    m_conditon_Job.Add(eJobData.cleric);
                    m_conditon_Job.Add(eJobData.mage);
                    m_conditon_Job.Add(eJobData.rogue);
                    m_conditon_Job.Add(eJobData.solidier);
                }
                else
                {
                    Debug.LogError("尚未處理到的類型");
                }
                
            }
        }
        #endregion


        #region eBaseActiveSkillType - 主角技能類型
        for (int i = 0; i < (int)eBaseActiveSkillType.Max; i++)
        {
            if (mUI_ActiveSkillTypeBtn[i].GetComponent<Toggle>().isOn)
            {
                if (i == 0)
                {
                    m_activeskill_use.Add(eActiveSkillType.Interup);
                }
                else if (i == 1)
                {
                    m_activeskill_use.Add(eActiveSkillType.StartCombo);
                }
                else if (i == 2)
                {
                    m_activeskill_use.Add(eActiveSkillType.EndCombo);
                }
                else if (i == 3)
                {
                    m_activeskill_use.Add(eActiveSkillType.Interup);
                    m_activeskill_use.Add(eActiveSkillType.StartCombo);
                    m_activeskill_use.Add(eActiveSkillType.EndCombo);
                }
                else
                {
                    Debug.LogError("尚未處理到的類型");
                }
            }
        }
        #endregion

        #region 設定限制
        // A group with nothing checked would match no role, so the sort is skipped. The callback,
        // if set, gets a new empty list and the view closes. Example: unchecking all three attack
        // toggles leaves m_condition_atk empty and takes this path.
        if ( m_condition_atk.Count == 0 ||
            m_condition_hero.Count == 0 ||
            m_conditon_Job.Count == 0 ||
            m_condition_ele.Count == 0 ||
            m_activeskill_use.Count == 0 )
        {
            if (m_callback != null)
                m_callback(new List<RoleMain>());

            OnEscKeyCalled();
            return;
        }
        #endregion
        #region 設定完成
        // The sorted roles are copied into a new list before the callback, so the caller gets a
        // list separate from the one GetRoleMainSort returned.
        List<RoleMain> cbcbNextList = new List<RoleMain>();
        cbcbNextList.AddRange( Singleton<RoleMainModule>.Ins.GetRoleMainSort(m_sortRoleMainList, m_condition_sex, m_condition_atk, m_condition_hero, m_conditon_Job, m_condition_ele, m_activeskill_use, m_SequenceCondition, m_SequenceOrder));

        if (m_callback != null)
            m_callback(cbcbNextList);

        // Closing comes after the callback, so the caller receives the result before the view is
        // torn down.
        OnEscKeyCalled();
        #endregion
    }


    /// <summary>
    /// 重製
    /// </summary>
    void OnReset()
    {
        // Called by the reset button and by OnCreateUISend, so a freshly supplied panel starts
        // with every group set to All.
        SetDefEleBtn();
        SetDefAtkTypeBtn();
        SetDefHeroTypeBtn();
        SetDefJobTypeBtn();
        SetDefActiveSkillTypeBtn();
    }
    #endregion
    /// <summary>
    /// Expects four arguments in this order: role list, result callback, sort condition, sort
    /// order. A missing or wrongly typed entry throws at the index or the cast. It ends with
    /// OnReset, which uses the toggle arrays from Awake.
    /// </summary>
    public override void OnCreateUISend(params object[] iObject)
    {
        m_sortRoleMainList      = (List<RoleMain>)iObject[0];
        m_callback              = (Action<List<RoleMain>>)iObject[1];
        m_SequenceCondition     = (eSequenceCondition)iObject[2];
        m_SequenceOrder         = (eSequenceOrder)iObject[3];

        OnReset();
    }

    /// <summary>
    /// Plays the back sound, then calls DesrtoyUIView_MySelf to remove the view.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        DesrtoyUIView_MySelf();
    }
    /// <summary>
    /// Destroys the GameObject directly, without the back sound and without going through
    /// DesrtoyUIView_MySelf.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// This view handles no messages or update requests, so both of these overrides are left empty.
    /// </summary>
    public override void OnUIMessage(params object[] iObject)
    {
        
    }
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
       
    }
}
