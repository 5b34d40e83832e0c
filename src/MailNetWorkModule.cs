/*
 * Requests the mail list and bulk attachment claims from the server, then feeds the replies into
 * MailModule and the mail UI. OpenMailUI shows the loading view and sends a list request.
 * MailGetListRes rebuilds each mail with its attachments and icon, opens or refreshes Mail_UIView,
 * and hides the loading view. MailOpenParcel stores the chosen mails and a callback in fields and
 * sends their IDs. MailOpenParcelRes later reads those fields to apply the attachments and call
 * back, so the fields hold one pending claim at a time.
 */
using System;
using com.teldatia.game.protobuf;
using UnityEngine;

/// <summary>
/// 信件的練網模組
/// </summary>
public class MailNetWorkModule : DataModuleBase
{
    /// <summary>
    /// Mails of the pending claim. MailOpenParcel sets them, UpdateUIdata reads them, and they are
    /// set to null once the claim reply has been handled.
    /// </summary>
    private Mail[] m_getAnnexMails;
    /// <summary>
    /// Caller's callback for the pending claim. It runs only on a completed or already-received
    /// reply and is not cleared afterwards.
    /// </summary>
    private Action m_callBack;
    public MailNetWorkModule()
    {
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// Handles the list reply requested by OpenMailUI. Each mail is added to MailModule, then
    /// fetched back by ID so its attachment groups and icon can be set on the stored Mail object.
    /// </summary>
    private void MailGetListRes(RootPacket iRootPacket)
    {
        for (int i = 0; i < iRootPacket.MailGetListRes.mailList.Count; i++)
        {
            MailClass mail = iRootPacket.MailGetListRes.mailList[i];

            Singleton<MailModule>.Ins.AddMail(mail.mailID,
                                              mail.sendTime,
                                              mail.isRead,
                                              mail.message.from,
                                              string.Empty,
                                              mail.message.subject,
                                              mail.message.body);
            Mail mailClass = Singleton<MailModule>.Ins.GetMail(mail.mailID);
            // A mail can carry several attachment groups, each mixing kinds. Only non-empty lists
            // are converted, so no setter is called for an empty kind.
            foreach (var addList in mail.message.addList)
            {
                if (addList.roleList.Count > 0)
                    mailClass.SetSetMailRoleMainList(RPSUtility.Convert.ToRoleExpCstrct(addList.roleList));
                if (addList.costumeList.Count > 0)
                    mailClass.SetSetMailCostumeList(RPSUtility.Convert.ToCostumeList(addList.costumeList));
                if (addList.equipList.Count > 0)
                    mailClass.SetSetMailEquipList(RPSUtility.Convert.ToEquipList(addList.equipList));
                if (addList.itemList.Count > 0)
                    mailClass.SetMailItemList(RPSUtility.Convert.ToItemList(addList.itemList));
                if (addList.gemList.Count > 0)
                    mailClass.SetSetMailGemstonList(RPSUtility.Convert.ToGemstoneList(addList.gemList));
            }
            // Runs after every group has been applied, because MailIcon reads the attachment lists
            // filled just above.
            mailClass.SetMailIcon(MailIcon(mailClass));
        }
        // If no mail view exists yet, one is created and the loading view is hidden in its
        // creation callback. Otherwise the existing view is refreshed and loading is hidden at
        // once. Both paths close the loading view opened by OpenMailUI.
        if (UnityEngine.Object.FindObjectOfType<Mail_UIView>() == null)
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Mail_UIView>("Mail_close1", (amt) =>
           {
               Singleton<LoadingViewModule>.Ins.Loading(false);
           });
        else {
            UnityEngine.Object.FindObjectOfType<Mail_UIView>().UpdateAllContentUI();
            Singleton<LoadingViewModule>.Ins.Loading(false);
        }
    }

    /// <summary>
    /// Picks the icon of the first attachment in the fixed order role, costume, equipment, item,
    /// gemstone. For example, a mail holding one equipment and two items gets the equipment's icon
    /// asset ID, and a mail with no attachments gets "-1".
    /// </summary>
    private string MailIcon(Mail iMail)
    {
        if (iMail.GetRoleMainListAnnex().Count > 0)
        {
            return RPSUtility.Logic.RoleMainData_ToIconAssetId(iMail.GetRoleMainListAnnex()[0].RoleDataSetting);
        }
        if (iMail.GetCostumeListAnnex().Count > 0)
        {
            return iMail.GetCostumeListAnnex()[0].CostumesDataSetting.iconID;
        }
        if (iMail.GetEquipListAnnex().Count > 0)
        {
            return iMail.GetEquipListAnnex()[0].EquipDataSetting.iconAssetID;
        }
        if (iMail.GetItemListAnnex().Count > 0)
        {
            return iMail.GetItemListAnnex()[0].ItemDataSetting.iconAssetID;
        }
        if (iMail.GetGemstoneListAnnex().Count > 0)
        {
            return iMail.GetGemstoneListAnnex()[0].IconAsset;
        }
        return "-1";
    }

    public void OpenMailUI()
    {
        // Loading is shown before sending. MailGetListRes hides it once the reply has been
        // applied.
        Singleton<LoadingViewModule>.Ins.Loading(true);
        MailGetListPacket sendPacket = new MailGetListPacket();
        Singleton<NetWorkModule>.Ins.SendPacket(sendPacket, MailGetListRes, false);
    }

    /// <summary>
    /// 一鍵取出附加物
    /// </summary>
    public void MailOpenParcel(Mail[] iGetAnnexMails, Action iCallBack)
    {
        // Over the limit, an error is logged and nothing is sent. The loading view is not shown
        // and iCallBack is never called.
        if (iGetAnnexMails.Length > RPS_Const.MAIL_GETALLANNEX_COUNT)
        {
            Debug.LogError("超過取得最大數量:" + RPS_Const.MAIL_GETALLANNEX_COUNT);
            return;
        }
        Singleton<LoadingViewModule>.Ins.Loading(true);
        // Stored because the reply handler receives only the packet, yet must apply attachments to
        // these mails and notify the caller.
        this.m_getAnnexMails = iGetAnnexMails;
        this.m_callBack = iCallBack;
        MailOpenParcelPacket sendPacket = new MailOpenParcelPacket();
        for (int i = 0; i < iGetAnnexMails.Length; i++)
        {
            sendPacket.mailIDList.Add(iGetAnnexMails[i].mailID);
        }
        Singleton<NetWorkModule>.Ins.SendPacket(sendPacket, MailOpenParcelRes, false);
    }
    // ERROR_CODE: 0:完成領取, -1:MAIL_ID 不存在 , -2:MAIL_ID領取過 ,-199:道具領取的空間不足 ,-198:武器領取的空間不足, -197:寶石領取的空間不足
    private void MailOpenParcelRes(RootPacket iRootPacket)
    {
        int errorCode = iRootPacket.MailOpenParcelRes.errorCode;
        // The loading view is hidden for every code before any result UI is shown.
        Singleton<LoadingViewModule>.Ins.Loading(false);
        switch ((eErroCode)errorCode)
        {
            case eErroCode.complete:
                ShowCongratulationIcomUIView(iRootPacket.MailOpenParcelRes);
                UpdateUIdata();
                break;
            // An already-claimed reply is handled like completion: the reward frame appears if the
            // reply holds anything, and the local mails are updated.
            case eErroCode.received:
                ShowCongratulationIcomUIView(iRootPacket.MailOpenParcelRes);
                UpdateUIdata();
                break;
            // Every other code, including the listed space-full codes, goes to the shared error
            // handler.
            default:
                RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)errorCode);
                break;
        }
        // Cleared only after UpdateUIdata has read it in the success branches.
        m_getAnnexMails = null;
    }

    private void ShowCongratulationIcomUIView(MailOpenParcelRes iMailOpenParcelRes)
    {
        // The reward frame opens only when at least one returned group has a non-empty list.
        if (checkListCount(iMailOpenParcelRes.addList))
            Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(iMailOpenParcelRes.addList),
                                                                 true,
                                                                 null,
                                                                 null,
                                                                 GlobalUIModule.eCongratutualType.CongratutualGet);
    }

    /// <summary>
    /// Returns true at the first group with any non-empty kind. It returns false for an empty list
    /// or when every group is empty.
    /// </summary>
    private bool checkListCount(System.Collections.Generic.List<GetObjClass> iGetObjClassList)
    {
        foreach (var get in iGetObjClassList)
        {
            if (get.itemList.Count > 0 || get.equipList.Count > 0 || get.gemList.Count > 0 || get.costumeList.Count > 0 ||
               get.roleList.Count > 0)
            {
                return true;
            }
        }
        return false;
    }

    private enum eErroCode 
    {
        complete = 0,
        notExist = -1,
        received = -2,
        itemFull = -199,
        equipFull = -198,
        gemstonFull = -197
    }

    private static Action<Mail_UIView> cgm;

    /// <summary>
    /// Applies the claimed attachments to the stored mails in MailModule, then runs the caller's
    /// callback. Both come from the fields set by MailOpenParcel.
    /// </summary>
    private void UpdateUIdata()
    {
        Singleton<MailModule>.Ins.GetMailAnnex(this.m_getAnnexMails);
        this.m_callBack();
    }
}
