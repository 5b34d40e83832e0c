/*
 * Asks the player to confirm using an item, showing its icon, a count, a title and a message.
 * OnCreateUISend must receive the item ID first, because Start reads the looked-up item to load
 * its icon. Awake finds the child objects, and SetUI, called by the owner, fills the texts and
 * binds the OK action. Cancel, ESC and a completed OK all close the view with the back sound.
 */
using UnityEngine;
using System;

public class Global_UseItemAsk_UIView : MainUIBase
{
	private GameObject m_cancel_btn;
	private GameObject m_ok_btn;
	private GameObject m_coinIcon_root;
	private GameObject m_money_text;
	private GameObject m_content_text;
	private GameObject m_title_text;


	private int m_itemID;
	private Item m_itemData;


	public override void OnCreateUISend(params object[] iObject)
	{
		if (iObject.Length > 0)
		{
			m_itemID = (int)iObject[0];
			m_itemData = Singleton<ItemModule>.Ins.GetItem(m_itemID);
		}
		else
		{
			// Without an ID only an error is logged, and m_itemData stays null for Start to read.
			UnityEngine.Debug.LogError("**請設定itemID**");
		}

	}
	
	public override void OnEscKeyCalled()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
		DesrtoyUIView_MySelf();
	}

	public override void OnDirectlyCloseThisUI()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
		Destroy(this.gameObject);
	}
	
	public override void OnUIMessage(params object[] iObject)
	{
		
	}
	
	public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
	{
	}

	void Awake()
	{
		m_cancel_btn = GetGO("cancel_btn");
		// Cancel reuses the ESC path: back sound, then close.
		m_cancel_btn.AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
		m_ok_btn =GetGO("ok_btn");
		m_ok_btn.AddComponent<BtnClickEvent>();
		m_ok_btn.GetComponent <BtnClickEvent >().InputID ="1";
		m_coinIcon_root =GetGO("CoinIcon_root");
		m_money_text =GetGO("moneyText");
		m_content_text =GetGO("contentText");
		m_title_text = GetGO("Tilte");
		

	}

	void Start()
	{
		// UIInitEnd runs inside the prefab callback, so initialization ends only when this request
		// answers. If the icon root is gone by then, the new object is destroyed instead of
		// parented.
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(m_itemData.ItemDataSetting.uiAssetID, iObj =>
		{ 
			UIInitEnd();
			if (m_coinIcon_root == null && iObj != null)
			{
				UnityEngine.Object.DestroyObject(iObj);
				return;
			}
			Utility.AddChild(iObj, m_coinIcon_root, false);
		}, false);


		GetGO(m_cancel_btn.transform, "Text").SetText(eGameText.UIPhrase.Global.Cancel_text);
		GetGO(m_ok_btn.transform, "Text").SetText(eGameText.UIPhrase.Global.Confirm_text);
	}


	public void SetUI(string iTitleText, string iContentText, int iUseItemCount, Action iOkAction)
	{
		SetItemCountUI(iUseItemCount);
		m_title_text.SetText(iTitleText);
		m_content_text.SetText(iContentText);
		// Needs Awake to have run first; each call replaces the earlier OK binding. The action
		// runs before the view closes.
		m_ok_btn.GetComponent<BtnClickEvent>().OnBtnClickCall = () =>
		{
			iOkAction();
			OnDirectlyCloseThisUI();
		};

	}

	public void SetItemCountUI(int iUseItemCount)
	{
		m_money_text.SetText(iUseItemCount.ToString());
	}

}
