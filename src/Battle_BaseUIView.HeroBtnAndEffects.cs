/*
 * Drives the battle screen's per-hero and per-actor feedback: buff countdown icons on hero
 * buttons, energy widgets, barrage popups, dialog bubbles, counter icons, combo and interrupt
 * tips, awake and active skill cues, and tutorial teach buttons. Hero-side calls map an Actor to a
 * slot index with GetActorPos, then index m_Hero_Btns with it, while per-actor overlays go through
 * the CharacterHUDs dictionary and prune entries whose value is null. Timed overlays are
 * coroutines that switch an object on, wait a configured number of seconds and switch it off
 * again. Combo and interrupt tips share mNextShowComboTime, so together they show at most one new
 * tip per second of battle time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Battle 的 UI 主結構
/// </summary>
public partial class Battle_BaseUIView : MainUIBase
{
	/// <summary>
	/// Serializable holder for one hero slot's button widgets; its position in m_Hero_Btns is the
	/// same slot index that GetActorPos returns.
	/// </summary>
	[Serializable]
	public class BattleHeroBtn
	{
		public GameObject Btn_BaseObj;//物件本身

		public Button Btn_Hero;//主要角色按鈕
		public Image hp;//角色血量
		public GameObject Hero_Icon_Root;
		public Image cd;
		public GameObject Hero_Job_Icon;
		public Image Hero_Icon;
		public GameObject FullSPObj;
		public GameObject SkillCast_Light;

		public GameObject AwakeObj;
		public GameObject AwakeActiveObj;
		public GameObject AwakeTip_Root;
		public Animator AwakeCastAni;
		public Image AwakePoint;
		public GameObject AwakeShow_Root;
		public bool IsShowAwakeTip;
		public float LastShowAwakeTime;

		public GameObject SocialRoot;//角色按鈕 --> 技能/社交
		public GameObject SkillPointObj;
		public GameObject BuffPointObj;
		/// <summary>
		/// Skill sid to the buff icon object spawned for it; SetBuffIcon reconciles this map with
		/// the effect list on every call.
		/// </summary>
		private Dictionary<int , GameObject> OwnerBuffGos = new Dictionary<int , GameObject>();
		/// <summary>
		/// SetBuffIcon stops creating new icons once the map holds this many entries; icons already
		/// present are still kept and refreshed.
		/// </summary>
		private const int mMaxShowBuffCount = 3;//BUFF 標記算法最大顯示 3 個，若為 >3 個顯示文字
		public GameObject SocialIconRoot;

		public Animator Control_Skill;
		public Text Control_SkillTime;
		public bool IsShowCanNotControl;

		public GameObject TeachingLightRoot;
		public GameObject TeachingFingerRoot;

		public Animator ExtraMsgAnima;

		/// <summary>
		/// 設定BUFF 資訊
		/// </summary>
		/// <param name="iShowEffect"></param>
		public void SetBuffIcon(List<TimeToEffect> iShowEffect)
		{
			// Recreated if null so the enumerations below never run on a null map.
			if (OwnerBuffGos == null)
				OwnerBuffGos = new Dictionary<int , GameObject>();

			// A null or empty effect list destroys every icon and empties the map.
			if (iShowEffect == null || iShowEffect.Count == 0)
			{
				foreach (int _key in OwnerBuffGos.Keys)
				{
					if (OwnerBuffGos[_key] != null)
						GameObject.Destroy(OwnerBuffGos[_key]);
				}
				OwnerBuffGos.Clear();
				return;
			}

			//建立暫存Dictionary 來存取傳入的遊戲狀態
			Dictionary<int , TimeToEffect> CallUpDateTime = new Dictionary<int , TimeToEffect>();
			// Deduplicates by SkillSid, keeping the first entry; for two entries with sid 7, only
			// the first one's EndTime is used.
			for (int i = 0; i < iShowEffect.Count; i++)
			{
				if (!CallUpDateTime.ContainsKey(iShowEffect[i].SkillSid))
					CallUpDateTime.Add(iShowEffect[i].SkillSid , iShowEffect[i]);
			}

			// Keys to drop are collected and removed after the loop, because removing from
			// OwnerBuffGos while enumerating its Keys would throw.
			List<int> mNeedClear = new List<int>();
			//先檢查目前是否有不存在剩下的要求次數
			foreach (int _key in OwnerBuffGos.Keys)
			{
				if (!CallUpDateTime.ContainsKey(_key))
				{
					GameObject.Destroy(OwnerBuffGos[_key]);
					mNeedClear.Add(_key);
				}
				else
				{
					// An icon that is still wanted gets its countdown refreshed: EndTime minus the
					// current battle time, converted by FloatToInt and clamped at 0, so EndTime 12
					// at battle time 9 shows 3.
					HeroBuffIcon mHBI = OwnerBuffGos[_key].GetComponent<HeroBuffIcon>();
					Text mText = mHBI.BuffText;
					int mBattleSec = BattleFormula.FloatToInt(CallUpDateTime[_key].EndTime - Singleton<BattleCenter>.Ins.GetBattleTime());
					mBattleSec = Mathf.Max(mBattleSec , 0);
					if (mText != null && !mText.text.Equals(mBattleSec))
						mText.text = mBattleSec.ToString();
					// Removing the handled sid leaves CallUpDateTime holding only effects that
					// have no icon yet.
					CallUpDateTime.Remove(_key);
				}
			}
			foreach (int _key in mNeedClear)
			{
				if (OwnerBuffGos.ContainsKey(_key))
					OwnerBuffGos.Remove(_key);
			}
			//檢查有沒有超過我們的對應長度
			if (OwnerBuffGos.Count >= mMaxShowBuffCount)
				return;

			//剩下的就是要新開的物件
			foreach (int _key in CallUpDateTime.Keys)
			{
				// Rechecked on every pass because each creation callback adds one entry to the
				// map.
				if (OwnerBuffGos.Count >= mMaxShowBuffCount)
					break;
				// Effect types whose buffIcon is "-1" never get an icon.
				if (CallUpDateTime[_key].ToEffectType().buffIcon.Equals("-1"))
					continue;

				// The callback stores the created icon under its skill sid, so later calls can
				// refresh or destroy it.
				CreateBuffIcon(BuffPointObj , CallUpDateTime[_key] , (GameObject buffIcon) =>
				{
					OwnerBuffGos.Add(_key , buffIcon);
				});
			}
		}
	}

	[Serializable]
	public partial class BattleEnergy
	{
		[TeldatiaUIAutoFindObj("Energy" , TeldatiaUIAutoFindObj.eObjType.Obj , "")]
		public Image EnergyBar;
		[TeldatiaUIAutoFindObj("flash_vfx" , TeldatiaUIAutoFindObj.eObjType.Obj , "")]
		public Image EnergyBar_Back;
		[TeldatiaUIAutoFindObj("EnergyNumber" , TeldatiaUIAutoFindObj.eObjType.Obj , "")]
		public Text EnergyText;
		public Animator MainEnergyAnima;
		public Text CastEnergyText;
		public GameObject EnergyUp;
		public GameObject EnergyDown;
		public GameObject EnergyMax3;
		public GameObject BossViolent;
		public GameObject EnergyMax;

		private GameObject mWaterFlow;
		private Vector3 mBaseWaterFlowPos = Vector3.zero;

		/// <summary>
		/// The setter caches the assigned object's RectTransform localPosition as a baseline,
		/// exposed through GetBaseWaterLocalPos; assigning null keeps the previously cached
		/// position.
		/// </summary>
		public GameObject WaterFlow
		{
			get { return mWaterFlow; }
			set
			{
				mWaterFlow = value;
				if (mWaterFlow != null)
				{
					mBaseWaterFlowPos = mWaterFlow.GetComponent<RectTransform>().localPosition;
				}
			}
		}
		public const float WaterFlow_Min = 0f;
		public const float WaterFlow_Max = 100f;
		public Vector3 GetBaseWaterLocalPos
		{
			get { return mBaseWaterFlowPos; }
		}

		/// <summary>
		/// Writes iNum to the animator's "Energy" integer parameter, and does nothing when no
		/// animator is set.
		/// </summary>
		public void SetEnergyColor(int iNum)
		{
			if (MainEnergyAnima != null)
				MainEnergyAnima.SetInteger("Energy" , iNum);
		}
	}

	#region 障礙彈幕

	/// <summary>
	/// Clones the BattleBarrage_Root template under HUD_Number_Root, attaches or reuses its
	/// BattleBarrage component, and activates the clone only after Init has received the actor.
	/// </summary>
	public void CreatBattleBarrage(Actor iActor)
	{
		if (BattleBarrage_Root != null)
		{
			GameObject mTmp = GameObject.Instantiate(BattleBarrage_Root);
			mTmp.transform.SetParent(HUD_Number_Root.transform);
			// SetParent keeps the world transform by default, so the local scale is reset to 1
			// under the new parent.
			mTmp.transform.localScale = new Vector3(1 , 1 , 1);
			BattleBarrage mBB = ExtendFunction.GetorAddComponent<BattleBarrage>(mTmp);
			mBB.Init(iActor);
			mTmp.SetActive(true);
		}
	}

	#endregion

	#region 講話內容

	/// <summary>
	/// StartCoroutine cannot run on an inactive GameObject, hence the activeInHierarchy check
	/// before starting the timed spell-break marker.
	/// </summary>
	public void HUDShowSpellBreak(Actor iTarget)
	{
		if (!gameObject.activeInHierarchy || this.gameObject == null) return;
		if (iTarget == null)
		{
			return;
		}
		StartCoroutine(OpenBreakSpellBar(iTarget));
	}

	/// <summary>
	/// The HUD lookup is repeated after the wait because the actor's entry may have been removed in
	/// the meantime.
	/// </summary>
	IEnumerator OpenBreakSpellBar(Actor iTarget)
	{
		if (CharacterHUDs.ContainsKey(iTarget))
		{
			CharacterHUDs[iTarget].CharacterSpellBar_Break.SetActive(true);
		}

		yield return new WaitForSeconds(mInterrupTime);

		if (CharacterHUDs.ContainsKey(iTarget))
		{
			CharacterHUDs[iTarget].CharacterSpellBar_Break.SetActive(false);
		}

	}
	/// <summary>
	/// Reads iObjects[1] as the target eControlBattleUI and iObjects[2] as a force flag. It ignores
	/// tool mode, a request for the state already shown, and unforced requests in watch mode;
	/// otherwise it crossfades and records the new state.
	/// </summary>
	public void ControlUIInOut(params object[] iObjects)
	{
		if (Singleton<BattleCenter>.Ins.IsTool())
			return;

		if (m_MainUIAnimator != null && iObjects.Length > 1)
		{
			eControlBattleUI iOnOut = (eControlBattleUI)iObjects[1];
			bool mForce = (bool)iObjects[2];

			//關閉同樣的狀態
			if (iOnOut == eControlBattleUI.UI_In && mNowUIStatus == eControlBattleUI.UI_In) { return; }
			if (iOnOut == eControlBattleUI.UI_Out && mNowUIStatus == eControlBattleUI.UI_Out) { return; }
			//斷定目前全域的借頭觀戰模式
			if (!mForce && GetBC().IsWatchMode)
			{
				return;
			}

			// The animator state names must match the enum member names, for example UI_In.
			m_MainUIAnimator.CrossFadeInFixedTime(iOnOut.ToString() , 0.1f);//淡入淡出，長度預設0.1 秒
			mNowUIStatus = iOnOut;

		}
	}

	//追加
	public void ShowFlowTip(params object[] iObjects)
	{
		if (iObjects == null)
		{
			return;
		}
		ShowFlowTip((BattleFlowTipType)iObjects[1]);
	}

	/// <summary>
	/// BossCome also plays a boss sound; every tip type then switches mFlowTip immediately to the
	/// animator state named after the type.
	/// </summary>
	public void ShowFlowTip(BattleFlowTipType iType)
	{
		//特殊的聲音情況
		if (iType == BattleFlowTipType.BossCome)
		{
			Singleton<SoundModule>.Ins.PlaySE("se_battle_boss_born" , string.Empty);
		}

		if (mFlowTip != null)
		{
			mFlowTip.CrossFade(iType.ToString() , 0);
		}
	}

	//詳解內容
	public void ShowActorDialog(string iDialog , Actor iActor)
	{
		if (!gameObject.activeInHierarchy || this.gameObject == null) return;
		if (iActor == null)
		{
			return;
		}

		GameObject mDialog = null;
		if (iActor.memberData.EliteData != null && iActor.memberData.EliteData.eliteDisplay >= 1 && mIsNeedShowElite && BossTalkBarText != null && BossTalkBar != null)
		{
			if (BossTalkBarText != null && BossTalkBarText.GetComponent<Text>() != null)
			{
				BossTalkBarText.GetComponent<Text>().text = iDialog;
			}
			mDialog = BossTalkBar;
		}
		else
		{
			if (!CharacterHUDs.ContainsKey(iActor))
			{
				return;
			}

			// An entry with a null value is dropped, so later calls for this actor stop at the
			// ContainsKey check.
			if (CharacterHUDs[iActor] == null)
			{
				CharacterHUDs.Remove(iActor);
				return;
			}

			if (CharacterHUDs[iActor].DialogText != null)
			{
				CharacterHUDs[iActor].DialogText.text = iDialog;
			}
			mDialog = CharacterHUDs[iActor].DialogObj;
		}
		if (mDialog != null)
		{
			StartCoroutine(OpenDialogForActor(mDialog));
		}
	}

	//震動血條 :血條上時外框震動
	public void ShockCharacterLiftBar(Actor iActor)
	{
		if (!gameObject.activeInHierarchy || this.gameObject == null) return;
		if (iActor == null)
		{
			return;
		}

		if (!CharacterHUDs.ContainsKey(iActor))
		{
			return;
		}

		if (CharacterHUDs[iActor] == null)
		{
			CharacterHUDs.Remove(iActor);
			return;
		}

		if (CharacterHUDs[iActor].CharacterLifeBar_Anima != null && CharacterHUDs[iActor].CharacterLifeBar_Anima.gameObject.activeInHierarchy)
		{
			CharacterHUDs[iActor].CharacterLifeBar_Anima.SetBool("Shake" , true);
		}
	}

	#endregion

	/// <summary>
	/// Shows the bubble, waits mDialogShowTime seconds, then hides it; each step checks for null
	/// first.
	/// </summary>
	IEnumerator OpenDialogForActor(GameObject iObj)
	{
		if (iObj != null)
		{
			iObj.SetActive(true);
		}

		yield return new WaitForSeconds(mDialogShowTime);
		if (iObj != null)
		{
			iObj.SetActive(false);
		}
	}

	#region 左右技能教導

	/// <summary>
	/// 新增教導按鈕
	/// </summary>
	/// <param name="iNum">哪一個附近要教導</param>
	/// <param name="iBtnID">哪一個按鈕要被點選</param>
	public void AddTeachBtn(int iNum , string iBtnID)
	{
		if (m_Hero_Btns == null)
			return;
		// Returns when the slot index is past the end of the button array.
		if (m_Hero_Btns.Length <= iNum)
			return;

		if (m_Hero_Btns[iNum].Btn_Hero == null)
			return;

		BtnClickEvent mBCE;
		if (m_Hero_Btns[iNum].Btn_Hero.gameObject.GetComponent<BtnClickEvent>() != null)
		{
			mBCE = m_Hero_Btns[iNum].Btn_Hero.gameObject.GetComponent<BtnClickEvent>();
			mBCE.SetBtnClick_CallWithCustomObj<int>(iNum , UI_UseSkill , iBtnID);
		}
		else
		{
			mBCE = m_Hero_Btns[iNum].Btn_Hero.gameObject.AddComponent<BtnClickEvent>();
			mBCE.SetBtnClick_CallWithCustomObj<int>(iNum , UI_UseSkill , iBtnID);

			//長按增加
			if (Singleton<BattleCenter>.Ins.GetIsTurtorial() == false)
			{
				LongPressEvent mLPE = m_Hero_Btns[iNum].Btn_Hero.gameObject.AddComponent<LongPressEvent>();
				mLPE.SetLongPress_CallWithCustomObj<int>(iNum , UI_ShowSkillDetail , UI_ShowSkillDetail , null);
			}
		}

		NeedPauseTime();

	}

	#endregion

	/// <summary>
	/// Rebinds every hero button that already has a BtnClickEvent to UI_UseSkill with id "1", and
	/// sets the auto-tip button's InputID to "1", replacing ids set by AddTeachBtn.
	/// </summary>
	public void ResetAllBtnCanUse()
	{
		for (int i = 0; i < m_Hero_Btns.Length; i++)
		{
			if (m_Hero_Btns[i] != null && m_Hero_Btns[i].Btn_Hero != null)
			{
				if (m_Hero_Btns[i].Btn_Hero.gameObject.GetComponent<BtnClickEvent>() != null)
				{
					m_Hero_Btns[i].Btn_Hero.gameObject.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i , UI_UseSkill , "1");
				}
			}
		}

		if (AutoTipBtn_On != null && AutoTipBtn_On.GetComponent<BtnClickEvent>() != null)
		{
			AutoTipBtn_On.GetComponent<BtnClickEvent>().InputID = "1";
		}
	}

	/// <summary>
	/// Raises the flag that SetActorAwakeUI clears once the tutorial skill has been used.
	/// </summary>
	public void NeedPauseTime()
	{
		mIsNeedPauseTime = true;

	}

	#region 覺醒技能教導


	/// <summary>
	/// Shows or hides the teaching light on slot iNum. Turning it on also spawns a
	/// TeachingFinger_battle prefab and attaches it under the light root through AddChild_OnlyMe.
	/// Nothing happens when the slot has no light root.
	/// </summary>
	public void AddAwakeTeachBtn(int iNum , bool iState)
	{
		if (m_Hero_Btns == null)
			return;
		if (m_Hero_Btns.Length <= iNum)
			return;

		if (m_Hero_Btns[iNum].Btn_Hero == null)
			return;

		if (m_Hero_Btns[iNum].TeachingLightRoot != null)
		{
			m_Hero_Btns[iNum].TeachingLightRoot.SetActive(iState);
			if (iState == false)
				return;

			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("TeachingFinger_battle" , delegate (GameObject iGo)
			{
				if (iGo != null)
				{
					Utility.AddChild_OnlyMe(iGo , m_Hero_Btns[iNum].TeachingLightRoot);
				}
			} , false);
		}
	}

	#endregion

	#region 反擊相關

	/// <summary>
	/// Applies the same active, null and missing-HUD checks as the dialog path, then runs the timed
	/// counter icon through TeldatiaThread.
	/// </summary>
	public void SetCounterStatus(Actor iActor , eCounterIconStatus iType)
	{
		if (!gameObject.activeInHierarchy || this.gameObject == null) return;
		if (iActor == null)
		{
			return;
		}

		if (!CharacterHUDs.ContainsKey(iActor))
		{
			return;
		}

		if (CharacterHUDs[iActor] == null)
		{
			CharacterHUDs.Remove(iActor);
			return;
		}

		TeldatiaThread.Start(OpenCounterImage(CharacterHUDs[iActor] , iType));
	}

	/// <summary>
	/// CounterFind shows the find image and CounterCast shows the cast image; any other type shows
	/// only the info root. After mCounterIconShowTime seconds all three are hidden.
	/// </summary>
	IEnumerator OpenCounterImage(CharacterHUD iHud , eCounterIconStatus iType)
	{
		iHud.CounterSpecialInfo.SetActive(true);
		iHud.FindCounterImage.gameObject.SetActive(iType == eCounterIconStatus.CounterFind);
		iHud.SetCounterImage.gameObject.SetActive(iType == eCounterIconStatus.CounterCast);

		yield return new WaitForSeconds(mCounterIconShowTime);
		iHud.CounterSpecialInfo.SetActive(false);

		iHud.FindCounterImage.gameObject.SetActive(false);
		iHud.SetCounterImage.gameObject.SetActive(false);

	}

	#endregion

	#region Combo 的UI

	/// <summary>
	/// 顯示命中效果
	/// </summary>
	/// <param name="iStatus"></param>
	public void ShowComboUIEffect(TimeToEffect iEffect , int iDmg)
	{
		if (iEffect == null)
		{
			return;
		}

		if (mComboTip != null)
		{

			if (mBC.GetBattleTime() > mNextShowComboTime)
			{
				mLastComboActor = iEffect.FromActor;
				mComboDmg = iDmg;
				//設定類型
				Text mT1 = GetGO(mComboTip.transform , "Text_Break_1").GetComponent<Text>();
				Text mT2 = GetGO(mComboTip.transform , "Text_Break_2").GetComponent<Text>();
				Text mT3 = GetGO(mComboTip.transform , "Text_Break_3").GetComponent<Text>();
				Text mT4 = GetGO(mComboTip.transform , "Text_Break_4").GetComponent<Text>();
				Text mT5 = GetGO(mComboTip.transform , "Text_Break_5").GetComponent<Text>();
				Text mT6 = GetGO(mComboTip.transform , "Text_Break_6").GetComponent<Text>();

				mT1.text = iEffect.ToEffectType().showWord;
				mT2.text = iEffect.ToEffectType().showWord;

				eSkillEffectTypeData mEffType = iEffect.ToEnum_SkillEffect();

				List<BattleEncourangeData> mDatas = new List<BattleEncourangeData>();
				// The size suffix chooses the encourage tier: none is 0, _M is 1, _L is 2 and _EL
				// is 3. Overload variants and any other type fall to tier 0.
				if (mEffType == eSkillEffectTypeData.Explode || mEffType == eSkillEffectTypeData.Obliterate || mEffType == eSkillEffectTypeData.BrokenFreeze ||
				   mEffType == eSkillEffectTypeData.LightCombo || mEffType == eSkillEffectTypeData.DarkCombo)
				{
					mDatas = GetEncourageWord(0);
				}
				else if (mEffType == eSkillEffectTypeData.Explode_M || mEffType == eSkillEffectTypeData.Obliterate_M || mEffType == eSkillEffectTypeData.BrokenFreeze_M ||
				   mEffType == eSkillEffectTypeData.LightCombo_M || mEffType == eSkillEffectTypeData.DarkCombo_M)
				{
					mDatas = GetEncourageWord(1);
				}
				else if (mEffType == eSkillEffectTypeData.Explode_L || mEffType == eSkillEffectTypeData.Obliterate_L || mEffType == eSkillEffectTypeData.BrokenFreeze_L ||
				   mEffType == eSkillEffectTypeData.LightCombo_L || mEffType == eSkillEffectTypeData.DarkCombo_L)
				{
					mDatas = GetEncourageWord(2);
				}
				else if (mEffType == eSkillEffectTypeData.Explode_EL || mEffType == eSkillEffectTypeData.Obliterate_EL || mEffType == eSkillEffectTypeData.BrokenFreeze_EL ||
				   mEffType == eSkillEffectTypeData.LightCombo_EL || mEffType == eSkillEffectTypeData.DarkCombo_EL)
				{
					mDatas = GetEncourageWord(3);
				}
				else
				{
					mDatas = GetEncourageWord(0);
				}

				if (mDatas != null)
				{
					// Random.Range with int arguments excludes the upper bound, so the index falls
					// in 0..Count-1.
					int mRamdom = UnityEngine.Random.Range(0 , mDatas.Count);
					mT3.text = mDatas[mRamdom].encourageWord;
				}
				else
				{
					mT3.text = string.Empty;
				}

				string mBreakName = string.Empty;
				// Each combo family picks its own caption and animator bool InOut1 to InOut6;
				// types outside these families use battle_combo_0 and InOut7.
				if (mEffType == eSkillEffectTypeData.Explode || mEffType == eSkillEffectTypeData.Explode_M || mEffType == eSkillEffectTypeData.Explode_L || mEffType == eSkillEffectTypeData.Explode_EL)
				{
					mBreakName = GetGameText(eGameText.UIPhrase.SkillTip.battle_combo_3);
					mComboTip.SetBool("InOut1" , true);
				}
				else if (mEffType == eSkillEffectTypeData.Obliterate || mEffType == eSkillEffectTypeData.Obliterate_M || mEffType == eSkillEffectTypeData.Obliterate_L || mEffType == eSkillEffectTypeData.Obliterate_EL)
				{
					mBreakName = GetGameText(eGameText.UIPhrase.SkillTip.battle_combo_1);
					mComboTip.SetBool("InOut2" , true);
				}
				else if (mEffType == eSkillEffectTypeData.Overload || mEffType == eSkillEffectTypeData.Overload_M || mEffType == eSkillEffectTypeData.Overload_L || mEffType == eSkillEffectTypeData.Overload_EL)
				{
					mBreakName = GetGameText(eGameText.UIPhrase.SkillTip.battle_combo_4);
					mComboTip.SetBool("InOut3" , true);
				}
				else if (mEffType == eSkillEffectTypeData.BrokenFreeze || mEffType == eSkillEffectTypeData.BrokenFreeze_M || mEffType == eSkillEffectTypeData.BrokenFreeze_L || mEffType == eSkillEffectTypeData.BrokenFreeze_EL)
				{
					mBreakName = GetGameText(eGameText.UIPhrase.SkillTip.battle_combo_2);
					mComboTip.SetBool("InOut4" , true);
				}
				else if (mEffType == eSkillEffectTypeData.LightCombo || mEffType == eSkillEffectTypeData.LightCombo_M || mEffType == eSkillEffectTypeData.LightCombo_L || mEffType == eSkillEffectTypeData.LightCombo_EL)
				{
					mBreakName = GetGameText(eGameText.UIPhrase.SkillTip.battle_combo_5);
					mComboTip.SetBool("InOut5" , true);
				}
				else if (mEffType == eSkillEffectTypeData.DarkCombo || mEffType == eSkillEffectTypeData.DarkCombo_M || mEffType == eSkillEffectTypeData.DarkCombo_L || mEffType == eSkillEffectTypeData.DarkCombo_EL)
				{
					mBreakName = GetGameText(eGameText.UIPhrase.SkillTip.battle_combo_6);
					mComboTip.SetBool("InOut6" , true);
				}
				else
				{
					mBreakName = GetGameText(eGameText.UIPhrase.SkillTip.battle_combo_0);
					mComboTip.SetBool("InOut7" , true);
				}
				if (mT4 != null)
					mT4.text = mBreakName;

				if (mT5 != null)
				{
					mT5.text = GetGameText(eGameText.UIPhrase.SkillTip.battle_combo_base);
				}
				if (mT6 != null)
				{
					mT6.text = string.Format(GetGameText(eGameText.UIPhrase.SkillTip.battle_combo_Dmg) , mComboDmg.ToString());
				}

				// Opens the one-second window during which same-actor hits only add to the damage
				// text.
				mNextShowComboTime = mBC.GetBattleTime() + 1;
			}
			else
			{
				if (iEffect.FromActor == mLastComboActor && iEffect.FromActor != null)
				{
					mComboDmg += iDmg;
					Text mT6 = GetGO(mComboTip.transform , "Text_Break_6").GetComponent<Text>();
					if (mT6 != null)
					{
						mT6.text = string.Format(GetGameText(eGameText.UIPhrase.SkillTip.battle_combo_Dmg) , mComboDmg.ToString());
					}
				}
			}

		}
	}

	/// <summary>
	/// 取得鼓勵字詞
	/// </summary>
	/// <param name="iNum">1,2,3 --> 1Play, 2Play, 3-4Play</param>
	/// <returns></returns>
	private List<BattleEncourangeData> GetEncourageWord(int iNum)
	{
		if (mEncourageWord == null)
			return null;

		if (!mEncourageWord.ContainsKey(iNum))
		{
			if (mEncourageWord.ContainsKey(0))
			{
				return mEncourageWord[0];
			}
			else
				return null;
		}

		return mEncourageWord[iNum];
	}

	#endregion

	#region 清除Pool的內容
	/// <summary>
	/// Rebuilds the object pool through InitObjectPool with false.
	/// </summary>
	public void ClearPoolObject()
	{
		InitObjectPool(false);
	}
	#endregion

	#region 覺醒技能一些表現方式

	/// <summary>
	/// Adds the awake and awakeSub main costs, each divided by 1000 and converted by FloatToInt, so
	/// 3000 and 2000 give 5, and passes the total to MyEnergy for the actor's slot. In the tutorial
	/// it also reports the click and hides the teaching light. It then plays the awake sound and
	/// the HeroAwake animation.
	/// </summary>
	public void SetActorAwakeUI(Actor iActor)
	{
		if (iActor == null)
		{
			return;
		}
		int mPos = GetActorPos(iActor);

		if (mPos < 0)
		{
			Debug.LogError("Need show Awake UI Actor Is NULL Check This Actor : " + iActor.Name + " = " + iActor.memberData.RoleMain.serialID);
			return;
		}


		int mCost = 0;
		if (iActor.GetSkill(SkillEnum.eSkillType.awake) != null)
			mCost += BattleFormula.FloatToInt(iActor.GetSkill(SkillEnum.eSkillType.awake).SkillData.mainCost / 1000f);

		if (iActor.GetSkill(SkillEnum.eSkillType.awakeSub) != null)
			mCost += BattleFormula.FloatToInt(iActor.GetSkill(SkillEnum.eSkillType.awakeSub).SkillData.mainCost / 1000f);

		MyEnergy.SetWhoCastEnergy(mPos , mCost);

		if (Singleton<BattleCenter>.Ins.GetIsTurtorial())
		{
			if (Singleton<BattleCenter>.Ins.GetTurtorial() != null)
			{
				Singleton<BattleCenter>.Ins.GetTurtorial().SetClickSkill();
			}
			m_Hero_Btns[mPos].TeachingLightRoot.SetActive(false);
		}

		// Clears the pause flag raised by AddTeachBtn once the taught skill has been cast in the
		// tutorial.
		if (mIsNeedPauseTime && mBC.GetIsTurtorial())
		{
			mIsNeedPauseTime = false;
		}

		Singleton<SoundModule>.Ins.PlaySE(SE_ActiveAwake , string.Empty);

		if (m_Hero_Btns[mPos].AwakeCastAni != null)
		{
			m_Hero_Btns[mPos].AwakeCastAni.CrossFade("HeroAwake" , 0);
		}
	}

	/// <summary>
	/// Reports the active skill's cost to MyEnergy the same way, then plays the cast light and
	/// sound.
	/// </summary>
	public void SetActorActiveUI(Actor iActor)
	{
		if (iActor == null)
		{
			return;
		}
		int mPos = GetActorPos(iActor);
		if (mPos < 0)
		{
			Debug.LogError("Need show Awake UI Actor Is NULL Check This Actor : " + iActor.Name + " = " + iActor.memberData.RoleMain.serialID);
			return;
		}

		if (iActor.GetSkill(SkillEnum.eSkillType.active) != null)
		{
			int mCost = BattleFormula.FloatToInt(iActor.GetSkill(SkillEnum.eSkillType.active).SkillData.mainCost / 1000f);
			MyEnergy.SetWhoCastEnergy(mPos , mCost);
		}

		// Switching the light off and back on restarts whatever plays when it activates, even if
		// it was already visible.
		m_Hero_Btns[mPos].SkillCast_Light.SetActive(false);
		m_Hero_Btns[mPos].SkillCast_Light.SetActive(true);

		Singleton<SoundModule>.Ins.PlaySE(SE_ActiveSkill , string.Empty);
	}

	/// <summary>
	/// Combo fills and toggles the Msg1 bubble and, for actors in m_CanComboActor, enables the
	/// skill point animator and sets its NeedShiningStr bool. Interup fills Msg2, activates the
	/// message animator and toggles Msg2. Any other type only logs an error.
	/// </summary>
	public void SetActorExtraMsg(Actor iActor , eExtraUIMsgType iUIType , bool iStatus)
	{
		if (iActor == null)
		{
			return;
		}
		int mPos = GetActorPos(iActor);
		if (mPos < 0)
		{
			Debug.LogError("Need show Awake UI Actor Is NULL Check This Actor : " + iActor.Name + " = " + iActor.memberData.RoleMain.serialID);
			return;
		}

		if (m_Hero_Btns[mPos].ExtraMsgAnima == null)
			return;

		if (iUIType == eExtraUIMsgType.Combo)
		{
			GameObject mMsg = GetGO(m_Hero_Btns[mPos].ExtraMsgAnima.transform , "Msg1");
			Text mMsgT = GetGO(mMsg.transform , "Text").GetComponent<Text>();
			mMsgT.text = GetGameText(eGameText.UIPhrase.BattleTeachDialog.msg_combo);
			m_Hero_Btns[mPos].ExtraMsgAnima.SetBool("Msg1" , iStatus);

			if (m_CanComboActor.ContainsKey(iActor) && m_Hero_Btns[mPos].SkillPointObj != null)
			{
				//特製會發亮!
				Animator mManipulateBtnAni = m_Hero_Btns[mPos].SkillPointObj.GetComponent<Animator>();
				if (mManipulateBtnAni != null)
				{
					mManipulateBtnAni.gameObject.SetActive(true);

					if (!string.IsNullOrEmpty(m_CanComboActor[iActor].NeedShiningStr))
					{
						mManipulateBtnAni.SetBool(m_CanComboActor[iActor].NeedShiningStr , iStatus);
					}
				}
			}


		}
		else if (iUIType == eExtraUIMsgType.Interup)
		{
			GameObject mMsg = GetGO(m_Hero_Btns[mPos].ExtraMsgAnima.transform , "Msg2");
			Text mMsgT = GetGO(mMsg.transform , "Text").GetComponent<Text>();
			mMsgT.text = GetGameText(eGameText.UIPhrase.BattleTeachDialog.msg_interup);
			m_Hero_Btns[mPos].ExtraMsgAnima.gameObject.SetActive(true);
			m_Hero_Btns[mPos].ExtraMsgAnima.SetBool("Msg2" , iStatus);
		}
		else
		{
			Debug.LogError("未支援的 額外訊息類型 : " + iUIType);
		}
	}

	/// <summary>
	/// Finds the actor's slot in m_Players with three passes that stop at the first match: same
	/// instance, then equal non-negative serialID, then IsSameRoleInfo. It returns -1 when nothing
	/// matches, which every caller treats as the actor having no slot.
	/// </summary>
	private int GetActorPos(Actor iActor)
	{
		if (iActor == null)
		{
			return -1;
		}

		int mPos = -1;
		//先用實體
		for (int i = 0; i < m_Players.Length; i++)
		{
			if (m_Players[i] == iActor)
			{
				mPos = i;
				break;
			}
		}

		if (mPos == -1)
		{
			//先試用 SID 相等
			for (int i = 0; i < m_Players.Length; i++)
			{
				if (m_Players[i].memberData.RoleMain.serialID == iActor.memberData.RoleMain.serialID && m_Players[i].memberData.RoleMain.serialID >= 0)
				{
					mPos = i;
					break;
				}
			}
		}


		if (mPos == -1)
		{
			//再嘗試比較 RoleMainData
			for (int i = 0; i < m_Players.Length; i++)
			{
				//實體相等
				if (m_Players[i] == iActor)
				{
					mPos = i;
					break;
				}
				if (m_Players[i].memberData.RoleMain.IsSameRoleInfo(iActor.memberData.RoleMain))
				{
					mPos = i;
					break;
				}
			}
		}

		return mPos;
	}

	#endregion

	#region 顯示互打相關

	/// <summary>
	/// Shares mNextShowComboTime with ShowComboUIEffect, so when a break tip and a combo tip fall
	/// within the same second, only the first one is shown.
	/// </summary>
	public void ShowInterupUIEffect()
	{
		if (mBreakTip != null)
		{

			if (mBC.GetBattleTime() > mNextShowComboTime)
			{
				mBreakTip.SetBool("InOut" , true);
				mNextShowComboTime = mBC.GetBattleTime() + 1;
			}
		}

	}


	#endregion


	/// <summary>
	/// Unity calls this with true when the application is paused; that case runs the same handler
	/// as the escape key, and resuming does nothing.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{

			OnEscKeyCalled();
		}
	}
}
