/*
 * Follows the same pattern as the other fixed-item counters, but the item ID starts at -1. While
 * it is -1, Init and SetText both return at once, so no child objects are looked up, no button is
 * bound and no text is written. With any other ID, it finds the text and buttons, binds the info
 * tip, and refreshes the count each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Global_Currency_Coin_Costume : Global_Currency_Base
{
    private int m_itemID = -1;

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
        // This return also skips InitPosScale, so with ID -1 the position and scale stay as the
        // prefab set them.
        if (m_itemID == -1)
        {
            return;
        }

        m_text = GetGO(transform, "Diamond_Text");
        m_addBtn = GetGO(transform, "EnergyAdd_Btn");
        m_infoBtn = GetGO(transform, "Info_Btn");
        //---設定按鈕-Show
        m_infoBtn.SetActive(true);
        m_addBtn.SetActive(false);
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
        // Update reaches here every frame even when Init returned early and m_text and m_item were
        // never set; this guard keeps those null references from being used.
        if (m_itemID == -1)
        {
            return;
        }

        if (m_item == null)
        {
            m_item = Singleton<ItemModule>.Ins.GetItem(m_itemID);
        }

        // When the amount is unchanged and serialID is -1, m_item is cleared so the next frame
        // looks the item up again.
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
    }
}
