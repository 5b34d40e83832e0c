/*
 * Builds the battle screen's UI objects and wires their input handlers. SetInitObject finds scene
 * roots, gives the move mask and its collider the same camera drag and tap handlers, and requests
 * the combo, break, hero-button and flow-tip prefabs; each callback fills its field once the
 * prefab exists. When the hero-button prefab arrives and AutoSkillTipRoot exists, the callback
 * runs the hero-button, energy-bar, auto-tip and other setup steps in order, then sets
 * mIsInitFinish and calls mInitCallBack. InitHeroBtns fills m_Hero_Btns from m_Players.
 * InitCharacterBar builds one following HUD per eligible actor into CharacterHUDs, and
 * InitSkillHeroIcon prepares the skill-name banner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Battle_BaseUIView : MainUIBase
{


	/// <summary>
	/// mComboTip, mBreakTip, mBottomRoot, mFlowTip and mEncourageWord are assigned only inside the
	/// prefab callbacks below, so they stay null until each callback runs and any reader must allow
	/// for that.
	/// </summary>
	private void SetInitObject()
	{
		MaskOfMove = GetGO("MaskOfMove_Root");
		// The Collider child is looked up under MaskOfMove_Root, and both it and the mask get
		// identical drag and click handlers (id 0, custom object "1"), so a drag or tap on either
		// one reaches the same camera methods.
		GameObject _ColliderObj = GetGO(GetGO("MaskOfMove_Root").transform , "Collider");
		_ColliderObj.AddComponent<DragEvent>().SetDragEvent<int>(0, StartDragCamera, EndDragCamera, DragingCamera);
		_ColliderObj.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, DragCameraClickEvent, "1");
		MaskOfMove.AddComponent<DragEvent>().SetDragEvent<int>(0, StartDragCamera, EndDragCamera, DragingCamera);
		MaskOfMove.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, DragCameraClickEvent, "1");

		// These three are the loaded battle assets cast to GameObject; nothing here instantiates
		// or parents them.
		BattleNumber_Root = (GameObject)Singleton<AssetCreatorModule>.Ins.LoadForBattle("BattleNumber_Root");
		BattleBuff_Root = (GameObject)Singleton<AssetCreatorModule>.Ins.LoadForBattle("BattleBuff_Root");
		BattleBarrage_Root = (GameObject)Singleton<AssetCreatorModule>.Ins.LoadForBattle("BattleBarrage_Root");
		HUD_Number_Root = GetGO("HUD_Number_Root");
		HUD_SkillNumber_Root = GetGO("HUD_SkillNumber_Root");

		// If MainPage_Root is missing, this whole block is skipped: no combo or break tips, no
		// m_MainUIAnimator, no hero buttons, and mIsInitFinish is not set here.
		GameObject _uiMainRoot = GetGO(this.transform, "MainPage_Root");
		if (_uiMainRoot != null)
		{
			GameObject _Center = GetGO(_uiMainRoot.transform, "Center");
			if (_Center != null)
			{
				// Combo 特效
				Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("Battle_BreakAttack", iGO =>
				{
					if (iGO != null)
					{
						mComboTip = iGO.GetComponent<Animator>();

						// Groups the encouragement settings by encourageGroup, keeping settings
						// order inside each group; for rows with groups 1, 2, 1 the result is {1:
						// [row0, row2], 2: [row1]}. The dictionary is rebuilt from scratch each
						// time this callback runs.
						var _encourageData = Singleton<SettingsModule>.Ins.GetSettingsData<BattleEncourangeData>();

						mEncourageWord = new Dictionary<int, List<BattleEncourangeData>>();

						for (int i = 0; i < _encourageData.Count; ++i)
						{
							if (mEncourageWord.ContainsKey(_encourageData[i].encourageGroup))
							{
								mEncourageWord[_encourageData[i].encourageGroup].Add(_encourageData[i]);
							}
							else
							{
								mEncourageWord.Add(_encourageData[i].encourageGroup, new List<BattleEncourangeData> { _encourageData[i] });
							}

						}

						// The tip is parented under Center only after its Animator and word table
						// are ready.
						Utility.AddChild(iGO, _Center);
					}
				});

				// Break 特效
				Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("Battle_BreakSuccess", iGO =>
				{
					if (iGO != null)
					{
						mBreakTip = iGO.GetComponent<Animator>();
						Utility.AddChild(iGO, _Center);
						// Both break text children get the same interrupt-success phrase.
						GetGO(iGO.transform, "Text_Break_1").SetText(eGameText.UIPhrase.BattleEffectUI.interrupt_success);
						GetGO(iGO.transform, "Text_Break_2").SetText(eGameText.UIPhrase.BattleEffectUI.interrupt_success);
					}
				});
			}


			m_MainUIAnimator = _uiMainRoot.GetComponent<Animator>();
			GameObject _bottom = GetGO(_uiMainRoot.transform, "Bottom");
			// AutoSkillTipRoot is searched from this view's own transform, not from the main page,
			// and its presence alone decides whether the setup chain below runs.
			GameObject _autoSkillTipRoot = GetGO(this.transform, "AutoSkillTipRoot");
			if (_bottom != null)
			{
				// NewCoBattle uses a separate hero-button prefab; InitEnergyBar also treats this
				// battle type differently when it looks for the auto-tip buttons.
				string tmpAssetKey = Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.NewCoBattle ? "BattleHeroBtn_Root_V7.0R" : "BattleHeroBtn_Root";
				Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(tmpAssetKey, (iGO) =>
				{
					if (iGO != null)
					{
						mBottomRoot = iGO;
						// The prefab is attached with AddChild_OnlyMe before any Init step
						// searches inside it.
						Utility.AddChild_OnlyMe(iGO, _bottom);
						if (_autoSkillTipRoot != null)
						{
							// InitHeroBtns runs first so m_Hero_Btns exists before later steps. If
							// AutoSkillTipRoot is absent, mBottomRoot is still set, but no Init
							// step runs, mIsInitFinish stays false and mInitCallBack is never
							// called.
							InitHeroBtns(iGO);
							InitEnergyBar(iGO);
							InitAutoSkillTip();
							InitSkillDetailInfo(iGO);
							InitCameraBtn(iGO);
							InitGlobalEventBtn(iGO);
							InitCoBattleChatBtn(iGO);
							mIsInitFinish = true;
							//此Callback是為了教學系統撒的
							if (mInitCallBack != null)
							{
								mInitCallBack();
							}
						}
					}
				});
			}

		}

		// The flow tip is requested whether or not MainPage_Root exists, and it is stretched to
		// fill FlowTip_Root.
		GameObject _FlowTip_Root = GetGO("FlowTip_Root");
		Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("FlowTip", iGO =>
		{
			if (iGO != null)
			{
				Utility.AddChild_Stretch(iGO, _FlowTip_Root);
				mFlowTip = iGO.GetComponent<Animator>();
			}
		});
	}

	/// <summary>
	/// Sets up the auto-tip toggle and builds a new MyEnergy from parts of the hero-button prefab;
	/// returns at once for a null root.
	/// </summary>
	private void InitEnergyBar(GameObject iHeroRoot)
	{
		if (iHeroRoot == null)
			return;

		// In NewCoBattle the auto-tip buttons are not looked up, so AutoTipBtn_Off and
		// AutoTipBtn_On keep whatever they already held.
		if (Singleton<BattleCenter>.Ins.thisBattleType != eBattleType.NewCoBattle)
		{
			AutoTipBtn_Off = GetGO("Btn_AutoTipOff");
			AutoTipBtn_On = GetGO("Btn_AutoTipOn");
		}

		// In tutorial battles or during teaching, both toggle buttons are hidden and get no click
		// handler.
		if (Singleton<BattleCenter>.Ins.GetIsTurtorial() || Singleton<TeachingModule>.Ins.GetTeachingStatus())
		{
			if (AutoTipBtn_Off != null)
				AutoTipBtn_Off.SetActive(false);
			if (AutoTipBtn_On != null)
				AutoTipBtn_On.SetActive(false);
		}
		else
		{
			// Otherwise the saved AutoSkillTip flag decides the state: when it is true only the On
			// button shows, when it is false only the Off button shows, and both call
			// UI_AutoTipClick.
			mIsNeedShowTipSkill = mBC.AutoSkillTip;
			if (AutoTipBtn_Off != null)
			{
				AutoTipBtn_Off.SetActive(!mIsNeedShowTipSkill);
				AutoTipBtn_Off.AddComponent<BtnClickEvent>().OnBtnClickCall = UI_AutoTipClick;
			}
			if (AutoTipBtn_On != null)
			{
				AutoTipBtn_On.SetActive(mIsNeedShowTipSkill);
				AutoTipBtn_On.AddComponent<BtnClickEvent>().OnBtnClickCall = UI_AutoTipClick;
			}
		}

		MyEnergy = new BattleEnergy();
		MyEnergy.MainEnergyAnima = iHeroRoot.GetComponent<Animator>();

		GameObject _energyCastRoot = GetGO(iHeroRoot.transform, "SpToSkill");
		if (_energyCastRoot != null)
		{
			MyEnergy.CastEnergyText = GetGO(_energyCastRoot.transform, "EnergyNumber").GetComponent<Text>();
		}

		// Without EnergyBar_root, MyEnergy keeps only its animator and cast text; the bar, numbers
		// and effects stay unset and SetEnergyColor(0) is skipped.
		GameObject _energyBarRoot = GetGO(iHeroRoot.transform, "EnergyBar_root");
		if (_energyBarRoot == null)
		{
			Debug.LogError("EnergyBar_root == NULL~!! 找 掰掰");
			return;
		}
		GameObject _EnergyBar = GetGO(_energyBarRoot.transform, "Energy");
		if (_EnergyBar != null)
			MyEnergy.EnergyBar = GetGO(_EnergyBar.transform, "Image_Front").GetComponent<Image>();

		MyEnergy.WaterFlow = GetGO(_energyBarRoot.transform, "waterFlow");

		MyEnergy.EnergyText = GetGO(_energyBarRoot.transform, "EnergyNumber").GetComponent<Text>();
		MyEnergy.EnergyUp = GetGO(_energyBarRoot.transform, "vfx_BattleEnergy_Max");
		MyEnergy.EnergyDown = GetGO(_energyBarRoot.transform, "vfx_SPlight");

		// The Max3 and Max5 effects start hidden.
		MyEnergy.EnergyMax3 = GetGO(_energyBarRoot.transform, "vfx_BattleEnergy_Max3");
		MyEnergy.EnergyMax = GetGO(_energyBarRoot.transform, "vfx_BattleEnergy_Max5");
		MyEnergy.EnergyMax3.gameObject.SetActive(false);
		MyEnergy.EnergyMax.gameObject.SetActive(false);

		MyEnergy.SetEnergyColor(0);

	}

	/// <summary>
	/// m_Hero_Btns is sized to m_Players.Length, but the loop walks every team slot from
	/// ROLE_COUNT_IN_PVE_TEAM - 1 down to 0. Slots without a player get a visible placeholder clone
	/// that is not stored in the array. With two players and a team size of three, slot 2 becomes a
	/// placeholder and slots 1 and 0 become real buttons. Returns early for a null root or a
	/// missing HeroRange_Root.
	/// </summary>
	private void InitHeroBtns(GameObject iHeroRoot)
	{
		if (iHeroRoot == null)
			return;

		m_Hero_Btns = new BattleHeroBtn[m_Players.Length];

		GameObject _heroBtnSetRoot = GetGO("HeroRange_Root");
		if (_heroBtnSetRoot == null)
		{
			Debug.LogError("我方頭像的ROOT  [EnemyHerosRange_Root] 為空~!!");
			return;
		}

		//切點為光明戰 右側玩家玩法改變，按鈕消失
		AutoOffObj = GetGO(iHeroRoot.transform, "Btn_AutoOff");
		// The auto-off button is shown only in WuDouPVP battles.
		if (AutoOffObj != null)
			AutoOffObj.SetActive(Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.WuDouPVP);

		GameObject _copyBtn = GetGO(_heroBtnSetRoot.transform, "Hero_Btn_Copy");
		GameObject _connect = GetGO(_heroBtnSetRoot.transform, "HerosRange_connect");
		// The template is hidden so that only clones show; each clone is switched on at the end of
		// its loop pass.
		_copyBtn.SetActive(false);

		for (int i = RPS_Const.ROLE_COUNT_IN_PVE_TEAM - 1; i >= 0; --i)
		{
			// _isNowInt marks a placeholder slot that has no matching player.
			bool _isNowInt = false;
			string _btnName = string.Empty;

			GameObject _newBtnObj = GameObject.Instantiate(_copyBtn);
			Utility.AddChild(_newBtnObj, _connect);

			if (i >= m_Players.Length)
			{
				// 6/2 策劃修改人數不足5人的狀況
				// 6/28 改變最大人數至3人 肉隻跑闇輔
				_isNowInt = true;
			}

			if (!_isNowInt)
			{
				#region [建立按鈕，依人數而定]

				m_Hero_Btns[i] = new BattleHeroBtn();
				m_Hero_Btns[i].IsShowAwakeTip = false;

				m_Hero_Btns[i].Btn_BaseObj = _newBtnObj;

				m_Hero_Btns[i].Hero_Icon_Root = GetGO(_newBtnObj.transform , "HeroIcon_Root");
				m_Hero_Btns[i].Hero_Job_Icon = GetGO(_newBtnObj.transform, "Class_Root");

				GameObject _heroBtn = GetGO(_newBtnObj.transform, "HeroMain");
				m_Hero_Btns[i].hp = GetGO(_newBtnObj.transform, "HP").GetComponent<Image>();
				m_Hero_Btns[i].cd = GetGO(_newBtnObj.transform, "CDMask").GetComponent<Image>();
				m_Hero_Btns[i].Btn_Hero = _heroBtn.GetComponent<Button>();
				// The drag handler receives only the slot index and has no start or end callbacks.
				m_Hero_Btns[i].Btn_Hero.gameObject.AddComponent<DragEvent>().SetDragEvent<int>(i, null, null, DragingHeroBtn);
				string _customId = "-1";
				// During teaching, if the current teaching ID or either promote teaching ID
				// applies, no click or long-press handler is added here. As the log says, those
				// buttons are registered by the teaching system. Any other teaching step gets a
				// click handler with custom object "1".
				if (Singleton<TeachingModule>.Ins.GetTeachingStatus())
				{
					bool _isPromoteTeaching = Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000104) || Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000107);
					if (Singleton<TeachingModule>.Ins.GetCurrentTeachingID() == 890000101 || _isPromoteTeaching)
					{
						Debug.Log("由外部教學系統註冊按鈕~!!");
					}
					else
					{
						_customId = "1";
						// 配合教學
						m_Hero_Btns[i].Btn_Hero.gameObject.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, UI_UseSkill, _customId);
						// Long-press skill detail is added only outside tutorial battles, in both
						// branches.
						if (!Singleton<BattleCenter>.Ins.GetIsTurtorial())
							m_Hero_Btns[i].Btn_Hero.gameObject.AddComponent<LongPressEvent>().SetLongPress_CallWithCustomObj<int>(i, UI_ShowSkillDetail, UI_ShowSkillDetail, null);
					}
				}
				else
				{
					m_Hero_Btns[i].Btn_Hero.gameObject.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, UI_UseSkill, _customId);
					if (!Singleton<BattleCenter>.Ins.GetIsTurtorial())
						m_Hero_Btns[i].Btn_Hero.gameObject.AddComponent<LongPressEvent>().SetLongPress_CallWithCustomObj<int>(i, UI_ShowSkillDetail, UI_ShowSkillDetail, null);
				}

				if (m_Hero_Btns[i].cd != null)
					m_Hero_Btns[i].cd.gameObject.SetActive(true);

				m_Hero_Btns[i].FullSPObj = GetGO(_newBtnObj.transform, "SkillLight");

				m_Hero_Btns[i].SkillCast_Light = GetGO(_newBtnObj.transform, "vfx_Energy_release");
				m_Hero_Btns[i].AwakeTip_Root = GetGO(_newBtnObj.transform, "Awake");
				m_Hero_Btns[i].AwakePoint = GetGO(_newBtnObj.transform, "AwakePoint").GetComponent<Image>();
				m_Hero_Btns[i].AwakePoint.fillAmount = 0;
				GameObject _awakeObj = GetGO(_newBtnObj.transform, "HeroAwake");
				m_Hero_Btns[i].AwakeCastAni = _awakeObj.GetComponent<Animator>();
				m_Hero_Btns[i].AwakeShow_Root = GetGO(_newBtnObj.transform, "AwakeShow_Root");

				// The awake animator jumps straight to NoAwake or HasAwake, with a zero-length
				// CrossFade, depending on whether the player has an awake skill.
				if (m_Players[i].GetSkill(SkillEnum.eSkillType.awake) == null)
					m_Hero_Btns[i].AwakeCastAni.CrossFade("NoAwake", 0);
				else
					m_Hero_Btns[i].AwakeCastAni.CrossFade("HasAwake", 0);

				SetRoleProfessionIcon(m_Players[i], m_Hero_Btns[i].Hero_Job_Icon, true);

				_btnName = m_Players[i].memberData.RoleIcon_ID;
				// The icon callback gets the slot index through btnIndex, not the loop variable, so
				// each icon lands on its own button. Hero_Icon stays null until the prefab is
				// created.
				Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<int>(_btnName, i, (iCreatePrefabGObj, btnIndex) =>
				{
					m_Hero_Btns[btnIndex].Hero_Icon = iCreatePrefabGObj.GetComponent<Image>();
				}
				, null, m_Hero_Btns[i].Hero_Icon_Root, false, false);

				// The child name includes a trailing space, and the lookup must match it exactly.
				m_Hero_Btns[i].Control_Skill = GetGO(_newBtnObj.transform, "Control skill ").GetComponent<Animator>();
				m_Hero_Btns[i].Control_SkillTime = GetGO(m_Hero_Btns[i].Control_Skill.transform, "Text_Time").GetComponent<Text>();
				m_Hero_Btns[i].SocialRoot = GetGO(_newBtnObj.transform, "FbIcon");

				m_Hero_Btns[i].SkillPointObj = GetGO(_newBtnObj.transform, "AttackIcon");

				// Add AttackIcon by Skill
				var _obj = m_Hero_Btns[i].SkillPointObj;
				var _typeController = _obj.AddComponent<AttackTypeController>();
				var _msgBuff = GetGO(_newBtnObj.transform, "MsgBuff");
				m_Hero_Btns[i].BuffPointObj = GetGO(_msgBuff.transform, "Buff");
				m_Hero_Btns[i].BuffPointObj.SetActive(false);
				// The active skill is read from ActorDefSkills at the index given by the enum's
				// hash code, which for an enum is its underlying value.
				var _skill = m_Players[i].memberData.ActorDefSkills[SkillEnum.eSkillType.active.GetHashCode()];
				if (_skill != null)
				{
					// The button reference is copied into a local so the icon callback replaces
					// this slot's SkillPointObj with the created attack prefab.
					var _heroBtn_ref = m_Hero_Btns[i];
					_typeController.AddAttackPrefab(_skill, (iGo) =>
					{
						if (_heroBtn_ref != null)
							_heroBtn_ref.SkillPointObj = iGo;
					});

					// _layer_num counts the indicator layers for this actor: plus one if it can
					// interrupt, plus one for a combo-start icon, plus one for a combo icon. Each
					// combo entry stores the running count as "Flash_n". An actor that can
					// interrupt and has only a combo icon ends up with "Flash_2" on its combo
					// entry.
					int _layer_num = 0;
					if (m_CanInterupActor.ContainsKey(m_Players[i]))
						_layer_num += 1;
					if (m_CanStartComboActor.ContainsKey(m_Players[i]))
					{
						string _sideStr = string.Empty;
						// Only the first CanComboEffectType entry picks the icon name, with true
						// for combo start and false for combo follow-up; an empty name adds no
						// layer.
						if (m_CanStartComboActor[m_Players[i]].CanComboEffectType != null && m_CanStartComboActor[m_Players[i]].CanComboEffectType.Count > 0)
							_sideStr = RPSUtility.Logic.GetComboSkillUsageIconName(m_CanStartComboActor[m_Players[i]].CanComboEffectType[0], true);
						if (!string.IsNullOrEmpty(_sideStr))
						{
							_layer_num += 1;
							m_CanStartComboActor[m_Players[i]].NeedShiningStr = "Flash_" + _layer_num;
						}
					}
					if (m_CanComboActor.ContainsKey(m_Players[i]))
					{
						string _sideStr = string.Empty;
						if (m_CanComboActor[m_Players[i]].CanComboEffectType != null && m_CanComboActor[m_Players[i]].CanComboEffectType.Count > 0)
							_sideStr = RPSUtility.Logic.GetComboSkillUsageIconName(m_CanComboActor[m_Players[i]].CanComboEffectType[0], false);
						if (!string.IsNullOrEmpty(_sideStr))
						{
							_layer_num += 1;
							m_CanComboActor[m_Players[i]].NeedShiningStr = "Flash_" + _layer_num;
						}
					}
				}
				else
				{
					// Without an active skill, the attack icon is hidden.
					if (m_Hero_Btns[i].SkillPointObj != null)
						m_Hero_Btns[i].SkillPointObj.SetActive(false);
				}
				m_Hero_Btns[i].TeachingFingerRoot = GetGO(_newBtnObj.transform, "TeachingFingerRoot");
				m_Hero_Btns[i].TeachingLightRoot = GetGO(_newBtnObj.transform, "TeachingLightRoot");

				m_Hero_Btns[i].ExtraMsgAnima = GetGO(_newBtnObj.transform, "Msg").GetComponent<UnityEngine.Animator>();

				if (mBC.IsGlobalFight)
				{
					// _num copies i so the social-icon callback indexes this slot whenever it
					// completes.
					int _num = i;

					// Social Icon 編號固定
					if (m_Hero_Btns[i].SocialRoot != null)
						m_Hero_Btns[i].SocialIconRoot = GetGO(m_Hero_Btns[i].SocialRoot.transform, "IconRoot");
					// The social root starts hidden and is shown only when the icon callback
					// receives a non-null icon.
					m_Hero_Btns[i].SocialRoot.SetActive(false);

					var _localMember = Singleton<WorldBossModule>.Ins.GetFriendIconClass(m_Players[i].memberData.RoleMain.serialID);
					if (_localMember != null)
					{
						Singleton<GlobalIconModule>.Ins.GetPlayerIcon(_localMember, PlayerIcon.ePlayerIconType.SOCIAL_PIC,
							(iIconClass, iPlayerIcon) =>
							{
								if (iPlayerIcon == null)
									return;
								Utility.AddChild(iPlayerIcon.gameObject, m_Hero_Btns[_num].SocialIconRoot);
								m_Hero_Btns[_num].SocialRoot.SetActive(true);
							});
					}
				}
				else
				{
					m_Hero_Btns[i].SocialRoot.SetActive(false);
				}
				#endregion
			}
			else
			{
				#region [隱藏按鈕區]
				// A placeholder slot hides its class icon and social icon and shows an empty HP
				// bar.
				GameObject _job_Icon = GetGO(_newBtnObj.transform, "Class_Root");
				if (_job_Icon != null)
					_job_Icon.SetActive(false);

				Image _hp_bar = GetGO(_newBtnObj.transform, "HP").GetComponent<Image>();
				if (_hp_bar != null)
					_hp_bar.fillAmount = 0f;

				GameObject _fb_Icon = GetGO(_newBtnObj.transform, "FbIcon");
				if (_fb_Icon != null)
					_fb_Icon.SetActive(false);
				#endregion
			}
			_newBtnObj.SetActive(true);
		}
	}

	/// <summary>
	/// Coroutine that waits a frame, activates the Animator's object, waits one more frame and only
	/// then sets the Num integer. The null check after the first yield covers an Animator destroyed
	/// during the wait.
	/// </summary>
	IEnumerator DelayShowAttackIcon(Animator iAnimator , int iNum)
	{
		yield return null;
		if (iAnimator != null)
		{
			iAnimator.gameObject.SetActive(true);
			yield return null;
			iAnimator.SetInteger("Num", iNum);
		}
	}

	/// <summary>
	/// Recreates two five-slot arrays with every element pre-built, so indices 0 to 4 never hold
	/// null.
	/// </summary>
	private void InitAutoSkillTip()
	{
		m_CanComboUI = new AutoSkillTipGoMember[5];
		for (int i = 0; i < 5; ++i)
		{
			m_CanComboUI[i] = new AutoSkillTipGoMember();
		}

		m_CanIntrupUI = new AutoSkillTipGoMember[5];
		for (int i = 0; i < 5; ++i)
		{
			m_CanIntrupUI[i] = new AutoSkillTipGoMember();
		}
	}

	/// <summary>
	/// Requests the actor's job badge prefab under iGobj and sets iGobj active to iDefault once the
	/// badge is created. Hero buttons pass true; the default false leaves the root hidden after
	/// loading. A null actor, a null object or an empty badge ID does nothing.
	/// </summary>
	public void SetRoleProfessionIcon(Actor iActor, GameObject iGobj, bool iDefault = false)
	{
		if (iActor == null || iGobj == null)
		{
			return;
		}

		var _iconName = Utility.GetJobBadgeAssetID(iActor.memberData.RoleMain);
		if (string.IsNullOrEmpty(_iconName))
		{
			return;
		}
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_iconName, (iCreatePrefabGObj) =>
		{
			iGobj.SetActive(iDefault);
		}
		, null, iGobj, false, false);
	}

	/// <summary>
	/// Builds one HUD per actor, skipping NPC and hidden-NPC teams, and skipping enemies unless
	/// mEnemyIsNeedHUD is set.
	/// </summary>
	private void InitCharacterBar()
	{
		string _asset_name = "CharacterBar_Main";
		CharacterBar_Main = (GameObject)Singleton<AssetCreatorModule>.Ins.LoadForBattle(_asset_name);
		Actor[] _actor = Singleton<ActorController>.Ins.GetAllActor();

		Transform _connect = GetGO("HUD_Name_Root").transform;

		for (int i = 0; i < _actor.Length; ++i)
		{
			if (_actor[i].actorData.TeamType == eBattleTeam.T_NPC || _actor[i].actorData.TeamType == eBattleTeam.T_HidenNpc)
				continue;

			if (!mEnemyIsNeedHUD && _actor[i].actorData.TeamType == eBattleTeam.T_Enemy)
				continue;

			// Each HUD is created at (2000, 2000, 2000), parented under HUD_Name_Root with scale
			// reset to 1, and placed by UIFollowTarget at the actor's UI_Root.
			GameObject _newHUD = GameObject.Instantiate(CharacterBar_Main, new Vector3(2000, 2000, 2000), Quaternion.identity);
			_newHUD.name = "HUD_" + _actor[i].gameObject.name;
			_newHUD.transform.SetParent(_connect);
			_newHUD.transform.localScale = new Vector3(1, 1, 1);
			_newHUD.AddComponent<UIFollowTarget>().target = _actor[i].myRoots.UI_Root;

			_newHUD.SetActive(true);

			CharacterHUD _characterHUD = new CharacterHUD();
			_characterHUD.HUDRoot = _newHUD;
			_characterHUD.CharacterSpellBar = GetGO(_newHUD.transform, "CharacterSpellBar");

			_characterHUD.SpellBar = GetGO(_characterHUD.CharacterSpellBar.transform, "SpellBar").GetComponent<Image>();
			_characterHUD.SpellTitle_Text = GetGO(_characterHUD.CharacterSpellBar.transform, "SpellTitle_Text").GetComponent<Text>();
			_characterHUD.CharacterSpellBar_Anima = _characterHUD.CharacterSpellBar.GetComponent<Animator>();

			_characterHUD.CharacterCounterBar = GetGO(_newHUD.transform, "CharacterCountertSpellBar");

			_characterHUD.CounterBar = GetGO(_characterHUD.CharacterCounterBar.transform, "SpellBar").GetComponent<Image>();
			_characterHUD.CounterTitle_Text = GetGO(_characterHUD.CharacterCounterBar.transform, "SpellTitle_Text").GetComponent<Text>();
			_characterHUD.CharacterCounterBar_Anima = _characterHUD.CharacterCounterBar.GetComponent<Animator>();

			_characterHUD.CounterSpecialInfo = GetGO(_newHUD.transform, "CounterSpecialInfo");
			_characterHUD.FindCounterImage = GetGO(_characterHUD.CounterSpecialInfo.transform, "Image1").GetComponent<Image>();
			_characterHUD.SetCounterImage = GetGO(_characterHUD.CounterSpecialInfo.transform, "Image2").GetComponent<Image>();

			_characterHUD.CharacterLifeBar = GetGO(_newHUD.transform, "CharacterLifeBar");
			_characterHUD.CharacterLifeBar_Anima = _characterHUD.CharacterLifeBar.GetComponent<Animator>();
			_characterHUD.LifeBar = GetGO(_characterHUD.CharacterLifeBar.transform, "LifeBar").GetComponent<Image>();
			_characterHUD.LifeBar_Flash = GetGO(_characterHUD.CharacterLifeBar.transform, "LifeBar_Flash").GetComponent<Image>();
			_characterHUD.LifeBar_Hurt = GetGO(_characterHUD.CharacterLifeBar.transform, "LifeBar_Hurt").GetComponent<Image>();
			_characterHUD.RoleProfessionIcon = GetGO(_newHUD.transform, "Class_Root");

			_characterHUD.CharacterSpellBar_Break = GetGO(_newHUD.transform, "CharacterSpellBar_Break");
			_characterHUD.SkillNameBar = GetGO(_newHUD.transform, "SkillNameBar");
			_characterHUD.Skill_Name = GetGO(_characterHUD.SkillNameBar.transform, "Skill_Name").GetComponent<Text>();
			_characterHUD.DialogObj = GetGO(_newHUD.transform , "TalkBar");
			_characterHUD.DialogText = GetGO(_characterHUD.DialogObj.transform, "TalkText").GetComponent<Text>();
			// The talk bar starts hidden.
			_characterHUD.DialogObj.SetActive(false);
			_characterHUD.GO_BarrierBar = GetGO(_newHUD.transform, "BarrierBar");

			if (_characterHUD.CharacterLifeBar != null)
			{
				_characterHUD.GO_BarrierBarFront = GetGO(_characterHUD.CharacterLifeBar.transform, "Barrierfront");
				_characterHUD.BarrirerBar = GetGO(_characterHUD.CharacterLifeBar.transform, "BarrierPoint").GetComponent<Image>();
			}

			// 獲取色碼
			// 我方
			if (_actor[i].actorData.TeamType == eBattleTeam.T_Player)
			{
				_characterHUD.Skill_Name.color = mMySpellColor;
			}
			// 敵方
			else
			{
				_characterHUD.Skill_Name.color = mEnemySpellColor;
			}

			// All three life-bar images share one colour, chosen by team.
			if (_characterHUD.LifeBar != null)
			{
				if (_actor[i].actorData.TeamType == eBattleTeam.T_Player)
				{
					_characterHUD.LifeBar.color = mMyHpColor;
					_characterHUD.LifeBar_Flash.color = mMyHpColor;
					_characterHUD.LifeBar_Hurt.color = mMyHpColor;
				}
				else
				{
					_characterHUD.LifeBar.color = mEnemyHpColor;
					_characterHUD.LifeBar_Flash.color = mEnemyHpColor;
					_characterHUD.LifeBar_Hurt.color = mEnemyHpColor;
				}
			}

			// Each actor with eliteDisplay of at least 1, while mIsNeedShowElite is set, calls
			// InitBossBarInfo with its max HP and creates its icon under BossIcon, so this runs
			// once per such actor.
			if (_actor[i].memberData.EliteData != null && _actor[i].memberData.EliteData.eliteDisplay >= 1 && mIsNeedShowElite)
			{
				InitBossBarInfo(_actor[i].actorData.MaxHP);
				Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_actor[i].memberData.RoleIcon_ID, (iCreatePrefabGObj) =>
				{
				}
				, null, BossIcon, false, false);
			}


			// If the actor already has an entry, that entry is kept and the new HUD is not
			// recorded.
			if (!CharacterHUDs.ContainsKey(_actor[i]))
				CharacterHUDs.Add(_actor[i], _characterHUD);
		}

		// Badges are requested for every entry in CharacterHUDs, including earlier ones, and with
		// the default iDefault each class root ends up hidden after loading.
		foreach (var item in CharacterHUDs)
		{
			SetRoleProfessionIcon(item.Key, item.Value.RoleProfessionIcon);
		}
	}

	/// <summary>
	/// Does nothing unless SkillName_Root exists. Otherwise it instantiates the banner under it at
	/// local origin, hides it, and caches its Animator and texts; SkillName_Text1 is optional and
	/// stays unassigned when absent.
	/// </summary>
	private void InitSkillHeroIcon()
	{
		GameObject _connect = GetGO("SkillName_Root");
		if (_connect != null)
		{
			UnityEngine.Object _temp_object = (GameObject)Singleton<AssetCreatorModule>.Ins.LoadForBattle("SkillName_Root");
			SkillName_Root = Instantiate(_temp_object, new Vector3(2000, 2000, 2000), Quaternion.identity) as GameObject;
			SkillName_Root.transform.SetParent(_connect.transform);
			SkillName_Root.transform.localScale = new Vector3(1, 1, 1);
			SkillName_Root.transform.localPosition = Vector3.zero;
			SkillName_Root.SetActive(false);
			SkillName_Animator = SkillName_Root.GetComponent<Animator>();
			SkillName_Text = GetGO(SkillName_Root.transform, "SkillName_Text").GetComponent<Text>();
			if (GetGO(SkillName_Root.transform, "SkillName_Text1") != null)
				SkillName_Text1 = GetGO(SkillName_Root.transform, "SkillName_Text1").GetComponent<Text>();
		}
	}
}
