/*
 * Nested helper types for the battle UI: an attribute that tags fields with an object name and
 * lookup kind, battle speed and enemy enums, energy-cost display, field holders for auto-skill
 * tips, a skill detail panel and a per-character HUD bundle. SkillDetailInfo is the only type with
 * real flow. ShowActorSkill fills three slots from the actor's default skills and requests icons
 * through callbacks. Each slot, and the whole panel, becomes visible only when its icon arrives.
 * StopShowActorSkill clears the show flag, so a panel callback that arrives later leaves the panel
 * hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class Battle_BaseUIView : MainUIBase
{
	/// <summary>
	/// Attribute holding an object name, a lookup kind and the name of another object. The kind
	/// defaults to Obj and the other name to an empty string.
	/// </summary>
	public class TeldatiaUIAutoFindObj : System.Attribute
	{
		public enum eObjType
		{
			None,
			Obj,
			Class,
			Array,
			ByOtherObj,				//以其他物件連續尋找,
			Max,
		}
		public string objName = string.Empty;
		public eObjType objType = eObjType.Obj;
		public string fatherObjName = string.Empty;
		public TeldatiaUIAutoFindObj(string iObjName,eObjType iType = eObjType.Obj,string iOtherObjName="")
		{
			objName = iObjName;
			objType = iType;
			fatherObjName=iOtherObjName;
		}
	}

	//-----------------------------

	public enum eBattleSpeed
	{
		None = -1,
		X1,
		X2,
		X4,
		Max,
	}

	public enum eEnemyType
	{
		None = -1,
		Nomal,
		Elite,
		MAX,
	}

	public partial class BattleEnergy
	{
		/// <summary>
		/// Always writes the cost text first, formatted with the minus phrase. Actor indices 0 to 4
		/// map in reverse to the animator flags SpToSkill_5 down to SpToSkill_1, so actor 2 sets
		/// SpToSkill_3. An index at or above ROLE_COUNT_IN_PVE_TEAM, or a missing animator, stops
		/// after the text. An index above 4 but below that constant sets no flag.
		/// </summary>
		public void SetWhoCastEnergy(int iActorNum,int iCastEnergy)
		{
			if(CastEnergyText!=null)
			{
				CastEnergyText.text = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.minus),iCastEnergy.ToString());
			}

			if( iActorNum >= RPS_Const.ROLE_COUNT_IN_PVE_TEAM )
				return;

			if(MainEnergyAnima==null)
				return;
			switch(iActorNum)
			{
				case 0:
					MainEnergyAnima.SetBool("SpToSkill_5",true);
					break;
				case 1:
					MainEnergyAnima.SetBool("SpToSkill_4",true);
					break;
				case 2:
					MainEnergyAnima.SetBool("SpToSkill_3",true);
					break;
				case 3:
					MainEnergyAnima.SetBool("SpToSkill_2",true);
					break;
				case 4:
					MainEnergyAnima.SetBool("SpToSkill_1",true);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Always sets SpToSkill_1, the same flag the team version uses for actor index 4.
		/// </summary>
		public void SetWorldBossCastEnergy( int iCastEnergy ){
			if( CastEnergyText != null ){
				CastEnergyText.text = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.minus), iCastEnergy);
			}

			MainEnergyAnima.SetBool( "SpToSkill_1", true );
		}
	}

	public class AutoSkillTipGoMember
	{
		public Actor NowActor;
		public GameObject Btn;
		public Animator Anima;
		public GameObject Root;
		public GameObject IconRoot;
		public Image CD;
		public GameObject Point;
		public Text SkillName_Text;
		public Text SkillContent_Text;
		public Text SkillChance_Text;
		/// <summary>
		/// The animation plays only when an animator is assigned and its object is active in the
		/// hierarchy; otherwise the call does nothing.
		/// </summary>
		public void PlayIn()
		{
			if(Anima!=null&&Anima.gameObject.activeInHierarchy)
				Anima.Play("In");
		}
		public void PlayBack()
		{
			if(Anima!=null&&Anima.gameObject.activeInHierarchy)
				Anima.Play("Out");
		}
	}

	public class AutoSkillTipMember
	{
		public GameObject HeroIcon;
		public RoleMainIcon RoleMainIcon;
		public Actor TargetActor;
		public Skill ActiveSkill;
		public List<eSkillEffectTypeData> CanComboEffectType=null;
		public bool NeedShining = false;
		public string TypeName=string.Empty;
		public string InterupChance=string.Empty;
		public string NeedShiningStr=string.Empty;
	}
	public class SkillDetailInfo
	{
		public GameObject SkillInfoRoot;
		public GameObject HeroIconRoot;
		public GameObject Skill_Copy;
		public GameObject Skill_CopyFather;

		/// <summary>
		/// Fixed at three slots: ShowActorSkill fills index 0 with the active skill, 1 with the
		/// loop skill and 2 with the awake skill.
		/// </summary>
		public SkillDetailInfoMember[] SkillContents = new SkillDetailInfoMember[ 3 ];

        bool mIsShow = false;

		Actor mTargetActor = null;

		public bool IsShow{
			get{
				return mIsShow;
			}
		}

		public Actor TargetActor{
			get{
				return mTargetActor;
			}
		}

		/// <summary>
		/// A null actor hides the root and returns before mIsShow is set, so the flag keeps its
		/// previous value.
		/// </summary>
		public void ShowActorSkill( Actor iActor ){
			mTargetActor = iActor;

			if ( mTargetActor == null ) {
				SkillInfoRoot.SetActive( false );
				return;
			}

            mIsShow = true;

			for ( int i = 0; i < SkillContents.Length; i ++ ) {
				// iFor holds a copy of i for the icon callback. The for-loop variable is shared
				// across iterations, so a callback that runs later would otherwise read the final
				// value of i.
				int iFor;
				SkillEnum.eSkillType iActiveType = SkillEnum.eSkillType.none;

				if (i == 0)
				{
					iActiveType = SkillEnum.eSkillType.active;
				} else if (i == 1)
				{
					iActiveType = SkillEnum.eSkillType.loop;
				} else if (i == 2)
				{
					iActiveType = SkillEnum.eSkillType.awake;
				} else
				{
					// This branch is reached only if SkillContents holds more than three slots;
					// those slots are then hidden.
					iActiveType = SkillEnum.eSkillType.none;
				}

				if ( iActiveType == SkillEnum.eSkillType.none ) {
					SkillContents[i].SkillContentRoot.SetActive( false );
					continue;
				}

				// The enum value is cast to int and used as the index into the actor's default
				// skill array. A missing skill hides its slot.
				Skill iSkill = mTargetActor.memberData.ActorDefSkills[ ( int ) iActiveType ];

				if ( iSkill == null ) {
					SkillContents[i].SkillContentRoot.SetActive( false );
					continue;
				}

				SkillContents[i].SkillLv.GetComponent<Text>().text = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.lv_text), iSkill.Level.ToString());
				SkillContents[i].SkillName.GetComponent<Text>().text = iSkill.SkillData.skillName;

				// For the awake slot, when an awakeSub skill exists, the two costs are summed and
				// the description is taken from the sub skill. For example, 2500 + 1500 = 4000,
				// divided by 1000, shows a cost of 4.
				if ( iActiveType == SkillEnum.eSkillType.awake ) {
					Skill iAtkSkill = mTargetActor.memberData.ActorDefSkills[(int)SkillEnum.eSkillType.awakeSub];
					if (iAtkSkill == null)
					{
						SetSkillManaCast( SkillContents[i], BattleFormula.FloatToInt( iSkill.SkillData.mainCost / 1000f ) );
						SkillContents[i].SKillContent.GetComponent<Text>().text = iSkill.SkillData.N_Get_SkillDes(iSkill, mTargetActor.memberData.RoleMain, true);
					}
					else
					{
						SetSkillManaCast( SkillContents[i], BattleFormula.FloatToInt( ( iSkill.SkillData.mainCost + iAtkSkill.SkillData.mainCost ) / 1000f ) );
						SkillContents[i].SKillContent.GetComponent<Text>().text = iAtkSkill.SkillData.N_Get_SkillDes(iAtkSkill, mTargetActor.memberData.RoleMain, true);
					}
				}
				else
				{
					SetSkillManaCast( SkillContents[i], BattleFormula.FloatToInt( iSkill.SkillData.mainCost / 1000f ) );
					SkillContents[i].SKillContent.GetComponent<Text>().text = iSkill.SkillData.N_Get_SkillDes(iSkill, mTargetActor.memberData.RoleMain, true);
				}

				iFor = i;
				// The slot root is activated only inside this callback, and only when the icon is
				// non-null. A slot whose icon never arrives keeps whatever active state it had
				// before.
				Singleton<GlobalIconModule>.Ins.GetSkillIcon( iSkill, mTargetActor.memberData.RoleMain, delegate ( Skill iIconSkill, SkillIcon iSkillIcon ) {
					if ( iSkillIcon != null )
					{
						Utility.AddChild_OnlyMe( iSkillIcon.gameObject, SkillContents[iFor].SkillIconRoot );

						//显示内容
						SkillContents[iFor].SkillContentRoot.SetActive( true );
					}
				}, false );
			}

			// The panel root is activated only once the hero icon arrives and mIsShow is still
			// true.
			Singleton<GlobalIconModule>.Ins.GetRoleMainIcon( mTargetActor.memberData.RoleMain, delegate ( RoleMain iRoleMain, RoleMainIcon iRoleMainIcon ) {
				if ( iRoleMainIcon != null )
				{
					Utility.AddChild_OnlyMe( iRoleMainIcon.gameObject, HeroIconRoot );

					if ( mIsShow )
					{
						SkillInfoRoot.SetActive( true );
					}
				}
			}, false, false );
		}

		/// <summary>
		/// A cost of zero or less hides both the cost object and its text. A positive cost shows
		/// both and writes the number.
		/// </summary>
		public void SetSkillManaCast(SkillDetailInfoMember iInfoContent, int iCast )
		{
			if ( iCast > 0 )
			{
				iInfoContent.SkillCast.SetActive( true );
				iInfoContent.SkillCastText.text = iCast.ToString();
				iInfoContent.SkillCastText.gameObject.SetActive( true );
			}
			else
			{
				iInfoContent.SkillCast.SetActive( false );
				iInfoContent.SkillCastText.gameObject.SetActive( false );
			}
		}

        public void StopShowActorSkill()
        {
            mIsShow = false;

            // SkillInfoRoot is null-checked here, unlike in ShowActorSkill.
            if ( SkillInfoRoot != null )
            {
                SkillInfoRoot.SetActive( false );
            }
        }
	}
	public class SkillDetailInfoMember
	{
		public GameObject SkillContentRoot;
		public GameObject SkillIconRoot;
		public GameObject SkillName;
		public GameObject SkillLv;
		public GameObject SKillContent;
		public GameObject SkillCast;
		public Text SkillCastText;
	}

	/// <summary>
	/// Marked Serializable so Unity can serialize the class and show its public fields for
	/// assignment in the inspector.
	/// </summary>
	[Serializable]
	public class CharacterHUD
	{
		public GameObject HUDRoot;

		public GameObject CharacterSpellBar;
		public Animator CharacterSpellBar_Anima;
		public Text SpellTitle_Text;
		public Image SpellBar;

		public GameObject CharacterCounterBar;
		public Animator CharacterCounterBar_Anima;
		public Text CounterTitle_Text;
		public Image CounterBar;

		public GameObject CounterSpecialInfo;
		public Image FindCounterImage;
		public Image SetCounterImage;

		public GameObject CharacterLifeBar;
		public Animator CharacterLifeBar_Anima;
		public Image          LifeBar;
		public Image          LifeBar_Flash;
		public Image          LifeBar_Hurt;


		public GameObject RoleProfessionIcon;

		public GameObject SkillNameBar;

		public Text Skill_Name;											//用來顯示英雄名稱 和 技能名稱


		/// <summary>
		/// Barrier bar objects sit alongside the life bar images. BarrirerBar is the image among
		/// them.
		/// </summary>
		public GameObject GO_BarrierBar;
		public GameObject GO_BarrierBarFront;
		public Image BarrirerBar;

		public GameObject CharacterSpellBar_Break;

		public GameObject DialogObj;
		public Text DialogText;
	}
}
