/*
 * Turns an Equip into an icon. Awake caches three child roots, hides every control listed in
 * eEquipControls and sets the equipped label. InitEquipIcon then stores the equip and callback,
 * clears three readiness flags, and starts asynchronous prefab loads for the picture, the quality
 * frame and, when the equip has an element, the element badge. Each load callback attaches its
 * prefab only if its asset ID still matches the latest request, sets its flag, and runs
 * CheckAllSubLoadReady_AndOutCallBack. That method calls the external callback when all three
 * flags are true. Level, stars and the status overlays are set synchronously; Set_OnlyIconPic must
 * run before InitEquipIcon for level and stars to be skipped.
 */
using System;
using UnityEngine;

/// <summary>
/// 裝備ICON物件
/// </summary>
public class EquipIcon : IconBase
{
    /// <summary>
    /// Parent for the loaded picture prefab; also the null guard in the picture load callback.
    /// </summary>
    private GameObject m_iconPictureRoot;
    /// <summary> 品質框</summary>
    private GameObject m_QuilityBoxRoot;
    /// <summary> 屬性</summary>
    private GameObject m_attributeRoot;

    /// <summary> 裝備資料</summary>
    private Equip m_Equip;

    #region ■■■元件初始化 相關設定■■■
    /// <summary>
    /// Readiness flags: SetAllSubLoadStatusFalse clears them, the load callbacks set them, and
    /// CheckAllSubLoadReady_AndOutCallBack reads them.
    /// </summary>
    private bool m_iconReady;
    private bool m_QuilityReady;
    private bool m_attributeReady;
    /// <summary>
    /// Asset ID of the newest picture request. A load that returns with a different ID
    /// (case-insensitive) is destroyed. Example: Init with "A", then "B"; if "A" arrives after
    /// that, "a" != "b", so it is discarded.
    /// </summary>
    private string m_last_IconAssetID = string.Empty;
    private string m_last_QualityAssetID = string.Empty;
    /// <summary>
    /// Unlike the other two it starts null, but it is assigned before its load is requested, so the
    /// callback comparison always sees a value.
    /// </summary>
    private string m_last_AttributeAssetID;
    /// <summary>
    /// May be null, in which case the readiness check never calls anything.
    /// </summary>
    private Action<Equip, EquipIcon> m_outCallBack;
    #endregion

    /// <summary>
    /// Set by Set_OnlyIconPic; InitEquipIcon reads it to skip SetLv and SetStars, which would
    /// re-show Lv and StarAll.
    /// </summary>
    private bool m_isOnlyIconPic = false;

    private void Awake()
    {
        // The roots are cached before SetAllControls_Close_init deactivates them, so the fields
        // keep valid references while the objects are hidden.
        m_iconPictureRoot = GetGO(this.transform, eEquipControls.icon_img_root.ToString());
        m_QuilityBoxRoot = GetGO(this.transform, eEquipControls.icon_Qualitybox_root.ToString());
        m_attributeRoot = GetGO("battleelement_Root");
        SetAllControls_Close_init();
        // The equipped label text is set only here; Set_OnEquipStatus later just toggles its
        // parent.
        ExtendFunction.SetText(GetGO(GetGO("onEquipStatus").transform, "on_Text"), eGameText.UIPhrase.CharacterGrowth.equiping);
    }

    private void SetAllControls_Close_init()
    {
        // Walks every enum value and hides the child whose name equals the value's name. Dark goes
        // through SetDarkState. A value added without a case only logs an error and stays visible.
        foreach (eEquipControls itemControlEnum in Enum.GetValues(typeof(eEquipControls)))
        {
            switch (itemControlEnum)
            {
                case eEquipControls.icon_img_root:
                    GetGO(eEquipControls.icon_img_root.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.icon_Qualitybox_root:
                    GetGO(eEquipControls.icon_Qualitybox_root.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.Lv:
                    GetGO(eEquipControls.Lv.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.StarAll:
                    GetGO(eEquipControls.StarAll.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.offEquipedStatus:
                    GetGO(eEquipControls.offEquipedStatus.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.onEquipStatus:
                    GetGO(eEquipControls.onEquipStatus.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.UpStatus:
                    GetGO(eEquipControls.UpStatus.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.CheckStatus:
                    GetGO(eEquipControls.CheckStatus.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.select_Status:
                    GetGO(eEquipControls.select_Status.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.Dark:
                    SetDarkState(false);
                    break;
                default:
                    Debug.LogError(itemControlEnum + "尚未定義關閉的實做方法");
                    break;
            }
        }
    }

    /// <summary>
    /// 設定所有子項目 非同步讀檔 的狀態為false (含icon,品質)
    /// </summary>
    private void SetAllSubLoadStatusFalse()
    {
        m_iconReady = false;
        m_QuilityReady = false;
        m_attributeReady = false;
    }

    /// <summary>
    /// 檢查所有子項目 非同步讀檔 的狀態作外拋
    /// </summary>
    private void CheckAllSubLoadReady_AndOutCallBack()
    {
        // When the equip has no element, ChangeAttributeIcon sets the attribute flag
        // synchronously, so only the picture and frame loads gate the callback.
        if (m_iconReady && m_QuilityReady && m_attributeReady && m_outCallBack != null)
        {
            m_outCallBack(m_Equip, this);
        }
    }

    /// <summary>
    /// Can be called again on the same icon to rebind it. Resetting the flags and recording the
    /// newest asset IDs lets loads from an earlier call be discarded.
    /// </summary>
    public void InitEquipIcon(Equip iEquip, Action<Equip, EquipIcon> iOutCallBack = null)
    {
        if (iEquip == null)
        {
            Debug.LogError("英雄角色元件，Init傳入資料是Null");
        }

        m_outCallBack = iOutCallBack;
        m_Equip = iEquip;
        // Flags are cleared before any load starts, so readiness left over from a previous Init
        // cannot count toward this one.
        SetAllSubLoadStatusFalse();
        CheckAndSet_IconDebugText(iEquip.equipID.ToString(), iEquip.EquipDataSetting.iconAssetID);
        ChangeIconPicture(iEquip.EquipDataSetting.iconAssetID, CheckAllSubLoadReady_AndOutCallBack);
        
        // The quality ID from the equip setting is the primary key into the QualityTypeData table,
        // which supplies the frame asset ID.
        int iQualityTypeId = iEquip.EquipDataSetting.GetQuality();
        var iQualityTypeData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<QualityTypeData>(ExcelEnum.QualityTypeData.qualityTypeID, iQualityTypeId);
        string iQualityAssetID = iQualityTypeData.qualityFrameAssetID;
        ChangeQualityBox(iQualityAssetID, CheckAllSubLoadReady_AndOutCallBack);

        // ChangeAttributeIcon reads m_Equip rather than a parameter, so the assignment above must
        // come first.
        ChangeAttributeIcon();
        SetExceedStateAndPassiveIcon(iEquip.EquipDataSetting);
        if (!m_isOnlyIconPic)
        {
            SetLv(iEquip.equipLV);
            SetStars(iEquip.EquipDataSetting.GetStars());
        }
        // GetorAddComponent reuses an existing long-press tip on re-init and only refreshes its
        // equip ID and serial.
        gameObject.GetorAddComponent<Global_MainUI_LongPress_Tip>().SetData(iEquip.equipID, iEquip.numberSerialID);
    }

    /// <summary>
    /// The skill frame shows when the setting has an equipSkill, and icon_Second shows when m_Equip
    /// (not the parameter) exceeds. Group shows if either is visible.
    /// </summary>
    private void SetExceedStateAndPassiveIcon(EquipData iItemId)
    {
        var icon_Qualitybox_Skill = GetGO("icon_Qualitybox_Skill");
        icon_Qualitybox_Skill.SetActive(iItemId.equipSkill != null);
        GetGO("icon_Second").SetActive(GetEquipData().IsExceed());
        // Reads activeSelf only after both children were set, so Group follows their new state.
        GetGO("Group").SetActive(GetGO("icon_Second").activeSelf || icon_Qualitybox_Skill.activeSelf);
    }

    /// <summary>
    /// 更換 中間圖檔
    /// </summary>
    /// <param name="iIconAssetID"></param>
    private void ChangeIconPicture(string iIconAssetID, Action iCallback)
    {
        // A "-1" ID is only logged; the load is still requested.
        if (iIconAssetID == "-1")
        {
            Debug.LogError("要讀取的資源圖不存在");
        }

        // Recorded before the request so the callback compares against the newest ID, even if an
        // older load finishes later.
        m_last_IconAssetID = iIconAssetID;
        // The root becomes visible immediately, before its prefab arrives.
        GetGO("icon_img_root").gameObject.SetActive(true);
        UIPrefabCreatorModule.Ins.CreateSimplePrefab_withCustomObj(iIconAssetID, iIconAssetID, delegate (GameObject iNewIconPicture, string iCustomStr)
        {
            //當realIconGo被設定成iconBoard子物件
            //而刷新的速度遠快於destroy時，
            //生出的新Go要刪掉，因為反正也會被刪掉
            if (m_iconPictureRoot != null && iCustomStr.ToLower() == m_last_IconAssetID.ToLower())
            {
                Utility.AddChild_OnlyMe(iNewIconPicture, m_iconPictureRoot);
                // The flag is set only when a callback was given; InitEquipIcon always passes one.
                if (null != iCallback)
                {
                    m_iconReady = true;
                    iCallback();
                }
            }
            else
            {
                // Reached when the root is gone or a newer request replaced this one.
                UnityEngine.Object.Destroy(iNewIconPicture);
            }
        });
    }

    private void ChangeQualityBox(string iQualityAssetID, Action iCallback)
    {
        if (iQualityAssetID == "-1")
        {
            Debug.LogError("要讀取的資源圖不存在");
        }

        m_last_QualityAssetID = iQualityAssetID;
        GetGO("icon_Qualitybox_root").gameObject.SetActive(true);
        UIPrefabCreatorModule.Ins.CreateSimplePrefab_withCustomObj(iQualityAssetID, iQualityAssetID, delegate (GameObject iQualityBoxGo, string iCustomStr)
        {
            //當realIconGo被設定成iconBoard子物件
            //而刷新的速度遠快於destroy時，
            //生出的新Go要刪掉，因為反正也會被刪掉
            if (this.m_QuilityBoxRoot != null && iCustomStr.ToLower() == m_last_QualityAssetID.ToLower())
            {
                // Strips and keeps the frame's material so SetHighlightFrame can restore it later.
                SetHighligtMaterial(iQualityBoxGo);
                Utility.AddChild_OnlyMe(iQualityBoxGo, m_QuilityBoxRoot);
                if (null != iCallback)
                {
                    m_QuilityReady = true;
                    iCallback();
                }
            }
            else
            {
                UnityEngine.Object.Destroy(iQualityBoxGo);
            }
        });
    }

    /// <summary>
    /// 需求元素圖
    /// </summary>
    private void ChangeAttributeIcon()
    {
        // Badge visibility follows IsHaveElement, and the branch below then reads that same
        // activeSelf.
        m_attributeRoot.SetActive(m_Equip.IsHaveElement);
        if (m_attributeRoot.activeSelf)
        {
            m_last_AttributeAssetID = m_Equip.Element.elementAssetId;
            // A NullDataOnSetting asset ID is only logged, and the load proceeds.
            if (m_last_AttributeAssetID.Equals(RPS_Const.NullDataOnSetting.ToString()))
            {
                Debug.LogError("要讀取的資源圖不存在");
            }
            UIPrefabCreatorModule.Ins.CreateSimplePrefab_withCustomObj(m_last_AttributeAssetID, m_last_AttributeAssetID,
                delegate (GameObject iNewIconPicture, string iCustomStr)
                {
                    //當realIconGo被設定成iconBoard子物件
                    //而刷新的速度遠快於destroy時，
                    //生出的新Go要刪掉，因為反正也會被刪掉
                    if (m_attributeRoot && iCustomStr.ToLower() == m_last_AttributeAssetID.ToLower())
                    {
                        Utility.AddChild_OnlyMe(iNewIconPicture, m_attributeRoot);
                        m_attributeReady = true;
                        CheckAllSubLoadReady_AndOutCallBack();
                    }
                    else
                    {
                        UnityEngine.GameObject.Destroy(iNewIconPicture);
                    }
                });
        }
        else
        {
            // No element: marked ready right away, so readiness depends only on the picture and
            // frame.
            m_attributeReady = true;
        }
    }

    /// <summary>
    /// 設定星級數
    /// </summary>
    /// <param name="iStarNum"></param>
    public void SetStars(int iStarNum)
    {
        GetGO("StarAll").SetActive(true);
        // Shows StarAll and hands the count to a StarAll component that draws it.
        GetGO("StarAll").AddComponent<StarAll>().SetStars(iStarNum);
    }

    /// <summary>
    /// 設定裝備等級
    /// </summary>
    /// <param name="iLv"></param>
    public void SetLv(int iLv)
    {
        //取得裝備等級的最大值
        int EquipMaxLv = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 124).value;

        // All three texts are hidden first, then one case shows its own. Example with a max of 30:
        // level 30 shows only the max text; level 12 shows "Lv" and "12"; 0 or 31 only logs,
        // leaving Lv visible but empty.
        GetGO("Lv").SetActive(true);
        GetGO("Lv_Text_Max").SetActive(false);
        GetGO("Lv_Text").SetActive(false);
        GetGO("LvNum_Text").SetActive(false);
        if (iLv == EquipMaxLv)
        {
            GetGO("Lv_Text_Max").SetActive(true);
            GetGO("Lv_Text_Max").GetComponent<UnityEngine.UI.Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.max_text));

        }
        else if (iLv >= 1 && iLv < EquipMaxLv)
        {
            GetGO("Lv_Text").SetActive(true);
            GetGO("LvNum_Text").SetActive(true);
            GetGO("Lv_Text").GetComponent<UnityEngine.UI.Text>().text = "Lv";
            GetGO("LvNum_Text").GetComponent<UnityEngine.UI.Text>().text = iLv.ToString();
        }
        else
        {
            Debug.LogError("裝備Lv範圍錯誤，目前：" + iLv + "，最高：" + EquipMaxLv);
        }
    }

    /// <summary>
    /// 設定覆蓋的檢查框(用於界面鎖定，看過圖鑑)
    /// </summary>
    /// <param name="iShow"></param>
    public void SetCheckStatus(bool iShow)
    {
        GetGO("CheckStatus").SetActive(iShow);
    }

    /// <summary>
    /// 是否為覆蓋的檢查框狀態(用於界面鎖定，看過圖鑑)
    /// </summary>
    /// <returns></returns>
    public bool IsCheckStatus()
    {
        // activeInHierarchy is false whenever any ancestor is inactive, not only when this
        // object's own flag is off.
        return GetGO("CheckStatus").activeInHierarchy;
    }

    /// <summary>
    /// 設定覆蓋的讀取狀態(會出現Loading圖示)
    /// </summary>
    public void SetSelectStatus(bool iShow)
    {
        GetGO("select_Status").SetActive(iShow);
    }
    public bool IsSelectStatus()
    {
        return GetGO("select_Status").activeInHierarchy;
    }

    public void Set_OnEquipStatus(bool iShow)
    {
        GetGO("onEquipStatus").SetActive(iShow);
    }

    public bool Is_OnEquipStatus()
    {
        return GetGO("onEquipStatus").activeInHierarchy;
    }

    public void Set_offEquipedStatus(bool iShow)
    {
        GetGO("offEquipedStatus").SetActive(iShow);
    }
    public bool Is_offEquipedStatus()
    {
        return GetGO("offEquipedStatus").activeInHierarchy;
    }


    public void Set_UpStatus(bool iShow)
    {
        GetGO("UpStatus").SetActive(iShow);
    }

    /// <summary>
    /// Keeps the picture, frame and Debug children. The Status child stays active but all its
    /// children are hidden; every other direct child is hidden.
    /// </summary>
    public void Set_OnlyIconPic()
    {
        m_isOnlyIconPic = true;
        foreach (Transform item in this.transform)
        {
            if (item.name == eEquipControls.icon_img_root.ToString() ||
                item.name == eEquipControls.icon_Qualitybox_root.ToString() ||
                item.name == "Debug")
            {
                continue;
            }
            else if(item.name == "Status")
            {
                foreach (Transform statusChild in item.gameObject.transform)
                {
                    statusChild.gameObject.SetActive(false);
                }
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    public void Set_FateStatus(bool iShow)
    {
        GetGO("LineStatus").SetActive(iShow);
    }

    public bool Is_UpStatus()
    {
        return GetGO("UpStatus").activeInHierarchy;
    }

    public void SetDarkState(bool iIsDark)
    {
        GetGO("Dark").SetActive(iIsDark);
    }

    public Equip GetEquipData()
    {
        return m_Equip;
    }

    /// <summary>
    /// Each value's name must equal a child object's name, because lookups use ToString.
    /// </summary>
    private enum eEquipControls
    {
        icon_img_root,
        icon_Qualitybox_root,
        Lv,
        StarAll,
        offEquipedStatus,
        onEquipStatus,
        UpStatus,
        CheckStatus,
        select_Status,
        Dark,
    }

    /// <summary>
    /// Gold gets the gold particle; any other quality at or above Purple gets the purple one; lower
    /// qualities get none. The named child acts as a template: it is cloned, activated and parented
    /// under the frame root.
    /// </summary>
    public void SetHighlightPartical()
    {
        string iAssetID = string.Empty;
        if (m_Equip.eQuality == eQualityTypeData.Gold)
        {
            iAssetID = "Particle_Gold";
        }
        else if (m_Equip.eQuality >= eQualityTypeData.Purple)
        {
            iAssetID = "Particle_Purple";
        }

        if (string.IsNullOrEmpty(iAssetID) == false)
        {
            GameObject go = UnityEngine.Object.Instantiate(GetGO(iAssetID));
            go.SetActive(true);
            Utility.AddChild(go, m_QuilityBoxRoot);
        }
    }

    public void SetClickEvent_Change(Action iOnClick_Change)
    {
        // The assignment replaces any earlier handler, so only the latest action runs.
        GetGO("change").GetorAddComponent<BtnClickEvent>().OnBtnClickCall = iOnClick_Change;
    }

    public void SetChangeState(bool iIsChange)
    {
        GetGO("change").SetActive(iIsChange);
    }

}
