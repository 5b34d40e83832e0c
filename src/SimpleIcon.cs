/*
 * Shows one prefab icon under this object, keyed by a resource name. A matching child is reused if
 * one exists; otherwise the prefab is loaded asynchronously, and results that no longer match the
 * current name are destroyed. SetIconUseID builds an item, equipment, role or costume icon by id
 * category through the global icon module.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SimpleIcon : SubUIBase
{
    public enum eSimpleIconType
    {
        None = -1,
        ItemIcon = 0,
        RoleIcon,
        EquipIcon,
        GemIcon,
        CustomIcon,
        RankIcon,
        Max
    }


    /// <summary>
    /// m_iconGobj is the child currently shown for m_iconResource. It is null while a load for that
    /// name is pending.
    /// </summary>
    private GameObject m_iconGobj;
    private string m_iconResource = string.Empty;

    public SimpleIcon()
    { }

    private void CreateIcon(Action<GameObject> iCreateCallBack)
    {
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(m_iconResource, (iIconGobj) =>
        {
            // The completion is kept only if this component still exists and the loaded object's
            // name still matches the current resource. A load that finishes after a newer SetIcon
            // is destroyed.
            if (this && iIconGobj.IsSameName(m_iconResource))
            {
                m_iconGobj = iIconGobj;
                Utility.AddChild(iIconGobj, this.gameObject, false);
                if (iCreateCallBack != null)
                {
                    iCreateCallBack(iIconGobj);
                }
            }
            else
            {
                Destroy(iIconGobj);
            }
        }
        , false);
    }

    /// <summary>
    /// Walks every child, hiding those whose names don't match and remembering a match as
    /// m_iconGobj. It returns true if any child matched; with several matches, the last one is
    /// kept.
    /// </summary>
    private bool IsChildExistTargetIcon()
    {
        bool rValue = false;
        foreach (Transform tChild in transform)
        {
            bool tIsOwnTarget = tChild.IsSameName(m_iconResource);
            if (tIsOwnTarget)
            {
                m_iconGobj = tChild.gameObject;
            }
            else
            {
                tChild.gameObject.SetActive(false);
            }
            rValue |= tIsOwnTarget;
        }

        return rValue;
    }

    private bool IsSameIcon(string iIconResource)
    {
        return m_iconResource.Equals(iIconResource);
    }


    public void SetIcon(string iIconResource, Action<GameObject> iCreateCallBack)
    {
        // If the name is new, the method reuses a matching child or starts a load. If it is the
        // same name and the object exists, it re-runs the callback. If it is the same name while a
        // load is pending, it does nothing, because the pending load's callback will run.
        if (!IsSameIcon(iIconResource))
        {
            m_iconResource = iIconResource;
            if (!IsChildExistTargetIcon())
            {
                m_iconGobj = null;
                CreateIcon(iCreateCallBack);
            }
            else
            {
                m_iconGobj.SetActive(true);
                iCreateCallBack(m_iconGobj);
            }
        }
        else if (m_iconGobj)
        {
            iCreateCallBack(m_iconGobj);
        }
    }

    public void SetIcon(string iIconResource)
    {
        // Passes an empty callback so callers that don't need the object can skip one.
        SetIcon(iIconResource, (iIconGobj) => { });
    }

    public void SetRankIcon(int iRank)
    {
        SetIcon(iRank.GetIconByRank(), (iRankIconGO) =>
        {
            // Ranks above 3 show their number and ranks of 0 or less show a dash. Ranks 1 to 3
            // leave the text as it is. int.MaxValue also shows a dash.
            if (iRank < int.MaxValue)
            {
                Transform tRankText = iRankIconGO.transform.Find("Text");
                if (tRankText)
                {
                    if (iRank > 3)
                    {
                        iRankIconGO.transform.Find("Text").gameObject.SetText(iRank.ToString());
                    }
                    else if (iRank <= 0)
                    {
                        iRankIconGO.transform.Find("Text").gameObject.SetText(eGameText.UIPhrase.Global.dash);
                    }
                }
            }
            else
            {
                iRankIconGO.transform.Find("Text").gameObject.SetText(eGameText.UIPhrase.Global.dash);
            }
        });
    }

    // 用通用的方式顯示物品,用於物品的顯示
    public void SetIconUseID(int iID,int iAmount,Action<GameObject,eSimpleIconType> iCallBack = null)
    {
        // Negative amounts become 0; an amount of 0 leaves the item icon's number unset.
        if (iAmount < 0)
        {
            iAmount = 0;
        }

        if (iID.IsItem())
        {
            Item tItem = new Item(iID, iAmount);
            Singleton<GlobalIconModule>.Ins.GetItemIcon(tItem, (iItem, iItemIcon) =>
            {
                if (iAmount > 0)
                {
                    iItemIcon.SetNum(iAmount);
                }
                Utility.AddChild_OnlyMe(iItemIcon.gameObject, this.gameObject);
                if (iCallBack != null)
                {
                    iCallBack(iItemIcon.gameObject, eSimpleIconType.ItemIcon);
                }
            });
        }
        else if (iID.IsEquip())
        {
            // Equipment icons are always built with a count of 1, whatever iAmount is.
            Equip tEquip = new Equip(iID, 1);
            Singleton<GlobalIconModule>.Ins.GetEquipIcon(tEquip, (iEquip, iEquipIcon) =>
            {
                Utility.AddChild_OnlyMe(iEquipIcon.gameObject, this.gameObject);
                if (iCallBack != null)
                {
                    iCallBack(iEquipIcon.gameObject, eSimpleIconType.EquipIcon);
                }
            });
        }
        else if (iID.IsGem())
        {

        }
        else if (iID.IsRoleMain())
        {
            RoleMain tRole = new RoleMain(iID);
            Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(tRole, (iRoleMain, iRoleMainIcon) =>
            {
                // The role icon is switched to its role display before being attached under this
                // object.
                iRoleMainIcon.SetIconType_Role();
                Utility.AddChild_OnlyMe(iRoleMainIcon.gameObject, this.gameObject);
                if (iCallBack != null)
                {
                    iCallBack(iRoleMainIcon.gameObject, eSimpleIconType.RoleIcon);
                }
            }, false, true);
        }
        else if (iID.IsCostumes())
        {
            Costume tCostume = new Costume(iID, 0, eCostumeState.have);
            //直接寫死狀態，讓消費物不用管狀態。
            Singleton<GlobalIconModule>.Ins.GetCostumeIcon(tCostume, (iCostume, iCostumeIcon) =>
            {
                Utility.AddChild_OnlyMe(iCostumeIcon.gameObject, this.gameObject);
                if (iCallBack != null)
                {
                    iCallBack(iCostumeIcon.gameObject, eSimpleIconType.CustomIcon);
                }
            });
        }
        else
        {
            // Ids that match none of the category checks are only logged; no icon is shown.
            Debug.LogWarning("It cant handle for setting id : " + iID);
        }
    }
}
