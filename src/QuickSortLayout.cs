/*
 * Drop-down picker for a sort type (eRoleNorm). Awake finds the template row, the list group and
 * the current-choice label, then hides the template and the list; clicking this object toggles the
 * list. Start clones one row per enum value except Empty, in enum order. Choosing a different type
 * updates the label and the chosen marker, saves it to PlayerPrefs when a key is set, and invokes
 * the listener. GetValue_ByLocalKEY sets that key and loads the saved type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuickSortLayout : SubUIBase {

    GameObject m_copy;
    GameObject m_group_quickSort;
    GameObject m_txt_NowQuickSort;
    GameObject m_last_Chosen;

    /// <summary>
    /// Starts as Empty until a stored value is loaded or a row is clicked.
    /// </summary>
    eRoleNorm m_last_eType = eRoleNorm.Empty;

    Action<eRoleNorm> m_clickAction;

    string m_key = string.Empty;

    void Awake() {
        m_copy = GetGO("copy");
        m_group_quickSort = GetGO("SortingList");
        m_txt_NowQuickSort = GetGO("Text");
        gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_IntoQuickSort;

        GetGO(m_copy.transform, "Chosen_Image").SetActive(false);
        m_copy.SetActive(false);
        m_group_quickSort.SetActive(false);
    }

    void Start() {
        foreach (var item in Enum.GetValues(typeof(eRoleNorm))) {

            eRoleNorm eNorm = (eRoleNorm)item;
            // Skipping Empty shifts every later row down one child position relative to the enum's
            // value list.
            if (eNorm == eRoleNorm.Empty) {         // Empty 不顯示
                continue;
            }

            GameObject addOne = Instantiate(m_copy);
            addOne.SetActive(true);

            ExtendFunction.SetText(GetGO(addOne.transform, "Type_Text"), GetTypeName(eNorm));
            addOne.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(eNorm, (iBool, ieNorm) => {
                PlaySE("05_ClickToUse2");

                // Clicking the type that is already current only plays the sound. A different type
                // needs SetOnQuickSortClickListener to have run, because m_clickAction is invoked
                // unchecked.
                if (m_last_eType != ieNorm) {

                    SetNowQuickSort(ieNorm);
                    OnUpdate_TypeBtnChosenState();
                    SaveKeyValue();
                    m_clickAction(ieNorm);
                }
            }, "-1");
            addOne.AddChild(m_group_quickSort, false);
        }
    }
    
    void OnClick_IntoQuickSort() {
        m_group_quickSort.SetActive(!m_group_quickSort.activeSelf);
        // The chosen marker is refreshed on each open, because a type loaded through
        // GetValue_ByLocalKEY does not update it.
        if (m_group_quickSort.activeSelf) {
            PlaySE("01_ClickInto");
            OnUpdate_TypeBtnChosenState();
        } else {
            PlaySE("02_ClickBack");
        }
    }

    void OnUpdate_TypeBtnChosenState() {
        if (m_last_Chosen) {
            m_last_Chosen.SetActive(false);
        }
        // The type's integer value is used directly as the child index, so this relies on the
        // rows, created in enum order, sitting at those positions.
        m_last_Chosen = GetGO(m_group_quickSort.transform.GetChild((int)m_last_eType), "Chosen_Image");
        m_last_Chosen.SetActive(true);
    }

    void SetNowQuickSort(eRoleNorm ieQuickSort) {
        m_last_eType = ieQuickSort;
        ExtendFunction.SetText(m_txt_NowQuickSort, GetTypeName(ieQuickSort));
    }

    string GetTypeName(eRoleNorm ieType) {

        switch (ieType) {
            case eRoleNorm.Level:
                return GetGameText(eGameText.UIPhrase.CharacterGrowth.sort_type_level);
            case eRoleNorm.Quality:
                return GetGameText(eGameText.UIPhrase.CharacterGrowth.sort_type_quality);
            case eRoleNorm.Star:
                return GetGameText(eGameText.UIPhrase.CharacterGrowth.sort_type_star);
            case eRoleNorm.FightingPower:
                return GetGameText(eGameText.UIPhrase.CharacterGrowth.sort_type_fighting);
            case eRoleNorm.Rare:
                return GetGameText(eGameText.UIPhrase.CharacterGrowth.rarity);
            case eRoleNorm.Team:
                return GetGameText(eGameText.UIPhrase.SpecialWord.team);
            default:
                // Types without a case, such as Empty, show an empty label.
                return string.Empty;
        }
    }

    void SaveKeyValue() {
        // Nothing is saved until GetValue_ByLocalKEY has supplied a non-empty key.
        if (!string.IsNullOrEmpty(m_key)) {
            Singleton<PlayerPrefsModule>.Ins.SetInt(m_key, (int)m_last_eType);
        }
    }

    public void SetOnQuickSortClickListener(Action<eRoleNorm> iClickAction) {
        m_clickAction = iClickAction;
    }

    /// <summary>
    /// With a non-empty key, this remembers the key and loads the stored int (default 0), casts it
    /// to eRoleNorm and updates the label without notifying the listener. An empty key leaves both
    /// the key and the type unchanged.
    /// </summary>
    public eRoleNorm GetValue_ByLocalKEY(string iKEY) {
        if (!string.IsNullOrEmpty(iKEY)) {
            m_key = iKEY;
            SetNowQuickSort((eRoleNorm)Singleton<PlayerPrefsModule>.Ins.GetInt(m_key, 0));
        }
        return GetCurrentType();
    }

    public eRoleNorm GetCurrentType() {
        return m_last_eType;
    }
}
