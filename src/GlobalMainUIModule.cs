/*
 * Opens a game system's main UI screen on request and reports back when it is ready. CallSystem
 * turns a system ID, or its SystemIDData settings row, into a per-system Call method after showing
 * the loading view and storing the caller's callback and parameters in two fields. Some of those
 * methods first run network requests or an open check, then call CreateMainUIOnStack. That pushes
 * the prefab through UIPrefabCreatorModule, applies the OnStart global settings and runs any
 * screen-specific setup. ExecuteCreateOverCallback then hides the loading view and hands the
 * screen, or null on a refusal, to the stored callback. Each CallSystem call overwrites both
 * fields, so an asynchronous path reports to whatever callback is stored when it finishes.
 */
using System;
using UnityEngine;
using com.teldatia.game.protobuf;

public class GlobalMainUIModule : DataModuleBase
{
	/// <summary>
	/// Prefab resource names of the main UI screens; each value matches a literal passed to
	/// CreateMainUIOnStack by the Call methods below.
	/// </summary>
	private const string MAINUI_ROLEMAIN = "Role_Main";

	private const string MAINUI_CEREMONY = "Carnival";

	private const string MAINUI_ADVENTURE = "Level_Top_OB";

	private const string MAINUI_TRAINING = "ActivityTrain";

	private const string MAINUI_DRAWCARD = "Drawcard_Main_new";

	private const string MAINUI_STORE = "Store_Main";

	private const string MAINUI_PVP = "PVP_MainUI";

	private const string MAINUI_YIMO = "Yimo_Main";

	private const string MAINUI_FRIENDS = "Friends_main";

	private const string MAINUI_ANNOUNCEBOARD = "Placard_MainUI";

	private const string MAINUI_ACTIVITY = "Activity_Main";

	private const string MAINUI_WUDOUPVP = "WuDouPVP_MainUI";

	private const string MAINUI_EXPERIMENT = "Experiment_Main";

	private const string MAINUI_FIFTEENDAYSLOGIN = "CheckIn_15day_Main";

	private const string MAINUI_STAGE = "Level_return_Main_new";

	private const string MAINUI_SPECIALDAILY = "Level_return_OB";

	private const string MAINUI_ACTIVITYSECTION = "Level_Activity_OB_New";

	private const string MAINUI_COMPOSE = "Combine_main";

	private const string MAINUI_BACKPACK = "Role0_Backpack_New";

	private const string MAINUI_DAILYMISSION = "Mission_Main";

	private const string MAINUI_ACHIEVEMENT = "Achievment_Main";

	private const string MAINUI_ALLIANCE = "Alliance_MainUI";

	private const string MAINUI_COLISEUM = "Fight_Main";

	private const string MAINUI_RANK = "Rank_main";

	private const string MAINUI_TEAM = "Role0_team_CoBattle";

	private const string MAINUI_TEAM_OLD = "Role0_team";

	private const string MAINUI_NEWBIE7DAYSLOGIN = "CheckIn_7day_Main";

	private const string MAINUI_IAP_STORE = "Gift_Main";

	private const string MAINUI_FIRST_IAP = "Global_MainUI_FirstIAP_Banner";

	private const string MAINUI_VIP = "Honor_Main";

	private const string MAINUI_GODDESS = "Goddess_MainUI_CBT2";

	private const string MAINUI_ROLE_LIBRARY = "HeroBook_Main";

	private const string MAINUI_ANNOUNCE_BOARD = "Placard_MainUI";

	private const string MAINUI_ASTROLABE_LIST = "Astrolabe_List_main";

	private const string MAINUI_ASTROLABE_ASSEMBLE = "Astrolabe_Assemble_main";

	private const string MAINUI_ASTROLABE_REVIEW = "Astrolabe_Review_main";

	private const string MAINUI_GEM_COMPOSE = "Gem_Compose_main";

	/// <summary>
	/// Parameters for the screen being opened, set by CallSystem. They are read when the prefab is
	/// created, which can be after network replies, so Call methods may rewrite them first.
	/// </summary>
	private object[] m_arr_Parameter;

	/// <summary>
	/// Receives the created screen, or null when opening is refused; read only by
	/// ExecuteCreateOverCallback.
	/// </summary>
	private Action<MainUIBase> m_createOverCallback;

	public override void OnDataModuleMessage(params object[] iObjects)
	{
	}

	public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
	{
	}

	private void Awake()
	{
	}

	/// <summary>
	/// Creates the prefab on the UI stack with the current m_arr_Parameter. Global settings for the
	/// OnStart state are applied before iInitialEndCallback, so screen-specific setup sees a
	/// configured screen.
	/// </summary>
	private void CreateMainUIOnStack<T>(string iMainUI_Resource, Action<T> iInitialEndCallback) where T : MainUIBase
	{
		Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack(iMainUI_Resource, delegate(T iMainUI)
		{
			Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(iMainUI, eSettingState.OnStart);
			iInitialEndCallback(iMainUI);
		}, m_arr_Parameter);
	}

	/// <summary>
	/// Overload for screens with no extra setup: once created, the screen goes straight to
	/// ExecuteCreateOverCallback.
	/// </summary>
	private void CreateMainUIOnStack<T>(string iMainUI_Resource) where T : MainUIBase
	{
		CreateMainUIOnStack(iMainUI_Resource, delegate(T iMainUI)
		{
			ExecuteCreateOverCallback(iMainUI);
		});
	}

	public void CallMainUI_WebBoard(eOtherSettings ieOtherSettings, Action<MainUIBase> iInitialEndCallback, params object[] iArrParameter)
	{
		// Resolves the URL stored under the given setting, then follows the string overload.
		CallMainUI_WebBoard(RPSUtility.Logic.GetOtherSettingUrl(ieOtherSettings), iInitialEndCallback, iArrParameter);
	}

	/// <summary>
	/// Opens the SocialShare screen. A non-empty URL becomes the first parameter, ahead of the
	/// caller's own parameters. A URL equal to the NullDataOnSetting marker opens nothing and
	/// reports nothing. An empty or null URL opens the screen with no parameters.
	/// </summary>
	public void CallMainUI_WebBoard(string iURL, Action<MainUIBase> iInitialEndCallback, params object[] iArrParameter)
	{
		if (!string.IsNullOrEmpty(iURL))
		{
			if (!iURL.Equals(RPS_Const.NullDataOnSetting.ToString()))
			{
				// The array has one slot for the URL plus one per caller parameter. For example,
				// with two parameters it holds three entries: URL, p0, p1.
				object[] shareParameters = new object[(iArrParameter != null && iArrParameter.Length > 0) ? (iArrParameter.Length + 1) : 1];
				shareParameters[0] = iURL;
				if (iArrParameter != null && iArrParameter.Length > 0)
				{
					Array.Copy(iArrParameter, 0, shareParameters, 1, iArrParameter.Length);
				}
				CallSystem(eSystemIDData.SocialShare, iInitialEndCallback, shareParameters);
			}
		}
		else
		{
			CallSystem(eSystemIDData.SocialShare, iInitialEndCallback);
		}
	}

	public void CallSystem(eSystemIDData ieSystemIDData, Action<MainUIBase> iInitialEndCallback, params object[] iArrParameter)
	{
		// Looks up the settings row whose systemID primary key equals the enum value, then
		// dispatches through the row overload.
		SystemIDData settingsObj_ByPrimaryKey = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SystemIDData>(ExcelEnum.SystemIDData.systemID, (int)ieSystemIDData);
		CallSystem(settingsObj_ByPrimaryKey, iInitialEndCallback, iArrParameter);
	}

	public void CallSystem(SystemIDData iSystemIDData, Action<MainUIBase> iInitialEndCallback, params object[] iArrParameter)
	{
		eSystemIDData systemID = (eSystemIDData)iSystemIDData.systemID;
		// These five systems pass a second true to the loading view; every other system shows it
		// with the one-argument form.
		if (systemID == eSystemIDData.Adventure || systemID == eSystemIDData.Stage || systemID == eSystemIDData.Store || systemID == eSystemIDData.IAPStore || systemID == eSystemIDData.Vip)
		{
			Singleton<LoadingViewModule>.Ins.Loading(true, true);
		}
		else
		{
			Singleton<LoadingViewModule>.Ins.Loading(true);
		}
		// Both fields must be set before the switch, because the Call methods and the creation
		// callbacks read them.
		SetCreateOverCallback(iInitialEndCallback);
		SetUICreateParameter(iArrParameter);
		Debug.Log("_eSystem = " + systemID);
		// Cases with only a break open nothing here and do not reach ExecuteCreateOverCallback.
		// Only IDs missing from the switch fall to default, which hides the loading view.
		switch (systemID)
		{
		case eSystemIDData.RoleMain:
			CallRoleMainUI();
			break;
		case eSystemIDData.Backpack:
			CallBackpackUI();
			break;
		case eSystemIDData.DailyMission:
			CallDailyMissionUI();
			break;
		case eSystemIDData.Achievement:
			CallAchievementUI();
			break;
		case eSystemIDData.DrawCard:
			CallDrawCardUI();
			break;
		case eSystemIDData.Costumes:
			break;
		case eSystemIDData.Store:
			CallStoreUI();
			break;
		case eSystemIDData.Alliance:
			CallAllianceUI();
			break;
		case eSystemIDData.Coliseum:
			CallColiseumUI();
			break;
		case eSystemIDData.Stage:
			CallStageAreaUI();
			break;
		case eSystemIDData.Goddess:
			CallGoddessUI();
			break;
		case eSystemIDData.MysteryShop:
			break;
		case eSystemIDData.IAPStore:
			CallIAPStoreUI();
			break;
		case eSystemIDData.Vip:
			CallVipUI();
			break;
		case eSystemIDData.Activity:
		case eSystemIDData.ExtraEnergy:
		case eSystemIDData.Deposit:
		case eSystemIDData.GiftPackage:
		case eSystemIDData.NewIAP:
		case eSystemIDData.GrowthUpCeremony:
			// All six IDs share the activity screen; CallActivityUI uses the ID to choose the
			// starting activity type when no parameters were given.
			CallActivityUI(systemID);
			break;
		case eSystemIDData.Ranking:
			CallRankingUI();
			break;
		case eSystemIDData.Mail:
			break;
		case eSystemIDData.Friend:
			CallFriendUI();
			break;
		case eSystemIDData.SocialShare:
			CallSocialBoardUI();
			break;
		case eSystemIDData.Chatroom:
			break;
		case eSystemIDData.WorldBoss:
			break;
		case eSystemIDData.PVP:
			CallPvPUI();
			break;
		case eSystemIDData.Battle:
			break;
		case eSystemIDData.BattleResult:
			break;
		case eSystemIDData.Home:
			break;
		case eSystemIDData.Team:
			CallTeamUI();
			break;
		case eSystemIDData.Windows:
			break;
		case eSystemIDData.Newbie7DaysLogin:
			CallNew7DayLoginRewardUI();
			break;
		case eSystemIDData.NewbieCeremony:
			// Ceremony missions are requested first; CallCeremonyUI runs as the reply callback.
			Singleton<CeremonyNetWorkModule>.Ins.RequestNewbieCeremonyMission(CallCeremonyUI);
			break;
		case eSystemIDData.Ceremony:
			Singleton<CeremonyNetWorkModule>.Ins.RequestAllCeremonyMission(CallCeremonyUI);
			break;
		case eSystemIDData.Experiment:
			CallExperimentUI();
			// The background music starts as soon as the open begins, without waiting for the
			// screen or an open check.
			Singleton<SoundModule>.Ins.PlayBGM("E-Fight1");
			break;
		case eSystemIDData.FifteenDaysLogin:
			CallFifteenDaysRewardUI();
			break;
		case eSystemIDData.Traning:
			CallTrainingUI();
			break;
		case eSystemIDData.Treasure:
			break;
		case eSystemIDData.SpecialDaily:
			CallSpecialDailyUI();
			Singleton<SoundModule>.Ins.PlayBGM("G-Fight1");
			break;
		case eSystemIDData.Adventure:
			CallAdventureUI();
			break;
		case eSystemIDData.MonthCard:
			break;
		case eSystemIDData.ActivitySection:
			CallActivitySectionUI();
			Singleton<SoundModule>.Ins.PlayBGM("A-Fight2");
			break;
		case eSystemIDData.WorldBoss_Chest:
			break;
		case eSystemIDData.CoBattle:
			break;
		case eSystemIDData.IAPGiftPackage:
			break;
		case eSystemIDData.RoleLibrary:
			CallRoleLibraryUI();
			break;
		case eSystemIDData.BaHaWeb:
			break;
		case eSystemIDData.WuDouPVP:
			CallWuDouPVPUI();
			break;
		case eSystemIDData.GoddessWishPool:
			break;
		case eSystemIDData.YimoBattle:
			CallYimoBattleUI();
			Singleton<SoundModule>.Ins.PlayBGM("Boss-Fight1");
			break;
		case eSystemIDData.Compose:
			CallComposeUI();
			break;
		case eSystemIDData.Astrolabe:
			CallAstrolabeUI();
			break;
		case eSystemIDData.AstrolabeAssemble:
			CallAstrolabeAssembleUI();
			break;
		case eSystemIDData.GemCompose:
			CallGemComposeUI();
			break;
		default:
			Singleton<LoadingViewModule>.Ins.Loading(false);
			break;
		}
	}

	private void CallCeremonyUI()
	{
		// OnInitialSetting runs on the new screen before the caller is told it exists.
		CreateMainUIOnStack("Carnival", delegate(Ceremony_MainUI iCeremonyUI)
		{
			iCeremonyUI.OnInitialSetting();
			ExecuteCreateOverCallback(iCeremonyUI);
		});
	}

	private void CallAdventureUI()
	{
		// The reply carries two flags. If the first is false, the system is reported closed and
		// the caller gets null. If both are true and week enemy data is already cached, the screen
		// opens directly. Otherwise the section list and then experiment info are fetched before
		// opening.
		Singleton<ExperimentModule>.Ins.SendExperimentVersionPacket(delegate(bool iSystemStatic, bool iVersion)
		{
			if (iSystemStatic)
			{
				if (iVersion && Singleton<ExperimentModule>.Ins.GetAllWeekEnemyData().Count != 0)
				{
					RequireAdventureUI();
				}
				else
				{
					Singleton<ExperimentModule>.Ins.SendExperimentSectionListPacket(delegate
					{
						Singleton<ExperimentModule>.Ins.SendExperimentInfoPacket(RequireAdventureUI);
					});
				}
			}
			else
			{
				Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Experiment.SYSTEM_IS_CLOSE));
				ExecuteCreateOverCallback(null);
			}
		});
	}

	/// <summary>
	/// Syncs stage areas by difficulty before creating the adventure screen, so the screen is built
	/// against synced area data.
	/// </summary>
	private void RequireAdventureUI()
	{
		Singleton<StageModule>.Ins.SyncAreaByDifficulty(delegate
		{
			CreateMainUIOnStack<AdventureSystem_UIView>("Level_Top_OB");
		});
	}

	private void CallRoleMainUI()
	{
		CreateMainUIOnStack("Role_Main", delegate(RoleGrowth_UIView iMainUI)
		{
			// Moves the role screen to its target sub-UI before the caller receives it.
			iMainUI.GoToTargetSubUI();
			ExecuteCreateOverCallback(iMainUI);
		});
	}

	private void CallTrainingUI()
	{
		CreateMainUIOnStack("ActivityTrain", delegate(TrainingMain_UIView iMainUI)
		{
			// Marks the system button as opened once the screen exists.
			Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.Traning, eHaveState.HaveOpen);
			ExecuteCreateOverCallback(iMainUI);
		});
	}

	private void CallDrawCardUI()
	{
		CreateMainUIOnStack<DrawCard_New2UIView>("Drawcard_Main_new");
	}

	private void CallStoreUI()
	{
		CreateMainUIOnStack<Store_UIView>("Store_Main");
	}

	private void CallPvPUI()
	{
		// IsSystemOpen has already reported null to the caller when this check fails.
		if (IsSystemOpen(eSystemIDData.PVP))
		{
			PvPNetWorkModule.PvP_HomeRequest _homeInfoRequest = new PvPNetWorkModule.PvP_HomeRequest();
			// The handler is attached before the request is sent, and the closure keeps the
			// request object so HomeInfo can be read from it in the reply.
			_homeInfoRequest.ResponseAction += delegate
			{
				CreateMainUIOnStack("PVP_MainUI", delegate(PvP_MainUI iMainUI)
				{
					Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000007, null);
					Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.PVP, eHaveState.HaveOpen);
					// The caller is told only after the home info has been applied to the screen,
					// through SetHomeInfoData's completion callback.
					iMainUI.SetHomeInfoData(_homeInfoRequest.HomeInfo, delegate
					{
						ExecuteCreateOverCallback(iMainUI);
					});
				});
			};
			Singleton<PvPNetWorkModule>.Ins.RequestPvPHomepageInfo(_homeInfoRequest);
		}
	}

	private void CallYimoBattleUI()
	{
		// The coliseum count is synced first; the open check and the open-time check both run
		// inside the reply.
		Singleton<WorldBossModule>.Ins.SyncColiseumCountPacket(delegate(GetColiseumCountRes iRes)
		{
			if (IsSystemOpen(eSystemIDData.YimoBattle))
			{
				// Even when the system is open, the screen needs both the module's open time and
				// the project-wide enable flag; otherwise a hint is shown and the caller gets
				// null.
				if (!Singleton<YimoBattleModule>.Ins.IsOpenTime() || !RPS_ProjectSettings.is_YimoBattle_enable)
				{
					Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Yimo.not_open_time));
					ExecuteCreateOverCallback(null);
				}
				else
				{
					CreateMainUIOnStack("Yimo_Main", delegate(Yimo_MainUI iYimoUI)
					{
						Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.YimoBattle, eHaveState.HaveOpen);
						ExecuteCreateOverCallback(iYimoUI);
					});
				}
			}
		});
	}

	private void CallFriendUI()
	{
		CreateMainUIOnStack<Friend_MainUI>("Friends_main");
	}

	private void CallSocialBoardUI()
	{
		CreateMainUIOnStack<WebPlacard_MainUI>("Placard_MainUI");
	}

	/// <summary>
	/// With no parameters, the first parameter becomes the activity type mapped from the system ID;
	/// Activity maps to None. If a first parameter is present and equals the NullDataOnSetting
	/// marker as an int, it is replaced with Eat. The gift list is then requested, and the screen
	/// is created from the reply.
	/// </summary>
	private void CallActivityUI(eSystemIDData ieSystem)
	{
		if (m_arr_Parameter == null || m_arr_Parameter.Length == 0)
		{
			eActivityType eType = eActivityType.None;
			switch (ieSystem)
			{
			case eSystemIDData.Activity:
				eType = eActivityType.None;
				break;
			case eSystemIDData.GrowthUpCeremony:
				eType = eActivityType.GrownUp;
				break;
			case eSystemIDData.NewIAP:
				eType = eActivityType.NewIAP;
				break;
			case eSystemIDData.GiftPackage:
				eType = eActivityType.GiftPackage;
				break;
			case eSystemIDData.ExtraEnergy:
				eType = eActivityType.Eat;
				break;
			case eSystemIDData.Deposit:
				eType = eActivityType.EveryDayDeposit;
				break;
			}
			m_arr_Parameter = new object[1] { eType };
		}
		else if (((int)m_arr_Parameter[0]).Equals(RPS_Const.NullDataOnSetting))
		{
			m_arr_Parameter[0] = eActivityType.Eat;
		}
		Singleton<GiftPackageNetModule>.Ins.Request_GetGiftListPacket(delegate
		{
			CreateMainUIOnStack("Activity_Main", delegate(ActivityMain_UIView iActivityUI)
			{
				// Lets the screen pick its initial sub-UI from global settings before the caller
				// is notified.
				iActivityUI.OnGlobalSetting_forInitialSubUI();
				ExecuteCreateOverCallback(iActivityUI);
			});
		});
	}

	private void CallWuDouPVPUI()
	{
		// Opening needs both the system-open check and the project enable flag.
		if (IsSystemOpen(eSystemIDData.WuDouPVP) && RPS_ProjectSettings.is_WuDouPVP_enable)
		{
			Singleton<WuDouPvPNetWorkModule>.Ins.Request_WuDouHomepage(delegate
			{
				CreateMainUIOnStack("WuDouPVP_MainUI", delegate(WuDouPvP_MainUI iWuDouUI)
				{
					Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000017, null);
					Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.WuDouPVP, eHaveState.HaveOpen);
					ExecuteCreateOverCallback(iWuDouUI);
				});
			});
		}
		else
		{
			Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_system_seal));
			ExecuteCreateOverCallback(null);
		}
	}

	private void CallExperimentUI()
	{
		if (IsSystemOpen(eSystemIDData.Experiment))
		{
			// The red dot is cleared before the two requests, so it is cleared even if the screen
			// never finishes opening.
			Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.Experiment, eHaveState.HaveOpen);
			Singleton<ExperimentModule>.Ins.SendExperimentSectionListPacket(delegate
			{
				Singleton<ExperimentModule>.Ins.SendExperimentInfoPacket(delegate
				{
					CreateMainUIOnStack("Experiment_Main", delegate(Experiment_Main_UIView iExperimentUI)
					{
						// A pending auto-pass reward, flagged by the value 1, is announced using
						// the first entry of AllAutoReward. The flag is then set to 0 so the
						// announcement appears once.
						if (Singleton<ExperimentModule>.Ins.ExperimentAutoReward == 1)
						{
							string topHeadText = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_experiment_auto_pass_reward);
							Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(Singleton<ExperimentModule>.Ins.AllAutoReward[0], topHeadText, false, null, null, GlobalUIModule.eCongratutualType.CongratutualGet, false, string.Empty);
							Singleton<ExperimentModule>.Ins.ExperimentAutoReward = 0;
						}
						Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000008, null);
						ExecuteCreateOverCallback(iExperimentUI);
					});
				});
			});
		}
		else
		{
			ExecuteCreateOverCallback(null);
		}
	}

	private void CallFifteenDaysRewardUI()
	{
		CreateMainUIOnStack("CheckIn_15day_Main", delegate(LoginReWardLoop_Main_UIview iActivityMainView)
		{
			// Stores 1 under this player-prefs key once the fifteen-day screen has opened.
			Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginReWardLoopFristOpen", 1);
			ExecuteCreateOverCallback(iActivityMainView);
		});
	}

	private void CallStageAreaUI()
	{
		CreateMainUIOnStack<Area_UIView_OB>("Level_return_Main_new");
	}

	private void CallSpecialDailyUI()
	{
		if (IsSystemOpen(eSystemIDData.SpecialDaily))
		{
			// Stage areas are synced before the daily area screen is built, as on the adventure
			// path.
			Singleton<StageModule>.Ins.SyncAreaByDifficulty(delegate
			{
				CreateMainUIOnStack("Level_return_OB", delegate(DailyMissionArea_OB iDailyMissionAreaUI)
				{
					Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000005, null);
					Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.SpecialDaily, eHaveState.HaveOpen);
					ExecuteCreateOverCallback(iDailyMissionAreaUI);
				});
			});
		}
		else
		{
			ExecuteCreateOverCallback(null);
		}
	}

	private void CallActivitySectionUI()
	{
		if (IsSystemOpen(eSystemIDData.ActivitySection))
		{
			CreateMainUIOnStack<ActivityArea_UIVIew_New>("Level_Activity_OB_New");
		}
		else
		{
			ExecuteCreateOverCallback(null);
		}
	}

	private void CallComposeUI()
	{
		CreateMainUIOnStack<Compose_MainUI>("Combine_main");
	}

	private void CallBackpackUI()
	{
		CreateMainUIOnStack<Backpack_MainUI>("Role0_Backpack_New");
	}

	private void CallDailyMissionUI()
	{
		Singleton<DailyMis_AchieveNetWorkModule>.Ins.RequestDailyDataFormServer(delegate
		{
			CreateMainUIOnStack<DailyMission_UIView>("Mission_Main");
		});
	}

	private void CallAchievementUI()
	{
		Singleton<NetWorkModule>.Ins.SendPacket(new Achievement(), delegate(RootPacket iRes)
		{
			// The achievement list from the server reply is stored on the player module before the
			// screen is created, so the screen reads fresh records.
			Singleton<PlayerModule>.Ins.SetAchievementRecrod(iRes.AchievementRes.AchievementList);
			CreateMainUIOnStack<Achievment_UIView>("Achievment_Main");
		});
	}

	private void CallAllianceUI()
	{
		CreateMainUIOnStack("Alliance_MainUI", delegate(Alliance_MainUI iAllianceUI)
		{
			Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.Alliance, eHaveState.HaveOpen);
			ExecuteCreateOverCallback(iAllianceUI);
		});
	}

	private void CallColiseumUI()
	{
		CreateMainUIOnStack<Coliseum_UIView>("Fight_Main");
	}

	private void CallRankingUI()
	{
		CreateMainUIOnStack("Rank_main", delegate(Ranking_UIView iRankUI)
		{
			// The ranking screen always opens on the team-power page.
			iRankUI.RankInitPage(eRankType.TeamPower);
			ExecuteCreateOverCallback(iRankUI);
		});
	}

	private void CallTeamUI()
	{
		// In the co-battle-only build, both team views use the same prefab. The first parameter,
		// read as an eEditTeamType, picks the view type, so that branch expects at least one
		// parameter. Other builds use the older team prefab.
		if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
		{
			if ((eEditTeamType)m_arr_Parameter[0] == eEditTeamType.Experiment)
			{
				CreateMainUIOnStack<Experiment_Team_UIView>("Role0_team_CoBattle");
			}
			else
			{
				CreateMainUIOnStack<RoleGrowth_Team>("Role0_team_CoBattle");
			}
		}
		else
		{
			CreateMainUIOnStack<CharacterGrowth_Steam_UIView>("Role0_team");
		}
	}

	private void CallNew7DayLoginRewardUI()
	{
		CreateMainUIOnStack<LoginReWardNewPlayer_Main_UIview>("CheckIn_7day_Main");
	}

	private void CallIAPStoreUI()
	{
		// A first parameter of true opens the first-purchase banner, whose button state is set
		// before the caller is told; otherwise the regular gift store opens.
		if (m_arr_Parameter.Length > 0 && (bool)m_arr_Parameter[0])
		{
			CreateMainUIOnStack("Global_MainUI_FirstIAP_Banner", delegate(Global_MainUI_FirstIAP_Banner iFirstIAPUI)
			{
				iFirstIAPUI.SetBtnState();
				ExecuteCreateOverCallback(iFirstIAPUI);
			});
		}
		else
		{
			CreateMainUIOnStack<IAPStore_UIView>("Gift_Main");
		}
	}

	private void CallVipUI()
	{
		CreateMainUIOnStack<Vip_UIView>("Honor_Main");
	}

	private void CallGoddessUI()
	{
		CreateMainUIOnStack<Goddess_UIView>("Goddess_MainUI_CBT2");
	}

	private void CallRoleLibraryUI()
	{
		CreateMainUIOnStack<RoleLibrary_Main>("HeroBook_Main");
	}

	private void CallAstrolabeUI()
	{
		// The astrolabe list is fetched before the screen is created, and OnInitialSetting runs
		// before the caller is notified.
		Singleton<AstrolabeNetModule>.Ins.RequestAstrolabeList(delegate
		{
			CreateMainUIOnStack("Astrolabe_List_main", delegate(AstrolabeList_MainUI iMainUI)
			{
				iMainUI.OnInitialSetting();
				ExecuteCreateOverCallback(iMainUI);
			});
		});
	}

	private void CallAstrolabeAssembleUI()
	{
		// Gems in the bag are requested first, then the assemble screen is created from the reply.
		Singleton<GemstoneNetWorkModule>.Ins.Request_GemsInBag(delegate
		{
			CreateMainUIOnStack<AstrolabeAssemble_MainUI>("Astrolabe_Assemble_main");
		});
	}

	private void CallGemComposeUI()
	{
		CreateMainUIOnStack<GemCompose_MainUI>("Gem_Compose_main");
	}

	/// <summary>
	/// Returns false and reports null to the caller, which also hides the loading view, when
	/// SystemOpenModule says the system is closed. The true argument is passed through to that
	/// module.
	/// </summary>
	private bool IsSystemOpen(eSystemIDData ieSystemIDData)
	{
		if (!Singleton<SystemOpenModule>.Ins.IsSystemOpen(ieSystemIDData, true))
		{
			ExecuteCreateOverCallback(null);
			return false;
		}
		return true;
	}

	private void SetUICreateParameter(object[] iArr_Parameter)
	{
		m_arr_Parameter = iArr_Parameter;
	}

	private void SetCreateOverCallback(Action<MainUIBase> iInitialEndCallback)
	{
		m_createOverCallback = iInitialEndCallback;
	}

	/// <summary>
	/// The loading view is hidden first, so every success or refusal path that ends here clears it,
	/// even when no callback was supplied.
	/// </summary>
	private void ExecuteCreateOverCallback(MainUIBase iMainUIBase)
	{
		Singleton<LoadingViewModule>.Ins.Loading(false);
		if (m_createOverCallback != null)
		{
			m_createOverCallback(iMainUIBase);
		}
	}
}
