/*
 * Shows the live contribution ranking, with the player's own entry in a fixed row and everyone
 * else in a recycled vertical list. ReSetUI uses the rank list DragonModule already holds. When
 * that list is empty, it shows a loading overlay, requests the list over the network and builds
 * the UI in the request callback. Entry 0 of GetCPRankClassList is shown as the player's own row,
 * and GetNotMeCPRankClassList feeds the scroll list. SetListContent fills the name, points, rank
 * badge and player icon of one row, and it serves both the fixed row and the list cells.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using CPRankClass = com.teldatia.game.protobuf.CPRankClass;

public class DragonList_Rank_UIView : MainUIBase
{
	#region UI Variable

	private GameObject m_rankSample;
	private GameObject m_myRankDataRoot;
	private GameObject m_tipText;

	#region LoopVerticalScrollRect

	private GameObject m_listScrollRect;
	private LoopVerticalScrollRect m_loop_ListElmt;
	private List<CPRankClass> m_notMeCPRankClassList;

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
		SetUIObject();
		ReSetUI();
	}

	private void SetUIObject()
	{
		// The DragonRefreshRankTime setting is divided by 60 before being formatted into the
		// update tip.
		string tUpdateTip = string.Format(GetGameText(eGameText.UIPhrase.DragonTreasure.update_tip), GetOtherSettingValue(eOtherSettings.DragonRefreshRankTime) / 60);
		GetGO("Tip_Text").SetText(tUpdateTip);

		GameObject tTableTitle = GetGO("Text_1");
		tTableTitle.SetText(GetGameText(eGameText.UIPhrase.DragonTreasure.rank));
		GetGO(tTableTitle.transform, "Text_2").SetText(GetGameText(eGameText.UIPhrase.DragonTreasure.rank_icon));
		GetGO(tTableTitle.transform, "Text_3").SetText(GetGameText(eGameText.UIPhrase.DragonTreasure.name));
		GetGO(tTableTitle.transform, "Text_4").SetText(GetGameText(eGameText.UIPhrase.DragonTreasure.contribution_my));

		m_listScrollRect = GetGO("Rank_List1");
		m_tipText = GetGO(m_listScrollRect.transform, "Tip_Text1");
		m_tipText.SetText(GetGameText(eGameText.UIPhrase.DragonTreasure.tip));

		m_myRankDataRoot = GetGO("MyRankDataRoot");
		m_rankSample = GetGO("Ranking_ListCopy");
	}

	#endregion Unity Methods

	#endregion Unity LifeCycle

	#region Method

	public void ReSetUI()
	{
		// An empty cached list triggers a server request. The overlay is hidden only in the
		// request's callback, after the list has been built.
		if (Singleton<DragonModule>.Ins.GetCPRankClassList().Count <= 0)
		{
			Singleton<LoadingViewModule>.Ins.AlphaLoading(true);

			Singleton<DragonNetWorkModule>.Ins.RequestGetCPRankList(() =>
			{
				SetLoopVerticalScrollRect();
				Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
			});
		}
		else
		{
			SetLoopVerticalScrollRect();
		}
	}

	private void SetLoopVerticalScrollRect()
	{
		// The own row is built first from entry 0 of the full list. The scroll list holds only the
		// other players.
		m_notMeCPRankClassList = Singleton<DragonModule>.Ins.GetNotMeCPRankClassList();
		//自己的排名
		SetOnlyMe();

		m_loop_ListElmt = m_listScrollRect.AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(m_rankSample, OnListUpdate);
		OnRefillScroll(m_notMeCPRankClassList);
	}

	private void OnListUpdate(Transform iElmtTrans, int iScrollIdx)
	{
		// Indices beyond the list are skipped, and hidden recycled cells are shown again before
		// they are filled.
		if (iElmtTrans.gameObject != null && m_notMeCPRankClassList.Count > iScrollIdx)
		{
			if (!iElmtTrans.gameObject.activeSelf)
			{
				iElmtTrans.gameObject.SetActive(true);
			}

			SetListContent(iElmtTrans.gameObject, m_notMeCPRankClassList[iScrollIdx]);
		}
	}

	private void OnRefillScroll(List<CPRankClass> iNotMeCPRankClassList)
	{
		m_notMeCPRankClassList = iNotMeCPRankClassList;
		m_loop_ListElmt.totalCount = iNotMeCPRankClassList.Count;
		m_loop_ListElmt.RefillCells(0);
	}

	private void SetOnlyMe()
	{
		// With more than one entry there are other players to list, so the "tip" placeholder text
		// is hidden. With exactly one entry it stays visible.
		if (Singleton<DragonModule>.Ins.GetCPRankClassList().Count > 1)
		{
			m_tipText.SetActive(false);
		}

		GameObject ttmpGmae = GameObject.Instantiate(m_rankSample);
		Utility.AddChild(ttmpGmae, m_myRankDataRoot, false);
		ttmpGmae.SetActive(true);

		// Expects at least one entry in the list and treats index 0 as the player's own ranking.
		SetListContent(ttmpGmae, Singleton<DragonModule>.Ins.GetCPRankClassList()[0]);
	}

	private void SetListContent(GameObject iGobj, CPRankClass iCPRankClassData)
	{
		//名稱
		iGobj.transform.Find("Ranking_ListTitleName_Text").gameObject.SetText(iCPRankClassData.iconData.accNickName);

		//貢獻度
		Transform tPoint = iGobj.transform.Find("img");
		GetGO(tPoint.transform, "Points_Text").SetText(iCPRankClassData.contributePoint.ToString());

		//排名
		if (iCPRankClassData.rank != -1)
		{
			// rank is zero-based, and -1 means unranked. Example: rank 0 gives "Rank1", and rank 5
			// gives display rank 6, which uses the "Rank4" prefab labelled "6".
			int _rank = iCPRankClassData.rank + 1;
			string _assetID = "Rank" + _rank;

			if (_rank >= 4)
			{
				_assetID = "Rank4";
			}

			GameObject _rankIconRoot = iGobj.transform.Find("RankRoot").gameObject;

			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_assetID, obj =>
			{
				if (_rank >= 4)
				{
					GetGO(obj.transform, "Text").SetText(_rank.ToString());
				}

				if (_rankIconRoot != null)
				{
					Utility.AddChild_OnlyMe(obj, _rankIconRoot);
				}
				else
				{
					GameObject.Destroy(obj);
				}
			}, false);
		}
		else
		{
			// Unranked rows get no badge and show the tip_talk phrase instead.
			GameObject _rankTip = iGobj.transform.Find("RankTipText").gameObject;
			_rankTip.SetActive(true);
			_rankTip.SetText(GetGameText(eGameText.UIPhrase.DragonTreasure.tip_talk));
		}

		GameObject _playerIconRoot = iGobj.transform.Find("Icon").gameObject;

		// The leader portrait is attached to the Icon root when it is ready, or destroyed if the
		// row has gone.
		Singleton<GlobalIconModule>.Ins.GetPlayerIcon(iCPRankClassData.iconData, PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, (iIconClass, iPlayerIcon) =>
		{
			if (_playerIconRoot != null)
			{
				Utility.AddChild_OnlyMe(iPlayerIcon.gameObject, _playerIconRoot);
			}
			else
			{
				GameObject.Destroy(iPlayerIcon.gameObject);
			}
		});
	}

	#endregion Method
}
