/*
 * Lock overlay for a game system. Awake hides the lock image and text. SetLockStatus shows both
 * while the system is not open and fills the text with the player level needed to unlock it.
 * Either field may be left unassigned and is then skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockSprite : MonoBehaviour 
{
	public GameObject LockSpriteGo;
	public Text	  LockInfoText;
	void Awake()
	{
		if(LockSpriteGo != null)
		{
			LockSpriteGo.SetActive(false);
		}
		if(LockInfoText != null)
		{
			LockInfoText.gameObject.SetActive(false);
		}
	}

	public void SetLockStatus(eSystemIDData iSysType)
	{
		bool IsLocked                = !Singleton<SystemOpenModule>.Ins.IsSystemOpen(iSysType, false);		
		SystemIDData t_data      = Singleton<SystemOpenModule>.Ins.GetSystemIDData(iSysType);
		if(LockSpriteGo != null )
		{
			LockSpriteGo.SetActive(IsLocked);
		}
		if(LockInfoText != null)
		{
			LockInfoText.gameObject.SetActive(IsLocked);
			if(IsLocked && t_data != null)
			{
				LockInfoText.text = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Experiment.LEVEL_UP_OPEN) ,t_data.systemUnlockPlayerLv.ToString());
			}
		}
	}
}
