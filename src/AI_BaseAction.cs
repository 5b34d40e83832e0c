/*
 * Base for AI actions. DoAction records the state manager and callback, and a subclass reports
 * completion through CallFinish. That completion then invokes the callback or, with NeedBreak set,
 * clears the manager's AI state through DoBreak.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 角色行為動作的基底描述
/// </summary>
[Serializable]
public class AI_BaseAction : ScriptableObject {
    public string Name = string.Empty;

    /// <summary>
    /// 是否需要打斷整個行為
    /// </summary>
    public bool NeedBreak;


    protected AI_StateManager mAI_StateManager;

    protected Action mCallBack;

    /// <summary>
    /// 防止重複呼叫結束
    /// </summary>
    private bool mIsCallFinish;

    public virtual void DoAction(AI_StateManager iAI_StateManager, Action iCallBack) {
        // Resetting the guard lets the same instance finish again on each new run.
        mIsCallFinish = false;

        mAI_StateManager = iAI_StateManager;
        mCallBack = iCallBack;
    }

	/// <summary>
	/// 打斷角色目前全部行為
	/// </summary>
	public virtual void DoBreak() {
        if (mAI_StateManager != null) {
            mAI_StateManager.ClearSAIState();
        }
    }

	/// <summary>
	/// 結算行為
	/// </summary>
	protected void CallFinish() {
        // Later calls within one run are ignored, so completion happens at most once per DoAction.
        if (mIsCallFinish) {
            return;
        }

        mIsCallFinish = true;
        if (mAI_StateManager != null) {
            // With a manager, completion is deferred one frame through its coroutine runner;
            // without one, it happens at once.
            mAI_StateManager.AI_Controller.RunCoroutine(DelayCallFinish());
        } else {
            RealCallFinish();
        }
    }

	/// <summary>
	/// 延遲呼叫一幀執行
	/// </summary>
	/// <returns>The call finish.</returns>
    private IEnumerator DelayCallFinish() {
        yield return null;
		RealCallFinish();
    }

	/// <summary>
	/// 真正執行結束
	/// </summary>
	void RealCallFinish() {
		if (NeedBreak) {
			DoBreak();
		} else {
			if (mCallBack != null) mCallBack();
		}
	}
}
