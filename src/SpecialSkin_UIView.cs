using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialSkin_UIView : SubUIBase
{
	/// <summary>
	/// Members are looked up by name through GetGOs, and Awake indexes the result by position, so
	/// the order of these entries must match the hard-coded indices in Awake.
	/// </summary>
	private enum enumObjects
	{
		icon_bgLight,
		hero_icon_root,
		RoleName,
		Text_ability01,
		Text_ability02,
		Text_ability03,
		Text_ability04,
		Text_ability01_num,
		Text_ability02_num,
		Text_ability03_num,
		Text_ability04_num,
		Btn_Buy,
		Img_Diamond,
		Text_number,
		Btn_Apply,
		Btn_Lock,
		Img_Using,
		ribbon_onsale,
		ribbon_new,
		Img_Bg02,
		Img_off,
		ItemCoin_root
	}

	private Text SkinName;

	private GameObject SkinIcon;

	private GameObject SelectEffect;

	private Text AbilityName_01;

	private Text AbilityName_02;

	private Text AbilityName_03;

	private Text AbilityName_04;

	private Text AbilityValue_01;

	private Text AbilityValue_02;

	private Text AbilityValue_03;

	private Text AbilityValue_04;

	private GameObject BuyButton;

	private Text BuyNeedCost;

	private GameObject BuyUseItem;

	private GameObject ApplyButton;

	private GameObject LockObject;

	private GameObject UsingTip;

	private GameObject SaleTip;

	private GameObject NewTip;

	/// <summary>
	/// Sentinel productSalesType value; the code tests -1 directly against this meaning rather than
	/// using the constant.
	/// </summary>
	private const int NoSale = -1;

	/// <summary>
	/// Receives the costume this entry wants selected, or null to clear the selection; it is
	/// supplied with the costume in UpdateSkinData.
	/// </summary>
	private Action<Costume> clickEvent;

	private Costume m_setCostume;

	private GameObject m_unopenBackground;

	/// <summary>
	/// Must be assigned by the owning view before buy, equip or remove completes, because each
	/// success callback calls UpdateSkinState on it.
	/// </summary>
	[NonSerialized]
	public SkinShop_UIView m_skinShowView;

	/// <summary>
	/// Null until the icon module returns the first icon; afterwards the same icon object is
	/// re-initialised instead of created again.
	/// </summary>
	private CostumeIcon m_skinIcon;

	public Costume ThisCostume
	{
		get
		{
			return this.m_setCostume;
		}
	}

	private void Awake()
	{
		// The array holds one object per enum name in declaration order, so gOs[2] is RoleName and
		// gOs[21] is ItemCoin_root.
		GameObject[] gOs = base.GetGOs(Enum.GetNames(typeof(SpecialSkin_UIView.enumObjects)));
		this.SkinName = gOs[2].GetComponent<Text>();
		this.SkinIcon = gOs[1];
		this.SelectEffect = gOs[0];
		this.SelectEffect.SetActive(false);
		this.AbilityName_01 = gOs[3].GetComponent<Text>();
		this.AbilityName_02 = gOs[4].GetComponent<Text>();
		this.AbilityName_03 = gOs[5].GetComponent<Text>();
		this.AbilityName_04 = gOs[6].GetComponent<Text>();
		this.AbilityValue_01 = gOs[7].GetComponent<Text>();
		this.AbilityValue_02 = gOs[8].GetComponent<Text>();
		this.AbilityValue_03 = gOs[9].GetComponent<Text>();
		this.AbilityValue_04 = gOs[10].GetComponent<Text>();
		this.BuyButton = gOs[11];
		this.BuyButton.AddComponent<BtnClickEvent>().OnBtnClickCall = new Action(this.OnBuyClick);
		// The price text is found under the buy button's own transform, not taken from the index
		// 13 slot.
		this.BuyNeedCost = base.GetGO(this.BuyButton.transform, SpecialSkin_UIView.enumObjects.Text_number.ToString()).GetComponent<Text>();
		this.BuyUseItem = gOs[21];
		this.ApplyButton = gOs[14];
		this.ApplyButton.AddComponent<BtnClickEvent>().OnBtnClickCall = new Action(this.OnEquipClick);
		this.LockObject = gOs[15];
		this.UsingTip = gOs[16];
		this.UsingTip.AddComponent<BtnClickEvent>().OnBtnClickCall = new Action(this.OnDropClick);
		this.SaleTip = gOs[17];
		this.NewTip = gOs[18];
		// Both Img_Bg02 and Img_off forward clicks to the toggling select handler, so a locked or
		// on-sale entry can still be selected.
		gOs[19].AddComponent<BtnClickEvent>().OnBtnClickCall += new Action(this.OnSelectClick);
		this.m_unopenBackground = gOs[20];
		this.m_unopenBackground.AddComponent<BtnClickEvent>().OnBtnClickCall += new Action(this.OnSelectClick);
		gOs[12].SetActive(false);
	}

	/// <summary>
	/// Both arguments are stored before the refresh because UpdateSkinData and the click handlers
	/// read them later.
	/// </summary>
	public void UpdateSkinData(Costume _costume, Action<Costume> _clickEvent)
	{
		this.m_setCostume = _costume;
		this.clickEvent = _clickEvent;
		this.UpdateSkinData();
	}

	/// <summary>
	/// Redraws every part of the entry from m_setCostume, so it requires a costume to have been set
	/// first.
	/// </summary>
	public void UpdateSkinData()
	{
		this.SkinName.text = this.m_setCostume.CostumesDataSetting.name;
		if (this.m_skinIcon == null)
		{
			// The icon arrives through a callback, so the slot can stay empty until the module
			// delivers it.
			Singleton<GlobalIconModule>.Ins.GetCostumeIcon(this.m_setCostume, delegate(Costume _costume, CostumeIcon iconObj)
			{
				this.m_skinIcon = iconObj;
				Utility.AddChild(iconObj.gameObject, this.SkinIcon, false);
			});
		}
		else
		{
			this.m_skinIcon.InitCostumeIcon(this.m_setCostume, null);
		}
		List<PropertyType> costumeProperty = this.m_setCostume.GetCostumeProperty();
		Action<PropertyType, Text, Text> showProperty = delegate(PropertyType data, Text name, Text value)
		{
			if (data == null)
			{
				name.text = string.Empty;
				value.text = string.Empty;
			}
			else
			{
				name.text = data.Name;
				// Properties with Id below 7 show as flat values; the rest are stored in
				// hundredths of a percent, so Value 1250 prints "+12.5%" and Value 1200 prints
				// "+12%".
				if (data.Id < 7)
				{
					value.text = "+" + data.Value;
				}
				else
				{
					value.text = string.Format("+{0:0.##}%", (float)data.Value / 100f);
				}
			}
		};
		Text[] abilityNames = new Text[]
		{
			this.AbilityName_01,
			this.AbilityName_02,
			this.AbilityName_03,
			this.AbilityName_04
		};
		Text[] abilityValues = new Text[]
		{
			this.AbilityValue_01,
			this.AbilityValue_02,
			this.AbilityValue_03,
			this.AbilityValue_04
		};
		// Exactly four rows are filled: properties beyond the fourth are not shown, and missing
		// ones blank both texts through the null branch.
		for (int i = 0; i < 4; i++)
		{
			if (costumeProperty.Count > i)
			{
				showProperty(costumeProperty[i], abilityNames[i], abilityValues[i]);
			}
			else
			{
				showProperty(null, abilityNames[i], abilityValues[i]);
			}
		}
		// A productSalesType of 2 shows the new ribbon, and 1 or 3 show the sale ribbon; other
		// values show neither.
		this.NewTip.SetActive(this.m_setCostume.CostumesDataSetting.productSalesType == 2);
		this.SaleTip.SetActive(this.m_setCostume.CostumesDataSetting.productSalesType == 1 || this.m_setCostume.CostumesDataSetting.productSalesType == 3);
		// Each state sets all five objects explicitly, so a recycled entry never keeps buttons
		// from its previous costume; a state outside these four leaves them unchanged.
		switch (this.m_setCostume.costumeState)
		{
		case eCostumeState.have:
			this.UsingTip.SetActive(false);
			this.LockObject.SetActive(false);
			this.ApplyButton.SetActive(true);
			this.BuyButton.SetActive(false);
			this.m_unopenBackground.SetActive(false);
			break;
		case eCostumeState.used:
			this.UsingTip.SetActive(true);
			this.LockObject.SetActive(false);
			this.ApplyButton.SetActive(false);
			this.BuyButton.SetActive(false);
			this.m_unopenBackground.SetActive(false);
			break;
		case eCostumeState.locked:
			this.UsingTip.SetActive(false);
			this.LockObject.SetActive(true);
			this.ApplyButton.SetActive(false);
			this.BuyButton.SetActive(false);
			this.m_unopenBackground.SetActive(true);
			break;
		case eCostumeState.onsale:
			this.UsingTip.SetActive(false);
			this.LockObject.SetActive(false);
			this.ApplyButton.SetActive(false);
			// An on-sale costume with no sale price still shows the unopened background but no buy
			// button.
			this.BuyButton.SetActive(this.m_setCostume.CostumesDataSetting.productSalesType != -1);
			this.m_unopenBackground.SetActive(true);
			break;
		}
		// The price and its currency icon are filled in whenever a sale exists, even if the buy
		// button is hidden by the state.
		if (this.m_setCostume.CostumesDataSetting.productSalesType != -1)
		{
			Item saleItem = this.m_setCostume.GetSaleItem();
			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(saleItem.ItemDataSetting.uiAssetID, delegate(GameObject iIconGobj)
			{
				Utility.AddChild(iIconGobj, this.BuyUseItem, false);
			}, false);
			this.BuyNeedCost.text = this.m_setCostume.GetSaleCost().ToString();
		}
	}

	public void OnSelectClick()
	{
		this.OnSelectClick(false);
	}

	/// <summary>
	/// With justSelect true the costume is always reported; otherwise the click toggles, clearing
	/// the selection when this entry's highlight is already visible.
	/// </summary>
	public void OnSelectClick(bool justSelect)
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		if (justSelect)
		{
			if (this.clickEvent != null)
			{
				this.clickEvent(this.m_setCostume);
			}
		}
		else if (this.SelectEffect.activeInHierarchy)
		{
			this.UnSelectSkin();
		}
		else if (this.clickEvent != null)
		{
			this.clickEvent(this.m_setCostume);
		}
	}

	/// <summary>
	/// Clearing is reported as a null costume through the same callback used for selection.
	/// </summary>
	private void UnSelectSkin()
	{
		if (this.clickEvent != null)
		{
			this.clickEvent(null);
		}
	}

	private void OnBuyClick()
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		// If the player lacks the hero this costume belongs to, an extra confirmation is shown
		// first and the purchase continues only on OK.
		if (!Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(this.m_setCostume.CostumesDataSetting.belongRoleInfo))
		{
			Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(base.GetGameText(eGameText.DialogSentence.title_buy_confirm), base.GetGameText(eGameText.DialogSentence.message_costume_buy_not_have), delegate
			{
				this.BuyCostume();
			}, delegate
			{
			});
		}
		else
		{
			this.BuyCostume();
		}
	}

	private void BuyCostume()
	{
		Item itemData = this.m_setCostume.GetSaleItem();
		int price = this.m_setCostume.GetSaleCost();
		// Cost and currency item are read once before the dialog and captured by the closures, so
		// the balance check uses those values.
		Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(base.GetGameText(eGameText.DialogSentence.title_buy_confirm), string.Format(base.GetGameText(eGameText.DialogSentence.message_costume_buy), this.m_setCostume.CostumesDataSetting.name, price, itemData.Name), delegate
		{
			// When the balance is short, these three item ids open the matching currency purchase
			// window; any other item only reports the shortage.
			if (itemData.amount < price)
			{
				switch (itemData.itemID)
				{
				case 200000001:
					Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
					break;
				case 200000002:
					Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Energy);
					break;
				case 200000050:
					Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
					break;
				default:
					Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(base.GetGameText(eGameText.DialogSentence.title_buy_failed), string.Format(base.GetGameText(eGameText.DialogSentence.message_something_not_enought), itemData.Name), null);
					break;
				}
			}
			else
			{
				Singleton<VipModule>.Ins.CheckUseDiamondWindow(itemData.itemID, price, delegate
				{
					// Hero power is captured before the request so the change can be shown after
					// it completes.
					int beforePower = Singleton<CostumeModule>.Ins.SelectRole.RolePower;
					Singleton<CostumeNetworkModule>.Ins.BuyCostume(this.m_setCostume, delegate
					{
						Singleton<CostumeModule>.Ins.SelectRole.CheckRolePower(true);
						// The entry reloads its costume by serial id from the costume module,
						// since the bought costume's state has changed.
						this.UpdateSkinData(Singleton<CostumeModule>.Ins.GetCostumeBySerialID(this.m_setCostume.costumeSID), this.clickEvent);
						this.m_skinShowView.UpdateSkinState();
						int afterPower = Singleton<CostumeModule>.Ins.SelectRole.RolePower;
						Singleton<HintForceViewModule>.Ins.ShowFightingForce(beforePower, afterPower);
					});
				});
			}
		}, delegate
		{
		});
	}

	private void OnEquipClick()
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		// Equipping requires owning the costume's hero; otherwise only an error message is shown
		// and no request is sent.
		if (!Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(this.m_setCostume.CostumesDataSetting.belongRoleInfo))
		{
			Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(base.GetGameText(eGameText.DialogSentence.title_use_costume_error), base.GetGameText(eGameText.DialogSentence.message_costume_has_no_role), null);
		}
		else
		{
			Singleton<CostumeNetworkModule>.Ins.UseCostume(Singleton<CostumeModule>.Ins.SelectRole, this.m_setCostume, delegate
			{
				this.m_skinShowView.UpdateSkinState();
				// Runs the toggling select path after equipping, so an entry that was already
				// highlighted ends up deselected.
				this.OnSelectClick(false);
			}, CostumeModule.UseActionType.Equip);
		}
	}

	private void OnDropClick()
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		// Removes the costume from the selected hero, then refreshes the shop and clears the
		// selection through the callback.
		Singleton<CostumeNetworkModule>.Ins.UseCostume(Singleton<CostumeModule>.Ins.SelectRole, this.m_setCostume, delegate
		{
			this.m_skinShowView.UpdateSkinState();
			this.UnSelectSkin();
		}, CostumeModule.UseActionType.Remove);
	}

	public void UpdateSelectState(Costume selectCostume)
	{
		if (selectCostume != null)
		{
			// Compares by reference, so only the exact Costume instance this entry holds turns the
			// highlight on.
			this.SelectEffect.SetActive(selectCostume == this.m_setCostume);
		}
		else
		{
			this.SelectEffect.SetActive(false);
		}
	}
}
