/*
 * Scripts three in-battle tutorials as chains of Unity coroutines. The first runs while teaching
 * point 890000101 can still trigger, the second when the current stage section is 102000001, and
 * the third otherwise. StartTurtoise is the single dispatcher: it compares the string in
 * mNowStepRecord with known step keys and starts the matching coroutine by name. Each coroutine
 * moves mNowStepRecord on and then calls StartTurtoise itself, or leaves the next call to a
 * teaching-point callback or a later caller. Steps pause and resume battle time, grant mana,
 * toggle infinite HP, post UI messages, and withhold and later restore actor skills. Once
 * StopAllStep sets mIsEnd, every later dispatch returns at once.
 */
using UnityEngine;
using System.Collections;

public class BattleTurtoise : MonoBehaviour {
	#region Teach1
	/// <summary>
	/// Step keys compared against mNowStepRecord. They hold the same literals as the _b2 keys
	/// below, so which tutorial reacts to a key depends only on the outer branch StartTurtoise
	/// takes.
	/// </summary>
	public const string mStep1ID = "23_01";
	public const string mStep2ID = "23_02";
	public const string mStep3ID = "23_03";

	/// <summary>
	/// Prefab IDs passed to OpenSpecialHero, one each for Teach1 steps 1 to 4.
	/// </summary>
	const string mSpecialHero1ID = "tutorial_prefab_a001";
	const string mSpecialHero2ID = "tutorial_prefab_e001";
	const string mSpecialHero3ID = "tutorial_prefab_b001";
	const string mSpecialHero4ID = "tutorial_prefab_mc060";
    #endregion

	#region Teach2
	const string mStep1ID_b2 = "23_01";
	const string mStep2ID_b2 = "23_02";
	const string mStep3ID_b2 = "23_03";
	public const string Step4ID_b2 = "23_04";
	public const string T3Step3ID_b2 = "23_05";
	#endregion

	/// <summary>
	/// Both are assigned at the top of every StartTurtoise call, before any step coroutine is
	/// started from it.
	/// </summary>
	BattleCenter mBC;
	ActorController mAC;

	//========Team1 Actors===========
	#region Teach1
	private Actor mZax;
	private Actor mZoe;
	private Actor mAjilisi;
	#endregion

	#region Teach2
	private Actor mT2_Zax;
	private Actor mT2_Aji;
	private Actor mT2_FireDragon;
	#endregion

	#region Teach3
	private Actor mT2_Habi;
	#endregion

	//========Team2 Actors===========
	#region Teach1
	private Actor mGoblin;
	private Actor mChris;
	#endregion

	/// <summary>
	/// Cleared while a step plays and set once a step has paused battle time. Other code reads it
	/// through IsCanTouchUI.
	/// </summary>
	private bool mIsCanTouchUI = false;
	public bool IsCanTouchUI { get { return mIsCanTouchUI; } }

	/// <summary>
	/// In Teach1 it stays false until BattleT1_Step3. On the Teach2 and Teach3 path StartTurtoise
	/// sets it true at once.
	/// </summary>
	private bool mIsCanAwake = false;
	public bool IsCanAwake { get { return mIsCanAwake; } }

	/// <summary>
	/// Once StopAllStep sets this, StartTurtoise and SetClickSkill return immediately. Because of
	/// that, resetting mNowStepRecord to "-1" afterwards does not restart a tutorial.
	/// </summary>
	private bool mIsEnd = false;

	#region Teach1
	/// <summary>
	/// Splits the Teach1 key mStep1ID across two dispatches. The first shows a dialog through
	/// BattleT1_Step1_End and sets this flag, and the second starts BattleT1_Step2. BattleT1_Step1
	/// resets it to false.
	/// </summary>
	private bool mIsEndB1_Step1 = false;
	#endregion

	#region Teach2
	/// <summary>
	/// Enemy at index 0 of the enemy query. It is forced to cast its active skill in BattleT2_Step0
	/// and BattleT3_Step0.
	/// </summary>
	private Actor mSingingActor;
	#endregion

	/// <summary>
	/// Final key of Teach1. Teach3 compares its last key against the same
	/// TeachingModule.FighttingBtnID.
	/// </summary>
	private string mStep4ID = TeachingModule.FighttingBtnID;

	/// <summary>
	/// Current step key. "-1" means nothing has started, which makes StartTurtoise capture actors
	/// and begin step 0. Other values are teaching-point IDs written as strings, the literal keys
	/// above, or whatever TeachingModule.GetCurrentEnableTeachingInputID returns.
	/// </summary>
	private string mNowStepRecord = "-1";

	#region Teach2
	/// <summary>
	/// Enemy active skills saved in StartTurtoise in the order GetActorsByTeamType returned them.
	/// The step 0 coroutines put entry i back on enemy i, which matches only while the query
	/// returns the same actors in the same order.
	/// </summary>
	private Skill[] mTeach2_activeSkill;
	/// <summary>
	/// Zax's awake skill, taken out of memberData at the start of Teach2 and put back in
	/// BattleT2_Step6.
	/// </summary>
	private Skill mTeach2_awakeSkill;
	#endregion

	/// <summary>
	/// Component of the most recently loaded special hero; each OpenSpecialHero callback overwrites
	/// it.
	/// </summary>
	private BattleTurtoise_SpecialHero mBT_SpecialHero;

	/// <summary>
	/// Drops the touch flag once a skill is clicked, so the UI stays locked until a later step sets
	/// the flag again. Does nothing after the tutorial has ended.
	/// </summary>
	public void SetClickSkill()
	{
		if(mIsEnd == true) return;

		mIsCanTouchUI = false;
	}

     
	/// <summary>
	/// Called both from outside and by the steps themselves. Teach1 example: the first call sees
	/// "-1", captures actors and starts BattleT1_Step0. That step writes "890000101" and calls back
	/// here, so BattleT1_Step1 starts. Step 1 then stores the input ID it gets from TeachingModule,
	/// and a later call carrying that key moves the tutorial on.
	/// </summary>
	public void StartTurtoise()
    {
		if(mIsEnd == true) return;
		mBC = Singleton<BattleCenter>.Ins;
        mAC = Singleton<ActorController>.Ins;

		//Teach1
		if(Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000101))
		{
            if (mNowStepRecord == "-1")
            {
				mIsCanTouchUI = false;
				mIsCanAwake = false;

				// Player actors are taken by position: indexes 0, 1 and 2 become Zax, Zoe and
				// Ajilisi. Each is assigned only when the array is long enough and the slot is not
				// null.
				Actor[] team1 = mAC.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our, -1);
				if(team1 != null)
				{
					if(team1.Length > 0 && team1[0] != null)
					{
						mZax = team1[0];
					}
					if(team1.Length > 1 && team1[1] != null)
					{
						mZoe = team1[1];
					}
					if(team1.Length > 2 && team1[2] != null)
					{
						mAjilisi = team1[2];
					}
				}

				// The goblin is enemy index 0 and Chris is enemy index 3. Chris is flagged with
				// IsTurtoriseStop here and is the actor forced to cast his awake skill in
				// BattleT1_Step4.
				mGoblin = mAC.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1)[0];
				mChris = mAC.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1)[3];
				mChris.IsTurtoriseStop = true;

				mIsEnd = false;
				StartCoroutine("BattleT1_Step0");
            }
			else if(mNowStepRecord == "890000101")
			{
				StartCoroutine("BattleT1_Step1");
			}
	        else if(mNowStepRecord == mStep1ID)
			{
				// The first dispatch with this key only shows the goblin's dialog; the next one
				// starts step 2.
				if(mIsEndB1_Step1 == false)
				{ 
					BattleT1_Step1_End();
				}
				else
				{
	  				StartCoroutine("BattleT1_Step2");
                } 
            }
			else if(mNowStepRecord == mStep2ID)
			{
                StartCoroutine("BattleT1_Step3");
            }
	        else if(mNowStepRecord == mStep3ID)
		    {
				mIsCanAwake = true;
      		    StartCoroutine("BattleT1_Step4");
            }
			else if(mNowStepRecord == mStep4ID)
			{
				mIsCanAwake = true;
				// Teach1 completion is tracked as soon as the final key is dispatched, before
				// BattleT1_End runs.
				Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.Combat_teaching_done, TrackingModule.EnumFacebookTrack.None);
				StartCoroutine("BattleT1_End");
			}
		}
		else 
		{ 
			mIsCanAwake = true;
			if(Singleton<StageModule>.Ins.nowSection != null && Singleton<StageModule>.Ins.nowSection.sectionID == 102000001)
			{
				if(mNowStepRecord == "-1")
				{
					mIsCanTouchUI = false;

					Actor[] team1 = mAC.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our, -1);
					if(team1 != null)
					{
						if(team1.Length > 0 && team1[0] != null)
						{
							mT2_Zax = team1[0];
							// The awake skill is saved and then removed from
							// memberData.ActorSkills, which is indexed by the skill type's integer
							// value.
							mTeach2_awakeSkill = mT2_Zax.GetSkill(SkillEnum.eSkillType.awake);
							mT2_Zax.memberData.ActorSkills[(int)SkillEnum.eSkillType.awake] = null;
						}
						if(team1.Length > 1 && team1[1] != null)
						{
							mT2_Aji = team1[1];
						}
						if(team1.Length > 2 && team1[2] != null)
						{
							mT2_FireDragon = team1[2];
						}
					}

					Actor[] team2 = mAC.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);
					// The save array is sized from this query, e.g. three enemies give three
					// entries. Each enemy's active skill is then saved and set to null until
					// BattleT2_Step0 restores it.
					mTeach2_activeSkill = new Skill[team2.Length];
					for(int team2No = 0; team2No < team2.Length; team2No++)
					{
						mTeach2_activeSkill[team2No] = team2[team2No].GetSkill(SkillEnum.eSkillType.active);
						team2[team2No].memberData.ActorSkills[(int)SkillEnum.eSkillType.active] = null;
					}
					mSingingActor = team2[0];
					mIsEnd = false;
					StartCoroutine("BattleT2_Step0");
				}
				else if(mNowStepRecord == "890000104")
				{
					StartCoroutine("BattleT2_Step3");
				}
				else if(mNowStepRecord == mStep2ID_b2)
				{
					StartCoroutine("BattleT2_Step4");
				}
				else if(mNowStepRecord == mStep3ID_b2)
				{
					Debug.Log("End Teach2");
					StartCoroutine("BattleT2_Step7");
					Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.Combat_teaching_1_1_done, TrackingModule.EnumFacebookTrack.None);
					// No branch here matches "890000109". Calls made during the 0.5 s before
					// BattleT2_Step7 reaches StopAllStep therefore start nothing.
					mNowStepRecord = 890000109.ToString();
				}
			}
			else if(mNowStepRecord == "-1")
			{
				mIsCanTouchUI = false;
				
				Actor[] team1 = mAC.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our, -1);
				// Habi is player index 4 and is assigned only when at least five player actors
				// exist.
				if(team1 != null && team1.Length > 4 && team1[4] != null)
				{
					mT2_Habi = team1[4];
				}

				// Same enemy skill withholding as in Teach2; BattleT3_Step0 restores the skills.
				Actor[] team2 = mAC.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);
				mTeach2_activeSkill = new Skill[team2.Length];
				for(int team2No = 0; team2No < team2.Length; team2No++)
				{
					mTeach2_activeSkill[team2No] = team2[team2No].GetSkill(SkillEnum.eSkillType.active);
					team2[team2No].memberData.ActorSkills[(int)SkillEnum.eSkillType.active] = null;
				}
				mSingingActor = team2[0];
				mIsEnd = false;
				StartCoroutine("BattleT3_Step0");
			}
			else if(mNowStepRecord == "890000102")
			{
				StartCoroutine("BattleT3_Step1");
			}
			else if(mNowStepRecord == mStep1ID_b2)
			{
				StartCoroutine("BattleT3_Step2");
			}
			else if(mNowStepRecord == TeachingModule.FighttingBtnID)
			{
				StartCoroutine("BattleT3_Step3");
			}
		}
     }

	/// <summary>
	/// Sets mIsEnd and stops every listed step coroutine by name. Unity's StopCoroutine(string)
	/// only reaches coroutines started with the same string, which matches the string form of
	/// StartCoroutine used throughout.
	/// </summary>
	private void StopAllStep()
	{
		mIsEnd = true;

		//teach1
		StopCoroutine("BattleT1_Step0");

		StopCoroutine("BattleT1_Step1");

		StopCoroutine("BattleT1_Step2");

		StopCoroutine("BattleT1_Step3");

		StopCoroutine("BattleT1_Step4");



		//Teach2
		StopCoroutine("BattleT2_Step0");
		
		StopCoroutine("BattleT2_Step1");
		
		StopCoroutine("BattleT2_Step2");
		
		StopCoroutine("BattleT2_Step3");
		
		StopCoroutine("BattleT2_Step4");
		
		StopCoroutine("BattleT2_Step5");
		
		StopCoroutine("BattleT2_Step6");



		//Teach3
		StopCoroutine("BattleT3_Step0");
		
		StopCoroutine("BattleT3_Step1");
		
		StopCoroutine("BattleT3_Step2");
		
		StopCoroutine("BattleT3_Step3");
	}

	#region Teach1
	private IEnumerator BattleT1_Step0()
    {
		if(mBC != null)
		{
			// The setting is an integer passed through Convert.ToBoolean. Any nonzero value, e.g.
			// 1, turns infinite HP on, and 0 turns it off.
			bool isNoEnemyHp = System.Convert.ToBoolean(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Torturial_IsInifinityHp)) ;
			if(isNoEnemyHp == true)
			{
           		mBC.SetInfinityHP(true);
			}
			else
			{
				mBC.SetInfinityHP(false);
			}
			 										
			// Written before the StartTurtoise call below, so that call takes the "890000101"
			// branch and starts BattleT1_Step1 right away. The teaching point's callback is empty
			// and does not hold the chain back.
			mNowStepRecord = 890000101.ToString();
           
			Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000101, 
				()=>
				{
				}, true);

			StartTurtoise();
		}
      
		yield return null;
    }

	private IEnumerator BattleT1_Step1()
    {
		mIsEndB1_Step1 = false;
		if(mBC != null)
		{
			// Polls each frame until battle time reaches 2 before showing any dialog.
			while(mBC.GetBattleTime() < 2)
	        {
	            yield return null;
	        }
			
			if(mGoblin != null)
			{
	    		// Each dialog shown in this step is followed by a 1.5 s wait, so all three take
	    		// 4.5 s.
	    		mBC.SendMsgToUI(new object[]{ eBattleShowEventType.ShowDialog, Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.BattleTeachDialog.dialog_1_1), mGoblin});																						yield return new WaitForSeconds(1.5f);
			}
			if(mZax != null)
			{
   				mBC.SendMsgToUI(new object[]{ eBattleShowEventType.ShowDialog, Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.BattleTeachDialog.dialog_1_2), mZoe});																		yield return new WaitForSeconds(1.5f);
			}
			if(mZoe != null)
			{
   				mBC.SendMsgToUI(new object[]{ eBattleShowEventType.ShowDialog, Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.BattleTeachDialog.dialog_1_3), mZax});																		yield return new WaitForSeconds(1.5f);
			}
			
			// Battle time is paused before the touch flag opens and base mana is added. The player
			// acts on a frozen battle.
			mBC.TimeGroupController.PauseAllGroupForRPS();
			mIsCanTouchUI = true;

			int _manaCost = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BaseManaCost);
			mAC.AddMana(_manaCost, eBattleTeam.T_Player);
            
			// The next key comes from TeachingModule, and the teach-button message for slot 0
			// carries this same key.
			mNowStepRecord = Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID();

			mBC.SendMsgToUI(new object[]{ eBattleShowEventType.AddTeachBtn, 0, mNowStepRecord});

			OpenSpecialHero(mSpecialHero1ID, mZax, Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TeachPop.teach_1_zax));
		}

		yield return null;
    }

	/// <summary>
	/// Loads the prefab asynchronously through AssetCreatorModule. Only when the callback receives
	/// a non-null object is its BattleTurtoise_SpecialHero stored and shown for the given actor and
	/// dialog text.
	/// </summary>
	public void OpenSpecialHero(string iSpeHeroID, Actor iActor, string iDialog)
	{
		Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(iSpeHeroID, 
		                                                      	(GameObject iGo)=>
		                                                        {
																	if(iGo != null)
																	{
																		mBT_SpecialHero = iGo.GetComponent<BattleTurtoise_SpecialHero>();
																		mBT_SpecialHero.CallStandy(iActor, iDialog);
																	}
		                                                        }, false);
	}

	/// <summary>
	/// Acts only on the most recently loaded hero: calls CallActive, then destroys its GameObject
	/// 1.5 s later. Does nothing if no hero has loaded.
	/// </summary>
	public void CloseSpecialHero()
	{
		if(mBT_SpecialHero != null)
		{
			mBT_SpecialHero.CallActive();
			Destroy(mBT_SpecialHero.gameObject, 1.5f);
		}
	}

	/// <summary>
	/// Called by StartTurtoise on the first dispatch with mStep1ID. Setting the flag makes the next
	/// dispatch start BattleT1_Step2 instead.
	/// </summary>
	public void BattleT1_Step1_End()
	{
		mIsEndB1_Step1 = true;
		if(mGoblin != null)
 		{
 			mBC.SendMsgToUI(new object[]{ eBattleShowEventType.ShowDialog, Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.BattleTeachDialog.dialog_2_1), mGoblin});
 		}
	}

	private IEnumerator BattleT1_Step2()
    {
		if(mBC != null)
		{
			yield return new WaitForSeconds(1.0f);
			
			if(mGoblin != null)
			{
				mBC.SendMsgToUI(new object[]{ eBattleShowEventType.ShowDialog, Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.BattleTeachDialog.dialog_2_2), mGoblin});																						yield return new WaitForSeconds(1.5f);
			}
			if(mZoe != null)
			{
				mBC.SendMsgToUI(new object[]{ eBattleShowEventType.ShowDialog, Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.BattleTeachDialog.dialog_2_3), mZoe});																		yield return new WaitForSeconds(1.5f);
			}
      	
			// Same pause, unlock and mana grant as step 1, this time for Zoe, with the teach
			// button in slot 1.
			mBC.TimeGroupController.PauseAllGroupForRPS();
			mIsCanTouchUI = true;
			
			int _manaCost = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BaseManaCost);
			mAC.AddMana(_manaCost, eBattleTeam.T_Player);

			mNowStepRecord = Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID();

			OpenSpecialHero(mSpecialHero2ID, mZoe, Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TeachPop.teach_2_zoe));
			
			mBC.SendMsgToUI(new object[]{ eBattleShowEventType.AddTeachBtn, 1, mNowStepRecord});
   		}

		yield return null;
    }

	private IEnumerator BattleT1_Step3()
    {
		if(mBC != null)
		{
			yield return null;
			// Infinite HP goes off from this step on, so damage counts for the rest of Teach1.
			mBC.SetInfinityHP(false);
			if(mAjilisi != null)
			{
				mBC.SendMsgToUI(new object[]{ eBattleShowEventType.ShowDialog, Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.BattleTeachDialog.dialog_3_1), mAjilisi});																						yield return new WaitForSeconds(2.0f);
			}
			
			mBC.TimeGroupController.PauseAllGroupForRPS();
			mIsCanTouchUI = true;
			// Awake use is allowed from here, and the awake teach button is posted for slot 2.
			mIsCanAwake = true;

			int _manaCost = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BaseManaCost);
			mAC.AddMana(_manaCost, eBattleTeam.T_Player);

			mNowStepRecord = Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID();
            
			OpenSpecialHero(mSpecialHero3ID, mAjilisi, Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TeachPop.teach_3_aji));

			mBC.SendMsgToUI(new object[]{ eBattleShowEventType.AddAwakeTeachBtn, 2, true});
   		}

		yield return null;
    }

	private IEnumerator BattleT1_Step4()
    {
        if(mBC != null)
        {
            yield return new WaitForSeconds(2.0f);
			    
            // Pauses twice, 0.5 s apart. Chris's special hero is then shown for 2 s before it is
            // closed and time resumes.
            mBC.TimeGroupController.PauseAllGroupForRPS();

            yield return new WaitForSeconds(0.5f);

            mBC.TimeGroupController.PauseAllGroupForRPS();

			OpenSpecialHero(mSpecialHero4ID, mChris, Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TeachPop.teach_4_chris));
			
			yield return new WaitForSeconds(2.0f);
			
			CloseSpecialHero();
			
			mBC.TimeGroupController.ResumeAllGroupTimeForRPS(null);
			// The enemy team receives its full max mana right before Chris is forced to cast his
			// awake skill.
			mAC.AddMana(mAC.GetMaxMana(eBattleTeam.T_Enemy), eBattleTeam.T_Enemy);

			if(mChris != null)
			{
				mChris.UseActiveOrAwakeSkill(SkillEnum.eSkillType.awake, true, false, false);
			}

			mNowStepRecord = Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID();
      	}

		yield return null;
    }

	private IEnumerator BattleT1_End()
	{
		if(mBC != null)
		{
			// Waits three frames before reporting the fight-button input and ending the battle
			// with "OPScenes_01".
			yield return null;

			yield return null;
			
			yield return null;


            TeachingModule.InputID_Occur_GetTeachingInputResult_static(TeachingModule.FighttingBtnID);		
			// Reset before StopAllStep sets mIsEnd. StartTurtoise checks mIsEnd first, so this
			// reset does not restart Teach1.
			mNowStepRecord = "-1";
			mBC.ForceEndBattle("OPScenes_01");						
		}
		StopAllStep();
	}
	#endregion Teach1

	#region Teach2
	private IEnumerator BattleT2_Step0()
	{
		if(mBC != null)
		{
            // Infinite HP is on for the 3 s opening. Afterwards enemy skills are restored, the
            // enemy gets base mana, and the first enemy casts its active skill immediately.
            mBC.SetInfinityHP(true);
			yield return new WaitForSeconds(3);

			//recover enemy active skill
			Actor[] team2 = mAC.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);
			for(int team2No = 0; team2No < team2.Length; team2No++)
			{
				// Restores by position, relying on the query returning the same order as when the
				// skills were saved.
				team2[team2No].memberData.ActorSkills[(int)SkillEnum.eSkillType.active] = mTeach2_activeSkill[team2No];
			}
			
			int _manaCost = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BaseManaCost);
			mAC.AddMana(_manaCost, eBattleTeam.T_Enemy);
			
			mSingingActor.memberData.SetUseP2Skill(false, mSingingActor);
      	
			mSingingActor.actorData.NextActiveSkillTime = -1;
			mSingingActor.UseActiveOrAwakeSkill(SkillEnum.eSkillType.active, true, false, false);
			
			yield return new WaitForSeconds(0.7f);

			mBC.TimeGroupController.PauseAllGroupForRPS();
			
			// Written before the teaching point fires. Its callback calls StartTurtoise, which
			// matches "890000104" and starts BattleT2_Step3, so unlike Teach1 step 0 the chain
			// waits for the callback.
			mNowStepRecord = 890000104.ToString();
			
			Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000104, 
			()=>
			{
				StartTurtoise();
			}, true);
		}

		yield return null;
	}

	private IEnumerator BattleT2_Step1()
    {
		if(mBC != null)
		{
      		// Sets Habi's next-active-skill time to -1, pauses time, grants base mana and posts a
      		// teach button for slot 4 with the current input key.
      		mT2_Habi.actorData.NextActiveSkillTime = -1;
			mBC.TimeGroupController.PauseAllGroupForRPS();
			mIsCanTouchUI = true;
			
			int _manaCost = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BaseManaCost);
			mAC.AddMana(_manaCost, eBattleTeam.T_Player);

			mNowStepRecord = Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID();

			mBC.SendMsgToUI(new object[]{ eBattleShowEventType.AddTeachBtn, 4, mNowStepRecord});
		}

		yield return null;
    }

	private IEnumerator BattleT2_Step2()
	{                    
		if(mBC != null)
		{
			// Pauses after 0.5 s and fires point 890000103. Its callback resumes time and starts
			// BattleT2_Step2_5, which pauses again after 4 s and fires 890000104 with
			// StartTurtoise as its callback.
			yield return new WaitForSeconds(0.5f);
			
			mBC.TimeGroupController.PauseAllGroupForRPS();

			Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000103, 
			                                                             ()=>
			                                                             {
				mBC.TimeGroupController.ResumeAllGroupTimeForRPS(null);

				StartCoroutine("BattleT2_Step2_5");
            }, true);
		}

		yield return null;
	}

	private IEnumerator BattleT2_Step2_5()
	{                    
		yield return new WaitForSeconds(4);
		
		mBC.TimeGroupController.PauseAllGroupForRPS();

		mNowStepRecord = 890000104.ToString();
		
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000104, 
		                                                             ()=>
		{
			StartTurtoise();
		}, true);
	}

	private IEnumerator BattleT2_Step3()
    {
		if(mBC != null)
		{
      		// Prepares the FireDragon, player index 2, and its teach button in slot 2. Infinite HP
      		// is switched on while the player waits at this step.
      		mT2_FireDragon.actorData.NextActiveSkillTime = -1;
			mBC.TimeGroupController.PauseAllGroupForRPS();
			mIsCanTouchUI = true;
			
			int _manaCost = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BaseManaCost);
			mAC.AddMana(_manaCost, eBattleTeam.T_Player);

			mNowStepRecord = Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID();
			
			mBC.SetInfinityHP(true);

			mBC.SendMsgToUI(new object[]{ eBattleShowEventType.AddTeachBtn, 2, mNowStepRecord});
   		}

		yield return null;
    }

	private IEnumerator BattleT2_Step4()
    {
		// The pause request goes to the UI first. Everything else waits for point 890000105's
		// callback, which sets the key directly to mStep3ID_b2 rather than asking TeachingModule.
		mBC.SendMsgToUI(new object[]{ eBattleShowEventType.NeedPauseTime});

		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000105, 
			
			()=>
			{
      		mT2_Aji.actorData.NextActiveSkillTime = -1;
			mBC.TimeGroupController.PauseAllGroupForRPS();
			mIsCanTouchUI = true;
			
			int _manaCost = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BaseManaCost);
			mAC.AddMana(_manaCost, eBattleTeam.T_Player);

			mNowStepRecord = mStep3ID_b2;
			
			// Infinite HP goes off before Aji's button is posted. The next dispatch with
			// mStep3ID_b2 ends Teach2.
			mBC.SetInfinityHP(false);
			mBC.SendMsgToUI(new object[]{ eBattleShowEventType.AddTeachBtn, 1, mNowStepRecord});
		}, true);
			
		yield return null;
    }

	private IEnumerator BattleT2_Step4_End()																			
	{																						
		// Waits 0.5 s, then turns infinite HP off.
		yield return new WaitForSeconds(0.5f);

		mBC.SetInfinityHP(false);
	}

	private IEnumerator BattleT2_Step5()
	{
		if(mBC != null)
		{
			// Removes every enemy's active skill without saving it. It then turns infinite HP on,
			// and after 3 s pauses and fires point 890000107 with StartTurtoise as the callback.
			Actor[] _enemys = mAC.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);
			for(int teamNo = 0; teamNo < _enemys.Length; teamNo++){
				_enemys[teamNo].memberData.ActorSkills[(int)SkillEnum.eSkillType.active] = null;
            }

			mBC.SetInfinityHP(true);
			
			yield return new WaitForSeconds(3);
			mBC.TimeGroupController.PauseAllGroupForRPS();

			mNowStepRecord = 890000107.ToString();
			
			Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000107, 
			                                                             ()=>
			{
				 StartTurtoise();
			}, true);
		}

		yield return null;
	}

	private IEnumerator BattleT2_Step6()
	{
		if(mBC != null)
		{
			mBC.SetInfinityHP(false);
			mBC.SendMsgToUI(new object[]{ eBattleShowEventType.AddAwakeTeachBtn, 0, true});
			// Puts back the awake skill taken from Zax in StartTurtoise. Player mana is filled to
			// max, and the awake teach button is posted for slot 0.
			mT2_Zax.memberData.ActorSkills[(int)SkillEnum.eSkillType.awake] = mTeach2_awakeSkill;
			mIsCanTouchUI = true;
			mT2_Zax.actorData.NextAwakeAtkTime = -1;
			mBC.TimeGroupController.PauseAllGroupForRPS();
			mAC.SetMaxMana(eBattleTeam.T_Player);

			mNowStepRecord = Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID();
			
		}

		yield return null;
	}

	private IEnumerator BattleT2_Step7()
	{
		yield return new WaitForSeconds(0.5f);
		
		mBC.SetInfinityHP(false);
		// Resumes time and fires point 890000109 with no callback before stopping every step.
		// StopAllStep does not name this coroutine, so the call does not cut it short.
		mBC.TimeGroupController.ResumeAllGroupTimeForRPS(null);
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000109, null, true);
		StopAllStep();
		TeldatiaThread.Start(DelayCallEnd());
	}

	private IEnumerator DelayCallEnd()
	{
		yield return new WaitForSeconds(1.0f);
	}

	#endregion Teach2

	#region Teach3
	private IEnumerator BattleT3_Step0()
    {
        if (mBC != null)
        {
            mBC.SetInfinityHP(true);

            yield return new WaitForSeconds(3);

			//recover enemy active skill
			Actor[] team2 = mAC.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);
			for(int team2No = 0; team2No < team2.Length; team2No++)
			{
				team2[team2No].memberData.ActorSkills[(int)SkillEnum.eSkillType.active] = mTeach2_activeSkill[team2No];
			}

			int _manaCost = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BaseManaCost);
			mAC.AddMana(_manaCost, eBattleTeam.T_Enemy);

			mSingingActor.memberData.SetUseP2Skill(false, mSingingActor);

			mSingingActor.actorData.NextActiveSkillTime = -1;
			mSingingActor.UseActiveOrAwakeSkill(SkillEnum.eSkillType.active, true, false, false);

			yield return new WaitForSeconds(0.7f);
            
            mBC.TimeGroupController.PauseAllGroupForRPS();

			// Same opening as BattleT2_Step0, but with key and point 890000102, so the callback's
			// StartTurtoise starts BattleT3_Step1.
			mNowStepRecord = 890000102.ToString();

			Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000102, 
            ()=>
            {
                StartTurtoise();
            }, true);
        }

		yield return null;
    }

	private IEnumerator BattleT3_Step1()
    {
        if (mBC != null)
        {
			// Habi is player index 4; the matching teach button goes in slot 4.
			mT2_Habi.actorData.NextActiveSkillTime = -1;
			mBC.TimeGroupController.PauseAllGroupForRPS();
			mIsCanTouchUI = true;

			int _manaCost = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BaseManaCost);
			mAC.AddMana(_manaCost, eBattleTeam.T_Player);

			mNowStepRecord = Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID();

			mBC.SendMsgToUI(new object[]{ eBattleShowEventType.AddTeachBtn, 4, mNowStepRecord});
        }

		yield return null;
    }

	private IEnumerator BattleT3_Step2()
    {
		if(mBC != null)
        {
		yield return new WaitForSeconds(0.5f);
        mBC.TimeGroupController.PauseAllGroupForRPS();
		Singleton<BattleCenter>.Ins.SendMsgToUI(new object[]{ eBattleShowEventType.Turtorial_ShowAutoAndSpeed});

		// The point 890000103 callback is empty. BattleT3_Step3 starts only on a later
		// StartTurtoise call carrying this key.
		mNowStepRecord = TeachingModule.FighttingBtnID;

		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000103, 
            ()=>
            {
            }, true);
			}

		yield return null;
    }

	private IEnumerator BattleT3_Step3()
    {
		yield return null;
        // After one frame, this step clears all button clicks, unlocks touch, resumes time and
        // turns infinite HP off. StopAllStep then ends the tutorial.
        mBC.SendMsgToUI(new object[]{ eBattleShowEventType.ResetAllBtnClick});

		mIsCanTouchUI = true;
		mBC.TimeGroupController.ResumeAllGroupTimeForRPS(null);
		mBC.SetInfinityHP(false);

        StopAllStep();
	}
	#endregion Teach3
}
