/*
 * Runs a timed scene that exits once, on timeout, on a delayed skip press or on
 * EndBattleTurtorise. On exit it either deletes itself and runs the stored callback, or loads
 * NextScene and hands that scene's controller a callback that forwards to this one's. A chain of
 * linked scenes therefore ends with the first caller's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using System;

public class BattleTurtoise_SceneControl : MonoBehaviour {

	/// <summary>
	/// Absolute Time.time deadline that Update checks; Awake sets it to start time plus ChangeTime.
	/// </summary>
	private float mTime;
	public float ChangeTime = 30f;

	public GameObject SkilBtn;
	private string mSceneName = string.Empty;
	private bool mIsBack;

	private System.Action mCallBack;

	public string NextScene = string.Empty;

	public string SceneBGM = string.Empty;
	public float DelayBGMTime = 0f;

	public void SetEndCallBack(System.Action iCallBack, string iSceneName)
	{
		mCallBack = iCallBack;
		mSceneName = iSceneName;
	}

	void Awake()
	{
		Singleton<CameraModule>.Ins.Camera2D.enabled = false;
		// Paired with LoadingCount_Sub in CallBackToHome, which mIsBack limits to one run per
		// instance.
		Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
		mIsBack = false;
		mTime = Time.time + ChangeTime;
		// The skip button is ignored for mDelayTime seconds; with the default 1, a press 0.5 s
		// after Awake does nothing.
		mNowTime = Time.time + mDelayTime;

		if (DelayBGMTime > 0)
		{
			StartCoroutine(DelayPlayBGM());
		}
		else
		{
			PlayBGM();
		}

		if ( SkilBtn != null )
		{
			SkilBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
			{
				if ( Time.time > mNowTime )
				{
					CallBackToHome();
				}
			};
		}
	}

	private IEnumerator DelayPlayBGM()
	{
		yield return new WaitForSeconds(DelayBGMTime);
		PlayBGM();
	}

	void PlayBGM()
	{
		if (!string.IsNullOrEmpty(SceneBGM))
		{
			Singleton<SoundModule>.Ins.PlayBGM(SceneBGM);
			Singleton<SoundModule>.Ins.ResumeBGM();
		}
	}

	private float mNowTime;
	private float mDelayTime = 1f;

	void Update()
	{
		if ( Time.time >= mTime )
		{
			CallBackToHome();
		}
	}

	public void EndBattleTurtorise()
	{
		CallBackToHome();
	}

	void CallBackToHome()
	{
		// The timeout, skip and EndBattleTurtorise all go through here, so this flag makes them
		// share one exit.
		if ( mIsBack ) return;
		mIsBack = true;
		Singleton<SoundModule>.Ins.PauseBGM();
		Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();

		if ( string.IsNullOrEmpty(NextScene) )
		{
			Singleton<SceneModule>.Ins.DeleteSceneObj(mSceneName);
			if ( mCallBack != null )
			{
				mCallBack();
			}
		}
		else
		{
			// The current scene is deleted only after the next one loads. The new controller gets
			// NextScene as its own name so it can delete itself later.
			Singleton<SceneModule>.Ins.LoadLevel(NextScene,delegate(GameObject iGo){
				Singleton<SceneModule>.Ins.DeleteSceneObj(mSceneName);
				if ( iGo != null ) 
				{
					BattleTurtoise_SceneControl control = iGo.GetComponentInChildren<BattleTurtoise_SceneControl>();
					if ( control != null )
					{
						control.SetEndCallBack(delegate {
							if ( mCallBack != null ) mCallBack();},NextScene);
						Text t = control.SkilBtn.GetComponentInChildren<Text>();
						if ( t != null )
						{
							ExtendFunction.SetText(t.gameObject, eGameText.UIPhrase.StoryUI.skip);
						}

						// Only this scene relabels its Text children by object name, inactive ones
						// included.
						if ( NextScene == "OPScenes_02" )
						{
							Text[] texts = iGo.GetComponentsInChildren<Text>(true);
							foreach( Text text in texts )
							{
								switch (text.name)
								{
									case "Text_01":
										ExtendFunction.SetText(text.gameObject, eGameText.UIPhrase.TeachPop.teach_op2_text1);
										break;
									case "Text_02":
										ExtendFunction.SetText(text.gameObject, eGameText.UIPhrase.TeachPop.teach_op2_text2);
										break;
									case "Text_03":
										ExtendFunction.SetText(text.gameObject, eGameText.UIPhrase.TeachPop.teach_op2_text3);
										break;
									case "Text_04":
										ExtendFunction.SetText(text.gameObject, eGameText.UIPhrase.TeachPop.teach_op2_text4);
										break;
									case "Text_05":
										ExtendFunction.SetText(text.gameObject, eGameText.UIPhrase.TeachPop.teach_op2_text5);
										break;
									case "Text_06":
										ExtendFunction.SetText(text.gameObject, eGameText.UIPhrase.TeachPop.teach_op2_text6);
										break;
								}
							}
						}

					}
				}
				else
				{
					// With no loaded object there is no chained controller, so the callback runs
					// here.
					if ( mCallBack != null )
					{
						mCallBack();
					}
				}
			});
		}
	}
}
