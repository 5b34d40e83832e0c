/*
 * Shows every role that has costumes in a recycled vertical scroll list and lets the player
 * re-sort it. Awake finds child objects by enum name, hides the item template and hands it, with
 * OnIconShow, to LoopVerticalScrollRect. UpdateList sets the cell count and refills the list. The
 * scroll then calls OnIconShow for each visible index, which binds m_allRole at that index and the
 * handler stored by SetItemClickEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class AllRoleList_UIView : SubUIBase {
    private List<RoleMain> m_allRole;
    private GameObject m_defaultRoleItem;

    private Action<RoleMain> clickEvent;

    /// <summary>
    /// Each member name is looked up as a child object name, and its ordinal indexes the array
    /// GetGOs returns, so spelling and order must match the hierarchy lookups below.
    /// </summary>
    private enum enumObjects
    {
        Btn_Filter,
        Btn_skinshop_hero,
        content,
        mask,
    }

    private GameObject m_skinRotate;
    /// <summary>
    /// On3dModelClick returns early while this is null.
    /// </summary>
    private GameObject m_3dModel;

    //虚拟滚动列表
    private LoopVerticalScrollRect m_loopScrollRect;



    void Awake()
    {
        m_allRole = Singleton<CostumeModule>.Ins.GetRoleListWithCostume();

        GameObject[] mAllTransform = GetGOs(Enum.GetNames(typeof(enumObjects)));

        m_defaultRoleItem = mAllTransform[(int)enumObjects.Btn_skinshop_hero];

        BtnClickEvent mBtnClickEvent = mAllTransform[(int)enumObjects.Btn_Filter].GetComponent<BtnClickEvent>();
        if (mBtnClickEvent == null)
        {
            mBtnClickEvent = mAllTransform[(int)enumObjects.Btn_Filter].AddComponent<BtnClickEvent>();
        }
        mBtnClickEvent.OnBtnClickCall = OnFilterClick;

       

        m_loopScrollRect = mAllTransform[(int)enumObjects.mask].GetComponent<LoopVerticalScrollRect>();
        if (m_loopScrollRect == null)
        {
            m_loopScrollRect = mAllTransform[(int)enumObjects.mask].AddComponent<LoopVerticalScrollRect>();
        }

        // The template stays hidden and only serves as the prototype the loop scroll clones for
        // its cells.
        m_defaultRoleItem.SetActive(false);
        m_loopScrollRect.InitLoopScrollRect(m_defaultRoleItem, OnIconShow);

    }

    public void UpdateList()
    {
        if(m_loopScrollRect != null && m_allRole != null)
        {
            // The count bounds the indices the scroll passes to OnIconShow, keeping every iIdx
            // inside m_allRole.
            m_loopScrollRect.totalCount = m_allRole.Count;
            m_loopScrollRect.RefillCells();
        }
    }

    /// <summary>
    /// 角色筛选
    /// </summary>
    private void OnFilterClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

        // The sort view gets a freshly fetched role list rather than the current m_allRole; its
        // callback replaces the list and refills the cells.
        Singleton<RoleMainModule>.Ins.GetRoleSequenceUIView(Singleton<CostumeModule>.Ins.GetRoleListWithCostume(), iRoleMainList =>
        {
            m_allRole = iRoleMainList;
            UpdateList();
        }, eSequenceCondition.LV, eSequenceOrder.Down);
    }



    public void SetItemClickEvent(Action<RoleMain> _clickEvent)
    {
        // Cells bound before this call keep the handler that was current when OnIconShow ran for
        // them.
        clickEvent = _clickEvent;
    }

    
    void On3dModelClick()
    {
        if (m_3dModel == null)
            return;

        Animator actor = m_3dModel.GetComponent<Animator>();
        // The integer overload excludes the upper bound, giving 1 to 99, so values 1 to 4 (4
        // chances in 99) play Victory.
        int random = UnityEngine.Random.Range(1, 100);
        if (random < 5)
        {
            actor.Play("Victory");
        }
        else
        {
            actor.Play("NormalAttack");
        }

        //播放完动作之后，播放待机动作
        if (actor.runtimeAnimatorController != null && actor.runtimeAnimatorController.animationClips != null)
        {
            // The wait is the length of the first clip in the controller's list, not necessarily
            // the clip just started.
            float waitTime = actor.runtimeAnimatorController.animationClips[0].length;
            StartCoroutine(AnimatorPlayIdle(actor,waitTime));
        }
    }

    /// <summary>
    /// 播放待机动作
    /// </summary>
    IEnumerator AnimatorPlayIdle(Animator actor,float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // A destroyed Animator compares equal to null in Unity, so the crossfade is skipped if the
        // model went away during the wait.
        if(actor !=null)
        {
            actor.CrossFade("StandbyFight", 0.3f);
        }
    }
    



    #region
   
    void OnIconShow(Transform iItem, int iIdx)
    {
        // Cells are reused by the scroll, so the component may already exist from an earlier
        // binding.
        RoleIcon_UIView mRoleIconUI = iItem.GetComponent<RoleIcon_UIView>();

        if (mRoleIconUI == null)
            mRoleIconUI = iItem.gameObject.AddComponent<RoleIcon_UIView>();

        mRoleIconUI.SetupRoleData(m_allRole[iIdx], clickEvent);
       
    }

    #endregion

}
