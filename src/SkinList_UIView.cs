/*
 * Builds the costume list for one role and a summary of up to six wardrobe bonuses. UpdateSkins
 * rebuilds the entries only when the role changes, cloning a hidden template for each costume from
 * CostumeModule; otherwise it refreshes the existing entries. It then fills six name/value text
 * pairs and, after a rebuild or when asked, selects the costume in use or the first one.
 * Selections flow back to the owning SkinShop_UIView through m_skinShowView, which must be set
 * before UpdateSkins because it is copied into each new entry. The shop calls UpdateSelectSkin to
 * mark the chosen entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SkinList_UIView : SubUIBase
{
    /// <summary>
    /// Indexes the list from GetGOs by member value, so the order must match the names passed in
    /// Awake.
    /// </summary>
    private enum enumObjects
    {
        Btn_skinshop_heroskin
        , content
        , Text_ability1
        , Text_ability2
        , Text_ability3
        , Text_ability4
        , Text_ability5
        , Text_ability6
        , Text_ability1_num
        , Text_ability2_num
        , Text_ability3_num
        , Text_ability4_num
        , Text_ability5_num
        , Text_ability6_num
    }

    /// <summary>
    /// Template entry, hidden in Awake and cloned under m_listTop once per costume.
    /// </summary>
    GameObject m_defaultSkinObject;
    GameObject m_listTop;
    Text AllAbilityName_01;
    Text AllAbilityName_02;
    Text AllAbilityName_03;
    Text AllAbilityName_04;
    Text AllAbilityName_05;
    Text AllAbilityName_06;
    Text AllAbilityValue_01;
    Text AllAbilityValue_02;
    Text AllAbilityValue_03;
    Text AllAbilityValue_04;
    Text AllAbilityValue_05;
    Text AllAbilityValue_06;
    /// <summary>
    /// Entries currently under m_listTop, in the order CostumeModule returned the costumes.
    /// </summary>
    List<SpecialSkin_UIView> m_skinList;
    /// <summary>
    /// Role the list was last built for; comparing against it decides between a rebuild and a
    /// refresh.
    /// </summary>
    RoleMain m_selectRole;

    /// <summary>
    /// Assigned by the shop right after AddComponent; NonSerialized keeps Unity from serialising
    /// the reference.
    /// </summary>
    [NonSerialized]
    public SkinShop_UIView m_skinShowView;

    GameObject m_skinRotate;

    void Awake()
    {
        var objList = GetGOs(Enum.GetNames(typeof(enumObjects)));
        m_defaultSkinObject = objList[(int)enumObjects.Btn_skinshop_heroskin];
        m_listTop = objList[(int)enumObjects.content];

        m_skinList = new List<SpecialSkin_UIView>();
        m_defaultSkinObject.SetActive(false);

        #region Role Ability
        AllAbilityName_01 = objList[(int)enumObjects.Text_ability1].GetComponent<Text>();
        AllAbilityName_02 = objList[(int)enumObjects.Text_ability2].GetComponent<Text>();
        AllAbilityName_03 = objList[(int)enumObjects.Text_ability3].GetComponent<Text>();
        AllAbilityName_04 = objList[(int)enumObjects.Text_ability4].GetComponent<Text>();
        AllAbilityName_05 = objList[(int)enumObjects.Text_ability5].GetComponent<Text>();
        AllAbilityName_06 = objList[(int)enumObjects.Text_ability6].GetComponent<Text>();
        AllAbilityValue_01 = objList[(int)enumObjects.Text_ability1_num].GetComponent<Text>();
        AllAbilityValue_02 = objList[(int)enumObjects.Text_ability2_num].GetComponent<Text>();
        AllAbilityValue_03 = objList[(int)enumObjects.Text_ability3_num].GetComponent<Text>();
        AllAbilityValue_04 = objList[(int)enumObjects.Text_ability4_num].GetComponent<Text>();
        AllAbilityValue_05 = objList[(int)enumObjects.Text_ability5_num].GetComponent<Text>();
        AllAbilityValue_06 = objList[(int)enumObjects.Text_ability6_num].GetComponent<Text>();
        #endregion
    }


    /// <summary>
    /// resetSelect forces the initial selection to run again even when the role is unchanged.
    /// </summary>
    public void UpdateSkins(RoleMain role, bool resetSelect = false)
    {
        var isUpdateList = false;

        #region 更新皮肤列表
        // Reference comparison: a different RoleMain instance for the same role still triggers a
        // full rebuild.
        if (m_selectRole != role)
        {
            isUpdateList = true;
            if (m_skinList != null && m_skinList.Count > 0)
            {
                foreach (var item in m_skinList)
                {
                    // Destroy takes effect at the end of the frame; the list is cleared right
                    // after, so the old entries are no longer referenced.
                    Destroy(item.gameObject);
                }
            }
            m_selectRole = role;
            m_skinList.Clear();

            if (m_skinList == null || m_skinList.Count() == 0)
            {
                var roleCostumes = Singleton<CostumeModule>.Ins.GetCostumesByRole(role);
                foreach (var item in roleCostumes)
                {
                    var newSkinObj = Instantiate(m_defaultSkinObject, m_listTop.transform);
                    newSkinObj.SetActive(true);

                    // Each clone gets its entry component at runtime, with OnSelectSkin as its
                    // selection callback.
                    var skinScript = newSkinObj.AddComponent<SpecialSkin_UIView>();
                    skinScript.UpdateSkinData(item, OnSelectSkin);
                    skinScript.m_skinShowView = m_skinShowView;
                    m_skinList.Add(skinScript);
                }
            }
        }
        else
        {
            // Same role: entries are kept and each one re-reads its own costume data.
            foreach (var item in m_skinList)
            {
                item.UpdateSkinData();
            }
        }
        #endregion

        #region 更新说明
        // Only the first six returned properties can be shown; there are six text pairs, at
        // indices 0 to 5.
        var allBuff = Singleton<CostumeModule>.Ins.wardrobeBuffValue(role);
        //如果说明为空则切换到无变装状态
        if (allBuff.Count <= 0)
        {
            Action<Text, Text> SetSkinAbilityDetail = (_name, _value) =>
            {
                _name.text = string.Empty;
                _value.text = string.Empty;
            };

            SetSkinAbilityDetail(AllAbilityName_01, AllAbilityValue_01);
            SetSkinAbilityDetail(AllAbilityName_02, AllAbilityValue_02);
            SetSkinAbilityDetail(AllAbilityName_03, AllAbilityValue_03);
            SetSkinAbilityDetail(AllAbilityName_04, AllAbilityValue_04);
            SetSkinAbilityDetail(AllAbilityName_05, AllAbilityValue_05);
            SetSkinAbilityDetail(AllAbilityName_06, AllAbilityValue_06);

            // With no bonuses, all six pairs are blanked and only the first name slot shows the
            // no-costume phrase.
            AllAbilityName_01.text = GetGameText((eGameText.UIPhrase.CostumesUI.nocostume));
        }
        else
        {
            Action<Text, Text, List<PropertyType>, int> SetSkinAbilityDetail = (_name, _value, _propertys, _index) =>
            {
                // Slots past the list's end are blanked; for example, three bonuses fill slots 1
                // to 3 and clear 4 to 6.
                if (_propertys.Count > _index)
                {
                    _name.text = _propertys[_index].Name;
                    // Ids below 7 show a flat amount. Other ids hold hundredths of a percent: a
                    // Value of 1250 becomes 12.5 and shows "+12.5%", and 300 shows "+3%" because
                    // the format drops trailing zeros.
                    if (_propertys[_index].Id < 7)
                    {
                        _value.text = "+" + _propertys[_index].Value;
                    }
                    else
                    {
                        _value.text = string.Format("+{0:0.##}%", (float)_propertys[_index].Value / 100);
                    }
                }
                else
                {
                    _name.text = string.Empty;
                    _value.text = string.Empty;
                }
            };

            SetSkinAbilityDetail(AllAbilityName_01, AllAbilityValue_01, allBuff, 0);
            SetSkinAbilityDetail(AllAbilityName_02, AllAbilityValue_02, allBuff, 1);
            SetSkinAbilityDetail(AllAbilityName_03, AllAbilityValue_03, allBuff, 2);
            SetSkinAbilityDetail(AllAbilityName_04, AllAbilityValue_04, allBuff, 3);
            SetSkinAbilityDetail(AllAbilityName_05, AllAbilityValue_05, allBuff, 4);
            SetSkinAbilityDetail(AllAbilityName_06, AllAbilityValue_06, allBuff, 5);
        }
        #endregion

        #region  初始化状态
        // After a rebuild or on request, the costume currently in use is preferred, otherwise the
        // first entry. An empty list tells the shop that nothing is selected, so it falls back to
        // the role's base model.
        if (isUpdateList || resetSelect)
        {
            if (m_skinList.Count > 0)
            {
                var firstSkin = m_skinList.FirstOrDefault(x => x.ThisCostume.costumeState == eCostumeState.used);
                if (firstSkin != null)
                    firstSkin.OnSelectClick(true);
                else
                    m_skinList[0].OnSelectClick(true);
            }
            else
            {
                m_skinShowView.OnSelectSkin(null);
            }
        }
        #endregion
    }

    /// <summary>
    /// Callback given to every entry; it forwards the chosen costume to the shop.
    /// </summary>
    void OnSelectSkin(Costume _costume)
    {
        m_skinShowView.OnSelectSkin(_costume);
    }

    /// <summary>
    /// Called by the shop after a selection so each entry can compare itself with selectCostume.
    /// </summary>
    public void UpdateSelectSkin(Costume selectCostume)
    {
        foreach (var item in m_skinList)
        {
            item.UpdateSelectState(selectCostume);
        }
    }
}
