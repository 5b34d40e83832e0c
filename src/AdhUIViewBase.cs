using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Adh UI view base.
/// </summary>
public abstract class AdhUIViewBase : UIViewBase 
{
	//---------------------------------------------------------------- Must be infect function Body Part

	/// <summary>
	/// UI 初始化的時候 會被呼叫
	/// </summary>
	public abstract void OnCreateUISend(params System.Object[] iObject);

	/// <summary>
	/// 因為重新整理所以刷新UI
	/// </summary>
	public abstract void OnUpdateUI(System.Type iDestroyUIClassTyps, params System.Object[] iObject);

	/// <summary>
	/// Android 實機上 實體按鈕 Back 點擊時呼叫
	/// </summary>
	public abstract void OnEscKeyCalled();

	/// <summary>
	/// 外部傳訊息過來 ， 在 oUIMessage(params System.Object[] iObject ); SendMessage(params System.Object[] iObject);
	/// 帶來訊息
	/// </summary>
	public abstract void OnUIMessage(params System.Object[] iObject);

	/// <summary>
	/// 立刻關閉自己
	/// </summary>
	public abstract void OnDirectlyCloseThisUI();

	//---------------------------------------------------------------- Optional Part
	//讓 UI 在顯示時 ， 可以執行東西

	/// <summary>
	/// 當MainUI生成或是SubUI從睡眠中醒來的時候被呼叫
	/// </summary>
	public virtual void OnUIBringIn(Action iBringInEndCallBack)
	{
		// Subclasses that override this must still call iBringInEndCallBack, or the creation
		// callback never runs.
		this.PlayDefaultBringIn (() => {

			iBringInEndCallBack ();
		});
	}

	private void PlayDefaultBringIn(Action iEndCallBack)
	{
		//--------------------
		if (! RPSUtility.UI.IsHaveUiAnim_Bringin (this.gameObject)) {

			iEndCallBack();

		} else {

			// The animation is expected on the first child's Animator.
			var _aniObj = this.gameObject.transform.GetChild (0).gameObject;
			//-----------
			_aniObj.GetComponent<Animator> ().Play (RPSUtility.UI.GetAnimBringIn_StateName(_aniObj));

			// A fixed 0.5 second wait stands in for the animation length; a longer clip is still
			// playing when the callback runs.
			this.StartCoroutine (this.DelayCall (iEndCallBack));
		}
	}

	/// <summary>
	/// 一個 UI 因另外一個 UI 的 Message 被關閉 ， 在被關閉之前 會被呼叫
	/// 因為可以將 UI 隱藏會被呼叫
	/// </summary>
	public virtual void OnUIDismiss(Action iDismissEndCallBack)
	{
		this.PlayDefaultDismiss (() => {
			iDismissEndCallBack ();
		});
	}

	private void PlayDefaultDismiss(Action iEndCallBack)
	{
		if (! RPSUtility.UI.IsHaveUiAnim_Dismiss (this.gameObject)) {

			// Even without an animation the callback is delayed by one frame, so it never runs
			// during the caller's own call.
			this.StartCoroutine (this.DelayCallDismissEnd(iEndCallBack));
		
		} else {

			var _aniObj = this.gameObject.transform.GetChild (0).gameObject;
			_aniObj.GetComponent<Animator> ().Play (RPSUtility.UI.GetAnimDismiss_StateName(_aniObj));

			// Ends after a fixed 0.5 seconds, whatever the clip length.
			this.StartCoroutine (this.DelayCall_CloseEnd(iEndCallBack));
		}
	}

	private IEnumerator DelayCallDismissEnd(Action iCallBack)
	{
		yield return null ;

		iCallBack ();
	}

	private IEnumerator DelayCall_CloseEnd(Action iCallBack)
	{
		yield return new WaitForSeconds (0.5F);

		iCallBack ();
	}

	private IEnumerator DelayCall(Action iCallBack)
	{
		yield return new WaitForSeconds (0.5F);

		iCallBack ();
	}

	//---------------------------------------------------------------- Private Function Body  part

	/// <summary>
	/// Desrtoy UI view m y self.
	/// </summary>
	protected void DesrtoyUIView_MySelf(params System.Object[] iObject)
	{
		// Removal goes through the stack module, which receives iObject.
		if (this.gameObject != null) {

			Singleton<UIViewStackModule>.Ins.DesrtoyUI (this.gameObject, iObject);
		}
	}

}
