/*
 * Holds one received mail: header fields set once in the constructor, a read flag, and five
 * attachment lists (items, equips, roles, gems, costumes). The Set methods replace a list with a
 * fresh copy of the one passed in, while the Get...Annex methods hand back the stored list itself.
 * So changes made through a getter show up in the mail, but later changes to a list given to a
 * setter do not. HasAnnex reports whether any of the five lists has entries.
 */
using System;
using System.Collections.Generic;

public class Mail
{
    /// <summary>
    /// Stored as an int, where only the value 1 counts as read; SetIsRead is the one place that
    /// sets it.
    /// </summary>
    int isRead;
    List<Item> m_itemList = new List<Item>();
    List<Equip> m_equipList = new List<Equip>();
    List<RoleMain> m_roleMainList = new List<RoleMain>();
    List<Gem> m_gemstonList = new List<Gem>();
    List<Costume> m_costumeList = new List<Costume>();

    public Mail(int iMailID, string iSendTime, int iIsRead, string iFrom, string iIcon, string iSubject, string iBody)
    {
        mailID = iMailID;
        sendTime = iSendTime;
        isRead = iIsRead;
        from = iFrom;
        icon = iIcon;
        subject = iSubject;
        body = iBody;
    }

    /// <summary>
    /// 是否已經設置為"已讀"
    /// </summary>
    public bool IsRead { get { return (isRead == 1); } }

    public void SetMailItemList(List<Item> iItemList)
    {
        // The List copy constructor throws on a null argument, so callers must pass an empty list
        // rather than null to clear attachments.
        m_itemList = new List<Item>(iItemList);
    }

    public void SetSetMailEquipList(List<Equip> iEquipList)
    {
        m_equipList = new List<Equip>(iEquipList);
    }

    public void SetSetMailRoleMainList(List<RoleMain> iRoleMainList)
    {
        m_roleMainList = new List<RoleMain>(iRoleMainList);
    }

    public void SetSetMailGemstonList(List<Gem> iList_Gem)
    {
        m_gemstonList = new List<Gem>(iList_Gem);
    }

    public void SetSetMailCostumeList(List<Costume> iCostumeList)
    {
        m_costumeList = new List<Costume>(iCostumeList);
    }

    /// <summary>
    /// 是否有附件(寶石/服飾/裝備/角色/物品)
    /// </summary>
    /// <returns></returns>
    public bool HasAnnex()
    {
        // Each list starts empty, so a mail with no setter calls has no attachments. One entry in
        // any list is enough for true.
        if (
            ((null != m_gemstonList) && (m_gemstonList.Count > 0))
            ||
            ((null != m_equipList) && (m_equipList.Count > 0))
            ||
            ((null != m_itemList) && (m_itemList.Count) > 0)
            ||
            ((null != m_costumeList) && (m_costumeList.Count > 0))
            ||
            ((null != m_roleMainList) && (m_roleMainList.Count > 0))
            )
        {
            return true;
        }
        return false;
    }

    public List<Item> GetItemListAnnex()
    {
        return m_itemList;
    }

    public List<Equip> GetEquipListAnnex()
    {
        return m_equipList;
    }

    public List<RoleMain> GetRoleMainListAnnex()
    {
        return m_roleMainList;
    }

    public List<Gem> GetGemstoneListAnnex()
    {
        return m_gemstonList;
    }

    public List<Costume> GetCostumeListAnnex()
    {
        return m_costumeList;
    }

    public int mailID { get; private set; }

    public string sendTime { get; private set; }

    /// <summary>
    /// 信件寄件者
    /// </summary>
    public string from { get; private set; }

    public string icon { get; private set; }

    /// <summary>
    /// 信件主題
    /// </summary>
    public string subject { get; private set; }

    /// <summary>
    /// 信件內容
    /// </summary>
    public string body { get; private set; }

    public void SetIsRead()
    {
        this.isRead = 1;
    }

    public void SetMailIcon(string iMailIcon)
    {
        this.icon = iMailIcon;
    }
}
