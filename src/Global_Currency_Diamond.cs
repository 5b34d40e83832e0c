/*
 * Shows the player's diamond count, refreshed each frame through SetText. It has an add button
 * that opens the IAP store and a red dot whose visibility is set only when OnSettingRedDot is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Global_Currency_Diamond : Global_Currency_Base
{
    private GameObject m_redDot;

    void Awake()
    {
        InitBase();
        Init();
    }

    void Update()
    {
        SetText();
    }

    private void Init()
    {
        m_text = GetGO(transform, "Diamond_Text");
        m_addBtn = GetGO(transform, "EnergyAdd_Btn");

        m_redDot = GetGO("RedPoint");

        m_item = m_playerModule.diamond;
        m_addBtn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eCurrencyType>(eCurrencyType.Diamond, OnCurrencyBtnClick);
        
        SetText();
        InitPosScale();
    }

    public void SetText()
    {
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
            case eCurrencyType.Diamond:
                {
                    // If the store is already the top main UI on the stack, the click does
                    // nothing, so tapping while the store is open creates no second copy.
                    if (Singleton<UIViewStackModule>.Ins.GetStackToppestMainUI() == typeof(IAPStore_UIView))
                    {
                        return;
                    }
                    // The loading view is turned on before the store is created and turned off in
                    // the store's creation callback.
                    Singleton<LoadingViewModule>.Ins.Loading(true, false);
                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<IAPStore_UIView>("Gift_Main",
                        delegate (IAPStore_UIView vip)
                        {
                            Singleton<LoadingViewModule>.Ins.Loading(false, false);
                        }
                    );

                    break;
                }
        }
    }

    private bool IsUseAdReward()
    {
        return RPS_ProjectSettings.isVersion_TwOnlyR;
    }

    public void OnSettingRedDot()
    {
        // The dot shows only when the isVersion_TwOnlyR flag is set and AdModule reports a
        // remaining count for the IapStore reward. Update does not call this, so the dot keeps its
        // state until the next call.
        m_redDot.SetActive(IsUseAdReward() && Singleton<AdModule>.Ins.IsRemainCount(eAdReward.IapStore));
    }
}
