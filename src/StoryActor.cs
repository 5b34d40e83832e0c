/*
 * Drives one story character on top of StoryActorAbstract. Awake finds the Story child and its
 * ExpressionIconRoot for the mood icons. ShowActor stores the ActorDetail, resets through Init,
 * then applies direction, the entrance coroutine, the animation mode and the brightness in that
 * order. Animation modes swap the animator's controller and play a named state, and brightness
 * maps to the base class's speaking or stand-by state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
///     說明：角色的操作行為
/// </summary>
public class StoryActor : StoryActorAbstract
{

	private const int BODY_DEPTH = 20;
	private const int FACE_DEPTH = 21;

	/// <summary>
	/// 角色的身體
	/// </summary>
	[SerializeField]
	private GameObject body;

	/// <summary>
	/// 角色的表情
	/// </summary>
	[SerializeField]
	private GameObject face;
	private const string facePrefix = "{0}_Face_{1}";


	/// <summary>
	/// 身體顫動的動畫
	/// </summary>
	[SerializeField]
	private RuntimeAnimatorController shakeAnim;
	private const string SHAKE_ANIM_NAME = "StoryCharAnim_001";

	/// <summary>
	/// 身體震動的動畫
	/// </summary>
	[SerializeField]
	private RuntimeAnimatorController bobsAnim;
	private const string BOBS_ANIM_NAME = "StoryCharAnim_002";


	private Transform m_trans_RootCG;

	void Awake()
	{
		// Only a direct child named Story is searched; if it is missing, the mood root is never
		// set and only an error is logged.
		m_trans_RootCG = transform.Find ("Story");
		if (!m_trans_RootCG) {
			Debug.LogError (name + "找不到協定的 Story UI層");
			return;
		}

		Transform iTans_MoodRoot = m_trans_RootCG.Find ("ExpressionIconRoot");
		if (iTans_MoodRoot) SetMoodRoot (iTans_MoodRoot.gameObject);
		else Debug.LogError (name + "找不到協定的 MoodRoot 層");
	}

	/// <summary>
	/// 顯示角色
	/// </summary>
	/// <param name="iDetail">角色資訊</param>
	/// <param name="admissionEndFunc">進場完成後呼叫離開函式</param>
	public override void ShowActor (ActorDetail iDetail, Action admissionEndFunc)
	{
		// A null callback only logs a warning; the call goes on and passes null to SetAdmission.
		if(admissionEndFunc == null) Debug.LogWarning("StoryChar.ShowChar()：未傳入admissionEndFunc！");

		Detail = iDetail;

		Debug.Log ("StoryActor.ShowChar()：角色資訊「名稱」=" + InfoSetting.name + ",「位置」=" + Detail.Direct.ToString ());


		// Init resets the dynamic to None before SetDynamic below applies Detail.Dynamic, so the
		// detail's mode is the one that stays.
		Init ();

		SetDirect (Detail.Direct);
		// StartCoroutine runs SetAdmission up to its first yield before the next line executes.
		StartCoroutine(SetAdmission(admissionEndFunc,false));

		// The cast accepts any integer; a value other than None, Shake or Bobs throws
		// NotSupportedException.
		SetDynamic ((StoryEnum.eDynamic)Detail.Dynamic);
		SetBrightness (Detail.eBrightness);
	}

	/// <summary>
	/// 角色初始化
	/// </summary>
	protected override void Init ()
	{
		base.Init ();

		SetDynamic (StoryEnum.eDynamic.None);

		Debug.Log ("StoryChar.Init()：角色資訊「名稱」=" + InfoSetting.name + ",「位置」=" + Detail.Direct.ToString ());
	}

	protected override void SetDirect (StoryEnum.eDirect ieDirect)
	{
		base.SetDirect (ieDirect);
	}

	/// <summary>
	/// 設置角色的表情
	/// </summary>
	protected override void SetExpression (StoryEnum.eExpression expression)
	{
		if (face == null) {
			return;
		}
	}

	/// <summary>
	/// 設置角色的動態表現
	/// </summary>
	private void SetDynamic (StoryEnum.eDynamic dynamic)
	{
		// Both animated cases assign the controller before Play so the state name is looked up in
		// that controller; None leaves the current controller and animation untouched.
		switch (dynamic) {
		case StoryEnum.eDynamic.None:
			break;
		case StoryEnum.eDynamic.Shake:
			animator.runtimeAnimatorController = shakeAnim;
			animator.Play (SHAKE_ANIM_NAME);
			break;
		case StoryEnum.eDynamic.Bobs:
			animator.runtimeAnimatorController = bobsAnim;
			animator.Play (BOBS_ANIM_NAME);
			break;
		default:
			throw new NotSupportedException ("尚未定義 Dynamic 類型：" + dynamic);
		}
	}

	/// <summary>
	/// 設置角色亮度
	/// </summary>
	protected override void SetBrightness (StoryEnum.eBrightness ieBrightness)
	{
		// Normal maps to the speaking state and BlackAlpha to stand-by; any other value throws.
		switch (ieBrightness) {
		case StoryEnum.eBrightness.Normal:
			SetActorState_Speaking ();
			break;
		case StoryEnum.eBrightness.BlackAlpha:
			SetActorState_StandBy ();
			break;
		default:
			throw new NotSupportedException ("尚未定義 Brightness 類型：" + ieBrightness);
		}
	}
}
