/*
 * Holds the action sequence for NeedDelayTime milliseconds, using a coroutine run by the AI
 * controller. It can optionally pause every time group except the holder's during the wait, and it
 * finishes when the wait ends.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AI_A_DelayTime : AI_BaseAction
{
    public float NeedDelayTime;
    public bool NeedPauseAllActor;
    
    public override void DoAction(AI_StateManager iAI_StateManager, Action iCallBack)
    {
        base.DoAction(iAI_StateManager, iCallBack);

        // A delay of zero or less finishes in the same call, with no coroutine and no pausing.
        if (NeedDelayTime > 0)
        {
            mAI_StateManager.AI_Controller.RunCoroutine( DelayTimeToPlay() );
        }
        else
        {
            CallFinish();
        }
    }

    /// <summary>
    /// Example: NeedDelayTime 1500 waits 1.5 s, and WaitForSeconds follows Time.timeScale. The
    /// pause and the resume come before and after the wait, and both pass the holder as the actor
    /// to leave out.
    /// </summary>
    private IEnumerator DelayTimeToPlay()
    {
        if ( NeedPauseAllActor )
        {
            mAI_StateManager.AI_Controller.BC.TimeGroupController.PauseAllGroupExceptMe( mAI_StateManager.AI_Controller.AI_Holder );
        }
        
        float _sec = NeedDelayTime / 1000f;
        yield return new WaitForSeconds(_sec);
        
        if ( NeedPauseAllActor )
        {
            mAI_StateManager.AI_Controller.BC.TimeGroupController.ResumeAllGroupTimeForRPS( mAI_StateManager.AI_Controller.AI_Holder );
        }

        CallFinish();
    }

    public override void DoBreak()
    {
        base.DoBreak();
    }
}
