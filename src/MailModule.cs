/*
 * Keeps the in-memory mail list, keyed by mail ID, and answers lookups, read/unread filtering,
 * sorting and attachment collection over it. AddMail and GetMail both go through HasMail, which
 * logs an error when an ID appears more than once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class MailModule : DataModuleBase
{
    List<Mail> m_mail = new List<Mail>();
    public MailModule()
    {
    }
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// A mail whose ID is already present is not added; an error is logged instead.
    /// </summary>
    public void AddMail(int iMailID, string iSendTime, int iIsRead, string iFrom, string iIcon, string iSubject, string iBody)
    {
        Mail _mail;
        if (!HasMail(iMailID, out _mail))
        {
            _mail = new Mail(iMailID, iSendTime, iIsRead, iFrom, iIcon, iSubject, iBody);
            m_mail.Add(_mail);
        }
        else
        {
            UnityEngine.Debug.LogError("MailID:" + iMailID + "重複");
        }
    }

    /// <summary>
    /// Returns null when the ID is missing or duplicated.
    /// </summary>
    public Mail GetMail(int iMailID)
    {
        Mail _mail;
        if (!HasMail(iMailID, out _mail) || _mail == null)
        {
            UnityEngine.Debug.LogError("MailID:" + iMailID + ",找不到信件");
        }
        return _mail;
    }

    /// <summary>
    /// Returns true for one or more matches, but oMail is set only for exactly one, so a duplicated
    /// ID gives true with a null mail.
    /// </summary>
    public bool HasMail(int iMailID, out Mail oMail)
    {
        List<Mail> _tmpMails = m_mail.Where(_imail => _imail.mailID == iMailID).ToList();
        oMail = null;
        if (_tmpMails.Count > 1)
        {
            UnityEngine.Debug.LogError("MailID:" + iMailID + ",有兩個!!");
        }
        else if (_tmpMails.Count == 1)
        {
            oMail = _tmpMails[0];
        }
        return _tmpMails.Count >= 1;
    }

    public List<Mail> GetIsReadMail(bool iIsRead)
    {
        List<Mail> _tmpMails = new List<global::Mail>();
        _tmpMails = m_mail.Where(_imail => _imail.IsRead == iIsRead).ToList();
        return _tmpMails;
    }

    /// <summary>
    /// Returns the stored list itself, so callers' changes affect this module.
    /// </summary>
    public List<Mail> GetAllMail()
    {
        return m_mail;
    }

    public void DeletAllMail()
    {
        m_mail.Clear();
    }
    /// <summary>
    /// Marks each given mail as read.
    /// </summary>
    public void GetMailAnnex(Mail[] iMailArray)
    {
        for (int i = 0; i < iMailArray.Length; i++)
        {
            iMailArray[i].SetIsRead();
        }
    }

    /// <summary>
    /// Comparator places unread mail before read mail.
    /// </summary>
    public void StorMailByIsRead()
    {
        m_mail.Sort(delegate (Mail a, Mail b)
        {
            if (a == b)
            {
                return 0;
            }
            else
            {
                if (!a.IsRead)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        });
    }

    /// <summary>
    /// Collects unread mail with attachments in list order, stopping at
    /// RPS_Const.MAIL_GETALLANNEX_COUNT, and returns whether any was found.
    /// </summary>
    public bool GetAllAnnex(out List<Mail> oMailList)
    {
        oMailList = new List<Mail>();
        int _getNumber = 0;
        foreach (var item in m_mail)
        {
            if (item.HasAnnex() && !item.IsRead)
            {
                oMailList.Add(item);
                _getNumber++;
                if (_getNumber >= RPS_Const.MAIL_GETALLANNEX_COUNT)
                {
                    break;
                }
            }
        }
        if (_getNumber > 0)
        {
            return true;
        }
        return false;
    }
}
