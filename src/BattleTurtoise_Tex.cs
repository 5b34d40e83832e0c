/*
 * Shows one of three description panels until a timed wait ends or any key is pressed, then hides
 * all of them and runs a one-shot callback. SetTexOn arms the timer, Update polls it, and CallBack
 * disarms it and fires.
 */
using UnityEngine;

public class BattleTurtoise_Tex : MonoBehaviour {

	public GameObject Go_ZaxDesc;
	public GameObject Go_ZoeDesc;
	public GameObject Go_AjilisiDesc;

	System.Action mCallBack;

	/// <summary>
	/// Negative means idle; Update acts only on a positive deadline.
	/// </summary>
	float mStartTime = -1f;
	float mNeedTime = 5f;

	void Awake()
	{
		// The setting is divided by 1000 to get seconds, so 5000 gives a 5 second wait.
		mNeedTime = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BattleTurtoiseTexTime) / 1000f;
	}

	public void Update()
	{
		if ( mStartTime > 0 )
		{
			if ( Input.anyKeyDown )
			{
				CallBack();
			}
			else if ( Time.time >= mStartTime )
			{
				CallBack();
			}
		}
	}

	void CallBack()
	{
		// Copied first so that a callback calling SetTexOn again keeps its new callback.
		System.Action tCallBack = mCallBack;

		mStartTime = -1f;
		CloseAllTex();
		// Cleared before the call so a later key press cannot fire it again.
		mCallBack = null;

		if ( tCallBack != null )
		{
			tCallBack();
		}
	}

	void CloseAllTex()
	{
		if ( Go_ZaxDesc != null ) Go_ZaxDesc.SetActive(false);
		if ( Go_ZoeDesc != null ) Go_ZoeDesc.SetActive(false);
		if ( Go_AjilisiDesc != null ) Go_AjilisiDesc.SetActive(false);
	}

	public void SetTexOn(int iNum,System.Action iCallBack)
	{
		mCallBack = iCallBack;

		// A missing panel fires the callback at once. Values other than 0 to 2 store the callback
		// without arming the timer.
		switch(iNum)
		{
			case 0:
				if ( Go_ZaxDesc != null ) 
				{
					mStartTime = Time.time + mNeedTime;
					Go_ZaxDesc.SetActive(true);
				}
				else
				{
					CallBack();
				}
				break;
			case 1:
				if ( Go_ZoeDesc != null ) 
				{
					mStartTime = Time.time + mNeedTime;
					Go_ZoeDesc.SetActive(true);
				}
				else
				{
					CallBack();
				}
				break;
			case 2:
				if ( Go_AjilisiDesc != null ) 
				{
					mStartTime = Time.time + mNeedTime;
					Go_AjilisiDesc.SetActive(true);
				}
				else
				{
					CallBack();
				}
				break;
		}
	}
}
