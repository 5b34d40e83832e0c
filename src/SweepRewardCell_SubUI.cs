/*
 * Builds one row of sweep results: a title text plus one reward icon per item, equipment, role and
 * converted role in a GetObjClass. Awake looks up the row's named children into an array indexed
 * by eMain, hides them and attaches RewardLayout to the hidden reward template. Each reward then
 * clones that template under the scroll root. The clone's RewardLayout shows an item icon root, a
 * role icon root, or both with an animated switch. One of the Init overloads fills the row after
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using com.teldatia.game.protobuf;

public class SweepRewardCell_SubUI : SubUIBase
{
    //property
    #region gameObject list
    protected GameObject[] m_gameObjectList;
    #endregion gameObject list

    /// <summary>
    /// These values are indices into m_gameObjectList and must follow the order of the names passed
    /// to GetGOs in Awake.
    /// </summary>
    private enum eMain
    {
        Txt_Nember = 0,
        Txt_EXP = 1,
        Txt_Money = 2,
        Obj_Money = 3,
        Element_Reward = 4,
        ScrollRoot_Reward = 5,
    }

    /// <summary>
    /// Holds the roles shown as converted items. Only the three-argument Init sets it, and
    /// SetGetObjClass reads it after the normal rewards.
    /// </summary>
    private GetObjClass m_transferToItem;

    /// <summary>
    /// A per-icon controller carried on the reward template and copied into every clone.
    /// </summary>
    class RewardLayout : MonoBehaviour
    {
        private Animator m_anima;

        private GameObject m_root_ObjIcon;

        private GameObject m_root_RoleIcon;

        private CacheIcon_SubUI m_cacheIcon_SubUI;

        private CacheRoleIcon_SubUI m_cacheRoleIcon;

        private void Awake()
        {
            m_root_ObjIcon = transform.Find("Shred_Root").gameObject;
            m_root_RoleIcon = transform.Find("Hero_Root").gameObject;
            m_anima = GetComponent<Animator>();
            m_cacheIcon_SubUI = m_root_ObjIcon.AddComponent<CacheIcon_SubUI>();
            m_cacheRoleIcon = m_root_RoleIcon.AddComponent<CacheRoleIcon_SubUI>();
        }

        /// <summary>
        /// All three display modes set IsSwitch on the Animator. Only the transfer mode sets it to
        /// true and keeps both roots active.
        /// </summary>
        private void ToObjIcon()
        {
            m_anima.SetBool("IsSwitch", false);
            m_root_ObjIcon.SetActive(true);
            m_root_RoleIcon.SetActive(false);
        }

        private void ToRoleIcon()
        {
            m_anima.SetBool("IsSwitch", false);
            m_root_ObjIcon.SetActive(false);
            m_root_RoleIcon.SetActive(true);
        }

        private void ToTransIcon()
        {
            m_anima.SetBool("IsSwitch", true);
            m_root_ObjIcon.SetActive(true);
            m_root_RoleIcon.SetActive(true);
        }


        private void SetItemIcon(Item iItem)
        {
            // Once the cached icon is ready, it shows the item's amount as its count.
            m_cacheIcon_SubUI.SetIcon(
                new PreviewModule.PreviewItem(iItem),
                (IconBase iIcon) => {
                    (iIcon as ItemIcon).SetNum(iItem.amount);
                });
        }

        private void SetRoleIcon(RoleMain iRole, Action<RoleMainIcon> iActionCallback = null)
        {
            m_cacheRoleIcon.SetRole(iRole, delegate (RoleMainIcon iRoleIcon)
            {
                iRoleIcon.SetIconType_Role();
                if (iActionCallback != null)
                    iActionCallback(iRoleIcon);
            });
        }

        public void SetIcon(ItemClass iItemClz)
        {
            ToObjIcon();
            SetItemIcon(new Item(iItemClz));
        }

        public void SetIcon(EquipClass iEqClz)
        {
            ToObjIcon();
            // Equipment is previewed as a single piece built from its id alone.
            m_cacheIcon_SubUI.SetIcon(new PreviewModule.PreviewEq(new Equip(iEqClz.equipID, 1)));
        }

        public void SetIcon(RoleClass iRoleClz)
        {
            ToRoleIcon();
            SetRoleIcon(new RoleMain(iRoleClz), (RoleMainIcon iRoleIcon) =>
            {
                iRoleIcon.SetGetRoleState(true);;
            });
        }

        /// <summary>
        /// Shows the role and, on the item root, the same role converted to an item, so both icons
        /// appear with the switch animation.
        /// </summary>
        public void SetTransIcon(RoleClass iRoleClz)
        {
            ToTransIcon();
            RoleMain _tmpData = new RoleMain(iRoleClz);
            SetRoleIcon(_tmpData);
            SetItemIcon(RPSUtility.Convert.ToItem(_tmpData));
        }
    }
        
    void Awake()
    {
        m_gameObjectList = GetGOs(
            "SweepReward_Title_Text",
            "Exp_Text",
            "Moeny_Text",
            "Moeny_Img",
            "Reward_Icon",
            "Group_GetObj");
        
        m_gameObjectList[(int)eMain.Txt_Nember].SetActive(false);
        m_gameObjectList[(int)eMain.Txt_EXP].SetActive(false);
        m_gameObjectList[(int)eMain.Txt_Money].SetActive(false);
        m_gameObjectList[(int)eMain.Obj_Money].SetActive(false);
        m_gameObjectList[(int)eMain.Element_Reward].SetActive(false);
        m_gameObjectList[(int)eMain.Element_Reward].AddComponent<RewardLayout>();
    }


    private RewardLayout GetRewardLayout()
    {
        // The clone copies the template's inactive state, so its RewardLayout.Awake only runs at
        // SetActive(true) below. That happens before the caller's SetIcon uses the fields Awake
        // sets.
        GameObject _item_go = Instantiate(m_gameObjectList[(int)eMain.Element_Reward]);
        Utility.AddChild(_item_go, m_gameObjectList[(int)eMain.ScrollRoot_Reward]);
        _item_go.SetActive(true);
        return _item_go.GetComponent<RewardLayout>();
    }



    private void SetGetObjClass(GetObjClass iGetObjClass)
    {
        // Icons are added in a fixed order: items, equipment, roles, then transferred roles. Null
        // entries are skipped without leaving a gap.
        for (int i = 0; i < iGetObjClass.itemList.Count; i++)
        {
            if (iGetObjClass.itemList[i] == null)
                continue;
            GetRewardLayout().SetIcon(iGetObjClass.itemList[i]);
        }

        for (int i = 0; i < iGetObjClass.equipList.Count; i++)
        {
            if (iGetObjClass.equipList[i] == null)
                continue;
            GetRewardLayout().SetIcon(iGetObjClass.equipList[i]);
        }

        for (int i = 0; i < iGetObjClass.roleList.Count; i++)
        {
            if (iGetObjClass.roleList[i] == null)
                continue;
            GetRewardLayout().SetIcon(iGetObjClass.roleList[i]);
        }

        if (m_transferToItem != null && m_transferToItem.roleList.Count > 0)
        {
            for (int i = 0; i < m_transferToItem.roleList.Count; i++)
            {
                if (m_transferToItem.roleList[i] == null)
                    continue;
                GetRewardLayout().SetTransIcon(m_transferToItem.roleList[i]);
            }
        }
    }

    public void Init(Int32 iSweepNember, GetObjClass iSweepRewardClass,GetObjClass iTransferToItem)
    {
        // Stored before SetGetObjClass because that method reads it.
        m_transferToItem = iTransferToItem;
        m_gameObjectList[(int)eMain.Txt_Nember].SetActive(true);
        m_gameObjectList[(int)eMain.Txt_Nember].SetText(eGameText.UIPhrase.Stage.sweep_count_title, iSweepNember.ToString());
        SetGetObjClass(iSweepRewardClass);
    }
    
    /// <summary>
    /// For the extra-reward row, m_transferToItem is left untouched, so a fresh cell adds no
    /// converted-role icons.
    /// </summary>
    public void Init(GetObjClass iSweepRewardClass)
    {
        m_gameObjectList[(int)eMain.Txt_Nember].SetActive(true);
        m_gameObjectList[(int)eMain.Txt_Nember].SetText(eGameText.UIPhrase.Stage.extra_reward);
        SetGetObjClass(iSweepRewardClass);
    }
}
