/*
 * Builds one row per PartAry slot showing a boss part's name, HP percentage, HP bar, icon and
 * attack button, filled from YimoBattleModule's current boss parts. On its first call,
 * InitBossPart instantiates the row prefab into every non-null slot and fills the rows once every
 * slot has reported; later calls only replace the attack callback. UpdatePartInfo refills the
 * existing rows from the current part data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YimoBossPartInfo_SubUI : SubUIBase
{
	public enum ePartInfoGo
	{
		None = -1,
		Root_PartIcon,
		Text_PartName,
		Text_PartHp,
		Img_PartHp,
		Btn_Atk,
		Go_Mask,
		Max
	}

	public GameObject[] PartAry;

	public const string PartInfoPrb_Str = "Yimo_PartInfoGo";

	private Action<YimoBossPartMember> mAtkCallBack;

	private bool mIsInit;

	/// <summary>
	/// Row child objects keyed by PartAry slot index; a part is shown in the row whose key equals
	/// its partUIPosition.
	/// </summary>
	private Dictionary<int, GameObject[]> mPartInfos = new Dictionary<int, GameObject[]>();

	private string[] EnumToStringArray<T>()
	{
		List<string> enumNames = new List<string>();
		foreach (string enumName in Enum.GetNames(typeof(T)))
		{
			if (enumName != null)
			{
				string lowerName = enumName.ToLower();
				if (lowerName != "none" && lowerName != "max")
				{
					enumNames.Add(enumName);
				}
			}
		}
		return enumNames.ToArray();
	}

	public void Awake()
	{
		this.mIsInit = false;
	}

	public void InitBossPart(Action<YimoBossPartMember> iCallBack)
	{
		this.mAtkCallBack = iCallBack;
		if (!this.mIsInit)
		{
			this.mIsInit = true;
			this.mPartInfos = new Dictionary<int, GameObject[]>();
			// A slot whose prefab fails to load still counts down. With an empty PartAry nothing
			// ever counts down, so the rows are never filled.
			int _remaining = this.PartAry.Length;
			// Rows are filled only after every PartAry slot has finished loading or been skipped,
			// since loads finish in any order.
			Action _slotDone = delegate
			{
				_remaining--;
				if (_remaining == 0)
				{
					this.SetPartInfo();
				}
			};
			for (int i = 0; i < this.PartAry.Length; i++)
			{
				if (this.PartAry[i] != null)
				{
					// Copy of i so that each load callback stores its row under its own slot.
					int _num = i;
					Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("Yimo_PartInfoGo", delegate(GameObject _Go)
					{
						if (_Go != null)
						{
							Utility.AddChild_OnlyMe(_Go, this.PartAry[_num]);
							GameObject[] gOs = base.GetGOs(_Go.transform, this.EnumToStringArray<YimoBossPartInfo_SubUI.ePartInfoGo>());
							this.mPartInfos.Add(_num, gOs);
						}
						_slotDone();
					}, false);
				}
				else
				{
					_slotDone();
				}
			}
		}
	}

	/// <summary>
	/// Parts whose partUIPosition has no row are skipped; if two parts share a position, the later
	/// one in BossPartData overwrites the row.
	/// </summary>
	private void SetPartInfo()
	{
		YimoBossMember nowBossData = Singleton<YimoBattleModule>.Ins.NowBossData;
		for (int i = 0; i < nowBossData.BossPartData.Count; i++)
		{
			if (nowBossData.BossPartData[i] != null)
			{
				YimoBossPartMember yimoBossPartMember = nowBossData.BossPartData[i];
				if (this.mPartInfos.ContainsKey(yimoBossPartMember.PartData.partUIPosition))
				{
					this.SetPartInfo(yimoBossPartMember, this.mPartInfos[yimoBossPartMember.PartData.partUIPosition]);
				}
			}
		}
	}

	private void SetPartInfo(YimoBossPartMember iBossPartM, GameObject[] iGos)
	{
		// 10000 maps to full HP. For example, 2550 gives 0.255, which is shown as CeilToInt(25.5)
		// = 26, so any part above zero shows at least 1. The mask and the broken label need
		// exactly zero, while the OK icon shows at zero or below.
		float hpRate = (float)iBossPartM.PartClass.bossPartHp / 10000f;
		iGos[YimoBossPartInfo_SubUI.ePartInfoGo.Text_PartName.GetHashCode()].GetComponent<Text>().text = iBossPartM.PartData.partName;
		iGos[YimoBossPartInfo_SubUI.ePartInfoGo.Text_PartHp.GetHashCode()].GetComponent<Text>().text = string.Format(base.GetGameText(eGameText.UIPhrase.Global.percent), Mathf.CeilToInt(hpRate * 100f));
		this.SetImageFillment(iGos[YimoBossPartInfo_SubUI.ePartInfoGo.Img_PartHp.GetHashCode()].GetComponent<Image>(), hpRate, false);
		iGos[YimoBossPartInfo_SubUI.ePartInfoGo.Go_Mask.GetHashCode()].SetActive(hpRate == 0f);
		this.GetGO(iGos[YimoBossPartInfo_SubUI.ePartInfoGo.Btn_Atk.GetHashCode()].transform, "Text").SetText((hpRate != 0f) ? base.GetGameText(eGameText.UIPhrase.Yimo.attack, new object[0]) : base.GetGameText(eGameText.UIPhrase.Yimo.broken, new object[0]));
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iBossPartM.PartData.partUIIcon, delegate(GameObject _Go)
		{
			if (_Go != null)
			{
				Utility.AddChild_OnlyMe(_Go, iGos[YimoBossPartInfo_SubUI.ePartInfoGo.Root_PartIcon.GetHashCode()]);
				this.GetGO(_Go.transform, "Yimo_Part_Icon_OK").SetActive(hpRate <= 0f);
			}
		}, false);
		// The handler reads mAtkCallBack at click time, so a later InitBossPart changes which
		// callback receives this part.
		iGos[YimoBossPartInfo_SubUI.ePartInfoGo.Btn_Atk.GetHashCode()].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = delegate
		{
			if (this.mAtkCallBack != null)
			{
				this.mAtkCallBack(iBossPartM);
			}
		};
	}

	public void UpdatePartInfo()
	{
		this.SetPartInfo();
	}
}
