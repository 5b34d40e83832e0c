/*
 * One guarded branch of an AI state: an ordered list of conditions plus weighted action groups.
 * CheckAllCondition evaluates the conditions in order. If they all pass, it starts every group
 * with negative priority plus one group drawn by weight from the rest, and it fires the supplied
 * callback once they have all reported back. mNeedDoActionCount and IsFinishAllCondition are the
 * shared state that decide when that happens. InstiateGroupCondition has to run first so the
 * branch works on its own copies of the condition assets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AI_GroupCondition
{
    [HideInInspector]
    public int ConditionNum = 0;

    [SerializeField]
    public string ConditionName;
    private bool mIsOnMe = false;
    [HideInInspector]
    public bool IsOnMe
    {
        get
        {
            return mIsOnMe;
        }
        set
        {
            mIsOnMe = value;
        }
    }

    [HideInInspector]
    public Rect FatherStateRect;

    [SerializeField]
    [HideInInspector]
    public Rect Condition_Rect;

    // Condition
    [SerializeField]
    public List<AI_BaseCondition> Conditions = new List<AI_BaseCondition>();

    // Action
    [SerializeField]
    private AI_StateManager mAI_StateManager;
    private Action mCallBack;
    private int mNeedDoActionCount = 0;

    private bool mIsFinishAllCondition = false;
    /// <summary>
    /// Setting this to true runs the finish check at once. That covers groups that completed
    /// synchronously while it was still false, when CheckAllActionCount returned early.
    /// </summary>
    protected bool IsFinishAllCondition
    {
        get
        {
            return mIsFinishAllCondition;
        }
        set
        {
            mIsFinishAllCondition = value;
            if( mIsFinishAllCondition )
            {
                CheckCanCallBack();
            }
        }
    }

    [SerializeField]
    public List<AI_GroupAction> ActionGroup = new List<AI_GroupAction>();

    [HideInInspector]
    public bool IsShowAll = true;

    /// <summary>
    /// Null conditions are dropped from the new list. With no conditions the method returns before
    /// cloning anything, so the action groups are left as they are too.
    /// </summary>
    public void InstiateGroupCondition()
    {
        // 因為是 ScriptableObj 所以跑戰鬥時會把這個 Condition Clone 出來，不跑時 Clone 會被刪除
        // 所以開始跑時要把 自身的 Condition 也 Clone 一份出來替換掉
        if ( Conditions == null || Conditions.Count == 0)
        {
            return;
        }

        List<AI_BaseCondition> listConditions = new List<AI_BaseCondition>();
        foreach( AI_BaseCondition _condition in Conditions )
        {
            if( _condition != null )
            {
                listConditions.Add( UnityEngine.Object.Instantiate( _condition ) );
            }
        }
        Conditions.Clear();
        Conditions = listConditions;

        if( ActionGroup != null && ActionGroup.Count > 0 )
        {
            foreach( AI_GroupAction _group in ActionGroup )
            {
                if( _group != null )
                {
                    _group.InstiateGroupAction();
                }
            }
        }
    }

    /// <summary>
    /// Returns false when there is nothing to run or a condition fails. Returns true once the
    /// conditions pass, even if no action group is picked. The callback fires immediately on every
    /// path except when groups start; in that case it waits for them.
    /// </summary>
    public bool CheckAllCondition(AI_StateManager iAIStataManager, Action iCallBack)
    {
        mAI_StateManager = iAIStataManager;
        mCallBack = iCallBack;
        mNeedDoActionCount = 0;
        // Reset before any group starts; the setter does nothing further when given false.
        IsFinishAllCondition = false;

        if (( Conditions == null || Conditions.Count == 0 ) || ActionGroup == null || ActionGroup.Count == 0)
        {
            CallFinish();
            return false;
        }

        bool _isOK = true;
        // A null entry is skipped because _isOK keeps the previous result, which can only be true
        // at that point. Evaluation stops at the first failing condition, so the conditions after
        // it never run.
        foreach (AI_BaseCondition _condition in Conditions)
        {
            if (_condition != null)
            {
                _isOK = _condition.DoCondition(mAI_StateManager);
            }
            if (!_isOK)
            {
                break;
            }
        }

        if (!_isOK)
        {
            CallFinish();
            return false;
        }

        // Condition OK 開始判斷 Action
        List<AI_GroupAction> _executeGroup = new List<AI_GroupAction>();
        List<AI_GroupAction> _randomGroup = new List<AI_GroupAction>();

        // 先執行最高級別的 Action
        // 再判斷 亂數的 Action 
        int _maxPriority = 0;
        foreach( AI_GroupAction _group in ActionGroup )
        {
            if(_group != null)
            {
                // A negative priority means the group always runs. Zero or more puts it into the
                // weighted draw, and its weight adds to the range of the draw.
                if ( _group.Piority < 0 )
                {
                    _executeGroup.Add(_group);
                }
                else
                {
                    _randomGroup.Add(_group);
                    _maxPriority += _group.Piority;
                }
            }
        }

        // When every pooled weight is 0, no group is drawn.
        if (_maxPriority != 0 && _randomGroup.Count != 0)
        {
            System.Random _r = new System.Random();
            // Draws 0 to total-1 and subtracts weights in order; a group is picked once the
            // remainder drops below 0. With weights 3 and 1, draws 0 to 2 pick the first group
            // and a draw of 3 picks the second, and a group of weight 0 is never picked.
            int _reduceValue = _r.Next(0, _maxPriority);

            foreach (AI_GroupAction _group in _randomGroup)
            {
                if (_group != null)
                {
                    _reduceValue -= _group.Piority;
                    if (_reduceValue < 0)
                    {
                        _executeGroup.Add(_group);
                        break;
                    }
                }
            }
        }

        // If nothing was selected, for example when there are only zero-weight groups, finish now
        // while still returning true.
        if (_executeGroup != null && _executeGroup.Count != 0)
        {
            foreach (AI_GroupAction _group in _executeGroup)
            {
                if( _group != null)
                {
                    // The count goes up before the group starts, so a callback fired synchronously
                    // from inside DoAllAction decrements a count that already includes that group.
                    mNeedDoActionCount++;
                    _group.DoAllAction(mAI_StateManager, CheckAllActionCount);
                }
            }
            // Trace with two groups that both finish synchronously: the count goes 1 to 0, then 1
            // to 0 again, and both callbacks return early because the flag is false. Setting the
            // flag true then finds 0 and finishes once.
            IsFinishAllCondition = true;
        }
        else
        {
            CallFinish();
        }

        return true;
    }

    private void CheckAllActionCount()
    {
        mNeedDoActionCount--;
        if (!IsFinishAllCondition)
        {
            return;
        }
        CheckCanCallBack();
    }

    private void CheckCanCallBack()
    {
        if (mNeedDoActionCount <= 0)
        {
            CallFinish();
        }
    }

    private void CallFinish()
    {
        if (mCallBack != null)
        {
            mCallBack();
        }
    }
}
