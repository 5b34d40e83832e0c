/*
 * Shows a world boss ranking screen in which two type toggles pick a board and five score buttons
 * pick a view within it. Clicks go through RankTypeBtnClick or ScoreBtnClick into OpenRank.
 * OpenRank asks WorldBossModule for a (type, score) list the first time that pair is chosen, and
 * SetContent then picks one of three layouts and fills its recycled scroll list row by row. The
 * score and usage views read the server response kept in mNowUseWBRankData, while the two reward
 * views read settings tables filtered by type and need no request. mNowSelectType, mNowRankScore
 * and the last-drawn pair are shared state, and the score type must be set before a type click,
 * because that click reopens the current score view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class WorldBoss_Rank_CBT2 : MainUIBase
{
	#region Types
	// 主類型
	public enum eWorldRankType
	{
		/// <summary>
		/// None and Max are filtered out of the button-name list, so the button arrays are indexed
		/// directly by the remaining values (Btn_Dps 0, Btn_Tank 1).
		/// </summary>
		None = -1,
		Btn_Dps,
		Btn_Tank,
		Max
	}
	// 次類型
	public enum eWorldRankScoreType
	{
		/// <summary>
		/// Values 0 to 4 index mRankScoreBtn. The two reward values are drawn from settings data
		/// and never trigger a server request.
		/// </summary>
		None = -1,
		Btn_TopScore,
		Btn_FightRate,
		Btn_TotalScore,
		Btn_TotalReward,
		Btn_SinglelReward,
		Max
	}
	#endregion
	private WorldBossModule mWBM;

	#region  Btn_Control
	private GameObject[] mRankScoreBtn;
	private GameObject[] mRankTypeBtn;
	// 若有PO 請求刷新排行榜資料, 在返回記錄一下當下的UI
	private eWorldRankType mLastSelectType = eWorldRankType.None;
	private eWorldRankScoreType mLastRankScore = eWorldRankScoreType.None;
	// 已跑過請求的RankList
	private Dictionary<eWorldRankType, List<eWorldRankScoreType>> mWasOpenPage = new Dictionary<eWorldRankType, List<eWorldRankScoreType>>();
	#endregion
	#region Content
	/// <summary>
	/// Holds one of the three layouts: its root, hint texts, row template and scroll list. Only
	/// mode 1 gets Mode_NotOnRank and MyRankListRoot, which the own-entry part of the score view
	/// needs.
	/// </summary>
	public class RankMode_Member
	{
		public GameObject MainRoot;

		// 提示訊息
		public Text Mode_NotOnRank;
		public Text Mode_NoRankData;

		// 原始Copy排版
		public GameObject Rank_List_Copy;

		public GameObject MyRankListRoot;
		public GameObject RankDataRoot;
		public ScrollRect ScrollList;
		public LoopVerticalScrollRect LoopScroll;
		/// <summary>
		/// Ensures InitLoopScrollRect runs only once per layout, no matter how many times the list
		/// is refilled.
		/// </summary>
		private bool mIsInitScrollObject;

		public RankModeInfo_Member MyRankList = new RankModeInfo_Member();
		public List<RankModeInfo_Member> CacheRankList = new List<RankModeInfo_Member>();

		/// <summary>
		/// Lazily adds a LoopVerticalScrollRect to the ScrollRect's object and initialises it once
		/// with the hidden row template. On every call it swaps in the row callback and count and
		/// refills from index 0. A count of 0 with a null callback empties the list, which is how
		/// the no-data cases clear it.
		/// </summary>
		public void AddRankInfo(int iNeedCount, System.Action<Transform,  int>  iRefreshUI)
		{
			if (LoopScroll == null && ScrollList != null)
			{
				LoopScroll = ScrollList.gameObject.GetorAddComponent<LoopVerticalScrollRect>();
			}

			if (LoopScroll != null)
			{
				if (!mIsInitScrollObject)
				{
					mIsInitScrollObject = true;
					LoopScroll.InitLoopScrollRect(Rank_List_Copy, null);
				}

				LoopScroll.ItemDisplayAction = iRefreshUI;
				LoopScroll.totalCount = iNeedCount;
				LoopScroll.RefillCells(0);
			}
		}
	}

	/// <summary>
	/// Holds the widgets of one drawn row. A new instance wraps each recycled cell, and the SetInfo
	/// helpers fill its fields from the cell's children before they are used.
	/// </summary>
	public class RankModeInfo_Member
	{
		public GameObject MainRoot;

		//個人UI
		public Text PlayerName_Text;						//玩家名子
		public GameObject Rank_lv_Root;						//名次icon
		public GameObject HeroIconRoot;						//角色icon Root
		public GameObject HeroIconChild;					//角色Icon copy
		public Text InfoNumText;							//齊降格排行為積分、攻略使用積分、活動積分

		// Reward - 排名組件
		public GameObject RankRange0Num;
		public GameObject RankRange1Num;
		public GameObject RankRange2Num;
		public GameObject ArrowImage;
		public GameObject ArrowText;

		// Reward - 排名獎勵CELL
		public GameObject[] RankRewardIcon_Root = new GameObject[5];
	}

	// Reward 的 要給的檔案
	public class RankRewardInfo_Member
	{
		public int StartNum = 0;
		public int EndNum = 0;
		public List<OtherRewardData> RewardDatas = new List<OtherRewardData>();
	}

	/// <summary>
	/// Mode 1 draws the top and total score boards, mode 2 the role usage board, and mode 3 both
	/// reward tables.
	/// </summary>
	private RankMode_Member mRankMode_1 = new RankMode_Member();
	private RankMode_Member mRankMode_2 = new RankMode_Member();
	private RankMode_Member mRankMode_3 = new RankMode_Member();

	#region 排行榜後端資料
	// 正在使用的REPO
	private com.teldatia.game.protobuf.GetWorldBossRankListRes mNowUseWBRankData;
	#endregion
	#endregion

	// 關閉回面板按鈕Go
	private GameObject m_ReturnBtnGO;
	GameObject mMode_NotOnRank;
	#region 繼承function
	public override void OnCreateUISend(params object[] iObjects)
	{
	}

	// director push close UI
	public override void OnDirectlyCloseThisUI()
	{
		// 瞬關自己 非關返回畫面
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public override void OnUIMessage(params object[] iObject)
	{
	}

	public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
	{
	}

	/// <summary>
	/// Runs the dismiss transition and only destroys the view in its completion callback.
	/// OnDirectlyCloseThisUI, by contrast, destroys at once.
	/// </summary>
	public override void OnEscKeyCalled()
	{
		base.OnUIDismiss(() =>
		{
			DesrtoyUIView_MySelf();
		});
	}

	/// <summary>
	/// Returns the enum's names minus None and Max, compared without regard to case. For
	/// eWorldRankScoreType this gives five names whose positions match their values, so GetGOs can
	/// be fed the result and the returned array indexed by casting the enum.
	/// </summary>
	private string[] EnumToStringArray<T>()
	{
		List<string> tReString = new List<string>();

		foreach (var tE in Enum.GetNames(typeof(T)))
		{
			if (tE == null)
				continue;

			var tCheck = tE.ToString().ToLower();
			if (tCheck == "none" || 
				tCheck == "max")
				continue;

			tReString.Add(tE.ToString());
		}

		return tReString.ToArray();
	}
	#endregion
	#region init
	/// <summary>
	/// Order matters here. The button arrays must be filled before UIObjInit writes their labels
	/// and before BtnInit attaches click handlers.
	/// </summary>
	void Awake()
	{
		mWasOpenPage = new Dictionary<eWorldRankType, List<eWorldRankScoreType>>();
		// Both selectable types are seeded so that mWasOpenPage[mNowSelectType] in OpenRank finds
		// a list.
		mWasOpenPage.Add(eWorldRankType.Btn_Tank, new List<eWorldRankScoreType>());
		mWasOpenPage.Add(eWorldRankType.Btn_Dps, new List<eWorldRankScoreType>());

		mWBM = WorldBossModule.Ins;

		mRankScoreBtn = GetGOs(transform, EnumToStringArray<eWorldRankScoreType>());
		mRankTypeBtn = GetGOs(transform, EnumToStringArray<eWorldRankType>());
		
		#region 調整一些tog 文字
		// Indexing by the enum value assumes mRankTypeBtn follows the name order from
		// EnumToStringArray.
		var tAtkText = GetGO(mRankTypeBtn[(int)eWorldRankType.Btn_Dps].transform, "Text").GetComponent<Text>();
		if(tAtkText != null)
		{
			tAtkText.text = GetGameText(eGameText.UIPhrase.WorldBoss.attack);
		}

		var tDefText = GetGO(mRankTypeBtn[(int)eWorldRankType.Btn_Tank].transform, "Text").GetComponent<Text>();
		if(tDefText != null)
		{
			tDefText.text = GetGameText(eGameText.UIPhrase.WorldBoss.defense);
		}
		#endregion


		//生成關閉按鈕
		m_ReturnBtnGO = CreateReturnButton_AndAutoAddParent();
		m_ReturnBtnGO.AddComponent<ReturnBtnScript>();
		m_ReturnBtnGO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(GetGameText(eGameText.UIPhrase.WorldBoss.WB_RankTitle));
		m_ReturnBtnGO.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled);

		UIObjInit();
		BtnInit();
	}

	void Start()
	{

		UIInitEnd();
	}
	#endregion

	#region UI 初始化相關
	/// <summary>
	/// Caches the children of each layout root and hides every row template, so only clones made by
	/// the loop scroll appear. Modes 2 and 3 set Mode_NotOnRank and MyRankListRoot to null because
	/// they show no own-entry row. The labels below are written through MainRoot with no null
	/// check, so all three roots must exist in the prefab.
	/// </summary>
	private void UIObjInit()
	{
		mRankMode_1.CacheRankList = new List<RankModeInfo_Member>();
		mRankMode_1.MyRankList = new RankModeInfo_Member();
		mRankMode_1.MainRoot = GetGO("RankMode_1");
		if (mRankMode_1.MainRoot != null)
		{
			mRankMode_1.ScrollList = GetGO(mRankMode_1.MainRoot.transform, "Rank_List1").GetComponent<ScrollRect>();
			mRankMode_1.Mode_NotOnRank = GetGO(mRankMode_1.MainRoot.transform, "Mode_NotOnRank").GetComponent<Text>();
			mRankMode_1.Mode_NoRankData = GetGO(mRankMode_1.MainRoot.transform, "Mode_NoRankData").GetComponent<Text>();
			mRankMode_1.Rank_List_Copy = GetGO(mRankMode_1.MainRoot.transform, "Rank_List_Copy");
			mRankMode_1.Rank_List_Copy.SetActive(false);
			mRankMode_1.MyRankListRoot = GetGO(mRankMode_1.MainRoot.transform, "MyRankListRoot");
			mRankMode_1.RankDataRoot = GetGO(mRankMode_1.MainRoot.transform, "RankDataRoot");

			mMode_NotOnRank = GetGO(mRankMode_1.MainRoot.transform, "Mode_NotOnRank");
			mMode_NotOnRank.GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.WorldBoss.NoRankData);
		}

		mRankMode_2.CacheRankList = new List<RankModeInfo_Member>();
		mRankMode_2.MyRankList = new RankModeInfo_Member();
		mRankMode_2.MainRoot = GetGO("RankMode_2");
		if (mRankMode_2.MainRoot != null)
		{
			mRankMode_2.ScrollList = GetGO(mRankMode_2.MainRoot.transform, "Rank_List2").GetComponent<ScrollRect>();
			mRankMode_2.Mode_NotOnRank = null;
			mRankMode_2.Mode_NoRankData = GetGO(mRankMode_2.MainRoot.transform, "Mode_NoRankData").GetComponent<Text>();
			mRankMode_2.Rank_List_Copy = GetGO(mRankMode_2.MainRoot.transform, "Rank_List_Copy");
			mRankMode_2.Rank_List_Copy.SetActive(false);
			mRankMode_2.MyRankListRoot = null;
			mRankMode_2.RankDataRoot = GetGO(mRankMode_2.MainRoot.transform, "RankDataRoot");
		}

		mRankMode_3.CacheRankList = new List<RankModeInfo_Member>();
		mRankMode_3.MyRankList = new RankModeInfo_Member();
		mRankMode_3.MainRoot = GetGO("RankMode_3");
		if (mRankMode_3.MainRoot != null)
		{
			// Mode 3's list is also named Rank_List2, looked up under its own root.
			mRankMode_3.ScrollList = GetGO(mRankMode_3.MainRoot.transform, "Rank_List2").GetComponent<ScrollRect>();
			mRankMode_3.Mode_NotOnRank = null;
			mRankMode_3.Mode_NoRankData = GetGO(mRankMode_3.MainRoot.transform, "Mode_NoRankData").GetComponent<Text>();
			mRankMode_3.Rank_List_Copy = GetGO(mRankMode_3.MainRoot.transform, "Rank_List_Copy");
			mRankMode_3.Rank_List_Copy.SetActive(false);
			mRankMode_3.MyRankListRoot = null;
			mRankMode_3.RankDataRoot = GetGO(mRankMode_3.MainRoot.transform, "RankDataRoot");
		}

		#region 文字初始化
		// 調整文字
		GetGO(mRankScoreBtn[(int)eWorldRankScoreType.Btn_TopScore].transform, "Cm_Text").SetText(eGameText.UIPhrase.WorldBoss.WRank_TopScore);
		GetGO(mRankScoreBtn[(int)eWorldRankScoreType.Btn_FightRate].transform, "Cm_Text").SetText(eGameText.UIPhrase.WorldBoss.WRank_UseRate);
		GetGO(mRankScoreBtn[(int)eWorldRankScoreType.Btn_TotalScore].transform, "Cm_Text").SetText(eGameText.UIPhrase.WorldBoss.WRank_TotalSocre);
		GetGO(mRankScoreBtn[(int)eWorldRankScoreType.Btn_TotalReward].transform, "Cm_Text").SetText(eGameText.UIPhrase.WorldBoss.totalSocre_reward);
		GetGO(mRankScoreBtn[(int)eWorldRankScoreType.Btn_SinglelReward].transform, "Cm_Text").SetText(eGameText.UIPhrase.WorldBoss.single_reward);


		// Mode_1 文字
		GetGO(mRankMode_1.MainRoot.transform, "Text_1").SetText(eGameText.UIPhrase.DragonTreasure.rank);
		GetGO(mRankMode_1.MainRoot.transform, "Text_2").SetText(eGameText.UIPhrase.DragonTreasure.name);
		GetGO(mRankMode_1.MainRoot.transform, "Text_3").SetText(eGameText.UIPhrase.WorldBoss.WRank_C_Team);
		GetGO(mRankMode_1.MainRoot.transform, "Text_5").SetText(eGameText.UIPhrase.WorldBoss.WRank_C_Score);
		GetGO(mRankMode_1.MainRoot.transform, "Mode_NoRankData").SetText(eGameText.UIPhrase.WorldBoss.noPlayerInfo);

		// Mode_2 文字
		GetGO(mRankMode_2.MainRoot.transform, "Text_1").SetText(eGameText.UIPhrase.DragonTreasure.rank);
		GetGO(mRankMode_2.MainRoot.transform, "Text_2").SetText(eGameText.UIPhrase.WorldBoss.roleName);
		GetGO(mRankMode_2.MainRoot.transform, "Text_3").SetText(eGameText.UIPhrase.WorldBoss.roleIcon);
		GetGO(mRankMode_2.MainRoot.transform, "Text_5").SetText(eGameText.UIPhrase.WorldBoss.actTime);
		GetGO(mRankMode_2.MainRoot.transform, "Mode_NoRankData").SetText(eGameText.UIPhrase.WorldBoss.noPlayerInfo);


		// Mode_3 文字
		GetGO(mRankMode_3.MainRoot.transform, "Text_1").SetText(eGameText.UIPhrase.DragonTreasure.rank);
		GetGO(mRankMode_3.MainRoot.transform, "Text_2").SetText(eGameText.UIPhrase.WorldBoss.rank_reward);
		GetGO(mRankMode_3.MainRoot.transform, "Mode_NoRankData").SetText(eGameText.UIPhrase.WorldBoss.noPlayerInfo);
		GetGO(mRankMode_3.MainRoot.transform, "Tip").SetText(eGameText.GuideSentence.reward_tip);
		#endregion
	}

	/// <summary>
	/// Binds each button to its enum value, so the shared handlers receive the type or score
	/// chosen, for example index 2 becomes Btn_TotalScore.
	/// </summary>
	private void BtnInit()
	{
		for (int i = 0; i < (int)eWorldRankScoreType.Max; i++)
		{
			mRankScoreBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eWorldRankScoreType>((eWorldRankScoreType)i, ScoreBtnClick, "-1");
		}

		for (int i = 0; i < (int)eWorldRankType.Max; i++)
		{
			mRankTypeBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eWorldRankType>((eWorldRankType)i, RankTypeBtnClick, "-1");
		}
	}
	#endregion

	// 排行榜類型選擇
	private void RankTypeBtnClick(bool iState, eWorldRankType iType)
	{
		SoundModule.Ins.PlaySE("03_SwitchPage");

		mNowSelectType = iType;
		mRankTypeBtn[(int)iType].GetComponent<Toggle>().isOn = true;

		if (iType == eWorldRankType.Btn_Dps)
		{
			var tGoMark = GetGO(mRankTypeBtn[0].transform, "Checkmark");
			if (tGoMark != null)
			{
				tGoMark.SetActive(true);
			}

			tGoMark = GetGO(mRankTypeBtn[1].transform, "Checkmark");
			if (tGoMark != null)
			{
				tGoMark.SetActive(false);
			}
		}
		else
		{
			var tGoMark = GetGO(mRankTypeBtn[0].transform, "Checkmark");
			if (tGoMark != null)
			{
				tGoMark.SetActive(false);
			}

			tGoMark = GetGO(mRankTypeBtn[1].transform, "Checkmark");
			if (tGoMark != null)
			{
				tGoMark.SetActive(true);
			}
		}

		#region 刷新細項選項

		ScoreBtnClick(true, mNowRankScore);
		#endregion
	}

	#region 排行榜積分選擇
	private eWorldRankType mNowSelectType = eWorldRankType.None;

	// 選擇積分排名(只刷類型排名第一次時，需呼叫後端)
	private void ScoreBtnClick(bool iState, eWorldRankScoreType iType)
	{
		SoundModule.Ins.PlaySE("03_SwitchPage");

		mNowRankScore = iType;
		mRankScoreBtn[(int)iType].GetComponent<Toggle>().isOn = true;
		OpenRank(iType);
	}

	/// <summary>
	/// 提供快速使用的介面
	/// </summary>
	public void OpenRankByPreUI(eWorldRankType iRankType, eWorldRankScoreType iScoreType)
	{
		mNowSelectType = iRankType;
		mNowRankScore = iScoreType;
		RankTypeBtnClick(true, mNowSelectType);
	}

	/// <summary>
	/// Reward views go straight to drawing. Score views fetch the list once per (type, score) pair:
	/// for example, the first open of Btn_TotalScore for Btn_Tank sends a request, and later opens
	/// of that pair redraw from the data WorldBossModule already holds.
	/// </summary>
	private void OpenRank(eWorldRankScoreType iType = eWorldRankScoreType.Btn_TotalScore)
	{
		if (iType == eWorldRankScoreType.Btn_TotalReward || iType == eWorldRankScoreType.Btn_SinglelReward)
		{
			SetRank(iType);
			// finish
			return;
		}

		// 如果sl沒開過
		if (!mWasOpenPage[mNowSelectType].Contains(iType))
		{
			// Req packet rank list
			LoadingViewModule.Ins.Loading(true);
			// The pair is recorded only inside the completion callback, so a request that never
			// completes leaves it unmarked and it will be requested again on the next open.
			WorldBossModule.Ins.SyncGetWorldBossRankListPacket((int)iType, (int)mNowSelectType, ()=>
			{
				// show RankInfo
				mWasOpenPage[mNowSelectType].Add(iType);
				SetRank(iType);
			});
		}
		else
		{
			SetRank(iType);
		}

	}


	eWorldRankScoreType mNowRankScore = eWorldRankScoreType.None;
	void SetRank(eWorldRankScoreType iType = eWorldRankScoreType.Btn_TotalScore)
	{
		mNowRankScore = iType;
		// Set content
		SetContent();
	}
	#endregion

	#region Set RankUI_Member
	/// <summary>
	/// Picks the layout for the current score type, resets the scroll position to the top, reads
	/// the stored response, and fills the list. The loading view shown here, and the one shown by
	/// OpenRank before a request, is turned off at the end of this method.
	/// </summary>
	void SetContent()
	{
		// 判斷是否需要刷新
		if (mLastSelectType == mNowSelectType &&
			mLastRankScore == mNowRankScore)
		{
			return;
		}

		mLastSelectType = mNowSelectType;
		mLastRankScore = mNowRankScore;

		LoadingViewModule.Ins.Loading(true);

		RankMode_Member _TargetRankMode = null;

		if (mNowRankScore == eWorldRankScoreType.Btn_TotalScore ||
			mNowRankScore == eWorldRankScoreType.Btn_TopScore)
		{
			mRankMode_1.MainRoot.SetActive(true);
			mRankMode_2.MainRoot.SetActive(false);
			mRankMode_3.MainRoot.SetActive(false);

			_TargetRankMode = mRankMode_1;
		}
		else if (mNowRankScore == eWorldRankScoreType.Btn_FightRate)
		{
			mRankMode_1.MainRoot.SetActive(false);
			mRankMode_2.MainRoot.SetActive(true);
			mRankMode_3.MainRoot.SetActive(false);

			_TargetRankMode = mRankMode_2;
		}
		else
		{
			mRankMode_1.MainRoot.SetActive(false);
			mRankMode_2.MainRoot.SetActive(false);
			mRankMode_3.MainRoot.SetActive(true);

			_TargetRankMode = mRankMode_3;
		}

		if (_TargetRankMode.ScrollList != null)
		{
			// A vertical normalized position of 1 is the top of a ScrollRect.
			_TargetRankMode.ScrollList.verticalNormalizedPosition = 1;
		}

		//取得RepoData
		mNowUseWBRankData = GetRankData();
	
		// reset all data UI
		SetAllInfoContent(_TargetRankMode, false);
		// 開始set data - 排行榜
		if (mNowRankScore == eWorldRankScoreType.Btn_TotalScore ||
			mNowRankScore == eWorldRankScoreType.Btn_TopScore)
		{
			// mine
			if (mNowUseWBRankData.worldBossList[0].ranking <= 0)
			{
				_TargetRankMode.Mode_NotOnRank.gameObject.SetActive(true);
				if(_TargetRankMode.MyRankList.MainRoot != null)
				{
					_TargetRankMode.MyRankList.MainRoot.SetActive(false);
				}
			}
			else
			{
				_TargetRankMode.Mode_NotOnRank.gameObject.SetActive(false);
				if (_TargetRankMode.Rank_List_Copy != null)
				{
					// A fresh copy of the row template becomes the own row under MyRankListRoot.
					// SetRankInfoData is called with iIsMine true so the local player's name is
					// shown.
					GameObject tGo = GameObject.Instantiate(_TargetRankMode.Rank_List_Copy);
					if (tGo != null)
					{
						tGo.SetActive(true);
						Utility.AddChild_OnlyMe(tGo, _TargetRankMode.MyRankListRoot);
						_TargetRankMode.MyRankList.MainRoot = tGo;
						SetRankInfoData(true, mNowUseWBRankData.worldBossList[0], _TargetRankMode.MyRankList);
					}
				}
			}

			// other
			if (mNowUseWBRankData.worldBossList.Count <= 1)
			{
				_TargetRankMode.Mode_NoRankData.gameObject.SetActive(true);
				_TargetRankMode.AddRankInfo(0, null);
			}
			else
			{
				_TargetRankMode.Mode_NoRankData.gameObject.SetActive(false);

				// The remaining entries start at index 1. With 11 entries, 10 rows are requested,
				// and row iNum 0 shows worldBossList[1].
				int tNeedCount = Mathf.Max(0, mNowUseWBRankData.worldBossList.Count - 1);
				_TargetRankMode.AddRankInfo(tNeedCount, (iTrans, iNum) =>
				{
					if (iTrans != null)
					{
						RankModeInfo_Member tRankUI = new RankModeInfo_Member();
						// Each time the loop scroll hands back a recycled cell, it is reparented
						// under RankDataRoot and wrapped in a new RankModeInfo_Member.
						Utility.AddChild(iTrans.gameObject, _TargetRankMode.RankDataRoot, false);
						tRankUI.MainRoot = iTrans.gameObject;

						// 多一層Root 所以要 +1 跳過
						if ((iNum + 1) < mNowUseWBRankData.worldBossList.Count)
						{
							SetRankInfoData(false, mNowUseWBRankData.worldBossList[iNum + 1], tRankUI);
							iTrans.gameObject.SetActive(true);
						}
						else
						{
							iTrans.gameObject.SetActive(false);
						}
					}
				});
			}
		}
		// 開始set data - 使用率
		else if (mNowRankScore == eWorldRankScoreType.Btn_FightRate)
		{
			if (mNowUseWBRankData.roleUseCountClass.Count == 0)
			{
				_TargetRankMode.Mode_NoRankData.gameObject.SetActive(true);
				_TargetRankMode.AddRankInfo(0, null);
			}
			else
			{
				_TargetRankMode.Mode_NoRankData.gameObject.SetActive(false);

				int tNeedCount = Mathf.Max(0, mNowUseWBRankData.roleUseCountClass.Count);
				_TargetRankMode.AddRankInfo(tNeedCount, (iTrans, iNum) =>
				{
					if (iTrans != null)
					{
						RankModeInfo_Member tRankUI = new RankModeInfo_Member();
						Utility.AddChild(iTrans.gameObject, _TargetRankMode.RankDataRoot, false);
						tRankUI.MainRoot = iTrans.gameObject;

						// Usage rows have no server ranking, so the displayed rank is the row
						// position plus one: row 0 shows rank 1.
						SetRankInfoData(iNum + 1, mNowUseWBRankData.roleUseCountClass[iNum], tRankUI);
					}
				});
			}
		}
		// 開始set data - 獎勵
		else
		{
			// Reward tables always have content to show, so the no-data hint is hidden without
			// checking the count.
			_TargetRankMode.Mode_NoRankData.gameObject.SetActive(false);

			if (mNowRankScore == eWorldRankScoreType.Btn_SinglelReward)
			{
				var tSingelRewardDatas = Singleton<SettingsModule>.Ins
			              .GetSettingsData<WorldBossSingleRewardData>().FindAll(x => x.type == (int)mNowSelectType);

				int tNeedCount = Mathf.Max(0, tSingelRewardDatas.Count);
				_TargetRankMode.AddRankInfo(tNeedCount, (iTrans, iNum) =>
				{
					if (iTrans != null)
					{
						RankRewardInfo_Member tRewardRankData = new RankRewardInfo_Member();
						tRewardRankData.StartNum = tSingelRewardDatas[iNum].startRanking;
						tRewardRankData.EndNum = tSingelRewardDatas[iNum].endRanking;
						tRewardRankData.RewardDatas = tSingelRewardDatas[iNum].attachReward;

						RankModeInfo_Member tRankUI = new RankModeInfo_Member();
						Utility.AddChild(iTrans.gameObject, _TargetRankMode.RankDataRoot, false);
						tRankUI.MainRoot = iTrans.gameObject;

						SetRankInfoData(tRewardRankData.StartNum, tRewardRankData.EndNum, tRewardRankData.RewardDatas, tRankUI);
					}
				});
			}
			else
			{
				//第三種資料
				var tTotalRewardDatas = Singleton<SettingsModule>.Ins
							  .GetSettingsData<WorldBossSeasonRewardData>().FindAll(x => x.type == (int)mNowSelectType);

				int tNeedCount = Mathf.Max(0, tTotalRewardDatas.Count);
				_TargetRankMode.AddRankInfo(tNeedCount, (iTrans, iNum) =>
				{
					if (iTrans != null)
					{
						RankRewardInfo_Member tRewardRankData = new RankRewardInfo_Member();
						tRewardRankData.StartNum = tTotalRewardDatas[iNum].startRanking;
						tRewardRankData.EndNum = tTotalRewardDatas[iNum].endRanking;
						tRewardRankData.RewardDatas = tTotalRewardDatas[iNum].attachReward;

						RankModeInfo_Member tRankUI = new RankModeInfo_Member();
						Utility.AddChild(iTrans.gameObject, _TargetRankMode.RankDataRoot, false);
						tRankUI.MainRoot = iTrans.gameObject;

						SetRankInfoData(tRewardRankData.StartNum, tRewardRankData.EndNum, tRewardRankData.RewardDatas, tRankUI);
					}
				});
			}
		}

		LoadingViewModule.Ins.Loading(false);
	}

	// 清除所有顯示
	private void SetAllInfoContent(RankMode_Member iRankMode,bool iState)
	{
		for (int i = 0; i < iRankMode.CacheRankList.Count; i++)
		{
			if (iRankMode.CacheRankList[i] != null &&
				iRankMode.CacheRankList[i].MainRoot != null)
			{
				iRankMode.CacheRankList[i].MainRoot.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Reads the response stored by WorldBossModule for the current score and type as integers. The
	/// pair should have been requested by OpenRank first.
	/// </summary>
	private com.teldatia.game.protobuf.GetWorldBossRankListRes GetRankData()
	{
		return mWBM.GetNowRankData((int)mNowRankScore, (int)mNowSelectType);
	}

	//積分
	private void SetRankInfoData(bool iIsMine, com.teldatia.game.protobuf.WorldBossRankClass iRankData, RankModeInfo_Member iRankUI)
	{
		if (iRankData == null)
		{
			iRankUI.MainRoot.SetActive(false);
			Debug.LogError("WorldBossRankClass == NULL~!!");
			return;
		}

		if (iRankUI == null)
		{
			iRankUI.MainRoot.SetActive(false);
			Debug.LogError("RankModeInfo_Member == NULL~!!");
			return;
		}

		// var Check
		SetInfoContetnMember(iRankUI);

		// 如果 Icon = 0 且 RoleClass = 0 則不顯示
		if (iRankData.icon == null ||
			iRankData.icon.Count == 0)
		{
			if (iRankData.roleClass == null ||
				iRankData.roleClass.Count == 0)
			{
				iRankUI.MainRoot.SetActive(false);
				return;
			}
		}

		iRankUI.MainRoot.SetActive(true);

		if (iIsMine)
		{
			// The own row takes the name from PlayerModule rather than from the record.
			iRankUI.PlayerName_Text.text = PlayerModule.Ins.Name;
		}
		else
		{
			iRankUI.PlayerName_Text.text = iRankData.name;
		}

		AddRankIcon(iRankUI.Rank_lv_Root, iRankData.ranking);
		iRankUI.InfoNumText.text = iRankData.integral.ToString();

		// Add role icon
		bool tIsSetHiddenRoot = false;

		for (int i = 0; i < iRankData.roleClass.Count; i++)
		{
			GameObject tSLtmIconCell = GameObject.Instantiate(iRankUI.HeroIconChild);

			var tRole = RPSUtility.Convert.ToRoleLvCstrct(iRankData.roleClass[i]);

			if (tIsSetHiddenRoot == false && i == 0)
			{
				tIsSetHiddenRoot = true;
				Utility.AddChild_OnlyMe(tSLtmIconCell, iRankUI.HeroIconRoot);
			}
			else
			{
				Utility.AddChild(tSLtmIconCell, iRankUI.HeroIconRoot,false);
			}

			var tIconIconRoot = GetGO(tSLtmIconCell.transform, "HeroIcon_root");
			
			if(tIconIconRoot != null) {
				// Icons arrive through a callback. A null icon is skipped and leaves the cell's
				// HeroIcon_root empty.
				GlobalIconModule.Ins.GetRoleMainIcon(tRole, (iRoleMain, iRoleMainIcon) =>
				{
					if (iRoleMainIcon == null)
					{
						return;
					}

					iRoleMainIcon.SetIconType_Role(false);
					Utility.AddChild_OnlyMe(iRoleMainIcon.gameObject, tIconIconRoot);
				}, false, true);
			}
		}

		for (int i = 0; i < iRankData.icon.Count; i++)
		{
			GameObject tSLtmIconCell = GameObject.Instantiate(iRankUI.HeroIconChild);
			if (tSLtmIconCell != null)
			{
				if (tIsSetHiddenRoot == false && i == 0)
				{
					tIsSetHiddenRoot = true;
					Utility.AddChild_OnlyMe(tSLtmIconCell, iRankUI.HeroIconRoot);
				}
				else
				{
					Utility.AddChild(tSLtmIconCell, iRankUI.HeroIconRoot,false);
				}

				var tIconIconRoot = GetGO(tSLtmIconCell.transform, "HeroIcon_root");
				if (tIconIconRoot != null)
				{
					var tRole = RPSUtility.Convert.ToRoleLvCstrct(iRankData.icon[i].leaderRole);
					GlobalIconModule.Ins.GetRoleMainIcon(tRole, (iRoleMain, iRoleMainIcon) =>
					{
						if (iRoleMainIcon == null)
						{
							return;
						}

						iRoleMainIcon.SetIconType_Role(false);
						Utility.AddChild_OnlyMe(iRoleMainIcon.gameObject, tIconIconRoot);

					}, false, true);
				}
			}
		}
	}

	//使用率
	private void SetRankInfoData(int iRankNum, com.teldatia.game.protobuf.RoleUseCountClass iUseRate, RankModeInfo_Member iRankUI)
	{
		if (iUseRate == null)
		{
			iRankUI.MainRoot.SetActive(false);
			return;
		}

		if (iRankUI == null)
		{
			iRankUI.MainRoot.SetActive(false);
			return;
		}

		iRankUI.MainRoot.SetActive(true);

		// var Check
		SetInfoContetnMember(iRankUI);

		// 設置角色名稱
		var tInfoData = RPSUtility.Logic.GetRoleInfoData(iUseRate.roleID);
		iRankUI.PlayerName_Text.text = tInfoData.name;

		AddRankIcon(iRankUI.Rank_lv_Root, iRankNum);
		iRankUI.InfoNumText.text = iUseRate.count.ToString();

		GameObject tSLtmIconCell = GameObject.Instantiate(iRankUI.HeroIconChild);
		if (tSLtmIconCell != null)
		{
			Utility.AddChild_OnlyMe(tSLtmIconCell, iRankUI.HeroIconRoot);

			var tIconIconRoot = GetGO(tSLtmIconCell.transform, "HeroIcon_root");
			if (tIconIconRoot != null)
			{
				GlobalIconModule.Ins.GetRoleInfoIcon(iUseRate.roleID, (iRoleInfoID, iRoleInfoIcon) =>
				{
					if (iRoleInfoIcon == null)
					{
						return;
					}

					Utility.AddChild_OnlyMe(iRoleInfoIcon.gameObject, tIconIconRoot);
				});
			}
		}
	}

	//獎勵
	private void SetRankInfoData(int iStartNum, int iEndNum, List<OtherRewardData> iRewardData, RankModeInfo_Member iRankUI)
	{
		if (iRewardData == null)
		{
			iRankUI.MainRoot.SetActive(false);
			return;
		}

		if (iRankUI == null)
		{
			iRankUI.MainRoot.SetActive(false);
			return;
		}

		iRankUI.MainRoot.SetActive(true);

		// var Check
		SetInfoContentMebmberForReward(iRankUI);

		// Set rank icon
		GameObject tGo;
		// Destroy takes effect at the end of the frame, so childCount stays fixed while the loop
		// walks the children by index.
		for (int i = 0; i < iRankUI.RankRange0Num.transform.childCount; i++)
		{
			tGo = iRankUI.RankRange0Num.transform.GetChild(i).gameObject;
			GameObject.Destroy(tGo);
		}
		for (int i = 0; i < iRankUI.RankRange1Num.transform.childCount; i++)
		{
			tGo = iRankUI.RankRange1Num.transform.GetChild(i).gameObject;
			GameObject.Destroy(tGo);
		}
		for (int i = 0; i < iRankUI.RankRange2Num.transform.childCount; i++)
		{
			tGo = iRankUI.RankRange2Num.transform.GetChild(i).gameObject;
			GameObject.Destroy(tGo);
		}

		// For example, start 1 and end 1 draws only the first-place medal in Rank0Root and hides
		// both range roots and the arrow.
		if (iStartNum == iEndNum)
		{
			AddRankIcon(iRankUI.RankRange0Num, iStartNum);
			iRankUI.RankRange0Num.SetActive(true);
			iRankUI.RankRange1Num.SetActive(false);
			iRankUI.RankRange2Num.SetActive(false);

			iRankUI.ArrowImage.SetActive(false);
			iRankUI.ArrowText.SetActive(false);
		}
		else
		{
			if (iStartNum > 0)
			{
				AddRankIcon(iRankUI.RankRange1Num, iStartNum);
				iRankUI.RankRange1Num.SetActive(true);
			}
			else
			{
				iRankUI.RankRange1Num.SetActive(false);
			}

			if (iEndNum > 0)
			{
				AddRankIcon(iRankUI.RankRange2Num, iEndNum);
				iRankUI.RankRange2Num.SetActive(true);

				iRankUI.ArrowImage.SetActive(true);
				iRankUI.ArrowText.SetActive(false);
			}
			else
			{
				iRankUI.RankRange2Num.SetActive(false);

				iRankUI.ArrowImage.SetActive(false);
				iRankUI.ArrowText.SetActive(true);
			}
		}

		// With three rewards, slots 0 to 2 are filled and shown, and slots 3 and 4 are hidden.
		for (int i = 0; i < iRankUI.RankRewardIcon_Root.Length; i++)
		{
			if (i >= iRewardData.Count)
			{
				iRankUI.RankRewardIcon_Root[i].SetActive(false);
				continue;
			}

			SetRewardIcon(iRankUI.RankRewardIcon_Root[i], iRewardData[i]);

			iRankUI.RankRewardIcon_Root[i].SetActive(true);
		}
	}

	/// <summary>
	/// Clears the slot's previous icon, then picks an icon loader by the category of chgToObjID.
	/// Item icons also show maxAmount as their number. Gem IDs add nothing, and unknown IDs only
	/// log a warning, leaving the slot empty.
	/// </summary>
	private void SetRewardIcon(GameObject iGo, OtherRewardData iRewardData)
	{
		if (iRewardData == null)
			return;

		int tID = iRewardData.chgToObjID;

		if (iGo.transform.childCount > 0)
		{
			for (int i = 0; i < iGo.transform.childCount; i++)
			{
				GameObject.Destroy(iGo.transform.GetChild(i).gameObject);
			}
		}

		if (tID.IsItem())
		{
			Item tItem = new Item(tID, 0);
			GlobalIconModule.Ins.GetItemIcon(tItem, (iItem, iItemIcon) =>
				{
					Utility.AddChild(iItemIcon.gameObject, iGo, false);
					iItemIcon.SetNum(iRewardData.maxAmount);
				});
		}
		else if (tID.IsEquip())
		{
			Equip tEquip = new Equip(tID, 1);
			GlobalIconModule.Ins.GetEquipIcon(tEquip, (iEquip, iEquipIcon) =>
				{
					Utility.AddChild(iEquipIcon.gameObject, iGo, false);
				});
		}
		else if (tID.IsGem())
		{
		}
		else if (tID.IsRoleMain())
		{
			var tRoleMain = new RoleMain(tID);
			GlobalIconModule.Ins.GetRoleMainIcon(tRoleMain, (iRoleMain, iRoleMainIcon) =>
				{
					iRoleMainIcon.SetIconType_Role(false);
					Utility.AddChild(iRoleMainIcon.gameObject, iGo, false);
				}, false, true);
		}
		else if (tID.IsCostumes())
		{
			GlobalIconModule.Ins.GetCostumeIcon(new Costume(tID, 0, eCostumeState.have), (iCostume, iCostumeIcon) =>
				{
					Utility.AddChild(iCostumeIcon.gameObject, iGo, false);
				});
		}
		else
		{
			Debug.LogWarning("It cant handle for setting id : " + tID);
		}
	}

	/// <summary>
	/// Fills the row's text, rank and hero-icon references from children of MainRoot found by name.
	/// It does nothing when the wrapper or its root is missing.
	/// </summary>
	private void SetInfoContetnMember(RankModeInfo_Member iRankUI)
	{
		if (iRankUI == null)
			return;

		if (iRankUI.MainRoot == null)
			return;

		iRankUI.PlayerName_Text = GetGO(iRankUI.MainRoot.transform, "PlayerName_Text").GetComponent<Text>();
		iRankUI.Rank_lv_Root = GetGO(iRankUI.MainRoot.transform, "Rank_lv_Root");
		iRankUI.InfoNumText = GetGO(iRankUI.MainRoot.transform, "InfoText").GetComponent<Text>();
		iRankUI.HeroIconRoot = GetGO(iRankUI.MainRoot.transform, "Iconlist");
		iRankUI.HeroIconChild = GetGO(iRankUI.MainRoot.transform, "HerIconConnetcopy");
	}

	/// <summary>
	/// Finds the three rank roots, the arrow parts, and slots Icon1 to Icon5 in the cell. It also
	/// sets the arrow text label on each call, because the cell may be a fresh clone.
	/// </summary>
	private void SetInfoContentMebmberForReward(RankModeInfo_Member iRankUI)
	{
		if (iRankUI == null)
			return;

		if (iRankUI.MainRoot == null)
			return;

		iRankUI.RankRange0Num = GetGO(iRankUI.MainRoot.transform, "Rank0Root");
		iRankUI.RankRange1Num = GetGO(iRankUI.MainRoot.transform, "Rank1Root");
		iRankUI.RankRange2Num = GetGO(iRankUI.MainRoot.transform, "Rank2Root");
		GameObject tGoArrow = GetGO(iRankUI.MainRoot.transform, "ArrowImageRoot");
		if (tGoArrow != null)
		{
			iRankUI.ArrowImage = GetGO(tGoArrow.transform, "ArrowImage");
			iRankUI.ArrowText = GetGO(tGoArrow.transform, "Text");
			iRankUI.ArrowText.GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.WorldBoss.after);
		}

		for (int i = 0; i < iRankUI.RankRewardIcon_Root.Length; i++)
		{
			iRankUI.RankRewardIcon_Root[i] = GetGO(iRankUI.MainRoot.transform, "Icon" + (i + 1));
		}
	}

	/// <summary>
	/// Ranks 1 to 3 load their own medal prefabs. Any other value loads Rank4 and writes the number
	/// into it, for example rank 7 shows 7, while 0 or less shows the no-ranking text. Loading goes
	/// through a callback, and a null prefab adds nothing.
	/// </summary>
	private void AddRankIcon(GameObject iFatherGo, int iRank)
	{
		if (iFatherGo == null)
			return;

		if (iRank <= 0 || iRank > 3)
		{
			// add number icon
			AssetCreatorModule.Ins.LoadAndCreatePrefab("Rank4", (iGo) =>
				{
					if(iGo != null)
					{
						// The position and scale are reset before reparenting the numbered icon
						// under its parent.
						iGo.transform.localPosition = Vector3.zero;
						iGo.transform.localScale = Vector3.one;

						Utility.AddChild_OnlyMe(iGo, iFatherGo);

						GameObject tGoText = GetGO(iGo.transform, "Text");
						if(tGoText != null && tGoText.GetComponent<Text>() != null)
						{
							tGoText.GetComponent<Text>().text = 
								(iRank <= 0) ? GetGameText(eGameText.UIPhrase.Global.no_ranking) : iRank.ToString();
						}
					}
				}, false);
		}
		else
		{
			string tRankName = string.Empty;

			if (iRank == 1)
				tRankName = "Rank1";
			else if (iRank == 2)
				tRankName = "Rank2";
			else if (iRank == 3)
				tRankName = "Rank3";

			AssetCreatorModule.Ins.LoadAndCreatePrefab(tRankName, (iGo) =>
				{
					if (iGo != null)
					{
						Utility.AddChild_OnlyMe(iGo, iFatherGo);
					}
				}, false);
		}
	}
	#endregion
}
