/*
 * Shows the player's coin count, polled every frame through SetText. When the project setting
 * allows buying coins, it also shows an add button that opens the VIP buy-currency window.
 */
using UnityEngine;
using UnityEngine.UI;

public class Global_Currency_Coin : Global_Currency_Base
{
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
        m_text = GetGO(transform, "Money_Text");
        m_addBtn = GetGO(transform, "EnergyAdd_Btn");

        m_item = m_playerModule.coins;
        // The same setting decides both whether the click handler is bound and whether the button
        // is visible.
        if (RPS_ProjectSettings.Get_BuyCoinState)
        {
            m_addBtn.GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eCurrencyType>(eCurrencyType.Coin, OnCurrencyBtnClick);
        }
        m_addBtn.SetActive(RPS_ProjectSettings.Get_BuyCoinState);

        SetText();
        InitPosScale();
    }

    public void SetText()
    {
        // Example: the coin count goes from 120 to 150. The next frame sees 150 != 120, stores 150
        // and rewrites the text, and later frames return here until the count changes again.
        if (m_amount == m_item.amount)
        {
            return;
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
            case eCurrencyType.Coin:
                {
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                    break;
                }
        }
    }
}
