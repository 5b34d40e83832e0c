/*
 * Drives the currency bar, where each child object is one currency widget and callers choose which
 * ones appear. Awake hides all children, Start attaches the matching Global_Currency_* component
 * to each child by object name, and SetCurrency hides everything again before showing the
 * requested set. Unity delays a component's Awake until its GameObject is active, so each widget's
 * own setup runs the first time SetCurrency shows it, not during Start. OnTriggerEnergyRecover and
 * OnSettingRedDot forward to the energy and diamond widgets and depend on Start having attached
 * them.
 */
using UnityEngine;

//貨幣顯示條
public class Global_Currency_Content : UIViewBase
{
    private Global_Currency_Diamond m_currency_Diamond;

    void Awake()
    {
        // Hiding the children here, before Start adds the components, is what postpones each
        // widget's Awake until its first display.
        CloseAllCurrency();
    }

    void Start()
    {
        GetGO("currency_Money").AddComponent<Global_Currency_Coin>();
        // Only the diamond widget is kept in a field, because OnSettingRedDot calls it directly;
        // the energy widget is looked up by name each time it is needed.
        m_currency_Diamond = GetGO("currency_Diamond").AddComponent<Global_Currency_Diamond>();
        GetGO("currency_Energy").AddComponent<Global_Currency_Energy>();
        GetGO("currency_LV").AddComponent<Global_Currency_LV>();
        GetGO("currency_HV").AddComponent<Global_Currency_HV>();
        // Object names do not always match the currency names: Tear uses "currency_Spar", and
        // Coin_Costume uses "currency_Coin_SkinShop", the same names used in SetCurrency.
        GetGO("currency_Spar").AddComponent<Global_Currency_Tear>();
        GetGO("currency_Coin_Ancient").AddComponent<Global_Currency_Coin_Ancient>();
        GetGO("currency_Coin_Experiment").AddComponent<Global_Currency_Coin_Experiment>();
        GetGO("currency_Coin_drawCard").AddComponent<Global_Currency_Coin_drawCard>();
        GetGO("currency_Coin_WorldBoss").AddComponent<Global_Currency_Coin_WorldBoss>();
        GetGO("currency_Coin_PVP").AddComponent<Global_Currency_Coin_PVP>();
        GetGO("currency_Coin_Alliance").AddComponent<Global_Currency_Coin_Alliance>();
        GetGO("currency_Coin_SkinShop").AddComponent<Global_Currency_Coin_Costume>();
        GetGO("currency_Coin_Activity").AddComponent<Global_Currency_Coin_Activity>();
    }

    private void CloseAllCurrency()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void SetCurrency(params eCurrencyType[] iObject)
    {
        // Resetting first makes each call a full replacement. SetCurrency(Coin, Diamond) leaves
        // only the money and diamond bars visible, an empty call hides them all, and a repeated
        // type simply activates the same object twice.
        CloseAllCurrency();

        foreach (eCurrencyType currency in iObject)
        {
            switch (currency)
            {
                case eCurrencyType.Coin:
                    {
                        GetGO("currency_Money").SetActive(true);
                        break;
                    }
                case eCurrencyType.Diamond:
                    {
                        GetGO("currency_Diamond").SetActive(true);
                        break;
                    }
                case eCurrencyType.Energy:
                    {
                        GetGO("currency_Energy").SetActive(true);
                        break;
                    }
                case eCurrencyType.Hv:
                    {
                        // The HV bar appears only when the VIP setting is on; asking for Hv while
                        // the setting is off leaves the bar hidden.
                        GetGO("currency_HV").SetActive(RPS_ProjectSettings.Get_VipState);
                        break;
                    }
                case eCurrencyType.Lv:
                    {
                        GetGO("currency_LV").SetActive(true);
                        break;
                    }
                case eCurrencyType.Tear:
                    {
                        GetGO("currency_Spar").SetActive(true);
                        break;
                    }
                case eCurrencyType.Coins_Ancient:
                    {
                        GetGO("currency_Coin_Ancient").SetActive(true);
                        break;
                    }
                case eCurrencyType.Coin_Experiment:
                    {
                        GetGO("currency_Coin_Experiment").SetActive(true);
                        break;
                    }
                case eCurrencyType.Coin_drawCard:
                    {
                        GetGO("currency_Coin_drawCard").SetActive(true);
                        break;
                    }
                case eCurrencyType.Coin_WorldBoss:
                    {
                        GetGO("currency_Coin_WorldBoss").SetActive(true);
                        break;
                    }
                case eCurrencyType.Coin_PVP:
                    {
                        GetGO("currency_Coin_PVP").SetActive(true);
                        break;
                    }
                case eCurrencyType.Coin_Alliance:
                    {
                        GetGO("currency_Coin_Alliance").SetActive(true);
                        break;
                    }
                case eCurrencyType.Coin_Costume:
                    {
                        GetGO("currency_Coin_SkinShop").SetActive(true);
                        break;
                    }
                case eCurrencyType.Coin_Activity:
                    {
                        GetGO("currency_Coin_Activity").SetActive(true);
                        break;
                    }
                default:
                    // An unmapped type is logged as an error and skipped, and the loop continues
                    // with the remaining types.
                    Debug.LogError("沒有這種貨幣顯示類型：" + currency.ToString());
                    break;
            }
        }
    }

    public void OnTriggerEnergyRecover()
    {
        // This relies on the component that Start added; if called before Start, GetComponent
        // finds nothing.
        GetGO("currency_Energy").GetComponent<Global_Currency_Energy>().OnTriggerRecover();
    }

    public void OnSettingRedDot()
    {
        m_currency_Diamond.OnSettingRedDot();
    }
}
