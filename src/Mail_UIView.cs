/*
 * Shows the player's mail as a recycled vertical scroll list and handles reading mail and claiming
 * attachments. Awake finds the child widgets and wires the close and claim-all buttons. Start
 * loads the mail list from MailModule and builds the LoopVerticalScrollRect, which calls
 * OnListUpdate for each row it shows. SetMailDataList fills a row and records where that row's
 * widgets sit in m_listObj. After a claim, the network module calls UpdateBtnStatus, which uses
 * those recorded positions to refresh the read and claim labels on visible rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mail_UIView : MainUIBase
{
    #region variable
    GameObject btn_close;
    GameObject btn_getAll;
    GameObject m_redDot;

    Text text_mailCount;

    /// <summary>
    /// Flat store of row widgets, one block per row object. A block is added only the first time a
    /// row object is seen, so recycled rows reuse their block instead of growing the list.
    /// </summary>
    List<GameObject> m_listObj = new List<GameObject>();
    /// <summary>
    /// Maps each mail to the start of the block in m_listObj for the row that last displayed it. A
    /// later display in another row overwrites the entry.
    /// </summary>
    Dictionary<Mail, int> m_mailBlockStart = new Dictionary<Mail, int>();

    /// <summary>
    /// Child names searched in each row. The scrollRectContent values are used as indexes into the
    /// array found from these names, so both must keep the same order and length.
    /// </summary>
    private string[] str_scrollRectContent =
    {
        "Mail_Icon",
        "Mail_Icon_img",
        "Mail_theme_Text",
        "Mail_player_Text",
        "Mail_time_Text",
        "read_onBtn",
        "read_offBtn",
        "read_onText",
        "read_offText"
    };

    private enum scrollRectContent
    {
        img_reward,
        icon_default,
        text_Mail_title,
        text_Mail_from,
        text_Mail_time,
        btnOn_read,
        btnOff_read,
        textOn_read,
        textOff_read
    }

    GameObject mail_listObj;
    List<Mail> m_mailList;

    GameObject btn_noMailOff;

    GameObject mail_listScrollRect;
    LoopVerticalScrollRect m_loop_ListElmt;
    #endregion

    #region Singleton
    #endregion

    #region Constructor

    public Mail_UIView()
    {

    }

    #endregion

    #region public method

    #region MainUI Base
    public override void OnCreateUISend(params object[] iObjects)
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    /// <summary>
    /// Each time this view comes back into focus, it sets the shared currency bar to diamonds,
    /// energy and coins, hides the home screen's info objects and lets VipModule show any pending
    /// level-up.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage
        (Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency, eCurrencyType.Diamond, eCurrencyType.Energy, eCurrencyType.Coin);
        Singleton<Home_UIView>.Ins.OnUIMessage(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);
        Singleton<VipModule>.Ins.ShowVipLevelUp();
    }

    /// <summary>
    /// MailModule's mail is deleted before the dismiss transition starts, so the module is already
    /// empty while the view is closing. The view destroys itself only when the dismiss callback
    /// runs.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        Singleton<MailModule>.Ins.DeletAllMail();
        OnUIDismiss(()=>{DesrtoyUIView_MySelf();});
    }
    #endregion

    #endregion

    #region internal method
    #endregion

    #region Event

    private void Awake()
    {
        mail_listScrollRect = GetGO("Mail_ScrollRect");
        mail_listObj = GetGO("list");
        text_mailCount = GetGO("mail_numText").GetComponent<Text>();
        btn_getAll = GetGO("OneKey_Btn");
        btn_close = GetGO("Btn_back");
        m_redDot = GetGO("Global_RedPoint");
        btn_noMailOff = GetGO("OneKey_BtnOff");
        // The red dot stays hidden until the first row update calls UpdateRedDot.
        m_redDot.SetActive(false);


        btn_close.AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        btn_close.GetComponent<BtnClickEvent>().InputID = "32_03";
        btn_getAll.AddComponent<BtnClickEvent>().OnBtnClickCall = GetAllBtnClick;
        btn_getAll.GetComponent<BtnClickEvent>().InputID = "32_02";
        GetGO("Tilte").GetComponent<Text>().text = Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.Mail);
        GetGO(btn_getAll.transform, "OneKey_Text").GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Mail.all_receive);
    }

    private void Start()
    {
        // m_mailList must be set before the scroll rect is created, because OnListUpdate reads it
        // when rows are filled.
        m_mailList = Singleton<MailModule>.Ins.GetAllMail();
        text_mailCount.text = string.Format(GetGameText(eGameText.UIPhrase.Global.fraction), m_mailList.Count, RPS_Const.MAIL_COUNT);
        m_loop_ListElmt = mail_listScrollRect.AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(mail_listObj, OnListUpdate);

        OnRefillScroll(m_mailList);

        // Runs only after the first fill has been requested.
        UIInitEnd();
    }

    /// <summary>
    /// Refills from the list reference already held. It shows whatever that list object now
    /// contains and does not fetch a new list from MailModule.
    /// </summary>
    public void UpdateAllContentUI()
    {
        OnRefillScroll(m_mailList);
    }


    void OnListUpdate(Transform iElmtTrans, int iScrollIdx)
    {
        // The scroll rect may ask for an index past the end of the list, for example after the
        // list shrinks. Such rows are left unchanged.
        if (iElmtTrans.gameObject != null)
            if (m_mailList.Count > iScrollIdx)
            {
                OnListUpdate(iElmtTrans.gameObject, m_mailList[iScrollIdx]);
            }
    }

    void OnListUpdate(GameObject iElmtGo, Mail iMailData)
    {
        if (!iElmtGo.activeSelf)
            iElmtGo.SetActive(true);


        SetMailDataList(iElmtGo, iMailData);
        // The count text and the red dot are recomputed on every row fill, so they follow changes
        // that a row refresh reveals.
        text_mailCount.text = string.Format(GetGameText(eGameText.UIPhrase.Global.fraction), m_mailList.Count, RPS_Const.MAIL_COUNT);
        UpdateRedDot();

    }

    void OnRefillScroll(List<Mail> iMailListData)
    {
        m_mailList = iMailListData;
        // totalCount has to match the list before RefillCells, or the scroll rect would request
        // indexes that OnListUpdate skips.
        m_loop_ListElmt.totalCount = iMailListData.Count;
        m_loop_ListElmt.RefillCells();
    }

    void SetMailDataList(GameObject iGobj, Mail iMailData)
    {
        // Example: the first row object seen gets block start 0 and the second gets 9. If a
        // recycled row later shows another mail, the same block is found again and only the mail's
        // map entry changes.
        GameObject[] _obj_scrollRectContent = GetGOs(iGobj.transform, str_scrollRectContent);
        // Each row's widgets are stored once as a block of str_scrollRectContent.Length objects;
        // UpdateBtnStatus finds a mail's widgets through the block start recorded for that mail.
        int _blockStart = m_listObj.IndexOf(_obj_scrollRectContent[0]);
        if (_blockStart < 0)
        {
            _blockStart = m_listObj.Count;
            m_listObj.AddRange(_obj_scrollRectContent);
        }
        m_mailBlockStart[iMailData] = _blockStart;

        // Element 0 is the icon holder and element 1 is the default icon image. A custom icon
        // hides the default image and loads a prefab asynchronously.
        if (iMailData.icon != RPS_Const.NullDataOnSetting.ToString())//使用产生器
        {
            _obj_scrollRectContent[1].SetActive(false);

            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iMailData.icon, (GameObject iCreatePrefabGObj) =>
            {
                // The prefab may arrive after the row's holder has been destroyed, for example
                // after the view has closed. In that case the prefab is destroyed instead of being
                // attached.
                if (_obj_scrollRectContent[0] == null && iCreatePrefabGObj != null)
                {
                    DestroyObject(iCreatePrefabGObj);
                }
                else
                    Utility.AddChild_OnlyMe(iCreatePrefabGObj, _obj_scrollRectContent[0]);
            }, false);
        }
        else//使用默认
        {
            _obj_scrollRectContent[1].SetActive(true);
        }

        _obj_scrollRectContent[(int)scrollRectContent.text_Mail_from].GetComponent<Text>().text = Utility.JsonConvert2Language(iMailData.from);

        _obj_scrollRectContent[(int)scrollRectContent.text_Mail_title].GetComponent<Text>().text = Utility.JsonConvert2Language(iMailData.subject);

        _obj_scrollRectContent[(int)scrollRectContent.text_Mail_time].GetComponent<Text>().text = iMailData.sendTime;

        // Unread mail shows the active button and read mail shows the inactive one. Only the
        // active button gets a click handler here.
        _obj_scrollRectContent[(int)scrollRectContent.btnOn_read].SetActive(!iMailData.IsRead);
        _obj_scrollRectContent[(int)scrollRectContent.btnOff_read].SetActive(iMailData.IsRead);
        if (_obj_scrollRectContent[(int)scrollRectContent.btnOn_read].GetComponent<BtnClickEvent>() == null)
        {
            _obj_scrollRectContent[(int)scrollRectContent.btnOn_read].AddComponent<BtnClickEvent>();
        }

        // Clicking the active button claims the attachment through GetAnnex if the mail has one.
        // Otherwise it opens the mail through ReadBtnClick.
        if (!iMailData.IsRead)
        {
            if (iMailData.HasAnnex())
            {
                _obj_scrollRectContent[(int)scrollRectContent.btnOn_read].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(
                iMailData, GetAnnex, "-1");
            }
            else
            {
                _obj_scrollRectContent[(int)scrollRectContent.btnOn_read].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(
                iMailData, ReadBtnClick, "-1");
            }
        }

        // Each case writes only the label of the button that is visible, so the hidden button's
        // text can stay stale from a mail the row showed before.
        if (iMailData.HasAnnex() && !iMailData.IsRead)
        {
            _obj_scrollRectContent[(int)scrollRectContent.textOn_read].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Mail.receive);
        }
        else if (iMailData.HasAnnex() && iMailData.IsRead)
        {
            _obj_scrollRectContent[(int)scrollRectContent.textOff_read].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Deposit.Is_Receive);
        }

        if (!iMailData.HasAnnex() && !iMailData.IsRead)
        {
            _obj_scrollRectContent[(int)scrollRectContent.textOn_read].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Mail.not_read);
        }
        else if (!iMailData.HasAnnex() && iMailData.IsRead)
        {
            _obj_scrollRectContent[(int)scrollRectContent.textOff_read].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Mail.is_read);
        }

        if (iGobj.GetComponent<BtnClickEvent>() == null)
        {
            iGobj.AddComponent<BtnClickEvent>();
        }
        // Clicking anywhere on the row always opens the mail, whether or not it is read or has an
        // attachment.
        iGobj.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iMailData, ReadBtnClick, "-1");
    }

    /// <summary>
    /// Called after a claim completes. It updates only rows that are on screen and have a recorded
    /// block; other rows get current state when the scroll rect next fills them.
    /// </summary>
    public void UpdateBtnStatus()
    {
        for (int i = 0; i < m_mailList.Count; i++)
        {
            ScrollObjectOnScreen scrollObject = m_loop_ListElmt.GetDataIndexObject(i);

            if (!scrollObject.IsExistOnScreen())
                continue;

            // Block offset of the row showing mail i, e.g. with 9 names per row, a block starting
            // at 18 has its btnOn_read at 5 + 18 = 23 and its textOff_read at 8 + 18 = 26.
            int count;
            // A mail that has never been displayed has no block, so it is skipped.
            if (!m_mailBlockStart.TryGetValue(m_mailList[i], out count))
                continue;

            int bntOnIndex = (int)scrollRectContent.btnOn_read + count;
            int bntOffIndex = (int)scrollRectContent.btnOff_read + count;
            m_listObj[bntOnIndex].SetActive(!m_mailList[i].IsRead);
            m_listObj[bntOffIndex].SetActive(m_mailList[i].IsRead);

            int onT = (int)scrollRectContent.textOn_read + count;
            int offT = (int)scrollRectContent.textOff_read + count;

            if (m_mailList[i].HasAnnex() && !m_mailList[i].IsRead)
            {
                m_listObj[onT].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Mail.receive);
            }
            else if (m_mailList[i].HasAnnex() && m_mailList[i].IsRead)
            {
                m_listObj[offT].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Deposit.Is_Receive);
            }

            if (!m_mailList[i].HasAnnex() && !m_mailList[i].IsRead)
            {
                m_listObj[onT].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Mail.not_read);
            }
            else if (!m_mailList[i].HasAnnex() && m_mailList[i].IsRead)
            {
                m_listObj[offT].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Mail.is_read);
            }
        }
        UpdateRedDot();
    }

    /// <summary>
    /// A request is sent only when MailModule reports at least one mail with an attachment. Every
    /// such mail is sent in one call, with UpdateBtnStatus as the completion callback.
    /// </summary>
    void GetAllBtnClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        List<Mail> allMailWithAnnex;
        if (Singleton<MailModule>.Ins.GetAllAnnex(out allMailWithAnnex))
        {
            Singleton<MailNetWorkModule>.Ins.MailOpenParcel(allMailWithAnnex.ToArray(), UpdateBtnStatus);
        }

    }

    /// <summary>
    /// Keeps the local red dot, the home page red dot and the greyed claim-all overlay
    /// (btn_noMailOff) in step with whether any mail still has an attachment. The overlay is shown
    /// only when nothing is left to claim.
    /// </summary>
    void UpdateRedDot()
    {
        List<Mail> allMailWithAnnex;
        bool _isMail = Singleton<MailModule>.Ins.GetAllAnnex(out allMailWithAnnex);//有附件
        m_redDot.SetActive(_isMail);
        if (_isMail)
        {
            Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Mail);
            btn_noMailOff.SetActive(false);
        }
        else
        {
            Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.Mail);
            btn_noMailOff.SetActive(true);
        }
    }

    /// <summary>
    /// True-Static,False-Gray
    /// </summary>
    void SetOneKeyBtnColor(bool iStatic)
    {

        var _btn_image = btn_getAll.GetComponent<Image>();
        var _btn_text = GetGO(btn_getAll.transform, "OneKey_Text").GetComponent<Text>();
        // Disabling raycastTarget makes the image and label ignore clicks, along with the grey
        // colours.
        if (iStatic)
        {
            _btn_image.raycastTarget = true;
            _btn_text.raycastTarget = true;
            _btn_image.color = new Color(1, 1, 1);
            _btn_text.color = new Color(1, 245 / 255f, 178 / 255f);
        }
        else
        {
            _btn_image.raycastTarget = false;
            _btn_text.raycastTarget = false;
            _btn_image.color = new Color(146 / 255f, 146 / 255f, 146 / 255f);
            _btn_text.color = new Color(150 / 255f, 140 / 255f, 100 / 255f);

        }

    }

    static Action<MailContent_UIView> doi;
    /// <summary>
    /// Shows the loading screen and pushes the mail content view onto the UI stack with the mail
    /// and this view as arguments. The loading screen is hidden once that view has been created.
    /// </summary>
    void ReadBtnClick(bool iBtnStatus, Mail mailData)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<MailContent_UIView>("Mail_close2", (MailContent_UIView amt) =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
        }, mailData, this);
    }

    void GetAnnex(bool iBtnStatus, Mail mailData)
    {
        // Claims a single mail's attachment through the same request and callback as claim-all,
        // passing a one-element array.
        Singleton<MailNetWorkModule>.Ins.MailOpenParcel(new Mail[] { mailData }, UpdateBtnStatus);
    }

    #endregion
}
