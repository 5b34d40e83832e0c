/*
 * Shows one item's amount as plain text in the currency bar and hides the add button. The item is
 * looked up by m_itemID only when it is first needed.
 */
using UnityEngine.UI;
using UnityEngine;

public class Global_Currency_Tear : Global_Currency_Base{
	int m_itemID=-1;
	// Use this for initialization
	void Awake () {
		InitBase ();
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
		SetText ();
	}

	void Init(){
		m_text = GetGO (transform,"Diamond_Text");
		m_addBtn = GetGO(transform,"EnergyAdd_Btn");
		m_addBtn.SetActive (false);

		SetText ();
		InitPosScale ();
	}
  	public void SetText(){
		// With m_itemID at -1, no item is looked up and the text is left unchanged.
		if (m_itemID==-1) return;

		if (m_item==null) 
			m_item=Singleton<ItemModule>.Ins.GetItem (m_itemID);
		if (m_amount == m_item.amount) {
			// Dropping an item whose serialID is -1 makes the next call look it up again.
			if(m_item.serialID==-1)
				m_item=null;

			return;
		}

		m_amount = m_item.amount;
		m_text.GetComponent<Text>().text = m_item.amount.ToString ();
	}

	void OnCurrencyBtnClick(bool iBtnStatus, eCurrencyType iEnumOnClick){
		switch (iEnumOnClick) {
		case eCurrencyType.Diamond:
			Debug.Log ("-----------------------------add Diamond");
			break;
		}
	}
}
