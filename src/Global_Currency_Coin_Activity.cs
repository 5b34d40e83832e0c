/*
 * Shows the count of whichever item PlayerModule currently names as the activity coin. Each frame,
 * SetUI checks whether that ID changed; if it did, SetUI refetches the item, rebinds the info tip
 * and swaps the icon. SetText then refreshes the number. Because SetUI runs first, SetText already
 * sees the new item on the frame the ID changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Global_Currency_Coin_Activity : Global_Currency_Base
{
    private GameObject m_iconRoot;
    private int m_itemID = -1;
    private void Awake()
    {
        InitBase();
        Init();
    }
    private void Update()
    {
        SetUI();
        SetText();
    }

    private void Init()
    {
        m_text = GetGO(transform, "Diamond_Text");
        m_addBtn = GetGO(transform, "EnergyAdd_Btn");
        m_infoBtn = GetGO(transform, "Info_Btn");
        m_iconRoot = GetGO(transform, "icon_root");
        //---設定按鈕-Show
        m_infoBtn.SetActive(true);
        m_addBtn.SetActive(false);
        // The component is added here so that SetUI, which is called just below and on every
        // frame, can find it with GetComponent and replace its click callback.
        m_infoBtn.AddComponent<BtnClickEvent>();

        SetUI();
        SetText();
        InitPosScale();
    }

    public void SetText()
    {
        if (m_item == null && m_itemID != -1)
        {
            m_item = Singleton<ItemModule>.Ins.GetItem(m_itemID);
        }

        if (m_amount == m_item.amount)
        {
            // When the amount is unchanged and the item has serialID -1, the reference is dropped
            // so the next call fetches it again through GetItem.
            if (m_item.serialID == -1)
            {
                m_item = null;
            }
        }
        else
        {
            m_amount = m_item.amount;
            m_text.GetComponent<Text>().text = m_item.amount.ToString();
        }
    }

    public void SetUI()
    {
        if (m_itemID != Singleton<PlayerModule>.Ins.activityCoinItemID)
        {
            m_itemID = Singleton<PlayerModule>.Ins.activityCoinItemID;
            m_item = Singleton<ItemModule>.Ins.GetItem(m_itemID);

            m_infoBtn.GetComponent<BtnClickEvent>().OnBtnClickCall =
            () =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_MainUI_LongPress_Tip_Item>("Global_MainUI_LongPress_Tip",
                (iTipUI) =>
                {
                    // The item is looked up at click time with the m_itemID current then, so the
                    // tip shows the current name, amount and description.
                    var _item = Singleton<ItemModule>.Ins.GetItem(m_itemID);
                    iTipUI.SetDataForCurrency(_item.Name, _item.amount.ToString(), RPSUtility.Logic.GetItemDescription(_item), this.gameObject);
                }
                );
            };

            //Icon
            if (m_iconRoot.transform.childCount > 0)
            {
                // Only the first child is destroyed, and Unity's Destroy takes effect at the end
                // of the frame, so the old icon still exists while the new one is requested.
                GameObject.Destroy(m_iconRoot.transform.GetChild(0).gameObject);
            }

            //取得對應的Icon
            string _s = m_item.ItemDataSetting.uiAssetID;
            // When uiAssetID is the string "-1", the item's iconAssetID is loaded instead.
            if (_s == "-1")
            {
                _s = m_item.ItemDataSetting.iconAssetID;
            }
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_s,
                (_obj) =>
                {
                    _obj.AddChild(m_iconRoot);
                });
        }
    }

    private void OnCurrencyBtnClick(bool iBtnStatus, eCurrencyType iEnumOnClick)
    {
        //播放音效
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

        switch (iEnumOnClick)
        {
            case eCurrencyType.Diamond:
                {
                    Debug.Log("-----------------------------add Diamond");
                    break;
                }
        }
    }
}
