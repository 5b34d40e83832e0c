/*
 * Shows the current Yimo boss from YimoBattleModule: a title, tip and detail buttons, a detail
 * list of its parts, the boss model in a render-texture camera and a YimoBossPartInfo_SubUI part
 * panel. InitBossInfo binds the child objects and handlers, and UpdateBossInfo refreshes them
 * after data changes. Both go through LoadSceneAndBoss, which swaps the background scene if needed
 * and then creates or reuses the camera, model and part panel kept in fields. InitBossInfo must
 * run first, since UpdateBossInfo reads the stored boss data and part panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class YimoBossInfo_SubUI : SubUIBase
{
	/// <summary>
	/// After None and Max are dropped, each member's value equals its index in InfoGos, so
	/// GetHashCode, which for an int enum is the value, serves as the index.
	/// </summary>
	public enum eInfoGo
	{
		None = -1,
		Root_PartInfo,
		Text_BossName,
		Btn_Tip,
		Btn_Detail,
		Go_DetailInfo,
		Close,
		Max
	}

	public GameObject[] InfoGos;

	/// <summary>
	/// Its bossID decides whether a call refreshes the same boss or switches to another one.
	/// </summary>
	private YimoBossData mNowBossData;

	private YimoBossPartInfo_SubUI mNowBossPartUI;

	private Action<YimoBossPartMember> mAtk_ClickEvent;

	/// <summary>
	/// Destroyed on disable; Unity's == then reports it as null, so the next LoadSceneAndBoss
	/// rebuilds the camera and model.
	/// </summary>
	private GameObject mRTCamera;

	private GameObject mIAmBossModel;

	public GameObject ThreeDSceneCamera;

	/// <summary>
	/// Enum.GetNames lists names by value, so for eInfoGo the result runs from Root_PartInfo to
	/// Close, matching indices 0 to 5.
	/// </summary>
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

	public void InitBossInfo(Action<YimoBossPartMember> iAtk_ClickEvent)
	{
		this.mAtk_ClickEvent = iAtk_ClickEvent;
		YimoBossData bossData = Singleton<YimoBattleModule>.Ins.NowBossData.BossData;
		if (bossData == null)
		{
			Debug.LogError("當前的BOSS 資料為空請檢查~!!");
			return;
		}
		// The detail list is rebuilt and hidden on every call, so its row count follows the
		// current part list.
		this.InfoGos = this.GetGOs(base.transform, this.EnumToStringArray<YimoBossInfo_SubUI.eInfoGo>());
		this.SetInfoDescript(this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Go_DetailInfo.GetHashCode()]);
		this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Go_DetailInfo.GetHashCode()].SetActive(false);
		// Scene and model load only when no boss was shown yet or the bossID differs; otherwise
		// the existing part panel just receives the new click handler.
		bool bossChanged = false;
		if (this.mNowBossData == null)
		{
			this.mNowBossData = bossData;
			bossChanged = true;
		}
		else if (this.mNowBossData.bossID != bossData.bossID)
		{
			this.mNowBossData = bossData;
			bossChanged = true;
		}
		if (bossChanged)
		{
			this.LoadSceneAndBoss();
		}
		else if (this.mNowBossPartUI != null)
		{
			this.mNowBossPartUI.InitBossPart(this.mAtk_ClickEvent);
		}
		// OnBtnClickCall is assigned rather than added to, so repeated calls replace the handlers.
		this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Btn_Detail.GetHashCode()].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = delegate
		{
			this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Go_DetailInfo.GetHashCode()].SetActive(true);
		};
		this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Close.GetHashCode()].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = new Action(this.OnClickCloseDetail);
		// A url of "-1" means there is no tip page; the handler reads mNowBossData.url at click
		// time.
		if (this.mNowBossData.url != "-1")
		{
			this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Btn_Tip.GetHashCode()].SetActive(true);
			this.GetGO(this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Btn_Tip.GetHashCode()].transform, "Text").SetText(base.GetGameText(eGameText.UIPhrase.Yimo.tip, new object[0]));
			this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Btn_Tip.GetHashCode()].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = delegate
			{
				Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
				Singleton<GlobalMainUIModule>.Ins.CallMainUI_WebBoard(this.mNowBossData.url, delegate(MainUIBase iWebPlacard)
				{
				}, new object[]
				{
					base.GetGameText(eGameText.UIPhrase.Yimo.yimo_tip, new object[0])
				});
			};
		}
		else
		{
			this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Btn_Tip.GetHashCode()].SetActive(false);
		}
		this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Text_BossName.GetHashCode()].SetText(base.GetGameText(eGameText.UIPhrase.Yimo.boss_lv_and_name, new object[]
		{
			Singleton<YimoBattleModule>.Ins.BossNowLv,
			this.mNowBossData.bossName
		}));
		this.ShowAttackTip();
	}

	/// <summary>
	/// For the same boss, the data and rows refresh in place and LoadSceneAndBoss reactivates the
	/// camera and model. For a new boss, the part panel is destroyed first so that LoadSceneAndBoss
	/// builds one from the new uiPartRootStr.
	/// </summary>
	public void UpdateBossInfo()
	{
		YimoBossData bossData = Singleton<YimoBattleModule>.Ins.NowBossData.BossData;
		if (bossData == null)
		{
			Debug.LogError("當前的BOSS 資料為空請檢查~!!");
			return;
		}
		if (this.mNowBossData.bossID == bossData.bossID)
		{
			this.mNowBossData = bossData;
			this.mNowBossPartUI.UpdatePartInfo();
			this.LoadSceneAndBoss();
			if (this.mNowBossData.url != "-1")
			{
				this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Btn_Tip.GetHashCode()].SetActive(true);
				this.GetGO(this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Btn_Tip.GetHashCode()].transform, "Text").SetText(base.GetGameText(eGameText.UIPhrase.Yimo.tip, new object[0]));
				this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Btn_Tip.GetHashCode()].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = delegate
				{
					Debug.Log(base.GetGameText(eGameText.UIPhrase.Yimo.yimo_tip, new object[0]));
					Singleton<GlobalMainUIModule>.Ins.CallMainUI_WebBoard(this.mNowBossData.url, delegate(MainUIBase iWebPlacard)
					{
					}, new object[]
					{
						base.GetGameText(eGameText.UIPhrase.Yimo.yimo_tip, new object[0])
					});
				};
			}
			else
			{
				this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Btn_Tip.GetHashCode()].SetActive(false);
			}
			this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Text_BossName.GetHashCode()].SetText(base.GetGameText(eGameText.UIPhrase.Yimo.boss_lv_and_name, new object[]
			{
				Singleton<YimoBattleModule>.Ins.BossNowLv,
				this.mNowBossData.bossName
			}));
		}
		else
		{
			if (this.mNowBossPartUI != null)
			{
				UnityEngine.Object.Destroy(this.mNowBossPartUI.gameObject);
				// Destroy takes effect at the end of the frame, so the field is cleared here; a
				// null field is what makes LoadSceneAndBoss create a new panel.
				this.mNowBossPartUI = null;
			}
			this.mNowBossData = bossData;
			this.LoadSceneAndBoss();
			this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Text_BossName.GetHashCode()].SetText(base.GetGameText(eGameText.UIPhrase.Yimo.boss_lv_and_name, new object[]
			{
				Singleton<YimoBattleModule>.Ins.BossNowLv,
				this.mNowBossData.bossName
			}));
		}
		this.ShowAttackTip();
	}

	private void OnDestroy()
	{
		if (this.mRTCamera != null)
		{
			UnityEngine.Object.DestroyObject(this.mRTCamera);
		}
	}

	private void OnDisable()
	{
		if (this.mRTCamera != null)
		{
			UnityEngine.Object.DestroyObject(this.mRTCamera);
		}
	}

	private void OnClickCloseDetail()
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Go_DetailInfo.GetHashCode()].SetActive(false);
	}

	/// <summary>
	/// The scene is reloaded only when the current background scene's name differs from sceneName.
	/// The load callback deletes the old scene object, stores the new one as CurrentHomeBGScene,
	/// enables its YimoFigtCamera and hides any home_hero.
	/// </summary>
	public void LoadSceneAndBoss()
	{
		if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name != this.mNowBossData.sceneName)
		{
			Singleton<SceneModule>.Ins.LoadLevel(this.mNowBossData.sceneName, delegate(GameObject scene)
			{
				Singleton<SceneModule>.Ins.DeleteSceneObj(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
				Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene = scene;
				Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
				this.ThreeDSceneCamera = this.GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "YimoFigtCamera");
				this.ThreeDSceneCamera.SetActive(true);
				GameObject gameObject = this.GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "home_hero");
				if (gameObject != null)
				{
					gameObject.SetActive(false);
				}
			});
		}
		else
		{
			// With the same scene, the camera is found once and then cached.
			if (this.ThreeDSceneCamera == null)
			{
				this.ThreeDSceneCamera = this.GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "YimoFigtCamera");
			}
			this.ThreeDSceneCamera.SetActive(true);
			GameObject gameObject = this.GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "home_hero");
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
		}
		// A null camera result returns early and leaves mRTCamera null, so a later call tries
		// again.
		if (this.mRTCamera == null)
		{
			Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera(this.mNowBossData.uiRTCamera, delegate(GameObject iRT)
			{
				if (iRT == null)
				{
					return;
				}
				this.mRTCamera = iRT;
				GameObject _bossRoot = this.GetGO(iRT.transform, "BossRoot");
				Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(this.mNowBossData.model, delegate(GameObject iAmBoss)
				{
					if (iAmBoss != null)
					{
						Utility.AddChild_OnlyMe(iAmBoss, _bossRoot);
					}
					// Receives the IDs of parts whose bossPartHp is above zero, and is called even
					// if the model failed to load.
					Singleton<YimoBattleModule>.Ins.SetYimoGoBrokenPart(iAmBoss, (from x in Singleton<YimoBattleModule>.Ins.NowBossData.BossPartData
					where x.PartClass.bossPartHp > 0
					select x.PartData.partID).ToList<int>());
					_bossRoot.gameObject.SetActive(true);
					this.mIAmBossModel = iAmBoss;
				}, false);
			});
		}
		else
		{
			// With an existing camera, the part list is reapplied to the stored model so that
			// parts broken since the last call show.
			this.mRTCamera.SetActive(true);
			this.GetGO(this.mRTCamera.transform, "BossRoot").SetActive(true);
			Singleton<YimoBattleModule>.Ins.SetYimoGoBrokenPart(this.mIAmBossModel, (from x in Singleton<YimoBattleModule>.Ins.NowBossData.BossPartData
			where x.PartClass.bossPartHp > 0
			select x.PartData.partID).ToList<int>());
		}
		// An existing panel is only re-initialised, which after its first init just swaps the
		// click handler.
		if (this.mNowBossPartUI == null)
		{
			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(this.mNowBossData.uiPartRootStr, delegate(GameObject _Go)
			{
				if (_Go != null)
				{
					Utility.AddChild_OnlyMe(_Go, this.InfoGos[YimoBossInfo_SubUI.eInfoGo.Root_PartInfo.GetHashCode()]);
					this.mNowBossPartUI = _Go.GetorAddComponent<YimoBossPartInfo_SubUI>();
					this.mNowBossPartUI.InitBossPart(this.mAtk_ClickEvent);
				}
			}, false);
		}
		else
		{
			this.mNowBossPartUI.InitBossPart(this.mAtk_ClickEvent);
		}
	}

	/// <summary>
	/// ListCopy is hidden and given to the loop scroll as the row template. UpdateScrollGo fills
	/// the rows, and totalCount is the part count at call time.
	/// </summary>
	private void SetInfoDescript(GameObject infoWindow)
	{
		GameObject listCopy = this.GetGO(infoWindow.transform, "ListCopy");
		listCopy.SetActive(false);
		GameObject scrollGo = this.GetGO(infoWindow.transform, "Scroll");
		LoopVerticalScrollRect loopVerticalScrollRect = scrollGo.GetorAddComponent<LoopVerticalScrollRect>();
		loopVerticalScrollRect.InitLoopScrollRect(listCopy, new Action<Transform, int>(this.UpdateScrollGo));
		loopVerticalScrollRect.totalCount = Singleton<YimoBattleModule>.Ins.NowBossData.BossPartData.Count;
	}

	/// <summary>
	/// Row iNum shows the part at that index in BossPartData, and Check_Img appears once its
	/// bossPartHp is zero or less. Otherwise both texts are cleared.
	/// </summary>
	public void UpdateScrollGo(Transform iTrans, int iNum)
	{
		if (Singleton<YimoBattleModule>.Ins.NowBossData.BossPartData.Count >= iNum)
		{
			YimoBossPartMember yimoBossPartMember = Singleton<YimoBattleModule>.Ins.NowBossData.BossPartData[iNum];
			this.GetGO(iTrans, "Body_Text").SetText(yimoBossPartMember.PartData.partDescription);
			this.GetGO(iTrans, "BodyTittle").SetText(yimoBossPartMember.PartData.partName);
			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(yimoBossPartMember.PartData.partUIIcon, delegate(GameObject partIcon)
			{
				if (partIcon != null)
				{
					Utility.AddChild_OnlyMe(partIcon, this.GetGO(iTrans, "Icon_YimoBossPartRoot"));
					this.GetGO(partIcon.transform, "Yimo_Part_Icon_OK").SetActive(false);
					this.GetGO(iTrans, "Check_Img").SetActive(yimoBossPartMember.PartClass.bossPartHp <= 0);
				}
			}, false);
		}
		else
		{
			this.GetGO(iTrans, "Body_Text").SetText(string.Empty);
			this.GetGO(iTrans, "BodyTittle").SetText(string.Empty);
		}
	}

	/// <summary>
	/// Does nothing unless an Attack_Tip_Root child exists.
	/// </summary>
	private void ShowAttackTip()
	{
		GameObject gameObject = this.GetGO(base.transform, "Attack_Tip_Root");
		if (gameObject != null)
		{
			List<string> popUpStrs = Singleton<YimoBattleModule>.Ins.PopUpStrs;
			Yimo_AutoSetTip orAddComponent = gameObject.GetorAddComponent<Yimo_AutoSetTip>();
			orAddComponent.SetPopUp(popUpStrs, false);
			Debug.Log("ShowAttackTip");
		}
	}
}
