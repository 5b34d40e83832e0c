/*
 * Shows the amount of one fixed item ID. The add button is hidden, and the info button opens a
 * long-press tip for that item. Update runs SetText each frame, which reloads the item through
 * ItemModule when m_item is null and only touches the label when the amount differs from the
 * cached one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Global_Currency_Coin_Ancient : Global_Currency_Base
{
    private int m_itemID = 200000018;

    private void Awake()
    {
        InitBase();
        Init();
    }
    private void Update()
    {
        SetText();
    }

    private void Init()
    {
        m_text = GetGO(transform, "Diamond_Text");
        m_addBtn = GetGO(transform, "EnergyAdd_Btn");
        m_infoBtn = GetGO(transform, "Info_Btn");
        //---設定按鈕-Show
        m_infoBtn.SetActive(true);
        m_addBtn.SetActive(false);
        // The tooltip data is set inside the creation callback, and the item is looked up again
        // there so the figure is current at click time.
        m_infoBtn.AddComponent<BtnClickEvent>().OnBtnClickCall =
        () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_MainUI_LongPress_Tip_Item>("Global_MainUI_LongPress_Tip",
            (iTipUI) =>
            {
                var _item = Singleton<ItemModule>.Ins.GetItem(m_itemID);
                iTipUI.SetDataForCurrency(_item.Name, _item.amount.ToString(), RPSUtility.Logic.GetItemDescription(_item), this.gameObject);
            }
            );
        };
        SetText();
        InitPosScale();
    }

    public void SetText()
    {
        if (m_item == null)
        {
            m_item = Singleton<ItemModule>.Ins.GetItem(m_itemID);
        }

        // An unchanged amount on an item whose serialID is -1 clears the reference, so the next
        // frame asks GetItem again. A new amount is written first, even for such an item, and the
        // reference is cleared only once the amount stays the same.
        if (m_amount == m_item.amount)
        {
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
