/*
 * Shows a Gem as an icon by converting it to an Item and reading the Item's settings. Two
 * asynchronous loads, the picture and the quality frame, must both finish before the external
 * callback runs. Their roots are activated only inside the load callbacks, so they stay hidden
 * until a current load arrives. Init also sets the chip/mix badge by use type and the skill and
 * exceed markers. SetNum, SetNum_need and SetNum_use pick among four count texts after
 * CloseAllNum. InitGemIcon resets the two zero-count toggles, so set them after Init and before
 * SetNum.
 */
using System;
using UnityEngine;

/// <summary>
/// 寶石ICON物件
/// </summary>
public class GemIcon : IconBase
{
    private GameObject m_iconPictureRoot;
    private GameObject m_QuilityBoxRoot;

    /// <summary> 寶石資料</summary>
    private Gem m_Gem;
    /// <summary>
    /// Built from m_Gem in InitGemIcon; the settings, quality and conversions all read from it.
    /// </summary>
    private Item m_item;

    #region ■■■元件初始化 相關設定■■■
    private bool m_iconReady;
    private bool m_QuilityReady;
    private string m_last_IconAssetID = string.Empty;
    private string m_last_QualityAssetID = string.Empty;
    private Action<Gem, GemIcon> m_outCallBack;

    /// <summary>
    /// Public toggles read only by SetNum.
    /// </summary>
    public bool IsUseGrayBg_WhenNumIsZero;
    public bool IsSpecialTextColor_WhenNumIsZero;
    #endregion

    private void Awake()
    {
        m_iconPictureRoot = GetGO(this.transform, eEquipControls.icon_img_root.ToString());
        m_QuilityBoxRoot = GetGO(this.transform, eEquipControls.icon_Qualitybox_root.ToString());
        // Also hides the picture and frame roots, which come back only when their loads complete.
        SetAllControls_Close();
    }

    private void SetAllControls_Close()
    {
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
                // This eEquipControls is GemIcon's own private enum, separate from EquipIcon's.
                case eEquipControls.chip:
                    GetGO(eEquipControls.chip.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.mix:
                    GetGO(eEquipControls.mix.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.CheckStatus:
                    GetGO(eEquipControls.CheckStatus.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.ItemNum:
                    GetGO(eEquipControls.ItemNum.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.select_Status:
                    GetGO(eEquipControls.select_Status.ToString()).gameObject.SetActive(false);
                    break;
                case eEquipControls.zero_Bg:
                    GetGO(eEquipControls.zero_Bg.ToString()).gameObject.SetActive(false);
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
    }

    /// <summary>
    /// 檢查所有子項目 非同步讀檔 的狀態作外拋
    /// </summary>
    private void CheckAllSubLoadReady_AndOutCallBack()
    {
        // Only two loads gate the callback here; there is no element badge.
        if (m_iconReady && m_QuilityReady && m_outCallBack != null)
        {
            m_outCallBack(m_Gem, this);
        }
    }

    public void InitGemIcon(Gem iGem, Action<Gem, GemIcon> iOutCallBack = null)
    {
        if (iGem == null)
        {
            Debug.LogError("英雄角色元件，Init傳入資料是Null");
        }

        IsUseGrayBg_WhenNumIsZero = false;
        IsSpecialTextColor_WhenNumIsZero = false;
        m_outCallBack = iOutCallBack;
        m_Gem = iGem;

        // Everything after this line reads m_item, not m_Gem.
        m_item = iGem.ToItem();

        SetAllSubLoadStatusFalse();
        CheckAndSet_IconDebugText(m_item.itemID.ToString(), m_item.ItemDataSetting.iconAssetID);
        ChangeIconPicture(m_item.ItemDataSetting.iconAssetID, CheckAllSubLoadReady_AndOutCallBack);

        SetPasiveIcon(m_item.ItemDataSetting.itemID);
        SetExceedIcon();

        // The frame asset comes from GetGeneralFrameAssetID with the quality cast to the enum, not
        // from a table lookup as in EquipIcon.
        string iQualityAssetID = RPSUtility.Logic.GetGeneralFrameAssetID((eQualityTypeData)m_item.ItemDataSetting.GetQuality());
        ChangeQualityBox(iQualityAssetID, CheckAllSubLoadReady_AndOutCallBack);
        SetItemType((eItemUseType)m_item.ItemDataSetting.useType);

        gameObject.GetorAddComponent<Global_MainUI_LongPress_Tip>().SetData(m_Gem.TypeID, m_Gem.SerialID);
    }

    private void SetPasiveIcon(int iItemId)
    {
        EquipData iequipData = RPSUtility.Convert.ToEquipData(m_item);
        var passvieIcon = GetGO("icon_Qualitybox_Skill");
        // Hidden when the item does not convert to EquipData or has no skill.
        passvieIcon.SetActive(iequipData != null && iequipData.equipSkill != null);
    }

    private void SetExceedIcon()
    {
        EquipData iequipData = RPSUtility.Convert.ToEquipData(m_item);
        // && binds tighter than ||, so it shows when (the data exists and exceeds) or the item is
        // an exceed material.
        GetGO("icon_Second").SetActive(iequipData != null && iequipData.IsExceed() || m_item.ItemDataSetting.IsMaterial_ExceedEq());
    }

    private void SetItemType(eItemUseType itemUseType)
    {
        // Compose books show mix; pieces and role pieces show chip; every other type hides both.
        switch (itemUseType)
        {
            case eItemUseType.composebooks:
                {
                    GetGO(eEquipControls.chip.ToString()).gameObject.SetActive(false);
                    GetGO(eEquipControls.mix.ToString()).gameObject.SetActive(true);
                }
                break;
            case eItemUseType.pieces:
            case eItemUseType.rolePieces:
                {
                    GetGO(eEquipControls.chip.ToString()).gameObject.SetActive(true);
                    GetGO(eEquipControls.mix.ToString()).gameObject.SetActive(false);
                }
                break;
            default:
                {
                    GetGO(eEquipControls.chip.ToString()).gameObject.SetActive(false);
                    GetGO(eEquipControls.mix.ToString()).gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// 更換 中間圖檔
    /// </summary>
    /// <param name="iIconAssetID"></param>
    private void ChangeIconPicture(string iIconAssetID, Action iCallback)
    {
        if (iIconAssetID == "-1")
        {
            Debug.LogError("要讀取的資源圖不存在");
        }

        m_last_IconAssetID = iIconAssetID;
        UIPrefabCreatorModule.Ins.CreateSimplePrefab_withCustomObj(iIconAssetID, iIconAssetID, delegate (GameObject iNewIconPicture, string iCustomStr)
        {
            //當realIconGo被設定成iconBoard子物件
            //而刷新的速度遠快於destroy時，
            //生出的新Go要刪掉，因為反正也會被刪掉
            if (m_iconPictureRoot != null && iCustomStr.ToLower() == m_last_IconAssetID.ToLower())
            {
                Utility.AddChild_OnlyMe(iNewIconPicture, m_iconPictureRoot);
                if (null != iCallback)
                {
                    // The root is activated only after a current load with a callback, so
                    // discarded loads leave it hidden.
                    GetGO("icon_img_root").gameObject.SetActive(true);
                    m_iconReady = true;
                    iCallback();
                }
            }
            else
            {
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
        UIPrefabCreatorModule.Ins.CreateSimplePrefab_withCustomObj(iQualityAssetID, iQualityAssetID, delegate (GameObject iQualityBoxGo, string iCustomStr)
        {
            //當realIconGo被設定成iconBoard子物件
            //而刷新的速度遠快於destroy時，
            //生出的新Go要刪掉，因為反正也會被刪掉
            if (this.m_QuilityBoxRoot != null && iCustomStr.ToLower() == m_last_QualityAssetID.ToLower())
            {
                SetHighligtMaterial(iQualityBoxGo);
                Utility.AddChild_OnlyMe(iQualityBoxGo, m_QuilityBoxRoot);
                if (null != iCallback)
                {
                    GetGO(eEquipControls.icon_Qualitybox_root.ToString()).gameObject.SetActive(true);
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
    /// All four texts sit under ItemNum; each SetNum variant clears them first so only its chosen
    /// texts show.
    /// </summary>
    private void CloseAllNum()
    {
        GetGO("chip_Text_Enough").gameObject.SetActive(false);
        GetGO("chip_Text_NotEnough").gameObject.SetActive(false);
        GetGO("chip_Text_MonthorNum").gameObject.SetActive(false);
        GetGO("chip_Text_NormalNum").gameObject.SetActive(false);
    }

    public void SetNum(int iOwnedNum)
    {
        CloseAllNum();
        GetGO("ItemNum").gameObject.SetActive(true);
        // Example: 0 owned with the special color on shows NotEnough "x0"; 5 owned shows NormalNum
        // "x5". Negative counts fall into the first branch too.
        if (iOwnedNum <= 0 && IsSpecialTextColor_WhenNumIsZero)
        {
            GetGO("chip_Text_NotEnough").gameObject.SetActive(true);
            GetGO("chip_Text_NotEnough").GetComponent<UnityEngine.UI.Text>().text = "x" + iOwnedNum;
        }
        else
        {
            GetGO("chip_Text_NormalNum").gameObject.SetActive(true);
            GetGO("chip_Text_NormalNum").GetComponent<UnityEngine.UI.Text>().text = "x" + iOwnedNum;
        }


        // The gray background is decided separately from the text color, by its own toggle.
        if (iOwnedNum <= 0 && IsUseGrayBg_WhenNumIsZero)
        {
            GetGO("zero_Bg").SetActive(true);
        }
        else
        {
            GetGO("zero_Bg").SetActive(false);
        }
    }

    public void SetNum_need(int iOwnedNum, int iNeedNum)
    {
        CloseAllNum();
        GetGO("ItemNum").gameObject.SetActive(true);
        if (iOwnedNum < 0)
        {
            Debug.LogError("物品擁有量錯誤：" + iOwnedNum);
        }

        if (iNeedNum < 0)
        {
            Debug.LogError("物品需求量錯誤：" + iNeedNum);
        }
        GameObject go = null;
        // Example: own 3, need 5 shows NotEnough "3" and "/5"; own 5, need 5 shows Enough.
        // Negative values are logged but still displayed.
        if (iOwnedNum >= iNeedNum)
        {
            go = GetGO("chip_Text_Enough");
        }
        else
        {
            go = GetGO("chip_Text_NotEnough");
        }

        go.SetActive(true);
        go.GetComponent<UnityEngine.UI.Text>().text = iOwnedNum.ToString();

        GetGO("chip_Text_MonthorNum").SetActive(true);
        GetGO("chip_Text_MonthorNum").GetComponent<UnityEngine.UI.Text>().text = "/" + iNeedNum;
    }

    public void SetNum_use(int iUseNum, int iOwnedNum)
    {
        CloseAllNum();

        GetGO("ItemNum").gameObject.SetActive(true);
        if (iOwnedNum < 0)
        {
            Debug.LogError("物品擁有量錯誤：" + iOwnedNum);
        }

        if (iUseNum < 0)
        {
            Debug.LogError("物品使用量錯誤：" + iUseNum);
        }

        // Using more than owned is only logged; the count still uses the Enough style.
        if (iUseNum > iOwnedNum)
        {
            Debug.LogError("物品使用量 > 擁有量：" + String.Format("{0}/{1}", iUseNum, iOwnedNum));
        }
        GetGO("chip_Text_Enough").SetActive(true);
        GetGO("chip_Text_Enough").GetComponent<UnityEngine.UI.Text>().text = iUseNum.ToString();

        GetGO("chip_Text_MonthorNum").SetActive(true);
        GetGO("chip_Text_MonthorNum").GetComponent<UnityEngine.UI.Text>().text = "/" + iOwnedNum;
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
        return GetGO("CheckStatus").activeInHierarchy;
    }

    /// <summary>
    /// 設定覆蓋的讀取狀態(會出現Loading圖示)
    /// </summary>
    public void SetSelectStatus(bool iShow)
    {
        GetGO("select_Status").SetActive(iShow);
    }

    public void Set_FateStatus(bool iShow)
    {
        GetGO("LineStatus").SetActive(iShow);
    }

    public bool IsSelectStatus()
    {
        return GetGO("select_Status").activeInHierarchy;
    }

    public int GetGemID()
    {
        return m_Gem.TypeID;
    }

    public void SetHighlightPartical()
    {
        string iAssetID = string.Empty;
        // Same rule as EquipIcon, but reads quality from m_item.
        if (m_item.eQuality == eQualityTypeData.Gold)
        {
            iAssetID = "Particle_Gold";
        }
        else if (m_item.eQuality >= eQualityTypeData.Purple)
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

    public void SetDarkState(bool iIsDark)
    {
        GetGO("Dark").SetActive(iIsDark);
    }

    private enum eEquipControls
    {
        icon_img_root,
        icon_Qualitybox_root,
        chip,
        mix,
        CheckStatus,
        ItemNum,
        select_Status,
        zero_Bg,
        Dark,
    }

}
