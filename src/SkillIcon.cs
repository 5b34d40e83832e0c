/*
 * Skill icon that loads three parts asynchronously: the skill picture, the skill type badge and
 * the usage type badge. It calls the caller's callback once all three have finished. InitSkillIcon
 * resets the three ready flags and starts the loads, and each finished load calls
 * CheckAllSubLoadReady_AndOutCallBack. InitSkillIcon also sets the special-skill light and a
 * long-press tip.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;


public class SkillIcon : IconBase
{
	private GameObject m_iconPictureRoot;
	private GameObject m_iconSkillTypeRoot;
	private Skill m_skill;
	private string m_last_IconAssetID = string.Empty;
	private string m_last_SkillTypeIconAssetID = string.Empty;

	/// <summary>
	/// One ready flag per load; all three must be true before m_outCallBack runs.
	/// </summary>
	private bool m_iconReady = false;
	private System.Action<Skill, SkillIcon> m_outCallBack;
	private bool m_iconUsageTypeReady = false;
	private bool m_iconTypeReady = false;

	private enum eSkillControls
	{
		Lv,
		Lock
	}

	private void Awake()
	{

		m_iconPictureRoot = GetGO(transform, "icon_img_root");
		m_iconSkillTypeRoot = GetGO(transform, "icon_type_root");

		SetAllControls_Close();
	}

	private void SetAllControls_Close()
	{

		// The default branch reports an enum value that was added without a matching case.
		foreach(eSkillControls iEnumData in Enum.GetValues(typeof(eSkillControls)))
		{
			switch(iEnumData)
			{
			case eSkillControls.Lv:
				GetGO("LvText").gameObject.SetActive(false);
				break;
			case eSkillControls.Lock:
				GetGO("LockSkill").gameObject.SetActive(false);
				break;
			default:
				Debug.LogError(iEnumData + "尚未定義關閉的實做方法");
				break;
			}
		}
	}

	private void ChangeIconPicture(string iIconAssetID, Action iCallback)
	{
		// A missing picture is logged but still counted as ready, so the out callback is not held
		// back.
		if( iIconAssetID == "-1")
		{
			Debug.LogError("要讀取的資源圖不存在" + iIconAssetID);
			if( iCallback != null ) 
			{
				m_iconReady = true;
				iCallback();
			}

			return;
		}

		m_last_IconAssetID = iIconAssetID;

		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>(iIconAssetID, iIconAssetID,
			delegate(GameObject iNewIconPicture, string iCustomStr){
				// Loads can finish out of order. Only the load matching the last requested ID,
				// compared case-insensitively, is attached; the others are destroyed.
				if(m_iconPictureRoot != null && iCustomStr.ToLower() == m_last_IconAssetID.ToLower())
				{
					Utility.AddChild_OnlyMe(iNewIconPicture, m_iconPictureRoot);
					if( iCallback != null ) 
					{
						m_iconReady = true;
						iCallback();
					}
				}
				else
				{
					Destroy(iNewIconPicture);
				}
			}, false);
	}

	private void ChangeSkillTypePicture(Skill iSkill, Action iCallback)
	{
		string t_path = "-1";
		switch(iSkill.SkillType)
		{
		case SkillEnum.eSkillType.active:
			t_path = "Skill_type_A";
			break;
		case SkillEnum.eSkillType.loop:
			t_path = "Skill_type_L";
			break;
		case SkillEnum.eSkillType.passive1:
		case SkillEnum.eSkillType.passive2:
			t_path = "Skill_type_P";
			break;
		case SkillEnum.eSkillType.step2:
		case SkillEnum.eSkillType.awake:
		case SkillEnum.eSkillType.awakeSub:
			t_path = "Skill_type_Ex";
			break;
		}

		// Skill types not listed above get no badge: existing badges are removed and this part is
		// marked ready at once.
		if(t_path == "-1")
		{
			m_last_SkillTypeIconAssetID = t_path;
			if(m_iconSkillTypeRoot != null)
			{
				foreach(Transform t_child in m_iconSkillTypeRoot.transform)
				{
					Destroy(t_child.gameObject);
				}
			}

			if( iCallback != null ) 
			{
				m_iconTypeReady = true;
				iCallback();
			}

			return;
		}

		m_last_SkillTypeIconAssetID = t_path;
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<string>(t_path, t_path,
			delegate(GameObject iNewIconPicture, string iCustomStr){
				if(m_iconSkillTypeRoot != null && iCustomStr.ToLower() == m_last_SkillTypeIconAssetID.ToLower())
				{
					Utility.AddChild_OnlyMe(iNewIconPicture, m_iconSkillTypeRoot);
					if( iCallback != null ) 
					{
						m_iconTypeReady = true;
						iCallback();
					}
				}
				else
				{
					Destroy(iNewIconPicture);
				}
			}, false);
	}

	private void ChangeSkillUsageTypePicture(Skill iSkill, Action iCallback)
	{
		// The controller is added on first use and reused afterwards; its load callback marks the
		// usage badge ready.
		AttackTypeController t_AttackTypeController = ExtendFunction.GetorAddComponent<AttackTypeController>(GetGO("AttackType_root"));
		t_AttackTypeController.AddAttackPrefab(iSkill, (GameObject go) => {
			m_iconUsageTypeReady = true;
			if( iCallback != null ) {	
				iCallback();
			}
		});
	}

	private void SetActive_SpecialSkillAnima()
	{
		// 是否顯示釋放技能光效，
		GetGO("Anima_Skill_Light").SetActive(m_skill.IsSpecialSkill());
	}

	private void CheckAllSubLoadReady_AndOutCallBack()
	{
		// Fires after the last of the three loads. Level and lock are hidden again here, so call
		// SetLv, SetLvStatus and SetLockStatus from or after the out callback.
		if ( m_iconReady && m_iconTypeReady && m_iconUsageTypeReady && m_outCallBack != null )
		{
			SetAllControls_Close();

			m_outCallBack(m_skill, this);
		}
	}

	private void SetAllSubLoadStatusFalse()
	{
		m_iconReady = false;
		m_iconTypeReady = false;
		m_iconUsageTypeReady = false;
	}

	#region API

	public void SetLockStatus(bool iIsLock)
	{
		GetGO("LockSkill").gameObject.SetActive(iIsLock);
	}

	public void SetLv(int iLv)
	{
		GetGO("LvText").GetComponent<UnityEngine.UI.Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), iLv);

	}

	public void SetLvStatus(bool iIsShow)
	{
		GetGO("LvText").gameObject.SetActive(iIsShow);
	}


	public void InitSkillIcon(Skill iSkill, RoleMain iRoleMain, Action<Skill, SkillIcon> iOutCallBack = null)
	{
		if( iSkill == null )
		{
			Debug.LogError("技能元件，Init傳入資料是Null");
		}

		m_outCallBack = iOutCallBack;
		m_skill = iSkill;
			
		// Resets the flags before the loads start, so all three parts must report again for the
		// new skill.
		SetAllSubLoadStatusFalse();

		// 特殊技能圖需要設定
		SetActive_SpecialSkillAnima();

		// 編號
		CheckAndSet_IconDebugText(iSkill.SkillData.skillID.ToString(), iSkill.SkillData.skillIcon);

		// 技能圖
		ChangeIconPicture(iSkill.SkillData.skillIcon, CheckAllSubLoadReady_AndOutCallBack);

		// 技能類型圖
		ChangeSkillTypePicture(iSkill, CheckAllSubLoadReady_AndOutCallBack);

		// 技能發動類型圖
		ChangeSkillUsageTypePicture(iSkill, CheckAllSubLoadReady_AndOutCallBack);

		// 長按
		ExtendFunction.GetorAddComponent<Global_MainUI_LongPress_Tip>(gameObject).SetData(iSkill, iRoleMain, null, null);
	}
	#endregion
}
