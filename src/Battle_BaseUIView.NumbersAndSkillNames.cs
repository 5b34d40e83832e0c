/*
 * Shows floating combat numbers and buff or debuff words over battle actors, skill and awake name
 * banners with optional CG art, and hides or removes each actor's HUD. Number and buff popups
 * share one scheme: a popup is taken from a free list or instantiated, and it is tracked in an
 * in-use list while that list is under its cap. After a fixed lifetime a coroutine resets the
 * tracked popup and returns it to the free list, while an untracked one is destroyed. Buff words
 * are rate-limited per actor through a dictionary of next-free battle times, so extra popups are
 * delayed. CG objects are cached by asset id in mCG_Pool and loaded asynchronously when absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public partial class Battle_BaseUIView : MainUIBase
{
	/// <summary>
	/// Takes a popup, parents it under a HUD root, makes it follow the target's UI_Root and writes
	/// its text through SetNumberObjectValue, then plays a state on its Animator. The child name,
	/// digit style and state depend on the type and the target's side. For example, a Critical hit
	/// on a player-team target plays "NormalHurt" on the "BlockHurt" child with "Number_s". The
	/// same hit on another team plays "Critical" on the "Cri" child with "Number_b".
	/// </summary>
	private void DoBattleNumberTextOnUI(Actor iTarget, BattleNumberType iType, string iValue, eAttributes iEleType = eAttributes.None, bool iNeedEleEffect = false)
	{
		// With a null target only an error is logged and no popup is taken.
		if (iTarget == null)
		{
			Debug.LogError("iTarget == NULLL~!! Type => " + iType + " : 找阿凱~!!");
		}
		else
		{
			if (BattleNumber_Root == null)
			{
				Debug.LogError("找不到 戰鬥 數字原件 請檢察~!!");
				return;
			}
			// Only the damage types shake the target's life bar; Heal, Miss and the combo types do
			// not.
			if (iType == BattleNumberType.Block || iType == BattleNumberType.Critical || iType == BattleNumberType.Critical_Block || iType == BattleNumberType.Normal || iType == BattleNumberType.SkillCritical || iType == BattleNumberType.SkillNormal)
			{
				ShockCharacterLiftBar(iTarget);
			}
			GameObject numberObject = null;
			bool isPooled = false;
			// A null entry at the head of the free list is dropped and replaced by a fresh
			// instance. Only that one stale entry is removed per call. A fresh instance counts as
			// pooled only while mNowUseNumber is below mNumberPoolMax; otherwise it is a one-off
			// destroyed after its lifetime.
			if (mNumberPool.Count > 0)
			{
				if (mNumberPool[0] == null)
				{
					mNumberPool.RemoveAt(0);
					isPooled = false;
					// New instances start at 2000 on each axis, the same spot RecycleNumberObject
					// parks returned popups at.
					numberObject = Object.Instantiate<GameObject>(BattleNumber_Root, new Vector3(2000f, 2000f, 2000f), Quaternion.identity);
					if (mNowUseNumber.Count < mNumberPoolMax)
					{
						mNowUseNumber.Add(numberObject);
						isPooled = true;
					}
				}
				else
				{
					// A reused object goes straight into the in-use list, with no cap check,
					// because it came from the pool.
					numberObject = mNumberPool[0];
					mNumberPool.RemoveAt(0);
					mNowUseNumber.Add(numberObject);
					isPooled = true;
				}
			}
			else
			{
				numberObject = Object.Instantiate<GameObject>(BattleNumber_Root, new Vector3(2000f, 2000f, 2000f), Quaternion.identity);
				if (mNowUseNumber.Count < mNumberPoolMax)
				{
					mNowUseNumber.Add(numberObject);
					isPooled = true;
				}
			}
			if (numberObject == null)
			{
				Debug.LogError("battleText == NULL~!! 請找 阿凱~!!");
				return;
			}
			// Without the normal HUD root the popup is destroyed rather than shown.
			if (HUD_Number_Root == null)
			{
				Debug.LogError("HUD_Number_Root == NULL~!! 請查明狀況");
				if (numberObject != null)
				{
					Object.Destroy(numberObject);
				}
				return;
			}
			Animator animator = numberObject.GetComponent<Animator>();
			// Skill and combo types go under HUD_SkillNumber_Root; all others go under
			// HUD_Number_Root.
			if (iType == BattleNumberType.SkillNormal || iType == BattleNumberType.SkillCritical || iType == BattleNumberType.Combo || iType == BattleNumberType.Combo_Block || iType == BattleNumberType.Combo_Critical || iType == BattleNumberType.Combo_Critical_Block)
			{
				numberObject.transform.SetParent(HUD_SkillNumber_Root.transform);
			}
			else
			{
				numberObject.transform.SetParent(HUD_Number_Root.transform);
			}
			numberObject.transform.localScale = new Vector3(1f, 1f, 1f);
			UIFollowTarget followTarget = null;
			// Recycling destroys the follow component, so a returned popup normally gets a new one
			// here, and the target is set again each time.
			if (numberObject.GetComponent<UIFollowTarget>() == null)
			{
				followTarget = numberObject.AddComponent<UIFollowTarget>();
			}
			else
			{
				followTarget = numberObject.GetComponent<UIFollowTarget>();
			}
			followTarget.target = iTarget.myRoots.UI_Root;
			followTarget.OneRun = true;
			string animationName = string.Empty;
			// The framed label, such as the critical or combo word, is computed once and passed to
			// whichever text child is filled below.
			string battleNumerSpecialText = GetBattleNumerSpecialText(iType);
			if (iType == BattleNumberType.Normal || iType == BattleNumberType.SkillNormal || iType == BattleNumberType.Combo)
			{
				if (iTarget.actorData.TeamType == eBattleTeam.T_Player)
				{
					animationName = BattleNumberType.Normal.ToString() + "Hurt";
					SetNumberObjectValue(numberObject, iValue, "BlockHurt", "Number_s", "Block_Word", battleNumerSpecialText, iEleType);
				}
				else
				{
					animationName = BattleNumberType.Normal.ToString();
					SetNumberObjectValue(numberObject, iValue, "Block", "Number_s", "Block_Word", battleNumerSpecialText, iEleType);
				}
			}
			else if (iType == BattleNumberType.Critical || iType == BattleNumberType.SkillCritical || iType == BattleNumberType.Combo_Critical || iType == BattleNumberType.Combo_Critical_Block || iType == BattleNumberType.Critical_Block)
			{
				if (iTarget.actorData.TeamType == eBattleTeam.T_Player)
				{
					animationName = BattleNumberType.Normal.ToString() + "Hurt";
					SetNumberObjectValue(numberObject, iValue, "BlockHurt", "Number_s", "Block_Word", battleNumerSpecialText, iEleType);
				}
				else
				{
					animationName = BattleNumberType.Critical.ToString();
					SetNumberObjectValue(numberObject, iValue, "Cri", "Number_b", "Cri_Word", battleNumerSpecialText, iEleType);
				}
			}
			else if (iType == BattleNumberType.Heal)
			{
				animationName = BattleNumberType.Heal.ToString();
				// eAttributes.MAX tells SetNumberObjectValue to skip the element icon, so heals
				// never show one.
				SetNumberObjectValue(numberObject, iValue, "Heal", "Number_s", string.Empty, battleNumerSpecialText, eAttributes.MAX);
			}
			else if (iType == BattleNumberType.Block || iType == BattleNumberType.Combo_Block)
			{
				if (iTarget.actorData.TeamType == eBattleTeam.T_Player)
				{
					animationName = BattleNumberType.Block.ToString() + "Hurt";
					SetNumberObjectValue(numberObject, iValue, "BlockHurt", "Number_s", "Block_Word", battleNumerSpecialText, iEleType);
				}
				else
				{
					animationName = BattleNumberType.Block.ToString();
					SetNumberObjectValue(numberObject, iValue, "Block", "Number_s", "Block_Word", battleNumerSpecialText, iEleType);
				}
			}
			else if (iType == BattleNumberType.Miss)
			{
				animationName = BattleNumberType.Miss.ToString();
				// Miss writes only the framed miss word; no number value is shown.
				Text missText = GetGO(numberObject.transform, "Miss_Word").GetComponent<Text>();
				missText.text = battleNumerSpecialText;
			}
			else
			{
				Debug.LogError("尚未處理到的類型" + iType + " 請檢察~!! 找阿凱~!!");
			}
			if (animator != null)
			{
				animator.enabled = true;
			}
			// Untracked popups are destroyed after mNumObjectLifeTime. Tracked ones wait the same
			// time and are then recycled into mNumberPool.
			if (!isPooled)
			{
				Object.Destroy(numberObject, mNumObjectLifeTime);
			}
			else
			{
				TeldatiaThread.Start(RecycleNumberObject(numberObject, animator));
			}
			numberObject.SetActive(true);
			// ElementBG turns the element background on or off for this play; RecycleNumberObject
			// clears it again.
			animator.SetBool("ElementBG", iNeedEleEffect);
			animator.Play(animationName);
			Debug.Log("成功播放傷害文字 for Target : " + iTarget.Name + ", BattleNumberType : " + iType.ToString() + ", battleText : " + iValue);
		}
	}

	/// <summary>
	/// Builds the framed label for a popup type. Both format strings come from GetGameText:
	/// frameFormat wraps one phrase, and blockFormat wraps the block word to append after the cri
	/// or combo word. For example, Critical_Block yields Format(frame, cri + Format(block, block
	/// word)). Combo_Critical shows the combo word, not cri. Heal, the normal types and any
	/// unlisted type give an empty string.
	/// </summary>
	private string GetBattleNumerSpecialText(BattleNumberType iType)
	{
		string result = string.Empty;
		string frameFormat = GetGameText(eGameText.UIPhrase.Global.battleNumberFram);
		string blockFormat = GetGameText(eGameText.UIPhrase.Global.battleNumberBlockFran);
		if (iType == BattleNumberType.Heal || iType == BattleNumberType.Normal || iType == BattleNumberType.SkillNormal)
		{
			result = string.Empty;
		}
		else if (iType == BattleNumberType.SkillCritical || iType == BattleNumberType.Critical)
		{
			result = string.Format(frameFormat, GetGameText(eGameText.UIPhrase.Global.cri));
		}
		else if (iType == BattleNumberType.Combo || iType == BattleNumberType.Combo_Critical)
		{
			result = string.Format(frameFormat, GetGameText(eGameText.UIPhrase.Global.combo));
		}
		else if (iType == BattleNumberType.Block)
		{
			result = string.Format(frameFormat, GetGameText(eGameText.UIPhrase.Global.block));
		}
		else if (iType == BattleNumberType.Miss)
		{
			result = string.Format(frameFormat, GetGameText(eGameText.UIPhrase.Global.miss));
		}
		else if (iType == BattleNumberType.Critical_Block)
		{
			string criticalBlockText = GetGameText(eGameText.UIPhrase.Global.cri) + string.Format(blockFormat, GetGameText(eGameText.UIPhrase.Global.block));
			result = string.Format(frameFormat, criticalBlockText);
		}
		else if (iType == BattleNumberType.Combo_Block || iType == BattleNumberType.Combo_Critical_Block)
		{
			string comboBlockText = GetGameText(eGameText.UIPhrase.Global.combo) + string.Format(blockFormat, GetGameText(eGameText.UIPhrase.Global.block));
			result = string.Format(frameFormat, comboBlockText);
		}
		else
		{
			result = string.Empty;
		}
		return result;
	}

	/// <summary>
	/// After mNumObjectLifeTime it resets the popup for reuse: it clears ElementBG, hides and parks
	/// the object and resets its scale. It destroys the follow component and hides every child
	/// under MainRoot and every element icon. It then moves the popup from mNowUseNumber into
	/// mNumberPool. A popup already in the pool, or missing from the in-use list, is logged and not
	/// added.
	/// </summary>
	private IEnumerator RecycleNumberObject(GameObject iNumber, Animator iAnimator)
	{
		yield return new WaitForSeconds(mNumObjectLifeTime);
		if (iAnimator != null && iNumber != null)
		{
			iAnimator.SetBool("ElementBG", false);
			iNumber.SetActive(false);
			iNumber.transform.position = new Vector3(2000f, 2000f, 2000f);
			iNumber.transform.localScale = new Vector3(1f, 1f, 1f);
			UIFollowTarget followTarget = iNumber.transform.GetComponent<UIFollowTarget>();
			if (followTarget != null)
			{
				Object.Destroy(followTarget);
			}
			GameObject mainRoot = GetGO(iNumber.transform, "MainRoot");
			if (mainRoot != null)
			{
				for (int i = 0; i < mainRoot.transform.childCount; i++)
				{
					if (mainRoot.transform.GetChild(i) != null)
					{
						mainRoot.transform.GetChild(i).gameObject.SetActive(false);
					}
				}
			}
			GameObject elementRoot = GetGO(iNumber.transform, "battleRootCopy");
			if (elementRoot != null)
			{
				for (int j = 0; j < elementRoot.transform.childCount; j++)
				{
					if (elementRoot.transform.GetChild(j) != null)
					{
						elementRoot.transform.GetChild(j).gameObject.SetActive(false);
					}
				}
				// SetNumberEleValue moves battleRootCopy under a text child's battleRoot, so it is
				// moved back under the popup root here for the next call to find it.
				Utility.AddChild(elementRoot, iNumber, false);
			}
			if (mNowUseNumber.Contains(iNumber))
			{
				mNowUseNumber.Remove(iNumber);
				if (mNumberPool.Contains(iNumber))
				{
					Debug.LogError("應該移出緩存池的東西怎們會存在~!!請找阿凱~!!");
				}
				else
				{
					mNumberPool.Add(iNumber);
				}
			}
			else
			{
				Debug.LogError("沒有在使用中的物件怎麼可以進到 緩存判斷中~!! 請找 阿凱~!!");
			}
		}
		else
		{
			Debug.LogWarning("回收物件為空~!! " + iNumber + " : " + iAnimator);
			if (mNowUseNumber.Contains(iNumber))
			{
				mNowUseNumber.Remove(iNumber);
			}
			if (mNumberPool.Contains(iNumber))
			{
				mNumberPool.Remove(iNumber);
			}
			if (iNumber != null)
			{
				Object.Destroy(iNumber);
			}
		}
	}

	/// <summary>
	/// Looks up the child named iTarget, for example "Cri", then fills its element icon, its
	/// special text and its number text. The icon is skipped when iEleType is MAX. The special text
	/// is written only when iSpecialTextName is non-empty. If the iTarget child is not found,
	/// nothing is written.
	/// </summary>
	private void SetNumberObjectValue(GameObject iTargetRoot, string iValue, string iTarget, string iNumber, string iSpecialTextGo, string iSpecialTextName, eAttributes iEleType = eAttributes.None)
	{
		GameObject targetObject = GetGO(iTargetRoot.transform, iTarget);
		if (targetObject != null)
		{
			if (iEleType != eAttributes.MAX)
			{
				GameObject battleRoot = GetGO(targetObject.transform, "battleRoot");
				SetNumberEleValue(iTargetRoot, battleRoot, iEleType);
			}
			if (!string.IsNullOrEmpty(iSpecialTextName))
			{
				Text specialText = GetGO(targetObject.transform, iSpecialTextGo).GetComponent<Text>();
				if (specialText != null)
				{
					specialText.text = iSpecialTextName;
				}
			}
			Text numberText = GetGO(targetObject.transform, iNumber).GetComponent<Text>();
			if (numberText != null)
			{
				numberText.text = iValue;
			}
		}
	}

	/// <summary>
	/// Picks the element icon under the popup's battleRootCopy. None hides the whole icon root. Any
	/// other value shows only the child named "battleelement_" plus the enum's hash code, which for
	/// an int-backed enum is its numeric value. The icon root is then reparented under
	/// iNeedAddTargetGo so it moves with the chosen text.
	/// </summary>
	private void SetNumberEleValue(GameObject iTargetRoot, GameObject iNeedAddTargetGo, eAttributes iEleType = eAttributes.None)
	{
		if (!(iTargetRoot == null) && !(iNeedAddTargetGo == null))
		{
			GameObject elementRoot = GetGO(iTargetRoot.transform, "battleRootCopy");
			if (!(elementRoot == null))
			{
				if (iEleType == eAttributes.None)
				{
					elementRoot.SetActive(false);
					return;
				}
				string elementName = $"battleelement_{iEleType.GetHashCode()}";
				for (int i = 0; i < elementRoot.transform.childCount; i++)
				{
					elementRoot.transform.GetChild(i).gameObject.SetActive(elementName == elementRoot.transform.GetChild(i).name);
				}
				Utility.AddChild(elementRoot, iNeedAddTargetGo, false);
				elementRoot.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Rate-limits buff words per actor, where mLastShowBuffTime holds the next free battle time.
	/// In a global fight, NPC and hidden-NPC targets get no words. A first show, a past free time
	/// or a dead target shows at once. If the backlog reaches mShowMaxTime it shows at once without
	/// reserving a slot. Otherwise the word is delayed until the free time, and the slot moves
	/// forward by mBuffGapTime. With a gap of 0.5 and a max of 1, calls at time 10.1 with a free
	/// time of 10.8 are delayed. By the time the free time reaches 11.3, the next call shows at
	/// once.
	/// </summary>
	public void CreatBattleBuffTextOnUI(Actor iTarget, string iWord, bool isBuff)
	{
		if (!(iTarget == null) && (!Singleton<BattleCenter>.Ins.IsGlobalFight || (iTarget.actorData.TeamType != eBattleTeam.T_NPC && iTarget.actorData.TeamType != eBattleTeam.T_HidenNpc)))
		{
			if (!mLastShowBuffTime.ContainsKey(iTarget))
			{
				DoBattleBuffTextOnUI(iTarget, iWord, isBuff, 0f);
				mLastShowBuffTime.Add(iTarget, mBC.GetBattleTime() + mBuffGapTime);
				return;
			}
			float lastShowTime = mLastShowBuffTime[iTarget];
			if (mBC.GetBattleTime() > lastShowTime || iTarget.IsDead)
			{
				DoBattleBuffTextOnUI(iTarget, iWord, isBuff, 0f);
				if (!iTarget.IsDead)
				{
					mLastShowBuffTime[iTarget] = mBC.GetBattleTime() + mBuffGapTime;
				}
				else
				{
					// For a dead actor the free time is set to now rather than now plus the gap,
					// so later words are not held back.
					mLastShowBuffTime[iTarget] = mBC.GetBattleTime();
				}
			}
			else if (lastShowTime - mBC.GetBattleTime() >= mShowMaxTime)
			{
				DoBattleBuffTextOnUI(iTarget, iWord, isBuff, 0f);
			}
			else
			{
				TeldatiaThread.Start(DelayTime_DoBattleBuffTextOnUI(lastShowTime - mBC.GetBattleTime(), iTarget, iWord, isBuff));
				mLastShowBuffTime[iTarget] = lastShowTime + mBuffGapTime;
			}
		}
	}

	/// <summary>
	/// Waits the computed delay in scaled seconds, then shows the word with a zero crossfade.
	/// </summary>
	private IEnumerator DelayTime_DoBattleBuffTextOnUI(float iDelayTime, Actor iTarget, string iWord, bool isBuff)
	{
		yield return new WaitForSeconds(iDelayTime);
		DoBattleBuffTextOnUI(iTarget, iWord, isBuff);
	}

	/// <summary>
	/// Uses the same pooling scheme as the number popups, with mBuffPool, mNowUseBuff and
	/// mBuffPoolMax. The popup follows the target's Target_Root instead of UI_Root. The popup plays
	/// "Buff" or "Debuff" with a crossfade length of iDelayTime, which is 0 from both callers
	/// shown.
	/// </summary>
	private void DoBattleBuffTextOnUI(Actor iTarget, string iWord, bool isBuff, float iDelayTime = 0f)
	{
		if (BattleBuff_Root == null)
		{
			Debug.LogError("找不到 Buff 文字元件請檢察~!!");
			return;
		}
		GameObject buffObject = null;
		bool isPooled = false;
		if (mBuffPool.Count > 0)
		{
			if (mBuffPool[0] == null)
			{
				mBuffPool.RemoveAt(0);
				buffObject = Object.Instantiate<GameObject>(BattleBuff_Root, new Vector3(2000f, 2000f, 2000f), Quaternion.identity);
				if (mNowUseBuff.Count < mBuffPoolMax)
				{
					mNowUseBuff.Add(buffObject);
					isPooled = true;
				}
			}
			else
			{
				buffObject = mBuffPool[0];
				mBuffPool.RemoveAt(0);
				mNowUseBuff.Add(buffObject);
				isPooled = true;
			}
		}
		else
		{
			buffObject = Object.Instantiate<GameObject>(BattleBuff_Root, new Vector3(2000f, 2000f, 2000f), Quaternion.identity);
			if (mNowUseBuff.Count < mBuffPoolMax)
			{
				mNowUseBuff.Add(buffObject);
				isPooled = true;
			}
		}
		if (buffObject == null)
		{
			Debug.LogError("_buffText == NULL~!! 請找 阿凱~!!");
		}
		else if (HUD_Number_Root == null)
		{
			if (buffObject != null)
			{
				Object.Destroy(buffObject);
			}
		}
		else
		{
			Animator animator = buffObject.GetComponent<Animator>();
			buffObject.transform.SetParent(HUD_Number_Root.transform);
			buffObject.transform.localScale = new Vector3(1f, 1f, 1f);
			// AddComponent is always used here because RecycleBuffObject destroys the follow
			// component before pooling.
			UIFollowTarget followTarget = buffObject.AddComponent<UIFollowTarget>();
			followTarget.target = iTarget.myRoots.Target_Root;
			followTarget.OneRun = true;
			GameObject buffWordObject = GetGO(buffObject.transform, "BuffWord");
			Text buffText = null;
			if (buffWordObject != null)
			{
				buffText = GetGO(buffObject.transform, "BuffWord").GetComponent<Text>();
				if (buffText != null)
				{
					buffText.text = iWord;
				}
			}
			if (!isPooled)
			{
				Object.Destroy(buffObject, mBuffTextLifeTIme);
			}
			else
			{
				TeldatiaThread.Start(RecycleBuffObject(buffObject, buffText, animator));
			}
			buffObject.SetActive(true);
			if (isBuff)
			{
				animator.CrossFade("Buff", iDelayTime);
			}
			else
			{
				animator.CrossFade("Debuff", iDelayTime);
			}
		}
	}

	/// <summary>
	/// After mBuffTextLifeTIme it clears the text, hides and parks the popup, removes its follow
	/// component and moves it from mNowUseBuff to mBuffPool. A Text component is required as well,
	/// so a popup without "BuffWord" text is never pooled.
	/// </summary>
	private IEnumerator RecycleBuffObject(GameObject iBuff, Text iText, Animator iAnimator)
	{
		yield return new WaitForSeconds(mBuffTextLifeTIme);
		if (iAnimator != null && iBuff != null && iText != null)
		{
			iBuff.SetActive(false);
			iText.text = string.Empty;
			iBuff.transform.position = new Vector3(2000f, 2000f, 2000f);
			iBuff.transform.localScale = new Vector3(1f, 1f, 1f);
			UIFollowTarget followTarget = iBuff.transform.GetComponent<UIFollowTarget>();
			if (followTarget != null)
			{
				Object.Destroy(followTarget);
			}
			if (mNowUseBuff.Contains(iBuff))
			{
				mNowUseBuff.Remove(iBuff);
				if (mBuffPool.Contains(iBuff))
				{
					Debug.LogError("應該移出緩存池的東西怎們會存在~!!請找阿凱~!!");
				}
				else
				{
					mBuffPool.Add(iBuff);
				}
			}
			else
			{
				Debug.LogError("沒有在使用中的物件怎麼可以進到 緩存判斷中~!! 請找 阿凱~!!");
			}
		}
		else
		{
			// On the failure path it waits one more frame before removing the popup from both
			// lists and destroying it.
			yield return null;
			Debug.LogWarning("回收物件為空~!! " + iBuff + " : " + iText + " : " + iAnimator);
			if (mNowUseBuff.Contains(iBuff))
			{
				mNowUseBuff.Remove(iBuff);
			}
			if (mBuffPool.Contains(iBuff))
			{
				mBuffPool.Remove(iBuff);
			}
			if (iBuff != null)
			{
				Object.Destroy(iBuff);
			}
		}
	}

	/// <summary>
	/// Seats at or past the button count are ignored. Opening plays "HeroAwakeRun". Closing clears
	/// IsShowAwakeTip, plays "HeroAwakeClose" and sets LastShowAwakeTime to Time.time plus the
	/// length of the controller's first clip.
	/// </summary>
	public void ShowAwakeTip(int iSeat, bool iOpen)
	{
		if (iSeat >= m_Hero_Btns.Length)
		{
			return;
		}
		if (m_Hero_Btns[iSeat] != null)
		{
			if (m_Hero_Btns[iSeat].AwakeCastAni != null)
			{
				if (iOpen)
				{
					m_Hero_Btns[iSeat].AwakeCastAni.CrossFade("HeroAwakeRun", 0f);
					return;
				}
				m_Hero_Btns[iSeat].IsShowAwakeTip = false;
				m_Hero_Btns[iSeat].AwakeCastAni.CrossFade("HeroAwakeClose", 0f);
				m_Hero_Btns[iSeat].LastShowAwakeTime = Time.time + m_Hero_Btns[iSeat].AwakeCastAni.runtimeAnimatorController.animationClips[0].length;
			}
		}
	}

	/// <summary>
	/// Works only when the seat's player has awake skill data; otherwise the banner is not toggled
	/// at all. Both the front and back name texts get the skill name. On open it plays "playCg"
	/// only when the role needs a CG and "CgRoot_1" exists, after starting the CG through AddCGObj;
	/// otherwise it plays "play".
	/// </summary>
	public void ShowAwakeName_Player(int iSeat, bool iOpen)
	{
		SkillData_Catch awakeSkill = GetHaveSkill(iSeat, (int)SkillEnum.eSkillType.awake);
		if (awakeSkill == null)
		{
			return;
		}
		AwakeTip.SetActive(iOpen);
		if (AwakeName_Text != null)
		{
			AwakeName_Text.text = awakeSkill.skillName;
		}
		if (AwakeName_TextBack != null)
		{
			AwakeName_TextBack.text = awakeSkill.skillName;
		}
		if (iOpen)
		{
			GameObject awakeTipBar = GetGO(AwakeTip.transform, "AwakeTipBar_Root");
			Animator animator = awakeTipBar.GetComponent<Animator>();
			string playState = "play";
			string playCgState = "playCg";
			if (animator == null)
			{
				Debug.LogError("美玲請檢察 AwakeTip 上沒有 Animator~!!");
				return;
			}
			Actor actor = GetActorBySeat(iSeat);
			if (actor == null)
			{
				animator.Play(playState);
				return;
			}
			string cg_assetId = actor.memberData.RoleMain.InfoSetting.cg_assetId;
			string cgRoot_AssetId = actor.memberData.RoleMain.InfoSetting.cgRoot_AssetId;
			if (!Singleton<RoleMainModule>.Ins.IsNeedCG(actor.memberData.RoleMain))
			{
				animator.Play(playState);
			}
			else
			{
				GameObject cgRoot = GetGO(AwakeTip.transform, "CgRoot_1");
				if (cgRoot == null)
				{
					animator.Play(playState);
				}
				else
				{
					AddCGObj(cgRoot, cgRoot_AssetId, cg_assetId, eCGType.Awake);
					animator.Play(playCgState);
				}
			}
		}
	}

	/// <summary>
	/// The enemy banner is toggled even when no name can be written. The name comes from the
	/// current skill of the actor at iSeat in the list that GetActorsByTeamType returns. An
	/// out-of-range seat or a missing skill leaves the previous text in place.
	/// </summary>
	public void ShowAwakeName_Enemy(int iSeat, bool iOpen)
	{
		AwakeTipEnemy.SetActive(iOpen);
		Actor[] actorsByTeamType = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);
		if (actorsByTeamType != null && iSeat < actorsByTeamType.Length && (actorsByTeamType[iSeat] != null && actorsByTeamType[iSeat].GetNowUseSkillData() != null))
		{
			if (AwakeNameEnemy_Text != null)
			{
				AwakeNameEnemy_Text.text = actorsByTeamType[iSeat].GetNowUseSkillData().skillName;
			}
			if (AwakeNameEnemy_TextBack != null)
			{
				AwakeNameEnemy_TextBack.text = actorsByTeamType[iSeat].GetNowUseSkillData().skillName;
			}
		}
	}

	/// <summary>
	/// Returns null at the first missing link: no player array, a seat past the end, an empty seat,
	/// no skill of that type or no skill data.
	/// </summary>
	private SkillData_Catch GetHaveSkill(int iSeat, int iSkillNum)
	{
		if (m_Players == null)
		{
			return null;
		}
		if (m_Players.Length <= iSeat)
		{
			return null;
		}
		if (m_Players[iSeat] == null)
		{
			return null;
		}
		if (m_Players[iSeat].GetSkill((SkillEnum.eSkillType)iSkillNum) == null)
		{
			return null;
		}
		if (m_Players[iSeat].GetSkill((SkillEnum.eSkillType)iSkillNum).SkillData == null)
		{
			return null;
		}
		return m_Players[iSeat].GetSkill((SkillEnum.eSkillType)iSkillNum).SkillData;
	}

	/// <summary>
	/// Returns null for a missing array, a seat past the end or an empty seat; otherwise it returns
	/// the seat's actor.
	/// </summary>
	private Actor GetActorBySeat(int iSeat)
	{
		if (m_Players == null)
		{
			return null;
		}
		if (m_Players.Length <= iSeat)
		{
			return null;
		}
		if (m_Players[iSeat] == null)
		{
			return null;
		}
		return m_Players[iSeat];
	}

	/// <summary>
	/// Does nothing for a null target, null skill data or null effects. The CG root is toggled for
	/// any team. Only player-team targets show the name banner.
	/// </summary>
	public void SetAndShowSkillName(SkillData_Catch iSkillData, Actor iTarget)
	{
		if (!(iTarget == null))
		{
			if (iSkillData == null || iSkillData.skillEffects == null)
			{
				return;
			}
			string cg_assetId = iTarget.memberData.RoleMain.InfoSetting.cg_assetId;
			string cgRoot_AssetId = iTarget.memberData.RoleMain.InfoSetting.cgRoot_AssetId;
			bool needCG = Singleton<RoleMainModule>.Ins.IsNeedCG(iTarget.memberData.RoleMain);
			GameObject cgRoot = GetGO(SkillName_Root.transform, "CG_Root");
			if (cgRoot != null)
			{
				cgRoot.SetActive(needCG);
				if (needCG)
				{
					AddCGObj(cgRoot, cgRoot_AssetId, cg_assetId, eCGType.Active);
				}
			}
			eAttributes skillElement = eAttributes.None;
			if (iSkillData != null && iSkillData.skillEffects != null)
			{
				// The skill's element is the first effect whose eleAttributes value is above
				// None's value; if no effect qualifies, it stays None.
				SkillEffect[] effects = new SkillEffect[iSkillData.skillEffects.Length];
				for (int i = 0; i < iSkillData.skillEffects.Length; i++)
				{
					effects[i] = new SkillEffect(iSkillData.skillEffects[i], 1);
				}
				foreach (SkillEffect effect in effects)
				{
					if (effect.eleAttributes > eAttributes.None.GetHashCode())
					{
						skillElement = (eAttributes)effect.eleAttributes;
						break;
					}
				}
			}
			if (iTarget.actorData.TeamType == eBattleTeam.T_Player)
			{
				// Turning the banner off and on again restarts its Animator, so the flags set
				// below take effect from a fresh state.
				SkillName_Root.SetActive(false);
				SkillName_Text.text = iSkillData.skillName;
				if (SkillName_Text1 != null)
				{
					SkillName_Text1.text = iSkillData.skillName;
				}
				SkillName_Root.SetActive(true);
				if (needCG)
				{
					SkillName_Animator.SetBool("CG_ON", true);
				}
				else
				{
					SkillName_Animator.SetBool("CG_OFF", true);
				}
				// Fire through Dark map to InOut1 to InOut6; None or any other element maps to
				// InOut7.
				if (skillElement == eAttributes.Fire)
				{
					SkillName_Animator.SetBool("InOut1", true);
				}
				else if (skillElement == eAttributes.Earth)
				{
					SkillName_Animator.SetBool("InOut2", true);
				}
				else if (skillElement == eAttributes.Wind)
				{
					SkillName_Animator.SetBool("InOut3", true);
				}
				else if (skillElement == eAttributes.Water)
				{
					SkillName_Animator.SetBool("InOut4", true);
				}
				else if (skillElement == eAttributes.Light)
				{
					SkillName_Animator.SetBool("InOut5", true);
				}
				else if (skillElement == eAttributes.Dark)
				{
					SkillName_Animator.SetBool("InOut6", true);
				}
				else
				{
					SkillName_Animator.SetBool("InOut7", true);
				}
			}
		}
	}

	/// <summary>
	/// Hides every current child of iRoot, then attaches the CG root object cached under
	/// iCG_RootID. If the cache has no live entry, it loads the asset, replaces any stale entry
	/// with a new instance and attaches that. In both cases SetCGRootInfo then fills the root with
	/// the CG itself.
	/// </summary>
	private void AddCGObj(GameObject iRoot, string iCG_RootID, string iCG_ID, eCGType iCGType)
	{
		for (int i = 0; i < iRoot.transform.childCount; i++)
		{
			iRoot.transform.GetChild(i).gameObject.SetActive(false);
		}
		if (mCG_Pool.ContainsKey(iCG_RootID) && mCG_Pool[iCG_RootID] != null)
		{
			GameObject cgRootObject = mCG_Pool[iCG_RootID];
			Utility.AddChild(cgRootObject, iRoot, false);
			SetCGRootInfo(cgRootObject, iCG_ID, iCGType);
		}
		else
		{
			Singleton<AssetCreatorModule>.Ins.LoadForBattle(iCG_RootID, delegate(Object iGo)
			{
				if (mCG_Pool.ContainsKey(iCG_RootID))
				{
					mCG_Pool.Remove(iCG_RootID);
				}
				GameObject newCgRoot = Object.Instantiate(iGo) as GameObject;
				mCG_Pool.Add(iCG_RootID, newCgRoot);
				Utility.AddChild(newCgRoot, iRoot, false);
				SetCGRootInfo(newCgRoot, iCG_ID, iCGType);
			});
		}
	}

	/// <summary>
	/// Ignores a null root or an id that is empty or "-1". Otherwise it activates the root, gets or
	/// adds Battle_CGRoot and hands it the CG instance cached under iID, loading that asset first
	/// when it is not cached. Root ids and CG ids share the one mCG_Pool dictionary.
	/// </summary>
	private void SetCGRootInfo(GameObject iRoot, string iID, eCGType iCGType)
	{
		if (!(iRoot == null) && iID != "-1" && !string.IsNullOrEmpty(iID))
		{
			iRoot.SetActive(true);
			Battle_CGRoot cgRoot = ExtendFunction.GetorAddComponent<Battle_CGRoot>(iRoot);
			if (mCG_Pool.ContainsKey(iID))
			{
				cgRoot.SetCGRoot(mCG_Pool[iID], iCGType);
			}
			else
			{
				Singleton<AssetCreatorModule>.Ins.LoadForBattle(iID, delegate(Object iGo)
				{
					// Two loads of the same id may both finish; a later callback reuses the cached
					// instance unless it was destroyed.
					if (!mCG_Pool.ContainsKey(iID) || mCG_Pool[iID] == null)
					{
						mCG_Pool[iID] = Object.Instantiate(iGo) as GameObject;
					}
					cgRoot.SetCGRoot(mCG_Pool[iID], iCGType);
				});
			}
		}
	}

	public void CloseSkillName(Actor iTarget, bool iForceClose)
	{
	}

	/// <summary>
	/// Event-style overload: the actor is read from index 1, and index 0 is ignored. Fewer than two
	/// arguments do nothing.
	/// </summary>
	public void CloseActorHUD(params object[] iObject)
	{
		if (iObject != null && iObject.Length > 1)
		{
			Actor iActor = (Actor)iObject[1];
			CloseActorHUD(iActor);
		}
	}

	/// <summary>
	/// Hides every bar of the actor's HUD but keeps the dictionary entry, so the HUD can be shown
	/// again. An entry whose HUD is null is removed.
	/// </summary>
	public void CloseActorHUD(Actor iActor)
	{
		if (!(iActor == null))
		{
			if (!CharacterHUDs.ContainsKey(iActor))
			{
				return;
			}
			if (CharacterHUDs[iActor] == null)
			{
				CharacterHUDs.Remove(iActor);
				return;
			}
			CharacterHUDs[iActor].CharacterLifeBar.SetActive(false);
			CharacterHUDs[iActor].CharacterSpellBar.SetActive(false);
			CharacterHUDs[iActor].CharacterCounterBar.SetActive(false);
			CharacterHUDs[iActor].SkillNameBar.SetActive(false);
			CharacterHUDs[iActor].RoleProfessionIcon.SetActive(false);
			CharacterHUDs[iActor].GO_BarrierBarFront.SetActive(false);
			CharacterHUDs[iActor].GO_BarrierBar.SetActive(false);
			CharacterHUDs[iActor].CounterSpecialInfo.SetActive(false);
		}
	}

	/// <summary>
	/// Same argument layout as the CloseActorHUD overload: the actor is read from index 1.
	/// </summary>
	public void RemoveActorHUD(params object[] iObject)
	{
		if (iObject != null && iObject.Length > 1)
		{
			Actor iActor = (Actor)iObject[1];
			RemoveActorHUD(iActor);
		}
	}

	/// <summary>
	/// Destroys the actor's HUD root object and drops the dictionary entry. An entry whose HUD is
	/// null is only removed.
	/// </summary>
	public void RemoveActorHUD(Actor iActor)
	{
		if (!(iActor == null))
		{
			if (!CharacterHUDs.ContainsKey(iActor))
			{
				return;
			}
			if (CharacterHUDs[iActor] == null)
			{
				CharacterHUDs.Remove(iActor);
				return;
			}
			GameObject hudRoot = CharacterHUDs[iActor].HUDRoot;
			Object.Destroy(hudRoot);
			CharacterHUDs.Remove(iActor);
		}
	}
}
