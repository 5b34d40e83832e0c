/*
 * Shows one mail in one of two layouts: attachment icons with a claim button, or plain text.
 * OnCreateUISend must run before Start, because Start reads the mail and picks the layout by
 * whether the mail has attachments. Claiming, or opening an unread plain mail, calls
 * MailOpenParcel, and its callback refreshes the claim buttons and asks the owning mail list to
 * update its buttons. Closing through Escape or the back button plays a sound and dismisses the
 * view.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using com.teldatia.game.protobuf;
public class MailContent_UIView : MainUIBase {

	public override void OnCreateUISend(params object[] iObjects)
	{
		// Expects the mail at index 0 and the owning list view at index 1; fewer arguments or
		// other types throw on the index or the cast.
		m_mailData = (Mail)iObjects[0];
		m_mail_UIView = (Mail_UIView)iObjects[1];
	}
	
	public override void OnDirectlyCloseThisUI()
	{
		// Destroys the object immediately, without the sound and dismiss step that OnEscKeyCalled
		// uses.
		Destroy(gameObject);
	}
	
	public override void OnUIMessage(params object[] iObject)
	{
	}

	public override void OnUpdateUI(Type iDestroyUIClassType,params object[] iObject)
	{
		Singleton<VipModule>.Ins.ShowVipLevelUp();
	}
	
	private GameObject m_obj_root_annex;
	private GameObject m_obj_root_non;
	private GameObject m_btn_close;
	private GameObject m_btnOn_getAnnex;
	private GameObject m_btnOff_getAnnex;
	private GameObject m_iconRoot;
	private GameObject m_iconSample;
	private Text m_text_title;
	private Text m_text_content;
	private Text m_text_formName;
	public override void OnEscKeyCalled()
	{	
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
		OnUIDismiss( () => {
			DesrtoyUIView_MySelf();
		});
	}
	void Start () {
		m_obj_root_annex = GetGO ("B_content_Props");
		m_obj_root_non = GetGO("A_content");
		m_iconRoot = GetGO("content");
		m_iconSample = GetGO("iconSample");
		GetGO("On_Receive_Text").GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Mail.receive);
		GetGO("Off_Receive_Text").GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Deposit.Is_Receive);
		// Both layout roots start hidden; the chosen init method then shows exactly one of them.
		m_obj_root_annex.SetActive (false);
		m_obj_root_non.SetActive (false);
		if (m_mailData.HasAnnex ()) {
			Mail_Annex_Init ();
		}else{
			Mai_Nonl_Init ();	
		}
	}
	
	private void Mail_Annex_Init(){
		Transform m_transform;
		m_transform = m_obj_root_annex.transform;
		m_transform.gameObject.SetActive (true);
		m_btn_close 	= GetGO (m_transform,"Btn_back");
		m_btnOn_getAnnex 	= GetGO (m_transform,"On_Receive_Btn");
		m_btnOff_getAnnex 	= GetGO (m_transform,"Off_Receive_Btn");
		m_text_title 	= GetGO(m_transform,"Props_title_Text").GetComponent<Text>();
		m_text_content 	= GetGO(m_transform,"content_Props_Text").GetComponent<Text>();
		m_text_formName 	= GetGO(m_transform,"NameContent_Props_Text").GetComponent<Text>();
		m_text_title.text = Utility.JsonConvert2Language(m_mailData.subject) ;
		m_text_content.text = Utility.GetTextByNewLineSymbol(Utility.JsonConvert2Language(m_mailData.body)) ;
		m_text_formName.text = Utility.JsonConvert2Language(m_mailData.from);
		// The claim button shows while the mail is unread and the claimed button once it is read,
		// so IsRead also serves as the claimed flag for attachment mail.
		m_btnOn_getAnnex.SetActive(!m_mailData.IsRead);
		m_btnOff_getAnnex.SetActive(m_mailData.IsRead);
		BtnClickEvent _click = m_btn_close.GetComponent<BtnClickEvent> ();
		if (_click == null) {
			_click = m_btn_close.AddComponent<BtnClickEvent> ();
		}
		_click.OnBtnClickCall = OnEscKeyCalled;
		_click = null;
		_click = m_btnOn_getAnnex.GetComponent<BtnClickEvent> ();
		if (_click == null) {
			_click = m_btnOn_getAnnex.AddComponent<BtnClickEvent> ();
		}
		_click.OnBtnClickCall = delegate() {
			GetAnnex();
		};
		// Icons are requested before UIInitEnd but load asynchronously; the loading counter tracks
		// them separately.
		SetAnnex();
		UIInitEnd();
	}
	
	/// <summary>
	/// Adds one copy of iconSample for each costume, equipment and item attachment, in that order,
	/// and skips entries without settings data. Each load raises the loading counter before its
	/// request and lowers it in the icon callback, so the counter stays balanced as long as every
	/// request calls back.
	/// </summary>
	private void SetAnnex(){
		List<Item> m_itemList = m_mailData.GetItemListAnnex();
		List<Equip> m_itemEquip = m_mailData.GetEquipListAnnex();
		List<Costume> m_itemCostumes = m_mailData.GetCostumeListAnnex();
		for(int i = 0 ; i < m_itemCostumes.Count ; i++){
			if(m_itemCostumes[i].CostumesDataSetting == null){
				continue;
			}
			Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
			GameObject m_iconUI = GameObject.Instantiate(m_iconSample);
			Utility.AddChild(m_iconUI.gameObject,m_iconRoot);
			Singleton<GlobalIconModule>.Ins.GetCostumeIcon(m_itemCostumes[i],delegate(Costume iCostume,CostumeIcon iCostumeIcon) {
				// m_iconUI is declared inside the loop, so each callback attaches its icon to its
				// own copy.
				Utility.AddChild(iCostumeIcon.gameObject,GetGO(m_iconUI.transform,"iconRoot"));
				Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
			});
		}
		for(int i = 0 ; i < m_itemEquip.Count ; i++){
			if(m_itemEquip[i].EquipDataSetting == null){
				continue;
			}
			Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
			GameObject m_iconUI = GameObject.Instantiate(m_iconSample);
			Utility.AddChild(m_iconUI.gameObject,m_iconRoot);
			Singleton<GlobalIconModule>.Ins.GetEquipIcon(m_itemEquip[i],delegate(Equip iLEquip,EquipIcon iEquipIcon) {
				Utility.AddChild(iEquipIcon.gameObject,GetGO(m_iconUI.transform,"iconRoot"));
				Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
			});
		}
		for(int i = 0 ; i < m_itemList.Count ; i++){
			Item iItem = m_itemList[i];
			if(iItem.ItemDataSetting == null){
				continue;
			}
			Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
			GameObject m_iconUI = GameObject.Instantiate(m_iconSample);
			Utility.AddChild(m_iconUI.gameObject,m_iconRoot);
			
			Singleton<GlobalIconModule>.Ins.GetItemIcon(iItem,delegate(Item iLItem,ItemIcon iItemIcon) {
				iItemIcon.SetNum(iLItem.amount);
				Utility.AddChild(iItemIcon.gameObject,GetGO(m_iconUI.transform,"iconRoot"));
				Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
			});
		}
	}
	
	private void Mai_Nonl_Init(){
		Transform m_transform;
		m_transform = m_obj_root_non.transform;
		m_transform.gameObject.SetActive (true);
		m_btn_close 	= GetGO (m_transform,"Btn_back");
		m_text_title 	= GetGO(m_transform,"content_title_Text").GetComponent<Text>();
		m_text_content 	= GetGO(m_transform,"content_Text").GetComponent<Text>();
		m_text_formName 	= GetGO(m_transform,"NameContent_Text").GetComponent<Text>();
		m_text_title.text = Utility.JsonConvert2Language(m_mailData.subject) ;
		m_text_content.text = Utility.GetTextByNewLineSymbol(Utility.JsonConvert2Language(m_mailData.body)) ;
		m_text_formName.text = Utility.JsonConvert2Language(m_mailData.from);		
		BtnClickEvent _click = m_btn_close.GetComponent<BtnClickEvent> ();
		if (_click == null) {
			_click = m_btn_close.AddComponent<BtnClickEvent> ();
		}
		_click.OnBtnClickCall = OnEscKeyCalled;
		// An unread plain mail is marked as opened on the server as soon as it is shown, and
		// UIInitEnd waits for that reply; mail that is already read finishes at once.
		if(m_mailData.IsRead == false){
			Singleton<MailNetWorkModule>.Ins.MailOpenParcel(new Mail[]{this.m_mailData},delegate() {
				Singleton<LoadingViewModule>.Ins.Loading(true);
				UpdateUI();
				UIInitEnd();
			});
		}else{
			UIInitEnd();
		}
	}
	
	private void GetAnnex(){
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
		Singleton<MailNetWorkModule>.Ins.MailOpenParcel(new Mail[]{this.m_mailData},delegate() {
			UpdateUI();
		});
	}
	
	private void UpdateUI(){
		// The claim buttons exist only in the attachment layout, so this check keeps the plain
		// layout from touching them while they are unassigned.
		if(m_mailData.HasAnnex()){
			m_btnOn_getAnnex.SetActive(!m_mailData.IsRead);
			m_btnOff_getAnnex.SetActive(m_mailData.IsRead);
		}
		// Lets the owning mail list refresh after the mail's read state changed.
		m_mail_UIView.UpdateBtnStatus();
	}
	
	private Mail m_mailData;
	private Mail_UIView m_mail_UIView;
}
