/*
 * Shows the ranking reward table for the current dragon activity, together with a countdown to the
 * activity's end. Start caches DragonModule, finds the child objects and fills a recycled vertical
 * list with the TreasureRankRewardData rows whose group equals the activity number. Update
 * refreshes the countdown text every frame. The list calls OnListUpdate for each visible cell, and
 * SetListContent then builds that cell's rank icons and its reward icons. Icons are created
 * through asynchronous callbacks, and each callback destroys its result if the target root no
 * longer exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class DragonList_RankReward_UIView : MainUIBase
{
	#region UI Variable

	private GameObject m_listSampleObj;
	private GameObject m_activityTimeText;
	/// <summary>
	/// Assigned first in Start because SetUIObject, SetTime and Update all read it.
	/// </summary>
	private DragonModule m_dragonModule;

	#region LoopVerticalScrollRect

	private GameObject m_listScrollRect;
	private LoopVerticalScrollRect m_loop_ListElmt;
	private List<TreasureRankRewardData> m_rankRewardDataList;

	#endregion LoopVerticalScrollRect

	#endregion UI Variable

	#region Unity LifeCycle

	public override void OnCreateUISend(params object[] iObject)
	{
	}

	public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
	{
	}

	public override void OnEscKeyCalled()
	{
	}

	public override void OnUIMessage(params object[] iObject)
	{
	}

	public override void OnDirectlyCloseThisUI()
	{
	}

	#region Unity Methods

	private void Start()
	{
		m_dragonModule = Singleton<DragonModule>.Ins;
		SetUIObject();
		SetLoopVerticalScrollRect();
	}

	private void SetUIObject()
	{
		GetGO("TipText").SetText(GetGameText(eGameText.UIPhrase.DragonTreasure.reward_send));

		m_listScrollRect = GetGO("Rank_List1");
		m_listSampleObj = GetGO("Ranking_ListCopy");

		m_activityTimeText = GetGO("TipTimeText");
		// An end time of -1 hides the countdown text. SetTime checks for the same -1.
		m_activityTimeText.SetActive(m_dragonModule.GetDragonActivityEndTime() != -1 ? true : false);
	}

	private void Update()
	{
		// Once the module is in its extended state, the countdown is replaced by the time-out
		// phrase on every frame.
		if (!m_dragonModule.isExtendedState)
		{
			SetTime();
		}
		else
		{
			m_activityTimeText.SetText(GetGameText(eGameText.UIPhrase.DragonTreasure.activity_time_out));
		}
	}

	#endregion Unity Methods

	#endregion Unity LifeCycle

	#region Method

	private void SetTime()
	{
		if (Singleton<DragonModule>.Ins.GetDragonActivityEndTime() != -1 && m_activityTimeText != null)
		{
			DateTime endTime = Utility.ServerLongToDateTime(m_dragonModule.GetDragonActivityEndTime());
			TimeSpan endTimeDiff = endTime - Singleton<TimeModule>.Ins.ServerTime;

			string endDayStr = GetGameText(eGameText.UIPhrase.Global.dayTime);
			string endTextstr = GetGameText(eGameText.UIPhrase.DragonTreasure.time_activity);

			// Nothing is written once the end time has passed, so the text keeps its last value
			// until the extended-state branch takes over. Example: 1 day 2 h 3 min 4 s remaining
			// passes Days=1, Hours=2, Minutes=3, Seconds=4 into the dayTime format, which is
			// appended after the time_activity text.
			if (endTime >= Singleton<TimeModule>.Ins.ServerTime)
			{
				m_activityTimeText.SetText(endTextstr + string.Format(endDayStr, endTimeDiff.Days, endTimeDiff.Hours, endTimeDiff.Minutes, endTimeDiff.Seconds));
			}
		}
	}

	private void SetLoopVerticalScrollRect()
	{
		m_rankRewardDataList = Singleton<SettingsModule>.Ins.GetSettingsData<TreasureRankRewardData>().FindAll(x => x.group == m_dragonModule.GetDragonActivityNumber());
		// The loop list reuses copies of m_listSampleObj and calls OnListUpdate whenever a cell
		// needs its content for a row index.
		m_loop_ListElmt = m_listScrollRect.AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(m_listSampleObj, OnListUpdate);
		OnRefillScroll(m_rankRewardDataList);
	}

	private void OnListUpdate(Transform iElmtTrans, int iScrollIdx)
	{
		// Indices at or beyond the row count are ignored, which leaves a recycled cell with its
		// old content.
		if (iElmtTrans.gameObject != null && m_rankRewardDataList.Count > iScrollIdx)
		{
			if (!iElmtTrans.gameObject.activeSelf)
			{
				iElmtTrans.gameObject.SetActive(true);
			}

			SetListContent(iElmtTrans.gameObject, m_rankRewardDataList[iScrollIdx]);
		}
	}

	private void OnRefillScroll(List<TreasureRankRewardData> iTreasureRankRewardDataList)
	{
		m_rankRewardDataList = iTreasureRankRewardDataList;
		m_loop_ListElmt.totalCount = iTreasureRankRewardDataList.Count;
		// Sets totalCount before refilling, so the list lays out this many rows, starting at row
		// 0.
		m_loop_ListElmt.RefillCells(0);
	}

	private void SetListContent(GameObject iObj, TreasureRankRewardData iTreasureRankRewardData)
	{
		int startRanking = iTreasureRankRewardData.startRanking;
		int endRanking = iTreasureRankRewardData.endRanking;
		string startRankAssetID = "Rank" + startRanking;
		string endRankAssetID = "Rank" + endRanking;

		GameObject startRankIcon = iObj.transform.Find("Rank0Root").gameObject;
		GameObject endRankIcon = iObj.transform.Find("Rank1Root").gameObject;
		GameObject endRankIcon2 = iObj.transform.Find("Rank2Root").gameObject;

		// Rows starting at ranks 1 to 3 show one icon with its own "Rank<n>" prefab. From rank 4
		// on, the row shows a start and end icon pair instead. Example: start 4, end 10 shows two
		// "Rank4" prefabs labelled 4 and 10, while start 2 shows only Rank0Root with "Rank2".
		startRankIcon.SetActive(startRanking < 4);
		endRankIcon.SetActive(startRanking >= 4);
		endRankIcon2.SetActive(startRanking >= 4);

		if (startRanking >= 4)
		{
			startRankAssetID = "Rank4";
		}

		if (endRanking >= 4)
		{
			endRankAssetID = "Rank4";
		}

		// All three roots get an icon whether or not they are active, and only visibility decides
		// which ones are seen.
		SetRankIcon(startRankIcon, startRanking, startRankAssetID);
		SetRankIcon(endRankIcon, startRanking, startRankAssetID);
		SetRankIcon(endRankIcon2, endRanking, endRankAssetID);

		List<OtherRewardData> tOtherRewardDataList = Singleton<SettingsModule>.Ins.GetSettingsData<OtherRewardData>();
		List<OtherRewardData> tReward = tOtherRewardDataList.FindAll(idata => idata.otherRewardID == iTreasureRankRewardData.rewardItem.otherRewardID);

		GameObject rewardIconRoot = iObj.transform.Find("Connet").gameObject;
		GameObject rewardIconSample = iObj.transform.Find("GetIconSample").gameObject;

		// Clears icons left over from the row this recycled cell showed before. Destroy takes
		// effect after the current frame, so childCount stays the same while this loop walks the
		// children by index.
		for (int y = 0; y < rewardIconRoot.transform.childCount; y++)
		{
			GameObject tDestroyIconObj = rewardIconRoot.transform.GetChild(y).gameObject;
			GameObject.Destroy(tDestroyIconObj);
		}

		// One copy of GetIconSample per matching OtherRewardData row. A reward id with no rows
		// leaves the container empty.
		for (int g = 0; g < tReward.Count; g++)
		{
			GameObject tTmpObj = null;
			tTmpObj = GameObject.Instantiate(rewardIconSample);

			Utility.AddChild(tTmpObj, rewardIconRoot, false);
			tTmpObj.SetActive(true);

			SetRankRewardIcon(tReward[g], tTmpObj.transform.Find("IconRoot").gameObject);
		}
	}

	private void SetRankIcon(GameObject iIconRoot, int iRankNum, string iAssetID)
	{
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAssetID, obj =>
		{
			// Ranks of 4 and above share the "Rank4" prefab, so the number is written into its
			// Text child.
			if (iRankNum >= 4)
			{
				GetGO(obj.transform, "Text").SetText(iRankNum.ToString());
			}

			// The prefab arrives in a callback. If the root has been destroyed by then, Unity's
			// null check is true and the new object is destroyed rather than left unparented.
			if (iIconRoot != null)
			{
				Utility.AddChild_OnlyMe(obj, iIconRoot);
			}
			else
			{
				GameObject.Destroy(obj);
			}
		}, false);
	}

	private void SetRankRewardIcon(OtherRewardData iData, GameObject iIconObj)
	{
		// The id's category picks the icon type. Items use minAmount as their count and equipment
		// always uses 1. Gems and main roles only log a warning and get no icon.
		int tTargetID = iData.chgToObjID;

		// 道具
		if (tTargetID.IsItem())
		{
			Item _item = new Item(tTargetID, iData.minAmount);

			// An id with no settings row logs a warning and adds no icon, leaving the IconRoot
			// empty.
			if (_item.ItemDataSetting == null)
			{
				Debug.LogWarning("Item=>沒有對應此ID的資料 : " + tTargetID);
				return;
			}

			Singleton<GlobalIconModule>.Ins.GetItemIcon(_item, (_, _itemIcon) =>
			{
				_itemIcon.SetNum(_item.amount);

				if (iIconObj != null)
				{
					Utility.AddChild_OnlyMe(_itemIcon.gameObject, iIconObj);
				}
				else
				{
					GameObject.Destroy(_itemIcon.gameObject);
				}
			});
		}
		// 裝備
		else if (tTargetID.IsEquip())
		{
			Equip _equip = new Equip(tTargetID, 1);

			if (_equip.EquipDataSetting == null)
			{
				Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + tTargetID);
				return;
			}

			Singleton<GlobalIconModule>.Ins.GetEquipIcon(_equip, (_, _equipIcon) =>
			{
				if (iIconObj != null)
				{
					Utility.AddChild_OnlyMe(_equipIcon.gameObject, iIconObj);
				}
				else
				{
					GameObject.Destroy(_equipIcon.gameObject);
				}

			});
		}
		// 寶珠
		else if (tTargetID.IsGem())
		{
			Debug.LogWarning("目前無寶珠資料");
			return;
		}
		// 角色
		else if (tTargetID.IsRoleMain())
		{
			Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
			return;
		}
		// 時裝
		else if (tTargetID.IsCostumes())
		{
			Costume _costume = Singleton<CostumeModule>.Ins.GetCostume(tTargetID);

			if (_costume.CostumesDataSetting == null)
			{
				Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + tTargetID);
				return;
			}

			Singleton<GlobalIconModule>.Ins.GetCostumeIcon(_costume, (_costume_, _costumeIcon) =>
			{
				if (iIconObj != null)
				{
					Utility.AddChild_OnlyMe(_costumeIcon.gameObject, iIconObj);
				}
				else
				{
					GameObject.Destroy(_costumeIcon.gameObject);
				}
			});
		}
		else
		{
			Debug.LogWarning("No Data");
		}
	}

	#endregion Method
}
